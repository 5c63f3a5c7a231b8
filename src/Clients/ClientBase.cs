/*
 * Builds one RestClient per client object for the given base URL and attaches the token
 * authenticator, so every request is signed. It switches JSON handling to Newtonsoft so the
 * models' JsonProperty names are used.
 */
using RestSharp;
using RestSharp.Serializers.NewtonsoftJson;
using Serilog;

#nullable enable

namespace SchoolRestClients.Clients
{
    public abstract class ClientBase
    {
        public ILogger Logger { get; set; }
        public RestClient RestClient { get; set; }

        protected ClientBase(string baseUrl, string token, ILogger logger)
        {
            Logger = logger;
            RestClient = new RestClient(baseUrl)
            {
                Authenticator = new Authenticator(token)
            }.UseNewtonsoftJson();


        }
    }
}

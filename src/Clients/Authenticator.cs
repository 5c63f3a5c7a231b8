/*
 * Adds an Authorization header of the form "Token <value>" to each request the RestClient sends,
 * using the token given to the constructor, and completes synchronously.
 */
using System.Threading.Tasks;
using RestSharp;
using RestSharp.Authenticators;

namespace SchoolRestClients.Clients
{
    public class Authenticator : IAuthenticator
    {
        private readonly string Token;

        public Authenticator(string token)
        {
            Token = token;
        }

        public ValueTask Authenticate(RestClient client, RestRequest request)
        {

            request.AddHeader("Authorization", $"Token {Token}");
            return new ValueTask();
        }
    }
}

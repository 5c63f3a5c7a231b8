/*
 * Sends an empty POST to the activation route over the shared authenticated client and turns the
 * outcome into a flag. The flag is true when the call completes without an error exception, and
 * false after any failure is logged.
 */
using System;
using RestSharp;
using Serilog;

namespace SchoolRestClients.Clients
{
    public class StatusClient : ClientBase, IStatusClient
    {
        private const string ActivateRoute = "iiko/plugin/activate/";

        public StatusClient(string baseUrl, string token, ILogger logger) : base(baseUrl, token, logger)
        {
        }

        public bool SetActiveStatus()
        {
            try
            {
                var request = new RestRequest
                {
                    Resource = ActivateRoute,
                    Method = Method.Post
                };

                // Blocks the calling thread until the request finishes.
                var response = RestClient.ExecuteAsync(request).Result;
                if (response.ErrorException != null)
                {
                    throw response.ErrorException;
                }

                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e, e.Message);
                return false;
            }
        }
    }
}

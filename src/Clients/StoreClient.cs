/*
 * Sends the whole store list in a single PUT request as JSON over the shared authenticated client.
 * Returns true when the call completes without an error exception, and false after logging any
 * failure.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using RestSharp;
using Serilog;
using IikoServerClients.Models;

namespace SchoolRestClients.Clients
{
    public class StoreClient : ClientBase, IStoreClient
    {
        private const string IikoStoresRoute = "iiko/writeoff_stores/";

        public StoreClient(string baseUrl, string token,ILogger logger) : base(baseUrl,token,logger)
        {
        }

        public bool SendStores(List<Store> storesList) //передаем список складов
        {
            try
            {
                var request = new RestRequest()
                {
                    Resource = IikoStoresRoute,
                    Method = Method.Put,
                };
                // Here the first argument names the body's content type, not a parameter; the
                // serialized JSON string is sent unchanged as the body.
                request.AddParameter("application/json",
                    JsonConvert.SerializeObject(storesList),
                    ParameterType.RequestBody);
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

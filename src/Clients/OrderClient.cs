/*
 * Posts a customer's orders as a JSON array to a route built from the customer Guid, over the
 * shared authenticated client, and blocks until the call ends. Returns true when the call
 * completes without an error exception. Any failure is logged and reported as false.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;
using RestSharp;
using Serilog;
using SchoolRestClients.Models;

namespace SchoolRestClients.Clients
{
    public class OrderClient : ClientBase, IOrderClient
    {
        private const string IikoOrderRoute = "iiko/children/{0}/orders/";

        public OrderClient(string baseUrl, string token, ILogger logger) : base(baseUrl, token, logger)
        {
        }

        public bool SendOrder(List<Order> ordersList, Guid customerId)
        {
            try
            {
                var resource = string.Format(IikoOrderRoute, customerId.ToString());
                var request = new RestRequest()
                {
                    Resource = resource,
                    Method = Method.Post,
                };

                request.AddOrUpdateHeader("Content-Type", "application/json");
                // The list is serialized here with Newtonsoft using the models' JsonProperty
                // names, and the resulting string is sent as the body.
                request.AddBody(JsonConvert.SerializeObject(ordersList), "application/json");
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

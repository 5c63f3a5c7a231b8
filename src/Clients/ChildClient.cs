using System;
using RestSharp;
using Serilog;
using SchoolRestClients.Cache;
using SchoolRestClients.Models;

namespace SchoolRestClients.Clients
{
    /// <summary>
    /// Pupil lookups and card locking, sharing one minute-long profile cache per instance.
    /// </summary>
    public class ChildClient : ClientBase, IChildClient
    {
        private const string LockCardRoute = "iiko/customer/{0}/card/lock/";
        private const string GetChildRoute = "iiko/customer/{0}/";

        private readonly ChildCache ChildCache;

        public ChildClient(string baseUrl, string token, ILogger logger) : base(baseUrl, token, logger)
        {
            ChildCache = new ChildCache();
        }

        public bool LockCard(Guid customerId)
        {
            try
            {
                var request = new RestRequest()
                {
                    Resource = string.Format(LockCardRoute, customerId.ToString()),
                    Method = Method.Post,
                };
                // Blocks on the async call; an error status or an unreadable body is thrown here,
                // so a refused lock is neither cached nor reported as done.
                var response = RestClient.ExecuteAsync<Child>(request).Result;
                if (response.ErrorException != null)
                {
                    throw response.ErrorException;
                }

                // Caches the profile returned by the lock call so the next GetChild sees the
                // blocked card without a round trip.
                ChildCache.Set(response.Data, customerId);
                // True means the server accepted the lock.
                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e, e.Message);
                return false;
            }
        }

        public Child GetChild(Guid customerId) //получение информации о ребенке
        {
            // Cache hit avoids a server call for up to sixty seconds.
            var cachedChild = ChildCache.Get(customerId);
            var result = cachedChild ?? GetChildFromServer(customerId);
            if (result != null)
            {
                // Only a profile fetched from the server is cached, so a hit keeps its original
                // sixty-second lifetime.
                if (cachedChild == null)
                {
                    ChildCache.Set(result, customerId);
                }
            }
            else
            {
                // Thrown only when the server call failed or returned no data; the cause is logged
                // in GetChildFromServer.
                throw new Exception("can't recive child");
            }

            return result;
        }

        private Child GetChildFromServer(Guid customerId) //получение информации о ребенке
        {
            try
            {
                var request = new RestRequest()
                {
                    Resource = string.Format(GetChildRoute, customerId.ToString()),
                    Method = Method.Get,
                };

                var response = RestClient.ExecuteAsync<Child>(request).Result;

                // Only transport and deserialization errors set ErrorException; a non-success
                // status with an empty body yields null Data.
                if (response.ErrorException != null)
                {
                    throw response.ErrorException;
                }

                return response.Data;
            }
            catch (Exception e)
            {
                Logger.Error(e, e.Message);
                // Null tells GetChild to throw; the original error is only in the log.
                return null;
            }
        }
    }
}

/*
 * Sends a list of Store records to the server and returns a success flag.
 */
#nullable enable
using System.Collections.Generic;
using IikoServerClients.Models;

namespace SchoolRestClients.Clients
{
    public interface IStoreClient
    {
        bool SendStores(List<Store> storesList);
    }
}

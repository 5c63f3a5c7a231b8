#nullable enable
using Newtonsoft.Json;

namespace IikoServerClients.Models
{
    /// <summary>
    /// Write-off store sent in the list uploaded by StoreClient.SendStores.
    /// </summary>
    public class Store
    {
        [JsonProperty("iiko_id", Required = Required.Always)]
        public string? IikoId { get; set; }


        [JsonProperty("name", Required = Required.Always)]
        public string? Name { get; set; }
    }
}

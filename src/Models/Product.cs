/*
 * Product reference inside an order line; all three strings are Required.Always, so none may be
 * null or missing when serialized or read.
 */
using Newtonsoft.Json;

namespace SchoolRestClients.Models
{
    public class Product
    {
        [JsonProperty("iiko_id", Required = Required.Always)]
        public string? IikoId { get; set; }


        [JsonProperty("name", Required = Required.Always)]
        public string? Name { get; set; }


        [JsonProperty("description", Required = Required.Always)]
        public string? Description { get; set; }
    }
}

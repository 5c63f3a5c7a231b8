/*
 * An order line with a product and a count; a missing amount reads as zero.
 */
using Newtonsoft.Json;

namespace SchoolRestClients.Models
{
    public class Position
    {
        [JsonProperty("product", Required = Required.Always)]
        public Product Product { get; set; } = new Product();

        [JsonProperty("amount")]
        public int Amount { get; set; }
    }
}

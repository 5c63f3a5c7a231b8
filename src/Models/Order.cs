/*
 * An order sent to the server in OrderClient's JSON body. Every field except kind is
 * Required.Always, so serializing an order with a null string field throws, and OrderClient logs
 * that and returns false.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using SchoolRestClients.Enums;

namespace SchoolRestClients.Models
{
    public class Order
    {
        [JsonProperty("iiko_id", Required = Required.Always)]
        public string? IikoId { get; set; }


        [JsonProperty("checkout_order_number", Required = Required.Always)]
        public int CheckoutOrderNumber { get; set; }


        [JsonProperty("created_at", Required = Required.Always)]
        public DateTime CreatedAt { get; set; }


        [JsonProperty("total", Required = Required.Always)]
        public decimal Total { get; set; } //сумма, указанная в заказе


        /// <summary>
        /// A null kind is left out of the JSON instead of being written as null; otherwise it is
        /// written as its integer value.
        /// </summary>
        [JsonProperty("kind", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public IikoOrderKind? Kind { get; set; }

        [JsonProperty("items", Required = Required.Always)]
        public ICollection<Position> Items { get; set; } = new Collection<Position>();
    }
}

/*
 * One photo entry of a child; id must be present, while a null or missing url leaves Url null.
 */
#nullable enable
using Newtonsoft.Json;

namespace SchoolRestClients.Models
{
    public class Photo
    {
        [JsonProperty("id", Required = Required.Always)]
        public int Id { get; set; }


        [JsonProperty("url", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string? Url { get; set; }
    }
}

/*
 * A child's profile as received from the server, mapped from snake_case JSON fields by Newtonsoft
 * attributes. Required.Always fields (names, gender, photos) must be present, or deserialization
 * throws. Birthdate must be present but may be null. Optional fields are skipped when missing or
 * null, which leaves each property at its default.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using SchoolRestClients.Enums;

namespace SchoolRestClients.Models
{
    public class Child
    {
        [JsonProperty("id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int Id { get; set; }


        /// <summary>
        /// Always rejects both a missing and a null value, so the nullable annotation matters only
        /// for objects built in code.
        /// </summary>
        [JsonProperty("first_name", Required = Required.Always)]
        public string? FirstName { get; set; }


        [JsonProperty("last_name", Required = Required.Always)]
        public string? LastName { get; set; }


        [JsonProperty("middle_name", Required = Required.Always)]
        public string? MiddleName { get; set; }


        [JsonProperty("birthdate", Required = Required.AllowNull)]
        public DateTime? Birthdate { get; set; }


        [JsonProperty("gender", Required = Required.Always)]
        public Gender Gender { get; set; }


        [JsonProperty("school_name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string? SchoolName { get; set; }


        [JsonProperty("school_class_number", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? SchoolClassNumber { get; set; }


        [JsonProperty("school_class_liter", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string? SchoolClassLiter { get; set; }


        /// <summary>
        /// A missing or null balance leaves 0, which cannot be told apart from a real zero balance.
        /// </summary>
        [JsonProperty("balance", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public decimal Balance { get; set; }


        [JsonProperty("paid", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ChildItemPaid? Paid { get; set; }


        /// <summary>
        /// A missing card_blocked reads as false, that is, not blocked.
        /// </summary>
        [JsonProperty("card_blocked", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool CardBlocked { get; set; }


        [JsonProperty("card_number", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string? CardNumber { get; set; }


        [JsonProperty("overdraft_enabled", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool IsOverdraftEnabled { get; set; }


        /// <summary>
        /// Photos must be a non-null array; the initializer only matters for objects built in code.
        /// </summary>
        [JsonProperty("photos", Required = Required.Always)]
        public ICollection<Photo> Photos { get; set; } = new Collection<Photo>();
    }
}

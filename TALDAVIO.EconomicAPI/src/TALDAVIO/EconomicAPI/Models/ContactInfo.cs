/*
 * Holds the contact list that GetContactsOnCustomer reads from a customer's contacts link, with
 * Collection as the type of each entry.
 */
using System;
using System.Net.Http;
using Newtonsoft.Json;

namespace TALDAVIO.EconomicAPI.Models
{
    public class Contacts
    {
        [JsonProperty("collection")]
        public Collection[] Collection { get; set; }

        [JsonProperty("self")]
        public Uri Self { get; set; }
    }

    /// <summary>
    /// A single contact entry: the name mirrors the JSON key, and the type is not a list.
    /// </summary>
    public class Collection
    {
        [JsonProperty("customerContactNumber")]
        public long CustomerContactNumber { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("emailNotifications")]
        public string[] EmailNotifications { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("sortKey")]
        public long SortKey { get; set; }
    }
}

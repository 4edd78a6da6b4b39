/*
 * Maps the JSON for one customer, plus the nested types it shares with the invoice reading.
 * GetCustomer fills CustomerSelf from an invoice's customer link, and its Contacts link is then
 * passed to GetContactsOnCustomer. Invoices has two uses: it is the page of unpaid invoices read
 * by GetUnpaidInvoices, where Pagination.NextPage decides whether another page is fetched, and it
 * is also the shape of a customer's totals and invoices entries.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace TALDAVIO.EconomicAPI.Models
{
    public class CustomerSelf
    {
        [JsonProperty("customerNumber")]
        public long CustomerNumber { get; set; }

        [JsonProperty("currency")]
        public string Currency { get; set; }

        [JsonProperty("paymentTerms")]
        public PaymentTerms PaymentTerms { get; set; }

        [JsonProperty("customerGroup")]
        public CustomerGroup CustomerGroup { get; set; }

        [JsonProperty("address")]
        public string Address { get; set; }

        [JsonProperty("balance")]
        public double Balance { get; set; }

        [JsonProperty("dueAmount")]
        public double DueAmount { get; set; }

        [JsonProperty("corporateIdentificationNumber")]
        public string CorporateIdentificationNumber { get; set; }

        [JsonProperty("city")]
        public string City { get; set; }

        [JsonProperty("country")]
        public string Country { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Has no JsonProperty, but Newtonsoft.Json still binds it by property name and matches
        /// case-insensitively when reading.
        /// </summary>
        public string TelephoneAndFaxNumber { get; set; }

        [JsonProperty("vatZone")]
        public VatZone VatZone { get; set; }

        [JsonProperty("lastUpdated")]
        public DateTimeOffset LastUpdated { get; set; }

        /// <summary>
        /// Link to the customer's contacts, which GetUnpaidInvoices passes straight to
        /// GetContactsOnCustomer.
        /// </summary>
        [JsonProperty("contacts")]
        public Uri Contacts { get; set; }

        [JsonProperty("templates")]
        public Templates Templates { get; set; }

        [JsonProperty("totals")]
        public Invoices Totals { get; set; }

        [JsonProperty("deliveryLocations")]
        public Uri DeliveryLocations { get; set; }

        [JsonProperty("invoices")]
        public Invoices Invoices { get; set; }

        [JsonProperty("eInvoicingDisabledByDefault")]
        public bool EInvoicingDisabledByDefault { get; set; }

        [JsonProperty("metaData")]
        public MetaData MetaData { get; set; }

        [JsonProperty("self")]
        public Uri Self { get; set; }
    }

    public class CustomerGroup
    {
        [JsonProperty("customerGroupNumber")]
        public long CustomerGroupNumber { get; set; }

        [JsonProperty("self")]
        public Uri Self { get; set; }
    }

    public class Invoices
    {
        [JsonProperty("drafts")]
        public Uri Drafts { get; set; }

        [JsonProperty("booked")]
        public Uri Booked { get; set; }

        [JsonProperty("self")]
        public Uri Self { get; set; }

        [JsonProperty("pagination")]
        public Pagination Pagination { get; set; }

        /// <summary>
        /// Starts as an empty list, so a new Invoices can take Add and AddRange at once. If the
        /// JSON has no collection, the list stays empty rather than null, and the loop in
        /// GetUnpaidInvoices simply runs zero times.
        /// </summary>
        [JsonProperty("collection")]
        public List<Invoice> CollectionOfInvoices { get; set; } = new List<Invoice>();
    }

    public class MetaData
    {
        [JsonProperty("delete")]
        public Delete Delete { get; set; }

        /// <summary>
        /// The replace entry reuses the Delete type because both carry a description, href and
        /// httpMethod.
        /// </summary>
        [JsonProperty("replace")]
        public Delete Replace { get; set; }
    }

    public class Delete
    {
        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("href")]
        public Uri Href { get; set; }

        [JsonProperty("httpMethod")]
        public string HttpMethod { get; set; }
    }

    public class Templates
    {
        [JsonProperty("invoice")]
        public Uri Invoice { get; set; }

        [JsonProperty("invoiceLine")]
        public Uri InvoiceLine { get; set; }

        [JsonProperty("self")]
        public Uri Self { get; set; }
    }

    public class Pagination
    {
        /// <summary>
        /// A null or empty value ends the recursion in GetUnpaidInvoices, and any other value makes
        /// it request the next page.
        /// </summary>
        [JsonProperty("nextPage")]
        public string NextPage { get; set; }
    }
}

/*
 * Maps one invoice as it appears in the collection of an invoice page, together with the small
 * nested types it contains. Most nested types pair a number with a self link. Customer.Self is the
 * link that GetUnpaidInvoices follows through GetCustomer. CustomerSelf and Contacts carry no
 * JsonProperty and are assigned by GetUnpaidInvoices from those follow-up requests after the page
 * has been read.
 */
using System;
using Newtonsoft.Json;

namespace TALDAVIO.EconomicAPI.Models
{
    public class Invoice
    {
        [JsonProperty("bookedInvoiceNumber")]
        public long BookedInvoiceNumber { get; set; }

        [JsonProperty("date")]
        public DateTimeOffset Date { get; set; }

        [JsonProperty("currency")]
        public string Currency { get; set; }

        [JsonProperty("exchangeRate")]
        public double ExchangeRate { get; set; }

        [JsonProperty("netAmount")]
        public double NetAmount { get; set; }

        [JsonProperty("netAmountInBaseCurrency")]
        public double NetAmountInBaseCurrency { get; set; }

        [JsonProperty("grossAmount")]
        public double GrossAmount { get; set; }

        [JsonProperty("grossAmountInBaseCurrency")]
        public double GrossAmountInBaseCurrency { get; set; }

        [JsonProperty("vatAmount")]
        public double VatAmount { get; set; }

        [JsonProperty("roundingAmount")]
        public double RoundingAmount { get; set; }

        [JsonProperty("remainder")]
        public double Remainder { get; set; }

        [JsonProperty("remainderInBaseCurrency")]
        public double RemainderInBaseCurrency { get; set; }

        [JsonProperty("dueDate")]
        public DateTimeOffset DueDate { get; set; }

        [JsonProperty("paymentTerms")]
        public PaymentTerms PaymentTerms { get; set; }

        /// <summary>
        /// Holds only the number and the self link, and the full customer comes from following
        /// Self.
        /// </summary>
        [JsonProperty("customer")]
        public Customer Customer { get; set; }

        [JsonProperty("recipient")]
        public Recipient Recipient { get; set; }

        [JsonProperty("layout")]
        public Layout Layout { get; set; }

        /// <summary>
        /// Link for downloading the invoice as a PDF; nothing in these calls fetches it.
        /// </summary>
        [JsonProperty("pdf")]
        public Pdf Pdf { get; set; }

        [JsonProperty("sent")]
        public Uri Sent { get; set; }

        [JsonProperty("self")]
        public Uri Self { get; set; }

        /// <summary>
        /// Set by GetUnpaidInvoices from GetCustomer(Customer.Self) once the page has been read.
        /// </summary>
        public CustomerSelf CustomerSelf { get; set; }

        /// <summary>
        /// Set from CustomerSelf.Contacts, so it depends on CustomerSelf being assigned first.
        /// </summary>
        public Contacts Contacts { get; set; }
    }

    public class Customer
    {
        [JsonProperty("customerNumber")]
        public long CustomerNumber { get; set; }

        [JsonProperty("self")]
        public Uri Self { get; set; }
    }

    public class Layout
    {
        [JsonProperty("layoutNumber")]
        public long LayoutNumber { get; set; }

        [JsonProperty("self")]
        public Uri Self { get; set; }
    }

    /// <summary>
    /// CustomerSelf uses this type too, so any change here alters both models.
    /// </summary>
    public class PaymentTerms
    {
        [JsonProperty("paymentTermsNumber")]
        public long PaymentTermsNumber { get; set; }

        [JsonProperty("daysOfCredit")]
        public long DaysOfCredit { get; set; }

        [JsonProperty("self")]
        public Uri Self { get; set; }
    }

    public class Pdf
    {
        [JsonProperty("download")]
        public Uri Download { get; set; }
    }

    public class Recipient
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("address")]
        public string Address { get; set; }

        [JsonProperty("zip")]
        public string Zip { get; set; }

        [JsonProperty("city")]
        public string City { get; set; }

        /// <summary>
        /// NullValueHandling.Ignore makes a JSON null leave the property at its default when
        /// reading and omits it when writing; only country and attention get this, and the other
        /// recipient fields do not.
        /// </summary>
        [JsonProperty("country", NullValueHandling = NullValueHandling.Ignore)]
        public string Country { get; set; }

        [JsonProperty("attention", NullValueHandling = NullValueHandling.Ignore)]
        public Attention Attention { get; set; }

        [JsonProperty("vatZone")]
        public VatZone VatZone { get; set; }
    }

    /// <summary>
    /// Refers to a contact by the same kind of customerContactNumber that the entries in Contacts
    /// carry, plus a self link.
    /// </summary>
    public class Attention
    {
        [JsonProperty("customerContactNumber")]
        public long CustomerContactNumber { get; set; }

        [JsonProperty("self")]
        public Uri Self { get; set; }
    }

    /// <summary>
    /// Shared with CustomerSelf as well as Recipient.
    /// </summary>
    public class VatZone
    {
        [JsonProperty("vatZoneNumber")]
        public long VatZoneNumber { get; set; }

        [JsonProperty("enabledForCustomer")]
        public bool EnabledForCustomer { get; set; }

        [JsonProperty("enabledForSupplier")]
        public bool EnabledForSupplier { get; set; }

        [JsonProperty("self")]
        public Uri Self { get; set; }
    }
}

namespace Ralvavik.MigrationData.Invoice.Validation.Service.Models
{
    /// <summary>
    /// Object that represents a receipt from a customer.
    /// </summary>
    public class ImportInvoiceModel
    {
        /// <summary>
        /// Class constructor for initializing outer lists.
        /// </summary>
        public ImportInvoiceModel()
        {
            // Both lists start empty, so a receipt without item or paymentMethod elements has
            // empty lists rather than null. The XML reader replaces both lists with its own.
            ImportedInvoiceItems = new List<ImportInvoiceItemModel>();
            PaymentMethod = new List<ImportInvoicePaymentMethodModel>();
        }

        /// <summary>
        /// Gets/Sets a <see cref="ImportInvoiceContactModel"/> object.
        /// </summary>
        public ImportInvoiceContactModel ImportInvoiceContact { get; set; }

        /// <summary>
        /// Gets or sets the payment methods.
        /// </summary>
        public List<ImportInvoicePaymentMethodModel> PaymentMethod { get; set; }

        /// <summary>
        /// Gets or sets the imported invoice items.
        /// </summary>
        public List<ImportInvoiceItemModel> ImportedInvoiceItems { get; set; }

        /// <summary>
        /// A unique id for the invoice in the calling system. If no such unique idenitifier exists the 'receiptNumber' field can be used to construct one. i.e. "uniqueReceiptId" = "<uniqueStoreId>" + ":" + "<receiptNumber>" 
        /// </summary>
        public string UniqueReceiptId { get; set; }

        /// <summary>
        /// Gets or sets the receipt number.
        /// </summary>
        public string ReceiptNumber { get; set; }

        /// <summary>
        /// Kept as the raw text from the file. It is not parsed or checked as a date here.
        /// </summary>
        public string CreatedDate { get; set; }

        /// <summary>
        /// Unique store id for the store where the transaction occured, or empty string if no store is used.
        /// </summary>
        public string StoreExternalId { get; set; }

        /// <summary>
        /// Gets or sets the currency (3 letter ISO 4217 currency code)
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// Gets or sets the total gross price of the invoice.
        /// </summary>
        public decimal TotalGrossPrice { get; set; }

        /// <summary>
        /// Gets or sets the exchange rate to group currency.
        /// </summary>
        public decimal ExchangeRate { get; set; }

        /// <summary>
        /// A unique reference to a certain line in a file
        /// Used in the CSV version
        /// </summary>
        public int FileLineNumber { get; set; }
    }
}

namespace Ralvavik.MigrationData.Invoice.Validation.Service.Models
{
    /// <summary>
    /// Represents an item purchased on an ImportInvoice
    /// </summary>
    public class ImportInvoiceItemModel
    {
        /// <summary>
        /// The type of item
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// item identifier (typically EAN, ISBN or other unique item identifier)
        /// </summary>
        public string Sku { get; set; }

        /// <summary>
        /// item quantity
        /// </summary>
        public int Quantity { get; set; }

        /// <summary>
        /// Gets or sets the gross paid price, this is the price the contact paid.
        /// </summary>
        public decimal GrossPaidPrice { get; set; }

        /// <summary>
        /// VAT amount of purchased item
        /// </summary>
        public decimal TaxAmount { get; set; }

        /// <summary>
        /// VAT percent of purchased item
        /// </summary>
        public decimal TaxPercent { get; set; }

        /// <summary>
        /// discount price the item have
        /// </summary>
        public decimal Discount { get; set; }

        /// <summary>
        /// Gets or sets the discount percent imported.
        /// </summary>
        public decimal DiscountPercent { get; set; }

        /// <summary>
        /// item identifier or article number the caller process system uses
        /// </summary>
        public string ArticleNumber { get; set; }

        /// <summary>
        /// The product's name.
        /// </summary>
        public string ArticleName { get; set; }

        /// <summary>
        /// Nullable, but the XML reader always sets it: it becomes true when the element is absent.
        /// </summary>
        public bool? AwardsBonus { get; set; }

        /// <summary>
        /// The XML reader falls back to false when the element is absent.
        /// </summary>
        public bool ArticleDataUpdated { get; set; }

        public string ArticleGroup { get; set; }

        /// <summary>
        /// Spare1 to Spare10 are free-form text, carried through exactly as read.
        /// </summary>
        public string Spare1 { get; set; }

        public string Spare2 { get; set; }

        public string Spare3 { get; set; }

        public string Spare4 { get; set; }

        public string Spare5 { get; set; }

        public string Spare6 { get; set; }

        public string Spare7 { get; set; }

        public string Spare8 { get; set; }

        public string Spare9 { get; set; }

        public string Spare10 { get; set; }

        /// <summary>
        /// The DateSpare values are kept as raw strings and are not parsed as dates here. The XML
        /// reader looks for lower-case element names such as "datespare1".
        /// </summary>
        public string DateSpare1 { get; set; }

        public string DateSpare2 { get; set; }

        public string DateSpare3 { get; set; }

        public string DateSpare4 { get; set; }

        public string DateSpare5 { get; set; }

        /// <summary>
        /// A unique reference to a certain line in a file
        /// Used in the CSV version
        /// </summary>
        public int FileLineNumber { get; set; }
    }
}

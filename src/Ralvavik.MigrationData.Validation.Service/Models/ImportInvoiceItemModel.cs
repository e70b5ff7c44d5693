/*
 * Data of one invoice line, read from either a CSV item row or an XML item element. It includes
 * free-text spare fields and date spares that are kept as unparsed strings.
 */
using System;

namespace Ralvavik.MigrationData.Validation.Service.Models
{
    public class ImportInvoiceItemModel
    {
        public string Type { get; set; }
        public string Sku { get; set; }
        public int Quantity { get; set; }
        public decimal GrossPaidPrice { get; set; }
        public decimal TaxAmount { get; set; }
        public decimal TaxPercent { get; set; }
        public decimal Discount { get; set; }
        public decimal DiscountPercent { get; set; }
        public string ArticleNumber { get; set; }
        public string ArticleName { get; set; }
        /// <summary>
        /// Nullable, though the XML path never leaves it null, because a null parse result defaults
        /// to true.
        /// </summary>
        public bool? AwardsBonus { get; set; }
        public bool ArticleDataUpdated { get; set; }
        public string ArticleGroup { get; set; }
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
        public string DateSpare1 { get; set; }
        public string DateSpare2 { get; set; }
        public string DateSpare3 { get; set; }
        public string DateSpare4 { get; set; }
        public string DateSpare5 { get; set; }
        /// <summary>
        /// Set only by the CSV path, to the parser row of the item; the XML path leaves it at zero.
        /// </summary>
        public int FileLineNumber { get; set; }
    }
}

/*
 * One imported invoice with its contact, payment method and line items, built by either the CSV
 * helper or the XML helper.
 */
using System.Collections.Generic;

namespace Ralvavik.MigrationData.Validation.Service.Models
{
    public class ImportInvoiceModel
    {
        /// <summary>
        /// The items list is created up front so the CSV path can add rows to it directly.
        /// </summary>
        public ImportInvoiceModel()
        {
            ImportedInvoiceItems = new List<ImportInvoiceItemModel>();
        }

        public ImportInvoiceContactModel ImportInvoiceContact { get; set; }
        public ImportInvoicePaymentMethodModel PaymentMethod { get; set; }
        public List<ImportInvoiceItemModel> ImportedInvoiceItems { get; set; }
        public string UniqueReceiptId { get; set; }
        public string ReceiptNumber { get; set; }
        public string CreatedDate { get; set; }
        public string StoreExternalId { get; set; }
        public string Currency { get; set; }
        public decimal TotalGrossPrice { get; set; }
        /// <summary>
        /// The XML path turns a zero rate into one.
        /// </summary>
        public decimal ExchangeRate { get; set; }
        public int FileLineNumber { get; set; }
    }
}

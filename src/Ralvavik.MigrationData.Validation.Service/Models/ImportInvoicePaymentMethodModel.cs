/*
 * Payment method data of an invoice, read from the paymentMethod element's fields of the same
 * names.
 */
using System;

namespace Ralvavik.MigrationData.Validation.Service.Models
{
    public class ImportInvoicePaymentMethodModel
    {
        public string Type { get; set; }
        public string Description { get; set; }
        public string Value { get; set; }
    }
}

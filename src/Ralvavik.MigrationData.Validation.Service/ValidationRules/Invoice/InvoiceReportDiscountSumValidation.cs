/*
 * Totals the discounts of every invoice that has at least one item with a negative discount, and
 * adds the result as a single summary message. The rule holds no state: CreateSummary filters the
 * invoices, adds up their item discounts and hands one key/value dictionary to the builder.
 */
using System.Collections.Generic;
using System.Linq;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Validation.Service.Models;

namespace Ralvavik.MigrationData.Validation.Service.ValidationRules.Invoice
{
    class InvoiceReportDiscountSumValidation : IInvoiceReport
    {
        public void CreateSummary(IEnumerable<ImportInvoiceModel> invoices,
            IValidationResultBuilder validationResultBuilder)
        {

            decimal totalInvoiceDiscount = 0;
            // An invoice is picked when any of its items has a discount below zero; invoices whose
            // discounts are all zero or positive add nothing, so the total stays 0 when none
            // qualify.
            var invoiceWithDiscount = invoices.Where(x => x.ImportedInvoiceItems.Any(r => r.Discount < 0)).ToList();

            foreach (var invoice in invoiceWithDiscount)
            {            
                // All items of a picked invoice are summed, positive ones too: items of -5 and 3
                // add -2.
                totalInvoiceDiscount = totalInvoiceDiscount + invoice.ImportedInvoiceItems.Sum(x => x.Discount);
            }

            var message = new Dictionary<string, string>
            {
                { "MigrationData.totalDiscount", totalInvoiceDiscount.ToString() },
            };

            validationResultBuilder.AddValidationMessage("MigrationData.totalInvoiceDiscount",message);
        }

        public static IInvoiceReport FromDefault()
        {
            return new InvoiceReportDiscountSumValidation();
        }
    }
}

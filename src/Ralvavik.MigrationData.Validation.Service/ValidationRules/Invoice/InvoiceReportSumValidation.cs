/*
 * Reports three totals for the imported invoices: the number of invoices, the number of items
 * across them, and how many of those items are returns. Each total is sent as its own message, in
 * that order, to the same builder.
 */
using System.Collections.Generic;
using System.Linq;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Validation.Service.Extensions;
using Ralvavik.MigrationData.Validation.Service.Models;

namespace Ralvavik.MigrationData.Validation.Service.ValidationRules.Invoice
{
    class InvoiceReportSumValidation : IInvoiceReport
    {
        public static IInvoiceReport FromDefault()
        {
            return new InvoiceReportSumValidation();
        }

        public void CreateSummary(IEnumerable<ImportInvoiceModel> invoices, IValidationResultBuilder validationResultBuilder)
        {
            // The input is enumerated three times here, once for each total, so a lazily built
            // sequence is evaluated three times.
            int invoiceCounter = invoices.Count();
            int invoiceItemCounter = invoices.Sum(invoice => invoice.ImportedInvoiceItems.Count);
            // Return items are matched with EqualsIgnoreCase, so both "Return" and "RETURN" count.
            // Two invoices with 3 and 2 items, one of them a return, give 2 invoices, 5 items and
            // 1 return.
            int returnCounter = invoices.Sum(invoice =>
                invoice.ImportedInvoiceItems.Count(invoiceItem => invoiceItem.Type.EqualsIgnoreCase("return")));

            var message = new Dictionary<string, string>
            {
                {"MigrationData.invoicesCount", invoiceCounter.ToString()}
            };

            // Each message carries a single value under its own key, which lets the three totals
            // be reported separately.
            validationResultBuilder.AddValidationMessage("MigrationData.totalInvoicesCount", message);

            message = new Dictionary<string, string>
            {
                {"MigrationData.invoiceItemsCount", invoiceItemCounter.ToString()}
            };

            validationResultBuilder.AddValidationMessage("MigrationData.totalInvoiceItemsCount", message);

            message = new Dictionary<string, string>
            {
                {"MigrationData.returnCount", returnCounter.ToString()}
            };

            validationResultBuilder.AddValidationMessage("MigrationData.includingReturns", message);
        }
    }
}

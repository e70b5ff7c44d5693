/*
 * Adds three informational messages in a fixed order: the number of invoices, the number of items
 * across them, and how many of those items are returns. Each total is computed by its own pass
 * over the invoices before any message is added.
 */
using Ralvavik.MigrationData.Invoice.Validation.Service.Models;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Shared.Models.Constants;
using Ralvavik.MigrationData.Validation.Service.Extensions;

namespace Ralvavik.MigrationData.Invoice.Validation.Service.ValidationRules.Invoice
{
    internal class InvoiceReportSumValidation : IInvoiceReport
    {
        public static IInvoiceReport FromDefault()
        {
            return new InvoiceReportSumValidation();
        }

        public void CreateSummary(IEnumerable<ImportInvoiceModel> invoices, IValidationResultBuilder validationResultBuilder)
        {
            var totalInvoiceCount = invoices.Count();

            // Items are counted across all invoices, so invoices with 2 and 5 items give 7.
            var totalInvoiceItemsCount = invoices.Sum(invoice => invoice.ImportedInvoiceItems.Count);

            // An item counts as a return when its Type matches the return constant through
            // EqualsIgnoreCase. For example, an invoice with one purchase item and two return
            // items adds 2.
            var totalReturnCount = invoices.Sum(invoice => invoice.ImportedInvoiceItems.Count(invoiceItem => invoiceItem.Type.EqualsIgnoreCase(InvoiceItemType.Return)));

            var variables = new Dictionary<string, string> {
                { ValidationMessageVariables.InvoicesCount, totalInvoiceCount.ToString() },
            };
            validationResultBuilder.AddValidationMessage(ValidationMessageIdentifiers.TotalInvoicesCount, variables);

            variables = new Dictionary<string, string> {
                { ValidationMessageVariables.InvoiceItemsCount, totalInvoiceItemsCount.ToString() },
            };
            validationResultBuilder.AddValidationMessage(ValidationMessageIdentifiers.TotalInvoiceItemsCount, variables);

            variables = new Dictionary<string, string> {
                { ValidationMessageVariables.ReturnCount, totalReturnCount.ToString() },
            };
            validationResultBuilder.AddValidationMessage(ValidationMessageIdentifiers.IncludingReturns, variables);
        }
    }
}

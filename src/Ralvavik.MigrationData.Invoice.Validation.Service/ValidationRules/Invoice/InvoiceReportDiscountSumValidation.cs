/*
 * Adds one message with the total of item Discount values, taken over the invoices that have at
 * least one item with a negative discount.
 */
using Ralvavik.MigrationData.Invoice.Validation.Service.Models;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Shared.Models.Constants;

namespace Ralvavik.MigrationData.Invoice.Validation.Service.ValidationRules.Invoice
{
    internal class InvoiceReportDiscountSumValidation : IInvoiceReport
    {
        public void CreateSummary(IEnumerable<ImportInvoiceModel> invoices, IValidationResultBuilder validationResultBuilder)
        {
            var sumOfDiscounts = 0m;
            // Once an invoice qualifies, the discounts of all its items are added, not only the
            // negative ones. For example, items of -5 and 2 add -3 to the total, while an invoice
            // whose items are all zero or positive adds nothing.
            foreach (var invoice in invoices.Where(x => x.ImportedInvoiceItems.Any(r => r.Discount < 0m)))
            {
                    sumOfDiscounts += invoice.ImportedInvoiceItems.Sum(x => x.Discount);
            }
            var variables = new Dictionary<string, string>
            {
                {ValidationMessageVariables.TotalDiscount, sumOfDiscounts.ToString()},
            };
            validationResultBuilder.AddValidationMessage(ValidationMessageIdentifiers.TotalInvoiceDiscount, variables);
        }

        public static IInvoiceReport FromDefault()
        {
            return new InvoiceReportDiscountSumValidation();
        }
    }
}

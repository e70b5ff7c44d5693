/*
 * Reports how many currencies the invoices use, then adds one message per currency with its
 * invoice count and its total number of items. The grouping is turned into a list once, so the
 * overall count and the loop both read the same groups without grouping the source again.
 */
using Ralvavik.MigrationData.Invoice.Validation.Service.Models;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Shared.Models.Constants;

namespace Ralvavik.MigrationData.Invoice.Validation.Service.ValidationRules.Invoice
{
    internal class InvoiceReportSumDifferentCurrenyValidation : IInvoiceReport
    {
        public static IInvoiceReport FromDefault()
        {
            return new InvoiceReportSumDifferentCurrenyValidation();
        }

        public void CreateSummary(IEnumerable<ImportInvoiceModel> invoices, IValidationResultBuilder validationResultBuilder)
        {
            var currencyGroupedInvoices = invoices.GroupBy(invoice => invoice.Currency).ToList();
            // This counts groups, not invoices: invoices in EUR, EUR and SEK give 2.
            var numberOfCurrencies = currencyGroupedInvoices.Count();
            var variables = new Dictionary<string, string>
            {
                {ValidationMessageVariables.TotalNumberOfCurrencyCount, numberOfCurrencies.ToString()},
            };

            validationResultBuilder.AddValidationMessage(
               ValidationMessageIdentifiers.TotalCurrency, variables);

            foreach (var currencyItem in currencyGroupedInvoices)
            {
                // Example: two EUR invoices with 3 and 4 items give currency EUR, count 2 and an
                // item total of 7. The item total filters the full invoice sequence by currency
                // again instead of reading the current group.
                variables = new Dictionary<string, string>
                {
                    {ValidationMessageVariables.Currency, currencyItem.Key},
                    {ValidationMessageVariables.CurrencyCount, currencyItem.Count().ToString()},
                    {ValidationMessageVariables.TotalInvoiceItemCurrency, invoices.Where(invoice => invoice.Currency == currencyItem.Key)
                                                                    .Sum(invoice => invoice.ImportedInvoiceItems.Count).ToString()},
                };
                validationResultBuilder.AddValidationMessage(
                    ValidationMessageIdentifiers.CurrencySummary, variables);
            }
        }
    }
}

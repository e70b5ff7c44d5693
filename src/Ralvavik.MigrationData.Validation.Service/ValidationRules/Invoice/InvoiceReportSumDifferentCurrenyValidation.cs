/*
 * Groups invoices by currency and reports first the number of distinct currencies, then one
 * message per currency with its invoice count and total item count. The grouping is built once and
 * reused for the overall count and for the per-currency loop, so the overall message always comes
 * before the per-currency ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Validation.Service.Models;

namespace Ralvavik.MigrationData.Validation.Service.ValidationRules.Invoice
{
    class InvoiceReportSumDifferentCurrenyValidation : IInvoiceReport
    {
        public static IInvoiceReport FromDefault()
        {
            return new InvoiceReportSumDifferentCurrenyValidation();
        }

        public void CreateSummary(IEnumerable<ImportInvoiceModel> invoices, IValidationResultBuilder validationResultBuilder)
        {
            // ToList fixes the grouping so Count and the loop do not each group the invoices
            // again.
            var currencyStat = invoices.GroupBy(invoice => invoice.Currency).ToList();
            var countOfCurrency = currencyStat.Count();

            var message = new Dictionary<string, string>
            {
                { "MigrationData.totalNumberOfCurrencyCount", countOfCurrency.ToString() }
            };

            validationResultBuilder.AddValidationMessage("MigrationData.totalCurrency", message);

            foreach (var currencyItem in currencyStat)
            {
                message = new Dictionary<string, string>()
                {
                    { "MigrationData.currency", currencyItem.Key },
                    { "MigrationData.currencyCount", currencyItem.Count().ToString() },
                    { "MigrationData.totalInvoiceItemCurrency", invoices.Where(invoice => invoice.Currency == currencyItem.Key).Sum(invoice => invoice.ImportedInvoiceItems.Count).ToString() }
                };

                validationResultBuilder.AddValidationMessage("MigrationData.currencySummary", message);
            }
        }
    }
}

/*
 * Adds an error for each invoice whose currency is not exactly three uppercase letters from A to
 * Z. The error carries the receipt id, the line number and the raw currency.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Validation.Service.Models;

namespace Ralvavik.MigrationData.Validation.Service.ValidationRules.Invoice
{
    internal class InvoiceItemCurrencyValidationRule : IInvoiceValidationRule
    {
        public static IInvoiceValidationRule FromDefault()
        {
            return new InvoiceItemCurrencyValidationRule();
        }

        public void Validate(IEnumerable<ImportInvoiceModel> invoices, IValidationResultBuilder validationResultBuilder)
        {
            foreach (var invoice in invoices)
            {
                // A null currency is tested as empty and fails. 'SEK' passes, while 'kr', 'sek'
                // and 'SEKR' fail. A null currency is still stored as the variable's value.
                if (!Regex.IsMatch(invoice.Currency ?? string.Empty, "^[A-Z]{3}$"))
                {
                    var extraProperties = new Dictionary<string, string>
                    {
                        { "MigrationData.uniqueReceiptId", invoice.UniqueReceiptId },
                        { "MigrationData.fileLineNumber", invoice.FileLineNumber.ToString() },
                        { "MigrationData.currency", invoice.Currency }
                    };

                    validationResultBuilder
                        .AddValidationRuleErrorMessage("MigrationData.invoiceCurrencyError", extraProperties);
                }
            }
        }
    }
}

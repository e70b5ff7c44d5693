/*
 * Reports one error per invoice whose currency is not exactly three uppercase letters from A to Z,
 * such as SEK. A null currency is tested as empty and fails.
 */
using System.Text.RegularExpressions;
using Ralvavik.MigrationData.Invoice.Validation.Service.Models;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Shared.Models.Constants;

namespace Ralvavik.MigrationData.Invoice.Validation.Service.ValidationRules.Invoice
{
    internal class InvoiceItemCurrencyValidationRule : IInvoiceValidationRule
    {
        public static IInvoiceValidationRule FromDefault()
        {
            return new InvoiceItemCurrencyValidationRule();
        }

        public void Validate(IEnumerable<ImportInvoiceModel> invoices, IValidationResultBuilder validationResultBuilder)
        {
            // For example, 'EUR' passes, while 'kr' and 'sek' fail. Messages are added in input
            // order and carry the receipt id, the line number and the raw currency.
            foreach (var invoice in invoices.Where(x => !Regex.IsMatch(x.Currency ?? string.Empty, "^[A-Z]{3}$")))
            {
                var variables = new Dictionary<string, string>
                {
                    { ValidationMessageVariables.UniqueReceiptId, invoice.UniqueReceiptId },
                    { ValidationMessageVariables.FileLineNumber, invoice.FileLineNumber.ToString() },
                    { ValidationMessageVariables.Currency, invoice.Currency }
                };

                validationResultBuilder.AddValidationRuleErrorMessage(ValidationMessageIdentifiers.InvoiceCurrencyError, variables);
            }
        }
    }
}

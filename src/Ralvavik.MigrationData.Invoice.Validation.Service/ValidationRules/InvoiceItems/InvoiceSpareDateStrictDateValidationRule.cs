/*
 * Checks the five optional spare date fields of an invoice item, DateSpare1 to DateSpare5, each
 * with StrictDateValidator. It adds a separate error for each field whose text the validator
 * rejects. The five checks are independent and run in field order, so one item can produce up to
 * five messages. Each message uses its own identifier, so the failing field can be told from the
 * message alone.
 */
using Ralvavik.MigrationData.Invoice.Validation.Service.Models;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Shared.Models.Constants;
using Ralvavik.MigrationData.Validation.Service.ValidationRules;

namespace Ralvavik.MigrationData.Invoice.Validation.Service.ValidationRules.InvoiceItems
{
    public class InvoiceSpareDateStrictDateValidationRule : IInvoiceItemValidationRule
    {
        public static InvoiceSpareDateStrictDateValidationRule FromDefault()
        {
            return new InvoiceSpareDateStrictDateValidationRule();
        }

        public void Validate(ImportInvoiceItemModel invoiceItem, ImportInvoiceModel invoice, IValidationResultBuilder validationResultBuilder)
        {

            // A null or empty field is skipped, so only text that is present must pass the strict
            // check. The parsed value that the validator returns through out is discarded, because
            // only the pass or fail result matters here.
            if (!string.IsNullOrEmpty(invoiceItem.DateSpare1) && !StrictDateValidator.Validate(invoiceItem.DateSpare1, out var _))
            {
                // The message holds the rejected text, the receipt id and a line number, which
                // here is taken from the invoice rather than from the item.
                var variables = new Dictionary<string, string>
                {
                    { ValidationMessageVariables.DateSpare, invoiceItem.DateSpare1.ToString() },
                    { ValidationMessageVariables.UniqueReceiptId, invoice.UniqueReceiptId.ToString() },
                    { ValidationMessageVariables.FileLineNumber, invoice.FileLineNumber.ToString() },
                };

                validationResultBuilder.AddValidationRuleErrorMessage(ValidationMessageIdentifiers.ValidationRuleDateSpare1, variables);
            }

            // The second field gets the same check, and its error uses a separate identifier so
            // the report shows which of the five fields failed.
            if (!string.IsNullOrEmpty(invoiceItem.DateSpare2) && !StrictDateValidator.Validate(invoiceItem.DateSpare2, out var _))
            {
                var variables = new Dictionary<string, string>
                {
                    { ValidationMessageVariables.DateSpare, invoiceItem.DateSpare2.ToString() },
                    { ValidationMessageVariables.UniqueReceiptId, invoice.UniqueReceiptId.ToString() },
                    { ValidationMessageVariables.FileLineNumber, invoice.FileLineNumber.ToString() },
                };

                validationResultBuilder.AddValidationRuleErrorMessage(ValidationMessageIdentifiers.ValidationRuleDateSpare2, variables);
            }

            // The third field follows the same rule: text that is present must pass the strict
            // check, and an empty field is allowed.
            if (!string.IsNullOrEmpty(invoiceItem.DateSpare3) && !StrictDateValidator.Validate(invoiceItem.DateSpare3, out var _))
            {
                var variables = new Dictionary<string, string>
                {
                    { ValidationMessageVariables.DateSpare, invoiceItem.DateSpare3.ToString() },
                    { ValidationMessageVariables.UniqueReceiptId, invoice.UniqueReceiptId.ToString() },
                    { ValidationMessageVariables.FileLineNumber, invoice.FileLineNumber.ToString() },
                };

                validationResultBuilder.AddValidationRuleErrorMessage(ValidationMessageIdentifiers.ValidationRuleDateSpare3, variables);
            }

            // Example for the fourth field: an item whose DateSpare2 and DateSpare4 are both
            // rejected gets two messages, one under each field's identifier.
            if (!string.IsNullOrEmpty(invoiceItem.DateSpare4) && !StrictDateValidator.Validate(invoiceItem.DateSpare4, out var _))
            {
                var variables = new Dictionary<string, string>
                {
                    { ValidationMessageVariables.DateSpare, invoiceItem.DateSpare4.ToString() },
                    { ValidationMessageVariables.UniqueReceiptId, invoice.UniqueReceiptId.ToString() },
                    { ValidationMessageVariables.FileLineNumber, invoice.FileLineNumber.ToString() },
                };

                validationResultBuilder.AddValidationRuleErrorMessage(ValidationMessageIdentifiers.ValidationRuleDateSpare4, variables);
            }

            // The fifth field is checked even if earlier fields already failed, because every
            // check adds its own error and none of them returns early.
            if (!string.IsNullOrEmpty(invoiceItem.DateSpare5) && !StrictDateValidator.Validate(invoiceItem.DateSpare5, out var _))
            {
                var variables = new Dictionary<string, string>
                {
                    { ValidationMessageVariables.DateSpare, invoiceItem.DateSpare5.ToString() },
                    { ValidationMessageVariables.UniqueReceiptId, invoice.UniqueReceiptId.ToString() },
                    { ValidationMessageVariables.FileLineNumber, invoice.FileLineNumber.ToString() },
                };

                validationResultBuilder.AddValidationRuleErrorMessage(ValidationMessageIdentifiers.ValidationRuleDateSpare5, variables);
            }
        }
    }
}

/*
 * Flags an invoice item whose Sku is null or empty. It adds one error message that identifies the
 * receipt and the line of the item in the file.
 */
using Ralvavik.MigrationData.Invoice.Validation.Service.Models;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Shared.Models.Constants;

namespace Ralvavik.MigrationData.Invoice.Validation.Service.ValidationRules.InvoiceItems
{
    public class InvoiceItemMissingSkuValidationRule : IInvoiceItemValidationRule
    {
        public void Validate(
            ImportInvoiceItemModel invoiceItem,
            ImportInvoiceModel invoice,
            IValidationResultBuilder validationResultBuilder)
        {
            // Only null or an empty string count as missing, so a Sku made only of spaces passes
            // this check.
            if (string.IsNullOrEmpty(invoiceItem.Sku))
            {
                // The line number comes from the item, not from the invoice, so each faulty row of
                // a receipt is reported separately.
                var variables = new Dictionary<string, string>
                {
                        { ValidationMessageVariables.UniqueReceiptId, invoice.UniqueReceiptId.ToString() },
                        { ValidationMessageVariables.FileLineNumber, invoiceItem.FileLineNumber.ToString()},
                };

                validationResultBuilder.AddValidationRuleErrorMessage(
                    ValidationMessageIdentifiers.InvoiceMissingSku, variables);
            }
        }

        public static InvoiceItemMissingSkuValidationRule FromDefault()
        {
            return new InvoiceItemMissingSkuValidationRule();
        }
    }
}

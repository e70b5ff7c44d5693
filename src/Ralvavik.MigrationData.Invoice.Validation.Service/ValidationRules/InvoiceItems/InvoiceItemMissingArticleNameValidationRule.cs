/*
 * Flags an invoice item whose ArticleName is null or empty. It adds one error message that
 * identifies the receipt and the line of the item in the file.
 */
using Ralvavik.MigrationData.Invoice.Validation.Service.Models;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Shared.Models.Constants;

namespace Ralvavik.MigrationData.Invoice.Validation.Service.ValidationRules.InvoiceItems
{
    public class InvoiceItemMissingArticleNameValidationRule :  IInvoiceItemValidationRule
    {
        public void Validate(
            ImportInvoiceItemModel invoiceItem,
            ImportInvoiceModel invoice,
            IValidationResultBuilder validationResultBuilder)
        {
            // Only null or an empty string trigger the error, so a name made of spaces passes this
            // check.
            if (string.IsNullOrEmpty(invoiceItem.ArticleName))
            {
                // The receipt id and the item's own FileLineNumber let the message point to the
                // exact row, since an invoice holds several items.
                var variables = new Dictionary<string, string>
                {
                    { ValidationMessageVariables.UniqueReceiptId, invoice.UniqueReceiptId.ToString() },
                    { ValidationMessageVariables.FileLineNumber, invoiceItem.FileLineNumber.ToString()},
                };

                validationResultBuilder.AddValidationRuleErrorMessage(
                    ValidationMessageIdentifiers.InvoiceMissingArticleName,
                    variables);
            }
        }

        public static InvoiceItemMissingArticleNameValidationRule FromDefault()
        {
            return new InvoiceItemMissingArticleNameValidationRule();
        }
    }
}

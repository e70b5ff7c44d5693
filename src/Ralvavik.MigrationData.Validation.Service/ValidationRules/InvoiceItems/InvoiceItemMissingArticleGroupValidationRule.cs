/*
 * Flags an invoice item whose article group is missing, recording which receipt and which file
 * line it came from. The rule is stateless and only adds an error message; it never changes the
 * item.
 */
using System.Collections.Generic;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Validation.Service.Models;

namespace Ralvavik.MigrationData.Validation.Service.ValidationRules.InvoiceItems
{

    public class InvoiceItemMissingArticleGroupValidationRule : IInvoiceItemValidationRule
    {
        public void Validate(ImportInvoiceItemModel invoiceItem, ImportInvoiceModel invoice,
            IValidationResultBuilder validationResultBuilder)
        {
            // Null and empty both count as missing; a value made only of spaces passes.
            if (string.IsNullOrEmpty(invoiceItem.ArticleGroup))
            {
                // The receipt id comes from the parent invoice and the line number from the item
                // itself, so the error points at the exact row.
                var errorMessage = new Dictionary<string, string>
                {
                    {"MigrationData.uniqueReceiptId", invoice.UniqueReceiptId.ToString()},
                    {"MigrationData.fileLineNumber", invoiceItem.FileLineNumber.ToString()},
                };

                validationResultBuilder
                    .AddValidationRuleErrorMessage("MigrationData.invoiceMissingArticleGroup", errorMessage);
            }
        }

        /// <summary>
        /// A new instance is returned on every call.
        /// </summary>
        public static InvoiceItemMissingArticleGroupValidationRule FromDefault()
        {
            return new InvoiceItemMissingArticleGroupValidationRule();
        }
    }
}

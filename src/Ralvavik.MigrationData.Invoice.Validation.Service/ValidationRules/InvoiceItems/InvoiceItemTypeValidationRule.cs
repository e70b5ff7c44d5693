/*
 * Reports an error for an invoice item whose Type, once lowercased, matches none of the three
 * accepted item type constants. The message names the type, the receipt and the line.
 */
using Ralvavik.MigrationData.Invoice.Validation.Service.Models;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Shared.Models.Constants;

namespace Ralvavik.MigrationData.Invoice.Validation.Service.ValidationRules.InvoiceItems
{
    public class InvoiceItemTypeValidationRule : IInvoiceItemValidationRule
    {
        public void Validate(
            ImportInvoiceItemModel invoiceItem,
            ImportInvoiceModel invoice,
            IValidationResultBuilder validationResultBuilder)
        {
            // The value is lowercased with the current culture before matching, so only a case
            // label written in lowercase can match it. Any casing of such a value then passes.
            switch (invoiceItem.Type.ToLower()){
            case InvoiceItemType.Purchase:
            case InvoiceItemType.Discount:
            case InvoiceItemType.Return:            
                break;              
            default:
                    // Every other value reaches this branch and is reported as it was written,
                    // before lowercasing, together with the receipt id and the item's line number.
                    var variables = new Dictionary<string, string>
                    {
                        { ValidationMessageVariables.Type, invoiceItem.Type.ToString() },
                        { ValidationMessageVariables.UniqueReceiptId, invoice.UniqueReceiptId.ToString() },
                        { ValidationMessageVariables.FileLineNumber, invoiceItem.FileLineNumber.ToString()},
                    };

                    validationResultBuilder.AddValidationRuleErrorMessage(ValidationMessageIdentifiers.InvoiceTypeError, variables);
                    break;
            }
        }

        public static IInvoiceItemValidationRule FromDefault()
        {
            return new InvoiceItemTypeValidationRule();
        }
    }
}

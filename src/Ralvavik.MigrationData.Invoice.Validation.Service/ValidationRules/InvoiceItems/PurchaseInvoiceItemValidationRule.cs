/*
 * Adds an error for an invoice item that is a purchase but has a quantity below one. The message
 * names the quantity, the receipt and the line of the item.
 */
using Ralvavik.MigrationData.Invoice.Validation.Service.Models;
using Ralvavik.MigrationData.Shared.Models.Constants;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Validation.Service.Extensions;

namespace Ralvavik.MigrationData.Invoice.Validation.Service.ValidationRules.InvoiceItems
{
    public class PurchaseInvoiceItemValidationRule : IInvoiceItemValidationRule
    {
        public void Validate(
            ImportInvoiceItemModel invoiceItem,
            ImportInvoiceModel invoice,
            IValidationResultBuilder validationResultBuilder)
        {
            // Both conditions must hold. A quantity of 0 or -2 on a purchase is reported, while
            // the same quantity on any other type passes this rule. The type is matched against
            // the literal PURCHASE through EqualsIgnoreCase.
            if (invoiceItem.Quantity < 1 && invoiceItem.Type.EqualsIgnoreCase("PURCHASE"))
            {
                var variables = new Dictionary<string, string>
                {
                    { ValidationMessageVariables.Quantity, invoiceItem.Quantity.ToString() },
                    { ValidationMessageVariables.UniqueReceiptId, invoice.UniqueReceiptId.ToString() },
                    { ValidationMessageVariables.FileLineNumber, invoiceItem.FileLineNumber.ToString()},
                };

                validationResultBuilder.AddValidationRuleErrorMessage(
                    ValidationMessageIdentifiers.InvalidQuantityOnPurchase,
                    variables);
            }
        }

        public static IInvoiceItemValidationRule FromDefault()
        {
            return new PurchaseInvoiceItemValidationRule();
        }
    }
}

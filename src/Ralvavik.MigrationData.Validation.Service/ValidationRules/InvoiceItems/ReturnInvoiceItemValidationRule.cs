/*
 * Flags a return item whose quantity is not negative, so returns must carry quantities of -1 or
 * less. Items of any other type are left alone by this rule.
 */
using System.Collections.Generic;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Validation.Service.Extensions;
using Ralvavik.MigrationData.Validation.Service.Models;


namespace Ralvavik.MigrationData.Validation.Service.ValidationRules.InvoiceItems
{
    public class ReturnInvoiceItemValidationRule : IInvoiceItemValidationRule
    {
        public void Validate(ImportInvoiceItemModel invoiceItem, ImportInvoiceModel invoice, IValidationResultBuilder validationResultBuilder)
        {
            // Quantity > -1 catches zero and positive values: a return of -1 passes, while 0 or 2
            // is reported. The type is compared without case and only after the quantity test
            // holds.
            if (invoiceItem.Quantity > -1 && invoiceItem.Type.EqualsIgnoreCase("RETURN"))
            {
                // Along with the receipt and the item line, the payload holds the quantity that
                // was rejected.
                var errorMessage = new Dictionary<string, string>
                {
                    {"MigrationData.quantity", invoiceItem.Quantity.ToString()},
                    {"MigrationData.uniqueReceiptId", invoice.UniqueReceiptId.ToString()},
                    {"MigrationData.fileLineNumber", invoiceItem.FileLineNumber.ToString()}
                };

                validationResultBuilder.AddValidationRuleErrorMessage("MigrationData.invalidQuantityOnReturn", errorMessage);
            }
        }

        /// <summary>
        /// Each call returns a new rule object.
        /// </summary>
        public static IInvoiceItemValidationRule FromDefault()
        {
            return new ReturnInvoiceItemValidationRule();
        }
    }
}

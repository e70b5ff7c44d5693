/*
 * Flags a purchase item whose quantity is below one, so purchases must carry a positive quantity.
 * Other item types pass this rule whatever their quantity.
 */
using System;
using System.Collections.Generic;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Validation.Service.Extensions;
using Ralvavik.MigrationData.Validation.Service.Models;

namespace Ralvavik.MigrationData.Validation.Service.ValidationRules.InvoiceItems
{
    public class PurchaseInvoiceItemValidationRule : IInvoiceItemValidationRule
    {
        public void Validate(ImportInvoiceItemModel invoiceItem, ImportInvoiceModel invoice, IValidationResultBuilder validationResultBuilder)
        {
            // The quantity is tested first, and the type is compared only when it is below 1; the
            // comparison ignores case. A purchase with quantity 0 or -2 is reported, while
            // quantity 1 passes.
            if (invoiceItem.Quantity < 1 && invoiceItem.Type.EqualsIgnoreCase("PURCHASE"))
            {
                // The quantity in the payload is the value as read from the item, so the reason it
                // was rejected can be seen.
                var errorMessage = new Dictionary<string, string>
                {
                    {"MigrationData.quantity", invoiceItem.Quantity.ToString()},
                    {"MigrationData.uniqueReceiptId", invoice.UniqueReceiptId.ToString()},
                    {"MigrationData.fileLineNumber", invoiceItem.FileLineNumber.ToString()}
                };

                validationResultBuilder.AddValidationRuleErrorMessage("MigrationData.invalidQuantityOnPurchase", errorMessage);
            }
        }

        /// <summary>
        /// A fresh instance is created on every call.
        /// </summary>
        public static IInvoiceItemValidationRule FromDefault()
        {
            return new PurchaseInvoiceItemValidationRule();
        }
    }
}

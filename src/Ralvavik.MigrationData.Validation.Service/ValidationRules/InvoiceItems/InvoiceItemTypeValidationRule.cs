/*
 * Checks that an invoice item's type is one of three known values, purchase, discount or return,
 * compared without regard to case. Any other value is reported together with the receipt and the
 * item's file line.
 */
using System;
using System.Collections.Generic;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Validation.Service.Models;

namespace Ralvavik.MigrationData.Validation.Service.ValidationRules.InvoiceItems
{
    public class InvoiceItemTypeValidationRule : IInvoiceItemValidationRule
    {
        public void Validate(ImportInvoiceItemModel invoiceItem, ImportInvoiceModel invoice, IValidationResultBuilder validationResultBuilder)
        {
            // ToLower uses the current culture, and a null Type throws here before any message is
            // added.
            var lowCaseType = invoiceItem.Type.ToLower();
            if (!(lowCaseType == "purchase" ||
                  lowCaseType == "discount" ||
                  lowCaseType == "return"))
            {
                // The reported type keeps its original spelling, such as "Refund", not the
                // lower-cased form.
                var errorMessage = new Dictionary<string, string>
                {
                    {"MigrationData.type", invoiceItem.Type.ToString()},
                    {"MigrationData.uniqueReceiptId",  invoice.UniqueReceiptId.ToString()},
                    {"MigrationData.fileLineNumber", invoiceItem.FileLineNumber.ToString()},
                };
                validationResultBuilder.AddValidationRuleErrorMessage("MigrationData.invoiceTypeError", errorMessage);
            }
        }

        public static IInvoiceItemValidationRule FromDefault()
        {
            return new InvoiceItemTypeValidationRule();
        }
    }
}

/*
 * Flags each invoice whose creation date fails the strict date check, adding one message per
 * offending invoice with the raw date text, receipt id and file line number.
 */
using System;
using System.Collections.Generic;
using Ralvavik.MigrationData.Invoice.Validation.Service.Models;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Validation.Service.ValidationRules;

namespace Ralvavik.MigrationData.Invoice.Validation.Service.ValidationRules.Invoice
{
    internal class InvoiceCreateDateStrictDateValidationRule : IInvoiceValidationRule
    {
        public static InvoiceCreateDateStrictDateValidationRule FromDefault()
        {
            return new InvoiceCreateDateStrictDateValidationRule();
        }

        public void Validate(IEnumerable<ImportInvoiceModel> invoices, IValidationResultBuilder validationResultBuilder)
        {
            foreach (var invoice in invoices)
            {
                // Only the pass or fail outcome of StrictDateValidator is used; the parsed value
                // is discarded, so nothing is written back to the invoice.
                if (!StrictDateValidator.Validate(invoice.CreatedDate.ToString(), out _))
                {
                    var properties = new Dictionary<string, string>
                    {
                        { "MigrationData.createDateInvalid", invoice.CreatedDate },
                        { "MigrationData.uniqueReceiptId", invoice.UniqueReceiptId.ToString() },
                        { "MigrationData.fileLineNumber", invoice.FileLineNumber.ToString() }
                    };

                    validationResultBuilder.AddValidationRuleErrorMessage("MigrationData.validationRuleCreateDate", properties);
                }
            }
        }
    }
}

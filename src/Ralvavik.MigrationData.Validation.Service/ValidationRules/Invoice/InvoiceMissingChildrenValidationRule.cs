/*
 * Flags invoices that have no items, adding one error per such invoice with its receipt id and
 * line number. Such invoices also receive no item-rule checks in InvoiceValidator, because its
 * item loop has nothing to iterate.
 */
using System.Collections.Generic;
using System.Linq;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Validation.Service.Models;

namespace Ralvavik.MigrationData.Validation.Service.ValidationRules.Invoice
{
    internal class InvoiceMissingChildrenValidationRule : IInvoiceValidationRule
    {
        public static IInvoiceValidationRule FromDefault()
        {
            return new InvoiceMissingChildrenValidationRule();
        }

        public void Validate(IEnumerable<ImportInvoiceModel> invoices, IValidationResultBuilder validationResultBuilder)
        {
            // Deferred query; it is evaluated by the foreach below, which reads
            // ImportedInvoiceItems on each invoice.
            var missingChildren = invoices.Where(invoice => !invoice.ImportedInvoiceItems.Any());

            foreach (var invoice in missingChildren)
            {
                var extraProperties = new Dictionary<string, string>
                { 
                    { "MigrationData.uniqueReceiptId", invoice.UniqueReceiptId.ToString() },
                    { "MigrationData.fileLineNumber", invoice.FileLineNumber.ToString() }
                };

                validationResultBuilder
                    .AddValidationRuleErrorMessage("MigrationData.missingChildren", extraProperties);
            }
        }
    }
}

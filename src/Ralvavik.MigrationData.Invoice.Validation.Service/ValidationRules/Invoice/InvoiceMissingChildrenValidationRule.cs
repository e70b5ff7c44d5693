/*
 * Reports each invoice that has no invoice items, one message per invoice with its receipt id and
 * file line number.
 */
using System.Collections.Generic;
using System.Linq;
using Ralvavik.MigrationData.Invoice.Validation.Service.Models;
using Ralvavik.MigrationData.Shared.Interface;

namespace Ralvavik.MigrationData.Invoice.Validation.Service.ValidationRules.Invoice
{
    internal class InvoiceMissingChildrenValidationRule : IInvoiceValidationRule
    {
        public static IInvoiceValidationRule FromDefault()
        {
            return new InvoiceMissingChildrenValidationRule();
        }

        public void Validate(IEnumerable<ImportInvoiceModel> invoices, IValidationResultBuilder validationResultBuilder)
        {
            // InvoiceValidator runs no per-item checks on such invoices because there are no items
            // to loop over, so this rule is what makes them show up.
            var parentWithoutChildren = invoices.Where(invoice => !invoice.ImportedInvoiceItems.Any()).ToList();

            if (!parentWithoutChildren.Any())
                return;

            foreach (var item in parentWithoutChildren)
            {
                var properties = new Dictionary<string, string>
                {
                    { "MigrationData.uniqueReceiptId", item.UniqueReceiptId.ToString() },
                    { "MigrationData.fileLineNumber", item.FileLineNumber.ToString() }
                };

                validationResultBuilder.AddValidationRuleErrorMessage("MigrationData.missingChildren", properties);
            }
        }
    }
}

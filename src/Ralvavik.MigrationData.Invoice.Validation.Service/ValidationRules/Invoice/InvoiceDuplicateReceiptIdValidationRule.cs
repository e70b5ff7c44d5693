/*
 * Reports receipt ids that occur on more than one invoice in the collection, adding one message
 * per repeated id rather than one per invoice.
 */
using System.Collections.Generic;
using System.Linq;
using Ralvavik.MigrationData.Invoice.Validation.Service.Models;
using Ralvavik.MigrationData.Shared.Interface;

namespace Ralvavik.MigrationData.Invoice.Validation.Service.ValidationRules.Invoice
{
    internal class InvoiceDuplicateReceiptIdValidationRule : IInvoiceValidationRule
    {
        public static InvoiceDuplicateReceiptIdValidationRule FromDefault()
        {
            return new InvoiceDuplicateReceiptIdValidationRule();
        }

        public void Validate(IEnumerable<ImportInvoiceModel> invoices, IValidationResultBuilder validationResultBuilder)
        {
            var duplicateUniqueReceiptIds = invoices
                .GroupBy(x => x.UniqueReceiptId)
                .Select(x => new
                {
                    UniqueReceiptId = x.Key,
                    Count = x.Count(),
                    FileLineNumbers = x.Select(y => y.FileLineNumber)
                })
                .Where(x => x.Count > 1)
                .ToList();

            if (!duplicateUniqueReceiptIds.Any())
                return;

            // Unlike the other invoice rules, the line number property here holds all lines of the
            // group joined by commas instead of a single line.
            foreach (var item in duplicateUniqueReceiptIds)
            {
                var properties = new Dictionary<string, string>
                    {
                        { "MigrationData.uniqueReceiptId", item.UniqueReceiptId },
                        { "MigrationData.fileLineNumber", string.Join(",", item.FileLineNumbers) }
                    };

                validationResultBuilder.AddValidationRuleErrorMessage("MigrationData.uniqueReceiptIdDuplicateFound", properties);
            }
        }
    }
}

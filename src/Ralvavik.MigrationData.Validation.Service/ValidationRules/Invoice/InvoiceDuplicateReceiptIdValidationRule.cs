/*
 * Reports receipt ids that are used by more than one invoice. Invoices are grouped by
 * UniqueReceiptId, and each group with two or more members yields a single error carrying the id
 * and a comma-joined list of the file lines where it appears.
 */
using System.Collections.Generic;
using System.Linq;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Validation.Service.Models;

namespace Ralvavik.MigrationData.Validation.Service.ValidationRules.Invoice
{
    internal class InvoiceDuplicateReceiptIdValidationRule : IInvoiceValidationRule
    {
        public static InvoiceDuplicateReceiptIdValidationRule FromDefault()
        {
            return new InvoiceDuplicateReceiptIdValidationRule();
        }

        public void Validate(IEnumerable<ImportInvoiceModel> invoices, IValidationResultBuilder validationResultBuilder)
        {
            var duplicateReceiptId = invoices
                .GroupBy(x => x.UniqueReceiptId)
                .Select(x=> new 
                { 
                    UniqueReceiptId = x.Key,
                    Occurrences = x.Count(),
                    FileLineNumbers = x.Select(y=> y.FileLineNumber)
                })
                .Where(x => x.Occurrences > 1).ToList();

            if (duplicateReceiptId.Any())
            {
                foreach (var invoice in duplicateReceiptId)
                {
                    var extraProperties = new Dictionary<string, string>
                    {
                        {"MigrationData.uniqueReceiptId", invoice.UniqueReceiptId },
                        {"MigrationData.fileLineNumber", string.Join(",", invoice.FileLineNumbers) }
                    };

                    validationResultBuilder
                        .AddValidationRuleErrorMessage("MigrationData.uniqueReceiptIdDuplicateFound", extraProperties);
                }
            }
        }
    }
}

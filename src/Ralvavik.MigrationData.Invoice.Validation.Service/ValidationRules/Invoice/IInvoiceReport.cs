/*
 * Contract for a step that receives all parsed invoices of a file together with that file's result
 * builder.
 */
using Ralvavik.MigrationData.Invoice.Validation.Service.Models;
using Ralvavik.MigrationData.Shared.Interface;

namespace Ralvavik.MigrationData.Invoice.Validation.Service.ValidationRules.Invoice
{
    public interface IInvoiceReport
    {
        void CreateSummary(IEnumerable<ImportInvoiceModel> invoices, IValidationResultBuilder validationResultBuilder);
    }
}

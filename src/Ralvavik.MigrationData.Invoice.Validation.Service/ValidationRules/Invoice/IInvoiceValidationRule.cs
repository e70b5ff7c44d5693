/*
 * Contract for a rule that receives all parsed invoices of a file at once, together with that
 * file's result builder.
 */
using Ralvavik.MigrationData.Invoice.Validation.Service.Models;
using Ralvavik.MigrationData.Shared.Interface;

namespace Ralvavik.MigrationData.Invoice.Validation.Service.ValidationRules.Invoice
{
    public interface IInvoiceValidationRule
    {
        void Validate(IEnumerable<ImportInvoiceModel> invoices, IValidationResultBuilder validationResultBuilder);
    }
}

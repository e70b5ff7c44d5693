/*
 * Contract for a rule that checks one invoice item alongside an invoice, given the validation
 * result builder and returning nothing.
 */
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Validation.Service.Models;

namespace Ralvavik.MigrationData.Validation.Service.ValidationRules.InvoiceItems
{
    public interface IInvoiceItemValidationRule
    {
        void Validate(ImportInvoiceItemModel invoiceItem, ImportInvoiceModel invoice, IValidationResultBuilder validationResultBuilder);
    }
}

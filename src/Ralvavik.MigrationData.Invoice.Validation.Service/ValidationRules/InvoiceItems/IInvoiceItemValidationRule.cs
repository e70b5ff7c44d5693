/*
 * Contract for a rule that checks one invoice item together with its parent invoice and writes to
 * that file's builder.
 */
using Ralvavik.MigrationData.Invoice.Validation.Service.Models;
using Ralvavik.MigrationData.Shared.Interface;

namespace Ralvavik.MigrationData.Invoice.Validation.Service.ValidationRules.InvoiceItems
{
    public interface IInvoiceItemValidationRule
    {
        void Validate(ImportInvoiceItemModel invoiceItem, ImportInvoiceModel invoice, IValidationResultBuilder validationResultBuilder);
    }
}

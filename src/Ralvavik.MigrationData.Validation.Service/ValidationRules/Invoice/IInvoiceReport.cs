/*
 * Contract for building a summary over a whole sequence of imported invoices, given the validation
 * result builder and returning nothing.
 */
using System.Collections.Generic;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Validation.Service.Models;

namespace Ralvavik.MigrationData.Validation.Service.ValidationRules.Invoice
{
    public interface IInvoiceReport
    {
        void CreateSummary(IEnumerable<ImportInvoiceModel> invoices, IValidationResultBuilder validationResultBuilder);
    }
}

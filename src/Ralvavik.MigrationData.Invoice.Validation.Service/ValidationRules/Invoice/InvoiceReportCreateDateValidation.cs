/*
 * Adds two informational messages giving the earliest and the latest CreatedDate among the
 * imported invoices. Each date is found by sorting the whole sequence, ascending for the first and
 * descending for the last, and taking its head. The values are written with the default ToString
 * formatting of CreatedDate.
 */
using Ralvavik.MigrationData.Invoice.Validation.Service.Models;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Shared.Models.Constants;

namespace Ralvavik.MigrationData.Invoice.Validation.Service.ValidationRules.Invoice
{
    internal class InvoiceReportCreateDateValidation : IInvoiceReport
    {
        public static IInvoiceReport FromDefault()
        {
            return new InvoiceReportCreateDateValidation();
        }

        public void CreateSummary(IEnumerable<ImportInvoiceModel> invoices, IValidationResultBuilder validationResultBuilder)
        {
            // Several invoices can share the same CreatedDate, but only the date is reported, so
            // which of them comes first makes no difference.
            var firstCreateDate = invoices.OrderBy(x => x.CreatedDate).FirstOrDefault();
            var lastCreateDate = invoices.OrderByDescending(x => x.CreatedDate).FirstOrDefault();

            var variables = new Dictionary<string, string>
            {
                {ValidationMessageVariables.FirstCreateDate, firstCreateDate.CreatedDate.ToString()},
            };
            validationResultBuilder.AddValidationMessage(ValidationMessageIdentifiers.InvoiceFirstCreateDate, variables);

            variables = new Dictionary<string, string>
            {
                {ValidationMessageVariables.LastCreateDate, lastCreateDate.CreatedDate.ToString()},
            };
            validationResultBuilder.AddValidationMessage(ValidationMessageIdentifiers.InvoiceLastCreateDate, variables);
        }
    }
}

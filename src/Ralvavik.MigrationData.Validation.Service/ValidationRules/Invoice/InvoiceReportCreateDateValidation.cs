/*
 * Adds two informational summary messages, not errors: the earliest and the latest CreatedDate
 * found among the invoices.
 */
using System.Collections.Generic;
using System.Linq;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Validation.Service.Models;

namespace Ralvavik.MigrationData.Validation.Service.ValidationRules.Invoice
{
    internal class InvoiceReportCreateDateValidation : IInvoiceReport
    {
        public static IInvoiceReport FromDefault()
        {
            return new InvoiceReportCreateDateValidation();
        }

        public void CreateSummary(IEnumerable<ImportInvoiceModel> invoices, IValidationResultBuilder validationResultBuilder)
        {
            // FirstOrDefault would give null on an empty set, but InvoiceValidator only runs
            // reports after rejecting null or empty models. With a single invoice, both dates come
            // from it.
            var minDate = invoices.OrderBy(x => x.CreatedDate).FirstOrDefault();
            var maxDate = invoices.OrderByDescending(x => x.CreatedDate).FirstOrDefault();

            var extraProperties = new Dictionary<string, string>
            {
                { "MigrationData.fistCreateDate", minDate.CreatedDate.ToString() }
            };
            // Uses AddValidationMessage rather than a rule error, so the summary does not count as
            // a failure.
            validationResultBuilder
                .AddValidationMessage("MigrationData.invoiceFirstCreateDate", extraProperties);
            // A new dictionary is built so that the first message's properties are not changed.
            extraProperties = new Dictionary<string, string>
            {
                { "MigrationData.lastCreateDate", maxDate.CreatedDate.ToString() }
            };
            validationResultBuilder
                .AddValidationMessage("MigrationData.invoiceLastCreateDate", extraProperties);
            
        }
    }
}

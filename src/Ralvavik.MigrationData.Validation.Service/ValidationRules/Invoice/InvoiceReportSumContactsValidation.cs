/*
 * Counts how many distinct contacts the invoices refer to and reports that number as one summary
 * message, using each invoice's contact match key as the identity.
 */
using System.Collections.Generic;
using System.Linq;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Validation.Service.Models;

#nullable enable
namespace Ralvavik.MigrationData.Validation.Service.ValidationRules.Invoice
{
    class InvoiceReportSumContactsValidation : IInvoiceReport
    {
        public static IInvoiceReport FromDefault()
        {
            return new InvoiceReportSumContactsValidation();
        }

        public void CreateSummary(IEnumerable<ImportInvoiceModel> invoices, IValidationResultBuilder validationResultBuilder)
        {
            // The null-forgiving operators only silence compiler warnings: an invoice without a
            // contact throws here, while a null match key forms one group of its own. An empty
            // input gives 0.
            var numberOfContacts = invoices.GroupBy(x => x.ImportInvoiceContact!.MatchKey!).Count();

            var message = new Dictionary<string, string>
            {
                {"MigrationData.numberOfContacts", numberOfContacts.ToString()}
            };

            validationResultBuilder.AddValidationMessage("MigrationData.numberOfContactsSummary", message);
        }
    }

}

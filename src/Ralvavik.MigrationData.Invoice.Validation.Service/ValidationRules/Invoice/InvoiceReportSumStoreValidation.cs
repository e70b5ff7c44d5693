/*
 * Counts the distinct StoreExternalId values across the invoices and reports that number as one
 * informational message.
 */
using Ralvavik.MigrationData.Invoice.Validation.Service.Models;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Shared.Models.Constants;

namespace Ralvavik.MigrationData.Invoice.Validation.Service.ValidationRules.Invoice
{
    internal class InvoiceReportSumStoreValidation : IInvoiceReport
    {
        public static IInvoiceReport FromDefault()
        {
            return new InvoiceReportSumStoreValidation();
        }

        public void CreateSummary(IEnumerable<ImportInvoiceModel> invoices, IValidationResultBuilder validationResultBuilder)
        {
            // Each distinct id counts as one store, so invoices from stores S1, S1 and S2 give 2.
            // Invoices with a null id all fall into one group and count as a single store.
            var storeCounter = invoices.GroupBy(x => x.StoreExternalId).Count();
            var variables = new Dictionary<string, string>
            {
                {ValidationMessageVariables.StoreCounter, storeCounter.ToString()},
            };
            validationResultBuilder.AddValidationMessage(ValidationMessageIdentifiers.NumberOfStores, variables);
        }
    }
}

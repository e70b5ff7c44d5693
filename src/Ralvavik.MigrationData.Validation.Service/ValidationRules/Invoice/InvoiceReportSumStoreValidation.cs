/*
 * Reports how many distinct stores the invoices come from, counted by their external store id, as
 * one summary message.
 */
using System.Collections.Generic;
using System.Linq;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Validation.Service.Models;

namespace Ralvavik.MigrationData.Validation.Service.ValidationRules.Invoice
{
    class InvoiceReportSumStoreValidation : IInvoiceReport
    {
        public static IInvoiceReport FromDefault()
        {
            return new InvoiceReportSumStoreValidation();
        }

        public void CreateSummary(IEnumerable<ImportInvoiceModel> invoices,
            IValidationResultBuilder validationResultBuilder)
        {
            // Each distinct StoreExternalId counts once, and invoices with a null id share one
            // group: ids A, A, B give 2.
            int storeCounter = invoices.GroupBy(x => x.StoreExternalId).Count();
            var message = new Dictionary<string, string>
            {
                {"MigrationData.storeCounter", storeCounter.ToString()}
            };

            validationResultBuilder.AddValidationMessage("MigrationData.numberOfStores", message);
        }
    }
}

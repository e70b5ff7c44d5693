/*
 * Counts the distinct contacts among the imported invoices and reports that number as one
 * informational message.
 */
using Ralvavik.MigrationData.Invoice.Validation.Service.Models;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Shared.Models.Constants;

namespace Ralvavik.MigrationData.Invoice.Validation.Service.ValidationRules.Invoice
{
    internal class InvoiceReportSumContactsValidation : IInvoiceReport
    {
        public static IInvoiceReport FromDefault()
        {
            return new InvoiceReportSumContactsValidation();
        }

        public void CreateSummary(IEnumerable<ImportInvoiceModel> invoices, IValidationResultBuilder validationResultBuilder)
        {
            // Contacts are told apart only by MatchKey, not by any other contact field. For
            // example, invoices whose contacts have the keys A, A and B count as 2 contacts.
            var numberOfContacts = invoices.GroupBy(x => x.ImportInvoiceContact.MatchKey).Count();
            var variables = new Dictionary<string, string>
            {
                {ValidationMessageVariables.NumberOfContacts, numberOfContacts.ToString()},
            };
            validationResultBuilder.AddValidationMessage(ValidationMessageIdentifiers.NumberOfContactsSummary, variables);
        }
    }
}

/*
 * Flags every invoice whose contact match key type is not one of the listed values, reporting the
 * receipt id, line number and the offending type.
 */
using System.Linq;
using System.Collections.Generic;
using Ralvavik.MigrationData.Invoice.Validation.Service.Models;
using Ralvavik.MigrationData.Shared.Interface;

namespace Ralvavik.MigrationData.Invoice.Validation.Service.ValidationRules.Invoice
{
    internal class InvoiceMatchKeyTypeValidationRule : IInvoiceValidationRule
    {
        /// <summary>
        /// The lookup is case-sensitive, so email passes while Email or EMAIL is reported.
        /// </summary>
        private static readonly string[] validMatchKeyTypes = new[]
        { "contactId", "memberNumber", "socialSecurityNumber", "mobilePhone", "email", "externalId" };

        public static InvoiceMatchKeyTypeValidationRule FromDefault()
        {
            return new InvoiceMatchKeyTypeValidationRule();
        }

        public void Validate(IEnumerable<ImportInvoiceModel> invoices, IValidationResultBuilder validationResultBuilder)
        {
            foreach (var invoice in invoices)
            {
                if (!validMatchKeyTypes.Contains(invoice.ImportInvoiceContact.MatchKeyType))
                {
                    var properties = new Dictionary<string, string>
                {
                    { "MigrationData.uniqueReceiptId", invoice.UniqueReceiptId.ToString() },
                    { "MigrationData.fileLineNumber", invoice.FileLineNumber.ToString() },
                    { "MigrationData.matchKeyType", invoice.ImportInvoiceContact.MatchKeyType }
                };

                    validationResultBuilder.AddValidationRuleErrorMessage("MigrationData.validationRuleMatchKeyType", properties);
                }
            }
        }
    }
}

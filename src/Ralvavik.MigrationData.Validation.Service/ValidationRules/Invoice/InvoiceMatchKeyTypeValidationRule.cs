/*
 * Requires each invoice contact's MatchKeyType to be one of six fixed names. Any other value
 * produces an error listing the receipt id, the line number and the rejected value, so the
 * offending key type can be seen directly in the message.
 */
using System.Collections.Generic;
using System.Linq;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Validation.Service.Models;

namespace Ralvavik.MigrationData.Validation.Service.ValidationRules.Invoice
{
    internal class InvoiceMatchKeyTypeValidationRule : IInvoiceValidationRule
    {
        /// <summary>
        /// Contains uses default string equality, so matching is case-sensitive: "ContactId" or
        /// "EMAIL" fails, and only these exact spellings pass.
        /// </summary>
        private static readonly string[] validMatchKeyTypes = new string[] { "contactId", "memberNumber", "socialSecurityNumber", "mobilePhone", "email", "externalId" };
        public static InvoiceMatchKeyTypeValidationRule FromDefault()
        {
            return new InvoiceMatchKeyTypeValidationRule();
        }

        public void Validate(IEnumerable<ImportInvoiceModel> invoices, IValidationResultBuilder validationResultBuilder)
        {
            foreach (var invoice in invoices)
            {
                // Checked once per invoice through its contact, so every invoice with an unlisted
                // key type is reported separately.
                if (!validMatchKeyTypes.Contains(invoice.ImportInvoiceContact.MatchKeyType))
                {
                    var extraProperties = new Dictionary<string, string>
                    {
                        { "MigrationData.uniqueReceiptId", invoice.UniqueReceiptId.ToString() },
                        { "MigrationData.fileLineNumber", invoice.FileLineNumber.ToString()},
                        { "MigrationData.matchKeyType", invoice.ImportInvoiceContact.MatchKeyType}
                    };
                    validationResultBuilder
                        .AddValidationRuleErrorMessage("MigrationData.validationRuleMatchKeyType", extraProperties);
                }
            }
        }
    }
}

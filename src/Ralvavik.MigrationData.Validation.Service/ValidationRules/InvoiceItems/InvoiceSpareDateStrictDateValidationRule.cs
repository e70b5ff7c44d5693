/*
 * Checks the five optional spare date fields of an invoice item with a strict date parser and adds
 * one error for each field that is filled but cannot be parsed. The fields are checked one after
 * another on their own, so a single item can yield anywhere from zero to five errors, always in
 * slot order 1 to 5.
 */
using System.Collections.Generic;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Validation.Service.Models;
using Ralvavik.MigrationData.Validation.Service.ValidationRules.Invoice;

namespace Ralvavik.MigrationData.Validation.Service.ValidationRules.InvoiceItems
{
    public class InvoiceSpareDateStrictDateValidationRule : IInvoiceItemValidationRule
    {
        public static InvoiceSpareDateStrictDateValidationRule FromDefault()
        {
            return new InvoiceSpareDateStrictDateValidationRule();
        }

        public void Validate(ImportInvoiceItemModel invoiceItem, ImportInvoiceModel invoice, IValidationResultBuilder validationResultBuilder)
        {
            // An empty or null slot is optional and skipped without any message; only filled
            // values are parsed.
            if (!string.IsNullOrEmpty(invoiceItem.DateSpare1))
            {
                // StrictDateValidator returns false for a value it rejects; the parsed date in the
                // out variable is not used, so the call only serves as a yes/no check.
                if (!StrictDateValidator.Validate(invoiceItem.DateSpare1, out var dateSpare))
                {
                    // The payload key is the same for all five slots, so only the message key
                    // tells which slot failed.
                    var errorMessage = new Dictionary<string, string>
                    {
                        {"MigrationData.dateSpare", invoiceItem.DateSpare1.ToString()},
                        {"MigrationData.uniqueReceiptId", invoice.UniqueReceiptId.ToString()},
                        {"MigrationData.fileLineNumber", invoice.FileLineNumber.ToString()},
                    };
                    // Slot 1 gets its own message key, so a caller can tell its failures apart
                    // from the other slots.
                    validationResultBuilder.AddValidationRuleErrorMessage("MigrationData.validationRuleDateSpare1", errorMessage);
                }
            }

            // Slot 2 is handled exactly like slot 1; a failure in slot 1 does not stop it from
            // being checked.
            if (!string.IsNullOrEmpty(invoiceItem.DateSpare2))
            {
                if (!StrictDateValidator.Validate(invoiceItem.DateSpare2, out var dateSpare))
                {
                    var errorMessage = new Dictionary<string, string>
                    {
                        {"MigrationData.dateSpare", invoiceItem.DateSpare2.ToString()},
                        {"MigrationData.uniqueReceiptId", invoice.UniqueReceiptId.ToString()},
                        {"MigrationData.fileLineNumber", invoice.FileLineNumber.ToString()},
                    };
                    // The message key names slot 2, while the payload keeps the shared dateSpare
                    // key.
                    validationResultBuilder.AddValidationRuleErrorMessage("MigrationData.validationRuleDateSpare2", errorMessage);
                }
            }

            // Slot 3 follows the same skip-if-empty, parse-if-filled pattern.
            if (!string.IsNullOrEmpty(invoiceItem.DateSpare3))
            {
                if (!StrictDateValidator.Validate(invoiceItem.DateSpare3, out var dateSpare))
                {
                    var errorMessage = new Dictionary<string, string>
                    {
                        {"MigrationData.dateSpare", invoiceItem.DateSpare3.ToString()},
                        {"MigrationData.uniqueReceiptId", invoice.UniqueReceiptId.ToString()},
                        {"MigrationData.fileLineNumber", invoice.FileLineNumber.ToString()},
                    };
                    // A failure is reported under the slot 3 key; for example, filled slots 1 and
                    // 3 that both fail give two messages, slot 1 first.
                    validationResultBuilder.AddValidationRuleErrorMessage("MigrationData.validationRuleDateSpare3", errorMessage);
                }
            }

            // Slot 4 is checked on its own, whatever happened with the earlier slots.
            if (!string.IsNullOrEmpty(invoiceItem.DateSpare4))
            {
                if (!StrictDateValidator.Validate(invoiceItem.DateSpare4, out var dateSpare))
                {
                    var errorMessage = new Dictionary<string, string>
                    {
                        {"MigrationData.dateSpare", invoiceItem.DateSpare4.ToString()},
                        {"MigrationData.uniqueReceiptId", invoice.UniqueReceiptId.ToString()},
                        {"MigrationData.fileLineNumber", invoice.FileLineNumber.ToString()},
                    };
                    // Message key for slot 4; the payload still carries the raw text, not a parsed
                    // value.
                    validationResultBuilder.AddValidationRuleErrorMessage("MigrationData.validationRuleDateSpare4", errorMessage);
                }
            }

            // Slot 5 is the last one; an item with all five filled and invalid adds five errors.
            if (!string.IsNullOrEmpty(invoiceItem.DateSpare5))
            {
                if (!StrictDateValidator.Validate(invoiceItem.DateSpare5, out var dateSpare))
                {
                    var errorMessage = new Dictionary<string, string>
                    {
                        {"MigrationData.dateSpare", invoiceItem.DateSpare5.ToString()},
                        {"MigrationData.uniqueReceiptId", invoice.UniqueReceiptId.ToString()},
                        {"MigrationData.fileLineNumber", invoice.FileLineNumber.ToString()},
                    };
                    // The error goes under the slot 5 key.
                    validationResultBuilder.AddValidationRuleErrorMessage("MigrationData.validationRuleDateSpare5", errorMessage);
                }
            }
        }
    }
}

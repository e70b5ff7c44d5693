/*
 * Runs the full rule set against mapped invoice models in three fixed phases. First come the
 * collection-wide invoice rules, then every item rule on every item of every invoice, then report
 * builders that add summary messages. Rules are obtained from ValidationRulesGenerator when the
 * instance is built, so each FromDefault call gets fresh rules. A null or empty model set stops
 * early with a single error, and no rules or reports run.
 */
using System.Collections.Generic;
using System.Linq;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Validation.Service.Models;
using Ralvavik.MigrationData.Validation.Service.ValidationRules;
using Ralvavik.MigrationData.Validation.Service.ValidationRules.Invoice;
using Ralvavik.MigrationData.Validation.Service.ValidationRules.InvoiceItems;

namespace Ralvavik.MigrationData.Validation.Service.Validators
{
    internal class InvoiceValidator
    {
        /// <summary>
        /// Filled once by the constructor and only read afterwards.
        /// </summary>
        private IEnumerable<IInvoiceValidationRule> _invoiceRules;
        private IEnumerable<IInvoiceItemValidationRule> _invoiceItemRules;
        private IEnumerable<IInvoiceReport> _invoiceReport;

        private InvoiceValidator()
        {
            GenerateValidationRules();
        }

        private void GenerateValidationRules()
        {
            var rules = ValidationRulesGenerator.FromDefault();

            _invoiceRules = rules.GenerateInvoiceRules();
            _invoiceItemRules = rules.GenerateInvoiceItemRules();
            _invoiceReport = rules.GenerateInvoiceReport();
        }

        public static InvoiceValidator FromDefault()
        {
            return new InvoiceValidator();
        }

        public void Validate(IEnumerable<ImportInvoiceModel> models, IValidationResultBuilder validationResultBuilder)
        {
            // Reporting line "0" marks an error that belongs to the file as a whole. The early
            // return also keeps reports such as the create-date summary from seeing an empty set.
            if (models == null || !models.Any() )
            {
                var extraProperties = new Dictionary<string, string>
                { { "MigrationData.fileLineNumber", "0" } };
                validationResultBuilder.AddValidationRuleErrorMessage("MigrationData.model", extraProperties);
                return;
            }
            ValidateInvoices(models, validationResultBuilder);
        }

        private void ValidateInvoices(IEnumerable<ImportInvoiceModel> invoices, IValidationResultBuilder validationResultBuilder)
        {
            // The same sequence goes to every rule and loop, so a deferred sequence would be
            // evaluated again each time.
            foreach (var invoiceValidationRule in _invoiceRules)
            {
                invoiceValidationRule.Validate(invoices, validationResultBuilder);
            }

            foreach (var invoice in invoices)
            {
                // Each item rule also gets the parent invoice, so a check can use invoice-level
                // data. Invoices without items skip this phase.
                foreach (var invoiceItem in invoice.ImportedInvoiceItems)
                {
                    foreach (var invoiceItemValidationRule in _invoiceItemRules)
                    {
                        invoiceItemValidationRule.Validate(invoiceItem, invoice, validationResultBuilder);
                    }
                }
            }
            // Reports run even when errors were found, so summaries are always produced for
            // non-empty input.
            foreach (var invoiceReportRule in _invoiceReport)
            {
                invoiceReportRule.CreateSummary(invoices, validationResultBuilder);
            }
        }
    }
}

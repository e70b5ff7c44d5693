/*
 * Runs the complete invoice validation for one batch of imported invoices. Construction fills
 * three rule sets from ValidationRulesGenerator. Validate then applies the collection-wide invoice
 * rules, then every item rule to every item together with its parent invoice, and finally the
 * report summaries, all writing into the same result builder. A null or empty batch yields a
 * single error and nothing else runs.
 */
using System.Collections.Generic;
using System.Linq;
using Ralvavik.MigrationData.Invoice.Validation.Service.Models;
using Ralvavik.MigrationData.Invoice.Validation.Service.ValidationRules;
using Ralvavik.MigrationData.Invoice.Validation.Service.ValidationRules.Invoice;
using Ralvavik.MigrationData.Invoice.Validation.Service.ValidationRules.InvoiceItems;
using Ralvavik.MigrationData.Shared.Interface;

namespace Ralvavik.MigrationData.Invoice.Validation.Service.Validators
{
    internal class InvoiceValidator
    {
        /// <summary>
        /// Set once by the constructor and only read afterwards.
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
            var generator = ValidationRulesGenerator.FromDefault();

            _invoiceRules = generator.GenerateInvoiceRules();
            _invoiceItemRules = generator.GenerateInvoiceItemRules();
            _invoiceReport = generator.GenerateInvoiceReport();
        }

        public static InvoiceValidator FromDefault()
        {
            return new InvoiceValidator();
        }

        public void Validate(IEnumerable<ImportInvoiceModel> models, IValidationResultBuilder validationResultBuilder)
        {
            // The message carries line number 0 because there is no row to point to.
            if (models == null || !models.Any())
            {
                var properties = new Dictionary<string, string>
                {
                    { "MigrationData.fileLineNumber", 0.ToString() }
                };
                validationResultBuilder.AddValidationRuleErrorMessage("MigrationData.model", properties);
                return;
            }

            ValidateInvoices(models, validationResultBuilder);
        }

        private void ValidateInvoices(IEnumerable<ImportInvoiceModel> invoices, IValidationResultBuilder validationResultBuilder)
        {
            // The collection is enumerated by each rule and again by the loops below, so a lazily
            // produced sequence is evaluated several times.
            foreach (var rule in _invoiceRules)
            {
                rule.Validate(invoices, validationResultBuilder);
            }

            foreach (var invoice in invoices)
            {
                // Invoices without items skip this loop entirely.
                foreach (var invoiceItem in invoice.ImportedInvoiceItems)
                {
                    foreach (var rule in _invoiceItemRules)
                    {
                        rule.Validate(invoiceItem, invoice, validationResultBuilder);
                    }
                }
            }

            // Reports see every invoice, including those that raised errors above.
            foreach (var report in _invoiceReport)
            {
                report.CreateSummary(invoices, validationResultBuilder);
            }
        }
    }
}

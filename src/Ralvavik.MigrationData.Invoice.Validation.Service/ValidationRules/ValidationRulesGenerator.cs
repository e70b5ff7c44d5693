/*
 * Supplies the three fixed sets that InvoiceValidator runs: rules over the whole invoice
 * collection, rules applied to each invoice item together with its parent invoice, and report
 * builders that summarize the collection. Each call creates new instances. The array order is the
 * order in which InvoiceValidator executes them, and so the order in which their messages are
 * added.
 */
using System.Collections.Generic;
using Ralvavik.MigrationData.Invoice.Validation.Service.ValidationRules.Invoice;
using Ralvavik.MigrationData.Invoice.Validation.Service.ValidationRules.InvoiceItems;

namespace Ralvavik.MigrationData.Invoice.Validation.Service.ValidationRules
{
    internal class ValidationRulesGenerator
    {
        /// <summary>
        /// Private, so instances are created only through FromDefault.
        /// </summary>
        private ValidationRulesGenerator()
        {

        }

        public static ValidationRulesGenerator FromDefault()
        {
            return new ValidationRulesGenerator();
        }

        /// <summary>
        /// InvoiceItemCurrencyValidationRule comes from the InvoiceItems namespace but sits in this
        /// list, so it gets the whole invoice collection at once rather than one item at a time.
        /// </summary>
        public IEnumerable<IInvoiceValidationRule> GenerateInvoiceRules()
        {
            return new IInvoiceValidationRule[]
            {
                InvoiceCreateDateStrictDateValidationRule.FromDefault(),
                InvoiceDuplicateReceiptIdValidationRule.FromDefault(),
                InvoiceItemTotalGrossPriceValidationRule.FromDefault(),
                InvoiceMissingChildrenValidationRule.FromDefault(),
                InvoiceItemCurrencyValidationRule.FromDefault(), 
                InvoiceMatchKeyTypeValidationRule.FromDefault()
            };
        }

        public IEnumerable<IInvoiceItemValidationRule> GenerateInvoiceItemRules()
        {
            return new IInvoiceItemValidationRule[]
            {
                InvoiceSpareDateStrictDateValidationRule.FromDefault(),
                PurchaseInvoiceItemValidationRule.FromDefault(),
                ReturnInvoiceItemValidationRule.FromDefault(),
                InvoiceItemTypeValidationRule.FromDefault(),
                InvoiceItemMissingArticleNameValidationRule.FromDefault(),
                InvoiceItemMissingSkuValidationRule.FromDefault()
            };
        }

        /// <summary>
        /// Reports run after all rules and receive the full invoice collection through
        /// CreateSummary.
        /// </summary>
        public IEnumerable<IInvoiceReport> GenerateInvoiceReport()
        {
            return new IInvoiceReport[]
            {
                InvoiceReportSumContactsValidation.FromDefault(),
                InvoiceReportSumStoreValidation.FromDefault(),
                InvoiceReportCreateDateValidation.FromDefault(),
                InvoiceReportSumDifferentCurrenyValidation.FromDefault(),
                InvoiceReportSumValidation.FromDefault(),
                InvoiceReportDiscountSumValidation.FromDefault()
            };
        }
    }
}

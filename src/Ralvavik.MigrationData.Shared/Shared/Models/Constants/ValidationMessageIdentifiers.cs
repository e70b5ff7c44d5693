/*
 * Message keys, each a constant string with the MigrationData. prefix. The first group names
 * problems found in invoice data: missing headers, a wrong type or currency, a missing SKU or
 * article name, an invalid quantity on a purchase or on a return, and five numbered date spare
 * rules. The rest name summary figures: number of contacts and stores, the first and last create
 * dates, currency totals, invoice and item counts, returns, and total discount. Changing a string
 * changes the key that every stored message carries.
 */
namespace Ralvavik.MigrationData.Shared.Models.Constants
{
    public static class ValidationMessageIdentifiers
    {
        public const string MissingHeadersSummary = "MigrationData.missingHeadersSummary";
        public const string InvoiceTypeError = "MigrationData.invoiceTypeError";
        public const string InvoiceCurrencyError = "MigrationData.invoiceCurrencyError";
        public const string InvoiceMissingSku = "MigrationData.invoiceMissingSku";
        public const string InvoiceMissingArticleName = "MigrationData.invoiceMissingArticleName";
        public const string InvalidQuantityOnPurchase = "MigrationData.invalidQuantityOnPurchase";
        public const string InvalidQuantityOnReturn = "MigrationData.invalidQuantityOnReturn";
        /// <summary>
        /// These five keys differ only by their trailing digit, while ValidationMessageVariables
        /// has a single DateSpare variable.
        /// </summary>
        public const string ValidationRuleDateSpare1 = "MigrationData.validationRuleDateSpare1";
        public const string ValidationRuleDateSpare2 = "MigrationData.validationRuleDateSpare2";
        public const string ValidationRuleDateSpare3 = "MigrationData.validationRuleDateSpare3";
        public const string ValidationRuleDateSpare4 = "MigrationData.validationRuleDateSpare4";
        public const string ValidationRuleDateSpare5 = "MigrationData.validationRuleDateSpare5";
        public const string NumberOfContactsSummary = "MigrationData.numberOfContactsSummary";
        public const string NumberOfStores = "MigrationData.numberOfStores";
        public const string InvoiceFirstCreateDate = "MigrationData.invoiceFirstCreateDate";
        public const string InvoiceLastCreateDate = "MigrationData.invoiceLastCreateDate";
        public const string TotalCurrency = "MigrationData.totalCurrency";
        public const string CurrencySummary = "MigrationData.currencySummary";
        public const string TotalInvoicesCount = "MigrationData.totalInvoicesCount";
        public const string TotalInvoiceItemsCount = "MigrationData.totalInvoiceItemsCount";
        public const string IncludingReturns = "MigrationData.includingReturns";
        public const string TotalInvoiceDiscount = "MigrationData.totalInvoiceDiscount";
    }
}

/*
 * Variable names, each prefixed MigrationData., for values that can accompany a message. They
 * cover receipt id, file line number, type, quantity, date spare, currency and currency counts,
 * first and last create dates, invoice, item and return counts, number of contacts, store counter,
 * total discount and missing headers. These strings are the dictionary keys themselves, so any
 * code that reads variables back must use exactly the text given here.
 */
namespace Ralvavik.MigrationData.Shared.Models.Constants
{
    public static class ValidationMessageVariables
    {
        public const string UniqueReceiptId = "MigrationData.uniqueReceiptId";
        public const string FileLineNumber = "MigrationData.fileLineNumber";
        public const string Type = "MigrationData.type";
        public const string Quantity = "MigrationData.quantity";
        public const string DateSpare = "MigrationData.dateSpare";
        public const string Currency = "MigrationData.currency";
        public const string CurrencyCount = "MigrationData.currencyCount";
        public const string TotalInvoiceItemCurrency = "MigrationData.totalInvoiceItemCurrency";
        public const string TotalNumberOfCurrencyCount = "MigrationData.totalNumberOfCurrencyCount";
        public const string FirstCreateDate = "MigrationData.fistCreateDate";
        public const string LastCreateDate = "MigrationData.lastCreateDate";
        public const string InvoicesCount = "MigrationData.invoicesCount";
        public const string InvoiceItemsCount = "MigrationData.invoiceItemsCount";
        public const string ReturnCount = "MigrationData.returnCount";
        public const string NumberOfContacts = "MigrationData.numberOfContacts";
        public const string StoreCounter = "MigrationData.storeCounter";
        public const string TotalDiscount = "MigrationData.totalDiscount";
        public const string MissingHeaders = "MigrationData.missingheaders";
    }
}

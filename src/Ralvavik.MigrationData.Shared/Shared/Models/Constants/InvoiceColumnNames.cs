/*
 * Sixteen camelCase column names for invoice data, covering contact matching (match key, its type,
 * contact type), receipt identity (unique receipt id, receipt number, store external id), dates,
 * currency and exchange rate, prices, and per-item fields such as type, SKU, article name and
 * quantity. Refer to columns through these constants rather than repeating the literal text, so a
 * renamed column changes in one place.
 */
namespace Ralvavik.MigrationData.Shared.Models.Constants
{
    public static class InvoiceColumnNames
    {
        public const string MatchKey = "matchKey";
        public const string MatchKeyType = "matchKeyType";
        public const string ContactType = "contactType";
        public const string UniqueReceiptId = "uniqueReceiptId";
        public const string CreatedDate = "createdDate";
        public const string Currency = "currency";
        public const string ExchangeRateToGroupCurrency = "exchangeRateToGroupCurrency";
        public const string TotalGrossPrice = "totalGrossPrice";
        public const string Type = "type";
        public const string Sku = "sku";
        public const string ArticleName = "articleName";
        public const string Quantity = "quantity";
        public const string GrossPaidPrice = "grossPaidPrice";
        public const string Header = "header";
        public const string StoreExternalId = "storeExternalId";
        public const string ReceiptNumber = "receiptNumber";
    }
}

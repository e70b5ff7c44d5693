/*
 * Maps the columns of an invoice CSV header, by column name, onto an invoice model, including its
 * nested contact.
 */
using CsvHelper.Configuration;

using Ralvavik.MigrationData.Invoice.Validation.Service.Models;
using Ralvavik.MigrationData.Validation.Service.Helpers.Csv;

namespace Ralvavik.MigrationData.Invoice.Validation.Service.Helpers.Csv.Maps
{
    public sealed class InvoiceMap : ClassMap<ImportInvoiceModel>
    {
        public InvoiceMap()
        {
            var parser = new TestDecimalConverter();

            Map(m => m.ImportInvoiceContact.ContactType).Name("contactType");
            Map(m => m.ImportInvoiceContact.MatchKey).Name("matchKey");
            Map(m => m.ImportInvoiceContact.MatchKeyType).Name("matchKeyType");
            Map(m => m.UniqueReceiptId).Name("uniqueReceiptId");
            Map(m => m.ReceiptNumber).Name("receiptNumber");
            Map(m => m.CreatedDate).Name("createdDate");
            Map(m => m.StoreExternalId).Name("storeExternalId");
            Map(m => m.Currency).Name("currency");
            // An empty total reads as 0 and an empty exchange rate as 1. Because
            // useOnConversionFailure is false, a non-empty value that fails conversion is not
            // replaced by the default.
            Map(m => m.TotalGrossPrice).Name("totalGrossPrice").Default(decimal.Zero, false).TypeConverter(parser);
            Map(m => m.ExchangeRate).Name("exchangeRateToGroupCurrency").Default(decimal.One, false).TypeConverter(parser);
            // Ignored so that no column is needed for it; the line number does not come from the
            // file's columns.
            Map(m => m.FileLineNumber).Ignore();
        }
    }
}

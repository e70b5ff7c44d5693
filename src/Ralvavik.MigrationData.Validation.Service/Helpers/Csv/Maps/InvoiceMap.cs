/*
 * Maps one CSV row onto ImportInvoiceModel for CsvHelper, filling the nested contact and payment
 * method objects from flat columns of that same row. Columns without Optional must be present, and
 * the two decimal amounts go through TestDecimalConverter so comma decimals parse.
 */
using CsvHelper.Configuration;
using Ralvavik.MigrationData.Validation.Service.Models;

namespace Ralvavik.MigrationData.Validation.Service.Helpers.Csv.Maps
{
    internal sealed class InvoiceMap : ClassMap<ImportInvoiceModel>
    {
        internal InvoiceMap()
        {
            var testDecimalConverter = new TestDecimalConverter();
            
            // Nested property paths let CsvHelper build ImportInvoiceContact from this row's
            // columns.
            Map(m => m.ImportInvoiceContact.ContactType)
                .Name("contactType");

            Map(m => m.ImportInvoiceContact.MatchKey)
                .Name("matchKey");

            Map(m => m.ImportInvoiceContact.MatchKeyType)
                .Name("matchKeyType");

            Map(m => m.PaymentMethod.Description)
                .Name("description")
                .Optional();

            Map(m => m.PaymentMethod.Value)
                .Name("value")
                .Optional();

            // Here the "type" header feeds the payment method, not the invoice itself.
            Map(m => m.PaymentMethod.Type)
                .Name("type")
                .Optional();

            Map(m => m.UniqueReceiptId)
                .Name("uniqueReceiptId");

            Map(m => m.ReceiptNumber)
                .Name("receiptNumber");

            Map(m => m.CreatedDate)
                .Name("createdDate");

            Map(m => m.StoreExternalId)
                .Name("storeExternalId");

            Map(m => m.Currency)
                .Name("currency");

            Map(m => m.TotalGrossPrice)
                .Name("totalGrossPrice")
                .Default(decimal.Zero)
                .TypeConverter(testDecimalConverter);

            // The header name differs from the property; an empty field gives a rate of one.
            Map(m => m.ExchangeRate)
                .Name("exchangeRateToGroupCurrency")
                .Default(decimal.One)
                .TypeConverter(testDecimalConverter);
            
            // Not read from the file; no CSV column feeds it.
            Map(m => m.FileLineNumber)
                .Ignore();
        }
    }
}

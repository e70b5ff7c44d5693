/*
 * Maps point transaction CSV columns, by header name, onto the point model.
 */
using CsvHelper.Configuration;
using Ralvavik.MigrationData.Point.Validation.Service.Models;
using Ralvavik.MigrationData.Validation.Service.Helpers.Csv;

namespace Ralvavik.MigrationData.Point.Validation.Service.Helpers.Csv.Maps
{
    public sealed class PointTransactionImportModelMap : ClassMap<PointTransactionImportModel>
    {
        public PointTransactionImportModelMap()
        {
            Map(m => m.Key).Name("key");
            Map(m => m.KeyType).Name("keyType");
            Map(m => m.TransactionType).Name("transactionType");
            // An empty amount reads as 0; a value that fails conversion is not defaulted.
            Map(m => m.Amount).Name("amount").Default(decimal.Zero, false).TypeConverter(new TestDecimalConverter());
            Map(m => m.TransactionDate).Name("transactionDate");
            // Optional, so a file without a validTo column still reads; the other mapped columns
            // are the ones the CSV file rule requires.
            Map(m => m.ValidTo).Name("validTo").Optional();
            Map(m => m.FileLineNumber).Ignore();
        }
    }
}

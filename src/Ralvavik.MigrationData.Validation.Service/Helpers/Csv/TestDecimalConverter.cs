/*
 * CsvHelper decimal converter that reads null or empty fields as zero and accepts a comma as
 * decimal separator, failing with a message that names the row and column.
 */
using System;
using System.Globalization;
using CsvHelper;
using CsvHelper.Configuration;
using CsvHelper.TypeConversion;

namespace Ralvavik.MigrationData.Validation.Service.Helpers.Csv
{
    public class TestDecimalConverter : DecimalConverter
    {
        public override object ConvertFromString(string text, IReaderRow row, MemberMapData memberMapData)
        {
            if (string.IsNullOrEmpty(text))
            {
                return decimal.Zero;
            }

            // "12,50" becomes "12.50", which under an invariant culture parses as 12.5;
            // NumberStyles.Number applies when the map sets no styles.
            if (decimal.TryParse(text.Replace(",", "."), memberMapData.TypeConverterOptions.NumberStyles ?? NumberStyles.Number, memberMapData.TypeConverterOptions.CultureInfo, out var returnValue))
            {
                return returnValue;
            }

            // Row is the parser's current row; column is the header name at the current field
            // index.
            throw new FormatException($"Input string was not in a correct format! value: {text}, row: {row.Context.Parser.Row}, column: {row.HeaderRecord[row.CurrentIndex]}");
        }
    }
}

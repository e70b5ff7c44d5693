/*
 * Checks that a CSV file's header row contains every mandatory column and reports any missing ones
 * as a single summary error. Only the first row is read; data rows are not inspected. The file is
 * opened through storage as UTF-8, without detecting byte-order marks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using CsvHelper;
using CsvHelper.Configuration;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Storage.Interface;

namespace Ralvavik.MigrationData.Validation.Service.ValidationRules.File
{
    public class CsvFileValidationRule : IFileValidationRule
    {
        private readonly IStorageAccess _storageAccess;

        public CsvFileValidationRule(IStorageAccess storageAccess)
        {
            _storageAccess = storageAccess ?? throw new ArgumentNullException(nameof(storageAccess));
        }
        
        public static IFileValidationRule FromStorageAccess(IStorageAccess storageAccess)
        {
            return new CsvFileValidationRule(storageAccess);
        }
        
        public bool Validate(IFileValidationResult fileValidationResult,
            IValidationResultBuilder validationResultBuilder)
        {
            using (var reader = new StreamReader(_storageAccess.GetFileStream(fileValidationResult.File), Encoding.UTF8, false))
            {
                return Validate(reader, validationResultBuilder);
            }
        }

        private bool Validate(StreamReader sourceStream, IValidationResultBuilder validationResultBuilder)
        {
            var missingHeaders = GetFileMissingHeaders(sourceStream);

            // An empty list means all mandatory columns are present, and nothing is recorded.
            if (!missingHeaders.Any())
            {
                return true;
            }

            // Example: a file lacking sku and quantity records one message whose metadata value is
            // "sku, quantity", in MandatoryHeaders order.
            var metadata = new Dictionary<string, string>
            {
                {
                    "MigrationData.missingheaders", string.Join(", ", missingHeaders)
                }
            };

            validationResultBuilder.AddValidationRuleErrorMessage(
                "MigrationData.missingHeadersSummary",
                metadata
            );

            return false;
        }

        /// <summary>
        /// These names include "header", which the CSV helper reads to tell invoice rows from item
        /// rows.
        /// </summary>
        private static readonly string[] MandatoryHeaders =
        {
            "matchKey", 
            "matchKeyType", 
            "contactType", 
            "uniqueReceiptId", 
            "createdDate",
            "currency", 
            "exchangeRateToGroupCurrency", 
            "totalGrossPrice", 
            "type", 
            "sku",
            "articleName",
            "articleGroup", 
            "quantity", 
            "grossPaidPrice",
            "header",
            "storeExternalId", 
            "receiptNumber"
        };

        /// <summary>
        /// The Read then ReadHeader pair loads just the header row into HeaderRecord.
        /// </summary>
        private static List<string> GetFileMissingHeaders(TextReader reader)
        {
            var configuration = CsvSettings.GetConfiguration();

            using (var csv = new CsvReader(reader, configuration))
            {
                csv.Read();
                csv.ReadHeader();
                string[] columnNames = csv.HeaderRecord;

                // Both sides are lowercased and trimmed, so a column " SKU " satisfies "sku"; a
                // mandatory name counts as missing only when no column matches it.
                return MandatoryHeaders
                    .Where(header => columnNames.All(cn => cn.ToLower().Trim() != header.ToLower().Trim()))
                    .ToList();
            }
        }
    }
    
    /// <summary>
    /// Same settings as the configuration used when converting CSV files to models: semicolon
    /// delimiter, trimmed fields and lowercase header matching.
    /// </summary>
    public static class CsvSettings
    {
        public static CsvConfiguration GetConfiguration()
        {
            return new CsvConfiguration(CultureInfo.InvariantCulture)
            {
                HasHeaderRecord = true,
                Delimiter = ";",
                BufferSize = 4096,
                Quote = '\"',
                TrimOptions = TrimOptions.Trim,
                PrepareHeaderForMatch = args => args.Header.ToLower()                
            };
        }
    }
}

/*
 * Turns a semicolon-separated invoice export into invoice models. The file is opened through
 * storage and read row by row, matching headers through the configuration passed in, which
 * CsvSettings supplies. A row whose "header" column is "1" starts a new invoice. Every other row
 * becomes an item of the invoice started most recently.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using CsvHelper;
using CsvHelper.Configuration;
using Ralvavik.MigrationData.Storage.Interface;
using Ralvavik.MigrationData.Validation.Service.Models;

namespace Ralvavik.MigrationData.Validation.Service.Helpers.Csv
{
    internal class CsvToModelHelper
    {
        private readonly CsvConfiguration _configuration;
        private readonly IEnumerable<ClassMap> _maps;
        private readonly IStorageAccess _storageAccess;

        private CsvToModelHelper(CsvConfiguration configuration, IEnumerable<ClassMap> maps, IStorageAccess storageAccess)
        {
            _configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
            _maps = maps ?? throw new ArgumentNullException(nameof(maps));
            _storageAccess = storageAccess ?? throw new ArgumentNullException(nameof(storageAccess));
        }

        public static CsvToModelHelper FromMapsAndConfiguration(CsvConfiguration configuration, IEnumerable<ClassMap> maps,
            IStorageAccess storageAccess)
        {
            return new CsvToModelHelper(configuration, maps, storageAccess);
        }

        /// <summary>
        /// The list is fully built before the using blocks dispose the reader and stream, so the
        /// returned sequence stays usable after the file is closed.
        /// </summary>
        public IEnumerable<ImportInvoiceModel> ConvertToModel(IFileValidationResult fileValidationResult)
        {
            using (var stream = _storageAccess.GetFileStream(fileValidationResult.File))
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            {
                return ParseTransaction(reader);
            }
        }
        
        private IEnumerable<ImportInvoiceModel> ParseTransaction(StreamReader reader)
        {
            var result = new List<ImportInvoiceModel>();

            using (var csv = new CsvReader(reader, _configuration))
            {
                // Maps must be registered before any GetRecord call so each model type is bound to
                // its columns.
                foreach (var map in _maps)
                {
                    csv.Context.RegisterClassMap(map);
                }

                // The first Read plus ReadHeader consume the header row, so later GetField calls
                // can look columns up by name.
                csv.Read();
                csv.ReadHeader();

                ImportInvoiceModel currentInvoice = null;
                while (csv.Read())
                {
                    // Example: rows with header values 1, 0, 0, 1, 0 give two invoices, holding
                    // two items and one item.
                    var isHeaderLine = csv.GetField<string>("header") == "1";
                    if (isHeaderLine)
                    {
                        currentInvoice = csv.GetRecord<ImportInvoiceModel>();
                        // Parser.Row is the row of the current record, kept so later checks can
                        // point back into the file.
                        currentInvoice.FileLineNumber = csv.Context.Parser.Row;
                        result.Add(currentInvoice);
                    }
                    else
                    {
                        // An item row before any invoice row has no invoice to join, so the whole
                        // parse fails.
                        if (currentInvoice is null)
                        {
                            throw new Exception("The imported invoice item did not have a parent invoice.");
                        }
                        
                        var invoiceItem = csv.GetRecord<ImportInvoiceItemModel>();
                        invoiceItem.FileLineNumber = csv.Context.Parser.Row;
                        currentInvoice.ImportedInvoiceItems.Add(invoiceItem);
                    }
                }
            }

            return result;
        }
    }

    /// <summary>
    /// Fields are trimmed and header names lowercased before matching, so a column written "Header"
    /// still matches the "header" lookup.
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

/*
 * Reads a stored CSV file in which each row is either an invoice or an item of the invoice above
 * it, and returns the invoices with their items attached. ConvertToModel opens the file through
 * the storage access and hands a UTF-8 reader to ParseTransaction. ParseTransaction registers the
 * class maps, skips the header and walks the rows in order, so row order decides which invoice
 * owns each item.
 */
using CsvHelper;
using CsvHelper.Configuration;
using System.Text;
using Ralvavik.MigrationData.Invoice.Validation.Service.Models;
using Ralvavik.MigrationData.Storage.Interface;
using Ralvavik.MigrationData.Validation.Interface;

namespace Ralvavik.MigrationData.Invoice.Validation.Service.Helpers.Csv
{
    public class CsvToModelHelper : IConverter
    {
        private readonly CsvConfiguration _configuration;
        private readonly IEnumerable<ClassMap> _maps;
        private readonly IStorageAccess _storageAccess;

        /// <summary>
        /// Construction goes through FromMapsAndConfiguration; any null argument throws
        /// ArgumentNullException here rather than later while a file is read.
        /// </summary>
        private CsvToModelHelper(CsvConfiguration configuration, IEnumerable<ClassMap> maps, IStorageAccess storageAccess)
        {
            _configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
            _maps = maps ?? throw new ArgumentNullException(nameof(maps));
            _storageAccess = storageAccess ?? throw new ArgumentNullException(nameof(storageAccess));
        }

        /// <summary>
        /// creates an instance of this class using a <see cref="CsvConfiguration"/> configuration and <see cref="IEnumerable{ClassMap}"/> mappings
        /// </summary>
        /// <param name="configuration">configurations to use for this instance</param>
        /// <param name="maps">class mappings</param>
        /// <param name="storageAccess"><see cref="IStorageAccess">Storage</see> object</param>
        /// <returns></returns>
        public static CsvToModelHelper FromMapsAndConfiguration(CsvConfiguration configuration, IEnumerable<ClassMap> maps, IStorageAccess storageAccess)
        {
            return new CsvToModelHelper(configuration, maps, storageAccess);
        }

        /// <summary>
        /// converts the provided file to correct models
        /// </summary>
        /// <typeparam name="T">class to convert to</typeparam>
        /// <param name="fileValidationResult">file to process</param>
        /// <returns>converted records</returns>
        public IEnumerable<T> ConvertToModel<T>(IFileValidationResult fileValidationResult) where T : class
        {
            using Stream sourceStream = _storageAccess.GetFileStream(fileValidationResult.File);
            using var streamReader = new StreamReader(sourceStream, Encoding.UTF8);

            // The parsed list holds ImportInvoiceModel objects, so this cast succeeds only when T
            // is ImportInvoiceModel or a reference type it converts to, such as object; any other
            // T throws InvalidCastException. The list is complete before the stream is disposed.
            return (IEnumerable<T>)ParseTransaction(streamReader);
        }

        /// <summary>
        /// Parse provided data with registered <see cref="ClassMap"/> classes and returns <see cref="List{ImportInvoiceModel}"/>
        /// </summary>
        /// <param name="reader"></param>
        private IEnumerable<ImportInvoiceModel> ParseTransaction(StreamReader reader)
        {
            var output = new List<ImportInvoiceModel>();
            using var csv = new CsvReader(reader, _configuration);

            foreach (var map in _maps)
            {
                csv.Context.RegisterClassMap(map);
            }

            ImportInvoiceModel? receipt = null;

            // The first Read and ReadHeader consume the header row, so lookups by name such as
            // "header" work and the header is not parsed as data.
            csv.Read();
            csv.ReadHeader();

            while (csv.Read())
            {
                // A "header" value of exactly "1" starts a new invoice; any other value makes the
                // row an item of the latest invoice, e.g. flags 1, 0, 0, 1, 0 give two invoices
                // with two and one items.
                if (csv.GetField<string>("header") == "1")
                {
                    receipt = csv.GetRecord<ImportInvoiceModel>();
                    // Keeps the parser's row counter so later validation can point back into the
                    // file.
                    receipt!.FileLineNumber = csv.Context.Parser.Row;
                    output.Add(receipt);
                }
                else
                {
                    if (receipt is null)
                    {
                        throw new Exception("The imported invoice item" +
                                            " did not have a parent invoice.");
                    }

                    var invoiceItem = csv.GetRecord<ImportInvoiceItemModel>();
                    invoiceItem!.FileLineNumber = csv.Context.Parser.Row;
                    receipt!.ImportedInvoiceItems.Add(invoiceItem);
                }

            }

            return output;
        }
    }
}

/*
 * Checks that an invoice CSV stored in the file store has every required column before any row is
 * processed. The public Validate opens the stored file as UTF-8 through the storage access and
 * passes the reader to the private Validate. That method asks GetFileMissingHeaders for the
 * required names absent from the header row. When the list is non-empty, it adds one error message
 * naming them and returns false; otherwise it returns true and adds nothing.
 */
using CsvHelper;
using System.Text;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Shared.Models.Constants;
using Ralvavik.MigrationData.Storage.Interface;
using Ralvavik.MigrationData.Validation.Interface;
using Ralvavik.MigrationData.Validation.Service.Helpers.Csv;

namespace Ralvavik.MigrationData.Invoice.Validation.Service.ValidationRules.File
{
    public class CsvFileValidationRule : IFileValidationRule
    {
        /// <summary>
        /// These are the required column names, and any missing ones are reported in the order of
        /// this array.
        /// </summary>
        private static readonly string[] MandatoryHeaders = new string[]
        {
            InvoiceColumnNames.MatchKey,
            InvoiceColumnNames.MatchKeyType,
            InvoiceColumnNames.ContactType,
            InvoiceColumnNames.UniqueReceiptId,
            InvoiceColumnNames.CreatedDate,
            InvoiceColumnNames.Currency,
            InvoiceColumnNames.ExchangeRateToGroupCurrency,
            InvoiceColumnNames.TotalGrossPrice,
            InvoiceColumnNames.Type,
            InvoiceColumnNames.Sku,
            InvoiceColumnNames.ArticleName,
            InvoiceColumnNames.Quantity,
            InvoiceColumnNames.GrossPaidPrice,
            InvoiceColumnNames.Header,
            InvoiceColumnNames.StoreExternalId,
            InvoiceColumnNames.ReceiptNumber
                                                                         };
        private readonly IStorageAccess _storageAccess;

        public CsvFileValidationRule(IStorageAccess storageAccess)
        {
            // A missing storage access fails here at construction, so Validate can always rely on
            // the field.
            _storageAccess = storageAccess ?? throw new ArgumentNullException(nameof(storageAccess));
        }
        public static IFileValidationRule FromStorageAccess(IStorageAccess storageAccess)
        {
            return new CsvFileValidationRule(storageAccess);
        }
        public bool Validate(IFileValidationResult fileValidationResult, IValidationResultBuilder validationResultBuilder)
        {
            // The false argument turns off byte-order-mark detection, so the stream is always
            // decoded as UTF-8. The using block closes the reader once the result is known.
            using (var reader = new StreamReader(_storageAccess.GetFileStream(fileValidationResult.File), Encoding.UTF8, false))
            {
                return Validate(reader, validationResultBuilder);
            }
        }

        private bool Validate(StreamReader sourceStream, IValidationResultBuilder validationResultBuilder)
        {
            var fileMissingHeaders = GetFileMissingHeaders(sourceStream);

            if (fileMissingHeaders.Any())
            {
                // Example: if the Currency and Sku columns are absent, this variable holds those
                // two constant names joined by a comma and a space, and one summary error carries
                // it.
                var variables = new Dictionary<string, string> {
                            { ValidationMessageVariables.MissingHeaders, string.Join(", ", fileMissingHeaders) },
                        };

                validationResultBuilder.AddValidationRuleErrorMessage(
                    ValidationMessageIdentifiers.MissingHeadersSummary,
                    variables);

                return false;
            }

            return true;
        }

        private static List<string> GetFileMissingHeaders(TextReader reader)
        {
            var configuration = CsvSettings.GetConfiguration();

            using (var csv = new CsvReader(reader, configuration))
            {
                // CsvHelper needs Read to load the first row before ReadHeader can take it as the
                // header, so the order of these two calls matters. Only that first row is read
                // from the file.
                csv.Read();
                csv.ReadHeader();
                var columnNames = csv.HeaderRecord;

                // Matching ignores case and surrounding spaces on both sides, so a column written
                // " sku " satisfies a required "Sku". A required name is returned only when no
                // column in the header matches it.
                return MandatoryHeaders.Where(header => columnNames.All(cn => cn.ToLower().Trim() != header.ToLower().Trim())).ToList();
            }
        }
    }
}

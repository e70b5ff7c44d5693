/*
 * Checks that the header row of a stored CSV file names every mandatory point column, and adds a
 * single error message listing any that are missing. Only the first row is read, so data rows are
 * not checked here.
 */
using System.Text;
using CsvHelper;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Shared.Models.Constants;
using Ralvavik.MigrationData.Storage.Interface;
using Ralvavik.MigrationData.Validation.Interface;
using Ralvavik.MigrationData.Validation.Service.Helpers.Csv;

namespace Ralvavik.MigrationData.Point.Validation.Service.ValidationRules.File
{
    public class CsvFileValidationRule : IFileValidationRule
    {
        /// <summary>
        /// validTo is absent from this list because the point class map treats it as optional.
        /// </summary>
        private static readonly string[] MandatoryHeaders = { "key", "keyType", "transactionType", "amount", "transactionDate" };

        private readonly IStorageAccess _storageAccess;

        public CsvFileValidationRule(IStorageAccess storageAccess)
        {
            _storageAccess = storageAccess ?? throw new ArgumentNullException(nameof(storageAccess));
        }

        public static IFileValidationRule FromStorageAccess(IStorageAccess storageAccess)
        {
            return new CsvFileValidationRule(storageAccess);
        }

        public bool Validate(IFileValidationResult fileValidationResult, IValidationResultBuilder validationResultBuilder)
        {
            using var reader = new StreamReader(_storageAccess.GetFileStream(fileValidationResult.File), Encoding.UTF8, false);
            using var csv = new CsvReader(reader, CsvSettings.GetConfiguration());

            csv.Read();
            csv.ReadHeader();
            // Header cells are trimmed and compared ignoring case, so ' Amount ' satisfies amount.
            // Missing names keep the order of this list: a file missing amount and transactionDate
            // gives 'amount, transactionDate'.
            var missingHeaders = MandatoryHeaders
                .Where(header => csv.HeaderRecord.All(cn => cn.Trim().ToLower() != header.ToLower()))
                .ToList();

            if (!missingHeaders.Any())
            {
                return true;
            }

            var variables = new Dictionary<string, string>
            {
                { ValidationMessageVariables.MissingHeaders, string.Join(", ", missingHeaders) }
            };
            validationResultBuilder.AddValidationRuleErrorMessage(ValidationMessageIdentifiers.MissingHeadersSummary, variables);

            return false;
        }
    }
}

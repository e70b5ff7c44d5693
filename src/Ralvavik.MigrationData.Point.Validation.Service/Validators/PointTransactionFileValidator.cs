using Ralvavik.MigrationData.Point.Validation.Service.ValidationRules.File;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Storage.Interface;
using Ralvavik.MigrationData.Validation.Interface;
using Ralvavik.MigrationData.Validation.Service.Models;

namespace Ralvavik.MigrationData.Point.Validation.Service.Validators
{
    /// <summary>
    /// Chooses the structure rule by file extension and records the content type that the later
    /// conversion relies on.
    /// </summary>
    internal class PointTransactionFileValidator
    {
        private readonly IStorageAccess _storageAccess;

        /// <summary>
        /// A null storage access fails when the validator is built.
        /// </summary>
        private PointTransactionFileValidator(IStorageAccess storageAccess)
        {
            _storageAccess = storageAccess ?? throw new ArgumentNullException(nameof(storageAccess));
        }

        public static PointTransactionFileValidator FromStorageAccess(IStorageAccess storageAccess)
        {
            return new PointTransactionFileValidator(storageAccess);
        }
        
        public FileValidationResult Validate(string file, IValidationResultBuilder validationResultBuilder)
        {
            // At most one rule is added, so the loop below runs once or not at all.
            var validationRules = new List<IFileValidationRule>();
            var fileValidationResult = new FileValidationResult { File = file };
            
            // The comparison is exact and case-sensitive. Example: "a.csv" gives ".csv" and
            // matches, "a.CSV" gives ".CSV" and goes to the skip branch. For "a.tar.csv" only
            // ".csv" is checked.
            if (Path.GetExtension(file) == ".csv")
            {
                fileValidationResult.ContentType = ContentType.Csv;
                validationRules.Add(CsvFileValidationRule.FromStorageAccess(_storageAccess));
            }
            else if (Path.GetExtension(file) == ".xml")
            {
                fileValidationResult.ContentType = ContentType.Xml;
                validationRules.Add(XmlFileValidationRule.FromStorageAccess(_storageAccess));                
            }
            else
            {
                // Unknown extensions are reported as skipped files instead of raising an error.
                var validationErrorVariables = new Dictionary<string, string>
                {
                    {
                        "MigrationData.fileSkiped", file
                    }
                };
                validationResultBuilder.AddValidationRuleErrorMessage("MigrationData.skippedFile", validationErrorVariables);
                
                // NotValid makes the later conversion throw, so the caller has to check
                // IsFileValid first.
                fileValidationResult.ContentType = ContentType.NotValid;
                fileValidationResult.IsFileValid = false;
                // Returns early, so no structure rule runs for a skipped file.
                return fileValidationResult;
            }
            
            // Each rule overwrites IsFileValid, so the result holds the last rule's answer. With
            // the single rule added above, that is its own result.
            foreach (var validationRule in validationRules)
            {
                fileValidationResult.IsFileValid = validationRule.Validate(fileValidationResult, validationResultBuilder);
            }

            return fileValidationResult;
        }
    }
}

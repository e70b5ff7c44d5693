using System;
using Ralvavik.MigrationData.Invoice.Validation.Service.Validators;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Storage.Interface;
using Ralvavik.MigrationData.Validation.Interface;

namespace Ralvavik.MigrationData.Invoice.Validation.Service
{
    /// <summary>
    ///     FileValidationEngine can be used to validate a file
    /// </summary>
    public class FileValidationEngine : IFileValidationEngine
    {
        private readonly IStorageAccess _storageAccess;

        /// <summary>
        ///     initializes a new instance of FileValidationEngine
        /// </summary>
        public FileValidationEngine(IStorageAccess storageAccess)
        {
            _storageAccess = storageAccess ?? throw new ArgumentNullException(nameof(storageAccess));
        }

        /// <summary>
        /// Equivalent to calling the constructor.
        /// </summary>
        public static FileValidationEngine FromStorageAndLiveAccess(IStorageAccess storageAccess)
        {
            return new FileValidationEngine(storageAccess);
        }

        /// <summary>
        ///     Tries to validate the file in the passed path
        /// </summary>
        /// <param name="fileName">the path of the file that should be validated</param>
        /// <param name="validationResultBuilder">a callback that will be used to add potential messages</param>
        /// <returns>A file validation result</returns>
        public IFileValidationResult ValidateFileStructure(string fileName, IValidationResultBuilder validationResultBuilder)
        {
            return Validate(fileName, validationResultBuilder);
        }

        private IFileValidationResult Validate(string file, IValidationResultBuilder validationResultBuilder)
        {
            // A new validator is created for each file, so no state carries over between files.
            return InvoiceFileValidator
                .FromStorageAccess(_storageAccess)
                .Validate(file, validationResultBuilder);
        }
    }
}

/*
 * Runs the structural check on a single file. Each call builds a fresh InvoiceFileValidator over
 * the held storage access and returns its result, which records the content type picked from the
 * file extension and whether the file passed. Any messages go into the caller's builder.
 */
using System;
using Ralvavik.MigrationData.Storage.Interface;
using Ralvavik.MigrationData.Validation.Interface;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Validation.Service.Validators;

namespace Ralvavik.MigrationData.Validation.Service
{
    public class FileValidationEngine : IFileValidationEngine
    {
        private readonly IStorageAccess _storageAccess;

        public FileValidationEngine(IStorageAccess storageAccess)
        {
            // The null guard fails at construction, so a later ValidateFileStructure call cannot
            // fail for lack of storage access.
            _storageAccess = storageAccess ?? throw new ArgumentNullException(nameof(storageAccess));
        }

        public static FileValidationEngine FromStorageAndLiveAccess(IStorageAccess storageAccess)
        {
            return new FileValidationEngine(storageAccess);
        }

        public IFileValidationResult ValidateFileStructure(string fileName, IValidationResultBuilder validationResultBuilder)
        {
            return Validate(fileName, validationResultBuilder);
        }

        private IFileValidationResult Validate(string file, IValidationResultBuilder validationResultBuilder)
        {
            // A new validator is created for every file, so nothing is carried over from one file
            // to the next.
            return InvoiceFileValidator.FromStorageAccess(_storageAccess).Validate(file, validationResultBuilder);
        }
    }
}

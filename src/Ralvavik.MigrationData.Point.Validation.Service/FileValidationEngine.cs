/*
 * Entry point for checking the structure of a point transaction file. Each call builds a fresh
 * PointTransactionFileValidator over the held storage access and returns its result unchanged. The
 * engine keeps no other state, so calls do not depend on each other.
 */
#nullable enable

using Ralvavik.MigrationData.Point.Validation.Service.Validators;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Storage.Interface;
using Ralvavik.MigrationData.Validation.Interface;

namespace Ralvavik.MigrationData.Point.Validation.Service
{
    public class FileValidationEngine : IFileValidationEngine
    {
        private readonly IStorageAccess _storageAccess;
        
        public FileValidationEngine(IStorageAccess storageAccess)
        {
            // A null storage access is rejected here, so every later validation can rely on having
            // one.
            _storageAccess = storageAccess ??
                throw new ArgumentNullException(nameof(storageAccess));
        }

        /// <summary>
        /// Passes its argument straight to the constructor, so the same null check applies.
        /// </summary>
        public static FileValidationEngine FromStorageAndLiveAccess(IStorageAccess  storageAccess)
        {
            return new FileValidationEngine(storageAccess);
        }

        public IFileValidationResult ValidateFileStructure(string fileName, IValidationResultBuilder validationResultBuilder)
        {
            return Validate(fileName, validationResultBuilder);
        }

        private IFileValidationResult Validate(string file, IValidationResultBuilder validationResultBuilder)
        {
            return PointTransactionFileValidator.FromStorageAccess(_storageAccess).Validate(file, validationResultBuilder);
        }
    }
}

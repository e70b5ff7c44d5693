/*
 * Validates a file validation result with no return value, so the builder passed in is where its
 * messages go.
 */
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Storage.Interface;

namespace Ralvavik.MigrationData.Validation.Interface
{
    public interface IValidationEngine
    {
        void Validate(IFileValidationResult fileValidationResult, IValidationResultBuilder validationResultBuilder);
    }
}

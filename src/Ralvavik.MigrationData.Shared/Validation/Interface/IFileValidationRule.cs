/*
 * A single check over a file validation result, which can report messages through the builder and
 * returns a boolean.
 */
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Storage.Interface;

namespace Ralvavik.MigrationData.Validation.Interface
{
    public interface IFileValidationRule
    {
        bool Validate(IFileValidationResult fileValidationResult, IValidationResultBuilder validationResultBuilder);
    }
}

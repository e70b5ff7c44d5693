/*
 * Contract for a file-level rule that inspects a file validation result, receives the result
 * builder and returns a boolean verdict.
 */
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Storage.Interface;

namespace Ralvavik.MigrationData.Validation.Service.ValidationRules.File
{
    public interface IFileValidationRule
    {
        bool Validate(IFileValidationResult fileValidationResult, IValidationResultBuilder validationResultBuilder);
    }
}

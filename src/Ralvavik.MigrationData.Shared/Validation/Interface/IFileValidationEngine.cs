/*
 * Checks a file's structure by name, writing into the builder; IsFileValid decides whether content
 * validation follows.
 */
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Storage.Interface;

namespace Ralvavik.MigrationData.Validation.Interface
{
    public interface IFileValidationEngine
    {
        IFileValidationResult ValidateFileStructure(string fileName, IValidationResultBuilder validationResultBuilder);
    }
}

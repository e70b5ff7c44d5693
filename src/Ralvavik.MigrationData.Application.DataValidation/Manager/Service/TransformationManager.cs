/*
 * Validates every file the storage lists, one after another, and streams one result per file to
 * the caller. Each file gets a fresh result builder that both engines share. The file engine
 * checks the structure and writes its errors into it, and the content engine runs only when that
 * check reports the file valid, adding its own messages to the same builder.
 */
using Microsoft.Extensions.Logging;

using Ralvavik.MigrationData.Manager.Interface;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Shared.Models;
using Ralvavik.MigrationData.Storage.Interface;
using Ralvavik.MigrationData.Validation.Interface;

namespace Ralvavik.MigrationData.Manager.Service;

public class TransformationManager : ITransformationManager
{
    private readonly IStorageAccess _storageAccess;
    private readonly IFileValidationEngine _fileValidationEngine;
    private readonly IValidationEngine _validationEngine;
    private readonly ILogger _logger;

    public TransformationManager(IStorageAccess storageAccess, IFileValidationEngine fileValidationEngine, IValidationEngine validationEngine, ILogger logger)
    {
        _storageAccess = storageAccess ?? throw new ArgumentNullException(nameof(storageAccess));
        _fileValidationEngine = fileValidationEngine ?? throw new ArgumentNullException(nameof(fileValidationEngine));
        _validationEngine = validationEngine ?? throw new ArgumentNullException(nameof(validationEngine));
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    /// <summary>
    ///     Validates each file of the storage: its structure and, when that is valid, its content.
    /// </summary>
    /// <returns>the messages of each file</returns>
    public async IAsyncEnumerable<IValidationResult> Validate()
    {
        foreach (var fileName in await _storageAccess.GetFileNamesAsync())
        {
            _logger.LogInformation("Validating file '{FileName}'", fileName);

            var validationResult = ValidationResultBuilder.FromFileName(fileName);
            var fileValidationResult = _fileValidationEngine.ValidateFileStructure(fileName, validationResult);
            // When the structure is broken, content rules are skipped, so the file is yielded with
            // its structure errors only.
            if (fileValidationResult.IsFileValid)
            {
                _validationEngine.Validate(fileValidationResult, validationResult);
            }

            // Yielding after each file lets the caller handle a result before the next file is
            // read. An exception from either engine ends the enumeration and leaves the remaining
            // files unvalidated.
            yield return validationResult;
        }
    }
}

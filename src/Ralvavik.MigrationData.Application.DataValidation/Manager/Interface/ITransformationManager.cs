/*
 * Contract for streaming one validation result per storage file.
 */
using Ralvavik.MigrationData.Shared.Interface;

namespace Ralvavik.MigrationData.Manager.Interface;

public interface ITransformationManager
{
    IAsyncEnumerable<IValidationResult> Validate();
}

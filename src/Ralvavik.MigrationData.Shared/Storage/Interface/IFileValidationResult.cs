/*
 * Reports whether a file is valid, its ContentType, and a File string.
 */
namespace Ralvavik.MigrationData.Storage.Interface
{
    public interface IFileValidationResult
    {
        bool IsFileValid { get; }

        ContentType ContentType { get; }

        string File { get; }
    }
}

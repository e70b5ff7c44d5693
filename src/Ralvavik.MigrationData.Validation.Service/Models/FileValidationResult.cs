/*
 * Holds the outcome of checking a file: whether it passed, its content type, and the File value
 * that helpers pass to GetFileStream to reopen it.
 */
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Storage.Interface;

namespace Ralvavik.MigrationData.Validation.Service.Models
{
    public class FileValidationResult : IFileValidationResult
    {
        public bool IsFileValid { get; set; }
        public ContentType ContentType { get; set; }
        public string File { get; set; }
    }
}

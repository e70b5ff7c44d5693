/*
 * Lists stored file names, and reads a file by name either as a stream or as text.
 */
namespace Ralvavik.MigrationData.Storage.Interface
{
    public interface IStorageAccess
    {
        Task<IEnumerable<string>> GetFileNamesAsync();

        Stream GetFileStream(string fileName);

        Task<string> GetFileContentAsync(string fileName);
    }
}

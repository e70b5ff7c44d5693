/*
 * Serves CSV and XML files from a directory named by the StorageAccessPath setting, as a read
 * stream or as UTF-8 text. Listing first proves that the directory exists and is writable. Names
 * passed back in are combined with that directory, and Path.Combine keeps a rooted second path, so
 * the full paths from the listing work unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Ralvavik.MigrationData.Storage.Interface;

namespace Ralvavik.MigrationData.Storage.Service
{
    public class StorageAccess : IStorageAccess
    {
        private readonly string _directory;

        public StorageAccess(IConfiguration configuration)
        {
            // A missing setting fails at construction rather than at the first file access.
            _directory = configuration["StorageAccessPath"] ?? throw new Exception("Could not get 'StorageAccessPath' from settings.");
        }

        public static IStorageAccess FromConfiguration(IConfiguration configuration)
        {
            return new StorageAccess(configuration);
        }

        public Task<IEnumerable<string>> GetFileNamesAsync()
        {
            ThrowOnNoDirectoryAccess(_directory);

            var directory = new DirectoryInfo(_directory);
            var fileInfos = directory.GetFiles();

            return !fileInfos.Any()
                        ? Task.FromResult(Array.Empty<string>().AsEnumerable())
                        : Task.FromResult(fileInfos.Where(f => f.FullName.ToLower().EndsWith(".csv") || f.FullName.ToLower().EndsWith(".xml")).Select(fn => fn.FullName));
        }

        private static void ThrowOnNoDirectoryAccess(string directory)
        {
            var directoryExist = new DirectoryInfo(directory).Exists;

            if (!directoryExist)
            {
                throw new IOException($"Directory does not exist '{directory}'.");
            }

            // Writing, reading back and deleting this probe file makes the call throw here if
            // write or delete rights are missing.
            var tempFileName = Path.Combine(directory, "test.path");

            File.WriteAllText(tempFileName, "test");
            File.ReadAllText(tempFileName);
            File.Delete(tempFileName);
        }

        public Stream GetFileStream(string fileName)
        {
            // FileShare.Read lets other readers open the file while this stream is open, and the
            // caller must dispose the stream.
            return new FileStream(Path.Combine(_directory, fileName), FileMode.Open, FileAccess.Read, FileShare.Read);
        }

        public Task<string> GetFileContentAsync(string fileName)
        {
            return Task.FromResult(File.ReadAllText(Path.Combine(_directory, fileName), Encoding.UTF8));
        }
    }
}

/*
 * Checks that storage lists only the CSV and XML files of its folder with full paths, and that a
 * missing folder throws.
 */
using Microsoft.Extensions.Configuration;
using Ralvavik.MigrationData.Storage.Service;
using Xunit;

namespace Ralvavik.MigrationData.Tests;

public class StorageAccessTests
{
    [Fact]
    public async Task Lists_only_the_csv_and_xml_files_of_the_folder_with_full_paths()
    {
        using var folder = new TestFolder("Invoice/valid.csv", "Invoice/valid.xml");
        File.WriteAllText(Path.Combine(folder.Folder, "notes.txt"), "skip me");

        var files = await folder.StorageAccess.GetFileNamesAsync();

        // The listing is sorted before comparing because its order is not pinned; notes.txt must
        // be absent.
        Assert.Equal(new[] { folder.FilePath("valid.csv"), folder.FilePath("valid.xml") }, files.Order());
    }

    [Fact]
    public async Task A_folder_that_does_not_exist_throws_IOException()
    {
        // A fresh GUID name points at a folder that does not exist.
        var configuration = new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string?> { ["StorageAccessPath"] = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()) })
            .Build();

        // ThrowsAsync matches the exact type, so a DirectoryNotFoundException would fail this
        // test.
        await Assert.ThrowsAsync<IOException>(() => StorageAccess.FromConfiguration(configuration).GetFileNamesAsync());
    }
}

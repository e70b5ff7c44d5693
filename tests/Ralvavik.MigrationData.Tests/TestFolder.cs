using Microsoft.Extensions.Configuration;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Shared.Models;
using Ralvavik.MigrationData.Storage.Interface;
using Ralvavik.MigrationData.Storage.Service;
using Ralvavik.MigrationData.Validation.Interface;
using Ralvavik.MigrationData.Validation.Service.Models;
using Xunit;

namespace Ralvavik.MigrationData.Tests;

/// <summary>A temporary folder holding copies of test data files, deleted after the test.</summary>
internal sealed class TestFolder : IDisposable
{
    /// <summary>
    /// Each data file is copied by name only into one flat folder. Two data files with the same
    /// name, such as Invoice/valid.csv and Point/valid.csv, cannot share a folder, because
    /// File.Copy will not overwrite.
    /// </summary>
    public TestFolder(params string[] dataFiles)
    {
        // A unique folder per instance, so tests running in parallel never share files.
        Folder = Directory.CreateTempSubdirectory("migrationdata-").FullName;
        foreach (var dataFile in dataFiles)
        {
            File.Copy(Path.Combine(AppContext.BaseDirectory, "Data", dataFile), FilePath(dataFile));
        }

        Configuration = new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string?> { ["StorageAccessPath"] = Folder })
            .Build();
        // Storage reads only from this temp folder, never from the checked-in Data folder.
        StorageAccess = Storage.Service.StorageAccess.FromConfiguration(Configuration);
    }

    public string Folder { get; }

    public IConfiguration Configuration { get; }

    public IStorageAccess StorageAccess { get; }

    public string FilePath(string dataFile) => Path.Combine(Folder, Path.GetFileName(dataFile));

    /// <summary>Checks the structure of a copy of the file, then (when valid) its content, as the program does.</summary>
    public static (ValidationResultBuilder Result, bool IsFileValid) Validate(string dataFile,
        Func<IStorageAccess, IFileValidationEngine> fileEngine, Func<IStorageAccess, IValidationEngine> engine)
    {
        using var folder = new TestFolder(dataFile);
        var result = ValidationResultBuilder.FromFileName(folder.FilePath(dataFile));
        var fileResult = fileEngine(folder.StorageAccess).ValidateFileStructure(result.FileName, result);
        // As in the program, content is validated only when the structure is valid. Tests
        // expecting no ValidationMessages after a structure error rely on this.
        if (fileResult.IsFileValid)
        {
            engine(folder.StorageAccess).Validate(fileResult, result);
        }

        return (result, fileResult.IsFileValid);
    }

    /// <summary>Hands a copy of the XML file, with a text taken out, to the engine without checking its structure first.</summary>
    public static ValidationResultBuilder ValidateXmlWithout(string dataFile, string removed, Func<IStorageAccess, IValidationEngine> engine)
    {
        using var folder = new TestFolder(dataFile);
        var file = folder.FilePath(dataFile);
        // Every occurrence of the text is removed from the copy, and the checked-in file stays
        // unchanged.
        File.WriteAllText(file, File.ReadAllText(file).Replace(removed, ""));
        var result = ValidationResultBuilder.FromFileName(file);
        // Claims the structure is valid so the engine reads the edited XML directly.
        engine(folder.StorageAccess).Validate(new FileValidationResult { IsFileValid = true, ContentType = ContentType.Xml, File = file }, result);
        return result;
    }

    /// <summary>
    /// Recursive delete, so the copied files go with the folder.
    /// </summary>
    public void Dispose() => Directory.Delete(Folder, true);

    /// <summary>Asserts that a message with the key carries the variables (names without the "MigrationData." prefix).</summary>
    public static void HasMessage(IEnumerable<IValidationMessage> messages, string key, params (string Name, string Value)[] variables)
    {
        // Keys and variable names are stored with the "MigrationData." prefix, so callers pass
        // them without it.
        var candidates = messages.Where(m => m.Key == "MigrationData." + key).ToList();
        Assert.True(candidates.Count > 0, $"no message {key} among: {string.Join(", ", messages.Select(m => m.Key))}");
        // At least one message with the key must carry every given variable. Variables the message
        // has beyond these are ignored.
        Assert.Contains(candidates, m => variables.All(v => m.KeyValuePairs!.TryGetValue("MigrationData." + v.Name, out var value) && value == v.Value));
    }
}

/*
 * Runs the whole validation pipeline through ITransformationManager on a test folder of data
 * files, once with the invoice engines and once with the point engines, and checks the results in
 * English. Validate wires the services into a fresh container and drains the manager's async
 * result stream into a dictionary keyed by bare file name. Rendered then formats one stored
 * message, so the tests compare the text a user would read. Each test sets the language with
 * LocizeUtility.Initialize before validating, and the folder is disposed when the test ends.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Ralvavik.MigrationData.Manager.Interface;
using Ralvavik.MigrationData.Manager.Service;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Storage.Interface;
using Ralvavik.MigrationData.Storage.Service;
using Ralvavik.MigrationData.Utilities;
using Ralvavik.MigrationData.Validation.Interface;
using Xunit;
using InvoiceValidation = Ralvavik.MigrationData.Invoice.Validation.Service;
using PointValidation = Ralvavik.MigrationData.Point.Validation.Service;

namespace Ralvavik.MigrationData.Tests;

public class TransformationManagerTests
{
    /// <summary>Validates the folder with the services registered as the program registers them.</summary>
    private static async Task<Dictionary<string, IValidationResult>> Validate<TValidationEngine, TFileValidationEngine>(TestFolder folder)
        where TValidationEngine : class, IValidationEngine
        where TFileValidationEngine : class, IFileValidationEngine
    {
        // A new provider per call keeps singletons from carrying over between tests. The null
        // logger is registered as the plain ILogger as well as through AddLogging, and the
        // folder's Configuration is registered so the services resolve this folder's settings.
        var manager = new ServiceCollection()
            .AddLogging()
            .AddSingleton<ILogger>(NullLogger.Instance)
            .AddSingleton(folder.Configuration)
            .AddSingleton<IStorageAccess, StorageAccess>()
            .AddSingleton<IValidationEngine, TValidationEngine>()
            .AddSingleton<IFileValidationEngine, TFileValidationEngine>()
            .AddSingleton<ITransformationManager, TransformationManager>()
            .BuildServiceProvider()
            .GetRequiredService<ITransformationManager>();

        var results = new Dictionary<string, IValidationResult>();
        await foreach (var result in manager.Validate())
        {
            // Keys drop the directory, so two results with the same file name would make Add
            // throw; the full path stays inside the stored result.
            results.Add(Path.GetFileName(result.FileName), result);
        }

        return results;
    }

    private static string Rendered(IValidationResult result, string key)
    {
        // First throws when no message has this key, so a missing error fails the test at this
        // point. KeyValuePairs is asserted non-null for any message looked up.
        var message = result.ValidationRuleErrorMessages.First(m => m.Key == key);
        return message.Key.Locize(message.KeyValuePairs!);
    }

    [Fact]
    public async Task Invoice_command_gives_each_file_its_result_in_english()
    {
        using var folder = new TestFolder("Invoice/faulty.csv", "Invoice/broken.xml");
        // Set before validating so the messages render in English.
        LocizeUtility.Initialize("EN");

        var results = await Validate<InvoiceValidation.ValidationEngine, InvoiceValidation.FileValidationEngine>(folder);

        // Sorted so the assertion does not depend on the order in which the manager yields
        // results.
        Assert.Equal(new[] { "broken.xml", "faulty.csv" }, results.Keys.Order());
        Assert.Equal("Invoice R10, line 2: currency 'kr' is not a 3 letter ISO 4217 currency code.",
            Rendered(results["faulty.csv"], "MigrationData.invoiceCurrencyError"));
        Assert.NotEmpty(results["faulty.csv"].ValidationMessages);
        // The schema-broken XML gives exactly one rule error and no summary messages.
        Assert.Single(results["broken.xml"].ValidationRuleErrorMessages);
        Assert.Empty(results["broken.xml"].ValidationMessages);
        // Checks that text with no placeholders comes back unchanged in English.
        Assert.Equal("Press any key to exit", "Press any key to exit".Locize());
    }

    [Fact]
    public async Task Points_command_gives_each_file_its_result_in_english()
    {
        using var folder = new TestFolder("Point/faulty.csv", "Point/missingamount.csv");
        LocizeUtility.Initialize("EN");

        var results = await Validate<PointValidation.ValidationEngine, PointValidation.FileValidationEngine>(folder);

        Assert.Equal(new[] { "faulty.csv", "missingamount.csv" }, results.Keys.Order());
        Assert.Equal("Line 5: transaction type 'gift' is not purchase, return, adjustment or bonuscheck.",
            Rendered(results["faulty.csv"], "MigrationData.pointTransaction.transactionTypeValidationRule"));
        Assert.NotEmpty(results["faulty.csv"].ValidationMessages);
        Assert.Equal("Mandatory headers are missing: amount",
            Rendered(results["missingamount.csv"], "MigrationData.missingHeadersSummary"));
        // A missing mandatory header stops the file before any summary messages are produced.
        Assert.Empty(results["missingamount.csv"].ValidationMessages);
    }
}

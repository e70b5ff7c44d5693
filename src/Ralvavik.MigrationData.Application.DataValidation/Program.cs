/*
 * A console tool that validates data files of one kind, invoice or points, from a given directory.
 * Main checks the two arguments and builds a dependency container whose storage access,
 * configuration and manager are shared, and whose two validation engines match the chosen kind. It
 * then streams validation results from the manager. For each result it writes the messages to a
 * timestamped log file, then prints them in color between start and end banners. Every exit path
 * waits for a key press so the console window stays open.
 */
using System.Reflection;

using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

using Ralvavik.MigrationData.Manager.Interface;
using Ralvavik.MigrationData.Manager.Service;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Storage.Interface;
using Ralvavik.MigrationData.Storage.Service;
using Ralvavik.MigrationData.Utilities;
using Ralvavik.MigrationData.Validation.Interface;
using InvoiceValidation = Ralvavik.MigrationData.Invoice.Validation.Service;
using PointValidation = Ralvavik.MigrationData.Point.Validation.Service;
using CsvHelper;

namespace Ralvavik.Transformations.Clients;

internal class Program
{
    private static async Task Main(string[] args)
    {
        LocizeUtility.Initialize("EN");
        var appPath = Assembly.GetExecutingAssembly().CodeBase;

        // Exactly two arguments are accepted, the kind and the directory; any other count shows
        // usage and stops before any logger or container is built.
        if (args.Length != 2)
        {
            ShowParameterErrorMessage(Path.GetFileName(appPath));
            return;
        }

        var directoryPathArgument = args[1];

        using var loggerFactory = LoggerFactory.Create(builder =>
        {
            builder.AddConsole();
        });

        ILogger<Program>? logger = loggerFactory.CreateLogger<Program>();

        IServiceProvider serviceProvider;
        // The comparison lowercases the argument, so "Invoice" and "POINTS" are accepted too; any
        // other value shows usage and exits.
        if (args[0].ToLower() == "invoice")
        {
            serviceProvider = GetServiceProviderForInvoice(logger, directoryPathArgument);
        }
        else if (args[0].ToLower() == "points")
        {
            serviceProvider = GetServiceProviderForPoint(logger, directoryPathArgument);
        }
        else
        {
            ShowParameterErrorMessage(Path.GetFileName(appPath));
            return;
        }

        // Both container builders register ITransformationManager, so resolving it also builds its
        // storage and engine dependencies from the same container.
        var transformationManager = serviceProvider.GetService<ITransformationManager>();

        // Only IOException and CsvHelper's ReaderException are handled here; an IOException is
        // reported as a problem with the directory argument, whatever its actual cause.
        try
        {
            await ValidateFile(transformationManager);
        }
        catch (IOException)
        {
            OutputText($"No access or directory does not exist: '{directoryPathArgument}'", ConsoleColor.Red);
            Console.WriteLine("Press any key to exit");
            Console.ReadKey();
            return;
        }
        catch(ReaderException ex)
        {
			OutputText($"{ex.InnerException.Message}", ConsoleColor.Red);
			Console.WriteLine("Press any key to exit");
			Console.ReadKey();
			return;
		}

		Console.WriteLine("Press any key to exit");
        Console.ReadKey();
    }

    private static void ShowParameterErrorMessage(string name)
    {
        OutputText("Missing argument", ConsoleColor.Red);
        OutputText("First argument should be invoice or points.", ConsoleColor.Red);
        OutputText("Second argument should be where logfiles exist.", ConsoleColor.Red);
        OutputText($"Try {name} invoice c:\\temp or path where logfiles exist.", ConsoleColor.Green);
        OutputText($"Or try {name} points c:\\temp or path where logfiles exist.", ConsoleColor.Green);
        Console.WriteLine("Press any key to exit");
        Console.ReadKey();
    }

    /// <summary>
    /// Results are consumed as they are produced, so output for one file appears before the next
    /// file is validated.
    /// </summary>
    private static async Task ValidateFile(ITransformationManager manager)
    {
        await foreach (var validationResult in manager.Validate())
        {
            Console.WriteLine($"Processing {validationResult.FileName}");
            Console.WriteLine();

            WriteStartMessageToConsole(validationResult);

            WriteResultMessageToConsole(validationResult);

            WriteEndMessageToConsole(validationResult);
        }
    }

    /// <summary>
    /// The log file is written before the console output, so it exists even if printing fails.
    /// </summary>
    private static void WriteResultMessageToConsole(IValidationResult validationResult)
    {
        WriteMessagesToLogFile(validationResult);

        OutputMessages(validationResult);
    }

    private static void WriteEndMessageToConsole(IValidationResult validationResult)
    {
        OutputStepInfo("");
        OutputStepInfo($"Finish validating file: '{validationResult.FileName}'");
        OutputStepInfo("");
    }

    private static void WriteStartMessageToConsole(IValidationResult validationResult)
    {
        OutputStepInfo("--------------------------------------------------------------------------------");
        OutputStepInfo("");
        OutputStepInfo($"Start validating file: '{validationResult.FileName}'");
        OutputStepInfo("");
    }

    /// <summary>
    /// Rule error messages come first, then general messages, in the same order OutputMessages
    /// prints them.
    /// </summary>
    private static void WriteMessagesToLogFile(IValidationResult validationResult)
    {
        var content = new List<string>();
        foreach (var validationRuleErrorMessage in validationResult.ValidationRuleErrorMessages)
        {
            content.Add(validationRuleErrorMessage.Key.Locize(validationRuleErrorMessage.KeyValuePairs!));
        }

        foreach (var validationMessage in validationResult.ValidationMessages)
        {
            content.Add(validationMessage.Key.Locize(validationMessage.KeyValuePairs!));
        }
                
        // The log path is the result's FileName followed by the local time to the second and
        // ".log"; a relative name resolves against the working directory, and two results with the
        // same name in the same second overwrite one file.
        File.WriteAllLines($"{validationResult.FileName}.{DateTime.Now:yyyyMMdd-HHmmss}.log", content);
    }

    /// <summary>
    /// Rule errors are printed in red and other messages in green, each tab-indented by the helpers
    /// below.
    /// </summary>
    private static void OutputMessages(IValidationResult validationResult)
    {
        foreach (var validationRuleErrorMessage in validationResult.ValidationRuleErrorMessages)
        {
            OutputError(validationRuleErrorMessage.Key.Locize(validationRuleErrorMessage.KeyValuePairs!));
        }

        foreach (var validationMessage in validationResult.ValidationMessages)
        {
            OutputMessage(validationMessage.Key.Locize(validationMessage.KeyValuePairs!));
        }
    }

    private static void OutputStepInfo(string message)
    {
        OutputText(message, ConsoleColor.DarkYellow);
    }

    private static void OutputMessage(string message)
    {
        OutputText("\t" + message, ConsoleColor.Green);
    }

    private static void OutputError(string error)
    {
        OutputText("\t" + error, ConsoleColor.Red);
    }

    /// <summary>
    /// The previous foreground color is restored after each line, so a color never carries over to
    /// later output. Text is also passed through Locize here, including messages that were already
    /// passed through it.
    /// </summary>
    private static void OutputText(string text, ConsoleColor color)
    {
        var oldColor = Console.ForegroundColor;
        Console.ForegroundColor = color;
        Console.WriteLine(text.Locize());
        Console.ForegroundColor = oldColor;
    }

    /// <summary>
    /// The only configuration entry is "StorageAccessPath", set to the directory argument.
    /// </summary>
    private static IConfiguration GetConfiguration(string directoryPath)
    {
        var initialData = new List<KeyValuePair<string, string>> 
        { 
            new("StorageAccessPath", directoryPath)
        };

        return new ConfigurationBuilder()
            .AddInMemoryCollection(initialData)
            .Build();
    }

    /// <summary>
    /// The ILogger created in Main is registered as a singleton instance, alongside AddLogging's
    /// own registrations.
    /// </summary>
    private static IServiceProvider GetServiceProviderForInvoice(ILogger logger, string directoryPath)
    {
        return new ServiceCollection()
            .AddLogging()
            .AddSingleton(logger)
            .AddSingleton(GetConfiguration(directoryPath))
            .AddSingleton<IStorageAccess, StorageAccess>()
            .AddSingleton<IValidationEngine, InvoiceValidation.ValidationEngine>()
            .AddSingleton<IFileValidationEngine, InvoiceValidation.FileValidationEngine>()
            .AddSingleton<ITransformationManager, TransformationManager>()
            .BuildServiceProvider();
    }

    /// <summary>
    /// Identical to the invoice container except that both validation engines come from the point
    /// validation namespace.
    /// </summary>
    private static IServiceProvider GetServiceProviderForPoint(ILogger logger, string directoryPath)
    {
        return new ServiceCollection()
            .AddLogging()
            .AddSingleton(logger)
            .AddSingleton(GetConfiguration(directoryPath))
            .AddSingleton<IStorageAccess, StorageAccess>()
            .AddSingleton<IValidationEngine, PointValidation.ValidationEngine>()
            .AddSingleton<IFileValidationEngine, PointValidation.FileValidationEngine>()
            .AddSingleton<ITransformationManager, TransformationManager>()
            .BuildServiceProvider();
    }
}

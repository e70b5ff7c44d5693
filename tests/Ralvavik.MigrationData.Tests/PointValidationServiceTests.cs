/*
 * Runs the point file and content engines over copies of CSV and XML samples. Valid samples must
 * give no errors and the same counts. A faulty CSV must trigger each of six content rules once,
 * each on its own line. Files with a missing column or a schema error must stop after the
 * structure check with one message and no reports.
 */
using Ralvavik.MigrationData.Point.Validation.Service;
using Ralvavik.MigrationData.Shared.Models;
using Xunit;
using static Ralvavik.MigrationData.Tests.TestFolder;

namespace Ralvavik.MigrationData.Tests;

public class PointValidationServiceTests
{
    private static (ValidationResultBuilder Result, bool IsFileValid) Validate(string dataFile) =>
        TestFolder.Validate(dataFile, s => new FileValidationEngine(s), s => new ValidationEngine(s));

    [Theory]
    [InlineData("Point/valid.csv")]
    [InlineData("Point/valid.xml")]
    public void Valid_files_give_no_errors_and_the_counts(string dataFile)
    {
        var (result, isFileValid) = Validate(dataFile);

        Assert.True(isFileValid);
        Assert.Empty(result.ValidationRuleErrorMessages);
        var messages = result.ValidationMessages;
        // The valid samples hold four transactions from two contact keys, with one transaction of
        // each type.
        HasMessage(messages, "pointTransaction.counterValidationReport", ("pointTransaction.numberOfItems", "4"));
        HasMessage(messages, "pointTransaction.contactKeyCounterReport", ("pointTransaction.contactKey", "2"));
        HasMessage(messages, "pointTransaction.numberOfPurchaseReport", ("pointTransaction.purchaseCounter", "1"));
        HasMessage(messages, "pointTransaction.numberOfReturnReport", ("pointTransaction.returnCounter", "1"));
        HasMessage(messages, "pointTransaction.numberOfBonuscheckReport", ("pointTransaction.bonuscheckCounter", "1"));
        HasMessage(messages, "pointTransaction.numberOfAdjustmentsReport", ("pointTransaction.adjustmentCounter", "1"));
    }

    [Fact]
    public void Each_broken_rule_reports_its_key_with_the_value_and_line()
    {
        var (result, isFileValid) = Validate("Point/faulty.csv");

        // The header is complete, so the structure check passes and every error comes from a
        // content rule.
        Assert.True(isFileValid);
        var errors = result.ValidationRuleErrorMessages;
        // Each faulty row sits on its own line, from 2 (the first row after the header) to 7, and
        // trips exactly one rule.
        HasMessage(errors, "pointTransaction.keyTypeValidationRule", ("pointTransaction.keyTypeIsNotValid", "phone"), ("fileLineNumber", "2"));
        HasMessage(errors, "pointTransaction.purchaseValidationRule", ("pointTransaction.purchaseValueIsNotValid", "0"), ("fileLineNumber", "3"));
        HasMessage(errors, "pointTransaction.returnValidationRule", ("pointTransaction.returnValueIsNotValid", "5"), ("fileLineNumber", "4"));
        HasMessage(errors, "pointTransaction.transactionTypeValidationRule", ("pointTransaction.transactionTypeIsNotValid", "gift"), ("fileLineNumber", "5"));
        HasMessage(errors, "pointTransaction.transactionDateValidationRule", ("pointTransaction.transactionDateIsNotValid", "2026/01/31"), ("fileLineNumber", "6"));
        HasMessage(errors, "pointTransaction.validToValidationRule", ("pointTransaction.validToInvalid", "tomorrow"), ("fileLineNumber", "7"));
        // Exactly six errors, one per faulty line.
        Assert.Equal(6, errors.Count());
    }

    /// <summary>
    /// For XML, the value is the line of the schema error in the document, not a record position.
    /// </summary>
    [Theory]
    [InlineData("Point/missingamount.csv", "missingHeadersSummary", "missingheaders", "amount")]
    [InlineData("Point/broken.xml", "XMLDocumentNotValidated", "XmlLineNumber", "3")]
    public void A_file_with_a_broken_structure_is_not_validated_further(string dataFile, string key, string variable, string value)
    {
        var (result, isFileValid) = Validate(dataFile);

        Assert.False(isFileValid);
        HasMessage(result.ValidationRuleErrorMessages, key, (variable, value));
        Assert.Single(result.ValidationRuleErrorMessages);
        // An empty message list shows the content engine never ran.
        Assert.Empty(result.ValidationMessages);
    }
}

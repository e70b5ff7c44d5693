/*
 * Calls the validation engines directly on single test data files, without the manager or a
 * container, and checks which message keys and parameters they record. Validate pairs the
 * storage-backed file engine and rule engine through TestFolder.Validate, returning the result
 * builder and whether the file passed file-level checks. HasMessage and ValidateXmlWithout come in
 * through the static import of TestFolder. The tests separate two levels: a file that passes its
 * structure checks stays valid even with rule errors, while a schema or header failure makes it
 * invalid.
 */
using Ralvavik.MigrationData.Shared.Models;
using Ralvavik.MigrationData.Validation.Service;
using Ralvavik.MigrationData.Validation.Service.ValidationRules;
using Xunit;
using static Ralvavik.MigrationData.Tests.TestFolder;

namespace Ralvavik.MigrationData.Tests;

public class ValidationServiceTests
{
    private static (ValidationResultBuilder Result, bool IsFileValid) Validate(string dataFile) =>
        TestFolder.Validate(dataFile, FileValidationEngine.FromStorageAndLiveAccess, ValidationEngine.FromStorageAccess);

    [Fact]
    public void Csv_invoices_report_rule_errors_with_receipt_and_line_and_the_summaries()
    {
        var (result, isFileValid) = Validate("Invoice/mismatch.csv");

        // Rule errors such as a missing article group do not make the file itself invalid. Each
        // error names its receipt and its file line.
        Assert.True(isFileValid);
        HasMessage(result.ValidationRuleErrorMessages, "invoiceMissingArticleGroup", ("uniqueReceiptId", "R1"), ("fileLineNumber", "3"));
        HasMessage(result.ValidationRuleErrorMessages, "missmachedTotalGrossPriceItem", ("uniqueReceiptId", "R2"), ("fileLineNumber", "4"));
        Assert.Equal(2, result.ValidationRuleErrorMessages.Count());
        HasMessage(result.ValidationMessages, "totalInvoicesCount", ("invoicesCount", "2"));
        HasMessage(result.ValidationMessages, "includingReturns", ("returnCount", "1"));
    }

    [Fact]
    public void Xml_invoices_with_point_decimals_whose_totals_match_give_no_errors()
    {
        var (result, isFileValid) = Validate("Invoice/valid.xml");

        Assert.True(isFileValid);
        Assert.Empty(result.ValidationRuleErrorMessages);
        // The discount total keeps a point as the decimal separator and two decimals, giving
        // -12.50.
        HasMessage(result.ValidationMessages, "totalInvoiceDiscount", ("totalDiscount", "-12.50"));
    }

    [Fact]
    public void Xml_breaking_the_schema_is_not_valid_and_names_line_and_position()
    {
        var (result, isFileValid) = Validate("Invoice/broken.xml");

        Assert.False(isFileValid);
        HasMessage(result.ValidationRuleErrorMessages, "XMLDocumentNotValidated", ("XmlLineNumber", "11"), ("XmlPosition", "6"));
        // An invalid file yields no summary messages.
        Assert.Empty(result.ValidationMessages);
    }

    [Fact]
    public void Csv_missing_a_mandatory_header_is_not_valid_and_names_it()
    {
        var (result, isFileValid) = Validate("Invoice/missingsku.csv");

        Assert.False(isFileValid);
        HasMessage(result.ValidationRuleErrorMessages, "missingHeadersSummary", ("missingheaders", "sku"));
        Assert.Single(result.ValidationRuleErrorMessages);
    }

    [Fact]
    public void An_invoice_without_a_match_key_type_is_reported_as_an_error()
    {
        // Removes that element from the XML text before validating, so receipt X2 has no match key
        // type.
        var result = ValidateXmlWithout("Invoice/valid.xml", "<matchKeyType>email</matchKeyType>", ValidationEngine.FromStorageAccess);

        HasMessage(result.ValidationRuleErrorMessages, "validationRuleMatchKeyType", ("uniqueReceiptId", "X2"));
    }

    [Theory]
    [InlineData("2026-01-31", true)]
    [InlineData("2026-01-31T10:15:00", true)]
    [InlineData("2026-01-31T10:15:00+01:00", true)]
    [InlineData("2026-01-31T10:15:00.123Z", true)]
    [InlineData("31/01/2026", false)]
    [InlineData("2026-02-30", false)]
    [InlineData("2026-01-31 10:15", false)]
    [InlineData("", false)]
    public void Strict_dates_accept_only_exact_iso_8601(string value, bool valid)
    {
        // The parsed value is discarded. A calendar-invalid date, a day-first form, a space in
        // place of T and an empty string all fail. A date alone, an offset, Z and fractional
        // seconds all pass.
        Assert.Equal(valid, StrictDateValidator.Validate(value, out _));
    }
}

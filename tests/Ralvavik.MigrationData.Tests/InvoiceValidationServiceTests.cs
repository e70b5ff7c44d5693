/*
 * Runs the invoice file and content engines over copies of sample files and checks the messages
 * left in the result builder. Valid CSV and XML samples must give no errors and the same counts. A
 * faulty sample must trigger each content rule once. Broken samples must stop after the structure
 * check, and an unparsable price must throw out of the run.
 */
using CsvHelper;
using Ralvavik.MigrationData.Invoice.Validation.Service;
using Ralvavik.MigrationData.Shared.Models;
using Xunit;
using static Ralvavik.MigrationData.Tests.TestFolder;

namespace Ralvavik.MigrationData.Tests;

public class InvoiceValidationServiceTests
{
    /// <summary>
    /// Checks the structure first and the content only when the structure is valid, the same order
    /// the transformation manager uses.
    /// </summary>
    private static (ValidationResultBuilder Result, bool IsFileValid) Validate(string dataFile) =>
        TestFolder.Validate(dataFile, s => new FileValidationEngine(s), s => new ValidationEngine(s));

    /// <summary>
    /// The create dates and total discount differ per sample, so they are passed in; all counts are
    /// expected to be equal for both formats.
    /// </summary>
    [Theory]
    [InlineData("Invoice/valid.csv", "2026-01-10", "2026-01-31T10:15:00", "-10")]
    [InlineData("Invoice/valid.xml", "2026-02-01T09:00:00Z", "2026-02-03", "-12.50")]
    public void Valid_files_give_no_errors_and_the_reports(string dataFile, string firstCreateDate, string lastCreateDate, string totalDiscount)
    {
        var (result, isFileValid) = Validate(dataFile);

        Assert.True(isFileValid);
        Assert.Empty(result.ValidationRuleErrorMessages);
        var messages = result.ValidationMessages;
        HasMessage(messages, "numberOfContactsSummary", ("numberOfContacts", "2"));
        HasMessage(messages, "numberOfStores", ("storeCounter", "2"));
        HasMessage(messages, "invoiceFirstCreateDate", ("fistCreateDate", firstCreateDate));
        HasMessage(messages, "invoiceLastCreateDate", ("lastCreateDate", lastCreateDate));
        HasMessage(messages, "totalCurrency", ("totalNumberOfCurrencyCount", "2"));
        HasMessage(messages, "currencySummary", ("currency", "SEK"), ("currencyCount", "1"), ("totalInvoiceItemCurrency", "2"));
        HasMessage(messages, "currencySummary", ("currency", "EUR"), ("currencyCount", "1"), ("totalInvoiceItemCurrency", "1"));
        HasMessage(messages, "totalInvoicesCount", ("invoicesCount", "2"));
        HasMessage(messages, "totalInvoiceItemsCount", ("invoiceItemsCount", "3"));
        HasMessage(messages, "includingReturns", ("returnCount", "1"));
        HasMessage(messages, "totalInvoiceDiscount", ("totalDiscount", totalDiscount));
    }

    [Fact]
    public void Each_broken_rule_reports_its_key_with_the_values_it_found()
    {
        var (result, isFileValid) = Validate("Invoice/faulty.csv");

        // The structure is fine here, so every error below comes from content rules.
        Assert.True(isFileValid);
        var errors = result.ValidationRuleErrorMessages;
        HasMessage(errors, "invoiceTypeError", ("type", "gift"), ("uniqueReceiptId", "R10"), ("fileLineNumber", "3"));
        HasMessage(errors, "invalidQuantityOnPurchase", ("quantity", "0"), ("uniqueReceiptId", "R10"), ("fileLineNumber", "4"));
        HasMessage(errors, "invalidQuantityOnReturn", ("quantity", "2"), ("uniqueReceiptId", "R11"), ("fileLineNumber", "6"));
        HasMessage(errors, "invoiceCurrencyError", ("currency", "kr"), ("uniqueReceiptId", "R10"), ("fileLineNumber", "2"));
        HasMessage(errors, "validationRuleCreateDate", ("createDateInvalid", "31/01/2026"), ("uniqueReceiptId", "R10"), ("fileLineNumber", "2"));
        // A duplicate receipt id is reported once, naming every line it appears on, here 5 and 7.
        HasMessage(errors, "uniqueReceiptIdDuplicateFound", ("uniqueReceiptId", "R11"), ("fileLineNumber", "5,7"));
        HasMessage(errors, "validationRuleMatchKeyType", ("matchKeyType", "phone"), ("uniqueReceiptId", "R10"), ("fileLineNumber", "2"));
        HasMessage(errors, "invoiceMissingSku", ("uniqueReceiptId", "R11"), ("fileLineNumber", "8"));
        HasMessage(errors, "invoiceMissingArticleName", ("uniqueReceiptId", "R11"), ("fileLineNumber", "8"));
        HasMessage(errors, "validationRuleDateSpare1", ("dateSpare", "2026-13-01"), ("uniqueReceiptId", "R11"), ("fileLineNumber", "7"));
        // The exact count shows that no rule fires twice and no other rule fires.
        Assert.Equal(10, errors.Count());
    }

    [Fact]
    public void An_invoice_without_a_match_key_type_is_reported_as_an_error()
    {
        // The match key type is removed and the file goes straight to the content engine. If the
        // text is not found, nothing is removed and the test fails.
        var result = ValidateXmlWithout("Invoice/valid.xml", "<matchKeyType>email</matchKeyType>", s => new ValidationEngine(s));

        HasMessage(result.ValidationRuleErrorMessages, "validationRuleMatchKeyType", ("uniqueReceiptId", "X2"));
    }

    [Theory]
    [InlineData("Invoice/missingsku.csv", "missingHeadersSummary", "missingheaders", "sku")]
    [InlineData("Invoice/broken.xml", "XMLDocumentNotValidated", "XmlLineNumber", "11")]
    public void A_file_with_a_broken_structure_is_not_validated_further(string dataFile, string key, string variable, string value)
    {
        var (result, isFileValid) = Validate(dataFile);

        Assert.False(isFileValid);
        HasMessage(result.ValidationRuleErrorMessages, key, (variable, value));
        // A single message shows the structure check stops at one error for these samples, and an
        // empty message list shows that content validation never ran.
        Assert.Single(result.ValidationRuleErrorMessages);
        Assert.Empty(result.ValidationMessages);
    }

    [Fact]
    public void A_price_that_is_no_number_stops_with_a_message_naming_value_row_and_column()
    {
        // CsvHelper wraps the converter's FormatException in a ReaderException, so the run aborts
        // instead of recording a rule error.
        var exception = Assert.Throws<ReaderException>(() => Validate("Invoice/badprice.csv"));

        var inner = Assert.IsType<FormatException>(exception.InnerException);
        // The exact text is pinned, so changing the converter's message breaks this test. Row 3 is
        // the second data row after the header.
        Assert.Equal("Input string was not in a correct format! value: abc, row: 3, column: grossPaidPrice", inner.Message);
    }
}

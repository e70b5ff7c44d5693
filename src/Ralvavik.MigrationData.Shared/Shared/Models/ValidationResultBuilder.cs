/*
 * Gathers validation output for one named file into two lists, rule errors and general messages.
 * The same object is both the builder handed to rules and the result read afterwards. It can only
 * be created through FromFileName, and a null file name throws ArgumentNullException.
 */
using Ralvavik.MigrationData.Shared.Interface;

namespace Ralvavik.MigrationData.Shared.Models
{
    public class ValidationResultBuilder : IValidationResultBuilder, IValidationResult
    {
        private readonly List<IValidationMessage> _validationRuleErrorMessages = new();
        private readonly List<IValidationMessage> _validationMessages = new();

        private ValidationResultBuilder(string fileName)
        {
            FileName = fileName ?? throw new ArgumentNullException(nameof(fileName));
        }

        public static ValidationResultBuilder FromFileName(string fileName)
        {
            return new ValidationResultBuilder(fileName);
        }

        public string FileName { get; }

        /// <summary>
        /// This returns the live list rather than a copy, so messages added later also appear in a
        /// sequence obtained earlier.
        /// </summary>
        public IEnumerable<IValidationMessage> ValidationRuleErrorMessages => _validationRuleErrorMessages;

        public IEnumerable<IValidationMessage> ValidationMessages => _validationMessages;

        public void AddValidationRuleErrorMessage(string key, IDictionary<string, string> variables)
        {
            _validationRuleErrorMessages.Add(new ValidationMessage(key, variables));
        }

        public void AddValidationMessage(string key, IDictionary<string, string> variables)
        {
            _validationMessages.Add(new ValidationMessage(key, variables));
        }

        /// <summary>
        /// The record keeps the dictionary reference it was given, so later edits to that
        /// dictionary by the caller show up in the stored message.
        /// </summary>
        private sealed record ValidationMessage(string Key, IDictionary<string, string>? KeyValuePairs) : IValidationMessage;
    }
}

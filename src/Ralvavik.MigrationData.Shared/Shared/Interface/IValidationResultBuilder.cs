/*
 * The write side of validation, which adds a rule error or a general message, each as a key plus
 * variables.
 */
namespace Ralvavik.MigrationData.Shared.Interface
{
    public interface IValidationResultBuilder
    {
        void AddValidationRuleErrorMessage(string key, IDictionary<string, string> variables);

        void AddValidationMessage(string key, IDictionary<string, string> variables);
    }
}

/*
 * The outcome for one file: its name plus separate sequences of rule error messages and general
 * messages.
 */
namespace Ralvavik.MigrationData.Shared.Interface
{
    public interface IValidationResult
    {
        string FileName { get; }

        IEnumerable<IValidationMessage> ValidationRuleErrorMessages { get; }

        IEnumerable<IValidationMessage> ValidationMessages { get; }
    }
}

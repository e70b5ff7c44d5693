/*
 * A message key with an optional dictionary of string variables.
 */
namespace Ralvavik.MigrationData.Shared.Interface
{
    public interface IValidationMessage
    {
        string Key { get; }

        IDictionary<string, string>? KeyValuePairs { get; }
    }
}

/*
 * Turns a file validation result into a sequence of objects of a chosen reference type.
 */
using Ralvavik.MigrationData.Storage.Interface;

namespace Ralvavik.MigrationData.Validation.Interface
{
    public interface IConverter
    {
        IEnumerable<T> ConvertToModel<T>(IFileValidationResult fileValidationResult) where T : class;
    }
}

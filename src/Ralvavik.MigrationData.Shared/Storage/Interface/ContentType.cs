/*
 * The kinds of file content, where Faulty and NotValid are aliases with None's value, zero.
 */
namespace Ralvavik.MigrationData.Storage.Interface
{
    public enum ContentType
    {
        None,
        Csv,
        Xml,
        Faulty = None,
        NotValid = None
    }
}

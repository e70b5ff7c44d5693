/*
 * Exception whose message names a file; ValidationEngine throws it for content types other than
 * CSV and XML.
 */
namespace Ralvavik.MigrationData.Point.Validation.Service
{
    public class FileFormatNotSupportedException : Exception
    {
        public FileFormatNotSupportedException(string file) : base("The format of the file $" + file + " is not supported")
        {

        }
    }
}

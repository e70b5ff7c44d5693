using System;

namespace Ralvavik.MigrationData.Invoice.Validation.Service
{
    /// <summary>
    /// FileFormatNotSupportedException which is thrown if the Mime Type of the file is not supported
    /// </summary>
    /// <remarks>Creates a new Instance of <see cref="FileFormatNotSupportedException"/></remarks>
    /// <param name="file"> the required parameter for the exception message </param>
    public class FileFormatNotSupportedException : Exception
    {
        /// <summary>
        /// The file value is joined into the message text as given, so a null value leaves an empty
        /// gap.
        /// </summary>
        public FileFormatNotSupportedException(string file) :
            base("The format of the file $" + file + " is not supported")
        {
        }
    }
}

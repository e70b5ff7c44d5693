/*
 * Checks a stored XML file against a schema embedded in the assembly and returns whether no error
 * was found. Each schema error becomes its own error message carrying the line, position and text.
 * The schema is read from the resource on every call.
 */
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Storage.Interface;
using Ralvavik.MigrationData.Validation.Interface;

namespace Ralvavik.MigrationData.Point.Validation.Service.ValidationRules.File
{
    public class XmlFileValidationRule : IFileValidationRule
    {
        private readonly IStorageAccess _storageAccess;

        public XmlFileValidationRule(IStorageAccess storageAccess)
        {
            _storageAccess = storageAccess ?? throw new ArgumentNullException(nameof(storageAccess));
        }

        public static IFileValidationRule FromStorageAccess(IStorageAccess storageAccess)
        {
            return new XmlFileValidationRule(storageAccess);
        }

        /// <summary>
        /// validates the provided xml file against the point transaction schema
        /// </summary>
        /// <returns>false if there are validation errors</returns>
        public bool Validate(IFileValidationResult fileResult, IValidationResultBuilder validationResultBuilder)
        {
            using var streamReader = new StreamReader(_storageAccess.GetFileStream(fileResult.File), Encoding.UTF8, false);
            // Line info must be kept at load time, or the line and position reported below would
            // be 0. A file that is not well-formed XML throws here instead of producing a message.
            var xmlDoc = XDocument.Load(streamReader, LoadOptions.SetLineInfo);

            // The manifest name follows the assembly's namespace and folder, so moving or renaming
            // the xsd makes this throw instead of checking files.
            var resource = Assembly.GetExecutingAssembly().GetManifestResourceStream("Ralvavik.MigrationData.Point.Validation.Service.ValidationRules.File.XmlFileSchema.xsd")
                ?? throw new InvalidOperationException("Could not find XmlSchema");
            var schemaSet = new XmlSchemaSet();
            schemaSet.Add(XmlSchema.Read(new XmlTextReader(resource), null));

            var foundErrors = false;
            xmlDoc.Validate(schemaSet, (o, e) =>
            {
                // Warnings are ignored and only errors count. Validation continues after each
                // error, so one file can produce several messages.
                if (e.Severity == XmlSeverityType.Error)
                {
                    var dataDictionary = new Dictionary<string, string>
                    {
                        { "MigrationData.XmlLineNumber", e.Exception.LineNumber.ToString() },
                        { "MigrationData.XmlPosition", e.Exception.LinePosition.ToString() },
                        { "MigrationData.XmlErrorMessage", e.Message }
                    };
                    validationResultBuilder.AddValidationRuleErrorMessage("MigrationData.XMLDocumentNotValidated", dataDictionary);
                    // The handler runs during the Validate call, so this captured flag is final by
                    // the time it is read below.
                    foundErrors = true;
                }
            });

            return !foundErrors;
        }
    }
}

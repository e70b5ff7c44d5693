/*
 * Checks a stored invoice XML file against an XSD embedded in the assembly and records each
 * problem in the validation result builder. The public Validate opens the file as UTF-8 text and
 * passes the reader to the private Validate. The private Validate loads the document with line
 * information, reads the schema, validates and then checks for a root. It returns true only when
 * nothing was recorded.
 */
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Schema;

using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Storage.Interface;
using Ralvavik.MigrationData.Validation.Interface;

namespace Ralvavik.MigrationData.Invoice.Validation.Service.ValidationRules.File
{
    public class XmlFileValidationRule : IFileValidationRule
    {
        private readonly IStorageAccess _storageAccess;

        public XmlFileValidationRule( IStorageAccess storageAccess)
        {
            _storageAccess = storageAccess ?? throw new ArgumentNullException(nameof(storageAccess));
        }

        /// <summary>
        /// creates an instance of this class from a provided <see cref="IStorageAccess">storage access</see> object
        /// </summary>
        /// <param name="storageAccess"></param>
        /// <returns></returns>
        public static IFileValidationRule FromStorageAccess(IStorageAccess storageAccess)
        {
            return new XmlFileValidationRule(storageAccess);
        }

        /// <summary>
        /// validates the provided xml file
        /// </summary>
        /// <param name="fileResult">the file to validate</param>
        /// <param name="validationResultBuilder">builder object for finding errors while validating</param>
        /// <returns>false if there are validation errors</returns>
        public bool Validate(IFileValidationResult fileResult, IValidationResultBuilder validationResultBuilder)
        {
            using Stream sourceStream = _storageAccess.GetFileStream(fileResult.File);
            // Passing false disables byte-order-mark detection, so the content is always decoded
            // as UTF-8.
            using var streamReader = new StreamReader(sourceStream, Encoding.UTF8, false);

            return Validate(streamReader, validationResultBuilder);
        }

        /// <summary>
        /// Method for validating an XML file.
        /// </summary>
        /// <param name="sourceContent"></param>
        /// <param name="validationResultBuilder"></param>
        /// <returns></returns>
        private bool Validate(TextReader sourceContent, IValidationResultBuilder validationResultBuilder)
        {
            var assembly = Assembly.GetExecutingAssembly();
            // SetLineInfo lets schema errors report the line and position of the offending node.
            var xmlDoc = System.Xml.Linq.XDocument.Load(sourceContent, System.Xml.Linq.LoadOptions.SetLineInfo);

            // The schema is found by its manifest resource name, so moving or renaming the XSD
            // file changes that name and makes this throw InvalidOperationException.
            var resource = assembly.GetManifestResourceStream("Ralvavik.MigrationData.Invoice.Validation.Service.ValidationRules.File.XmlFileSchema.xsd") ?? throw new InvalidOperationException("Could not find XmlSchema");
            var xmlTextReader = new XmlTextReader(resource);

            // Because a handler is given, problems found while reading the schema go to the empty
            // ValidationEventHandler instead of being thrown.
            var schema = System.Xml.Schema.XmlSchema.Read(xmlTextReader, ValidationEventHandler);
            var schemaSet = new System.Xml.Schema.XmlSchemaSet();
            schemaSet.Add(schema);

            var foundErrors = false;
            xmlDoc.Validate(schemaSet, (o, e) =>
            {
                // Only error-severity events are recorded; warnings are passed over without
                // setting foundErrors. Each error adds one message carrying its line, position and
                // text, so a file with three schema errors yields three messages.
                if (e.Severity == System.Xml.Schema.XmlSeverityType.Error)
                {
                    var dataDictionary = new Dictionary<string, string>
                    {
                        { "MigrationData.XmlLineNumber", e.Exception.LineNumber.ToString() },
                        { "MigrationData.XmlPosition", e.Exception.LinePosition.ToString() },
                        { "MigrationData.XmlErrorMessage", e.Message }
                    };
                    validationResultBuilder.AddValidationRuleErrorMessage("MigrationData.XMLDocumentNotValidated", dataDictionary);
                    foundErrors = true;
                }
            });

            // Runs after schema validation, which is synchronous, so foundErrors already reflects
            // every schema error; a missing root is reported with file line number 0.
            if (xmlDoc.Root == null)
            {
                var dataDictionary = new Dictionary<string, string>
                {
                    { "MigrationData.fileLineNumber", "0" }
                };
                validationResultBuilder.AddValidationRuleErrorMessage("MigrationData.documentRootNotFound", dataDictionary);
                foundErrors = true;
            }

            return !foundErrors;
        }

        private void ValidationEventHandler(object sender, System.Xml.Schema.ValidationEventArgs e) { }
    }
}

/*
 * Validates an XML file against an XSD schema embedded in the assembly and records each schema
 * error with its line and position. A separate error is recorded when the document has no root.
 * The file is loaded fully with line info before validation. The result is true only when neither
 * check recorded anything.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Storage.Interface;

namespace Ralvavik.MigrationData.Validation.Service.ValidationRules.File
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
        
        public bool Validate(IFileValidationResult fileResult, IValidationResultBuilder validationResultBuilder)
        {
            using (var stream = _storageAccess.GetFileStream(fileResult.File))
            {
                using (var sr = new StreamReader(stream, Encoding.UTF8, false))
                {
                    return Validate(sr, validationResultBuilder);
                }
            }
        }

        private bool Validate(TextReader sourceContent, IValidationResultBuilder validationResultBuilder)
        {
            var executingAssembly = Assembly.GetExecutingAssembly();
            // SetLineInfo is what gives the schema errors below real line numbers and positions.
            var document = XDocument.Load(sourceContent, LoadOptions.SetLineInfo);

            // The schema comes from a manifest resource, so a missing or renamed resource throws
            // InvalidOperationException before any validation runs.
            var schema = XmlSchema.Read(
                new XmlTextReader(
                    executingAssembly.GetManifestResourceStream("Ralvavik.MigrationData.Validation.Service.ValidationRules.File.XmlFileSchema.xsd")
                    ?? throw new InvalidOperationException("Could not find XmlSchema")
                ),
                ValidationEventHandler
            );

            var schemaSet = new XmlSchemaSet();
            schemaSet.Add(schema);

            var foundErrors = false;

            // The callback runs once per problem. Only errors are recorded and change the result;
            // warnings are dropped. Each error adds its own message, so a file with three bad
            // elements yields three entries.
            document.Validate(schemaSet, (o, e) =>
            {
                if (e.Severity == XmlSeverityType.Error)
                {
                    var metadata = new System.Collections.Generic.Dictionary<string, string>
                    {
                        {"MigrationData.XmlLineNumber", e.Exception.LineNumber.ToString()},
                        {"MigrationData.XmlPosition", e.Exception.LinePosition.ToString()},
                        {"MigrationData.XmlErrorMessage", e.Message}
                    };

                    validationResultBuilder.AddValidationRuleErrorMessage(
                        "MigrationData.XMLDocumentNotValidated",
                        metadata);

                    foundErrors = true;
                }
            });

            // A missing root gets its own message with line number 0, since there is no element
            // position to report.
            if (document.Root == null)
            {
                var metadata = new System.Collections.Generic.Dictionary<string, string>
                {
                    {
                        "MigrationData.fileLineNumber", 0.ToString()
                    }
                };
                validationResultBuilder.AddValidationRuleErrorMessage(
                    "MigrationData.documentRootNotFound",
                    metadata
                );
                foundErrors = true;
            }

            return !foundErrors;
        }

        /// <summary>
        /// Receives events raised while the schema itself is read and takes no action on them.
        /// </summary>
        private void ValidationEventHandler(object sender, ValidationEventArgs e)
        {
        }
    }
}

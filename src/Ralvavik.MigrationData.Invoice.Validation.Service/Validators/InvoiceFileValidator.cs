/*
 * Decides from the file name extension whether a file is CSV or XML. It records that choice as the
 * ContentType of a new FileValidationResult and runs the matching structural rule, which reads the
 * file through the storage access. Files with any other extension get a skipped-file message and a
 * result marked Faulty and invalid, which ValidationEngine later rejects with
 * FileFormatNotSupportedException.
 */
using Ralvavik.MigrationData.Invoice.Validation.Service.ValidationRules.File;
using Ralvavik.MigrationData.Storage.Interface;
using Ralvavik.MigrationData.Validation.Interface;
using Ralvavik.MigrationData.Validation.Service.Models;
using Ralvavik.MigrationData.Shared.Interface;
using System;
using System.Collections.Generic;
using System.IO;

namespace Ralvavik.MigrationData.Invoice.Validation.Service.Validators
{
    internal class InvoiceFileValidator
    {
        private readonly IStorageAccess _storageAccess;

        /// <summary>
        /// Initializes a new instance of InvoiceFileValidator.
        /// </summary>
        private InvoiceFileValidator(IStorageAccess storageAccess)
        {
            _storageAccess = storageAccess ?? throw new ArgumentNullException(nameof(storageAccess));
        }

        public static InvoiceFileValidator FromStorageAccess(IStorageAccess storageAccess)
        {
            return new InvoiceFileValidator(storageAccess);
        }

        public FileValidationResult Validate(string file, IValidationResultBuilder validationResultBuilder)
        {
            // Holds at most one rule, chosen by the extension check below.
            var fileValidationRules = new List<IFileValidationRule>();
            var fileValidationResult = new FileValidationResult
            {
                File = file
            };

            // The extension match is exact and case-sensitive: report.csv is handled as CSV, while
            // report.CSV or report.txt falls through to the skipped branch.
            if (Path.GetExtension(file) == ".csv")
            {
                fileValidationResult.ContentType = ContentType.Csv;
                fileValidationRules.Add(CsvFileValidationRule.FromStorageAccess(_storageAccess));
            }
            else if (Path.GetExtension(file) == ".xml")
            {
                fileValidationResult.ContentType = ContentType.Xml;
                fileValidationRules.Add(XmlFileValidationRule.FromStorageAccess(_storageAccess));
            }
            else
            {
                var properties = new Dictionary<string, string>
                {
                    { "MigrationData.fileSkiped", file }
                };

                validationResultBuilder.AddValidationRuleErrorMessage("MigrationData.skippedFile", properties);

                fileValidationResult.ContentType = ContentType.Faulty;
                fileValidationResult.IsFileValid = false;
                return fileValidationResult;
            }

            // Each rule overwrites IsFileValid; with the single rule added above, the result is
            // that rule's verdict.
            foreach (var rule in fileValidationRules)
                fileValidationResult.IsFileValid = rule.Validate(fileValidationResult, validationResultBuilder);

            return fileValidationResult;
        }
    }
}

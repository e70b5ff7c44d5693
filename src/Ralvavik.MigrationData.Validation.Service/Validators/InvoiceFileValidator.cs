/*
 * Decides from the file extension how a file will be checked and records that choice on a
 * FileValidationResult. A name ending in .csv or .xml, in any letter case, gets the matching
 * content type and a file rule that reads through the storage access. Any other name is reported
 * as skipped and returned invalid with ContentType.None, without any rule being run on it.
 * ValidationEngine later uses the recorded content type to choose its converter.
 */
using System;
using System.Collections.Generic;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Storage.Interface;
using Ralvavik.MigrationData.Validation.Service.Models;
using Ralvavik.MigrationData.Validation.Service.ValidationRules.File;

namespace Ralvavik.MigrationData.Validation.Service.Validators
{
    internal class InvoiceFileValidator
    {
        private readonly IStorageAccess _storageAccess;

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
            var validationTypesList = new List<IFileValidationRule>();
            // File is set before any rule runs; each rule receives this same object.
            var fileValidationResult = new FileValidationResult 
            { 
                File = file 
            };

            // Lowercasing first makes "Data.CSV" count as CSV. Only the ending is tested, so
            // "a.xml.csv" is CSV.
            if (file.ToLower().EndsWith(".csv"))
            {
                fileValidationResult.ContentType = ContentType.Csv;
                validationTypesList.Add(CsvFileValidationRule.FromStorageAccess(_storageAccess));
            }
            else if (file.ToLower().EndsWith(".xml"))
            {
                fileValidationResult.ContentType = ContentType.Xml;
                validationTypesList.Add(XmlFileValidationRule.FromStorageAccess(_storageAccess));
            }
            else
            {
                // The skipped file's name travels with the error so it can be identified.
                var extraProperties = new Dictionary<string, string> 
                { { "MigrationData.fileSkiped", file } };
                validationResultBuilder.AddValidationRuleErrorMessage("MigrationData.skippedFile", extraProperties);
                fileValidationResult.ContentType = ContentType.None;
                fileValidationResult.IsFileValid = false;
                return fileValidationResult;
            }
            // IsFileValid is reassigned by each rule in turn, so the last rule's result is the one
            // kept; here the list holds one rule.
            foreach (var rule in validationTypesList)
            {
                fileValidationResult.IsFileValid = rule.Validate(fileValidationResult, validationResultBuilder);
            }
            return fileValidationResult;
        }
    }
}

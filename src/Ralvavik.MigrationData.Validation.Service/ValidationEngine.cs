/*
 * Turns a file that passed the structural check into invoice models and runs the invoice rules on
 * them. Validate branches on the content type that InvoiceFileValidator recorded. CSV goes through
 * a CsvToModelHelper configured with the invoice and invoice-item class maps, and XML goes through
 * XmlHelper; both read through the shared storage access. Any other type throws. The resulting
 * models go to a fresh InvoiceValidator, which writes every finding into the caller's builder.
 */
using System.Collections.Generic;
using CsvHelper.Configuration;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Storage.Interface;
using Ralvavik.MigrationData.Validation.Interface;
using Ralvavik.MigrationData.Validation.Service.Helpers.Csv;
using Ralvavik.MigrationData.Validation.Service.Helpers.Csv.Maps;
using Ralvavik.MigrationData.Validation.Service.Helpers.Xml;
using Ralvavik.MigrationData.Validation.Service.Models;
using Ralvavik.MigrationData.Validation.Service.Validators;

namespace Ralvavik.MigrationData.Validation.Service
{
    public class ValidationEngine : IValidationEngine
    {
        private readonly IStorageAccess _storageAccess;

        public ValidationEngine(IStorageAccess storageAccess)
        {
            _storageAccess = storageAccess;
        }

        public static ValidationEngine FromStorageAccess(IStorageAccess storageAccess)
        {
            return new ValidationEngine(storageAccess);
        }

        /// <summary>
        /// Expects a result produced by the file validator, because ContentType decides which
        /// converter runs.
        /// </summary>
        public void Validate(IFileValidationResult fileValidationResult, IValidationResultBuilder validationResultBuilder)
        {
            IEnumerable<ImportInvoiceModel> mappedModel;
            if (fileValidationResult.ContentType == ContentType.Csv)
            {
                mappedModel = GetCsvConverter()
                    .ConvertToModel(fileValidationResult);
            }
            else if (fileValidationResult.ContentType == ContentType.Xml)
            {
                mappedModel = GetXmlConverter()
                    .ConvertToModel(fileValidationResult);
            }
            else
            {
                // A result whose ContentType is None, as InvoiceFileValidator returns for unknown
                // extensions, ends here as an exception rather than a builder message.
                throw new FileFormatNotSupportedException(fileValidationResult.File);
            }

            // Runs after either conversion, so CSV and XML input meet the same rules.
            ValidateModel(mappedModel, validationResultBuilder);
        }

        /// <summary>
        /// Takes already mapped models, so the rules can run without any file conversion.
        /// </summary>
        internal void ValidateModel(IEnumerable<ImportInvoiceModel> models, IValidationResultBuilder validationResultBuilder)
        {
            InvoiceValidator.FromDefault()
                .Validate(models, validationResultBuilder);
        }

        private CsvToModelHelper GetCsvConverter()
        {
            // Both maps are passed together so that invoice rows and item rows of one CSV can be
            // mapped into one model set.
            return CsvToModelHelper.FromMapsAndConfiguration(
                CsvSettings.GetConfiguration(),
                new List<ClassMap>
                {
                    new InvoiceMap(),
                    new InvoiceItemMap()
                },
                _storageAccess);
        }

        private XmlHelper GetXmlConverter()
        {
            return XmlHelper.FromStorageAccess(_storageAccess);
        }
    }
}

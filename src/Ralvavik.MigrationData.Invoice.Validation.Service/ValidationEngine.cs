/*
 * Turns the contents of an already checked file into invoice models and runs the invoice
 * validation rules over them. Validate picks a CSV or XML converter from the result's ContentType,
 * and both converters read the file through the storage access held by the engine. The models they
 * produce go to InvoiceValidator, which writes its findings into the passed builder. The
 * file-level check that sets ContentType has to run first, and a result marked Faulty by that
 * check ends in the exception branch.
 */
using System.Collections.Generic;
using CsvHelper.Configuration;
using Ralvavik.MigrationData.Invoice.Validation.Service.Helpers.Csv;
using Ralvavik.MigrationData.Invoice.Validation.Service.Helpers.Csv.Maps;
using Ralvavik.MigrationData.Invoice.Validation.Service.Helpers.Xml;
using Ralvavik.MigrationData.Invoice.Validation.Service.Models;
using Ralvavik.MigrationData.Invoice.Validation.Service.Validators;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Storage.Interface;
using Ralvavik.MigrationData.Validation.Interface;
using Ralvavik.MigrationData.Validation.Service.Helpers.Csv;

namespace Ralvavik.MigrationData.Invoice.Validation.Service
{
    /// <summary>
    ///     ValidationEngine can be used to validate a file
    /// </summary>
    public class ValidationEngine : IValidationEngine
    {
        /// <summary>
        /// Shared by the CSV and XML converters, which are created anew on every call.
        /// </summary>
        private readonly IStorageAccess _storageAccess;

        /// <summary>
        ///     initializes a new instance of ValidationEngine
        /// </summary>
        public ValidationEngine(IStorageAccess storageAccess)
        {
            _storageAccess = storageAccess;
        }

        public static ValidationEngine FromStorageAccess(IStorageAccess storageAccess)
        {
            return new ValidationEngine(storageAccess);
        }

        /// <summary>
        ///     Validates the serialized file from the model
        /// </summary>
        /// <param name="fileValidationResult">The models from the file to validate</param>
        /// <param name="validationResultBuilder">a callback that will be used to add potential messages</param>
        public void Validate(IFileValidationResult fileValidationResult, IValidationResultBuilder validationResultBuilder)
        {
            IEnumerable<ImportInvoiceModel> importedInvoices;
            // Any ContentType other than Csv or Xml, including the Faulty value set for skipped
            // files, throws FileFormatNotSupportedException and no model validation runs.
            if (fileValidationResult.ContentType == ContentType.Csv)
            {
                importedInvoices = GetCsvConverter().ConvertToModel<ImportInvoiceModel>(fileValidationResult);
            }
            else if (fileValidationResult.ContentType == ContentType.Xml)
            {
                importedInvoices = GetXmlConverter().ConvertToModel<ImportInvoiceModel>(fileValidationResult);
            }
            else
            {
                throw new FileFormatNotSupportedException(fileValidationResult.File);
            }

            ValidateModel(importedInvoices, validationResultBuilder);
        }

        /// <summary>
        /// Lets callers in this assembly validate models directly without conversion; a fresh
        /// InvoiceValidator with its full rule set is built on every call.
        /// </summary>
        internal void ValidateModel(IEnumerable<ImportInvoiceModel> models, IValidationResultBuilder validationResultBuilder)
        {
            InvoiceValidator
                .FromDefault()
                .Validate(models, validationResultBuilder);
        }

        /// <summary>
        /// The CSV helper gets two class maps, one for invoice rows and one for invoice item rows,
        /// plus the shared CSV settings.
        /// </summary>
        private CsvToModelHelper GetCsvConverter()
        {
            return CsvToModelHelper
                .FromMapsAndConfiguration(
                    CsvSettings.GetConfiguration(),
                    new ClassMap[] { new InvoiceMap(), new InvoiceItemMap() },
                    _storageAccess);
        }

        private XmlHelper GetXmlConverter()
        {
            return XmlHelper
                .FromStorageAccess(_storageAccess);
        }
    }
}

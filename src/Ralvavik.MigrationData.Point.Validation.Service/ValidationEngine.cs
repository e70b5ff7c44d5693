/*
 * Turns a file that has already passed the structure check into PointTransactionImportModel rows
 * and runs the content rules over them. Validate picks a CSV or XML converter from the result's
 * ContentType, and both converters are built around the same storage access. It then hands the
 * rows to PointTransactionValidator, which writes errors and summary messages into the caller's
 * result builder. Converters and the validator are created anew on every call, so only the storage
 * access is kept between calls.
 */
using Ralvavik.MigrationData.Point.Validation.Service.Helpers.Csv;
using Ralvavik.MigrationData.Point.Validation.Service.Helpers.Csv.Maps;
using Ralvavik.MigrationData.Point.Validation.Service.Helpers.Xml;
using Ralvavik.MigrationData.Point.Validation.Service.Models;
using Ralvavik.MigrationData.Point.Validation.Service.Validators;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Storage.Interface;
using Ralvavik.MigrationData.Validation.Interface;
using Ralvavik.MigrationData.Validation.Service.Helpers.Csv;

namespace Ralvavik.MigrationData.Point.Validation.Service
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

        public void Validate(IFileValidationResult fileValidationResult, IValidationResultBuilder validationResultBuilder)
        {
            IEnumerable<PointTransactionImportModel> models;
            // Only Csv and Xml are handled. Any other ContentType ends in
            // FileFormatNotSupportedException before any rule runs, so nothing is added to the
            // builder.
            if (fileValidationResult.ContentType == ContentType.Csv)
            {
                models = GetCsvConverter().ConvertToModel<PointTransactionImportModel>(fileValidationResult);
            }
            else if (fileValidationResult.ContentType == ContentType.Xml)
            {
                models = GetXmlConverter().ConvertToModel<PointTransactionImportModel>(fileValidationResult);
            }
            else
            {
                throw new FileFormatNotSupportedException(fileValidationResult.File);
            }

            ValidateModel(models, validationResultBuilder);
        }

        /// <summary>
        /// Runs the rules on rows that are already converted. A null or empty sequence yields a
        /// single model error from PointTransactionValidator instead of rule results.
        /// </summary>
        internal void ValidateModel(IEnumerable<PointTransactionImportModel> models, IValidationResultBuilder validationResultBuilder)
        {
            PointTransactionValidator.FromDefault().Validate(models, validationResultBuilder);
        }

        private CsvToModelHelper GetCsvConverter()
        {
            // The CSV converter gets the shared CSV settings and exactly one map,
            // PointTransactionImportModelMap, for the single row type it produces.
            return CsvToModelHelper.FromMapsAndConfiguration(
                CsvSettings.GetConfiguration(),
                new[]
                {
                    new PointTransactionImportModelMap()
                },
                _storageAccess);
        }

        private XmlHelper GetXmlConverter()
        {
            return XmlHelper.FromStorageAccess(_storageAccess);
        }
    }
}

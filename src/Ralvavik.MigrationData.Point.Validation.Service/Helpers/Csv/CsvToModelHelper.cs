/*
 * Reads a stored CSV file into point transaction models using the configured class maps and stamps
 * each record with its row number. An instance is built only through the static factory. It opens
 * the file named in the file result, registers every map, takes the first row as the header, and
 * reads the remaining rows by header name into a list that is returned whole after the reader
 * closes.
 */
using System.Text;
using CsvHelper;
using CsvHelper.Configuration;
using Ralvavik.MigrationData.Point.Validation.Service.Models;
using Ralvavik.MigrationData.Storage.Interface;
using Ralvavik.MigrationData.Validation.Interface;

namespace Ralvavik.MigrationData.Point.Validation.Service.Helpers.Csv
{
    public class CsvToModelHelper : IConverter
    {
        private readonly CsvConfiguration _configuration;
        private readonly IEnumerable<ClassMap> _maps;
        private readonly IStorageAccess _storageAccess;

        private CsvToModelHelper(CsvConfiguration configuration, IEnumerable<ClassMap> maps, IStorageAccess storageAccess)
        {
            _configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
            _maps = maps ?? throw new ArgumentNullException(nameof(maps));
            _storageAccess = storageAccess ?? throw new ArgumentNullException(nameof(storageAccess));
        }

        public static CsvToModelHelper FromMapsAndConfiguration(CsvConfiguration configuration, IEnumerable<ClassMap> maps, IStorageAccess storageAccess)
        {
            return new CsvToModelHelper(configuration, maps, storageAccess);
        }

        /// <summary>
        /// converts the point transactions of the provided file, each with its file line number
        /// </summary>
        public IEnumerable<T> ConvertToModel<T>(IFileValidationResult fileValidationResult) where T : class
        {
            using Stream sourceStream = _storageAccess.GetFileStream(fileValidationResult.File);
            using var streamReader = new StreamReader(sourceStream, Encoding.UTF8);
            using var csv = new CsvReader(streamReader, _configuration);

            // Maps must be registered before the first GetRecord call, because columns are matched
            // by the names the maps give.
            foreach (var map in _maps)
            {
                csv.Context.RegisterClassMap(map);
            }

            var output = new List<PointTransactionImportModel>();

            csv.Read();
            csv.ReadHeader();

            while (csv.Read())
            {
                var pointTransaction = csv.GetRecord<PointTransactionImportModel>();
                // Row counts the header as row 1, so the first record gets 2, which is the line
                // number shown in error messages.
                pointTransaction.FileLineNumber = csv.Context.Parser.Row;
                output.Add(pointTransaction);
            }

            // The list holds PointTransactionImportModel, so T must be that type or a base type
            // such as object; any other T throws InvalidCastException.
            return (IEnumerable<T>)output;
        }
    }
}

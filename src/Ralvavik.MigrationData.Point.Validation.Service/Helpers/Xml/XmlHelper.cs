/*
 * Reads a stored XML file into point transaction models. The whole document is loaded, and every
 * pointTransaction element in the fixed namespace is found at any depth, in document order. Each
 * element's child values are parsed into a model whose line number is its 1-based position among
 * those elements.
 */
using System.Xml.Linq;
using Ralvavik.MigrationData.Point.Validation.Service.Models;
using Ralvavik.MigrationData.Storage.Interface;
using Ralvavik.MigrationData.Validation.Interface;
using Ralvavik.MigrationData.Validation.Service.Extensions;

namespace Ralvavik.MigrationData.Point.Validation.Service.Helpers.Xml
{
    public class XmlHelper : IConverter
    {
        /// <summary>
        /// Element names must carry this namespace; elements with the same local name in another
        /// namespace, or in none, are not matched.
        /// </summary>
        private static readonly XNamespace ns = XNamespace.Get("http://ralvavik.Schemas.ImportPointTransactions");

        private readonly IStorageAccess _storageAccess;

        private XmlHelper(IStorageAccess storageAccess)
        {
            _storageAccess = storageAccess ?? throw new ArgumentNullException(nameof(storageAccess));
        }

        public static XmlHelper FromStorageAccess(IStorageAccess storageAccess)
        {
            return new XmlHelper(storageAccess);
        }

        /// <summary>
        /// converts the point transactions of the provided file, each with its position as file line number
        /// </summary>
        public IEnumerable<T> ConvertToModel<T>(IFileValidationResult fileValidationResult) where T : class
        {
            using Stream sourceStream = _storageAccess.GetFileStream(fileValidationResult.File);

            // ToList parses every element before returning, so a parse error surfaces from this
            // call. The cast to IEnumerable<T> needs T to be PointTransactionImportModel or a base
            // type of it.
            return (IEnumerable<T>)XDocument.Load(sourceStream)
                .Root.Descendants(ns + "pointTransaction")
                .Select((x, index) => ParsePointTransaction(x, index + 1))
                .ToList();
        }

        /// <summary>
        /// The position is not the XML line: the third pointTransaction element gets 3 whatever
        /// line it sits on.
        /// </summary>
        private static PointTransactionImportModel ParsePointTransaction(XElement pointTransactionElement, int position)
        {
            return new PointTransactionImportModel
            {
                Key = pointTransactionElement.ParseString(ns + "key"),
                KeyType = pointTransactionElement.ParseString(ns + "keyType"),
                TransactionType = pointTransactionElement.ParseString(ns + "transactionType"),
                Amount = pointTransactionElement.ParseDecimal(ns + "amount"),
                TransactionDate = pointTransactionElement.ParseString(ns + "transactionDate"),
                ValidTo = pointTransactionElement.ParseString(ns + "validTo"),
                FileLineNumber = position
            };
        }
    }
}

/*
 * Turns a stored XML file into invoice models: every transaction element in the schema namespace
 * becomes an ImportInvoiceModel, with its item, paymentMethod and contact children parsed by the
 * helper methods below. ConvertToModel loads the whole document, resets a static counter and maps
 * the transactions in document order. ParseTransaction increments that counter, so each invoice
 * gets its 1-based position among the transactions as FileLineNumber. Field values come from the
 * ParseString, ParseDecimal, ParseInt and bool extension methods on XElement, looked up by
 * namespaced name.
 */
using System.Xml;
using System.Xml.Linq;

using Ralvavik.MigrationData.Invoice.Validation.Service.Models;
using Ralvavik.MigrationData.Storage.Interface;
using Ralvavik.MigrationData.Validation.Interface;
using Ralvavik.MigrationData.Validation.Service.Extensions;

namespace Ralvavik.MigrationData.Invoice.Validation.Service.Helpers.Xml
{

    public class XmlHelper : IConverter
    {
        /// <summary>
        /// Every element lookup prefixes this namespace; elements without it are not found.
        /// </summary>
        private static readonly XNamespace ns = XNamespace.Get("http://ralvavik.Schemas.ImportReceipts");

        /// <summary>
        /// Line number
        /// </summary>
        private static int lineNumber = 0;

        private readonly IStorageAccess _storageAccess;

        private XmlHelper(IStorageAccess storageAccess)
        {
            _storageAccess = storageAccess ?? throw new ArgumentNullException(nameof(storageAccess));
        }

        /// <summary>
        /// creates an instance of this class using a <see cref="IStorageAccess">StorageAccess</see> object
        /// </summary>
        /// <param name="storageAccess">storage to use</param>
        /// <returns></returns>
        public static XmlHelper FromStorageAccess(IStorageAccess storageAccess)
        {
            return new XmlHelper(storageAccess);
        }

        /// <summary>
        /// Converts the provided file to the correct models
        /// </summary>
        /// <typeparam name="T">class to convert to</typeparam>
        /// <param name="fileValidationResult">the file to process</param>
        /// <returns></returns>
        public IEnumerable<T> ConvertToModel<T>(IFileValidationResult fileValidationResult) where T : class
        {
            // The counter is static, so it is reset at the start of each conversion; without this,
            // numbering would continue from the previous file.
            lineNumber = 0;
            using Stream sourceStream = _storageAccess.GetFileStream(fileValidationResult.File);

            // LoadOptions.SetLineInfo keeps line data, but FileLineNumber does not use it. ToList
            // runs ParseTransaction now, so numbering follows the reset above instead of waiting
            // for the caller to enumerate. The cast succeeds only when T is ImportInvoiceModel or
            // a type it converts to, such as object.
            return ((IEnumerable<T>)XDocument.Load(sourceStream, LoadOptions.SetLineInfo)
                .Root.Descendants(ns + "transaction")
                .Select(x => ParseTransaction(x)).ToList());
        }

        private static ImportInvoiceModel ParseTransaction(XElement transactionElement)
        {
            // Counts transactions, not text lines: the third transaction gets 3 however many lines
            // it spans.
            lineNumber++;
            // Descendants searches at any depth, so items, payment methods and contacts nested
            // anywhere under the transaction are collected; with no contact, ImportInvoiceContact
            // is null. An exchangeRateToGroupCurrency that parses to zero becomes one, e.g. 0
            // gives 1 and 10.5 stays 10.5.
            return new ImportInvoiceModel
            {
                ImportedInvoiceItems = transactionElement.Descendants(ns + "item").Select(ParseTransactionItem).ToList(),
                PaymentMethod = transactionElement.Descendants(ns + "paymentMethod").Select(ParseTransactionPaymentMethod).ToList(),
                ImportInvoiceContact = transactionElement.Descendants(ns + "contact").Select(ParseTransactionContact).FirstOrDefault(),
                UniqueReceiptId = transactionElement.ParseString(ns + "uniqueReceiptId"),
                ReceiptNumber = transactionElement.ParseString(ns + "receiptNumber"),
                StoreExternalId = transactionElement.ParseString(ns + "storeExternalId"),
                Currency = transactionElement.ParseString(ns + "currency"),
                TotalGrossPrice = transactionElement.ParseDecimal(ns + "totalGrossPrice"),
                ExchangeRate = transactionElement.ParseDecimal(ns + "exchangeRateToGroupCurrency") == decimal.Zero ? decimal.One : transactionElement.ParseDecimal(ns + "exchangeRateToGroupCurrency"),
                FileLineNumber = lineNumber,
                CreatedDate = transactionElement.ParseString(ns + "createdDate")
            };
        }

        /// <summary>
        /// Parses xml element for transaction item
        /// </summary>
        /// <param name="itemElement">item element to parse</param>
        /// <returns></returns>
        private static ImportInvoiceItemModel ParseTransactionItem(XElement itemElement)
        {
            // Element names are case-sensitive in XML, and the date spare fields are read from
            // lowercase names such as datespare1, unlike the dateSpare1 column in the CSV map.
            // AwardsBonus becomes true whenever the parsed nullable value is null.
            return new ImportInvoiceItemModel
            {
                ArticleName = itemElement.ParseString(ns + "articleName"),
                GrossPaidPrice = itemElement.ParseDecimal(ns + "grossPaidPrice"),
                ArticleNumber = itemElement.ParseString(ns + "articleNumber"),
                ArticleGroup = itemElement.ParseString(ns + "articleGroup"),
                Quantity = itemElement.ParseInt(ns + "quantity"),
                Sku = itemElement.ParseString(ns + "sku"),
                AwardsBonus = itemElement.ParseNullableBool(ns + "awardsBonus") == null ? true : itemElement.ParseNullableBool(ns + "awardsBonus"),
                ArticleDataUpdated = itemElement.ParseBool(ns + "articleDataUpdated", false),
                Spare1 = itemElement.ParseString(ns + "spare1"),
                Spare2 = itemElement.ParseString(ns + "spare2"),
                Spare3 = itemElement.ParseString(ns + "spare3"),
                Spare4 = itemElement.ParseString(ns + "spare4"),
                Spare5 = itemElement.ParseString(ns + "spare5"),
                Spare6 = itemElement.ParseString(ns + "spare6"),
                Spare7 = itemElement.ParseString(ns + "spare7"),
                Spare8 = itemElement.ParseString(ns + "spare8"),
                Spare9 = itemElement.ParseString(ns + "spare9"),
                Spare10 = itemElement.ParseString(ns + "spare10"),
                DateSpare1 = itemElement.ParseString(ns + "datespare1"),
                DateSpare2 = itemElement.ParseString(ns + "datespare2"),
                DateSpare3 = itemElement.ParseString(ns + "datespare3"),
                DateSpare4 = itemElement.ParseString(ns + "datespare4"),
                DateSpare5 = itemElement.ParseString(ns + "datespare5"),
                TaxAmount = itemElement.ParseDecimal(ns + "taxAmount"),
                TaxPercent = itemElement.ParseDecimal(ns + "taxPercent"),
                Discount = itemElement.ParseDecimal(ns + "discount"),
                Type = itemElement.ParseString(ns + "type")
            };
        }

        /// <summary>
        /// Parses the contact xml element
        /// </summary>
        /// <param name="contactElement">contact element to parse</param>
        /// <returns>populated import contact model</returns>
        private static ImportInvoiceContactModel ParseTransactionContact(XElement contactElement)
        {
            // Only the first contact of a transaction is built, because FirstOrDefault stops the
            // Select after its first result.
            return new ImportInvoiceContactModel
            {
                ContactType = contactElement.ParseString(ns + "contactType"),
                MatchKey = contactElement.ParseString(ns + "matchKey"),
                MatchKeyType = contactElement.ParseString(ns + "matchKeyType")
            };
        }

        /// <summary>
        /// Parses the payment method xml element
        /// </summary>
        /// <param name="paymentMethodElement"></param>
        /// <returns> populated <see cref="ImportInvoicePaymentMethodModel"/> model</returns>
        private static ImportInvoicePaymentMethodModel ParseTransactionPaymentMethod(XElement paymentMethodElement)
        {
            // Value is a nullable decimal while ParseDecimal yields a plain decimal, as its use
            // for TotalGrossPrice shows, so Value is never null from this path.
            return new ImportInvoicePaymentMethodModel
            {
                Description = paymentMethodElement.ParseString(ns + "description"),
                Value = paymentMethodElement.ParseDecimal(ns + "value"),
                Type = paymentMethodElement.ParseString(ns + "type")
            };
        }
    }
}

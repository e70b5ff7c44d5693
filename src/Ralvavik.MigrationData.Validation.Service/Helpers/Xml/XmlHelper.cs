/*
 * Loads an XML receipt file from storage and maps each namespaced transaction element into an
 * invoice model. Nested item, payment-method and contact elements are mapped into their own
 * models. The whole document is read into memory with line info, and the results are materialized
 * before the stream is closed. Values are read through the ParseString, ParseDecimal, ParseInt and
 * bool extensions, so what a missing element yields depends on them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Ralvavik.MigrationData.Storage.Interface;
using Ralvavik.MigrationData.Validation.Service.Extensions;
using Ralvavik.MigrationData.Validation.Service.Models;
using Ralvavik.MigrationData.Validation.Service.ValidationRules;
using Ralvavik.MigrationData.Validation.Service.ValidationRules.Invoice;

namespace Ralvavik.MigrationData.Validation.Service.Helpers.Xml
{
    public class XmlHelper
    {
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
        /// Descendants matches transaction elements at any depth below the root, not only direct
        /// children, and only in the receipt namespace; elements outside that namespace are
        /// skipped.
        /// </summary>
        public IEnumerable<ImportInvoiceModel> ConvertToModel(IFileValidationResult fileValidationResult)
        {
            using (var stream = _storageAccess.GetFileStream(fileValidationResult.File))
            {
                var requestXDoc = XDocument.Load(stream, LoadOptions.SetLineInfo);

                // ToList runs every ParseTransaction call while the stream is still open.
                return requestXDoc.Root.Descendants(ns + "transaction")
                                  .Select(x => ParseTransaction(x))
                                  .ToList();
            }
        }

        /// <summary>
        /// Items, payment methods and contacts are also found with Descendants, so they are
        /// collected from anywhere inside the transaction. With no paymentMethod or contact
        /// element, FirstOrDefault leaves that property null; with several, only the first in
        /// document order is used.
        /// </summary>
        private static ImportInvoiceModel ParseTransaction(XElement transactionElement)
        {
            // A rate that parses to zero is replaced by one, so 0 becomes 1 while 10.5 is kept;
            // the element is parsed a second time for the non-zero case. The created date stays
            // raw text here and is not converted.
            return new ImportInvoiceModel()
            {
                ImportedInvoiceItems = transactionElement.Descendants(ns + "item").Select(ParseTransactionItem).ToList(),
                PaymentMethod = transactionElement.Descendants(ns + "paymentMethod").Select(ParseTransactionPaymentMethod).FirstOrDefault(),
                ImportInvoiceContact = transactionElement.Descendants(ns + "contact").Select(ParseTransactionContact).FirstOrDefault(),
                UniqueReceiptId = transactionElement.ParseString(ns + "uniqueReceiptId"),
                ReceiptNumber = transactionElement.ParseString(ns + "receiptNumber"),
                StoreExternalId = transactionElement.ParseString(ns + "storeExternalId"),
                Currency = transactionElement.ParseString(ns + "currency"),
                TotalGrossPrice = transactionElement.ParseDecimal(ns + "totalGrossPrice"),
                ExchangeRate = transactionElement.ParseDecimal(ns + "exchangeRateToGroupCurrency") == decimal.Zero ? 
                               decimal.One :
                               transactionElement.ParseDecimal(ns + "exchangeRateToGroupCurrency"),
                CreatedDate = transactionElement.ParseString(ns + "createdDate")
            };
        }

        /// <summary>
        /// XML names are case-sensitive, so the date spares must be spelled in lowercase as
        /// datespare1 through datespare5, unlike the camel-case names of the other fields. When
        /// ParseNullableBool yields null the item awards bonus by default, while articleDataUpdated
        /// is given false as its fallback.
        /// </summary>
        private static ImportInvoiceItemModel ParseTransactionItem(XElement itemElement)
        {
            return new ImportInvoiceItemModel()
            {
                ArticleName = itemElement.ParseString(ns + "articleName"),
                GrossPaidPrice = itemElement.ParseDecimal(ns + "grossPaidPrice"),
                ArticleNumber = itemElement.ParseString(ns + "articleNumber"),
                ArticleGroup = itemElement.ParseString(ns + "articleGroup"),
                Quantity = itemElement.ParseInt(ns + "quantity"),
                Sku = itemElement.ParseString(ns + "sku"),
                AwardsBonus = itemElement.ParseNullableBool(ns + "awardsBonus") ?? true,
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
                Type = itemElement.ParseString(ns + "type"),
            };
        }

        private static ImportInvoiceContactModel ParseTransactionContact(XElement contactElement)
        {
            return new ImportInvoiceContactModel()
            {
                ContactType = contactElement.ParseString(ns + "contactType"),
                MatchKey = contactElement.ParseString(ns + "matchKey"),
                MatchKeyType = contactElement.ParseString(ns + "matchKeyType")
            };
        }

        private static ImportInvoicePaymentMethodModel ParseTransactionPaymentMethod(XElement paymentMethodElement)
        {
            return new ImportInvoicePaymentMethodModel()
            {
                Description = paymentMethodElement.ParseString(ns + "description"),
                Value = paymentMethodElement.ParseString(ns + "value"),
                Type = paymentMethodElement.ParseString(ns + "type")
            };
        }

        /// <summary>
        /// Returns the offset parsed by StrictDateValidator, or throws FormatException carrying the
        /// validator's own message when the text fails its checks.
        /// </summary>
        private static DateTimeOffset ParseWithStrictDateValidation(string date)
        {
            if (!StrictDateValidator.Validate(date, out var dateTimeOffset))
            {
                throw new FormatException(StrictDateValidator.GetErrorMessage(date));
            }

            return dateTimeOffset;
        }

        /// <summary>
        /// Every element lookup in this class combines its local name with this namespace, so input
        /// documents must declare it for anything to be read.
        /// </summary>
        private static readonly XNamespace ns = "http://ralvavik.Schemas.ImportReceipts";
    }
}

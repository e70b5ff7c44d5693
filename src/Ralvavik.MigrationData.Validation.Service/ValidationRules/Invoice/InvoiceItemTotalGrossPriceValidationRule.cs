/*
 * Checks that each invoice's TotalGrossPrice equals the signed sum of its items' GrossPaidPrice.
 * Items of type return always count as negative, whatever sign they were given. Every invoice that
 * does not match gets one error with its receipt id and line number.
 */
using System.Collections.Generic;
using System.Linq;
using Ralvavik.MigrationData.Validation.Service.Models;
using Ralvavik.MigrationData.Shared.Interface;

using System;

namespace Ralvavik.MigrationData.Validation.Service.ValidationRules.Invoice
{
    internal class InvoiceItemTotalGrossPriceValidationRule : IInvoiceValidationRule
    {
        public static IInvoiceValidationRule FromDefault()
        {
            return new InvoiceItemTotalGrossPriceValidationRule( );
        }

        public void Validate(IEnumerable<ImportInvoiceModel> invoices, IValidationResultBuilder validationResultBuilder)
        {
            // Comparison is exact decimal equality with no tolerance. Example: a purchase of 100
            // and a return of 30 or -30 sum to 70, so a total of 70 passes and 130 fails. An
            // invoice with no items sums to 0.
            var mismatchedGrossPrice = invoices
                .Where(x => x.TotalGrossPrice != x
                        .ImportedInvoiceItems
                        .Sum(r => CheckPositiveNegativeValue(r.GrossPaidPrice, r.Type)))
                .ToList();

            if (mismatchedGrossPrice.Any())
            {
                foreach (var mismatchedItem in mismatchedGrossPrice)
                {
                    var extraProperties = new Dictionary<string, string>
                    {
                        { "MigrationData.uniqueReceiptId", mismatchedItem.UniqueReceiptId.ToString() },
                        { "MigrationData.fileLineNumber", mismatchedItem.FileLineNumber.ToString() }
                    };

                    validationResultBuilder
                        .AddValidationRuleErrorMessage("MigrationData.missmachedTotalGrossPriceItem", extraProperties);
                }
            }
        }

        /// <summary>
        /// Forces return amounts negative, so 30 and -30 both become -30. Any other type keeps the
        /// sign it arrived with.
        /// </summary>
        private decimal CheckPositiveNegativeValue(decimal grossPrice, string type)
        {
            // ToLower makes the type match case-insensitive, so "Return" and "RETURN" also count
            // as returns.
            if (type.ToLower() == "return")
            {
                if (grossPrice < 0)
                {
                    return grossPrice;
                }
                return grossPrice * -1;
            }
            return grossPrice;
        }
    }
}

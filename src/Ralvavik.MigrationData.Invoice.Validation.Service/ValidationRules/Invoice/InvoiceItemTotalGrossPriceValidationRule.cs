/*
 * Checks that each invoice's TotalGrossPrice equals the signed sum of its items' GrossPaidPrice
 * and reports every invoice where the two differ, with its receipt id and line number.
 */
using System.Collections.Generic;
using System.Linq;
using Ralvavik.MigrationData.Invoice.Validation.Service.Models;
using Ralvavik.MigrationData.Shared.Interface;

namespace Ralvavik.MigrationData.Invoice.Validation.Service.ValidationRules.Invoice
{
    internal class InvoiceItemTotalGrossPriceValidationRule : IInvoiceValidationRule
    {
        public static IInvoiceValidationRule FromDefault()
        {
            return new InvoiceItemTotalGrossPriceValidationRule();
        }

        public void Validate(IEnumerable<ImportInvoiceModel> invoices, IValidationResultBuilder validationResultBuilder)
        {
            // The comparison is exact decimal equality. Example: a purchase item of 100 and a
            // return item stored as 30 sum to 100 + (-30) = 70, so TotalGrossPrice must be exactly
            // 70; an invoice with no items sums to 0.
            var missingGrossPriceSum = invoices.Where(x => x.TotalGrossPrice != x.ImportedInvoiceItems.Sum(r => 
            CheckPositiveNegativeValue(r.GrossPaidPrice, r.Type))).ToList();

            if (!missingGrossPriceSum.Any())
                return;

            foreach (var item in missingGrossPriceSum)
            {
                var properties = new Dictionary<string, string>
                {
                    { "MigrationData.uniqueReceiptId", item.UniqueReceiptId.ToString() },
                    { "MigrationData.fileLineNumber", item.FileLineNumber.ToString() }
                };

                validationResultBuilder.AddValidationRuleErrorMessage("MigrationData.missmachedTotalGrossPriceItem", properties);
            }
        }

        /// <summary>
        /// Items typed return, in any letter case, always count as negative: -30 stays -30 and 30
        /// becomes -30. Every other type counts with its stored sign.
        /// </summary>
        private decimal CheckPositiveNegativeValue(decimal grossPrice, string type)
        {
            if (type.ToLower() == "return")
            {
                if (grossPrice < 0)
                {
                    return grossPrice;
                }
                else
                {
                    return (grossPrice * -1);
                }
            }

            return grossPrice;
        }
    }
}

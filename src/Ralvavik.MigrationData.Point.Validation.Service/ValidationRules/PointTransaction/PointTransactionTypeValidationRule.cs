/*
 * Rule that adds one error for each row whose TransactionType is none of the four accepted kinds.
 * Each error carries the raw type text and the file line number as context.
 */
using Ralvavik.MigrationData.Point.Validation.Service.Models;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Validation.Service.Extensions;

namespace Ralvavik.MigrationData.Point.Validation.Service.ValidationRules.PointTransaction
{
    public class PointTransactionTypeValidationRule : IPointTransactionValidationRule
    {
        public static PointTransactionTypeValidationRule FromDefault()
        {
            return new PointTransactionTypeValidationRule();
        }

        public void Validate(IEnumerable<PointTransactionImportModel> pointTransactions, IValidationResultBuilder validationResultBuilder)
        {
            var transactionTypeValidItems = new[] { "purchase", "return", "adjustment", "bonuscheck" };

            // A row is flagged only when ContainsIgnoreCase is false for all four names, so
            // "Refund" fails them all and is reported. Rows that pass here still feed the type
            // counters, which compare with EqualsIgnoreCase instead.
            var invalidTransactionType = pointTransactions
                .Where(item => transactionTypeValidItems.All(x => !item.TransactionType.ContainsIgnoreCase(x)));

            foreach (var item in invalidTransactionType)
            {
                var validationContext = new Dictionary<string, string>
                {
                    {
                        "MigrationData.pointTransaction.transactionTypeIsNotValid",
                        item.TransactionType
                    },
                    {
                        "MigrationData.fileLineNumber",
                        item.FileLineNumber.ToString()
                    }
                };

                validationResultBuilder.AddValidationRuleErrorMessage("MigrationData.pointTransaction.transactionTypeValidationRule", validationContext);
            }
        }
    }
}

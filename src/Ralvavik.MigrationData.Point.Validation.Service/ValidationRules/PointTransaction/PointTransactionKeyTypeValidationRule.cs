/*
 * Rule that adds one error for each row whose KeyType is not accepted. Each error carries the
 * offending value and the row's file line number as context.
 */
using Ralvavik.MigrationData.Point.Validation.Service.Models;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Validation.Service.Extensions;

namespace Ralvavik.MigrationData.Point.Validation.Service.ValidationRules.PointTransaction
{
    public class PointTransactionKeyTypeValidationRule : IPointTransactionValidationRule
    {
        public static PointTransactionKeyTypeValidationRule FromDefault()
        {
            return new PointTransactionKeyTypeValidationRule();
        }

        public void Validate(IEnumerable<PointTransactionImportModel> pointTransactions, IValidationResultBuilder validationResultBuilder)
        {
            var keyTypeValidItems = new[] { "memberNumber", "externalId", "contactId" };

            // A row is flagged only when ContainsIgnoreCase returns false for all three accepted
            // names. For example, KeyType "email" fails all three checks and produces an error.
            // The query is not materialised, so it is evaluated while the loop runs.
            var items = pointTransactions
                .Where(item => keyTypeValidItems.All(x => !item.KeyType.ContainsIgnoreCase(x)));

            foreach (var pointTransaction in items)
            {
                var validationContext = new Dictionary<string, string>
                {
                    {
                        "MigrationData.pointTransaction.keyTypeIsNotValid",
                        pointTransaction.KeyType
                    },
                    {
                        "MigrationData.fileLineNumber",
                        pointTransaction.FileLineNumber.ToString()
                    }
                };

                validationResultBuilder.AddValidationRuleErrorMessage("MigrationData.pointTransaction.keyTypeValidationRule", validationContext);
            }
        }
    }
}

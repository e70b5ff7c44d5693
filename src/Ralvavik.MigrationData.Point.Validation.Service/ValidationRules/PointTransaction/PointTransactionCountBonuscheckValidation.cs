/*
 * Summary report that counts rows whose TransactionType matches "Bonuscheck" through the
 * EqualsIgnoreCase extension. It records the number as an informational message rather than a rule
 * error. The message appears even with no matches. For example, two bonus check rows among eight
 * give the counter "2", and none gives "0".
 */
using Ralvavik.MigrationData.Point.Validation.Service.Models;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Validation.Service.Extensions;

namespace Ralvavik.MigrationData.Point.Validation.Service.ValidationRules.PointTransaction
{
    public class PointTransactionCountBonuscheckValidation : IPointTransactoinReport
    {
        public static IPointTransactoinReport FromDefault()
        {
            return new PointTransactionCountBonuscheckValidation();
        }

        public void CreateSummary(IEnumerable<PointTransactionImportModel> pointTransactions, IValidationResultBuilder validationResultBuilder)
        {
            var amountOfBonuscheck = pointTransactions
                .Where(x => x.TransactionType.EqualsIgnoreCase("Bonuscheck")).Count();

            var validationContext = new Dictionary<string, string>
            {
                {
                    "MigrationData.pointTransaction.bonuscheckCounter",
                    amountOfBonuscheck.ToString()
                }
            };
            validationResultBuilder.AddValidationMessage("MigrationData.pointTransaction.numberOfBonuscheckReport",
                validationContext);
        }
    }
}

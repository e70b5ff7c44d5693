/*
 * Summary report that counts point transactions whose TransactionType matches "Adjustment" through
 * the EqualsIgnoreCase extension. It adds that count to the builder as an informational message,
 * not as a rule error. The message is added even when nothing matches. For example, three
 * adjustments among ten rows give the counter value "3", and no adjustments give "0".
 */
using Ralvavik.MigrationData.Point.Validation.Service.Models;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Validation.Service.Extensions;

namespace Ralvavik.MigrationData.Point.Validation.Service.ValidationRules.PointTransaction
{
    public class PointTransactionCountAdjustmentValidation : IPointTransactoinReport
    {
        public static IPointTransactoinReport FromDefault()
        {
            return new PointTransactionCountAdjustmentValidation();
        }

        public void CreateSummary(IEnumerable<PointTransactionImportModel> pointTransactions, IValidationResultBuilder validationResultBuilder)
        {
            var amountOfAdjustments = pointTransactions
                .Where(x => x.TransactionType.EqualsIgnoreCase("Adjustment")).Count();

            var validationContext = new Dictionary<string, string>
            {
                {
                    "MigrationData.pointTransaction.adjustmentCounter",
                    amountOfAdjustments.ToString()
                }
            };
            validationResultBuilder.AddValidationMessage("MigrationData.pointTransaction.numberOfAdjustmentsReport",
                validationContext);
        }
    }
}

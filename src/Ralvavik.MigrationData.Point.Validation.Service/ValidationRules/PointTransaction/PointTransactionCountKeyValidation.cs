/*
 * Summary report that counts distinct Key values among the rows. GroupBy puts equal keys into one
 * group, so keys A, A and B give "2", and rows with a null Key share one group and count once. The
 * count goes into the builder as an informational message, not as an error.
 */
using Ralvavik.MigrationData.Point.Validation.Service.Models;
using Ralvavik.MigrationData.Shared.Interface;

namespace Ralvavik.MigrationData.Point.Validation.Service.ValidationRules.PointTransaction
{
    public class PointTransactionCountKeyValidation : IPointTransactoinReport
    {
        public static IPointTransactoinReport FromDefault()
        {
            return new PointTransactionCountKeyValidation();
        }

        public void CreateSummary(IEnumerable<PointTransactionImportModel> pointTransactions,
            IValidationResultBuilder validationResultBuilder)
        {
            var amountOfKeys = pointTransactions.GroupBy(x => x.Key).Count();

            var validationContext = new Dictionary<string, string>
            {
                {
                    "MigrationData.pointTransaction.contactKey",
                    amountOfKeys.ToString()
                }
            };
            validationResultBuilder.AddValidationMessage("MigrationData.pointTransaction.contactKeyCounterReport",
                validationContext);
        }
    }
}

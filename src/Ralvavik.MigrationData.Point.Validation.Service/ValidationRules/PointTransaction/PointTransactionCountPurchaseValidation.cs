/*
 * Summary report that counts rows whose TransactionType matches "Purchase" through the
 * EqualsIgnoreCase extension. It adds the count as an informational message, including when it is
 * zero. The count includes purchases that the purchase rule reports as invalid. For example, four
 * purchase rows, one of them with Amount 0, still give "4".
 */
using Ralvavik.MigrationData.Point.Validation.Service.Models;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Validation.Service.Extensions;

namespace Ralvavik.MigrationData.Point.Validation.Service.ValidationRules.PointTransaction
{
    public class PointTransactionCountPurchaseValidation : IPointTransactoinReport
    {
        public static IPointTransactoinReport FromDefault()
        {
            return new PointTransactionCountPurchaseValidation();
        }

        public void CreateSummary(IEnumerable<PointTransactionImportModel> pointTransactions, IValidationResultBuilder validationResultBuilder)
        {
            var amountOfPurchase = pointTransactions
                .Where(x => x.TransactionType.EqualsIgnoreCase("Purchase")).Count();

            var validationContext = new Dictionary<string, string>
            {
                {
                    "MigrationData.pointTransaction.purchaseCounter",
                    amountOfPurchase.ToString()
                }
            };
            validationResultBuilder.AddValidationMessage("MigrationData.pointTransaction.numberOfPurchaseReport",
                validationContext);
        }
    }
}

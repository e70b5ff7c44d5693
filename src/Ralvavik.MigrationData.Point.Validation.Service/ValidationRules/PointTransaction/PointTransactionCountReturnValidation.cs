/*
 * Summary report that counts rows whose TransactionType matches "Return" through the
 * EqualsIgnoreCase extension. It adds the count as an informational message, including when it is
 * zero. The count includes returns flagged by the return rule. For example, three return rows, one
 * with a positive Amount, still give "3".
 */
using Ralvavik.MigrationData.Point.Validation.Service.Models;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Validation.Service.Extensions;

namespace Ralvavik.MigrationData.Point.Validation.Service.ValidationRules.PointTransaction
{
    public class PointTransactionCountReturnValidation : IPointTransactoinReport
    {
        public static IPointTransactoinReport FromDefault()
        {
            return new PointTransactionCountReturnValidation();
        }

        public void CreateSummary(IEnumerable<PointTransactionImportModel> pointTransactions, IValidationResultBuilder validationResultBuilder)
        {
            var amountOfReturn = pointTransactions
                .Where(x => x.TransactionType.EqualsIgnoreCase("Return")).Count();

            var validationContext = new Dictionary<string, string>
            {
                {
                    "MigrationData.pointTransaction.returnCounter",
                    amountOfReturn.ToString()
                }
            };
            validationResultBuilder.AddValidationMessage("MigrationData.pointTransaction.numberOfReturnReport",
                validationContext);
        }
    }
}

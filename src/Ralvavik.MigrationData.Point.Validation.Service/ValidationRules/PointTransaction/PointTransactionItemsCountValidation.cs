/*
 * Summary report that gives the total number of rows, whatever their type or validity, as an
 * informational message. Rule errors do not remove rows, so a file with 10 rows, 2 of them
 * invalid, still reports "10".
 */
using Ralvavik.MigrationData.Point.Validation.Service.Models;
using Ralvavik.MigrationData.Shared.Interface;

namespace Ralvavik.MigrationData.Point.Validation.Service.ValidationRules.PointTransaction
{
    public class PointTransactionItemsCountValidation : IPointTransactoinReport
    {
        public static IPointTransactoinReport FromDefault()
        {
            return new PointTransactionItemsCountValidation();
        }

        public void CreateSummary(IEnumerable<PointTransactionImportModel> pointTransactions, IValidationResultBuilder validationResultBuilder)
        {
            var totalNumberOfItems = pointTransactions.Count();

            var validationContext = new Dictionary<string, string>
            {
                {
                    "MigrationData.pointTransaction.numberOfItems",
                    totalNumberOfItems.ToString()
                }
            };
            validationResultBuilder.AddValidationMessage("MigrationData.pointTransaction.counterValidationReport",
                validationContext);
        }
    }
}

/*
 * Rule requiring purchases to carry a positive Amount. Each row whose TransactionType matches
 * "Purchase" through EqualsIgnoreCase and whose Amount is zero or less gets one error, with the
 * amount and file line number as context.
 */
using Ralvavik.MigrationData.Point.Validation.Service.Models;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Validation.Service.Extensions;

namespace Ralvavik.MigrationData.Point.Validation.Service.ValidationRules.PointTransaction
{
    public class PointTransactionPurchaseValidationRule : IPointTransactionValidationRule
    {
        public static PointTransactionPurchaseValidationRule FromDefault()
        {
            return new PointTransactionPurchaseValidationRule();
        }

        public void Validate(IEnumerable<PointTransactionImportModel> pointTransactions, IValidationResultBuilder validationResultBuilder)
        {
            // The bound is inclusive, so an Amount of 0 is reported as well as -5, while 5 passes.
            // Rows of other types are not checked here.
            var items = pointTransactions
                .Where(x => x.TransactionType.EqualsIgnoreCase("Purchase") && x.Amount <= 0).ToList();

            foreach (var pointTransaction in items)
            {
                var validationContext = new Dictionary<string, string>
                {
                    {
                        "MigrationData.pointTransaction.purchaseValueIsNotValid",
                        pointTransaction.Amount.ToString()
                    },
                    {
                        "MigrationData.fileLineNumber",
                        pointTransaction.FileLineNumber.ToString()
                    }
                };

                validationResultBuilder.AddValidationRuleErrorMessage("MigrationData.pointTransaction.purchaseValidationRule", validationContext);
            }
        }
    }
}

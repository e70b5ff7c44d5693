/*
 * Rule checking that every row's TransactionDate passes StrictDateValidator. Each row that fails
 * adds one error, with the raw date text and the file line number as context.
 */
using Ralvavik.MigrationData.Point.Validation.Service.Models;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Validation.Service.ValidationRules;

namespace Ralvavik.MigrationData.Point.Validation.Service.ValidationRules.PointTransaction
{
    public class PointTransactionTransactionDateStrictDateValidationRule : IPointTransactionValidationRule
    {
        public static PointTransactionTransactionDateStrictDateValidationRule FromDefault()
        {
            return new PointTransactionTransactionDateStrictDateValidationRule();
        }

        public void Validate(IEnumerable<PointTransactionImportModel> pointTransactions, IValidationResultBuilder validationResultBuilder)
        {           
            foreach (var pointTransaction in pointTransactions)
            {
                // Unlike the ValidTo rule, no row is skipped for a null or empty value, so an
                // empty date also goes to StrictDateValidator and is reported if it fails. The
                // parsed value is discarded because only pass or fail matters here.
                if (!StrictDateValidator.Validate(pointTransaction.TransactionDate, out _))
                {
                    var validationContext = new Dictionary<string, string>
                {
                    {
                        "MigrationData.pointTransaction.transactionDateIsNotValid",
                        pointTransaction.TransactionDate
                    },
                    {
                        "MigrationData.fileLineNumber",
                        pointTransaction.FileLineNumber.ToString()
                    }
                };

                    validationResultBuilder.AddValidationRuleErrorMessage("MigrationData.pointTransaction.transactionDateValidationRule", validationContext);
                }
            }
        }
    }
}

/*
 * Rule checking the optional ValidTo date with StrictDateValidator. It adds one error for each
 * filled-in value that fails, with the raw text and the file line number as context.
 */
using Ralvavik.MigrationData.Point.Validation.Service.Models;
using Ralvavik.MigrationData.Shared.Interface;
using Ralvavik.MigrationData.Validation.Service.ValidationRules;

namespace Ralvavik.MigrationData.Point.Validation.Service.ValidationRules.PointTransaction
{
    public class PointTransactionValidToStrictDateValidationRule : IPointTransactionValidationRule
    {
        public static PointTransactionValidToStrictDateValidationRule FromDefault()
        {
            return new PointTransactionValidToStrictDateValidationRule();
        }

        public void Validate(IEnumerable<PointTransactionImportModel> pointTransactions, IValidationResultBuilder validationResultBuilder)
        {           
            foreach (var pointTransaction in pointTransactions)
            {
                // Null or empty values skip the check entirely, so a row without ValidTo never
                // produces an error here. Only a filled-in value that StrictDateValidator rejects
                // is reported.
                if (string.IsNullOrEmpty(pointTransaction.ValidTo))
                {
                    continue;
                }

                if (!StrictDateValidator.Validate(pointTransaction.ValidTo, out _))
                {
                    var validationContext = new Dictionary<string, string>
                {
                    {
                        "MigrationData.pointTransaction.validToInvalid",
                        pointTransaction.ValidTo
                    },
                    {
                        "MigrationData.fileLineNumber",
                        pointTransaction.FileLineNumber.ToString()
                    }
                };

                    validationResultBuilder.AddValidationRuleErrorMessage("MigrationData.pointTransaction.validToValidationRule", validationContext);
                }
            }
        }
    }
}

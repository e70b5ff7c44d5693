/*
 * Contract for a rule that receives all point transactions of a file at once, together with that
 * file's result builder.
 */
using Ralvavik.MigrationData.Point.Validation.Service.Models;
using Ralvavik.MigrationData.Shared.Interface;

namespace Ralvavik.MigrationData.Point.Validation.Service.ValidationRules.PointTransaction
{
    public interface IPointTransactionValidationRule
    {
        void Validate(IEnumerable<PointTransactionImportModel> pointTransactions, IValidationResultBuilder validationResultBuilder);
    }
}

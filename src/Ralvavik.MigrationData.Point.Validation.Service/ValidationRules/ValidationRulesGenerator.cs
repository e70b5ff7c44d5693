/*
 * Assembles the fixed sets of point transaction content rules and summary reports that
 * PointTransactionValidator runs. Each call returns a new list of freshly created instances, six
 * rules or six reports. The order of each list is the order in which their messages reach the
 * result builder.
 */
using Ralvavik.MigrationData.Point.Validation.Service.ValidationRules.PointTransaction;

namespace Ralvavik.MigrationData.Point.Validation.Service.ValidationRules
{
    internal class ValidationRulesGenerator
    {
        /// <summary>
        /// Instances come only through FromDefault, because the constructor is private.
        /// </summary>
        private ValidationRulesGenerator()
        {
            
        }

        public static ValidationRulesGenerator FromDefault()
        {
            return new ValidationRulesGenerator();
        }

        /// <summary>
        /// The validator runs whatever this list holds, in this order. A new rule therefore takes
        /// effect only once it is added here.
        /// </summary>
        public IEnumerable<IPointTransactionValidationRule> GeneratePointTransactionRules()
        {
            return new List<IPointTransactionValidationRule>
            {
                PointTransactionTransactionDateStrictDateValidationRule.FromDefault(),
                PointTransactionKeyTypeValidationRule.FromDefault(),
                PointTransactionPurchaseValidationRule.FromDefault(),
                PointTransactionReturnValidationRule.FromDefault(),
                PointTransactionTypeValidationRule.FromDefault(),
                PointTransactionValidToStrictDateValidationRule.FromDefault()
            };
        }

        /// <summary>
        /// Reports run after all rules, so their informational messages follow any rule errors in
        /// the builder.
        /// </summary>
        public IEnumerable<IPointTransactoinReport> GeneratePointTransactionReport()
        {
            return new List<IPointTransactoinReport>
            {
                PointTransactionItemsCountValidation.FromDefault(),
                PointTransactionCountKeyValidation.FromDefault(),
                PointTransactionCountPurchaseValidation.FromDefault(),
                PointTransactionCountReturnValidation.FromDefault(),
                PointTransactionCountBonuscheckValidation.FromDefault(),
                PointTransactionCountAdjustmentValidation.FromDefault()
            };
        }
    }
}

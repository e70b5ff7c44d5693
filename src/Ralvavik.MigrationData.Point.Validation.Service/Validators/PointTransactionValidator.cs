/*
 * Runs the point transaction checks over converted rows. Rules and reports from
 * ValidationRulesGenerator are loaded once in the constructor. Validate then either reports a
 * missing model or runs every rule and afterwards every report against the same rows. All output
 * goes into the caller's IValidationResultBuilder; nothing is returned here.
 */
using Ralvavik.MigrationData.Point.Validation.Service.Models;
using Ralvavik.MigrationData.Point.Validation.Service.ValidationRules;
using Ralvavik.MigrationData.Point.Validation.Service.ValidationRules.PointTransaction;
using Ralvavik.MigrationData.Shared.Interface;

namespace Ralvavik.MigrationData.Point.Validation.Service.Validators
{
    internal class PointTransactionValidator
    {
        private IEnumerable<IPointTransactionValidationRule> _pointTransactionValidationRule;

        private IEnumerable<IPointTransactoinReport> _pointTransactionReport;

        private PointTransactionValidator()
        {
            // Both lists are filled before the instance is handed out, so Validate never sees them
            // unset.
            GenerateValidationRules();
        }

        private void GenerateValidationRules()
        {
            var validationRulesGenerator = ValidationRulesGenerator.FromDefault();

            _pointTransactionValidationRule = validationRulesGenerator.GeneratePointTransactionRules();
            _pointTransactionReport = validationRulesGenerator.GeneratePointTransactionReport();
        }

        public static PointTransactionValidator FromDefault()
        {
            return new PointTransactionValidator();
        }

        public void Validate(IEnumerable<PointTransactionImportModel> models, IValidationResultBuilder validationResultBuilder)
        {
            
            // A null or empty sequence adds a single "MigrationData.model" error with file line
            // number "0" and skips all rules and reports. As a result, no zero counts are reported
            // for it.
            if (models == null || !models.Any())
            {
                var validationErrorVariables = new Dictionary<string, string>
                {
                    {
                        "MigrationData.fileLineNumber",
                        0.ToString()
                    }
                };
                validationResultBuilder.AddValidationRuleErrorMessage("MigrationData.model", validationErrorVariables);
                return;
            }

            ValidatePointTransactions(models, validationResultBuilder);
        }

        private void ValidatePointTransactions(IEnumerable<PointTransactionImportModel> pointTransactions, IValidationResultBuilder validationResultBuilder)
        {
            // Rules run before reports, so rule errors come before summary messages. Each rule and
            // report enumerates the same sequence again, so a lazy query passed in as models is
            // re-evaluated each time.
            foreach (var validationRule in _pointTransactionValidationRule)
            {
                validationRule.Validate(pointTransactions, validationResultBuilder);
            }

            foreach (var report in _pointTransactionReport)
            {
                report.CreateSummary(pointTransactions, validationResultBuilder);
            }
        }
    }
}

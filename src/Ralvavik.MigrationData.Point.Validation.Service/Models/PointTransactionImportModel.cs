namespace Ralvavik.MigrationData.Point.Validation.Service.Models
{
    /// <summary>
    /// A point transaction of a contact, identified by its key.
    /// </summary>
    public class PointTransactionImportModel
    {
        /// <summary>
        /// How it is read depends on KeyType.
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// memberNumber, externalId or contactId
        /// </summary>
        public string KeyType { get; set; }

        /// <summary>
        /// purchase, return, bonuscheck or adjustment
        /// </summary>
        public string TransactionType { get; set; }

        /// <summary>
        /// Zero when the value is empty, or in XML when it cannot be parsed.
        /// </summary>
        public decimal Amount { get; set; }

        /// <summary>
        /// Kept as a string so that a malformed date survives conversion and is reported by the
        /// strict date rule.
        /// </summary>
        public string TransactionDate { get; set; }

        /// <summary>
        /// Optional. A null or empty value is skipped by the validTo rule.
        /// </summary>
        public string ValidTo { get; set; }

        /// <summary>
        /// The file line of the record (CSV) or its position (XML)
        /// </summary>
        public int FileLineNumber { get; set; }
    }
}

namespace Ralvavik.MigrationData.Invoice.Validation.Service.Models
{
    /// <summary>
    /// Only the first contact element of a transaction is mapped into this class. All three values
    /// are kept as strings.
    /// </summary>
    public class ImportInvoiceContactModel
    {
        /// <summary>
        /// A contact identifies someone interacting with the company for any reason.
        /// </summary>
        public string ContactType { get; set; }

        /// <summary>
        /// a match key (e.g. phone number) which is used to identify the contact.
        /// </summary>
        public string MatchKey { get; set; }

        /// <summary>
        /// a match key type (e.g. memberNumber, cardNumber or telephone) which is used to identify the contact.
        /// </summary>
        public string MatchKeyType { get; set; }
    }
}

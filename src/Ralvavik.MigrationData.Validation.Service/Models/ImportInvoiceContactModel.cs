/*
 * Contact data of an invoice, filled from the contact element's fields of the same names.
 */
namespace Ralvavik.MigrationData.Validation.Service.Models
{
    public class ImportInvoiceContactModel
    {
        public string ContactType { get; set; }
        public string MatchKey { get; set; }
        public string MatchKeyType { get; set; }
    }
}

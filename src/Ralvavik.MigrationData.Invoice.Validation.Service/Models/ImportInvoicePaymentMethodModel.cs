namespace Ralvavik.MigrationData.Invoice.Validation.Service.Models
{
    /// <summary>
    /// Value is nullable. Each paymentMethod element of a transaction maps to one instance.
    /// </summary>
    public class ImportInvoicePaymentMethodModel
    {
        /// <summary>
        /// payment method type
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// payment method description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// value to the payment method in percent between 0 and 100
        /// </summary>
        public decimal? Value { get; set; }
    }
}

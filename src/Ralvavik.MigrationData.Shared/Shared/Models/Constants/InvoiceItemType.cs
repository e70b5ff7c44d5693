/*
 * Three lowercase strings naming invoice item kinds: purchase, discount and return.
 */
namespace Ralvavik.MigrationData.Shared.Models.Constants
{
    public static class InvoiceItemType
    {
        public const string Purchase = "purchase";
        public const string Discount = "discount";
        public const string Return = "return";
    }
}

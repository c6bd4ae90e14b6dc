/*
 * Two finance record kinds, Commission and Refund, with default values 0 and 1.
 */
namespace Quaberia.Ecommerce.AmazonSellerCentral.Objects
{
    public enum FinanceTypeEnum
    {
        Commission,
        Refund
    }
}

/*
 * Channel choice of All, FBA or SellerFulfilled, with All as 0.
 */
namespace Quaberia.Ecommerce.AmazonSellerCentral.Objects
{
    public enum FulfillmentChannelEnum
    {
        All,
        FBA,
        SellerFulfilled
    }
}

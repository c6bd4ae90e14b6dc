/*
 * Supplies shipping method choices to option editors. It reads the "shipping-methods" resource and
 * lists each method's Name against its ID converted to a string.
 */
using ShippingMethod = Quaberia.Ecommerce.StoreFeeder.API.Model.Orders.ShippingMethod;

namespace Quaberia.Ecommerce.StoreFeeder.OptionProviders
{
    public class ShippingMethodsOptionProvider : BaseStoreFeederOptionProvider<ShippingMethod>
    {
        protected override string Resource => "shipping-methods";

        protected override string GetID(ShippingMethod record)
        {
            return record.ID.ToString();
        }

        protected override string GetTitle(ShippingMethod record)
        {
            return record.Name;
        }
    }
}

/*
 * Exports shipping methods from the "shipping-methods" resource. It passes "shipping_methods" to
 * the export base and identifies each record by its Name.
 */
using Quaberia.Core.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.StoreFeeder.Tasks;
using ShippingMethod = Quaberia.Ecommerce.StoreFeeder.API.Model.Orders.ShippingMethod;

namespace Quaberia.Ecommerce.StoreFeeder.Tasks
{
    [HelpLink("storefeeder/export-shipping-methods.html")]
    [Task("Export Shipping Methods", "Workflow")]
    public class ExportShippingMethods : BaseStoreFeederExportTask<ShippingMethod>
    {
        public ExportShippingMethods() : base("shipping_methods")
        {
            Name = "Export Shipping Methods";
        }

        protected override string Resource => "shipping-methods";

        protected override string GetFriendlyIdentifier(ShippingMethod record)
        {
            return record.Name;
        }

        /// <summary>
        /// Overridden because the default would give "shippingmethod".
        /// </summary>
        protected override string GetFriendlyTypeName()
        {
            return "shipping methods";
        }
    }
}

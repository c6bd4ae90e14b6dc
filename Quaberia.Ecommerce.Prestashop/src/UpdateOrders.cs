/*
 * Sends orders from the input file back to Prestashop through the upload flow, passing each
 * order's reference field as its reference, and builds the order factory with the chosen notify
 * stage converted to a number.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Prestashop.OptionProviders;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Factories;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Helpers;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects;
using Quaberia.Ecommerce.Prestashop.Settings;

namespace Quaberia.Ecommerce.Prestashop
{
    [Serializable]
    [Task("Update Orders", "Workflow")]
    [HelpLink("prestashop/update-orders.html")]
    public class UpdateOrders : PrestashopBaseUpload<Order>
    {
        [Category("Notify Settings")]
        [DisplayName("Notify Stage")]
        [Description("The stage you want to update orders to after they have imported into Sage.")]
        [Editor(typeof(DynamicOptionTypeEditor<OrderStateOptionProvider, Site>), typeof(UITypeEditor))]
        public QuaberiaObject NotifyStatus { get; set; }
        
        public UpdateOrders() : base("orders")
        {
            Name = "Update Orders";
        }
        
        protected override string Reference(Order record) => record.reference;

        /// <summary>
        /// The stage is read when a run starts, because the factory is built at that point;
        /// MatchField is not overridden, so Upload receives an empty match field.
        /// </summary>
        protected override RestSharpFactory<Order> InitialiseFactory() => new OrderFactory(Site, (long)NotifyStatus);
    }
}

/*
 * Exports orders to an XML file through the shared filtered download flow, always asking for
 * detailed records and optionally narrowing the filter to one order state chosen from a list of
 * options.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Prestashop.OptionProviders;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Factories;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects;

namespace Quaberia.Ecommerce.Prestashop
{
    [Serializable]
    [Task("Export Orders", "Workflow")]
    [HelpLink("prestashop/export-orders.html")]
    public class DownloadOrders : PrestashopBaseDownload<Order>
    {
        [Category("Export Settings")]
        [DisplayName("Export Stage")]
        [Description("Export orders from a specific stage.")]
        [Editor(typeof(DynamicOptionTypeEditor<OrderStateOptionProvider, Site>), typeof(UITypeEditor))]
        public QuaberiaObject DownloadStage { get; set; }
        
        public DownloadOrders() : base("orders")
        {
            Name = "Export Orders";
            DownloadStage = new QuaberiaObject(default(QuaberiaObjectType));
        }
        
        /// <summary>
        /// Orders take no user choice here and are always requested in detailed form.
        /// </summary>
        protected override bool Detailed() => true;

        protected override void GenerateFilter()
        {
            // The base filter (user variables and date range) is built first, then the state key
            // is added to the same dictionary only when a stage has been chosen, using the
            // selected value as text.
            base.GenerateFilter();
            
            if (DownloadStage.HasValue) Filter.Add("current_state", (string)DownloadStage);
        }

        protected override RestSharpFactory<Order> InitialiseFactory() => new OrderFactory(Site);
    }
}

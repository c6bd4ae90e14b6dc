using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.ManoMano.API;
using Quaberia.Ecommerce.ManoMano.API.Model;
using Quaberia.Ecommerce.ManoMano.API.Model.Orders;

namespace Quaberia.Ecommerce.ManoMano.Tasks
{
    /// <summary>
    /// This task exports orders from Mano Mano.
    /// </summary>
    [HelpLink("mano-mano/export-orders.html")]
    [Task("Export Orders", "Workflow")]
    public class ExportOrders : BaseManoManoExportDateFilterableTask<Order>
    {
        #region Public Properties

        [Category("Mano Mano Settings")]
        [DisplayName("Carrier")]
        [Description("Optionally filter the orders returned by carrier.")]
        public QuaberiaObject Carrier { get; set; }

        [Category("Mano Mano Settings")]
        [DisplayName("Order Reference")]
        [Description("Optionally filter the response by a specific order reference.")]
        public QuaberiaObject OrderReference { get; set; }

        [Category("Mano Mano Settings")]
        [DisplayName("Status")]
        [Description("Optionally filter the orders returned by status.")]
        public Enums.OrderStatus? OrderStatus { get; set; }
        #endregion

        #region Constructors

        /// <summary>
        /// Instantiates a new instance of the ExportOrders class.
        /// </summary>
        public ExportOrders() : base("orders")
        {
            this.Name = "Export Orders";

            // Accepted QuaberiaObjectType is 'ValueOnly'.
            this.Carrier = new QuaberiaObject(QuaberiaObjectType.StaticValue);

            // Carrier and reference must stay ValueOnly. RunManoManoInternal rejects any other
            // type when a value is set.
            this.OrderReference = new QuaberiaObject(QuaberiaObjectType.StaticValue);

            // By default only PENDING orders are requested. Setting this to null sends no status
            // filter.
            this.OrderStatus = Enums.OrderStatus.PENDING;
        }
        #endregion
        #region Protected Methods

        /// <summary>
        /// Gets the query parameters to be used when making the request.
        /// </summary>
        /// <returns></returns>
        protected override NameValueCollection GetQueryParameters()
        {
            // Call the base GetQueryParameters method to add the base parameters.
            NameValueCollection nvc = base.GetQueryParameters();

            // Add the additional query parameters.
            if (this.Carrier.HasValue)
                nvc.Add("carrier", (string)this.Carrier);

            if (this.OrderReference.HasValue)
                nvc.Add("order_reference", (string)this.OrderReference);

            // Sent as the enum member name, e.g. PENDING. These filters are combined with the date
            // filter from the base.
            if (this.OrderStatus.HasValue)
                nvc.Add("status", this.OrderStatus.ToString());

            return nvc;
        }

        /// <summary>
        /// Gets the resource to exectue the call against.
        /// </summary>
        /// <returns></returns>
        protected override string GetResource()
        {
            return "orders/v1/orders";
        }

        /// <summary>
        /// Validation runs before any request or file is opened. The exception is caught and logged
        /// by RunInternal.
        /// </summary>
        protected override QuaberiaObject RunManoManoInternal()
        {
            List<string> validationMessages = new List<string>();

            // Validate the task settings.
            if (this.Carrier.HasValue && this.Carrier.Type != QuaberiaObjectType.StaticValue)
                validationMessages.Add("The 'Carrier' task setting must be 'Text or script'.");

            // Only one reference can be exported, so a comma-separated list is rejected. The type
            // check comes first, so the comma test only sees text values.
            if (this.OrderReference.HasValue && this.OrderReference.Type != QuaberiaObjectType.StaticValue)
                validationMessages.Add("The 'Order Reference' task setting must be 'Text or script'.");
            else if (this.OrderReference.HasValue && ((string)this.OrderReference).Contains(","))
                validationMessages.Add("The 'Order Reference' task setting is only able to export a single record.");

            // If we have any validation messages throw an exception with the valdiation messages.
            if (validationMessages.Any())
            {
                throw new Exception("The task failed to execute:\n\n" +
                    string.Join("\n", validationMessages));
            }

            return base.RunManoManoInternal();
        }
        #endregion
    }
}

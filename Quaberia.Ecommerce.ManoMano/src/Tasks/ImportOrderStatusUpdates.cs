using System.Collections.Generic;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.ManoMano.API;
using Quaberia.Ecommerce.ManoMano.API.Model;
using Quaberia.Ecommerce.ManoMano.Enums;
using Quaberia.Ecommerce.ManoMano.Objects;

namespace Quaberia.Ecommerce.ManoMano.Tasks
{
    /// <summary>
    /// This task imports order status updates to Mano Mano.
    /// </summary>
    [HelpLink("Import Order Status Updates")]
    [Task("Import Order Status Updates", "Workflow")]
    public class ImportOrderStatusUpdates : BaseManoManoImportTask<OrderStatusUpdate>
    {
        #region Constructors

        /// <summary>
        /// Instantiates a new instance of the ImportOrderStatusUpdates class.
        /// </summary>
        public ImportOrderStatusUpdates() : base("order_status_updates")
        {
            this.Name = "Import Order Status Updates";
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Generates a ManoManoRestRequest object ready to send to Mano Mano.
        /// </summary>
        /// <returns></returns>
        protected override ManoManoRestRequest GenerateRequest()
        {
            // Orders API accepts a list.
            List<OrderStatusUpdate> list = new List<OrderStatusUpdate>() { _currentRecord };

            // Create a new request from the appropriate resource.
            ManoManoRestRequest request = new ManoManoRestRequest(this.GetResource(), this.GetMethod());

            // Add the JSON body to the request.
            request.AddJsonBody(list);

            return request;
        }

        protected override string GetIdentifier()
        {
            string base_result = base.GetIdentifier();
            if (!string.IsNullOrEmpty(base_result))
                return base_result;

            // Falls back to OrderReference when there is no ExternalID. If that is also empty,
            // errors name the index.
            return _currentRecord.OrderReference;
            
        }

        /// <summary>
        /// Gets the resource to exectue the call against.
        /// </summary>
        /// <returns></returns>
        protected override string GetResource()
        {
            // Chosen per record, since GenerateRequest calls this after the current record is set.
            // Any type other than Refuse goes to accept-orders.
            if (_currentRecord.Type == OrderStatusUpdateType.Refuse)
                return "orders/v1/refuse-orders";

            return "orders/v1/accept-orders";
        }

        /// <summary>
        /// Rejected records go to the fail file without a request. The base check runs last, so
        /// SellerContractID is only filled for records that pass.
        /// </summary>
        protected override bool IsValid()
        {
            // OrderReference must be provided as Mano Mano must know which order to update.
            if(string.IsNullOrEmpty(_currentRecord.OrderReference))
            {
                LogError("The 'OrderReference' must be provided in order to find a matching order in Mano Mano.");
                return false;
            }

            return base.IsValid();
        }
        #endregion
    }
}

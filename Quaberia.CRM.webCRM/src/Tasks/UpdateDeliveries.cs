/*
 * Updates existing webCRM deliveries from an input file, using the import base's per-record flow.
 * A delivery is sent with a PUT by id only when it has a non-zero id, either taken from the input
 * or filled in earlier by LookupRecord.
 */
using Quaberia.CRM.webCRM.Api;
using Quaberia.CRM.webCRM.Model;
using Quaberia.Core.Attributes;

namespace Quaberia.CRM.webCRM.Tasks
{
    [Task("Update Deliveries", "Workflow")]
    [HelpLink(Consts.HelpLink.UpdateDeliveries)]
    public class UpdateDeliveries : webCRMImportBase<Delivery>
    {
        private DeliveryApi m_DeliveryApi;

        public UpdateDeliveries() : base("Deliveries", Consts.Default.UpdateDeliveriesSuccessFile, Consts.Default.UpdateDeliveriesFailFile) 
        {
            Name = Consts.Task.UpdateDeliveries;
        }

        /// <summary>
        /// Created on first use and rebuilt whenever the cached wrapper's ApiClient reports that it
        /// is not open.
        /// </summary>
        private DeliveryApi DeliveryApi
        {
            get
            {
                if (m_DeliveryApi == null || !m_DeliveryApi.ApiClient.IsOpen)
                {
                    m_DeliveryApi = new DeliveryApi(Client);
                }
                return m_DeliveryApi;
            }
        }

        internal override bool ProcessRecord(Delivery record)
        {
            bool success = false;
            // A missing id is set to 0, so such records skip the update and return false. They go
            // to the fail file with no error text added.
            if (!record.Id.HasValue)
            {
                record.Id = 0;
            }
            if (record.Id != 0)
            {
                DeliveryApi.DeliveriesByIdPut(record.Id.Value, record);
                Parent.Log.Debug(string.Format("Delivery updated: {0}", record.Id.Value), Core.Objects.LogLevelEnum.Task);

                // Success means the PUT returned without throwing. An ApiException propagates to
                // the import base, which attaches its validation errors to the record.
                success = true;
            }
            return success;
        }
    }
}

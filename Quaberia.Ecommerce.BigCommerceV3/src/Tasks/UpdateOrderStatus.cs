/*
 * Import task that moves existing orders to a new status through the v2/orders resource.
 * PreValidateRecord makes sure each record has an id, mapping it from quaberia_external_id when
 * needed, and ProcessRecord picks the target status id and hands a stripped-down order to the base
 * import. The status id comes from, in order, the record's status_id, a lookup of its status by
 * name, a lookup of its custom_status by custom label, and finally the Notify Status ID setting.
 * The status list is fetched once per task instance and reused for later records.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.BigCommerceV3.ApiClient;
using Quaberia.Ecommerce.BigCommerceV3.Objects;
using Quaberia.Ecommerce.BigCommerceV3.OptionProviders;

namespace Quaberia.Ecommerce.BigCommerceV3.Tasks
{
    [Serializable]
    [Task("Update Order Status", "Workflow")]
    [HelpLink("bigcommerce-v3/import-order-updates.html")]
    public class UpdateOrderStatus : BaseImportTask<Order, Order>
    {
        #region Config

        /// <summary>
        /// Edited through a picker built from OrderStatusOptionProvider's ID and Label rows;
        /// ProcessRecord needs the stored value to parse as an integer.
        /// </summary>
        [DisplayName("Notify Status ID")]
        [Description("The order status you want to update your orders to.")]
        [Category("BigCommerce Settings")]
        [Editor(typeof(DynamicOptionTypeEditor<OrderStatusOptionProvider, BigCommerceV3Connection>), typeof(UITypeEditor))]
        public QuaberiaObject NotifyStage { get; set; }

        #endregion

        /// <summary>
        /// Cached status list, null until the first record that needs a name or label lookup.
        /// </summary>
        List<OrderStatus> _statuses;

        public UpdateOrderStatus()
        {
            Name = "Update Order Status";
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "big_commerce_update_order_status_success.xml");
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "big_commerce_update_order_status_fail.xml");
            NotifyStage = new QuaberiaObject();
            PreventReprocessing = false;
        }

        protected override string GetResource()
        {
            return "v2/orders";
        }

        /// <summary>
        /// Resolves a missing id from quaberia_external_id through the stored id mapping; a record
        /// with neither an id nor a resolvable mapping is logged and rejected.
        /// </summary>
        protected override bool PreValidateRecord(Order record)
        {
            if (!record.id.HasValue && !string.IsNullOrEmpty(record.quaberia_external_id))
            {
                // The mapping is looked up by the external id within Parent.Id.
                string internalId = Quaberia.Core.RunTime.Truth.GetInternalId(record, record.quaberia_external_id, Parent.Id);
                int id;
                // A missing or non-numeric mapping leaves id unset, so the check below rejects the
                // record.
                if (!string.IsNullOrEmpty(internalId) && int.TryParse(internalId, out id))
                    record.id = id;
            }
            if (!record.id.HasValue)
            {
                LogError(record, "An id or quaberia_external_id is required to update an order status.");
                return false;
            }

            return true;
        }

        protected override bool ProcessRecord(ref Order record)
        {
            // A fresh order with only id and status_id, so the base import sends no other field
            // from the input record.
            Order updatedOrder = new Order() { id = record.id };
            if (record.status_id.HasValue)
            {
                updatedOrder.status_id = record.status_id;
            }
            else if (!string.IsNullOrEmpty(record.status) ||
                !string.IsNullOrEmpty(record.custom_status))
            {
                if (_statuses == null)
                {
                    _statuses = Client.Get<ApiResponseV2Array<OrderStatus>>("v2/order_statuses");
                }

                OrderStatus status = null;
                if (!string.IsNullOrEmpty(record.status))
                {
                    string name = record.status;
                    status = _statuses.FirstOrDefault(s => s.name == name);
                }
                // custom_status is only tried when status is empty or matched nothing.
                if (status == null && !string.IsNullOrEmpty(record.custom_status))
                {
                    string label = record.custom_status;
                    status = _statuses.FirstOrDefault(s => s.custom_label == label);
                }

                if (status != null)
                {
                    updatedOrder.status_id = status.id;
                }
                else
                {
                    // Each non-empty input is named; for example, status 'Shipped' and
                    // custom_status 'Packed', both unmatched, give "No order status found in
                    // BigCommerce with name 'Shipped' custom label 'Packed'".
                    string error = "No order status found in BigCommerce with";
                    if (!string.IsNullOrEmpty(record.status))
                        error += $" name '{record.status}'";
                    if (!string.IsNullOrEmpty(record.custom_status))
                        error += $" custom label '{record.custom_status}'";
                    LogError(record, error);
                    return false;
                }
            }
            else if (NotifyStage.HasValue)
            {
                // This branch is only reached when the record has no status_id, status or
                // custom_status.
                int stageId;
                if (int.TryParse(NotifyStage, out stageId))
                {
                    updatedOrder.status_id = stageId;
                }
                else
                {
                    LogError(record, $"The 'Notify Status ID' task setting must contain an integer value.");
                    return false;
                }
            }
            else
            {
                LogError(record, "A new status must be provided either via the input file or the 'Notify Status ID' task setting.");
                return false;
            }

            record = updatedOrder;
            return base.ProcessRecord(ref record);
        }
    }
}

/*
 * Creates shipments against orders. UploadRecord checks that an order increment id is given and
 * that the order exists. It creates a shipment for the listed items, or without an item list when
 * none are listed. It then adds a tracking number if one is given and stamps the record with the
 * current time. Missing ids or orders are logged and return false; item problems found by
 * GetItemsFromRecord are thrown.
 */
using System;
using System.IO;
using System.Globalization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Common;
using Quaberia.Core.Extensions;
using Quaberia.Ecommerce.Magento.Helper;
using Quaberia.Ecommerce.Magento.Objects;
using Quaberia.Ecommerce.Magento.XmlRpc;

namespace Quaberia.Ecommerce.Magento
{
    [Serializable]
    [Task(Consts.Tasks.ImportShipments,"Workflow")]
    [HelpLink(Consts.HelpLink.ImportShipments)]
    public class UploadShipments : UploadBase<ItemShipment>
    {
        public UploadShipments()
            : base("shipments")
        {
            // Common --> Change based on component!
            base.Name = Consts.Tasks.ImportShipments;
        }

        protected override bool UploadRecord(ItemShipment record)
        {
            // Stays false unless the shipment is created; logged failures leave it false.
            bool success = false;

            if (!string.IsNullOrEmpty(record.order_increment_id))
            {
                if (OrderHelper.OrderExists(record.order_increment_id, this.Site))
                {
                    // items is read with no null check, so the record must carry an array, though
                    // it may be empty.
                    if (record.items.Length > 0)
                    {
                        XmlRpcStruct itemStruct = GetItemsFromRecord(record);
                        // increment_id is set here before tracking is added, because AddTrack is
                        // given the new shipment's id.
                        record.increment_id = ItemShipment.Create(this.Site.Url, this.Site.KeepAlive, this.Site.HttpAuthUser, this.Site.HttpAuthPassword, this.Site.SessionId, record.order_increment_id, itemStruct);
                    }
                    else
                    {
                        record.increment_id = ItemShipment.Create(this.Site.Url, this.Site.KeepAlive, this.Site.HttpAuthUser, this.Site.HttpAuthPassword, this.Site.SessionId, record.order_increment_id);
                    }                                            

                    // Update the shipment tracking number
                    if (!string.IsNullOrEmpty(record.tracking_number))
                    {
                        // If AddTrack throws, the shipment already exists but the record gets no
                        // timestamps, and the exception leaves the method.
                        ItemShipment.AddTrack(this.Site.Url, this.Site.KeepAlive, this.Site.HttpAuthUser, this.Site.HttpAuthPassword, this.Site.SessionId, record.increment_id, record.tracking_number);
                    }

                    // Make a note of the shipment date
                    record.created_at = DateTime.Now.ToString();
                    // Both timestamps get the same local-time string in the current culture's
                    // format.
                    record.updated_at = record.created_at;

                    success = true;
                }
                else
                {
                    Parent.Log.Error(string.Format("The order {0} you have attempted to ship does not exist in Magento.", record.order_increment_id));
                }
            }
            else
            {
                Parent.Log.Error(string.Format("There is no order_increment_id specified on the shipment.", record.order_increment_id));
            }

            return success;
        }

        /// <summary>
        /// Gets the items from a record and puts them into a XmlRpcStruct.
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        private XmlRpcStruct GetItemsFromRecord(ItemShipment record)
        {            
            // Builds a map from order item id to quantity to ship, checking each item against the
            // first order line with its sku. Example: 10 ordered and 4 shipped leaves 6, so a qty
            // of 6 passes and 7 throws.
            XmlRpcStruct retStruct = new XmlRpcStruct();

            // Get the order items to find the order_item_id
            OrderInfo order = Quaberia.Ecommerce.Magento.Objects.Order.Info(this.Site.Url, this.Site.KeepAlive, this.Site.HttpAuthUser, this.Site.HttpAuthPassword, this.Site.SessionId, record.order_increment_id);
            // Fails fast: the first item that has no sku, has no matching order line or exceeds
            // its remaining quantity throws before any shipment is created.
            foreach (ShipmentItem shipItem in record.items)
            {
                if (!string.IsNullOrEmpty(shipItem.sku))
                {                    
                    string orderItemId = null;

                    // First ensure the item and quantity exist on the order
                    foreach (OrderProduct orderProduct in order.items)
                    {
                        // Only the first line with the sku is compared. If its remaining quantity
                        // is too small, the loop throws without looking at later lines with that
                        // sku.
                        if (orderProduct.sku == shipItem.sku)
                        {
                            // double.Parse uses the invariant culture and throws on a null or
                            // unparseable quantity. This method does not catch it, so the
                            // exception leaves UploadRecord.
                            double invoiceQty = double.Parse(shipItem.qty, CultureInfo.InvariantCulture);
                            // Remaining quantity here subtracts qty_shipped, where the invoice
                            // upload subtracts qty_invoiced.
                            double qtyRemaining = double.Parse(orderProduct.qty_ordered, CultureInfo.InvariantCulture) - double.Parse(orderProduct.qty_shipped, CultureInfo.InvariantCulture);
                            if (invoiceQty <= qtyRemaining)
                            {
                                orderItemId = orderProduct.item_id;
                                break;
                            }
                            else
                            {
                                throw new Exception(string.Format("The invoice quantity for the item with sku '{0}' exceeds the quantity left to be invoiced: {1}.", shipItem.sku, qtyRemaining));
                            }
                        }
                    }                                            

                    if (!string.IsNullOrEmpty(orderItemId))
                    {
                        // Adds the quantity as the original text, keyed by the order item id.
                        retStruct.Add(orderItemId, shipItem.qty);
                    }
                    else
                    {
                        throw new Exception(string.Format("No item with sku '{0}' was found on the order {1}.", shipItem.name, record.order_increment_id));
                    }
                }
                else
                {
                    throw new Exception(string.Format("There is no sku specified on the item with name '{0}'.", shipItem.name));                    
                }
            }

            return retStruct;
        }
    }
}

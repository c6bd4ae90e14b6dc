/*
 * Creates invoices against orders. UploadRecord checks that an order increment id is given and
 * that the order exists. It then creates a full invoice, or a partial one built by
 * GetPartialInvoice when the record lists items. Afterwards it stores the new increment id and the
 * current time on the record. Missing ids or orders are logged and return false, while problems
 * found while building a partial invoice are thrown out of the method.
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
    [Task(Consts.Tasks.ImportInvoices,"Workflow")]
    [HelpLink(Consts.HelpLink.ImportInvoices)]
    public class UploadInvoices : UploadBase<InvoiceInfo>
    {
        public UploadInvoices()
            : base("invoices")
        {
            // Common --> Change based on component!
            base.Name = Consts.Tasks.ImportInvoices;
        }

        protected override bool UploadRecord(InvoiceInfo record)
        {
            // Stays false on every logged failure path; only a completed Create sets it to true.
            bool success = false;

            if (!string.IsNullOrEmpty(record.order_increment_id))
            {
                if (OrderHelper.OrderExists(record.order_increment_id, this.Site))
                {
                    // Reads items.Length with no null check, so the record must carry an items
                    // array, though it may be empty. An empty array uses the Create overload that
                    // takes no item list.
                    if (record.items.Length > 0)
                        record.increment_id = Invoice.Create(this.Site.Url, this.Site.KeepAlive, this.Site.HttpAuthUser, this.Site.HttpAuthPassword, this.Site.SessionId, record.order_increment_id, GetPartialInvoice(record));
                    else
                        record.increment_id = Invoice.Create(this.Site.Url, this.Site.KeepAlive, this.Site.HttpAuthUser, this.Site.HttpAuthPassword, this.Site.SessionId, record.order_increment_id);

                    // Make a note of the invoice date
                    record.created_at = DateTime.Now.ToString();
                    // Both timestamps get the same local-time string, formatted in the current
                    // culture by DateTime.ToString.
                    record.updated_at = record.created_at;

                    success = true;
                }
                else
                {
                    Parent.Log.Error(string.Format("The order {0} you have attempted to invoice does not exist in Magento.", record.order_increment_id));
                }
            }
            else
            {
                Parent.Log.Error(string.Format("There is no order_increment_id specified on the shipment.", record.order_increment_id));
            }

            return success;
        }

        /// <summary>
        /// Creates an struct to handle partial invoices.
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        private XmlRpcStruct GetPartialInvoice(InvoiceInfo record)
        {
            // Maps order item ids to invoice quantities. It fetches the order once and, for each
            // invoice item, finds the first order line with the same sku and checks the quantity
            // still to invoice. Example: 5 ordered and 2 already invoiced leaves 3, so a qty of 3
            // is accepted and 4 throws.
            XmlRpcStruct retStruct = new XmlRpcStruct();

            // Get the order items to find the order_item_id
            OrderInfo order = Quaberia.Ecommerce.Magento.Objects.Order.Info(this.Site.Url, this.Site.KeepAlive, this.Site.HttpAuthUser, this.Site.HttpAuthPassword, this.Site.SessionId, record.order_increment_id);
            // Any item that has no sku, has no matching line or asks for too much throws before
            // Create is called, so an invoice is created only when every item passes.
            foreach (InvoiceProduct invProduct in record.items)
            {
                if (!string.IsNullOrEmpty(invProduct.sku))
                {
                    string orderItemId = null;

                    // First ensure the item and quantity exist on the order
                    foreach (OrderProduct orderProduct in order.items)
                    {
                        // Only the first order line with the sku is checked. If that line lacks
                        // the quantity, the loop throws rather than moving on to a later line with
                        // the same sku.
                        if (orderProduct.sku == invProduct.sku)
                        {
                            // double.Parse uses the invariant culture and throws on a null or
                            // unparseable quantity. This method does not catch it, so the
                            // exception leaves UploadRecord.
                            double invoiceQty = double.Parse(invProduct.qty, CultureInfo.InvariantCulture);
                            double qtyRemaining = double.Parse(orderProduct.qty_ordered, CultureInfo.InvariantCulture) - double.Parse(orderProduct.qty_invoiced, CultureInfo.InvariantCulture);
                            if (invoiceQty <= qtyRemaining)
                            {
                                orderItemId = orderProduct.item_id;
                                break;
                            }
                            else
                            {
                                throw new Exception(string.Format("The invoice quantity for the item with sku '{0}' exceeds the quantity left to be invoiced: {1}.", invProduct.sku, qtyRemaining));
                            }
                        }
                    }

                    if (!string.IsNullOrEmpty(orderItemId))
                    {
                        // The quantity is passed on as the original text, not the parsed number.
                        retStruct.Add(orderItemId, invProduct.qty);
                    }
                    else
                    {                        
                        throw new Exception(string.Format("No item with sku '{0}' was found on the order {1}.", invProduct.name, record.order_increment_id));
                    }
                }
                else
                {
                    throw new Exception(string.Format("There is no sku specified on the item with name '{0}'.", invProduct.name));
                }
            }

            return retStruct;
        }
    }
}

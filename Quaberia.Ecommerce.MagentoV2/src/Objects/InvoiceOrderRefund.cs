/*
 * Models the body of an invoice refund request: items with quantities, online and notify flags, an
 * optional comment, and arguments holding the shipping amount, the adjustments and the ids of
 * items to return to stock. Every class here derives from CustomObject, so each level also carries
 * its own custom entry list.
 */
using System;
using System.Xml.Serialization;
using Quaberia.Ecommerce.MagentoV2.ApiClient;
namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    [Serializable]
    public class InvoiceOrderRefund : CustomObject
    {
        /// <summary>
        /// Only arguments is created up front, so callers can set its amounts directly; items, the
        /// flags and comment stay null until assigned.
        /// </summary>
        public InvoiceOrderRefund()
        {
            arguments = new InvoiceOrderRefundArguments();
        }

        public InvoiceOrderRefundItem[] items { get; set; }
        public bool? isOnline { get; set; }
        public bool? notify { get; set; }
        public bool? appendComment { get; set; }
        public InvoiceOrderRefundComment comment { get; set; }
        public InvoiceOrderRefundArguments arguments { get; set; }
    }

    [Serializable]
    public class InvoiceOrderRefundItem: CustomObject
    {
        public int? order_item_id { get; set; }
        public double? qty { get; set; }
    }

    [Serializable]
    public class InvoiceOrderRefundComment: CustomObject
    {
        public string comment { get; set; }
        public int? is_visible_on_front { get; set; }
    }

    [Serializable]
    public class InvoiceOrderRefundArguments: CustomObject
    {
        public double? shipping_amount { get; set; }
        public double? adjustment_negative { get; set; }
        public double? adjustment_positive { get; set; }
        public InvoiceOrderRefundArgumentsExtensionAttributes extension_attributes { get; set; }
    }

    [Serializable]
    public class InvoiceOrderRefundArgumentsExtensionAttributes: CustomObject
    {
        public int[] return_to_stock_items { get; set; }
    }
}

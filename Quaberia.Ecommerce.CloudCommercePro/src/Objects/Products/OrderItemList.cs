/*
 * Converts between an array of service SupplierOrderItem records and an OrderItemList. Each
 * element is converted through OrderItem's implicit operators. Null or empty input gives an empty,
 * non-null collection in both directions, and element order is kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects.Products
{
    /// <summary>
    /// Serialized as SupplierOrderItems, a sequence of OrderItem entries.
    /// </summary>
    [XmlType("SupplierOrderItems")]
    public class OrderItemList : List<OrderItem>
    {
        /// <summary>
        /// A null or empty array gives an empty list. Other elements are converted in order by
        /// OrderItem's inbound operator, where a null element throws.
        /// </summary>
        public static implicit operator Quaberia.Ecommerce.CloudCommercePro.Objects.Products.OrderItemList(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.SupplierOrderItem[] supplierOrderItems)
        {
            Quaberia.Ecommerce.CloudCommercePro.Objects.Products.OrderItemList orderItemList = new Quaberia.Ecommerce.CloudCommercePro.Objects.Products.OrderItemList();

            if (supplierOrderItems != null && supplierOrderItems.Count() > 0)
            {
                foreach (Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.SupplierOrderItem orderItem in supplierOrderItems)
                {
                    orderItemList.Add(orderItem);
                }
            }

            return orderItemList;
        }

        /// <summary>
        /// A null or empty list gives an array of length zero. Other items are converted in order
        /// by OrderItem's outbound operator.
        /// </summary>
        public static implicit operator Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.SupplierOrderItem[](Quaberia.Ecommerce.CloudCommercePro.Objects.Products.OrderItemList orderItems)
        {
            List<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.SupplierOrderItem> supplierOrderItems = new List<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.SupplierOrderItem>();

            if (orderItems != null && orderItems.Count > 0)
            {
                foreach (Quaberia.Ecommerce.CloudCommercePro.Objects.Products.OrderItem orderItem in orderItems)
                {
                    supplierOrderItems.Add(orderItem);
                }
            }

            // Converted to an array to match the service type's collection form.
            return supplierOrderItems.ToArray();
        }
    }
}

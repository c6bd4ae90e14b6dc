/*
 * Converts supplier order lines in both directions between the service SupplierOrderItem type and
 * the local OrderItem class. Each implicit operator builds a new object and copies all seven
 * properties unchanged. The System import is needed for the DateTime property.
 */
using System;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects.Products
{
    /// <summary>
    /// Serialized under the service's XML type name SupplierOrderItem.
    /// </summary>
    [XmlType("SupplierOrderItem")]
    public class OrderItem
    {
        public int FactoryOrderID { get; set; }

        public int QuantityOrdered { get; set; }

        /// <summary>
        /// QuantityDelivered is not compared with QuantityOrdered, so a delivered count above the
        /// ordered count passes through as is.
        /// </summary>
        public int QuantityDelivered { get; set; }

        public int FactoryID { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// POSent is a DateTime value, so the value itself is copied. Date is a separate string
        /// that is never parsed or checked against POSent.
        /// </summary>
        public DateTime POSent { get; set; }

        public string Date { get; set; }

        /// <summary>
        /// Used implicitly, including by OrderItemList for each element. A null argument throws on
        /// the first property read.
        /// </summary>
        public static implicit operator Quaberia.Ecommerce.CloudCommercePro.Objects.Products.OrderItem(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.SupplierOrderItem supplierOrderItem)
        {
            Quaberia.Ecommerce.CloudCommercePro.Objects.Products.OrderItem orderItem = new Quaberia.Ecommerce.CloudCommercePro.Objects.Products.OrderItem();

            orderItem.FactoryOrderID = supplierOrderItem.FactoryOrderID;
            orderItem.QuantityOrdered = supplierOrderItem.QuantityOrdered;
            orderItem.QuantityDelivered = supplierOrderItem.QuantityDelivered;
            orderItem.FactoryID = supplierOrderItem.FactoryID;
            orderItem.Name = supplierOrderItem.Name;
            orderItem.POSent = supplierOrderItem.POSent;
            orderItem.Date = supplierOrderItem.Date;
                
            return orderItem;
        }

        /// <summary>
        /// Mirror of the inbound operator, producing a new service order line with the same seven
        /// values. A null argument throws.
        /// </summary>
        public static implicit operator Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.SupplierOrderItem(Quaberia.Ecommerce.CloudCommercePro.Objects.Products.OrderItem orderItem)
        {
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.SupplierOrderItem suppOrdItem = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.SupplierOrderItem();

            suppOrdItem.FactoryOrderID = orderItem.FactoryOrderID;
            suppOrdItem.QuantityOrdered = orderItem.QuantityOrdered;
            suppOrdItem.QuantityDelivered = orderItem.QuantityDelivered;
            suppOrdItem.FactoryID = orderItem.FactoryID;
            suppOrdItem.Name = orderItem.Name;
            suppOrdItem.POSent = orderItem.POSent;
            suppOrdItem.Date = orderItem.Date;
                
            return suppOrdItem;
        }
    }
}

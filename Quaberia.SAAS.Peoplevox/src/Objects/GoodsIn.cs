/*
 * Describes one goods-in row for FileHelpers CSV reading and writing and for XML serialization,
 * plus a GoodsInSummary list type that holds many rows. The order of the quoted string fields is
 * the column order of the file. A PurchaseOrder object travels with the row outside the CSV layout
 * and is written to XML only once it has a purchase order number. The final column,
 * Purchase_order_supplier, is optional and may be missing from a row.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using FileHelpers;

// Peoplevox Namespace
namespace Quaberia.SAAS.Peoplevox.Objects
{
    /// <summary>
    /// XmlType fixes the XML type name as GoodsInSummary, so renaming the class does not change the
    /// XML.
    /// </summary>
    [Serializable]
    [XmlType("GoodsInSummary")]
    public class GoodsInSummary : List<GoodsIn>
    {
    }

    [Serializable]
    [DelimitedRecord(",")]
    public class GoodsIn : BaseObject
    {
        /// <summary>
        /// The blank PurchaseOrder lets setup code fill in its members directly.
        /// ShouldSerializePurchaseOrder keeps it out of the XML until it has a number.
        /// </summary>
        public GoodsIn()
        {
            this.PurchaseOrder = new PurchaseOrder();
        }

        //================================== EXISTING METHODS AND PROPERTIES ======================================
        [FieldQuoted]
        public string Goods_in_reference_number;
        [FieldQuoted]
        public string Delivery_date;
        [FieldQuoted]
        public string Reconciled_date;
        [FieldQuoted]
        public string Carrier_name;
        [FieldQuoted]
        public string User_name;
        [FieldQuoted]
        public string Item_code;
        [FieldQuoted]
        public string Item_name;
        [FieldQuoted]
        public string Item_barcode;
        [FieldQuoted]
        public string Description;
        [FieldQuoted]
        public string Quantity;
        [FieldQuoted]
        public string Default_economic_order_quantity;
        [FieldQuoted]
        public string Default_lead_time;
        [FieldQuoted]
        public string Default_suppliers_part_number;
        [FieldQuoted]
        public string Has_serial_number;
        [FieldQuoted]
        public string Use_manufacturers_serial_number;
        [FieldQuoted]
        public string Reorder_point;
        [FieldQuoted]
        public string Traceability;
        [FieldQuoted]
        public string Shelf_life;
        [FieldQuoted]
        public string Default_number_of_items_per_container;
        [FieldQuoted]
        public string Default_number_of_items_per_outercase;
        [FieldQuoted]
        public string Buy_price;
        [FieldQuoted]
        public string Wholesale_price;
        [FieldQuoted]
        public string Retail_price;
        [FieldQuoted]
        public string Weight;
        [FieldQuoted]
        public string Height;
        [FieldQuoted]
        public string Width;
        [FieldQuoted]
        public string Depth;
        [FieldQuoted]
        public string Unit_of_measure;
        [FieldQuoted]
        public string Tags;
        [FieldQuoted]
        public string Purchase_order_number;
        [FieldQuoted]
        public string Delivery_note_number;
        /// <summary>
        /// The fifteen attribute columns sit between Delivery_note_number and Site_reference. Their
        /// position, not their names, ties them to the file's columns.
        /// </summary>
        [FieldQuoted]
        public string Attribute1;
        [FieldQuoted]
        public string Attribute2;
        [FieldQuoted]
        public string Attribute3;
        [FieldQuoted]
        public string Attribute4;
        [FieldQuoted]
        public string Attribute5;
        [FieldQuoted]
        public string Attribute6;
        [FieldQuoted]
        public string Attribute7;
        [FieldQuoted]
        public string Attribute8;
        [FieldQuoted]
        public string Attribute9;
        [FieldQuoted]
        public string Attribute10;
        [FieldQuoted]
        public string Attribute11;
        [FieldQuoted]
        public string Attribute12;
        [FieldQuoted]
        public string Attribute13;
        [FieldQuoted]
        public string Attribute14;
        [FieldQuoted]
        public string Attribute15;
        /// <summary>
        /// Site_reference is the last required column. Only Purchase_order_supplier, marked
        /// FieldOptional, may follow it, and a row may leave that one out.
        /// </summary>
        [FieldQuoted]
        public string Site_reference;

        //Required for setup
        [FieldHidden]
        public PurchaseOrder PurchaseOrder { get; set; }
        //Key to prevent loading externally, work around create POB without a receiving note
        [FieldOptional]
        public string Purchase_order_supplier;
        //-------------------------------------------------------------------------------------

        public bool ShouldSerializePurchaseOrder()
        {
            // This follows the XmlSerializer ShouldSerialize naming pattern. With a null
            // PurchaseOrder or an empty PurchaseOrderNumber it returns false and the element is
            // skipped, so a GoodsIn straight from the constructor writes no PurchaseOrder.
            return PurchaseOrder != null && !string.IsNullOrEmpty(PurchaseOrder.PurchaseOrderNumber);
        }
        
    }

    
}

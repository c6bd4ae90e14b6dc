/*
 * Describes one inventory change event for an item. It records the quantity changed, its timestamp
 * and reason, the item's current available, allocated, on-hand and quarantine quantities, the
 * location and site, and a copy of the item's master data. Every field is a quoted string.
 * XmlElement maps each snake_case field to a PascalCase element, while Timestamp, Reason and
 * Username keep their own names. InventoryChanges is the list form, and InventorySite holds one of
 * these lists.
 */
using System.Collections.Generic;
using FileHelpers;
using System.Xml.Serialization;

namespace Quaberia.SAAS.Peoplevox.Objects
{
    public class InventoryChanges : List<InventoryChange> {}
    /// <summary>
    /// Values are kept as text, so quantities such as Quantity_changed are not parsed here and
    /// would need converting before any arithmetic.
    /// </summary>
    public class InventoryChange : BaseObject
    {
        [FieldQuoted][XmlElement("ItemCode")]
        public string Item_code;
        [FieldQuoted][XmlElement("ItemName")]
        public string Item_name;
        [FieldQuoted][XmlElement("ItemBarcode")]
        public string Item_barcode;
        /// <summary>
        /// Quantity_changed is stored beside the ItemCurrent quantities, and nothing in this class
        /// checks that the values agree.
        /// </summary>
        [FieldQuoted][XmlElement("QuantityChanged")]
        public string Quantity_changed;
        [FieldQuoted]
        public string Timestamp;
        /// <summary>
        /// Incremental_change_ID maps to the element IncrementalChangeID, keeping ID in upper case.
        /// </summary>
        [FieldQuoted][XmlElement("IncrementalChangeID")]
        public string Incremental_change_ID;
        [FieldQuoted][XmlElement("AvailabilityEventType")]
        public string Availability_event_type;
        /// <summary>
        /// Reason and Availability_event_type are free text; this class neither checks nor
        /// restricts their values.
        /// </summary>
        [FieldQuoted]
        public string Reason;
        [FieldQuoted][XmlElement("ItemCurrentAvailableQuantity")]
        public string Item_current_available_quantity;
        /// <summary>
        /// The field is Item_current_alloocated_quantity, but its element is
        /// ItemCurrentAllocatedQuantity. XML keeps the element name, while code must use the field
        /// name.
        /// </summary>
        [FieldQuoted][XmlElement("ItemCurrentAllocatedQuantity")]
        public string Item_current_alloocated_quantity;
        [FieldQuoted][XmlElement("ItemCurrentOnHandQuantity")]
        public string Item_current_on_hand_quantity;
        [FieldQuoted][XmlElement("ItemCurrentQuarantineQuantity")]
        public string Item_current_quarantine_quantity;
        [FieldQuoted][XmlElement("SalesOrderNumber")]
        public string Sales_order_number;
        [FieldQuoted][XmlElement("LocationName")]
        public string Location_name;
        [FieldQuoted][XmlElement("LocationBarcode")]
        public string Location_barcode;
        [FieldQuoted][XmlElement("StockHistoryRef")]
        public string Stock_history_ref;

        /// <summary>
        /// From here to Item_Attribute_15 the fields carry item master data, and each element name
        /// starts with Item. For example, Item_Buy_price becomes ItemBuyPrice.
        /// </summary>
        [FieldQuoted][XmlElement("ItemDescription")]
        public string Item_Description;
        [FieldQuoted][XmlElement("ItemDefaultEconomicOrderQuantity")]
        public string Item_Default_economic_order_quantity;
        [FieldQuoted][XmlElement("ItemDefaultSuppliersPartNumber")]
        public string Item_Default_suppliers_part_number;
        [FieldQuoted][XmlElement("ItemHasSerialNumber")]
        public string Item_Has_serial_number;
        [FieldQuoted][XmlElement("ItemUseManufacturersSerialNumber")]
        public string Item_use_manufacturers_serial_number;
        [FieldQuoted][XmlElement("ItemReorderPoint")]
        public string Item_Reorder_point;
        [FieldQuoted][XmlElement("ItemDefaultLeadTime")]
        public string Item_Default_lead_time;
        [FieldQuoted][XmlElement("ItemTraceability")]
        public string Item_Traceability;
        [FieldQuoted][XmlElement("ItemShelfLife")]
        public string Item_Shelf_life;
        [FieldQuoted][XmlElement("ItemDefaultNumberOfItemsPerContainer")]
        public string Item_Default_number_of_items_per_container;
        [FieldQuoted][XmlElement("ItemDefaultNumberOfItemsPerOutercase")]
        public string Item_Default_number_of_items_per_outercase;
        [FieldQuoted][XmlElement("ItemBuyPrice")]
        public string Item_Buy_price;
        [FieldQuoted][XmlElement("ItemWholesalePrice")]
        public string Item_wholesale_price;
        [FieldQuoted][XmlElement("ItemRetailPrice")]
        public string Item_Retail_price;
        [FieldQuoted][XmlElement("ItemWeight")]
        public string Item_Weight;
        [FieldQuoted][XmlElement("ItemHeight")]
        public string Item_Height;
        [FieldQuoted][XmlElement("ItemWidth")]
        public string Item_Width;
        [FieldQuoted][XmlElement("ItemDepth")]
        public string Item_Depth;
        [FieldQuoted][XmlElement("ItemTypeGroup")]
        public string Item_type_group;
        [FieldQuoted][XmlElement("ItemUnitOfMeasure")]
        public string Item_Unit_of_measure;
        [FieldQuoted][XmlElement("ItemDimensionsUnitOfMeasure")]
        public string Item_Dimensions_unit_of_measure;
        [FieldQuoted][XmlElement("ItemTags")]
        public string Item_Tags;
        /// <summary>
        /// The fifteen fields Item_Attribute_1 to Item_Attribute_15 map to ItemAttribute1 to
        /// ItemAttribute15, dropping the underscore.
        /// </summary>
        [FieldQuoted][XmlElement("ItemAttribute1")]
        public string Item_Attribute_1;
        [FieldQuoted][XmlElement("ItemAttribute2")]
        public string Item_Attribute_2;
        [FieldQuoted][XmlElement("ItemAttribute3")]
        public string Item_Attribute_3;
        [FieldQuoted][XmlElement("ItemAttribute4")]
        public string Item_Attribute_4;
        [FieldQuoted][XmlElement("ItemAttribute5")]
        public string Item_Attribute_5;
        [FieldQuoted][XmlElement("ItemAttribute6")]
        public string Item_Attribute_6;
        [FieldQuoted][XmlElement("ItemAttribute7")]
        public string Item_Attribute_7;
        [FieldQuoted][XmlElement("ItemAttribute8")]
        public string Item_Attribute_8;
        [FieldQuoted][XmlElement("ItemAttribute9")]
        public string Item_Attribute_9;
        [FieldQuoted][XmlElement("ItemAttribute10")]
        public string Item_Attribute_10;
        [FieldQuoted][XmlElement("ItemAttribute11")]
        public string Item_Attribute_11;
        [FieldQuoted][XmlElement("ItemAttribute12")]
        public string Item_Attribute_12;
        [FieldQuoted][XmlElement("ItemAttribute13")]
        public string Item_Attribute_13;
        [FieldQuoted][XmlElement("ItemAttribute14")]
        public string Item_Attribute_14;
        [FieldQuoted][XmlElement("ItemAttribute15")]
        public string Item_Attribute_15;

        [FieldQuoted]
        public string Username;
        /// <summary>
        /// InventorySummary writes its Site_reference as SiteReference, but this field uses the
        /// element name given in its own XmlElement attribute. XML for the two classes therefore
        /// differs for this value.
        /// </summary>
        [FieldQuoted][XmlElement("SiteRefernce")]
        public string Site_reference;
    }
}

/*
 * Models stock levels for an item. An InventoryItem carries totals, a per-site list, item types
 * and an all-sites summary. Each InventorySite carries its own counts, allocations, inventory
 * changes and summary, and InventorySummary holds the flat quoted item columns. Constructors
 * create every nested list and summary so callers can add to them at once, and the ShouldSerialize
 * methods for sites, allocations, changes and summaries keep the empty ones out of the XML.
 * Inventory and InventorySites are list types with fixed XML type names.
 */
using System.Collections.Generic;
using FileHelpers;
using System;
using System.Xml.Serialization;

namespace Quaberia.SAAS.Peoplevox.Objects
{
    [Serializable]
    [XmlType("Inventory")]
    public class Inventory : List<InventoryItem>
    {
    }

    public class InventoryItem : BaseObject
    {
        /// <summary>
        /// Every nested member starts non-null, so code filling an item can call Sites.Add or set
        /// fields on InventorySummaryAllSites without null checks.
        /// </summary>
        public InventoryItem()
        {
            InventorySummaryAllSites = new InventorySummary();
            ItemTypes = new List<ItemType>();
            Sites = new List<InventorySite>();
        }

        //The data for item code and item name below are returning with different values depending on the endpoint used.
        //on the availability endpoint it is returning the item sku and the item name
        //on the inventory endpoint it is returning the item code and the item description in the name position
        //to work around that we need to map the following fields name to both endpoint values of item code or item name
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        /// <summary>
        /// The totals are ints rather than the quoted strings InventorySummary uses. A non-numeric
        /// value cannot be held here, and a fresh item reads 0 for each total.
        /// </summary>
        public int TotalAllocated { get; set; }
        public int TotalAvailable { get; set; }
        public int TotalOnHand { get; set; }

        /// <summary>
        /// This is the per-site breakdown. It is hidden from FileHelpers, so it has no CSV column.
        /// </summary>
        [FieldHidden]
        public List<InventorySite> Sites { get; set; }
        public bool ShouldSerializeSites()
        {
            // Returns false for a null or empty list, so an item with no sites writes no Sites
            // element rather than an empty one.
            return Sites != null && Sites.Count > 0;
        }

        [FieldHidden]
        public InventorySummary InventorySummaryAllSites { get; set; }
        public bool ShouldSerializeInventorySummaryAllSites()
        {
            // The summary created by the constructor has a null Item_code, so it stays out of the
            // XML until Item_code is assigned. Once assigned, even to an empty string, the summary
            // is written, unlike the IsNullOrEmpty test used for Site_reference.
            return InventorySummaryAllSites != null && InventorySummaryAllSites.Item_code != null;
        }

        [FieldHidden]
        public List<ItemType> ItemTypes { get; set; }
        public bool ShouldSerializeItemType()
        {
            return ItemTypes != null && ItemTypes.Count > 0;
        }
    }

    [Serializable]
    [XmlType("InventorySites")]
    public class InventorySites : List<InventorySite>
    {
    }
    public class InventorySite : BaseObject
    {
        /// <summary>
        /// As with InventoryItem, each nested list and the summary exist from construction.
        /// </summary>
        public InventorySite()
        {
            Allocations = new List<Allocation>();
            InventoryChanges = new List<InventoryChange>();
            InventorySummary = new InventorySummary();
        }

        public string Name { get; set; }
        public string Reference { get; set; }
        public int Allocated { get; set; }
        public int Available { get; set; }
        public int OnHand { get; set; }

        [FieldHidden]
        public List<Allocation> Allocations { get; set; }
        public bool ShouldSerializeAllocations()
        {
            // Empty allocation lists return false here, and the same test applies to changes
            // below, so neither appears in the site's XML when empty.
            return Allocations != null && Allocations.Count > 0;
        }
        [FieldHidden]
        public List<InventoryChange> InventoryChanges { get; set; }
        public bool ShouldSerializeInventoryChanges()
        {
            return InventoryChanges != null && InventoryChanges.Count > 0;
        }

        [FieldHidden]
        public InventorySummary InventorySummary { get; set; }
        public bool ShouldSerializeInventorySummary()
        {
            // Uses the same null Item_code test as the all-sites summary, so each site's
            // placeholder summary is omitted until it is filled.
            return InventorySummary != null && InventorySummary.Item_code != null;
        }
    }

    /// <summary>
    /// A flat item record whose fields are all quoted strings. XmlElement renames snake_case fields
    /// to PascalCase elements, and fields without it keep their own names, for example Allocated
    /// and Attribute1.
    /// </summary>
    public class InventorySummary : BaseObject
    {
        [FieldQuoted]
        [XmlElement("ItemCode")]
        public string Item_code;
        [FieldQuoted]
        [XmlElement("ItemName")]
        public string Item_name;
        [FieldQuoted]
        [XmlElement("OnHand")]
        public string On_hand;
        [FieldQuoted]
        public string Allocated;
        [FieldQuoted]
        public string Available;
        [FieldQuoted]
        [XmlElement("ItemBarcode")]
        public string Item_Barcode;
        [FieldQuoted]
        public string Description;
        [FieldQuoted]
        [XmlElement("DefaultEconomicOrderQuantity")]
        public string Default_economic_order_quantity;
        [FieldQuoted]
        [XmlElement("DefaultLeadTime")]
        public string Default_lead_time;
        [FieldQuoted]
        [XmlElement("DefaultSuppliersPartNumber")]
        public string Default_suppliers_part_number;
        [FieldQuoted]
        [XmlElement("HasSerialNumber")]
        public string Has_serial_number;
        [FieldQuoted]
        [XmlElement("UseManufacturersSerialNumber")]
        public string Use_manufacturers_serial_number;
        [FieldQuoted]
        [XmlElement("ReorderPoint")]
        public string Reorder_point;
        [FieldQuoted]
        public string Traceability;
        [FieldQuoted]
        [XmlElement("ShelfLife")]
        public string Shelf_life;
        [FieldQuoted]
        [XmlElement("DefaultNumberOfItemsPerContainer")]
        public string Default_number_of_items_per_container;
        [FieldQuoted]
        [XmlElement("DefaultNumberOfItemsPerOutercase")]
        public string Default_number_of_items_per_outercase;
        [FieldQuoted]
        [XmlElement("BuyPrice")]
        public string Buy_price;
        [FieldQuoted]
        [XmlElement("WholesalePrice")]
        public string Wholesale_price;
        [FieldQuoted]
        [XmlElement("RetailPrice")]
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
        [XmlElement("ItemTypeGroup")]
        public string Item_type_group;
        [FieldQuoted]
        [XmlElement("UnitOfMeasure")]
        public string Unit_of_measure;
        [FieldQuoted]
        [XmlElement("WeightUnitOfMeasure")]
        public string Weight_unit_of_measure;
        [FieldQuoted]
        [XmlElement("DimensionsUnitOfMeasure")]
        public string Dimensions_unit_of_measure;
        [FieldQuoted]
        [XmlElement("PolicyName")]
        public string Policy_name;
        /// <summary>
        /// The field is Unalloacted_awaiting_despatch, but its XML element is
        /// UnallocatedAwaitingDespatch. Code must use the field name, while XML uses the element
        /// name.
        /// </summary>
        [FieldQuoted]
        [XmlElement("UnallocatedAwaitingDespatch")]
        public string Unalloacted_awaiting_despatch;
        [FieldQuoted]
        public string Tags;
        [FieldQuoted]
        public string Attribute1;
        [FieldQuoted]
        public string Attribute2;
        [FieldQuoted]
        public string Attribute3;
        [FieldQuoted]
        [XmlElement("DefaultNumberOfItemsPerInnercase")]
        public string Default_number_of_items_per_innercase;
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
        [FieldQuoted]
        [XmlElement("SiteReference")]        
        public string Site_reference;
        /// <summary>
        /// XmlSerializer skips SiteReference when Site_reference is null or empty, so a summary
        /// without a site writes no such element.
        /// </summary>
        public bool ShouldSerializeSite_reference()
        {
            return !string.IsNullOrEmpty(Site_reference);
        }

    }
}

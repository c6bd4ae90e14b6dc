/*
 * Models an item type record and its collection type ItemTypes, for both delimited text through
 * FileHelpers and XML through XmlSerializer. Numeric, boolean and date columns are nullable so
 * that a missing value can be told apart from zero or false. Each nullable member has a matching
 * ShouldSerialize method, which lets XmlSerializer leave out members that hold no value. The
 * ItemTypeGroup reference is kept out of the delimited layout and is carried only on the object.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using FileHelpers;

namespace Quaberia.SAAS.Peoplevox.Objects
{
    /// <summary>
    /// A named List subclass, so that XmlSerializer uses the type name ItemTypes for the
    /// collection.
    /// </summary>
    [Serializable]
    [XmlType("ItemTypes")]
    public class ItemTypes : List<ItemType>
    {
    }

    /// <summary>
    /// When FileHelpers reads or writes this record, field order is the column order, so moving a
    /// field moves its column.
    /// </summary>
    public class ItemType : BaseObject
    {
        [FieldQuoted]
        public string ItemCode;
        [FieldQuoted]
        public string Name;
        [FieldQuoted]
        public string Barcode;
        [FieldQuoted]
        public string Description;
        [FieldQuoted]
        public string ItemGroup;
        [FieldQuoted]
        public string UnitOfMeasure;
        /// <summary>
        /// Nullable so that an absent value stays null instead of becoming 0; the ShouldSerialize
        /// methods below test HasValue on these members.
        /// </summary>
        [FieldQuoted]
        public int? DefaultEconomicOrderQuantity;
        [FieldQuoted]
        public int? DefaultLeadTime;
        [FieldQuoted]
        public string DefaultSuppliersPartNumber;
        [FieldQuoted]
        public bool? HasSerialNumber;
        [FieldQuoted]
        public bool? UseManufacturersSerialNumber;
        [FieldQuoted]
        public int? ReorderPoint;
        [FieldQuoted]
        public string PickPolicy;
        [FieldQuoted]
        public bool? Traceability;
        /// <summary>
        /// ShelfLife is typed as a date, so text in this column must be a value FileHelpers can
        /// convert to DateTime, or be empty.
        /// </summary>
        [FieldQuoted]
        public DateTime? ShelfLife;
        [FieldQuoted]
        public int? DefaultNumberItemsPerContainer;
        [FieldQuoted]
        public string DefaultContainerType;
        [FieldQuoted]
        public int? DefaultNumberItemsPerOuterCase;
        [FieldQuoted]
        public decimal? BuyPrice;
        [FieldQuoted]
        public decimal? WholesalePrice;
        [FieldQuoted]
        public decimal? RetailPrice;
        [FieldQuoted]
        public decimal? Weight;
        [FieldQuoted]
        public string WeightMeasure;
        [FieldQuoted]
        public decimal? Height;
        [FieldQuoted]
        public decimal? Width;
        [FieldQuoted]
        public decimal? Depth;
        [FieldQuoted]
        public string DimensionMeasure;
        [FieldQuoted]
        public string Tags;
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
        /// Stock figures are nullable ints like the other counts. A record without stock data
        /// leaves them null, and the ShouldSerialize methods then keep them out of the XML.
        /// </summary>
        [FieldQuoted]
        public int? OnHand;
        [FieldQuoted]
        public int? Allocated;
        [FieldQuoted]
        public int? Available;
        /// <summary>
        /// Creation and modification times stay as strings, so whether they are present is judged
        /// by emptiness rather than by HasValue.
        /// </summary>
        [FieldQuoted]
        public string CreationTime;
        [FieldQuoted]
        public string LastModificationTime;
        /// <summary>
        /// FieldHidden keeps this reference out of the delimited columns, so it is never read from
        /// or written to the text record.
        /// </summary>
        [FieldHidden]
        public ItemTypeGroup ItemTypeGroup;

        /// <summary>
        /// XmlSerializer looks for a public bool ShouldSerialize&lt;Member&gt;() and skips the
        /// member when it returns false. Here a null DefaultEconomicOrderQuantity is left out of
        /// the output instead of being written as a nil element.
        /// </summary>
        public bool ShouldSerializeDefaultEconomicOrderQuantity()
        {
            return DefaultEconomicOrderQuantity.HasValue;
        }

        public bool ShouldSerializeDefaultLeadTime()
        {
            return DefaultLeadTime.HasValue;
        }

        public bool ShouldSerializeHasSerialNumber()
        {
            return HasSerialNumber.HasValue;
        }

        public bool ShouldSerializeUseManufacturersSerialNumber()
        {
            return UseManufacturersSerialNumber.HasValue;
        }

        public bool ShouldSerializeReorderPoint()
        {
            return ReorderPoint.HasValue;
        }

        public bool ShouldSerializeTraceability()
        {
            return Traceability.HasValue;
        }

        public bool ShouldSerializeShelfLife()
        {
            return ShelfLife.HasValue;
        }

        public bool ShouldSerializeDefaultNumberItemsPerContainer()
        {
            return DefaultNumberItemsPerContainer.HasValue;
        }

        public bool ShouldSerializeDefaultNumberItemsPerOuterCase()
        {
            return DefaultNumberItemsPerOuterCase.HasValue;
        }

        public bool ShouldSerializeBuyPrice()
        {
            return BuyPrice.HasValue;
        }

        public bool ShouldSerializeWholesalePrice()
        {
            return WholesalePrice.HasValue;
        }

        public bool ShouldSerializeRetailPrice()
        {
            return RetailPrice.HasValue;
        }

        public bool ShouldSerializeWeight()
        {
            return Weight.HasValue;
        }

        public bool ShouldSerializeHeight()
        {
            return Height.HasValue;
        }

        public bool ShouldSerializeWidth()
        {
            return Width.HasValue;
        }

        public bool ShouldSerializeDepth()
        {
            return Depth.HasValue;
        }

        public bool ShouldSerializeOnHand()
        {
            return OnHand.HasValue;
        }

        public bool ShouldSerializeAllocated()
        {
            return Allocated.HasValue;
        }

        public bool ShouldSerializeAvailable()
        {
            return Available.HasValue;
        }

        /// <summary>
        /// Returns true only when CreationTime has text; both null and an empty string give false.
        /// </summary>
        public bool ShouldSerializeRequestedCreationTime()
        {
            return !string.IsNullOrEmpty(CreationTime);
        }

        /// <summary>
        /// Uses IsNullOrEmpty, so an empty string is treated like null and LastModificationTime is
        /// omitted.
        /// </summary>
        public bool ShouldSerializeLastModificationTime()
        {
            return !string.IsNullOrEmpty(LastModificationTime);
        }
    }
}

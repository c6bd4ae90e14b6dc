/*
 * Describes discounts and the groups that own them. A discount's Type, DiscountType and
 * AdjustmentType decide which of its fields XmlSerializer writes through the ShouldSerialize
 * methods; DiscountGroup pairs a reference and description with its discount list.
 */
using System;
namespace WeltaFen.Objects
{
    public class DiscountCollection : BaseCollection<Discount>
    {
        public DiscountCollection() : base()
        {
            
        }
    }

    public class Discount : BaseObject
    {
        public DiscountGroupTypeEnum Type { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public DiscountTypeEnum DiscountType { get; set; }
        public string Name { get; set; }
        public double Value { get; set; }
        public string ProductGroup { get; set; }
        public string Unit { get; set; }
        public string CurrencyCode { get; set; }
        public double StandardPrice { get; set; }
        public AdjustmentTypeEnum AdjustmentType { get; set; }
        public ProductQtyBreakCollection ProductQtyBreaks { get; set; }
        public DateTime DateTimeCreated { get; set; }
        /// <summary>
        /// ProductQtyBreaks starts empty so it is never null on a new discount, though it is
        /// written only for quantity-break discounts.
        /// </summary>
        public Discount() : base()
        {
            ProductQtyBreaks = new ProductQtyBreakCollection();
        }

        /// <summary>
        /// Value is written only for flat-rate discounts; other discount types leave it out even
        /// when non-zero.
        /// </summary>
        public bool ShouldSerializeValue()
        {
            return this.DiscountType == DiscountTypeEnum.FlatRate;
        }

        /// <summary>
        /// StandardPrice, ProductGroup and Unit are each written only when Type is StockItem.
        /// </summary>
        public bool ShouldSerializeStandardPrice()
        {
            return this.Type == DiscountGroupTypeEnum.StockItem;
        }

        public bool ShouldSerializeProductGroup()
        {
            return this.Type == DiscountGroupTypeEnum.StockItem;
        }

        public bool ShouldSerializeUnit()
        {
            return this.Type == DiscountGroupTypeEnum.StockItem;
        }

        public bool ShouldSerializeProductQtyBreaks()
        {
            return this.DiscountType == DiscountTypeEnum.QtyBreak;
        }

        /// <summary>
        /// CurrencyCode is written only for Amount or Fixedprice adjustments; any other
        /// AdjustmentType leaves it out.
        /// </summary>
        public bool ShouldSerializeCurrencyCode()
        {
            return AdjustmentType == AdjustmentTypeEnum.Amount || AdjustmentType == AdjustmentTypeEnum.Fixedprice;
        }
    }

    public class DiscountGroupCollection : BaseCollection<DiscountGroup>
    {
        public DiscountGroupCollection() : base()
        {
            
        }
    }

    [Serializable]
    public class DiscountGroup : BaseObject
    {
        public string Reference { get; set; }
        public string Description { get; set; }
        public DiscountCollection Discounts { get; set; }

        public DiscountGroup() : base()
        {
            Discounts = new DiscountCollection();
        }
    }
}

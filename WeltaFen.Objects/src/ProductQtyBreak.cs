/*
 * Holds one quantity-break entry: a reference, a quantity, and a discount percentage or a value
 * with its modifier type. The three-argument constructor sets a discount and
 * ModifierTypeEnum.Discount. The ShouldSerialize methods omit null fields, and ModifierType is
 * written only when Value is non-null.
 */
using System;

namespace WeltaFen.Objects
{
	[Serializable()]
	public class ProductQtyBreak : BaseObject
	{
		public string Reference { get; set; } 

        public double? Quantity { get; set; } 

        public double? DiscountPercentage { get; set; } 

        public double? Value { get; set; }

        public ModifierTypeEnum ModifierType { get; set; } 

		public ProductQtyBreak(){}

		public ProductQtyBreak(string table, double qty, double discount)
		{
			Reference = table;
			DiscountPercentage = discount;
			Quantity = qty;
			ModifierType = ModifierTypeEnum.Discount;
		}

		public bool ShouldSerializeDiscountPercentage()
		{
			return (DiscountPercentage == null) ? false : true;
		}
		
		public bool ShouldSerializeValue()
		{
			return (Value == null) ? false : true;
		}

		public bool ShouldSerializeModifierType()
		{
			return (Value == null) ? false : true;
		}

	}
}

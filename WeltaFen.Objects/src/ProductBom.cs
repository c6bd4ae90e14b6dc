/*
 * Holds one component line of a Product's ProductBoms: Sku, quantity, sequence and unit; the
 * two-argument constructor leaves sequence and unit null.
 */
using System;

namespace WeltaFen.Objects
{
	[Serializable()]
	public class ProductBom : BaseObject
	{
	
		public string Sku { get; set; }

        public double? Quantity { get; set; }

        public double? SequenceNumber { get; set; }

		public string UnitOfMeasure { get; set; }

		public ProductBom(){}

		public ProductBom(string sku, double qty)
		{
			Sku = sku;
			Quantity = qty;
		}
	}
}

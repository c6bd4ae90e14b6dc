using System.ComponentModel;
using System.Xml.Serialization;

namespace WeltaFen.Objects
{
	/// <summary>
	/// The Price object holds a single price list record.
	/// </summary>
	[System.Serializable]
	public class Price : BaseObject
	{
		/// <summary>
		/// The actions that can be carried out on a Price record.
		/// </summary>
		[XmlAttribute]
		public ActionType Action { get; set; }

		/// <summary>
		/// The type of discount applied by the price record.
		/// </summary>
		public PriceListDiscountType DiscountType { get; set; }

		/// <summary>
		/// The reference of the price list to transfer these records.
		/// </summary>
		[XmlIgnore]
		public string PriceListReference { get; set; }

		/// <summary>
		/// Never serialised. Null means not specified, and the DefaultValue attribute only affects
		/// designers.
		/// </summary>
		[XmlIgnore]
		[DefaultValue(PriceListType.PriceList)]
		public PriceListType? Type { get; set; }

		/// <summary>
		/// Gets or sets the stock code.
		/// </summary>
		public string StockCode { get; set; }

		/// <summary>
		/// Gets or sets the stored price.
		/// </summary>
		public double? StoredPrice { get; set; }

		public double? BaseStoredPrice { get; set; }

		public double? Value { get; set; }

		public string ExternalReference { get; set; }

		/// <summary>
		/// The unit of measure relevant to the price list record.
		/// </summary>
		public string UnitOfMeasure { get; set; }

		public double? BaseQty { get; set; }

		public string Base { get; set; }

		/// <summary>
		/// The quantity break of the price list, for quantity discount.
		/// </summary>
		public double? QtyBreak { get; set; }

		/// <summary>
		/// The discount amount that needs to be applied for the price list record.
		/// </summary>
		public double? DiscountAmountValue { get; set; }

		/// <summary>
		/// The value of the discount percentage to apply for the price list record.
		/// </summary>
		public double? DiscountPercentValue { get; set; }

		public string Currency { get; set; }

		public bool? UseStandard { get; set; }
	}
}

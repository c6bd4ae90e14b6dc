/*
 * Extends eBay's generated inventory-status type with a parent SKU and an error list while keeping
 * its XML type name. The constructor copies six inherited fields from an eBay instance and adds
 * both extras; ToEbayInventoryStatusType copies those six back into a plain instance.
 */
using System.Xml.Serialization;

using Quaberia.Ecommerce.Ebay.com.ebay;

namespace Quaberia.Ecommerce.Ebay.Objects
{
	[XmlType("InventoryStatusType")]
	public class QuaberiaInventoryStatusType : InventoryStatusType
	{
		[XmlElement("ParentSKU", Namespace = "urn:ebay:apis:eBLBaseComponents")]
		public string ParentSKU { get; set; }

		/// <summary>
		/// Serialized as an Errors wrapper holding one Error element per entry.
		/// </summary>
		[XmlArrayItem("Error")]
		[XmlArray("Errors", Namespace = "urn:ebay:apis:eBLBaseComponents")]
		public ErrorType[] Errors { get; set; }

		public bool ShouldSerializeParentSku()
		{
			return ParentSKU != null;
		}

		public QuaberiaInventoryStatusType() : base() { }

		public QuaberiaInventoryStatusType(InventoryStatusType ebayInventory, string parentSKU, ErrorType[] errors)
		{
			this.Any = ebayInventory.Any;
			this.ItemID = ebayInventory.ItemID;
			this.Quantity = ebayInventory.Quantity;
			this.QuantitySpecified = ebayInventory.QuantitySpecified;
			this.SKU = ebayInventory.SKU;
			this.StartPrice = ebayInventory.StartPrice;
			this.ParentSKU = parentSKU;
			this.Errors = errors;
		}

		/// <summary>
		/// ParentSKU and Errors are left out, since the plain type has no place for them.
		/// </summary>
		public InventoryStatusType ToEbayInventoryStatusType()
		{
			return new InventoryStatusType()
			{
				Any = this.Any,
				ItemID = this.ItemID,
				Quantity = this.Quantity,
				QuantitySpecified = this.QuantitySpecified,
				SKU = this.SKU,
				StartPrice = this.StartPrice,
			};
		}
	}
}

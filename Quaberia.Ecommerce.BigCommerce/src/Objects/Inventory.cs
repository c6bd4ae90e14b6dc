namespace Quaberia.Ecommerce.BigCommerce.Objects
{
	using System;
	using System.Collections.Generic;
	using System.Xml.Serialization;

	/// <summary>
	/// A stock update of a product, or of one of its option skus (parent_id names the product), found
	/// by id or by sku; the problems met while importing it are kept in errors.
	/// </summary>
	[Serializable]
	public class Inventory
	{
		public string id { get; set; }
		public string parent_id { get; set; }
		public string sku { get; set; }
		public string inventory_level { get; set; }
		public string inventory_warning_level { get; set; }
		public InventoryErrors errors { get; set; }

		public Inventory()
		{
			this.errors = new InventoryErrors();
		}

		/// <summary>
		/// An option sku is addressed under its product, so it is one once its parent is known.
		/// </summary>
		public bool IsOption()
		{
			return !string.IsNullOrEmpty(this.parent_id);
		}

		/// <summary>
		/// How a log message names the record, e.g. "sku MUG-01" or "id 12".
		/// </summary>
		public string GetProductIdentifier()
		{
			return string.IsNullOrEmpty(this.sku) ? "id " + this.id : "sku " + this.sku;
		}
	}

	/// <summary>
	/// The messages of a failed record, written as error elements.
	/// </summary>
	[Serializable]
	public class InventoryErrors
	{
		[XmlElement("error")]
		public List<string> Errors { get; set; }

		public InventoryErrors()
		{
			this.Errors = new List<string>();
		}
	}
}

using System;
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Ekm.Objects
{
	/// <summary>
	/// An option group on a product, holding the selectable option items.
	/// </summary>
	public class ProductOption : BaseEkmObject
	{
		/// <summary>
		/// The name of the option.
		/// </summary>
		[JsonProperty("name")]
		public string Name { get; set; }
		/// <summary>
		/// Product top level owning this option.
		/// </summary>
		[JsonProperty("product_id")]
		public long? ProductId { get; set; }
		/// <summary>
		/// Is a customer required to enter a value or select options in this group – the option field is a required field.
		/// </summary>
		[JsonProperty("is_required")]
		public bool? IsRequired { get; set; }
		/// <summary>
		/// Type of display the option takes the form of. Options;	Select, Checkbox, Multiple Checkbox, TextArea, TextField. If this is null, defaults are set on import.
		/// </summary>
		[JsonProperty("type")]
		public string Type { get; set; }
		/// <summary>
		/// Character size of details a customer can enter into a field such as message if its a TextField type of option.
		/// </summary>
		[JsonProperty("size")]
		public int? Size { get; set; }

		/// <summary>
		/// The values offered under this option; serialized to XML as OptionItem elements.
		/// </summary>
		[JsonProperty("option_items")]
		[XmlArrayItem("OptionItem")]
		public ProductOptionItem[] OptionItems { get; set; }
	}
}

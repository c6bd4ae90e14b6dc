using Newtonsoft.Json;

namespace Quaberia.Ecommerce.Ekm.Objects
{
	/// <summary>
	/// One option name and the choice a variant has for it, e.g. Size = M.
	/// </summary>
	public class VariantCombination
	{
		[JsonProperty("variant_name")]
		public string VariantName { get; set; }

		[JsonProperty("variant_choice")]
		public string VariantChoice { get; set; }
	}
}

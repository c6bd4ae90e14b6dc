namespace Quaberia.SAAS.Brightpearl.Interfaces
{
	using System.Collections.Generic;
	using Client;

	/// <summary>
	/// Indicates the class contains custom fields
	/// </summary>
	public interface IHasCustomFields
	{
		/// <summary>
		/// Gets or sets the custom fields.
		/// </summary>
		/// <value>
		/// The custom fields.
		/// </value>
		List<PatchOperation> customFields { get; set; }
	}
}

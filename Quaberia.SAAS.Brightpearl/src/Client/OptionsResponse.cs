namespace Quaberia.SAAS.Brightpearl.Client
{
	using System.Collections.Generic;

	/// <summary>
	/// Options response
	/// </summary>
	public class OptionsResponse
	{
		/// <summary>
		/// Gets or sets the get uris.
		/// </summary>
		/// <value>
		/// The get uris.
		/// </value>
		public List<string> getUris { get; set; }
	}
}

namespace Quaberia.SAAS.Brightpearl.Interfaces
{
	/// <summary>
	/// Interface which indicates the class contains an ID property
	/// </summary>
	public interface IHasId
	{
		/// <summary>
		/// Gets or sets the identifier.
		/// </summary>
		/// <value>
		/// The identifier.
		/// </value>
		int? id { get; set; }
	}
}

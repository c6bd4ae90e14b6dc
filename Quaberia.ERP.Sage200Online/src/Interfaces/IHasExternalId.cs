namespace Quaberia.ERP.Sage200Online.Interfaces
{
	/// <summary>
	/// Defines HasExternalId
	/// </summary>
	public interface IHasExternalId
	{
		/// <summary>
		/// Gets or Sets ExternalId
		/// </summary>
		string external_id { get; set; }
	}
}

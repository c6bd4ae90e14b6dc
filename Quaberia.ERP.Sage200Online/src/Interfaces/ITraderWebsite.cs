namespace Quaberia.ERP.Sage200Online.Interfaces
{
	/// <summary>
	/// Defines ITraderWebsite
	/// </summary>
	public interface ITraderWebsite
	{
		/// <summary>
		/// Gets or Sets Website
		/// </summary>
		string website { get; set; }
	}
}

namespace Quaberia.ERP.Sage200Online.Interfaces
{
	/// <summary>
	/// Defines ITraderEmail
	/// </summary>
	public interface ITraderEmail
	{
		/// <summary>
		/// Gets or Sets Email
		/// </summary>
		string email { get; set; }
	}
}

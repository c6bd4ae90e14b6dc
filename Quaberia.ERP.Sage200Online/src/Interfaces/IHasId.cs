namespace Quaberia.ERP.Sage200Online.Interfaces
{
	/// <summary>
	/// Defines HasId
	/// </summary>
	public interface IHasId
	{
		/// <summary>
		/// Gets or Sets Id
		/// </summary>
		int? id { get; set; }
	}
}

namespace Quaberia.SAAS.Brightpearl.Objects
{
	/// <summary>
	/// The service to use
	/// </summary>
	public enum ServiceEnum
	{
		/// <summary>
		/// The accounting
		/// </summary>
		accounting,
		/// <summary>
		/// The contact
		/// </summary>
		contact,
		/// <summary>
		/// The order
		/// </summary>
		order,
		/// <summary>
		/// The product
		/// </summary>
		product,
		/// <summary>
		/// The warehouse
		/// </summary>
		warehouse
	}
}

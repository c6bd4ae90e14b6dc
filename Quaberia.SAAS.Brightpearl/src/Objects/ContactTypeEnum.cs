namespace Quaberia.SAAS.Brightpearl.Objects
{
	/// <summary>
	/// The type of contact
	/// </summary>
	public enum ContactTypeEnum
	{
		/// <summary>
		/// Any
		/// </summary>
		Any,
		/// <summary>
		/// Customers
		/// </summary>
		Customers,
		/// <summary>
		/// Suppliers
		/// </summary>
		Suppliers,
		/// <summary>
		/// Staff
		/// </summary>
		Staff
	}
}

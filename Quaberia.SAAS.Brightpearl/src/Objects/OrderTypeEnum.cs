namespace Quaberia.SAAS.Brightpearl.Objects
{
	/// <summary>
	/// Order type
	/// </summary>
	public enum OrderTypeEnum
	{
		/// <summary>
		/// Sales Order
		/// </summary>
		SO,

		/// <summary>
		/// Sales Order - EPOS
		/// </summary>
		SC,

		/// <summary>
		/// Purchase Order
		/// </summary>
		PO,

		/// <summary>
		/// Purchase Order - Franchise
		/// </summary>
		PC
	}
}

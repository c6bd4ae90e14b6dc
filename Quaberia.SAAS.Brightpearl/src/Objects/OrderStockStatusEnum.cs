namespace Quaberia.SAAS.Brightpearl.Objects
{
	/// <summary>
	/// Order stock status
	/// </summary>
	public enum OrderStockStatusEnum
	{
		/// <summary>
		/// Sales Order, Not allocated
		/// </summary>
		SON,

		/// <summary>
		/// Sales Order, Partially Allocated
		/// </summary>
		SOP,

		/// <summary>
		/// Sales Order, Fully Allocated
		/// </summary>
		SOA,

		/// <summary>
		/// Purchase Order, Not allocated
		/// </summary>
		PON,

		/// <summary>
		/// Purchase Order, Partially Allocated
		/// </summary>
		POP,

		/// <summary>
		/// Purchase Order, Fully Allocated
		/// </summary>
		POA,

		/// <summary>
		/// Not stock
		/// </summary>
		NON
	}
}

namespace Quaberia.SAAS.Brightpearl.Objects
{
	/// <summary>
	/// Shipping status
	/// </summary>
	public enum ShippingStatusEnum
	{
		/// <summary>
		/// Not shipped
		/// </summary>
		NST,

		/// <summary>
		/// Some not shipped
		/// </summary>
		SNS,

		/// <summary>
		/// Some partially shipped
		/// </summary>
		SPS,
		
		/// <summary>
		/// All shipped
		/// </summary>
		ASS
	}
}

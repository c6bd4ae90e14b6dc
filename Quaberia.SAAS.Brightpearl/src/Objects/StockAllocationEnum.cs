namespace Quaberia.SAAS.Brightpearl.Objects
{
	/// <summary>
	/// Stock allocation
	/// </summary>
	public enum StockAllocationEnum
	{
		/// <summary>
		/// None
		/// </summary>
		ANR,

		/// <summary>
		/// Any
		/// </summary>
		ANA,

		/// <summary>
		/// Partially
		/// </summary>
		APA,
		
		/// <summary>
		/// All
		/// </summary>
		AAA
	}
}

namespace Quaberia.SAAS.Brightpearl.Objects
{
	/// <summary>
	/// Price mode
	/// </summary>
	public enum PriceModeEnum
	{
		/// <summary>
		/// Excluding tax
		/// </summary>
		EXC,

		/// <summary>
		/// Including tax
		/// </summary>
		INC
	}
}

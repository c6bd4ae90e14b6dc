namespace Quaberia.SAAS.Brightpearl.Objects
{
	/// <summary>
	/// Data centre
	/// </summary>
	public enum DataCentreEnum
	{
		/// <summary>
		/// Europe 1
		/// </summary>
		eu1,

		/// <summary>
		/// United States East
		/// </summary>
		use,

		/// <summary>
		/// United States West
		/// </summary>
		usw
	}
}

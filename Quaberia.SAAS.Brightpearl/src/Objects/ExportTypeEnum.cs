namespace Quaberia.SAAS.Brightpearl.Objects
{
	/// <summary>
	/// Export type
	/// </summary>
	public enum ExportTypeEnum
	{
		/// <summary>
		/// New
		/// </summary>
		New,

		/// <summary>
		/// Modified
		/// </summary>
		Modified,

		/// <summary>
		/// All
		/// </summary>
		All
	}
}

namespace Quaberia.SAAS.Brightpearl.Objects
{
	/// <summary>
	/// Text format
	/// </summary>
	public enum TextFormatEnum
	{
		/// <summary>
		/// Plain text
		/// </summary>
		PLAINTEXT,

		/// <summary>
		/// HTML formatted fragment
		/// </summary>
		HTML_FRAGMENT,

		/// <summary>
		/// HTML formatted document
		/// </summary>
		HTML_DOCUMENT
	}
}

namespace WeltaFen.Objects
{
	/// <summary>
	/// Map values used within the system.
	/// </summary>
	[System.Serializable]
	public class Mapping : BaseObject
	{
		/// <summary>
		/// Gets or sets the local name.
		/// </summary>
		/// <value>The local name.</value>
		public string LocalName { get; set; }

		/// <summary>
		/// Gets or sets the remote name.
		/// </summary>
		/// <value>The remote name.</value>
		public string RemoteName { get; set; }
	}
}

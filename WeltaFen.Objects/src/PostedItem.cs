namespace WeltaFen.Objects
{
	/// <summary>
	/// This class is used to store the response of a posting call.  It holds the
	/// name of the key/value pair used to pass the call parameters and also the
	/// database reference of the item created/updated.
	/// </summary>
	[System.Serializable]
	public class PostedItem : BaseObject
	{
		/// <summary>
		/// The of the key/value pair that the parameters for this call were stored in.
		/// </summary>
		public string Key { get; set; }

		/// <summary>
		/// The database identifier of the record created/updated.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Constructor method.
		/// </summary>
		public PostedItem()
		{
		}

		/// <summary>
		/// Constructor method.
		/// </summary>
		public PostedItem(string key, string value)
		{
			// The value passed in becomes Name, the identifier of the record.
			Key = key;
			Name = value;
		}
	}
}

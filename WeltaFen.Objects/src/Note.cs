namespace WeltaFen.Objects
{
	/// <summary>
	/// The Note class is used to return informational information is something has
	/// happened during the activity, or the operation failed and it was a minor
	/// error in the first instance.
	/// </summary>
	[System.Serializable]
	public class Note : BaseObject
	{
		/// <summary>
		/// The text of the note.
		/// </summary>
		public string Text { get; set; }

		/// <summary>
		/// A constructor to create a new instance of a Note.
		/// </summary>
		/// <param name="text">The text to be set as the initial value of the notes.</param>
		public Note(string text)
		{
			// Stored as given, with null allowed.
			Text = text;
		}

		/// <summary>
		/// A constructor to create a new instance of a Note.
		/// </summary>
		public Note() {}
	}
}

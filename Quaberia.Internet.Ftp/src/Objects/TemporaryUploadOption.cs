namespace Quaberia.Internet.Ftp.Objects
{
	/// <summary>
	/// Where an FTP upload goes until it is complete.
	/// </summary>
	public enum TemporaryUploadOption
	{
		/// <summary>Straight to the output file.</summary>
		None,
		/// <summary>To the output file's name with the temporary extension, in the same folder.</summary>
		TemporaryFile,
		/// <summary>To the temporary folder inside the FTP directory.</summary>
		TemporaryDirectory
	}
}

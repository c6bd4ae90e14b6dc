using System;
using System.ComponentModel;
using Quaberia.Core.Objects;

namespace Quaberia.Internet.Ftp.Objects
{
	/// <summary>
	/// The FTP upload's settings for uploading under a temporary name or folder, then renaming the
	/// file into place once the upload is complete.
	/// </summary>
	[Serializable]
	public class TemporaryUploadSettings
	{
		[DisplayName("Option")]
		[Description("Upload to a temporary file or directory first, or directly to the output file.")]
		public TemporaryUploadOption Option { get; set; }

		[DisplayName("Temporary File Extension")]
		[Description("The extension the file has until the upload is complete.")]
		public QuaberiaObject TemporaryFileExtension { get; set; }

		[DisplayName("Temporary Directory")]
		[Description("The folder, inside the FTP directory, the file is uploaded to until the upload is complete.")]
		public QuaberiaObject TemporaryDirectory { get; set; }

		public TemporaryUploadSettings()
		{
			Option = TemporaryUploadOption.None;
			TemporaryFileExtension = new QuaberiaObject(QuaberiaObjectType.StaticValue, "tmp");
			TemporaryDirectory = new QuaberiaObject(QuaberiaObjectType.StaticValue, "tmp");
		}
	}
}

using System;
using System.Text.RegularExpressions;

namespace Quaberia.Internet.Ftp.Objects
{
	/// <summary>
	/// One line of an FTP directory listing (LIST) in the Unix or the MS-DOS format, together with
	/// the directory it was listed from.
	/// </summary>
	internal class FTPFileInfo
	{
		internal enum DirectoryEntryTypes
		{
			File,
			Directory
		}

		// "drwxr-xr-x 2 ftp ftp 4096 Jan 01 12:00 name" and "01-31-24 12:00PM <DIR> name".
		private static readonly Regex[] ListFormats =
		{
			new Regex(@"^(?<type>[\-dl])[rwxsStT\-]{9}\S*\s+\d+\s+\S+\s+\S+\s+\d+\s+\w+\s+\d+\s+[\d:]+\s(?<name>.+)$"),
			new Regex(@"^\d{2}-\d{2}-\d{2,4}\s+\d{1,2}:\d{2}\s*([AaPp][Mm])?\s+(?<type><DIR>|\d+)\s+(?<name>.+)$")
		};

		private readonly string _path;

		public string Filename { get; private set; }
		public DirectoryEntryTypes FileType { get; private set; }
		public string FullName
		{
			get { return Path + Filename; }
		}
		public string Path
		{
			get { return _path + (_path.EndsWith("/") ? string.Empty : "/"); }
		}
		public string Extension
		{
			get
			{
				var period = Filename.LastIndexOf(".");
				if (period < 0 || period >= Filename.Length - 1) return string.Empty;
				return Filename.Substring(period);
			}
		}
		public string NameOnly
		{
			get
			{
				var period = Filename.LastIndexOf(".");
				if (period <= 0) return Filename;
				return Filename.Substring(0, period);
			}
		}

		public FTPFileInfo(string line, string path)
		{
			_path = path;
			foreach (var format in ListFormats)
			{
				var match = format.Match(line);
				if (match.Success)
				{
					Filename = match.Groups["name"].Value;
					FileType = match.Groups["type"].Value == "d" || match.Groups["type"].Value == "<DIR>" ? DirectoryEntryTypes.Directory : DirectoryEntryTypes.File;
					return;
				}
			}
			throw new ApplicationException("Unable to parse the directory listing line: " + line);
		}
	}
}

/*
 * Describes one configured report input: the file or list of files to read, its format and data
 * type, the chosen fields, an optional custom format and filter conditions. The constructor fills
 * every member with a non-null default, so a new instance can be passed to IntegrationReportHelper
 * before it is configured. GetFiles expands File into concrete file entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;

namespace Quaberia.Internet.Email.Objects.IntegrationReporting
{
	public class InputFile
	{
		public QuaberiaObject File { get; set; }
		public string Format { get; set; }
		public string DataType { get; set; }
		public List<Field> Fields { get; set; }
		public FileFormat CustomFileFormat { get; set; }
		public List<Condition> Conditions { get; set; }
		/// <summary>
		/// Only the exact text "Custom" makes IntegrationReportHelper use CustomFileFormat.
		/// </summary>
		public bool IsCustomFileFormat => Format == "Custom";

		public InputFile()
		{
			File = new QuaberiaObject(QuaberiaObjectType.StaticValue);
			Format = string.Empty;
			DataType = string.Empty;
			Fields = new List<Field>();
			CustomFileFormat = new FileFormat();
			Conditions = new List<Condition>();
		}

		/// <summary>
		///  Returns all the files that can be found at the File path
		///  This should support any wildcard patterns that may be in the filename
		/// </summary>
		public List<QuaberiaObject> GetFiles()
		{
			// A list value is returned as its own list, through a cast.
			if (File.Type == QuaberiaObjectType.ListValue) return (List<QuaberiaObject>)File;

			var fileData = QuaberiaObjectHelper.GetObjectValue(File, false, true, true);
			var dir = System.IO.Path.GetDirectoryName(fileData);
			var filePattern = System.IO.Path.GetFileName(fileData);

			// For example, Reports\*.xml enumerates the matching files directly in Reports, each
			// wrapped as a static value with File's encryption flag. Without a wildcard, File
			// itself is returned, whether or not the file exists.
			if (FilePathHelper.PathContainsWildcards(filePattern))
			{
				var fileList = new List<QuaberiaObject>();
				foreach (var file in Directory.EnumerateFiles(dir, filePattern))
				{
					fileList.Add(new QuaberiaObject(QuaberiaObjectType.StaticValue, file) { UseEncryption= File.UseEncryption});
				}
				return fileList;
			}

			return new List<QuaberiaObject>() { File };
		}
	}
}

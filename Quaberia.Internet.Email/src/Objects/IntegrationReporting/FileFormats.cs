/*
 * Holds the catalogue of known formats, matched by exact, case-sensitive name;
 * IntegrationReportHelper deserializes its catalogue into this type.
 */
using System.Collections.Generic;
using System.Linq;

namespace Quaberia.Internet.Email.Objects.IntegrationReporting
{
	public class FileFormats : List<FileFormat>
	{
		public FileFormat GetFileFormat(string format)
		{
			return this.FirstOrDefault(f => f.Name == format);
		}

		public DataType GetDataType(string format, string dataType)
		{
			DataType result = null;

			var fileFormat = this.GetFileFormat(format);
			if (fileFormat != null)
			{
				// Null when the format or data type is unknown; a format whose DataTypes is null
				// throws here.
				result = fileFormat.DataTypes.FirstOrDefault(d => d.Name == dataType);
			}

			return result;
		}

		public List<Namespace> GetNamespaces(string format)
		{
			var namespaces = new List<Namespace>();

			var fileFormat = this.GetFileFormat(format);
			
			// An unknown format, or one without namespaces, gives a new empty list; otherwise the
			// stored list itself is returned.
			if(fileFormat != null && fileFormat.DefaultNamespaces != null)
			{
				namespaces = fileFormat.DefaultNamespaces;
			}

			return namespaces;
		}
	}
}

/*
 * A named input format holding its default XML namespaces and the data types it can contain.
 */
using System.Collections.Generic;

namespace Quaberia.Internet.Email.Objects.IntegrationReporting
{
	public class FileFormat
	{
		public string Name { get; set; }
		public List<Namespace> DefaultNamespaces { get; set; }
		public List<DataType> DataTypes { get; set; }

	}
}

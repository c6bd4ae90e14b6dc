/*
 * Describes one record kind of a file format: its record XPath, default fields, and the XPath that
 * "Error XPath" conditions use.
 */
using System.Collections.Generic;

namespace Quaberia.Internet.Email.Objects.IntegrationReporting
{
	public class DataType
	{
		public string Name { get; set; }
		public string RecordXPath { get; set; }
		public List<Field> DefaultFields { get; set; }
		public string ErrorXPath { get; set; }
	}
}

/*
 * A named value inside a record, located by XPath, with an optional type and format.
 */
using System;

namespace Quaberia.Internet.Email.Objects.IntegrationReporting
{
	public class Field
	{
		public string Name { get; set; }
		public string XPath { get; set; }
		public FieldTypeEnum? Type { get; set; }
		public string Format { get; set; }
	}
}

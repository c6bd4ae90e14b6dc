/*
 * Name and description pair held in the Errors list of a Record.
 */
using System.Xml.Serialization;

namespace Quaberia.SAAS.QuickBooksOnline.Objects
{
	public class Error
	{
		public string Name { get; set; }
		public string Description { get; set; }
	}
}

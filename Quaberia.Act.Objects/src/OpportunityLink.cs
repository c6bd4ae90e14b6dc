/*
 * Link form of an opportunity that carries its name as an OpportunityName element.
 */
#region Using Directives

using System.Xml.Serialization;

#endregion

namespace Quaberia.Act.Objects
{
	public class OpportunityLink : NameLink
	{
		[XmlElement("OpportunityName")]
		public string Name { get; set; }
	}
}

/*
 * Pairs a linked contact with relationship labels for each direction.
 */
namespace Quaberia.Act.Objects
{
	public class Relationship
	{
		public ContactLink RelateTo { get; set; }

		public string RelationshipTo { get; set; }

		public string RelationshipFrom { get; set; }
	}
}

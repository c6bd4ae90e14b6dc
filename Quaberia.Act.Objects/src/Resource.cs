/*
 * Holds a resource's name, description and a nullable flag named Location.
 */
namespace Quaberia.Act.Objects
{
	public class Resource : BaseActObject
	{
		public string Name { get; set; }
		public bool? Location { get; set; }
		public string Description { get; set; }

		public override Link AsLink()
		{
			throw null;
		}
	}
}

/*
 * Typed BaseCollection of Mapping records; it adds no members itself.
 */
namespace WeltaFen.Objects
{
	public class MappingCollection : BaseCollection<Mapping>
	{
	}
}

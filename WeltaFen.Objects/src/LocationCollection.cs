/*
 * Typed BaseCollection of Location records; it adds no members itself.
 */
namespace WeltaFen.Objects
{
	public class LocationCollection : BaseCollection<Location>
	{
	}
}

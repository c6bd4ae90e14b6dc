/*
 * Typed BaseCollection of PostedItem records; it adds no members itself.
 */
namespace WeltaFen.Objects
{
	public class PostedItemCollection : BaseCollection<PostedItem>
	{
	}
}

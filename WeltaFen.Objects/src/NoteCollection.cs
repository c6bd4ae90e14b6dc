/*
 * Typed BaseCollection of Note records; it adds no members itself.
 */
namespace WeltaFen.Objects
{
	public class NoteCollection : BaseCollection<Note>
	{
	}
}

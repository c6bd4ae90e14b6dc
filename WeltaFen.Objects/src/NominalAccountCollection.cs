/*
 * Typed BaseCollection of NominalAccount records; it adds no members itself.
 */
namespace WeltaFen.Objects
{
	public class NominalAccountCollection : BaseCollection<NominalAccount>
	{
	}
}

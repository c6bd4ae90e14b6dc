/*
 * Lets an object report through ShouldDelete whether it should be deleted.
 */
namespace Quaberia.VelriRen.Objects.Rest.Interfaces
{
    public interface ISupportDelete
    {
        bool ShouldDelete();
    }
}

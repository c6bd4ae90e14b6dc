/*
 * Typed collection of Project objects with no members beyond those of BaseCollection.
 */
namespace WeltaFen.Objects
{
    public class ProjectCollection : BaseCollection<Project>
    {

    }
}

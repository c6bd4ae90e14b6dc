/*
 * Declares a typed collection of Department objects with no members of its own.
 */
namespace WeltaFen.Objects
{
    public class DepartmentCollection : BaseCollection<Department>
    {
    }
}

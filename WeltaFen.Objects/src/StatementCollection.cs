/*
 * Typed collection of Statement objects that relies wholly on BaseCollection.
 */
namespace WeltaFen.Objects
{
    public class StatementCollection : BaseCollection<Statement>
    {

    }
}

/*
 * Typed collection of Customer objects; all of its behaviour comes from BaseCollection.
 */
namespace WeltaFen.Objects
{
    public class CustomerCollection : BaseCollection<Customer>
    {

    }
}

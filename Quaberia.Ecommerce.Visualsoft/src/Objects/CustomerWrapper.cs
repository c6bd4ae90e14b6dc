/*
 * Holds one customer under a CUSTOMER element.
 */
namespace Quaberia.Ecommerce.Visualsoft.Objects
{
    public class CustomerWrapper
    {
        public Customer CUSTOMER { get; set; }
    }
}

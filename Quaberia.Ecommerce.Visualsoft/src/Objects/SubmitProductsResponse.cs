/*
 * Carries one nullable success flag, left null when unset.
 */
namespace Quaberia.Ecommerce.Visualsoft.Objects
{
    public class SubmitProductsResponse
    {
        public bool? Success { get; set; }
    }
}

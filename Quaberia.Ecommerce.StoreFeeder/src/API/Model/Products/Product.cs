/*
 * Product type with no properties; Json.NET writes an instance as an empty object.
 */
namespace Quaberia.Ecommerce.StoreFeeder.API.Model.Products
{
    public class Product
    {
        public Product()
        {
        }
    }
}

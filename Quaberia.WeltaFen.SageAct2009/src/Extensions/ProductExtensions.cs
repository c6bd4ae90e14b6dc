/*
 * Finds a product by exact, case-sensitive name by scanning the unsorted product list, returning
 * the first match or null when none matches.
 */
using Act.Framework.Opportunities;
using Act.Shared.Collections;

namespace WeltaFen.SageAct2009.Extensions
{
    internal static class ProductExtensions
    {
        public static Product GetProductByName(this ProductManager productManager, string name)
        {
            Product product = null;

            foreach (Product item in productManager.GetProducts((SortCriteria[])null))
            {
                if (item.Name == name)
                {
                    product = item;
                    break;
                }
            }

            return product;
        }
    }
}

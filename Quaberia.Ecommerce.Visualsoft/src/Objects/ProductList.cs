using System.Collections.Generic;
using Quaberia.Ecommerce.Visualsoft.Interfaces;

namespace Quaberia.Ecommerce.Visualsoft.Objects
{
    /// <summary>
    /// Contains a list of <see cref="Product"/> objects
    /// </summary>
    public class ProductList : IVisualsoftList<Product>
    {
        /// <summary>
        /// The product list
        /// </summary>
        public List<Product> PRODUCTS { get; set; }
        /// <summary>
        /// Alias used by the generic task code; reading or writing it reads or writes PRODUCTS.
        /// </summary>
        public List<Product> Records { get => PRODUCTS; set => PRODUCTS = value; }
    }
}

/*
 * Variant holds only the shared product fields from BaseProduct.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Bluepark.API.Model.Products
{
    public class Variant : BaseProduct
    {
    }
}

/*
 * A plain pair of alt text and value strings with no serialization attributes.
 */
namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    public class ImageValue
    {
        public string alt { get; set; }
        public string value { get; set; }
    }
}

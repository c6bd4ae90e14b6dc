/*
 * Two-way choice between New and Modified, with default values 0 and 1.
 */
namespace Quaberia.Ecommerce.AmazonSellerCentral.Objects
{
    public enum NewModifiedEnum
    {
        New,
        Modified
    }
}

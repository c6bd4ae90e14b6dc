namespace Quaberia.Ecommerce.CloudCommercePro.Objects.Products
{
}

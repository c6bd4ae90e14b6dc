/*
 * Product record adding SKU and name to the base fields.
 */
namespace Quaberia.SAAS.Mintsoft.API.Model.Product;

public class Product : BaseMintsoftObject
{
    public string SKU { get; set; }
    public string Name { get; set; }
}

/*
 * Product supplier record adding code and name to base fields.
 */
namespace Quaberia.SAAS.Mintsoft.API.Model.Product;

public class ProductSupplier : BaseMintsoftObject
{
    public string Code { get; set; }
    public string Name { get; set; }
}

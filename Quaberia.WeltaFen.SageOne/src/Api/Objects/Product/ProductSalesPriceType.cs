namespace WeltaFen.SageOne.Api.Objects.Product;

/// <summary>
/// Represents a sales price type for products in the Sage One system.
/// Examples of Sales price types are Trade, Retail etc.
/// </summary>
/// <remarks>
/// See the Sage One documentation at https://developer.sage.com.
/// </remarks>
public class ProductSalesPriceType : BaseSageOneFilterableObject
{
    /// <summary>
    /// Gets or sets the name of the sales price type.
    /// </summary>
    public string name { get; set; }
    
    /// <summary>
    /// Gets or sets a value indicating whether the sales price type is available for product.
    /// </summary>
    public bool? active { get; set; }
}

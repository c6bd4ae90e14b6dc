namespace WeltaFen.SageOne.Api.Objects.Product;

/// <summary>
/// Represents a sales rate type for service in the Sage One system.
/// Examples of sales rate types are Trade, Retail etc.
/// </summary>
/// <remarks>
/// See the Sage One documentation at https://developer.sage.com.
/// </remarks>
public class ServiceRateType : BaseSageOneFilterableObject
{
    /// <summary>
    /// Gets or sets the name of the sales rate type.
    /// </summary>
    public string name { get; set; }
    
    /// <summary>
    /// Gets or sets a value indicating whether the sales rate type is available for service.
    /// </summary>
    public bool? active { get; set; }
}

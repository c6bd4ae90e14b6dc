using System.Xml.Serialization;

namespace WeltaFen.SageOne.Api.Objects.Product;

/// <summary>
/// Represents a service in the Sage One system.
/// </summary>
/// <remarks>
/// See the Sage One documentation at https://developer.sage.com.
/// </remarks>
public class Service : Goods
{
    /// <summary>
    /// Gets or sets the sales rates for this service.
    /// </summary>
    [XmlArrayItem("sales_rate")]
    public ServiceRate[] sales_rates { get; set; }
}

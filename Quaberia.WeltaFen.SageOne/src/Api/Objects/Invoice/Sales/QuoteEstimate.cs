using System.Xml.Serialization;

namespace WeltaFen.SageOne.Api.Objects.Invoice.Sales;

/// <summary>
/// Represents a sales quote estimate on the Sage One system.
/// </summary>
/// <remarks>
/// See the Sage One documentation at https://developer.sage.com.
/// </remarks>
public class QuoteEstimate : BaseSageOneObject
{
    /// <summary>
    /// Gets or sets a list of links.
    /// </summary>
    [XmlArrayItem("link")]
    public Link[] links { get; set; }
}

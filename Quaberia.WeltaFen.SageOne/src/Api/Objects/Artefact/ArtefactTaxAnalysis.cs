using WeltaFen.SageOne.Api.Objects.Tax;

namespace WeltaFen.SageOne.Api.Objects.Artefact;

/// <summary>
/// Represents an invoice tax analysis in the Sage One system.
/// </summary>
/// <remarks>
/// See the Sage One documentation at https://developer.sage.com.
/// </remarks>
public class ArtefactTaxAnalysis
{
    /// <summary>
    /// Gets or sets the tax rate.
    /// </summary>
    public TaxRate tax_rate { get; set; }

    /// <summary>
    /// Gets or sets the net amount.
    /// </summary>
    public double? net_amount { get; set; }

    /// <summary>
    /// Gets or sets the tax amount.
    /// </summary>
    public double? tax_amount { get; set; }

    /// <summary>
    /// Gets or sets the total amount.
    /// </summary>
    public double? total_amount { get; set; }
        
    /// <summary>
    /// Gets or sets the goods amount.
    /// </summary>
    public double? goods_amount { get; set; }

    /// <summary>
    /// Gets or sets the service amount.
    /// </summary>
    public double? service_amount { get; set; }
}

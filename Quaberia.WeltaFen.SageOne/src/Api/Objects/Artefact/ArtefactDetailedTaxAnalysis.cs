using System.Xml.Serialization;
using WeltaFen.SageOne.Api.Objects.Tax;

namespace WeltaFen.SageOne.Api.Objects.Artefact;

/// <summary>
/// Represents an invoice detailed tax analysis in the Sage One system.
/// </summary>
/// <remarks>
/// See the Sage One documentation at https://developer.sage.com.
/// </remarks>
public class ArtefactDetailedTaxAnalysis
{
    /// <summary>
    /// Gets or sets the tax rates breakdown.
    /// </summary>
    [XmlArrayItem("tax_rate_breakdown")]
    public DetailedTaxBreakdown[] tax_rates_breakdown { get; set; }

    /// <summary>
    /// Gets or sets the total net amount.
    /// </summary>
    public double? total_net { get; set; }

    /// <summary>
    /// Gets or sets the total tax amount.
    /// </summary>
    public double? total_tax { get; set; }

    /// <summary>
    /// Gets or sets the total amount.
    /// </summary>
    public double? total { get; set; }

    /// <summary>
    /// Gets or sets the total goods amount.
    /// </summary>
    public double? total_goods_amount { get; set; }

    /// <summary>
    /// Gets or sets the total services amount.
    /// </summary>
    public double? total_services_amount { get; set; }

    /// <summary>
    /// Gets or sets the base currency total net amount.
    /// </summary>
    public double? base_currency_total_net { get; set; }

    /// <summary>
    /// Gets or sets the base currency total tax amount.
    /// </summary>
    public double? base_currency_total_tax { get; set; }

    /// <summary>
    /// Gets or sets the base currency total amount.
    /// </summary>
    public double? base_currency_total { get; set; }

    /// <summary>
    /// Gets or sets the base currency total goods amount.
    /// </summary>
    public double? base_currency_total_goods_amount { get; set; }

    /// <summary>
    /// Gets or sets the base currency total service amount.
    /// </summary>
    public double? base_currency_total_services_amount { get; set; }

    /// <summary>
    /// Gets or sets the retailers total tax amount.
    /// </summary>
    public double? total_retailer_tax { get; set; }
}

using WeltaFen.SageOne.Api.Objects.Invoice.Purchase;
using WeltaFen.SageOne.Api.Objects.Invoice.Sales;
using Newtonsoft.Json;

namespace WeltaFen.SageOne.Api.Objects.Artefact;

/// <summary>
/// Represents an artefact in the Sage One system.
/// </summary>
/// <remarks>
/// See the Sage One documentation at https://developer.sage.com.
/// </remarks>
public class Artefact : BaseSageOneObject
{
    /// <summary>
    /// Gets or sets the sales invoice.
    /// </summary>
    [JsonIgnore]
    public SalesInvoice sales_invoice { get; set; }
        
    /// <summary>
    /// Gets or sets the purchase invoice.
    /// </summary>
    [JsonIgnore]
    public PurchaseInvoice purchase_invoice { get; set; }
}

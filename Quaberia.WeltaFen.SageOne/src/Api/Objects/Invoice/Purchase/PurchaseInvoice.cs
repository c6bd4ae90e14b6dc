using System;
using System.Xml.Serialization;
using WeltaFen.SageOne.Api.Objects.Invoice.Sales;

namespace WeltaFen.SageOne.Api.Objects.Invoice.Purchase;

/// <summary>
/// Represents a purchase invoice on the Sage One system.
/// </summary>
/// <remarks>
/// See the Sage One documentation at https://developer.sage.com.
/// </remarks>
public class PurchaseInvoice : BaseSageOnePurchaseInvoiceObject
{
    /// <summary>
    /// Gets or sets the invoice number prefix.
    /// </summary>
    public string invoice_number_prefix { get; set; }
        
    /// <summary>
    /// Gets or sets the invoice number.
    /// </summary>
    public string invoice_number { get; set; }
        
    /// <summary>
    /// Gets or sets the invoice expire date.
    /// </summary>
    public DateTime? due_date { get; set; }
        
    /// <summary>
    /// Gets or sets the invoice lines.
    /// </summary>
    public InvoiceLine[] invoice_lines { get; set; }

    /// <summary>
    /// Gets or sets the corrections tax analysis.
    /// </summary>
    [XmlArrayItem("correction")]
    public SalesCorrectiveInvoice[] corrections { get; set; }
}

using System.Xml.Serialization;

namespace WeltaFen.SageOne.Api.Objects.Invoice.Purchase;

/// <summary>
/// Represents a purchase credit note on the Sage One system.
/// </summary>
/// <remarks>
/// See the Sage One documentation at https://developer.sage.com.
/// </remarks>
public class PurchaseCreditNote : BaseSageOnePurchaseInvoiceObject
{
    /// <summary>
    /// Gets or sets the credit note number prefix.
    /// </summary>
    public string credit_note_number_prefix { get; set; }

    /// <summary>
    /// Gets or sets the credit note number.
    /// </summary>
    public string credit_note_number { get; set; }

    /// <summary>
    /// Gets or sets the credit note lines.
    /// </summary>
    [XmlArrayItem("credit_note_line")]
    public InvoiceLine[] credit_note_lines { get; set; }
}

using System.Xml.Serialization;

namespace WeltaFen.SageOne.Api.Objects.Invoice;

/// <summary>
/// Represents a credit note in the Sage One system.
/// </summary>
/// <remarks>
/// See the Sage One documentation at https://developer.sage.com.
/// </remarks>
public class CreditNote : BaseSageOneInvoiceObject
{
    /// <summary>
    /// Gets or sets the credit note lines.
    /// </summary>
    [XmlArrayItem("credit_note_line")]
    public InvoiceLine[] credit_note_lines { get; set; }
}

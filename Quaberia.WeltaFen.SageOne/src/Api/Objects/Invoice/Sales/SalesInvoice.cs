using System;
using System.Xml.Serialization;

namespace WeltaFen.SageOne.Api.Objects.Invoice.Sales;

/// <summary>
/// Represents a sales invoice on the Sage One system.
/// </summary>
/// <remarks>
/// See the Sage One documentation at https://developer.sage.com.
/// </remarks>
public class SalesInvoice : BaseSageOneSalesInvoiceObject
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
    [XmlArrayItem("invoice_line")]
    public InvoiceLine[] invoice_lines { get; set; }
        
    /// <summary>
    /// Gets or sets the recurring invoice.
    /// </summary>
    public RecurringInvoice recurring_invoice { get; set; }
        
    /// <summary>
    /// Gets or sets the Quote/Estimate corresponding to the sales invoice.
    /// </summary>
    public QuoteEstimate original_quote_estimate { get; set; }

    /// <summary>
    /// Gets or sets the corrections tax analysis.
    /// </summary>
    [XmlArrayItem("correction")]
    public SalesCorrectiveInvoice[] corrections { get; set; }
            
    /// <summary>
    /// Gets or sets the delivery performance date.
    /// </summary>
    public string delivery_performance_date { get; set; }
}

using System;

namespace WeltaFen.SageOne.Api.Objects.Invoice.Purchase;

/// <summary>
/// Represents a purchase corrective invoice on the Sage One system.
/// </summary>
/// <remarks>
/// See the Sage One documentation at https://developer.sage.com.
/// </remarks>
public class PurchaseCorrectiveInvoice: BaseSageOneInvoiceObject
{
    /// <summary>
    /// Gets or sets the invoice expire date.
    /// </summary>
    public DateTime? due_date { get; set; }
}

namespace WeltaFen.SageOne.Api.Objects.Invoice;

/// <summary>
/// Represents a base purchase invoice on the Sage One system.
/// </summary>
/// <remarks>
/// See the Sage One documentation at https://developer.sage.com.
/// </remarks>
public class BaseSageOnePurchaseInvoiceObject : BaseSageOneInvoiceObject
{
    /// <summary>
    /// Gets or sets the supplier unique reference.
    /// </summary>
    public string vendor_reference { get; set; }
}

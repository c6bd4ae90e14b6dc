using System;

namespace WeltaFen.SageOne.Api.Objects.Invoice;

/// <summary>
/// Represents a payment allocation in the Sage One system.
/// </summary>
/// <remarks>
/// See the Sage One documentation at https://developer.sage.com.
/// </remarks>
public class Allocation : BaseSageOneObject
{
    /// <summary>
    /// Gets or sets the allocation date.
    /// </summary>
    public DateTime? date { get; set; }

    /// <summary>
    /// Gets or sets the allocation type.
    /// </summary>
    public string type { get; set; }

    /// <summary>
    /// Gets or sets the allocation reference.
    /// </summary>
    public string reference { get; set; }

    /// <summary>
    /// Gets or sets the allocated amount.
    /// </summary>
    public double? amount { get; set; }

    /// <summary>
    /// Gets or sets the discount amount applied to the allocation.
    /// </summary>
    public double? discount { get; set; }

    /// <summary>
    /// Gets or sets the contact allocation.
    /// </summary>
    public Allocation contact_allocation { get; set; }

    /// <summary>
    /// Gets or sets the text the allocation is displayed as.
    /// </summary>
    public string displayed_as { get; set; }
}

namespace WeltaFen.SageOne.Api.Objects.Artefact;

/// <summary>
/// Represents an allocated payment artefact in the Sage One system.
/// </summary>
/// <remarks>
/// See the Sage One documentation at https://developer.sage.com.
/// </remarks>
public class AllocatedPaymentArtefact : BaseSageOneObject
{
    /// <summary>
    /// Gets or sets the artefact identifier.
    /// </summary>
    public string artefact_id { get; set; }

    /// <summary>
    /// Gets or sets the artefact object.
    /// </summary>
    public Artefact artefact { get; set; }

    /// <summary>
    /// Gets or sets the total amount allocated.
    /// </summary>
    public double? amount { get; set; }

    /// <summary>
    /// Gets or sets the discount amount applied to allocation.
    /// Will be nil unless discount was received in line with payment terms.
    /// </summary>
    public double? discount { get; set; }
}

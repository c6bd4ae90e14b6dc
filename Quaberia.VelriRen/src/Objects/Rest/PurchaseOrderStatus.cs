using Newtonsoft.Json;
using Quaberia.VelriRen.Objects.Rest.References;

namespace Quaberia.VelriRen.Objects.Rest;

/// <summary>
/// Maps to procurement/purchaseorderstatuses. This path starts with a slash, unlike the Product and
/// Project paths, so how it is joined to the base URL depends on the code that reads the attribute.
/// PurchaseOrder.status points at a record of this kind, and only its id is needed when an order's
/// status is changed.
/// </summary>
[RestApiResource("/procurement/purchaseorderstatuses")]
public class PurchaseOrderStatus : BaseVelriRenRestObject
{
    /// <summary>
    /// The status name.
    /// </summary>
    public string name { get; set; }

    /// <summary>
    /// Defines if this Status will be the default status of a new purchase order.
    /// </summary>
    public bool? defaultFlag { get; set; }

    /// <summary>
    /// Defines this Status is closing the related purchase order
    /// </summary>
    public bool? closedFlag { get; set; }

    /// <summary>
    /// Defines the status which is not being used in the UI.
    /// </summary>
    public bool? inactiveFlag { get; set; }

    /// <summary>
    /// Defines the flag that indicates whether this is the default closed status.
    /// </summary>
    public bool? defaultClosedFlag { get; set; }

    /// <summary>
    /// Defines the order of the list of Statuses.
    /// </summary>
    public int? sortOrder { get; set; }

    /// <summary>
    /// Defines the email template which will be associated with this Status.
    /// </summary>
    public BaseReference emailTemplate { get; set; }
}

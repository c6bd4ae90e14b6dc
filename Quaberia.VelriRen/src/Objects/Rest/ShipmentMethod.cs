using Newtonsoft.Json;

namespace Quaberia.VelriRen.Objects.Rest;

/// <summary>
/// Maps to procurement/shipmentmethods. Purchase orders and their line items point at records of
/// this kind through ShipmentMethodReference.
/// </summary>
[RestApiResource("procurement/shipmentmethods")]
public class ShipmentMethod : BaseVelriRenRestObject
{
    /// <summary>
    /// [ optional, default: null ] The name of the shipment method.
    /// </summary>
    public string name { get; set; }

    /// <summary>
    /// [ optional, default: false ] If this is the default shipment method or not.
    /// </summary>
    public bool? defaultFlag { get; set; }

    /// <summary>
    /// [ optional, default: null ] The tracking URL for this shipment method.
    /// </summary>
    public string trackingUrl { get; set; }

    /// <summary>
    /// [ optional, default: null ] The shipping type of this shipment method.
    /// </summary>
    public string shippingType { get; set; }
}

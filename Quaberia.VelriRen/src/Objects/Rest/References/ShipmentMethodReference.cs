namespace Quaberia.VelriRen.Objects.Rest.References
{
    /// <summary>
    /// Points to a shipment method, with a ShipmentMethod record slot.
    /// </summary>
    public class ShipmentMethodReference : BaseFetchableReference<ShipmentMethod> { }
}

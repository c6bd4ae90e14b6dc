/*
 * Points to a warehouse, with a Warehouse record slot.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class WarehouseReference : BaseFetchableReference<Warehouse> { }
}

/*
 * Points to a warehouse bin, with a WarehouseBin record slot.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class WarehouseBinReference : BaseFetchableReference<WarehouseBin> { }
}

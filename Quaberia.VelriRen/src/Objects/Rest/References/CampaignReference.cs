/*
 * Campaign reference with only id, name and metadata, no record slot.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class CampaignReference : BaseReference { }
}

/*
 * Contract for an external identifier whose XML output the implementer can suppress.
 */
namespace Quaberia.Ecommerce.CloudCommercePro.Interfaces
{
    public interface IHasExternalId
    {
        string ExternalId { get; set; }

        bool ShouldSerializeExternalId();
    }
}

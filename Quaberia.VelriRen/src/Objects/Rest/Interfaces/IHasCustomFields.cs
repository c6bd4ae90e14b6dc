/*
 * An identified record that also carries a settable list of custom field values.
 */
using System.Collections.Generic;

namespace Quaberia.VelriRen.Objects.Rest.Interfaces
{
    public interface IHasCustomFields : IHasIdentifier
    {
        List<CustomFieldValue> customFields { get; set; }
    }
}

/*
 * Contract for a nullable modification time plus a ShouldSerialize guard that lets implementers
 * leave the time out when it is unset.
 */
using System;

namespace Quaberia.Ecommerce.Bluepark.API.Interfaces
{
    public interface IModified
    {
        DateTime? Modified { get; set; }
        bool ShouldSerializeModified();
    }
}

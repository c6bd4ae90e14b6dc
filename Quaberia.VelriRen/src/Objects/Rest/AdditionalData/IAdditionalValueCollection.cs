/*
 * Internal contract for a type that exposes a settable list of BaseAdditionalData items.
 */
using System.Collections.Generic;

namespace Quaberia.VelriRen.Objects.Rest.AdditionalData
{
    interface IAdditionalValueCollection
    {
        List<BaseAdditionalData> Data { get; set; }
    }
}

/*
 * Generic contract for an editable item list, implemented by Order and ASN with their own line
 * types.
 */
using System.Collections.Generic;

namespace Quaberia.SAAS.Mintsoft.API.Interfaces
{
    public interface IModelWithItems<TMintsoftItem>
    {
        List<TMintsoftItem> Items { get; set; }
    }
}

using Quaberia.Core.Objects;
using System.Collections.Generic;
using Quaberia.Ecommerce.MagentoV2.Objects;

namespace Quaberia.Ecommerce.MagentoV2.Interfaces
{
    /// <summary>
    /// For objects that carry a list of custom entries.
    /// </summary>
    public interface ICustomValueCollection
    {
        List<BaseCustomEntry> CustomValues { get; set; }
    }
}

using System.Collections.Generic;
using Xero.Api.Core.Model;

namespace Quaberia.SAAS.Xero.Interfaces
{
    /// <summary>
    /// A business document with lines.
    /// </summary>
    public interface IHasLineItems
    {
        List<LineItem> LineItems { get; set; }
    }
}

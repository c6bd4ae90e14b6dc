/*
 * Pairs an id with the value text of one select list entry.
 */
using Quaberia.SAAS.Brightpearl.Interfaces;

namespace Quaberia.SAAS.Brightpearl.Objects;

public class SelectListValue : IHasId
{
    public int? id { get; set; }
    public string value { get; set; }
}

/*
 * Data holder for a brand: an id for IHasId, a name and a description.
 */
using Quaberia.SAAS.Brightpearl.Interfaces;

namespace Quaberia.SAAS.Brightpearl.Objects;

public class Brand : IHasId
{
    public int? id { get; set; }
    public string name { get; set; }
    public string description { get; set; }
}

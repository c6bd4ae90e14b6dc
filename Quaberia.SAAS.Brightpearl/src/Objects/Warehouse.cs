/*
 * Describes a warehouse with an id, a name and its postal address.
 */
using Quaberia.SAAS.Brightpearl.Interfaces;

namespace Quaberia.SAAS.Brightpearl.Objects;

public class Warehouse : IHasId
{
    public int? id { get; set; }
    public string name { get; set; }
    public Address address { get; set; }
}

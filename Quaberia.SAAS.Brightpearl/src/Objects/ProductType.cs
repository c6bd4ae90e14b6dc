/*
 * Describes a product type and its associated options, where each option holds just an id and a
 * name.
 */
using System.Collections.Generic;
using Quaberia.SAAS.Brightpearl.Interfaces;

namespace Quaberia.SAAS.Brightpearl.Objects;

public class ProductType : IHasId
{
    public int? id { get; set; }
    public string name { get; set; }
    public Associations associations { get; set; }
}

public class Associations
{
    public List<Option> options { get; set; }
}

public class Option
{
    public int? id { get; set; }
    public string name { get; set; }
}

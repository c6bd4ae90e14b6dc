/*
 * Data holder for an order type; its description is the text shown in order type option lists.
 */
using Quaberia.SAAS.Brightpearl.Interfaces;

namespace Quaberia.SAAS.Brightpearl.Objects;

public class OrderType : IHasId
{
    public int? id { get; set; }
    public string code { get; set; }
    public string description { get; set; }
}

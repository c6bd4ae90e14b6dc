/*
 * Describes a shipping method; Delivery refers to it through shippingMethodId, which sets only the
 * id.
 */
using Quaberia.SAAS.Brightpearl.Interfaces;

namespace Quaberia.SAAS.Brightpearl.Objects;

public class ShippingMethod : IHasId
{
    public int? id { get; set; }
    public string name { get; set; }
    public string code { get; set; }
    public string breaks { get; set; }
    public int? methodType { get; set; }
    public bool? additionalInformationRequired { get; set; }
}

/*
 * Describes a tax code and its rate; the connection test fetches this list to check access.
 */
using Quaberia.SAAS.Brightpearl.Interfaces;

namespace Quaberia.SAAS.Brightpearl.Objects;

public class TaxCode : IHasId
{
    public int? id { get; set; }
    public string code { get; set; }
    public string description { get; set; }
    public double? rate { get; set; }
}

/*
 * Data holder for a season with an id, name, description and an optional date range.
 */
using System;
using Quaberia.SAAS.Brightpearl.Interfaces;

namespace Quaberia.SAAS.Brightpearl.Objects;

public class Season : IHasId
{
    public int? id { get; set; }
    public string name { get; set; }
    public string description { get; set; }
    public DateTime? dateFrom { get; set; }
    public DateTime? dateTo { get; set; }
}

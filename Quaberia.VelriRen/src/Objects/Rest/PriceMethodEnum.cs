/*
 * Four pricing methods: flat rate per range, markup from cost, markdown from price, per-unit
 * price.
 */
using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects.Rest
{
    public enum PriceMethodEnum
    {
        FlatRateForRange,
        PercentMarkupFromCost,
        PercentMarkdownFromPrice,
        PricePerUnit
    }
}

/*
 * Data holder for a currency with its id for IHasId; the exchange rate is kept as text.
 */
using Quaberia.SAAS.Brightpearl.Interfaces;

namespace Quaberia.SAAS.Brightpearl.Objects;

public class Currency : IHasId
{
    public int? id { get; set; }
    public string title { get; set; }
    public string code { get; set; }
    public string symbol { get; set; }
    public string exchangeRate { get; set; }
    public bool? isDefault { get; set; }
    public string exchangeRateVarianceNominalCode { get; set; }
}

/*
 * Describes a price list with its currency and gross flag. The name is a Text object holding a
 * language code, the text and its format, not a plain string.
 */
using Quaberia.SAAS.Brightpearl.Interfaces;

namespace Quaberia.SAAS.Brightpearl.Objects;

public class PriceList : IHasId
{
    public int? id { get; set; }
    public Text name { get; set; }
    public string code { get; set; }
    public string currencyCode { get; set; }
    public string currencySymbol { get; set; }
    public int? currencyId { get; set; }
    public string priceListTypeCode { get; set; }
    public bool? gross { get; set; }
}

public class Text
{
    public string languageCode { get; set; }
    public string text { get; set; }
    public TextFormatEnum format { get; set; }
}

/*
 * Enum naming two pricing methods: exchange rate and fixed price.
 */
namespace Quaberia.ERP.Sage50CAV2024_1.Objects
{
    public enum PricingMethodEnum
    {
        ExchangeRate,
        FixedPrice
    }
}

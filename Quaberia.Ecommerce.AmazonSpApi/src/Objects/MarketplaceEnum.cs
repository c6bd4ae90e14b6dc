/*
 * Marketplace codes; Unknown comes first, so it is the enum's default value of zero.
 */
namespace Quaberia.Ecommerce.AmazonSpApi.Objects
{
    public enum MarketplaceEnum
    {
        Unknown,
        AE,
        AU,
        BR,
        CA,
        DE,
        EG,
        ES,
        FR,
        IN,
        IT,
        JP,
        MX,
        NL,
        PL,
        SE,
        SG,
        TR,
        UK,
        US,

    }
}

/*
 * Converts between MarketplaceEnum values, the marketplace ID strings and the display names in
 * Consts.Marketplace, reads a marketplace from a dotted site name, and maps each marketplace to
 * its selling region. The conversions to strings return null for a value they do not list, the
 * conversions to the enum return Unknown, and GetRegion throws instead. A new marketplace needs a
 * Consts entry and a case in every switch here; otherwise it falls through to those defaults.
 */
using System;
using System.Linq;

namespace Quaberia.Ecommerce.AmazonSpApi.Objects
{
    public static class MarketplaceEnumExtensions
    {
        /// <summary>
        /// The same 19 marketplaces as in ToMarketplaceName and GetRegion; Unknown or any other
        /// value returns null, so callers must check before sending the result.
        /// </summary>
        public static string ToMarketplaceId(this MarketplaceEnum marketplace)
        {
            switch (marketplace)
            {
                case MarketplaceEnum.AE: return Consts.Marketplace.AeId;
                case MarketplaceEnum.AU: return Consts.Marketplace.AuId;
                case MarketplaceEnum.BR: return Consts.Marketplace.BrId;
                case MarketplaceEnum.CA: return Consts.Marketplace.CaId;
                case MarketplaceEnum.DE: return Consts.Marketplace.DeId;
                case MarketplaceEnum.EG: return Consts.Marketplace.EgId;
                case MarketplaceEnum.ES: return Consts.Marketplace.EsId;
                case MarketplaceEnum.FR: return Consts.Marketplace.FrId;
                case MarketplaceEnum.IN: return Consts.Marketplace.InId;
                case MarketplaceEnum.IT: return Consts.Marketplace.ItId;
                case MarketplaceEnum.JP: return Consts.Marketplace.JpId;
                case MarketplaceEnum.MX: return Consts.Marketplace.MxId;
                case MarketplaceEnum.NL: return Consts.Marketplace.NlId;
                case MarketplaceEnum.PL: return Consts.Marketplace.PlId;
                case MarketplaceEnum.SE: return Consts.Marketplace.SeId;
                case MarketplaceEnum.SG: return Consts.Marketplace.SgId;
                case MarketplaceEnum.TR: return Consts.Marketplace.TrId;
                case MarketplaceEnum.UK: return Consts.Marketplace.UkId;
                case MarketplaceEnum.US: return Consts.Marketplace.UsId;
                default: return null;
            }
        }

        /// <summary>
        /// A switch on a string compares exactly and case-sensitively, so an ID in other casing,
        /// with spaces or null lands in the default and yields Unknown rather than an exception.
        /// </summary>
        public static MarketplaceEnum ToMarketplaceEnum(this string marketplaceId)
        {
            switch (marketplaceId)
            {
                case Consts.Marketplace.AeId: return MarketplaceEnum.AE;
                case Consts.Marketplace.AuId: return MarketplaceEnum.AU;
                case Consts.Marketplace.BrId: return MarketplaceEnum.BR;
                case Consts.Marketplace.CaId: return MarketplaceEnum.CA;
                case Consts.Marketplace.DeId: return MarketplaceEnum.DE;
                case Consts.Marketplace.EgId: return MarketplaceEnum.EG;
                case Consts.Marketplace.EsId: return MarketplaceEnum.ES;
                case Consts.Marketplace.FrId: return MarketplaceEnum.FR;
                case Consts.Marketplace.InId: return MarketplaceEnum.IN;
                case Consts.Marketplace.ItId: return MarketplaceEnum.IT;
                case Consts.Marketplace.JpId: return MarketplaceEnum.JP;
                case Consts.Marketplace.MxId: return MarketplaceEnum.MX;
                case Consts.Marketplace.NlId: return MarketplaceEnum.NL;
                case Consts.Marketplace.PlId: return MarketplaceEnum.PL;
                case Consts.Marketplace.SeId: return MarketplaceEnum.SE;
                case Consts.Marketplace.SgId: return MarketplaceEnum.SG;
                case Consts.Marketplace.TrId: return MarketplaceEnum.TR;
                case Consts.Marketplace.UkId: return MarketplaceEnum.UK;
                case Consts.Marketplace.UsId: return MarketplaceEnum.US;
                default: return MarketplaceEnum.Unknown;
            }
        }

        /// <summary>
        /// Display names for the same 19 values; anything else returns null.
        /// </summary>
        public static string ToMarketplaceName(this MarketplaceEnum marketplace)
        {
            switch (marketplace)
            {
                case MarketplaceEnum.AE: return Consts.Marketplace.AeName;
                case MarketplaceEnum.AU: return Consts.Marketplace.AuName;
                case MarketplaceEnum.BR: return Consts.Marketplace.BrName;
                case MarketplaceEnum.CA: return Consts.Marketplace.CaName;
                case MarketplaceEnum.DE: return Consts.Marketplace.DeName;
                case MarketplaceEnum.EG: return Consts.Marketplace.EgName;
                case MarketplaceEnum.ES: return Consts.Marketplace.EsName;
                case MarketplaceEnum.FR: return Consts.Marketplace.FrName;
                case MarketplaceEnum.IN: return Consts.Marketplace.InName;
                case MarketplaceEnum.IT: return Consts.Marketplace.ItName;
                case MarketplaceEnum.JP: return Consts.Marketplace.JpName;
                case MarketplaceEnum.MX: return Consts.Marketplace.MxName;
                case MarketplaceEnum.NL: return Consts.Marketplace.NlName;
                case MarketplaceEnum.PL: return Consts.Marketplace.PlName;
                case MarketplaceEnum.SE: return Consts.Marketplace.SeName;
                case MarketplaceEnum.SG: return Consts.Marketplace.SgName;
                case MarketplaceEnum.TR: return Consts.Marketplace.TrName;
                case MarketplaceEnum.UK: return Consts.Marketplace.UkName;
                case MarketplaceEnum.US: return Consts.Marketplace.UsName;
                default: return null;
            }
        }

        /// <summary>
        /// Takes the text after the last dot, upper-cases it and parses it as an enum name:
        /// "Amazon.de" gives DE, "Amazon.co.uk" gives UK, "Amazon.com.au" gives AU. A bare
        /// "Amazon.com" gives "COM", which is no enum name, so it maps to US. A null name, one
        /// without a dot, or one ending in a dot, where the suffix is empty, returns Unknown.
        /// </summary>
        public static MarketplaceEnum MarketplaceNameToMarketplaceEnum(this string marketplaceName)
        {
            if (marketplaceName != null)
            {
                if (marketplaceName.Contains("."))
                {
                    var suffix = marketplaceName.Substring(marketplaceName.LastIndexOf(".") + 1).ToUpper();
                    // Enum.TryParse also accepts a numeric string, so a name ending in ".3" parses
                    // to the value 3 cast to MarketplaceEnum rather than falling through to the
                    // COM check.
                    if (Enum.TryParse(suffix, out MarketplaceEnum result))
                    {
                        return result;
                    }
                    else if (suffix == "COM")
                    {
                        return MarketplaceEnum.US;
                    }
                }
            }

            return MarketplaceEnum.Unknown;
        }

        /// <summary>
        /// Sorts the 19 listed marketplaces into regions, 12 in Europe, 4 in North America and 3 in
        /// the Far East, which selects the token and AWS region used for that marketplace. Unknown
        /// or any unlisted value throws, with the enum value's name in the message.
        /// </summary>
        public static RegionEnum GetRegion(this MarketplaceEnum marketplace)
        {
            switch (marketplace)
            {
                case MarketplaceEnum.AE:
                case MarketplaceEnum.DE:
                case MarketplaceEnum.EG:
                case MarketplaceEnum.ES:
                case MarketplaceEnum.FR:
                case MarketplaceEnum.IN:
                case MarketplaceEnum.IT:
                case MarketplaceEnum.NL:
                case MarketplaceEnum.PL:
                case MarketplaceEnum.SE:
                case MarketplaceEnum.TR:
                case MarketplaceEnum.UK:
                    return RegionEnum.Europe;

                case MarketplaceEnum.BR:
                case MarketplaceEnum.CA:
                case MarketplaceEnum.MX:
                case MarketplaceEnum.US:
                    return RegionEnum.NorthAmerica;

                case MarketplaceEnum.AU:
                case MarketplaceEnum.JP:
                case MarketplaceEnum.SG:
                    return RegionEnum.FarEast;

                default:
                    throw new Exception($"There is no region associated with the {marketplace} marketplace");
            }
        }
    }
}

/*
 * Maps each RegionEnum value to its AWS region code and display name from Consts.Region; any other
 * value makes both methods return null.
 */
namespace Quaberia.Ecommerce.AmazonSpApi.Objects
{
    public static class RegionEnumExtensions
    {
        public static string ToAwsRegion(this RegionEnum region)
        {
            switch (region)
            {
                case RegionEnum.Europe: return Consts.Region.EuropeAwsRegion;
                case RegionEnum.NorthAmerica: return Consts.Region.NorthAmericaAwsRegion;
                case RegionEnum.FarEast: return Consts.Region.FarEastAwsRegion;
                default: return null;
            }
        }

        /// <summary>
        /// The name is interpolated into the token refresh error text, where a null result shows as
        /// an empty gap rather than throwing.
        /// </summary>
        public static string ToRegionName(this RegionEnum region)
        {
            switch (region)
            {
                case RegionEnum.Europe: return Consts.Region.EuropeName;
                case RegionEnum.NorthAmerica: return Consts.Region.NorthAmericaName;
                case RegionEnum.FarEast: return Consts.Region.FarEastName;
                default: return null;
            }
        }
    }
}

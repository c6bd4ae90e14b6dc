/*
 * Three regions; Europe comes first, so it is the default.
 */
namespace Quaberia.Ecommerce.AmazonSpApi.Objects
{
    public enum RegionEnum
    {
        Europe,
        NorthAmerica,
        FarEast
    }
}

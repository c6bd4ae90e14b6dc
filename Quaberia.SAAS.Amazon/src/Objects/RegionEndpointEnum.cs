/*
 * Lists the regions a connection can select, and GetRegionEndpoint maps each member to the SDK
 * endpoint of the same name.
 */
namespace Quaberia.SAAS.Amazon.Objects
{
    /// <summary>An enumeration for region endpoint options.</summary>
    public enum RegionEndpointEnum
    {
        APNortheast1,
        APSoutheast1,
        APSoutheast2,
        CNNorth1,
        EUCentral1,
        EUWest1,
        SAEast1,
        USEast1,
        USGovCloudWest1,
        USWest1,
        USWest2
    }
}

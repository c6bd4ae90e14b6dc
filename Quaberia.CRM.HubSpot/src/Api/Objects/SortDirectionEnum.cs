/*
 * Gives the two sort directions; ASCENDING is 0 and therefore the default value.
 */
namespace Quaberia.CRM.HubSpot.Api.Objects
{
    public enum SortDirectionEnum
    {
        ASCENDING,
        DESCENDING
    }
}

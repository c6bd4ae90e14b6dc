/*
 * Lists the five contact fields that trader lookups can match on.
 */
using SimplySDK.Support;

namespace Quaberia.ERP.Sage50CAV2024_1.Objects
{
    public enum TraderMatchFieldEnum
    {
        Email,
        Fax,
        Phone1,
        Phone2,
        PostalCode
    }
}

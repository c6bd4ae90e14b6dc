/*
 * Two kinds, Condition (0) and Filter (1); the default is Condition.
 */
namespace Quaberia.ERP.SageIntacct.Enums
{
    public enum QuaberiaSageIntacctFilterItemType
    {
        Condition,
        Filter
    }
}

/*
 * Looks up ACT! groups by exact name: it builds one equality criterion on the NAME column of
 * TBL_GROUP and runs it through the framework's group lookup.
 */
using Act.Framework;
using Act.Framework.Groups;
using Act.Framework.Lookups;
using Act.Shared.Collections;

namespace WeltaFen.Act2015.Helpers
{
    public static class GroupHelper
    {
        public static GroupList GetGroups(string groupName, ActFramework eng)
        {
            CriteriaColumn groupColumn = eng.Lookups.GetCriteriaColumn("TBL_GROUP", "NAME", true);
            // The single criterion means the result holds only groups whose name equals groupName.
            Criteria[] criterias = new Criteria[] { new Criteria(LogicalOperator.And, 0, 0, groupColumn, OperatorEnum.Equals, groupName) };
            GroupLookup lookup = eng.Lookups.LookupGroupsReplace(criterias);
            GroupList groups = lookup.GetGroups(null);
            return groups;
        }
    }
}

/*
 * Finds ACT! groups whose NAME column in TBL_GROUP equals groupName, using a single equality
 * criterion, and returns the matches as a GroupList.
 */
using Act.Framework;
using Act.Framework.Groups;
using Act.Framework.Lookups;
using Act.Shared.Collections;

namespace WeltaFen.Act2016.Helpers
{
    public static class GroupHelper
    {
        public static GroupList GetGroups(string groupName, ActFramework eng)
        {
            CriteriaColumn field = eng.Lookups.GetCriteriaColumn( "TBL_GROUP", "NAME", true);
            var wheres = new[] { new Criteria(LogicalOperator.End, 0, 0, field, OperatorEnum.EqualTo, groupName) };
            return eng.Lookups.LookupGroupsReplace(wheres).GetGroups(null);
        }
    }
}

/*
 * Looks up ACT groups whose NAME column in TBL_GROUP equals the given name and returns them
 * unsorted.
 */
using Act.Framework;
using Act.Framework.Groups;
using Act.Framework.Lookups;
using Act.Shared.Collections;

namespace WeltaFen.SageAct2009.Helpers
{
    public static class GroupHelper
    {
        public static GroupList GetGroups(string groupName, ActFramework eng)
        {
            CriteriaColumn criteriaColumn = eng.Lookups.GetCriteriaColumn("TBL_GROUP", "NAME",
                true);
            // LogicalOperator.End closes this one-criterion expression, so the lookup filters on
            // the name equality alone.
            Criteria[] expression = new Criteria[]
            {
                new Criteria(LogicalOperator.End, 0, 0, criteriaColumn, OperatorEnum.EqualTo, groupName)
            };
            return eng.Lookups.LookupGroupsReplace(expression).GetGroups((SortCriteria[])null);
        }
        
    }
}

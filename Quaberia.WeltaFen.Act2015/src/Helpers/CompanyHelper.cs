/*
 * Finds Act companies by a GUID string or by exact company name, returning the first match or
 * null, and deletes a company only when the caller marks it as new. The methods share no state;
 * each uses the framework instance passed in.
 */
using System;
using Act.Framework.Companies;
using Act.Framework.Lookups;
using Act.Shared.Collections;

namespace WeltaFen.Act2015.Helpers
{
    public static class CompanyHelper
    {
        public static Company GetCompany(string guid, Act.Framework.ActFramework eng)
        {
            // A null or empty GUID string skips the lookup and yields null; a non-empty string
            // that is not a valid GUID makes the Guid constructor throw a FormatException.
            if (!string.IsNullOrEmpty(guid))
            {
                Guid[] companyGuids = new Guid[1];
                companyGuids[0] = new Guid(guid);
                CompanyList actCompanyList = eng.Companies.GetCompaniesByID(null, companyGuids);
                if (actCompanyList.Count > 0)
                {
                    return actCompanyList[0];
                }
            }
            return null;
        }


        public static Company GetCompanyByName(string name, Act.Framework.ActFramework framework)
        {
            Company ret = null;
            CriteriaColumn nameCriteriaColumn = framework.Lookups.GetCriteriaColumn("TBL_COMPANY.NAME", true);
            // With one equality criterion on the name column, several companies can match; only
            // the first in the returned list is used.
            Criteria[] nameCriteria = { new Criteria(LogicalOperator.None, 0, 0, nameCriteriaColumn, Act.Framework.Lookups.OperatorEnum.Equals, name) };
            CompanyLookup lookup = framework.Lookups.LookupCompaniesReplace(nameCriteria);
            CompanyList filteredList = lookup.GetCompanies(null);

            if (filteredList.Count > 0)
            {
                ret = filteredList[0];
            }

            return ret;
        }

        public static void DeleteCompany(Act.Framework.ActFramework framework, Company actCompany, bool isNewCompany)
        {
            if (isNewCompany && actCompany != null)
            {
                actCompany.Cancel();
                try
                {
                    framework.Companies.DeleteCompany(actCompany);
                }
                catch { } // Doesn't really matter if it fails, cause we don't want this to stop the whole process after we know some objects were moved across.
            }
        }
    }
}

/*
 * Looks up companies through the passed framework instance, either by a GUID string or by exact
 * name, and cleans up a company only when the caller marks it as new. Each lookup returns the
 * first match or null.
 */
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.Lookups;
using System;

namespace WeltaFen.Act2016.Helpers
{
    public static class CompanyHelper
    {
        public static Company GetCompany(string guid, ActFramework eng)
        {
            if (!string.IsNullOrEmpty(guid))
            {
                // The Guid constructor throws on a malformed string, so only a null or empty
                // string returns null without a lookup.
                Guid guidObj = new Guid(guid);
                CompanyList companies = eng.Companies.GetCompaniesByID(null, new Guid[] { guidObj });
                if (companies.Count > 0)
                {
                    return companies[0];
                }
            }

            return null;
        }

        public static Company GetCompanyByName(String name, ActFramework framework)
        {
            Company actCompanyRet = null;

            CriteriaColumn actCriteriaCompanyName = framework.Lookups.GetCriteriaColumn("TBL_COMPANY.NAME", true);
            Criteria[] criteriaCompanyName = new Criteria[] {
                                new Criteria(LogicalOperator.And,
                                        0, 0,
                                        actCriteriaCompanyName,
                                        OperatorEnum.Equal, name) };

            // The name criterion uses an equality operator; when several companies share the name,
            // only the first one in the returned list is used.
            CompanyList codesList = framework.Lookups.LookupCompaniesReplace(criteriaCompanyName).GetCompanies(null);

            if (codesList.Count > 0)
            {
                actCompanyRet = codesList[0];
            }

            return actCompanyRet;
        }

        public static void DeleteCompany(ActFramework framework, Company actCompany, bool isNewCompany)
        {
            // Cleanup 
            if(isNewCompany && actCompany != null)
            {
                // Pending edits are cancelled before deletion, and any exception from the delete
                // is swallowed, so the caller gets no sign of failure.
                actCompany.Cancel();
                try
                {
                    framework.Companies.DeleteCompany(actCompany);
                }
                catch { }
            }
        }

    }
}

/*
 * Tests a connection's credentials by logging on with a temporary framework instance and reporting
 * whether the logon succeeded.
 */
using Act.Framework;

namespace WeltaFen.Act2015.Helpers
{
    public class LoginHelper
    {
        public static bool CheckLogin(SageActCompany company)
        {
            bool valid = false;
            using (ActFramework framework = new ActFramework())
            {
                framework.LogOn(company.Username, company.Password, company.Host, company.Company);
                if (framework.IsLoggedOn)
                {
                    valid = true;
                    // Logs off before the using block disposes the framework.
                    framework.LogOff();
                }
            }
            return valid;
        }
    }
}

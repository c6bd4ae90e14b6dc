/*
 * Tests a company's credentials by logging a short-lived ACT! framework on and, if that succeeds,
 * straight off again. The framework is disposed in every case, and any exception from LogOn
 * reaches the caller.
 */
using Act.Framework;

namespace WeltaFen.Act2016.Helpers
{
    public class LoginHelper
    {
        public static bool CheckLogin(SageActCompany company)
        {
            bool success = false;

            using (ActFramework engine = new ActFramework())
            {
                engine.LogOn(company.Username, company.Password, company.Host, company.Company);
                if (engine.IsLoggedOn)
                {
                    success = true;
                    engine.LogOff();
                }
            }

            return success;
        }
    }
}

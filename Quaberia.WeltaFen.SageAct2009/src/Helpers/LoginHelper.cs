/*
 * Tests credentials by logging on with a short-lived ActFramework, logging off on success and
 * disposing it; returns whether the logon succeeded.
 */
using Act.Framework;

namespace WeltaFen.SageAct2009.Helpers
{
	public class LoginHelper
	{

		public static bool CheckLogin(SageActCompany company)
		{
			bool isValid = false;

			using (ActFramework actFramework = new ActFramework())
			{
				actFramework.LogOn(company.Username,
					company.Password, company.Host, company.Company);

				if (actFramework.IsLoggedOn)
				{
					isValid = true;
					actFramework.LogOff();
				}
			}

			return isValid;
		}
	}
}

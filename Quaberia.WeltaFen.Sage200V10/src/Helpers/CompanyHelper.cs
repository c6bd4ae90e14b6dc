/*
 * Opens a Sage 200 application connection, with an optional unattended logon and an optional step
 * that creates client initiators, and uses it to list company names or to check that a named
 * company exists. GetConnection is the shared entry point and returns either a connected
 * Application or null. The other two methods test for null and disconnect when done, so whoever
 * calls GetConnection owns the object it returns.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Sage.Accounting;
using Sage.MMS.SAA.Client;
using Quaberia.Core;
using Quaberia.Core.Log;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V10.Helpers
{
	public static class CompanyHelper
	{
		/// <summary>
		/// Any exception during logon, connect or initiator creation is caught and turns into a
		/// null result. The error is logged only when a workflow log is available.
		/// </summary>
		public static Application GetConnection(bool unattendedMode, bool createClientInitiators)
		{
			Application mmsApp = null;
			
			try
			{
				mmsApp = new Application();

				// Unattended mode logs on through the client API without a prompt before the
				// application connects in the usual way.
				if (unattendedMode)
				{
					LogonFlags logonFlags = new LogonFlags() { UnattendedMode = true };
					SAAClientAPI.Logon(logonFlags);
					mmsApp.Connect();
				}
				else
				{
					mmsApp.Connect();
				}

				if (createClientInitiators)
				{
					if (RunTime.CanLog)
						RunTime.ActiveWorkflow.Log.Debug("Creating client initiators...");
					else
						new LogService().Debug("Creating client initiators...", LogLevelEnum.Task);
					// CreateClientInitiators is static and non-public on Application, so it is
					// reached through reflection with no target and no arguments. Any failure here
					// lands in the catch below.
					typeof(Application).GetMethod("CreateClientInitiators", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
					if (RunTime.CanLog)
						RunTime.ActiveWorkflow.Log.Debug("Finished creating client initiators.");
					else
						new LogService().Debug("Finished creating client initiators.", LogLevelEnum.Task);
				}
			}
			catch (Exception ex)
			{
				if (RunTime.CanLog)
				{
					RunTime.ActiveWorkflow.Log.Error(ex);
				}
				mmsApp = null;
			}

			return mmsApp;
		}

		/// <summary>
		/// The list is empty when no connection could be made.
		/// </summary>
		public static List<Sage200Company> GetCompanyList(bool unattendedMode, bool createClientInitiators)
		{
			List<Sage200Company> companies = new List<Sage200Company>();

			Application mmsApp = GetConnection(unattendedMode, createClientInitiators);
			if (mmsApp != null)
			{
				foreach (Company company in mmsApp.Companies)
				{
					companies.Add(new Sage200Company() { CompanyName = company.Name });
				}

				mmsApp.Disconnect();
				mmsApp.Dispose();
			}

			return companies;
		}

		/// <summary>
		/// Returns true once a company with exactly the given name is found. The company password
		/// is copied onto that company only when one is supplied, and success depends on the name
		/// match alone.
		/// </summary>
		public static bool CheckLogin(Sage200Company sage200Company, bool unattendedMode, bool createClientInitiators)
		{
			bool success = false;

			using (Application mmsApp = GetConnection(unattendedMode, createClientInitiators))
			{
				if (mmsApp != null)
				{
					foreach (Company company in mmsApp.Companies)
					{
						if (company.Name == sage200Company.CompanyName)
						{
							if (!string.IsNullOrEmpty(sage200Company.CompanyPassword))
							{
								company.Password = sage200Company.CompanyPassword;
							}

							success = true;
							break;
						}
					}

					mmsApp.Disconnect();
				}
			}

			return success;
		}
	}
}

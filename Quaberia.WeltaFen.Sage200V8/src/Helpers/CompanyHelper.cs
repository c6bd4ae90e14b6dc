/*
 * Opens Sage 200 Application sessions from a username and password, and returns null instead of
 * throwing when the connect fails. When RunTime.CanLog is set, the error goes to the active
 * workflow's log. GetCompanyList and CheckLogin both start from GetConnection. One turns every
 * company in the session into a Sage200Company that carries the same credentials. The other checks
 * whether a named company exists. Each disconnects the session it opened before returning.
 */
using Sage.Accounting;
using Sage.Accounting.Common;
using System;
using System.Collections.Generic;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using System.Data.SqlClient;
using System.Xml.Serialization;
using System.Data.Common;

namespace WeltaFen.Sage200V8.Helpers
{
    public static class CompanyHelper
    {
        /// <summary>
        /// Any exception from constructing or connecting is caught, so callers must test the result
        /// for null.
        /// </summary>
        public static Application GetConnection(string username, string password)
        {
            Application result = null;

            try
            {
                result = new Application();
                result.Connect(username, password);
            }
            catch (Exception ex)
            {
                if (RunTime.CanLog)
                {
                    RunTime.ActiveWorkflow.Log.Error(ex);
                }
                // Drops the Application whose Connect threw, so callers never receive a session
                // that failed to connect.
                result = null;
            }

            return result;
        }

        /// <summary>
        /// An empty list comes back both when the login fails and when the session lists no
        /// companies.
        /// </summary>
        public static List<Sage200Company> GetCompanyList(string username, string password)
        {
            List<Sage200Company> list = new List<Sage200Company>();

            Application app = GetConnection(username, password);
            if (app != null)
            {
                foreach (Company c in app.Companies)
                {
                    list.Add(new Sage200Company()
                    {
                        Username = username,
                        Password = password,
                        CompanyName = c.Name
                    });
                }
                app.Disconnect();
                app.Dispose();
            }

            return list;
        }

        public static bool CheckLogin(Sage200Company sage200Company, bool unattendedMode, bool createClientInitiators)
        {
            bool result = false;
            // A using block on a null reference skips Dispose, so a failed connect falls through
            // to return false.
            using (Application application = GetConnection(sage200Company.Username, sage200Company.Password))
            {
                if (application != null)
                {
                    foreach (Company company in application.Companies)
                    {
                        // The match uses ordinal, case-sensitive string equality, so "demo" does
                        // not match "Demo".
                        if (company.Name == sage200Company.CompanyName)
                        {
                            if (!string.IsNullOrEmpty(sage200Company.CompanyPassword))
                            {
                                company.Password = sage200Company.CompanyPassword;
                            }

                            result = true;
                            break;
                        }
                    }
                    application.Disconnect();
                }
            }
            return result;
        }
    }
}

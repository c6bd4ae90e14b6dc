/*
 * Opens Sage 200 sessions and wraps one in a persistent workflow connection to a single named
 * company. CompanyHelper.GetConnection builds and connects an Application, optionally after an
 * unattended SAA logon and with client initiators created through reflection, and returns null on
 * any failure. GetCompanyList and CheckLogin both use it to read company names. Sage200Company
 * keeps one Application in MMSApp and selects its active company lazily in SetActiveCompany. It
 * derives a SQL Server connection from that company for DbConnection, and Close releases both the
 * Application and the cached SqlConnection.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Log;
using Quaberia.Core.Objects;
using Sage.MMS.SAA.Client;
using Quaberia.Core.Connections;
using System.Data.SqlClient;
using WeltaFen.Sage200V10.Extensions;
using Sage.Accounting;
using Sage.Accounting.PersistentObjects;
using Quaberia.Core.Interfaces;
using WeltaFen.Sage200V12.UI;
using Quaberia.Core.Exceptions;

namespace WeltaFen.Sage200V12.Helpers
{
	public static class CompanyHelper
	{
		/// <summary>
		/// Returns a connected Application, or null when anything in the try block throws. The
		/// error is logged only when RunTime.CanLog and is otherwise swallowed, so callers must
		/// test for null and take over disconnecting and disposing the result.
		/// </summary>
		public static Application GetConnection(bool unattendedMode, bool createClientInitiators)
		{
			Application app = null;
			try
			{
				app = new Application();
				if (unattendedMode)
				{
					var flags = new LogonFlags
					{
						UnattendedMode = true
					};

					// In unattended mode the logon goes through the SAA client API before
					// Application.Connect.
					SAAClientAPI.Logon(flags);
					app.Connect();
				}
				else
				{
					app.Connect();
				}

				if (createClientInitiators)
				{
					// When no workflow is active for logging, a standalone LogService records the
					// message at application level instead of task level.
					if (RunTime.CanLog)
					{
						RunTime.ActiveWorkflow.Log.Debug("Creating client initiators...", LogLevelEnum.Task);
					}
					else
					{
						new LogService().Debug("Creating client initiators...", LogLevelEnum.Application);
					}

					// method is internal so requires reflection
					var type = typeof(Application);
					// If no non-public static method of this name exists, GetMethod returns null
					// and the Invoke below throws, which lands in the catch and makes the whole
					// call return null.
					var method = type.GetMethod("CreateClientInitiators", BindingFlags.NonPublic | BindingFlags.Static);
					method.Invoke(null, null);
					if (RunTime.CanLog)
					{
						RunTime.ActiveWorkflow.Log.Debug("Finished creating client initiators.", LogLevelEnum.Task);
					}
					else
					{
						new LogService().Debug("Finished creating client initiators.", LogLevelEnum.Application);
					}
				}
			}
			catch (Exception ex)
			{
				if (RunTime.CanLog)
				{
					RunTime.ActiveWorkflow.Log.Error(ex);
				}
				// Any failure, whether in Connect, the SAA logon or the reflective call, yields
				// null rather than a partly set up Application.
				app = null;
			}

			return app;
		}

		/// <summary>
		/// A failed connection gives an empty list, the same result as a server with no companies.
		/// Each entry carries only CompanyName, and its other properties keep the constructor's
		/// empty defaults.
		/// </summary>
		public static List<Sage200Company> GetCompanyList(bool unattendedMode, bool createClientInitiators)
		{
			var companies = new List<Sage200Company>();
			var app = GetConnection(unattendedMode, createClientInitiators);
			if (app != null)
			{
				// Obtain a list of all the companies for which we can log on  (database in SQL Server)
				foreach (Company company in app.Companies)
				{
					companies.Add(new Sage200Company{CompanyName = company.Name});
				}

				app.Disconnect();
				app.Dispose();
			}

			return companies;
		}

		/// <summary>
		/// The result depends only on an exact, case-sensitive name match in app.Companies. The
		/// password is assigned to the matching Company object, but nothing here reads it back.
		/// </summary>
		public static bool CheckLogin(Sage200Company sage200Company, bool unattendedMode, bool createClientInitiators)
		{
			var found = false;

			// A null Application is allowed in a using statement; Dispose is simply skipped when
			// GetConnection failed.
			using (var app = GetConnection(unattendedMode, createClientInitiators))
			{
				if (app != null)
				{
					foreach (Company company in app.Companies)
					{
						if (company.Name == sage200Company.CompanyName)
						{
							if (!string.IsNullOrEmpty(sage200Company.CompanyPassword))
							{
								company.Password = sage200Company.CompanyPassword;
							}

							found = true;

							break;
						}
					}

					app.Disconnect();
				}
			}

			return found;
		}
	}

	/// <summary>
	/// Holds the settings for one company connection plus the live session built from them. The
	/// four WorkflowVariableKey properties can be filled from workflow variables, while MMSApp is
	/// kept out of XML serialization.
	/// </summary>
	[Serializable]
	[ConnectionTypeName("Sage 200 v12 (2017)")]
	[ConnectionEditor(typeof(Sage200ConnectionEditor))]
	[HelpLink("sage-200/connection.html")]
	public class Sage200Company : SinglePersistentConnection, IDatabaseConnection
	{
		/// <summary>
		/// Empty strings rather than nulls keep IsValid, Equals and GetHashCode working on a
		/// freshly created instance.
		/// </summary>
		public Sage200Company()
		{
			Username = string.Empty;
			Password = string.Empty;
			CompanyName = string.Empty;
			CompanyPassword = string.Empty;
			UnattendedMode = false;
		}

		#region Properties

		#region Username [Input Variable]
		[WorkflowVariableKey("SAGE200_USERNAME")]
		public string Username
		{
			get;
			set;
		}
		#endregion

		#region Password [Input Variable]
		[WorkflowVariableKey("SAGE200_PASSWORD")]
		public string Password
		{
			get;
			set;
		}
		#endregion

		#region CompanyName [Input Variable]
		[WorkflowVariableKey("SAGE200_COMPANY_NAME")]
		public string CompanyName
		{
			get;
			set;
		}
		#endregion

		#region CompanyPassword [Input Variable]
		[WorkflowVariableKey("SAGE200_COMPANY_PASSWORD")]
		public string CompanyPassword
		{
			get;
			set;
		}
		#endregion

		#region UnattendedMode
		public bool UnattendedMode
		{
			get;
			set;
		}
		#endregion

		#region MMSApp
		/// <summary>
		/// Set only by SetActiveCompany, which creates it on first use, and cleared by Close.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public Application MMSApp
		{
			get;
			private set;
		}
		#endregion

		#region CreateClientInitiators
		public bool CreateClientInitiators
		{
			get;
			set;
		}
		#endregion

		#region IsOpen
		/// <summary>
		/// The session counts as open only while its active company name equals CompanyName
		/// exactly. Changing CompanyName after opening makes this false without closing anything.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public override bool IsOpen
		{
			get
			{
				return MMSApp != null &&
					   MMSApp.ActiveCompany != null &&
					   MMSApp.ActiveCompany.Name.Equals(CompanyName);
			}
		}
		#endregion
		#endregion

		#region Methods
		/// <summary>
		/// Only CompanyName is required; Username and Password are not checked.
		/// </summary>
		public bool IsValid()
		{
			var valid = false;

			if (!string.IsNullOrEmpty(CompanyName))
			{
				valid = true;
			}

			return valid;
		}

		/// <summary>
		/// Returns false with a message in two cases: no company specified, where the session is
		/// left untouched, or company not found. In the second case Close releases any Application
		/// that SetActiveCompany created.
		/// </summary>
		protected override bool Open(out string message)
		{
			message = string.Empty;
			var connected = false;

			if (IsValid())
			{
				if (!SetActiveCompany())
				{
					message = $"Company '{CompanyName}' not found.";
					Close();
					return false;
				}

				message = $"Successfully connected to Sage 200 Company '{MMSApp.ActiveCompany.Name}'.";
				connected = true;
			}
			else
			{
				message = "The company has not been specified.";
			}

			return connected;
		}

		/// <summary>
		/// Each resource is nulled after release, so a second call does nothing.
		/// </summary>
		public override void Close()
		{
			if (MMSApp != null)
			{
				MMSApp.Disconnect();
				MMSApp.Dispose();
				MMSApp = null;
			}

			if (_dbConnection != null)
			{
				_dbConnection.Dispose();
				_dbConnection = null;
			}
		}

		#region Object Wrappers
		private Application GetApplication()
		{
			return CompanyHelper.GetConnection(UnattendedMode, CreateClientInitiators);
		}
		#endregion

		#region MMS
		/// <summary>
		/// Reuses MMSApp when it exists and returns true at once if the right company is already
		/// active, without reapplying CompanyPassword. Otherwise it searches by exact name.
		/// Example: with CompanyName "Demo" and "Test" active, it clears the active company, finds
		/// "Demo", sets its password if one is given, and makes it active.
		/// </summary>
		private bool SetActiveCompany()
		{
			if (MMSApp == null)
				MMSApp = GetApplication();

			if (MMSApp != null)
			{
				if (MMSApp.ActiveCompany != null && MMSApp.ActiveCompany.Name.Equals(CompanyName))
				{
					return true;
				}

				// Clearing first means a failed search leaves no company active, so IsOpen turns
				// false while MMSApp stays connected.
				MMSApp.ActiveCompany = null;
				foreach (Company company in MMSApp.Companies)
				{
					if (company.Name == CompanyName)
					{
						if (!string.IsNullOrEmpty(CompanyPassword))
						{
							company.Password = CompanyPassword;
						}

						MMSApp.ActiveCompany = company;
						return true;
					}
				}
			}

			return false;
		}
		#endregion

		#region Object Overrides
		/// <summary>
		/// Equality compares CompanyName, Username and Password only; CompanyPassword,
		/// UnattendedMode and CreateClientInitiators are ignored. GetHashCode uses CompanyName
		/// alone, which stays consistent because equal objects share it.
		/// </summary>
		public override bool Equals(object obj)
		{
			// If parameter is null return false.
			if (obj == null || !(obj is Sage200Company))
				return false;

			// Return true if the fields match:
			var sageCompany = (Sage200Company) obj;
			return sageCompany.CompanyName == CompanyName && sageCompany.Username == Username && sageCompany.Password == Password;
		}

		public override int GetHashCode()
		{
			if (CompanyName == null) return 0;

			return CompanyName.GetHashCode();
		}
		#endregion

		#endregion

		#region IDbConnection

		/// <summary>
		/// Created lazily by DbConnection and disposed in Close.
		/// </summary>
		private SqlConnection _dbConnection;

		/// <summary>
		/// Every read calls SetActiveCompany, which may create and connect an Application. It
		/// throws when the connection failed or no company matches CompanyName.
		/// </summary>
		public string ConnectionString
		{
			get
			{
				if (SetActiveCompany())
				{
					return MMSApp.ActiveCompany.ConnectionString();
				}

				throw new Exception("Unable to connect to Sage 200. Please check the connection specified on the task.");
			}
		}

		public System.Data.Common.DbConnection DbConnection
		{
			get
			{
				try
				{
					if (_dbConnection == null)
					{
						_dbConnection = new SqlConnection();
						_dbConnection.ConnectionString = ConnectionString;
					}

					// A closed connection gets its connection string refreshed from the active
					// company before reopening. On any failure Close drops both the SQL connection
					// and the Sage session, and the exception is rethrown.
					if (_dbConnection.State == System.Data.ConnectionState.Closed)
					{
						_dbConnection.ConnectionString = ConnectionString;
						_dbConnection.Open();
					}
				}
				catch
				{
					Close();
					throw;
				}

				return _dbConnection;
			}
		}


		public DatabaseTypeEnum DbType => DatabaseTypeEnum.MsSql;

		/// <summary>
		/// Explicit interface implementation that forwards to the Type value inherited from the
		/// base class.
		/// </summary>
		string IDatabaseConnection.Type => base.Type;
		#endregion
	}
}

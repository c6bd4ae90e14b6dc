/*
 * Holds the settings for one Sage 200 company connection, opens the Sage application through
 * CompanyHelper, makes the named company active and hands out a SQL Server connection built from
 * that company's connection string. The live Application and SqlConnection are not serialized.
 * Open, the IDatabaseConnection members and Close all share them. Close releases both, so the next
 * use connects again from scratch.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Sage.MMS.SAA.Client;
using Sage.Accounting;
using Quaberia.Core;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Helpers;
using System.Xml.Serialization;
using WeltaFen.Sage200V10.UI;
using WeltaFen.Sage200V10.Extensions;

namespace WeltaFen.Sage200V10.Helpers
{
	[Serializable, ConnectionTypeName("Sage 200 v10 (2015)"), ConnectionEditor(typeof(Sage200ConnectionEditor)), HelpLink("sage-200/connection.html")]
	public class Sage200Company : SinglePersistentConnection, IDatabaseConnection
	{
		/// <summary>
		/// Created lazily by the DbConnection getter and disposed and cleared by Close.
		/// </summary>
		private SqlConnection _dbConnection;

		[WorkflowVariableKey("SAGE200_USERNAME")]
		public string Username { get; set; }
		[WorkflowVariableKey("SAGE200_PASSWORD")]
		public string Password { get; set; }

		[WorkflowVariableKey("SAGE200_COMPANY_NAME")]
		public string CompanyName { get; set; }
		[WorkflowVariableKey("SAGE200_COMPANY_PASSWORD")] 
		public string CompanyPassword { get; set; }
		
		public bool UnattendedMode { get; set; }

		[XmlIgnore]
		public Application MMSApp { get; private set; }

		public bool CreateClientInitiators { get; set; }

		/// <summary>
		/// The name comparison is exact and case-sensitive, so an application left on another
		/// company counts as not open.
		/// </summary>
		[XmlIgnore]
		public override bool IsOpen
		{
			get
			{
				return MMSApp != null && MMSApp.ActiveCompany != null && MMSApp.ActiveCompany.Name.Equals(CompanyName);
			}
		}

		/// <summary>
		/// Starting every text setting as an empty string keeps IsValid and Equals from meeting
		/// null on a fresh object.
		/// </summary>
		public Sage200Company()
		{
			Username = string.Empty;
			Password = string.Empty;

			CompanyName = string.Empty;
			CompanyPassword = string.Empty;

			UnattendedMode = false;
		}

		/// <summary>
		/// Only the company name is required; empty credentials still pass.
		/// </summary>
		public bool IsValid()
		{
			bool valid = false;

			if(!string.IsNullOrEmpty(CompanyName))
			{
				valid = true;		
			}

			return valid;
		}

		protected override bool Open(out string message)
		{	
			message = string.Empty;

			if (IsValid())
			{	
				bool success = SetActiveCompany();
				if (!success)
				{
					message = $"Company '{CompanyName}' not found.";
					// Closing after a failed lookup drops the application, so the next Open builds
					// a fresh connection.
					Close();
					return false;
				}

				message = $"Successfully connected to Sage 200 Company '{MMSApp.ActiveCompany.Name}'.";
				return true;
			}
			else
			{
				message = "The company has not been specified.";
				return false;
			}
		}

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

		private Application GetApplication()
		{
			Application app = CompanyHelper.GetConnection(UnattendedMode, CreateClientInitiators);

			return app;
		}

		/// <summary>
		/// Reuses MMSApp when one exists and returns at once when the wanted company is already
		/// active. Otherwise it searches the company list by exact name. False means either that no
		/// connection could be made or that no company had that name.
		/// </summary>
		private bool SetActiveCompany()
		{
			if (MMSApp == null)
			{
				MMSApp = GetApplication();
			}

			if (MMSApp != null)
			{
				if (MMSApp.ActiveCompany != null && MMSApp.ActiveCompany.Name.Equals(CompanyName))
				{
					return true;
				}

				// Cleared first, so a failed search leaves no company active rather than the
				// previous one.
				MMSApp.ActiveCompany = null;

				foreach (Sage.Accounting.Company currComp in MMSApp.Companies)
				{
					if (currComp.Name == CompanyName)
					{
						if (!string.IsNullOrEmpty(CompanyPassword))
						{
							currComp.Password = CompanyPassword;
						}

						MMSApp.ActiveCompany = currComp;

						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Equality uses the company name, user name and password. The hash uses the name alone,
		/// which stays consistent because equal objects share a name.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null || !(obj is Sage200Company))
			{
				return false;
			}

			Sage200Company compareCompany = (Sage200Company)obj;

			return compareCompany.CompanyName == CompanyName && compareCompany.Username == Username && compareCompany.Password == Password;
		}

		public override int GetHashCode()
		{
			return CompanyName != null ? CompanyName.GetHashCode() : 0;
		}

		#region IDatabaseConnection

		/// <summary>
		/// Reading this can connect to Sage and change the active company as a side effect. It
		/// throws when the company cannot be made active.
		/// </summary>
		public string ConnectionString
		{
			get
			{
				if (SetActiveCompany())
				{
					return MMSApp.ActiveCompany.ConnectionString();
				}
				else
				{
					throw new Exception("Unable to connect to Sage 200. Please check the connection specified on the task.");
				}
			}
		}

		public DbConnection DbConnection
		{
			get
			{
				try
				{
					// The connection string is read again at each reopen, so a later change of
					// CompanyName reaches the company's own database.
					if (_dbConnection == null)
					{
						_dbConnection = new SqlConnection();
						_dbConnection.ConnectionString = ConnectionString;
					}

					// A newly created connection is also Closed, so on first use the connection
					// string is read twice and the connection is opened here.
					if (_dbConnection.State == ConnectionState.Closed)
					{
						_dbConnection.ConnectionString = ConnectionString;
						_dbConnection.Open();
					}
				}
				catch
				{
					// Any failure drops both the Sage application and the SQL connection before
					// the exception is rethrown with its stack intact.
					Close();
					throw;
				}

				return _dbConnection;
			}
		}

		/// <summary>
		/// Fixed to SQL Server to match the SqlConnection this class hands out.
		/// </summary>
		public DatabaseTypeEnum DbType
		{
			get
			{
				return DatabaseTypeEnum.MsSql;
			}
		}

		#endregion //IDatabaseConnection
	}
}

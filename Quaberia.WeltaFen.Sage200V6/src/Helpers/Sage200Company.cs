using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Xml.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Sage.Accounting;

namespace WeltaFen.Sage200V6.Helpers
{
	/// <summary>
	/// A persistent Sage 200 connection: an accounting application session with an active company,
	/// plus an ODBC connection to the company's SQL Server database for queries.
	/// </summary>
	[Serializable, ConnectionTypeName("Sage 200 v6 (2009)")]
	public class Sage200Company : SinglePersistentConnection, IDatabaseConnection
	{
		private OdbcConnection _dbConnection;

		[WorkflowVariableKey("SAGE200_USERNAME")]
		public string Username { get; set; }
		[WorkflowVariableKey("SAGE200_PASSWORD")]
		public string Password { get; set; }

		[WorkflowVariableKey("SAGE200_COMPANY_NAME")]
		public string CompanyName { get; set; }
		[WorkflowVariableKey("SAGE200_COMPANY_PASSWORD")]
		public string CompanyPassword { get; set; }

		[XmlIgnore, Browsable(false)]
		public Application MMSApp { get; private set; }

		[XmlIgnore]
		public override bool IsOpen
		{
			get { return MMSApp != null && MMSApp.ActiveCompany != null && MMSApp.ActiveCompany.Name.Equals(CompanyName); }
		}

		public Sage200Company()
		{
			Username = string.Empty;
			Password = string.Empty;
			CompanyName = string.Empty;
			CompanyPassword = string.Empty;
		}

		protected override bool Open(out string message)
		{
			if (string.IsNullOrEmpty(CompanyName))
			{
				message = "The company has not been specified.";
				return false;
			}

			if (!SetActiveCompany())
			{
				message = $"Company '{CompanyName}' not found.";
				Close();
				return false;
			}

			message = $"Successfully connected to Sage 200 Company '{MMSApp.ActiveCompany.Name}'.";
			return true;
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
				_dbConnection.Close();
				_dbConnection = null;
			}
		}

		private bool SetActiveCompany()
		{
			if (MMSApp == null)
			{
				MMSApp = new Application();
				MMSApp.Connect();
			}

			if (MMSApp.ActiveCompany != null && MMSApp.ActiveCompany.Name.Equals(CompanyName))
			{
				return true;
			}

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
			return false;
		}

		#region IDatabaseConnection

		/// <summary>
		/// The company's database through the SQL Server ODBC driver.
		/// </summary>
		public string ConnectionString
		{
			get
			{
				if (SetActiveCompany())
				{
					return "Driver={SQL Server};Trusted_Connection=Yes;" + MMSApp.ActiveCompany.ConnectionString();
				}
				throw new Exception("Unable to connect to Sage 200. Please check the connection specified on the task.");
			}
		}

		public DbConnection DbConnection
		{
			get
			{
				try
				{
					if (_dbConnection == null)
					{
						_dbConnection = new OdbcConnection(ConnectionString);
					}
					if (_dbConnection.State == ConnectionState.Closed)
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

		public DatabaseTypeEnum DbType
		{
			get { return DatabaseTypeEnum.Odbc; }
		}

		#endregion //IDatabaseConnection
	}
}

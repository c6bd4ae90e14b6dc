/*
 * Shared base for the Sugar CRM workflow tasks. It holds a pointer to a saved SugarCRMConnection
 * and, through Connect, resolves and opens that connection into the protected _connection field
 * for subclasses to use. Subclasses must call Connect before touching _connection or its
 * SessionId. Upgrade turns task definitions that stored URL, Username and Password directly into a
 * saved connection, and ConnectionPointer then supplies the login details.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.SaaS.SugarCRM
{
	[Serializable]
	[SystemAttribute("CRM", "Sugar CRM")]
	public abstract class SugarBase : Task, ILicense
	{
		#region Protected fields

		/// <summary>
		/// Null until Connect runs, and still null after Connect when no connection was selected in
		/// the task settings.
		/// </summary>
		protected SugarCRMConnection _connection;

		#endregion

		#region Properties

		[Category("Connection Settings")]
		[DisplayName("Sugar CRM Connection")]
		[Description("The connection to Sugar CRM")]
		[Editor(typeof(ConnectionTypeEditor<SugarCRMConnection>), typeof(UITypeEditor))]
		public ConnectionPointer<SugarCRMConnection> ConnectionPointer { get; set; }

		/// <summary>
		/// Hidden legacy login values, read only by Upgrade to build a saved connection.
		/// </summary>
		[Browsable(false)]
		public QuaberiaObject URL { get; set; }

		[Browsable(false)]
		public QuaberiaObject Username { get; set; }

		[Browsable(false)]
		public QuaberiaObject Password { get; set; }

		#endregion

		#region Constructor

		public SugarBase()
		{
			Username = new QuaberiaObject();
			Password = new QuaberiaObject();
			URL = new QuaberiaObject();

			_connection = null;
			ConnectionPointer = new ConnectionPointer<SugarCRMConnection>();
		}

		#endregion

		#region Methods

		/// <summary>
		/// Returns false without throwing in two cases: no connection is selected, which is logged
		/// here, or the resolved connection fails to open. The opening attempt logs through the
		/// parent workflow's log.
		/// </summary>
		public bool Connect()
		{
			bool connected = false;
			_connection = ConnectionPointer.GetConnection(Parent.ConnectionService);

			if (_connection != null)
			{
				connected = _connection.Connect(PersistentConnectionService.Instance, Parent.Log);
			}
			else
			{
				Parent.Log.Error("No connection to Sugar CRM has been selected in the task settings.");
			}

			return connected;
		}

		public override void Upgrade(Version serializedVersion)
		{
			Version upgradeToVersion = new Version(2, 0, 0);
			if (ShouldUpgrade(serializedVersion, upgradeToVersion))
			{
				// The legacy values are read as plain strings and assigned to the new connection's
				// properties, giving it a title that includes the URL.
				string url = URL.GetObjectValue(true, true, false);
				string username = Username.GetObjectValue(true, true, false);
				string password = Password.GetObjectValue(true, true, false);
				SugarCRMConnection connection = new SugarCRMConnection
				{
					Title = $"Sugar CRM connection to {url}",
					URL = url,
					Username = username,
					Password = password
				};

				try
				{
					using (ConnectionService connectionService = new ConnectionService())
					{
						// The pointer is aimed at the instance the connection service returns, not
						// at the local object built above.
						SugarCRMConnection newConnection = (SugarCRMConnection)connectionService.SaveConnectionAvoidingDuplicates(connection);
						ConnectionPointer = new ConnectionPointer<SugarCRMConnection>(newConnection);
					}

					serializedVersion = upgradeToVersion;
				}
				catch (Exception ex)
				{
					if (RunTime.CanLog)
					{
						RunTime.ActiveWorkflow.Log.Error(new Exception("An error occurred which prevented the Sugar CRM connection being converted to a newer format", ex));
					}
					else
					{
						System.Console.WriteLine("The following error occurred which prevented the Sugar CRM being converted to a newer format");
						System.Console.WriteLine(ex.StackTrace);
					}
				}
			}
		}

		#endregion
	}
}

/*
 * Shared base for B2B Wave tasks. It resolves the selected connection, tests it, builds the
 * B2BWaveClient and then hands over to the subclass's RunB2BWaveInternal. Client, Connection and
 * Progress are set here and read by subclasses, so they are filled in only by the time Initialise
 * and RunB2BWaveInternal run. Any exception is logged, and the task reports Fail with an empty
 * result.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.B2BWave.APIClient;

namespace Quaberia.Ecommerce.B2BWave
{
	/// <summary>
	/// Root parent class for the all B2B Wave tasks
	/// </summary>
	[SystemAttribute("Ecommerce", "B2B Wave")]
	public abstract class B2BWaveBaseTask : Task, ILicense, IConvertableConnectionTask<B2BWaveConnection>
	{
		[Category("Connection Settings")]
		[DisplayName("Connection")]
		[Description("The connection to use when utilising this connector.")]
		[Editor(typeof(ConnectionTypeEditor<B2BWaveConnection>), typeof(UITypeEditor))]
		public ConnectionPointer<B2BWaveConnection> ConnectionPointer { get; set; }

		public B2BWaveBaseTask()
		{
			ConnectionPointer = new ConnectionPointer<B2BWaveConnection>();
		}

		/// <summary>
		/// Hook that runs after Client is created and before RunB2BWaveInternal; the default does
		/// nothing.
		/// </summary>
		protected virtual void Initialise()
		{
		}

		protected abstract QuaberiaObject RunB2BWaveInternal();

		/// <summary>
		/// Any failure is logged and the task returns an empty QuaberiaObject instead of throwing,
		/// with LastResult set to Fail.
		/// </summary>
		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			QuaberiaObject output = new QuaberiaObject();

			try
			{
				Connection = ConnectionPointer.GetConnection(Parent.ConnectionService);

				if (Connection != null)
				{
					Progress = progress;

					// TestConnection also makes a live API request, so a bad token fails here
					// before any records are touched.
					if (Connection.TestConnection(out string errorMessage))
					{
						Client = new B2BWaveClient(Connection, DebugLoggingEnabled);
						Initialise();
						output = RunB2BWaveInternal();
						LastResult = ResultCode.Success;
					}
					else
					{
						LastResult = ResultCode.Fail;
						// Thrown only to reach the shared catch, which logs the message.
						throw new Exception(errorMessage);
					}
				}
				else
				{
					LastResult = ResultCode.Fail;
					throw new Exception(string.Format("No connection to {0} has been selected in the task settings.", "B2B Wave"));
				}
			}
			catch (Exception ex)
			{
				log.Error(ex);
				// Every caught failure ends as Fail.
				LastResult = ResultCode.Fail;
			}

			return output;
		}

		protected B2BWaveClient Client;
		protected B2BWaveConnection Connection;
		protected IProgress Progress;
	}
}

/*
 * Runs a Zoho CRM task against the connection chosen in its settings. It resolves that connection,
 * builds a REST client from it and hands control to the subclass's RunZohoCrmInternal. A missing
 * connection, a connection failure or any other exception is logged and sets the result to Fail,
 * and a connection failure also sends an email report. Progress is completed after all of these
 * paths.
 */
using System;
using Quaberia.Core.Objects;
using Quaberia.Core.Interfaces;
using Quaberia.CRM.ZohoCrmV2.Client;
using System.ComponentModel;
using System.Drawing.Design;
using Quaberia.Core.Editors;
using Quaberia.Core.Connections;
using Quaberia.CRM.ZohoCrmV2.Objects;
using Quaberia.Core.Helpers;
using System.Xml;
using Quaberia.Core.Extensions;
using Quaberia.Core.Attributes;

namespace Quaberia.CRM.ZohoCrmV2.Tasks
{
	[System.SerializableAttribute]
	[Quaberia.Core.Attributes.SystemAttribute("CRM", "Zoho CRM")]
	public abstract class BaseZohoCrmV2Task : Quaberia.Core.Task, Quaberia.Core.Interfaces.ILicense
	{
		/// <summary>
		/// Holds the resolved connection only during RunInternal; the finally block clears it.
		/// </summary>
		private ZohoCrmV2Connection _connection;

		/// <summary>
		/// Created from the resolved connection just before RunZohoCrmInternal is called, so
		/// subclasses use it only inside that call.
		/// </summary>
		protected ZohoCrmRestClient Client { get; private set; }

		/// <summary>
		/// Specifies which Zoho CRM connection to use to run this task. Appears in the task's setting panel.
		/// </summary>
		[Category("Connection Settings")]
		[DisplayName("Zoho CRM Connection")]
		[Description("Select the Zoho CRM connection to use")]
		[Editor(typeof(ConnectionTypeEditor<ZohoCrmV2Connection>), typeof(UITypeEditor))]
		public ConnectionPointer<ZohoCrmV2Connection> ConnectionPointer { get; set; }

		public BaseZohoCrmV2Task()
		{
			ConnectionPointer = new ConnectionPointer<ZohoCrmV2Connection>();
		}

		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			QuaberiaObject output = new QuaberiaObject();

			try
			{
				// Resolved through the parent's connection service; a null result is treated as no
				// connection having been selected.
				_connection = ConnectionPointer.GetConnection(this.Parent.ConnectionService);

				if (_connection != null)
				{
					this.Client = new ZohoCrmRestClient(_connection);
					output = RunZohoCrmInternal(progress, log, input);
					this.Client = null;
				}
				else
				{
					log.Error("No connection to Zoho CRM has been selected in the task settings.");
					this.LastResult = ResultCode.Fail;
				}
			}
			catch (ConnectionException cEx)
			{
				log.Error(cEx);
				// Besides logging, connection failures are reported by email through the parent's
				// reporting helper.
				EmailReportHelper.SendConnectionFailureReport(cEx, this.Parent, log);
				this.LastResult = ResultCode.Fail;
			}
			catch (Exception ex)
			{
				log.Error(ex);
				this.LastResult = ResultCode.Fail;
			}
			finally
			{
				_connection = null;
			}

			progress.Complete();

			return output;
		}

		/// <summary>
		/// Subclass hook whose return value becomes the task output; any exception it throws is
		/// logged by RunInternal and marks the run as failed.
		/// </summary>
		protected abstract QuaberiaObject RunZohoCrmInternal(IProgress progress, ILog log, QuaberiaObject input);

		/// <summary>
		/// Opens a document whose root is Records with a Module attribute; the caller writes the
		/// records and must end the document.
		/// </summary>
		protected void WriteStartDocument(XmlWriter writer, string moduleName)
		{
			writer.WriteStartDocument();
			writer.WriteStartElement("Records");
			writer.WriteAttributeString("Module", moduleName);
		}

		/// <summary>
		/// For example, "Contacts" gives "ZohoCRM.Contacts", the type key used for external id
		/// lookups.
		/// </summary>
		protected string GetTruthType(string module)
		{
			return "ZohoCRM." + module;
		}
	}
}

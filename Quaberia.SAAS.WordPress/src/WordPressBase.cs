/*
 * Wraps every WordPress task run: it resolves the selected connection, connects, builds the API
 * client and then hands over to the subclass's RunWordPressInternal. Subclasses set up per-run
 * helpers in Initialize, which runs only once the client exists, and release them in Deinitialize,
 * which the finally block runs on every path. Any exception is logged and marks the run as failed,
 * and the returned object stays empty unless the subclass produced one. The XML list-root helpers
 * are shared by the download and upload tasks.
 */
using RestSharp.Serializers;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.WordPress.Client;
using Quaberia.SAAS.WordPress.Interface;

namespace Quaberia.SAAS.WordPress
{
	public abstract class WordPressBase : Quaberia.Core.Task
	{
		[Category("Connection Settings")]
		[DisplayName("WordPress Connection")]
		[Description("The connection to WordPress")]
		[Editor(typeof(ConnectionTypeEditor<WordPressConnection>), typeof(UITypeEditor))]
		public ConnectionPointer<WordPressConnection> ConnectionPointer { get; set; }
		/// <summary>
		/// Replaced on each run once the connection has connected; it is null before the first run.
		/// </summary>
		protected WordPressApiClient Client { get; private set; }

		public WordPressBase() : base()
		{
			this.ConnectionPointer = new ConnectionPointer<WordPressConnection>();
		}

		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			var output = new QuaberiaObject();
			progress.Update(0);

			try
			{
				var connection = this.ConnectionPointer.GetConnection(this.Parent.ConnectionService);
				if (connection != null)
				{
					connection.Connect();

					// Connect comes first because it validates the settings and, when no endpoint
					// is stored yet, discovers one.
					this.Client = new WordPressApiClient(connection, this.GetDeserializer());
					this.Client.SaveAPIDataToFile = this.DebugLoggingEnabled;

					this.Initialize();

					output = this.RunWordPressInternal(progress, log, input);
				}
				else
				{
					this.Parent.Log.Error(String.Format("No connection to {0} has been selected in the task settings.", "WordPress"));
				}
			}
			catch (ConnectionException ex)
			{
				log.Error(ex);
				// Only connection failures send the failure report. Other exceptions (an input
				// file that cannot be read, for example) are logged and fail the run too.
				EmailReportHelper.SendConnectionFailureReport(ex, this.Parent, log);
				this.LastResult = ResultCode.Fail;
			}
			catch (Exception ex)
			{
				log.Error(ex);
				this.LastResult = ResultCode.Fail;
			}
			finally
			{
				this.Deinitialize();
			}

			progress.Complete();

			return output;
		}

		protected virtual void Initialize()
		{ }

		protected virtual void Deinitialize()
		{ }

		protected virtual IRestSerializer GetDeserializer()
		{
			return new WordPressJsonSerializer();
		}

		protected abstract QuaberiaObject RunWordPressInternal(IProgress progress, ILog log, QuaberiaObject input);

		protected void WriteStartList(XmlWriter xmlWriter, Type type)
		{
			xmlWriter.WriteStartElement(GetTypeName(type) + "s");
			xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
			xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
		}

		/// <summary>
		/// Example: a type marked [XmlType("post")] yields "post", so WriteStartList writes a
		/// "posts" root. Without the attribute the CLR name is used, and any reflection error falls
		/// back to that name as well.
		/// </summary>
		protected string GetTypeName(Type type)
		{
			string typeName = type.Name;
			try
			{
				var attributes = type.GetCustomAttributes(typeof(System.Xml.Serialization.XmlTypeAttribute), false);
				if (attributes != null && attributes.Length > 0)
				{
					typeName = ((System.Xml.Serialization.XmlTypeAttribute)attributes[0]).TypeName;
				}
			}
			catch { }

			return typeName;
		}
	}
}

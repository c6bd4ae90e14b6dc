/*
 * Runs the steps shared by every Amazon Vendor Central task. It resolves the selected connection,
 * connects it and gets an access token for the chosen region. Only then does it build the API
 * client and the restricted-resource list and call Initialise, followed by the subclass's
 * RunAmazonVendorCentralInternal. A missing connection, a failed connect, a missing token or any
 * exception sets LastResult to Fail and returns an empty object. Deinitialise runs in every case.
 * It also supplies the pluralised XML list root element that the export and import tasks write and
 * read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity.Design.PluralizationServices;
using System.Drawing.Design;
using System.Globalization;
using System.Xml;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.AmazonSpApi.Objects;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Api;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Objects;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Tasks
{
	[SystemAttribute("Ecommerce", "Amazon Vendor Central")]
	public abstract class BaseAmazonVendorCentralTask : Core.Task, ILicense
	{
		[Category("Connection Settings")]
		[DisplayName("Amazon Vendor Central Connection")]
		[Description("The connection details for Amazon Vendor Central")]
		[Editor(typeof(ConnectionTypeEditor<AmazonVendorCentralV2Connection>), typeof(UITypeEditor))]
		public ConnectionPointer<AmazonVendorCentralV2Connection> ConnectionPointer { get; set; }

		[Category("Connection Settings")]
		[DisplayName("Amazon Region")]
		[Description("Select the region you want to send data to or receive data from")]
		public RegionEnum AmazonRegion { get; set; }

		/// <summary>
		/// Assigned only after a token has been obtained. It is reset to null when the subclass run
		/// returns normally.
		/// </summary>
		protected AmazonVendorCentralClient Client { get; private set; }

		/// <summary>
		/// This same list instance is handed to the client's constructor, and subclasses fill it
		/// only after the client exists.
		/// </summary>
		protected List<AmazonSpApi.Model.Tokens_2021_03_01.RestrictedResource> RestrictedResources { get; private set; }

		public BaseAmazonVendorCentralTask()
		{
			ConnectionPointer = new ConnectionPointer<AmazonVendorCentralV2Connection>();
			// Europe is the default region for a new task.
			AmazonRegion = RegionEnum.Europe;
		}

		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			var result = new QuaberiaObject();

			try
			{
				// A null result here means no connection is selected, which is logged and fails
				// the task.
				var connection = ConnectionPointer.GetConnection(Parent.ConnectionService);

				if (connection != null)
				{
					if (connection.Connect(PersistentConnectionService.Instance, Parent.Log))
					{
						// An empty token means the connection has no credentials for the selected
						// region. This case is logged and the client is not built.
						var token = connection.GetAccessToken(AmazonRegion);

						if (!string.IsNullOrEmpty(token))
						{
							RestrictedResources = new List<AmazonSpApi.Model.Tokens_2021_03_01.RestrictedResource>();

							// API data is saved to file exactly when debug logging is enabled for
							// the task.
							Client = new AmazonVendorCentralClient(connection, AmazonRegion, RestrictedResources)
							{
								SaveAPIDataToFile = DebugLoggingEnabled,
							};

							// Initialise runs after Client and RestrictedResources are set, so
							// overrides can use them.
							Initialise();
							result = RunAmazonVendorCentralInternal(progress, log, input);
							Client = null;
							RestrictedResources = null;
						}
						else
						{
							log.Error($"The {"Amazon Region"} setting is set to '{AmazonRegion}', but the connection does not contain a token for {AmazonRegion.ToRegionName()}.");
							LastResult = ResultCode.Fail;
						}
					}
					else
					{
						LastResult = ResultCode.Fail;
					}
				}
				else
				{
					log.Error($"No connection to {"Amazon Vendor Central"} has been selected in the task settings.");
					LastResult = ResultCode.Fail;
				}
			}
			catch (ConnectionException cex)
			{
				// Connection failures also send an email report. Other exceptions are only logged.
				log.Error(cex);
				EmailReportHelper.SendConnectionFailureReport(cex, Parent, log);
				LastResult = ResultCode.Fail;
			}
			catch (Exception ex)
			{
				log.Error(ex);
				LastResult = ResultCode.Fail;
			}
			finally
			{
				// This also runs when Initialise was never reached (no connection, failed connect
				// or missing token), so overrides must cope with nothing having been set up.
				Deinitialise();
			}
			
			progress.Complete();
			return result;
		}

		protected virtual void Initialise() { }

		protected virtual void Deinitialise() { }
		
		/// <summary>
		/// Writes only the opening element, with the xsi and xsd prefixes declared on it. The
		/// caller must close it after writing the records.
		/// </summary>
		protected void WriteStartList(XmlWriter xmlWriter, Type type)
		{
			xmlWriter.WriteStartElement(GetListRootElement(type));
			xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
			xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
		}

		/// <summary>
		/// Pluralises the type name with British English rules, for example PurchaseOrder gives
		/// PurchaseOrders. The import task uses the same name as the root when reading its input
		/// file.
		/// </summary>
		protected virtual string GetListRootElement(Type type)
		{
			var rootElement = type.Name;
			var pluralizationService = PluralizationService.CreateService(new CultureInfo("en-gb"));
			rootElement = pluralizationService.Pluralize(rootElement);
			return rootElement;
		}

		protected abstract QuaberiaObject RunAmazonVendorCentralInternal(IProgress progress, ILog log, QuaberiaObject input);
	}
}

/*
 * Runs a Shopify task in a fixed order. It resolves the selected connection, connects it, and
 * publishes its client in Client. It then calls Initialise and RunShopifyInternal, and clears
 * Client again in the finally block. A missing connection, a failed connect or any exception is
 * logged and turns into a Fail result. In every such case the task returns an empty object rather
 * than throwing. Subclasses also get helpers that name and open the XML list element that wraps
 * exported records.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Shopify.Api;
using BaseShopifyConnection = ShopifyAPIAdapterLibrary.BaseShopifyConnection;

namespace Quaberia.Ecommerce.Shopify
{
	[Serializable]
	public abstract class BaseShopifyTask : Core.Task, ILicense
	{
		/// <summary>
		/// Non-null only while Initialise and RunShopifyInternal run; any use outside that window
		/// sees null.
		/// </summary>
		protected ShopifyRestApiClient Client { get; private set; }
		
		[Category("Connection Settings")]
		[DisplayName("Shopify Legacy Connection")]
		[Description("Select a Shopify Legacy connection")]
		[Editor(typeof(ConnectionTypeEditor<BaseShopifyConnection>), typeof(UITypeEditor))]
		public ConnectionPointer<BaseShopifyConnection> ConnectionPointer { get; set; }
		
		public BaseShopifyTask()
		{
			ConnectionPointer = new ConnectionPointer<BaseShopifyConnection>();
		}

		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			var output = new QuaberiaObject();
			BaseShopifyConnection baseShopifyConnection = null;
			
			try
			{
				baseShopifyConnection = ConnectionPointer.GetConnection(Parent.ConnectionService);

				if (baseShopifyConnection != null)
				{
					// If Connect returns false, this method logs nothing itself and only sets the
					// result to Fail.
					if (baseShopifyConnection.Connect(PersistentConnectionService.Instance, log))
					{
						Client = baseShopifyConnection.Client;
						// The task's debug logging flag decides whether the client saves raw API
						// data to file for this run.
						Client.SaveAPIDataToFile = DebugLoggingEnabled;
						
						Initialise();
						output = RunShopifyInternal(progress, log, input);
						Client = null;
					}
					else
					{
						LastResult = ResultCode.Fail;
					}
				}
				else
				{
					log.Error("No connection to Shopify has been selected in the task settings.");
					LastResult = ResultCode.Fail;
				}
			}
			catch (Core.Objects.ConnectionException connectionException)
			{
				log.Error(connectionException);
				// Only connection exceptions send a failure report email; every other exception is
				// just logged.
				EmailReportHelper.SendConnectionFailureReport(connectionException, Parent, log);
				LastResult = ResultCode.Fail;
			}
			catch (Exception ex)
			{
				log.Error(ex);
				LastResult = ResultCode.Fail;
			}
			finally
			{
				Client = null;
			}

			// Reached on every path, so progress completes even when the run failed before any
			// Shopify call.
			progress.Complete();
			
			return output;
		}
		
		protected abstract QuaberiaObject RunShopifyInternal(IProgress progress, ILog log, QuaberiaObject input);
		
		protected virtual void Initialise()
		{	
		}
		
		protected virtual string Root()
		{
			return string.Empty;
		}

		/// <summary>
		/// Example: with Root() left empty, typeof(Payout) gives "payouts"; a subclass returning a
		/// non-empty Root() replaces this for every type.
		/// </summary>
		protected string GetRootElementName(Type type)
		{
			var root = Root();

			if (!string.IsNullOrEmpty(root))
			{
				return root;
			}
			
			return type.Name.ToLower() + "s";
		}
		
		protected void WriteStartList(XmlWriter xmlWriter, Type type)
		{
			xmlWriter.WriteStartElement(GetRootElementName(type));
			// The element is marked as an array, and the xsi and xsd namespace prefixes are
			// declared on it so child elements can use them.
			xmlWriter.WriteAttributeString("type", "array");
			xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
			xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
		}
	}
}

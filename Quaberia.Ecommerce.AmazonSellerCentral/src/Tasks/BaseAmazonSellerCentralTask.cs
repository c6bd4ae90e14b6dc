/*
 * Provides the shared run sequence for Amazon Seller Central tasks. RunInternal resolves and
 * connects the selected connection, checks that at least one marketplace is enabled and that the
 * connection holds an access token for every enabled region, then calls Initialise and the
 * subclass's RunAmazonSellerCentralInternal. A failure at any of these steps sets LastResult to
 * Fail instead of throwing. Deinitialise runs in the finally block on every path, including early
 * failures where Initialise was never reached. Helpers write a pluralised XML list root and turn a
 * comma-separated or list input into checked Amazon order IDs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.AmazonSellerCentral.Objects;
using Quaberia.Ecommerce.AmazonSpApi.Objects;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Tasks
{
    [SystemAttribute("Ecommerce", "Amazon Seller Central")]
    public abstract class BaseAmazonSellerCentralTask : Task, ILicense
	{
		// Properties

		[Category("Connection Settings")]
		[DisplayName("Amazon Seller Central Connection")]
		[Description("The connection details for Amazon Seller Central")]
		[Editor(typeof(ConnectionTypeEditor<AmazonSellerCentralConnection>), typeof(UITypeEditor))]
		public ConnectionPointer<AmazonSellerCentralConnection> ConnectionPointer { get; set; }

		[Category("Connection Settings")]
		[DisplayName("Marketplaces")]
		[Description("The marketplaces you wish to export from.")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public MarketplaceSettings Marketplaces { get; set; }

		/// <summary>
		/// Set from ConnectionPointer at the start of each run, so subclasses can use it from
		/// inside RunAmazonSellerCentralInternal.
		/// </summary>
		protected AmazonSellerCentralConnection Connection { get; private set; }

        // Constructors

        public BaseAmazonSellerCentralTask()
            : base()
		{
			ConnectionPointer = new ConnectionPointer<AmazonSellerCentralConnection>();
			Marketplaces = new MarketplaceSettings();
		}

		// Methods

		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			QuaberiaObject result = new QuaberiaObject();

			try
			{
				// The result can be null when no connection is chosen in the settings, which the
				// check below reports.
				Connection = ConnectionPointer.GetConnection(Parent.ConnectionService);

				if (Connection != null)
				{
					// A failed Connect returns false and is not logged here, so the task fails
					// with no message from this method.
					if (Connection.Connect(PersistentConnectionService.Instance, Parent.Log))
					{
						if (!Marketplaces.IsAnyMarketplaceEnabled)
						{
							log.Error("You must have one or more marketplaces enabled to run this task.");
							LastResult = ResultCode.Fail;
						}
						else if (!ValidateConnectionRegions(log))
						{
							LastResult = ResultCode.Fail;
						}
						else
						{
							Initialise();

							result = RunAmazonSellerCentralInternal(progress, log, input);
						}
					}
					else
					{
						LastResult = ResultCode.Fail;
					}
				}
				else
				{
					log.Error(String.Format("No connection to {0} has been selected in the task settings.", "Amazon Seller Central"));
					LastResult = ResultCode.Fail;
				}
			}
			catch (ConnectionException ex)
			{
				log.Error(ex);

				// Connection errors also send an email failure report through the parent; other
				// exceptions are only logged.
				EmailReportHelper.SendConnectionFailureReport(ex, Parent, log);

				LastResult = ResultCode.Fail;
			}
			catch (Exception ex)
			{
				log.Error(ex);

				LastResult = ResultCode.Fail;
			}
			finally
			{
				// Runs even after the early failures above, so an override must cope with being
				// called without a matching Initialise.
				Deinitialise();
			}

			// Progress is completed even after a failure, in which case the empty object created
			// at the start is returned.
			progress.Complete();

			return result;
		}

		protected virtual void Initialise()
		{
		}

		protected virtual void Deinitialise()
		{
		}

		protected abstract QuaberiaObject RunAmazonSellerCentralInternal(IProgress progress, ILog log, QuaberiaObject input);

		protected void WriteStartList(XmlWriter xmlWriter, Type type)
		{
			xmlWriter.WriteStartElement(GetListRootElement(type));
			xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
			xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
		}

		protected virtual string GetListRootElement(Type type)
		{
			var name = type.Name;

			// Pluralises the type name with the British English service, e.g. a type named Item
			// gives an Items root element. A new service is created on every call.
			return System.Data.Entity.Design.PluralizationServices.PluralizationService.CreateService(new System.Globalization.CultureInfo("en-gb")).Pluralize(name);
		}

		protected List<string> ToAmazonOrderIdList(QuaberiaObject orderIds)
		{
			List<string> ids;

			if (orderIds.Type == QuaberiaObjectType.ListValue)
			{
				// A list input is taken as the ID list; a string input is split on commas with
				// empty entries dropped.
				ids = (List<string>)orderIds;
			}
			else
			{
				ids = ((string)orderIds).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
			}

			// The index only advances when an ID is kept, because RemoveAt shifts the next ID into
			// the current slot. E.g. for " 123-1234567-1234567,abc" the first ID is trimmed and
			// kept, then "abc" is logged, removed and counted in ErrorCount.
			for (int i = 0; i < ids.Count; )
			{
				ids[i] = ids[i].Trim();

				// Accepts exactly three, seven and seven digits joined by hyphens; \A and \z
				// reject any leading or trailing text.
				if (!Regex.IsMatch(ids[i], @"\A\d\d\d-\d\d\d\d\d\d\d-\d\d\d\d\d\d\d\z"))
				{
					Parent.Log.Warning("'" + ids[i] + "' is not a valid Amazon order ID, so it will be ignored. Order IDs must be in 3-7-7 format.");
					ids.RemoveAt(i);
					ErrorCount++;
				}
				else
				{
					i++;
				}
			}

			return ids;
		}

		private bool ValidateConnectionRegions(ILog log)
		{
			// Every region is checked rather than stopping at the first, so each region missing a
			// token gets its own log entry before the task fails.
			var result = true;
			var regions = Marketplaces.GetEnabledRegions();

			foreach (var region in regions)
			{
				if (String.IsNullOrEmpty(Connection.GetAccessToken(region)))
				{
					var marketplaces = Marketplaces.GetEnabledMarketplaces(region).Select(m => m.ToMarketplaceName());
					// Picks the wording for one marketplace versus several in the message.
					var plural = marketplaces.Count() > 1 ? "s are" : " is";

					log.Error($"The {String.Join(", ", marketplaces)} marketplace{plural} enabled, but the connection does not contain a token for the {region.ToRegionName()} region");
					result = false;
				}
			}

			return result;
		}
	}
}

/*
 * Exports BigCommerce orders to an XML file, optionally limited to one order status. RunInternal
 * connects, builds a status_id query parameter unless DownloadStatus is Any, and passes the orders
 * entity, output file, start date and parameters to the inherited Get. A failed connection
 * completes progress and sets Fail; any exception is logged, sets Fail and returns an empty
 * object.
 */
namespace Quaberia.Ecommerce.BigCommerce
{
	using System;
	using System.Collections.Specialized;
	using System.ComponentModel;

	using Quaberia.Core.Attributes;
	using Quaberia.Core.Extensions;
	using Quaberia.Core.Interfaces;
	using Quaberia.Core.Objects;

	[Serializable]
	[Task(Consts.Tasks.ExportOrders, "Workflow")]
	[HelpLink(Consts.HelpLink.ExportOrders)]
	public class DownloadOrders : BcBase
	{
		[Category(Consts.Categories.BigCommerceSettings)]
		[DisplayName("Output File")]
		[Description("The file to save the exported records to.")]
		public QuaberiaObject OutputFile { get; set; }

		[Category(Consts.Categories.BigCommerceSettings)]
		[DisplayName(Consts.Settings.ExportAll)]
		[Description(Consts.Settings.ExportAllDescription)]
		public bool DownloadAll { get; set; }

		[Category(Consts.Categories.BigCommerceSettings)]
		[DisplayName(Consts.Settings.ExportStage)]
		[Description(Consts.Settings.ExportStageDescription)]
		public OrderStatus DownloadStatus { get; set; }

		public DownloadOrders()
		{
			this.Name = Consts.Tasks.ExportOrders;
			this.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "big_commerce_export_orders.xml");
			// Unlike the customer and product exports, orders default to a full export, filtered
			// to orders awaiting fulfilment.
			this.DownloadAll = true;
			this.DownloadStatus = OrderStatus.AwaitingFulfillment;
		}

		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			QuaberiaObject returnObject = new QuaberiaObject();

			try
			{
				if (this.Connect())
				{
					// Set Up Additional Parameters
					NameValueCollection additionalParameters = new NameValueCollection();
					if (this.DownloadStatus != OrderStatus.Any)
						additionalParameters.Add("status_id", ((int)DownloadStatus).ToString());

					if (this.DownloadAll)
						returnObject = this.Get(Entity.orders, this.OutputFile, new DateTime(1980, 1, 1), additionalParameters, progress, log);
					else
						returnObject = this.Get(Entity.orders, this.OutputFile, this.LastRan, additionalParameters, progress, log);
				}
				else
				{
					progress.Complete();
					this.LastResult = ResultCode.Fail;
				}
			}
			catch (Exception x)
			{
				log.Error(x);
				this.LastResult = ResultCode.Fail;
			}

			return returnObject;
		}
	}
}

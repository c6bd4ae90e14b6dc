/*
 * Exports BigCommerce products to an XML output file as a workflow task, following the same steps
 * as the customer export: connect, choose the start date, then let the inherited Get fetch and
 * save the records. When Connect returns false, progress is completed and LastResult is set to
 * Fail; any exception is logged and also gives Fail.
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
	[Task(Consts.Tasks.ExportProducts, "Workflow")]
	[HelpLink(Consts.HelpLink.ExportProducts)]
	public class DownloadProducts : BcBase
	{
		[Category(Consts.Categories.BigCommerceSettings)]
		[DisplayName("Output File")]
		[Description("The file to save the exported records to.")]
		public QuaberiaObject OutputFile { get; set; }

		[Category(Consts.Categories.BigCommerceSettings)]
		[DisplayName(Consts.Settings.ExportAll)]
		[Description(Consts.Settings.ExportAllDescription)]
		public bool DownloadAll { get; set; }

		public DownloadProducts()
		{
			this.Name = Consts.Tasks.ExportProducts;
			this.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "big_commerce_export_products.xml");
			this.DownloadAll = false;
		}

		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			QuaberiaObject returnObject = new QuaberiaObject();

			try
			{
				if (this.Connect())
				{
					NameValueCollection additionalParameters = new NameValueCollection();

					// DownloadAll true sends a fixed early start date in place of LastRan, while
					// the default false exports from LastRan. No extra query parameters are added.
					if (this.DownloadAll)
						returnObject = this.Get(Entity.products, this.OutputFile, new DateTime(1980, 1, 1), additionalParameters, progress, log);
					else
						returnObject = this.Get(Entity.products, this.OutputFile, this.LastRan, additionalParameters, progress, log);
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

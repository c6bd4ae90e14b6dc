/*
 * Exports BigCommerce customers to an XML output file as a workflow task. RunInternal connects,
 * then hands the customers entity, the output file and a start date to the inherited Get, which
 * supplies the result. A failed connection or any exception sets LastResult to Fail and returns an
 * empty object.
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
	[Task(Consts.Tasks.ExportCustomers, "Workflow")]
	[HelpLink(Consts.HelpLink.ExportCustomers)]
	public class DownloadCustomers : BcBase
	{
		[Category(Consts.Categories.BigCommerceSettings)]
		[DisplayName("Output File")]
		[Description("The file to save the exported records to.")]
		public QuaberiaObject OutputFile { get; set; }

		[Category(Consts.Categories.BigCommerceSettings)]
		[DisplayName(Consts.Settings.ExportAll)]
		[Description(Consts.Settings.ExportAllDescription)]
		public bool DownloadAll { get; set; }

		public DownloadCustomers()
		{
			this.Name = Consts.Tasks.ExportCustomers;
			this.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "big_commerce_export_customers.xml");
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

					// With DownloadAll false, LastRan is passed as the start date; with it true, a
					// fixed early date is passed instead. The parameter collection stays empty for
					// customers.
					if (this.DownloadAll)
						returnObject = this.Get(Entity.customers, this.OutputFile, new DateTime(1980, 1, 1), additionalParameters, progress, log);
					else
						returnObject = this.Get(Entity.customers, this.OutputFile, this.LastRan, additionalParameters, progress, log);
				}
				else
				{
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

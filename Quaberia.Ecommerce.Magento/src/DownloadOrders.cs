/*
 * Exports Magento orders as a workflow task. It lists order summaries through the XML-RPC API
 * using the inherited filters plus an optional status filter. It then fetches full details for
 * each order whose status matches and serializes those details into the configured output file.
 * The DownloadStage value becomes both a "status" filter sent to the API and a lowercase list used
 * to recheck each order locally. Each saved order's updated_at is passed to
 * UpdateWorkingDownloadFrom, and SetDownloadFrom is called only after a run that connected and
 * finished without an exception.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Magento.Objects;
using Quaberia.Ecommerce.Magento.XmlRpc;

namespace Quaberia.Ecommerce.Magento
{
	/// <summary>
	/// Magento Order file to API connector.
	/// </summary>
	[Task("Export Orders", "Workflow")]
	[HelpLink("magento/export-orders.html")]
	[Serializable]
	public class DownloadOrders : FilterableDownloadBase
	{
		#region [ Public Operations ]

		/// <summary>
		/// Order status which data must match and be downloaded
		/// </summary>
		[Category("Order Settings"), DisplayName("Export Stage"), Description("The order status to filter on")]
		public QuaberiaObject DownloadStage { get; set; }

		#endregion [ Public Operations ]

		#region [ Constructors ]
		/// <summary>
		/// Initializes a new instance of a <see cref="DownloadOrders"/> task.
		/// </summary>
		public DownloadOrders() : base("orders")
		{
			Name = "Export Orders";
			DownloadStage = new QuaberiaObject(QuaberiaObjectType.StaticValue);
		}
		#endregion [ Constructors ]

		#region [ Protected Overridden Properties ]
		/// <summary>
		/// Downloads orders from Magento and saves them to the output file.
		/// </summary>
		/// <param name="input">The input file.</param>
		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			progress.Update(0);
			QuaberiaObject returnValue = new QuaberiaObject(QuaberiaObjectType.FileValue);
			List<OrderInfo> orders = new List<OrderInfo>();

			//Open the out stream
			try
			{
				// The stream is opened before connecting, so the file is written even when
				// connecting or listing fails, holding whatever orders were gathered.
				using (var outStream = OutputFile.OpenWrite("Output File", false, null, true))
				{
					//Process
					try
					{
						if (Connect())
						{
							XmlRpcStruct oFilters = GetFilters();
							List<string> stageList = new List<string>();
							// Without a DownloadStage value, no status filter is added and
							// stageList stays empty, so every listed order is accepted below.
							if (DownloadStage.HasValue)
							{
								//Decode the stage to a status filter
								XmlRpcStruct stageFilter = GenerateFilter(FilterType.eq, DownloadStage);
								// The same filter struct goes to the API under "status", and its
								// values are also copied into stageList so that each order's
								// status is checked again locally.
								oFilters.Add("status", stageFilter);
								// Each filter value is either one string or a string array, for
								// example a single stage or several. All of them are lowercased so
								// that the later comparison ignores case.
								foreach (object value in stageFilter.Values)
								{
									if (value is string)
										stageList.Add(value.ToString().ToLower());
									else
									{
										string[] values = ((string[])(value));
										for (int j = 0; j < values.Length; j++)
										{
											string v = values[j];
											stageList.Add(v.ToLower());
										}
									}
								}
							}
							LogFilters(oFilters);
							List<Order> ordersList = new List<Order>(Quaberia.Ecommerce.Magento.Objects.Order.List(Site.Url, Site.KeepAlive,
								Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId, oFilters));
							// InCount counts the listed summaries. OutCount is reset here and then
							// incremented once per order visited, whether it is saved or skipped.
							float total = InCount = ordersList.Count;
							OutCount = 0;

							if (DownloadAll)
							{
								log.Info(String.Format("Processing {0} order(s)", total));
							}
							else
							{
								log.Info(String.Format("Processing {0} order(s) from {1}", total,
									TimeZoneInfo.ConvertTimeFromUtc(WorkingDownloadFrom, TimeZoneInfo.Local).ToString()));
							}
							foreach (Order order in ordersList)
							{
								if (progress.Cancelled)
									break;
								// check the Order status
								if ((stageList.Count == 0) || stageList.Contains(order.status.ToLower()))
								{
									// This is one extra request per accepted order, fetching full
									// details by increment_id. An exception here ends the loop and
									// fails the run, but the orders gathered so far are still
									// written.
									OrderInfo orderInfo = Quaberia.Ecommerce.Magento.Objects.Order.Info(Site.Url,
										Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId, order.increment_id);
									orderInfo.external_id = Core.RunTime.Truth.GetExternalId(orderInfo, orderInfo.internal_id, Parent.Id);
									orders.Add(orderInfo);
									UpdateWorkingDownloadFrom(orderInfo.updated_at);
								}
								else if (stageList.Count == 1)
								{
									// With exactly one stage, the message names it; with several
									// stages, a generic message is logged instead.
									log.Debug(String.Format("Skipping order with increment ID {0}, it's status '{1}' " +
										"does not match the download stage '{2}'", order.increment_id, order.status, stageList[0]),
										LogLevelEnum.Task);
								}
								else
								{
									log.Debug(String.Format("Skipping order with increment ID {0}, it's status '{1}' " +
										"is not in the list of download stages", order.increment_id, order.status),
										LogLevelEnum.Task);
								}
								// OutCount++ yields the value before the increment, so the 3rd of
								// 4 orders reports 2 / 4 * 100 = 50. total is a float, so the
								// division is not truncated.
								progress.Update(Convert.ToInt32((OutCount++ / total) * 100));
							}
							// The nested assignments leave LastResult as Cancelled or Success
							// depending on cancellation.
							LastResult = progress.Cancelled ? LastResult = ResultCode.Cancelled : LastResult = ResultCode.Success;
							returnValue = OutputFile.ToTaskReturnFile();
							SetDownloadFrom();
						}
						else
						{
							log.Error("Unable to connect to Magento.");
							LastResult = ResultCode.Fail;
						}
					} catch (Exception e) {
						log.Error(e);
						LastResult = ResultCode.Fail;
					}
					// This runs whether the inner block succeeded or failed. Only orders that
					// passed the status check and were fetched are written.
					SerializeStreamHelper.Serialize<List<OrderInfo>>(outStream, orders);
					log.Debug(string.Format("{0} orders saved to {1}", orders.Count, OutputFile), LogLevelEnum.Task);
				}
			}
			catch (Exception e)
			{
				// Catches failures opening or writing the stream; returnValue stays the empty
				// FileValue.
				log.Error(e);
				LastResult = ResultCode.Fail;
			}
			progress.Complete();
			return returnValue;
		}
		#endregion [ Protected Overridden Properties ]
	}
}

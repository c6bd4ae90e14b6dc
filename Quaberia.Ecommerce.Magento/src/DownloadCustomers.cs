/*
 * Exports Magento customers as a workflow task. It lists customers through the XML-RPC API using
 * the inherited filters, can add more data to each one, and serializes the whole list into the
 * configured output file. RunInternal drives the run. The private address helpers fill in each
 * customer's default billing and shipping addresses in place, using the Site session opened by
 * Connect. Each customer's updated_at is passed to UpdateWorkingDownloadFrom, and SetDownloadFrom
 * is called only after a run that connected and finished without an exception.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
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
	/// Magento Customer file to API connector.
	/// </summary>
	[Task("Export Customers", "Workflow")]
	[HelpLink("magento/export-customers.html")]
	[Serializable]
	public class DownloadCustomers : FilterableDownloadBase
	{
		#region [ Public Operations ]

		/// <summary>
		/// Only return the primary fields when false - more efficient (a setting will always be downloaded)
		/// </summary>
		[Category("Export Settings"), DisplayName("Download Detailed"), Description("")]
		public bool DownloadDetails { get; set; }

		/// <summary>
		/// Include the entire customer address book - a separate request will be made for each customer
		/// </summary>
		[Category("Export Settings"), DisplayName("Download Address Book"), Description("Set to true to download the full address book for customers.")]
		public bool DownloadAddressBook { get; set; }

		#endregion [ Public Operations ]

		#region [ Constructors ]
		/// <summary>
		/// Initializes a new instance of a <see cref="DownloadCustomers"/> task.
		/// </summary>
		public DownloadCustomers() : base("customers")
		{
			Name = "Export Customers";
			// Details are on by default, while the address book is off because it costs one extra
			// request per customer.
			DownloadDetails = true;
			DownloadAddressBook = false;
		}
		#endregion [ Constructors ]

		#region [ Protected Overridden Properties ]
		/// <summary>
		/// Downloads customers from Magento and saves them to the output file.
		/// </summary>
		/// <param name="input">The input file.</param>
		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			progress.Update(0);
			QuaberiaObject returnValue = new QuaberiaObject(QuaberiaObjectType.FileValue);
			List<Customer> customers = new List<Customer>();

			//Open the out stream
			try
			{
				// The stream is opened before connecting, so the file is written even when
				// connecting or listing fails. It then holds whatever was gathered, which is an
				// empty list if the listing itself failed.
				using (var outStream = OutputFile.OpenWrite("Output File", false, null, true))
				{
					//Process
					try
					{
						if (Connect())
						{
							XmlRpcStruct oFilters = GetFilters();
							LogFilters(oFilters);
							customers = new List<Customer>(Customer.List(Site.Url, Site.KeepAlive,
								Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId, oFilters));
							// total is a float, so i / total in the progress calls is not
							// truncated. For the 5th of 20 customers, i is 4 before the increment
							// and the progress is 4 / 20 * 100 = 20.
							float total = InCount = customers.Count;

							// If cancellation is already requested here, the else branch runs
							// instead, so every listed customer's updated_at is still recorded.
							if (DownloadDetails && !progress.Cancelled)
							{
								log.Info(String.Format("Downloading details for {0} customer(s).", total));
								int i = 0;
								foreach (var item in customers)
								{
									if (progress.Cancelled)
										break;
									UpdateWorkingDownloadFrom(item.updated_at);
									progress.Update(Convert.ToInt32((i++ / total) * 100));
									// Billing must be fetched before shipping, because
									// DownloadShippingAddress copies the billing address when both
									// ids match.
									DownloadBillingAddress(item);
									DownloadShippingAddress(item);
									// external_id is only assigned on this detailed path; the
									// summary-only branch leaves it as listed.
									item.external_id = Core.RunTime.Truth.GetExternalId(item, item.internal_id, Parent.Id);
								}
							}
							else
							{
								foreach (var item in customers)
								{
									UpdateWorkingDownloadFrom(item.updated_at);
								}
							}

							if (DownloadAddressBook && !progress.Cancelled)
							{
								log.Info(String.Format("Downloading addresses for {0} customer(s).", total));
								int i = 0;
								foreach (var item in customers)
								{
									if (progress.Cancelled)
										break;
									progress.Update(Convert.ToInt32((i++ / total) * 100));
									try
									{
										// This is one extra request per customer. A failure only
										// logs a warning and leaves that customer's AddressBook
										// unchanged, so the loop carries on.
										item.AddressBook = CustomerAddress.List(Site.Url, Site.KeepAlive,
											Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId, item.customer_id);
									}
									catch (System.Exception)
									{
										_log.Warning(String.Format("Unable to list address book for customer: {0}",
											item.email));
									}
								}
							}

							progress.Update(100);
							// A cancelled run still returns the output file and still calls
							// SetDownloadFrom, just like a successful one.
							LastResult = !progress.Cancelled ? ResultCode.Success : ResultCode.Cancelled;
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
					// This runs after both success and failure of the inner block, so a partly
					// enriched or empty list is still written.
					SerializeStreamHelper.Serialize<List<Customer>>(outStream, customers);
					log.Debug(string.Format("{0} customers saved to {1}", customers.Count, OutputFile), LogLevelEnum.Task);
					// OutCount mirrors the listed count, not the number of customers that received
					// details or addresses.
					OutCount = InCount;
				}
			}
			catch (Exception e)
			{
				// Catches failures opening or writing the output stream; returnValue then stays
				// the empty FileValue created at the start.
				log.Error(e);
				LastResult = ResultCode.Fail;
			}
			progress.Complete();
			return returnValue;
		}

		private void DownloadBillingAddress(Customer customer)
		{
			try
			{
				customer.default_billing_address = DownloadAddress(customer.default_billing);
			}
			catch (System.Exception)
			{
				_log.Warning(String.Format("Billing address not found for customer: {0}", customer.email));
			}
		}

		private void DownloadShippingAddress(Customer customer)
		{
			// Equal ids, including both null, skip the second request. The shipping address then
			// takes the billing value, which is null if the billing lookup failed.
			if (customer.default_shipping == customer.default_billing)
			{
				customer.default_shipping_address = customer.default_billing_address;
				return;
			}
			try
			{
				customer.default_shipping_address = DownloadAddress(customer.default_shipping);
			}
			catch (System.Exception)
			{
				_log.Warning(String.Format("Shipping address not found for customer: {0}", customer.email));
			}
		}

		private CustomerAddress DownloadAddress(string addressId)
		{
			// Convert.ToInt32 throws FormatException for a non-numeric id. Both callers catch
			// that, or any API error, and log a warning naming the customer's email.
			return CustomerAddress.Info(Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword,
				Site.SessionId, Convert.ToInt32(addressId));
		}

		#endregion [ Protected Overridden Properties ]
	}
}

/*
 * Exports B2B Wave orders, narrowing the request by submission date and by named order statuses,
 * and optionally enriching each order with its customer, address book and products. Parameters
 * builds the query and turns the chosen status names into B2B Wave status ids, calling
 * status_orders.json again only when the chosen names differ from those cached by an earlier call.
 * ProcessRecords drops orders not submitted after SubmittedFrom. Process fills in related records
 * through extra lookups, logging warnings rather than failing, then moves SubmittedFrom forward to
 * the newest submission time seen, so all three methods share that value.
 */
using Quaberia.Core.Attributes;
using Quaberia.Core.Exceptions;
using Quaberia.Ecommerce.B2BWave.Objects;
using Quaberia.Core.Objects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Quaberia.Ecommerce.B2BWave.Tasks
{
    [Serializable]
    [Task("Export Orders", "Workflow")]
    [HelpLink("b2b-wave/export-orders.html")]
    public class ExportOrders : B2BWaveBaseExportTask<B2BWaveOrder>
    {
		#region [ Properties ]

        [Category("Customer Settings")]
        [DisplayName("Export Customer Address Book")]
        [Description("Optionally export the related customer address book for each order. Please note, the Export Customers option must be set to true for this option to work.")]
        public bool ExportCustomerAddressBook { get; set; }

        [Category("Customer Settings")]
        [DisplayName("Export Customers")]
        [Description("Optionally export the related customer record for each order.")]
        public bool ExportCustomers { get; set; }

        [Category("Filter Settings")]
        [DisplayName("Export All")]
        [Description("Optionally export all records from B2B Wave.")]
        public bool ExportAll { get; set; }

        [Category("Filter Settings")]
        [DisplayName("Order Status")]
        [Description("Optionally select one or more order status to filter the export from B2B Wave.")]
        public QuaberiaObject OrderStatusList { get; set; }

        [Category("Filter Settings")]
        [DisplayName("Submitted From")]
        [Description("Export orders from B2B Wave submitted after this date.")]
        public DateTime SubmittedFrom { get; set; }

        [Category("Product Settings")]
        [DisplayName("Export Products")]
        [Description("Optionally export the related product record for each order item.")]
        public bool ExportProducts { get; set; }

        #endregion

        public ExportOrders() : base("orders")
        {
            this.Name = "Export Orders";
            this.ExportCustomerAddressBook = false;
            this.ExportCustomers = false;
            this.ExportAll = false;
            this.OrderStatusList = new QuaberiaObject(QuaberiaObjectType.ListValue);
            // Defaults to 24 hours before the task object is created, in local time;
            // ProcessRecords and Process also compare against it in local time.
            this.SubmittedFrom = DateTime.Now.AddDays(-1);
            this.ExportProducts = false;
        }

        #region [ Internal Properties ]

		/// <summary>
		/// Status names used the last time the id map was rebuilt; Parameters compares the current
		/// selection with it to decide whether to call status_orders.json again.
		/// </summary>
		private List<string> _orderStatusListCache { get; set; }

        /// <summary>
        /// Maps each selected status name to its B2B Wave id; its values become the
        /// status_order_id_in[] parameter.
        /// </summary>
        private Dictionary<string, string> _orderStatusData { get; set; }

		#endregion

        #region [ Methods ]

        protected override string Resource()
        {
            return "orders.json";
        }

        protected override Dictionary<string, List<string>> Parameters()
        {
            Dictionary<string, List<string>> parameters = base.Parameters();

            if (!ExportAll)
            {
                // The server filter is by UTC date only; ProcessRecords then drops orders at or
                // before the exact SubmittedFrom time.
                parameters.Add("submitted_at_gteq", new List<string> { SubmittedFrom.ToUniversalTime().ToString("yyyy-MM-dd") });
            }

            List<string> orderStatusIDs = new List<string>();

            // A list-type setting is used as it is; any other type is read as one status name and
            // wrapped in a one-item list.
            if (this.OrderStatusList.Type == QuaberiaObjectType.ListValue)
            {
                orderStatusIDs = (List<string>)this.OrderStatusList;
            }
            else
            {
                orderStatusIDs = new List<string>() { (string)this.OrderStatusList };
            }

			if (this._orderStatusListCache == null)
			{
				this._orderStatusListCache = new List<string>();
			}

			if (orderStatusIDs.Count > 0)
            {
				// Symmetric difference of the current and cached names: current {Paid, Sent}
				// against cached {Paid} gives {Sent}, so the map is rebuilt, while equal sets give
				// an empty list and the cached map is reused. Order does not matter, and the first
				// call, with an empty cache, always rebuilds.
				List<string> newStatuses = orderStatusIDs.Except(this._orderStatusListCache).ToList();

				newStatuses.AddRange(this._orderStatusListCache.Except(orderStatusIDs));

				if (newStatuses.Count > 0)
                {
                    this._orderStatusData = new Dictionary<string, string>();

                    // All statuses are fetched without filters and matched by name below, because
                    // the setting holds names but the order query needs ids.
                    List<OrderStatus> orderStatusData = Client.Get<List<OrderStatus>>("status_orders.json", null);

                    if (orderStatusData != null && orderStatusData.Count > 0)
                    {
                        List<string> unrecognisedOrderStatusList = new List<string>();

                        foreach (string orderStatus in orderStatusIDs)
                        {
                            // Exact, case-sensitive name comparison; if several statuses share a
                            // name, the first one's id is taken. A name selected twice makes Add
                            // throw, because the map is keyed by name.
                            List<OrderStatus> matchingStatuses = orderStatusData.Where(os => os.name.Equals(orderStatus)).ToList();

                            if (matchingStatuses.Count == 0)
                            {
                                unrecognisedOrderStatusList.Add(orderStatus);
                            }
                            else
                            {
                                this._orderStatusData.Add(orderStatus, matchingStatuses[0].id);
                            }
                        }

                        if (unrecognisedOrderStatusList.Count > 0)
                        {
                            // The flag is true when exactly one name is unknown: one unknown name
                            // gives "status ... does not exist", two give "statuses ... do not
                            // exist".
                            bool plural = unrecognisedOrderStatusList.Count == 1;

                            throw new QuaberiaException(string.Format("There was an error retrieving the order status parameter. The following status{0} do{1} not exist in B2B Wave: {2}", plural ? "" : "es", plural ? "es" : "", string.Join(",", unrecognisedOrderStatusList)));
                        }
                    }
                    else
                    {
                        // With nothing returned the selection cannot be checked; the map stays
                        // empty, so status_order_id_in[] is sent with no ids.
                        this._log.Warning("There was an issue retrieving the order status parameter. There were no statuses returned from B2B wave endpoint so Quaberia was unable to validate this task setting.");
                    }

					// Stored only after validation passes, so a throw above leaves the cache as it
					// was and the next call tries the lookup again.
					this._orderStatusListCache = (List<string>)this.OrderStatusList;
                }

                List<string> statusOrderIDData = new List<string>();

                foreach (KeyValuePair<string, string> valuePair in this._orderStatusData)
                {
                    statusOrderIDData.Add(valuePair.Value);
                }

                parameters.Add("status_order_id_in[]", statusOrderIDData);
            }

            return parameters;
        }

        /// <summary>
        /// Enriches one order in place; each failed lookup is logged as a warning and the order
        /// keeps whatever related data was found.
        /// </summary>
        protected override void Process(B2BWaveOrder record)
        {
            Dictionary<string, List<string>> parameters = new Dictionary<string, List<string>>();

            if (this.ExportCustomers)
            {
                string customerEmailAddress = record.order.customer_email;

                if (!string.IsNullOrEmpty(customerEmailAddress))
                {
                    try
                    {
                        // Parsing throws for a malformed address, which the outer catch turns into
                        // a warning; the address is rebuilt as user@host, leaving out any display
                        // name, before it is sent as the email filter.
                        System.Net.Mail.MailAddress addr = new System.Net.Mail.MailAddress(customerEmailAddress);

                        string userName = addr.User;

                        string hostName = addr.Host;

                        parameters.Add("email", new List<string> { (userName + "@" + hostName) });

                        Customer customerData = Client.Get<Customer>("customers/by_email.json", parameters);

                        if (customerData != null)
                        {
                            record.order.customer = customerData;

                            if (this.ExportCustomerAddressBook)
                            {
                                // One dictionary is reused for every lookup in this method, so it
                                // is cleared before each new query.
                                parameters.Clear();

                                parameters.Add("customer_id_eq", new List<string> { record.order.customer.id });

                                try
                                {
                                    Address[] customerAddressBookData = Client.Get<Address[]>("addressbooks.json", parameters);

                                    if (customerAddressBookData != null && customerAddressBookData.Count() > 0)
                                    {
                                        record.order.customer.address_book = customerAddressBookData;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    this._log.Warning("There was an error retrieving the address book for customer " + record.order.customer.id + ": " + ex.Message);
                                }
                            }

                        }
                        else
                        {
                            // Reads the email back from the parameters, which still hold it
                            // because they are cleared only after a customer is found.
                            this._log.Warning("There was an error retrieving the customer record for order " + record.order.id + ": There was no customer found matching the criteria (email = " + string.Join(",", parameters.First().Value) + ").");
                        }
                    }
                    catch (Exception ex)
                    {
                        this._log.Warning("There was an error retrieving the customer record for order " + record.order.id + ": " + ex.Message);
                    }
                }
                else
                {
                    this._log.Warning("There was an error retrieving the customer record for order " + record.order.id + ": The customer does not have an email address in B2B Wave.");
                }
            }

			if (this.ExportProducts && record.order.order_products.Count() > 0)
			{
				foreach (B2BWaveOrderProduct orderItem in record.order.order_products)
				{
					parameters.Clear();

					// Each order item is looked up by its product code with code_eq; when several
					// products match, the first is attached.
					parameters.Add("code_eq", new List<string> { orderItem.order_product.product_code });

					try
					{
                        IEnumerable<Product> productData = Client.Get<Product[]>("products.json", parameters);

                        if (productData != null && productData.Count() > 0)
                        {
                            orderItem.order_product.product = productData.ToList()[0];
                        }
					}
					catch (Exception ex)
					{
						this._log.Warning("There was an error retrieving the product records for order " + record.order.id + ": " + ex.Message);
					}
				}
			}

			// Advances SubmittedFrom to the newest submission time processed, so later Parameters
			// and ProcessRecords calls on this instance start after that order.
			if (record.order.submitted_at.ToLocalTime() > this.SubmittedFrom)
			{
				this.SubmittedFrom = record.order.submitted_at.ToLocalTime();
			}
        }

        /// <summary>
        /// Example of the local-time comparison: with SubmittedFrom at 10:00, an order submitted at
        /// 10:00 is dropped and one at 10:01 is kept.
        /// </summary>
        protected override List<B2BWaveOrder> ProcessRecords(List<B2BWaveOrder> records)
        {
            if (this.ExportAll)
            {
                return records;
            }
            else
            {
                return records.Where(r => r.order.submitted_at.ToLocalTime() > SubmittedFrom).ToList();
            }
        }

        #endregion
    }
}

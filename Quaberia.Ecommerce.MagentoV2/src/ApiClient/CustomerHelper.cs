/*
 * Looks up Magento customers by id through the REST client and remembers each answer per helper
 * instance, so repeated lookups of one id cost a single request. GetCustomerFromOrder passes an
 * order's customer_id to GetCustomer only for orders not flagged as guest orders. A failed or
 * empty lookup is remembered as null too, so later calls for that id return null without asking
 * Magento again.
 */
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.MagentoV2.Objects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quaberia.Ecommerce.MagentoV2.ApiClient
{
    public class CustomerHelper
    {
        #region Constructor

        public CustomerHelper(MagentoV2ApiClient client)
        {
            _client = client;
            _customerCache = new Dictionary<int, Customer>();
        }

        #endregion Constructor

        #region Public Methods

        public Customer GetCustomer(int? id, ILog log, bool ignoreErrors = false)
        {
            Customer customer = null;

            // Null, zero and negative ids skip both the cache and the request; GetCustomer(0, log)
            // returns null without logging.
            if (id != null && id > 0)
            {
                if (_customerCache.ContainsKey((int)id))
                {
                    customer = _customerCache[(int)id];
                }
                else
                {
                    log.Debug(string.Format("Looking up customer '{0}'", id), LogLevelEnum.Task);
                    try
                    {
                        MagentoRestRequest request = new MagentoRestRequest();
                        request.Resource = string.Format("customers/{0}", id);
                        var response = _client.Execute<Customer>(request);
                        // A missing response or body stores null, which ContainsKey still reports
                        // as a hit on the next call.
                        _customerCache[(int)id] = response?.Data;
                        customer = response?.Data;
                    }
                    catch (Exception ex)
                    {
                        // Stored before the throw, so with ignoreErrors false the first call
                        // throws but a second call for the same id returns the cached null.
                        _customerCache[(int)id] = null;
                        if (ignoreErrors)
                        {
                            log.Warning(string.Format("Lookup failed for customer '{0}': {1}", id, ex.Message));
                        }
                        else
                        {
                            throw new Exception(string.Format("Lookup failed for customer '{0}'", id), ex);
                        }
                    }
                }
            }

            return customer;
        }

        public Customer GetCustomerFromOrder(SalesOrder order, ILog log, bool ignoreErrors = false)
        {
            Customer customer = null;
            // A customer_is_guest of null or 0 counts as a registered customer; any other value,
            // such as 1, returns null without a lookup.
            if (order != null && (order.customer_is_guest == null || order.customer_is_guest == 0))
            {
                customer = this.GetCustomer(order.customer_id, log, ignoreErrors);
            }
            return customer;
        }

        #endregion Public Methods

        #region Private Members

        private MagentoV2ApiClient _client;
        /// <summary>
        /// Keyed by Magento customer id; entries are never removed and may hold null.
        /// </summary>
        private Dictionary<int, Customer> _customerCache;

        #endregion Private Members
    }
}

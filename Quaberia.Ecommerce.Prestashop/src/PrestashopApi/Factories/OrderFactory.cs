/*
 * Reads orders and changes only their state, through the "orders" resource with reference as the
 * lookup field. Get fills in currency, invoice address and delivery address through helper
 * factories, reusing earlier results from per-instance caches, and loads a detail record for each
 * order row. Update picks the new state from an id, a state name or the NotifyStatus given at
 * construction. Add always throws, so orders cannot be created here.
 */
using System;
using System.Collections.Generic;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Helpers;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects.Associations;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Factories
{
    public class OrderFactory : RestSharpFactory<Order>
    {
        /// <summary>
        /// Zero when the one-argument constructor is used; Update falls back to it when neither a
        /// state id nor a state name is given.
        /// </summary>
        private long NotifyStatus;
        private AddressFactory AddressFactory;
        private CurrencyFactory CurrencyFactory;
        private OrderDetailFactory OrderDetailFactory;
        /// <summary>
        /// Both address ids of an order share this cache, so a delivery address equal to the
        /// invoice address is fetched once; entries stay for the life of this factory.
        /// </summary>
        private Dictionary<long, Address> AddressCache;
        private Dictionary<long, Currency> CurrencyCache;

        public OrderFactory(Site site) :
            base(site)
        {
            this.AddressFactory = new AddressFactory(site);
            this.CurrencyFactory = new CurrencyFactory(site);
            this.OrderDetailFactory = new OrderDetailFactory(site);
            this.AddressCache = new Dictionary<long, Address>();
            this.CurrencyCache = new Dictionary<long, Currency>();
        }

        public OrderFactory(Site site, long notify) :
            base(site)
        {
            this.NotifyStatus = notify;
            this.AddressFactory = new AddressFactory(site);
            this.CurrencyFactory = new CurrencyFactory(site);
            this.OrderDetailFactory = new OrderDetailFactory(site);
            this.AddressCache = new Dictionary<long, Address>();
            this.CurrencyCache = new Dictionary<long, Currency>();
        }

        protected override Order Add(Order record)
        {
            // Add always throws; the message removes the last letter of the resource name, so
            // "orders" becomes "order".
            throw new Exception($"Could not find matching {Resource().Remove(Resource().Length -1)} with the id, quaberia_id or {this.Reference()} provided. Please check your data and retry.");
        }

        public override Order Get(long? id)
        {
            Order order = base.Get(id);
            if (order != null)
            {
                if (order.id_currency != null)
                {
                    if (CurrencyCache.ContainsKey(order.id_currency.Value))
                    {
                        order.associations.currency = CurrencyCache[order.id_currency.Value];
                    }
                    else
                    {
                        //Add to cache to avoid duplicate API calls
                        order.associations.currency = CurrencyCache[order.id_currency.Value] = this.CurrencyFactory.Get(order.id_currency);
                    }
                }
                if (order.id_address_invoice != null)
                {
                    if (AddressCache.ContainsKey(order.id_address_invoice.Value))
                    {
                        order.invoice_address = AddressCache[order.id_address_invoice.Value];
                    }
                    else
                    {
                        //Add to cache to avoid duplicate API calls
                        order.invoice_address = AddressCache[order.id_address_invoice.Value] = this.AddressFactory.Get(order.id_address_invoice);
                    }
                }
                if (order.id_address_delivery != null)
                {
                    if (AddressCache.ContainsKey(order.id_address_delivery.Value))
                    {
                        order.delivery_address = AddressCache[order.id_address_delivery.Value];
                    }
                    else
                    {
                        //Add to cache to avoid duplicate API calls
                        order.delivery_address = AddressCache[order.id_address_delivery.Value] = this.AddressFactory.Get(order.id_address_delivery);
                    }
                }
                // Order rows are not cached: each row costs one request to OrderDetailFactory,
                // keyed by the row id.
                if (order.associations?.order_rows != null)
                {
                    foreach (Item item in order.associations.order_rows)
                    {
                        item.order_detail = this.OrderDetailFactory.Get(item.id);
                    }
                }
                
            }
            return order;
        }

        public override List<Order> GetAll()
        {
            return this.GetByFilter(null, false);
        }

        /// <summary>
        /// With detailed set, each order is refetched through Get so the caches above apply;
        /// progress is integer i*100/count, for 4 orders 0, 25, 50, 75.
        /// </summary>
        public override List<Order> GetByFilter(Dictionary<string, string> filter, bool date, bool detailed = false, Quaberia.Core.Interfaces.IProgress progress = null)
        {
            List<Order> Orders = base.GetByFilter(filter, date);
            if (detailed && Orders != null)
            {
                var count = Orders.Count;
                if (count > 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        Orders[i] = Get(Orders[i].id);
                        progress?.Update(Convert.ToInt32(i * 100) / count);
                    }
                }
            }
            return Orders;
        }

        public override string Reference()
        {
            return "reference";
        }

        public override string Resource()
        {
            return "orders";
        }

        /// <summary>
        /// Precedence is an explicit current_state id, then a lookup by current_state_name, then
        /// NotifyStatus; no other field of the order is changed.
        /// </summary>
        protected override Order Update(Order record, Order presta)
        {
            if (record.current_state != null)
            {
                presta.current_state = record.current_state;
            }
            else if (!string.IsNullOrEmpty(record.current_state_name))
            {
                var orderStateFactory = new OrderStateFactory(Site);
                // Finds the state by its Name reference; if nothing matches it throws before any
                // update request.
                var orderState = orderStateFactory.GetByReference(record.current_state_name);
                if (orderState != null)
                {
                    presta.current_state = orderState.id;
                }
                else
                {
                    throw new Exception($"Could not find state '{record.current_state_name}' for order '{this.Reference()}'. Please provide a valid id or name in your data.");
                }
            }
            else
            {
                presta.current_state = (long?)PrestashopHelper.UpdateField(presta.current_state, this.NotifyStatus);
            }

            return RequestUpdate(presta);
        }

    }
}

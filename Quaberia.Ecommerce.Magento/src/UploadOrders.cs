/*
 * Recreates an order through the remote shopping cart calls. It creates a cart, sets a guest or
 * registered customer, adds the products it can find, and sets billing and shipping addresses. It
 * then picks a shipping method and a payment method from those the cart offers, and places the
 * order. Each step is skipped when its data is missing or nothing matches, so the order is placed
 * with whatever could be set. The shipping and payment lists are read from the cart only after its
 * customer, products and addresses are set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Common;
using Quaberia.Core.Extensions;
using Quaberia.Ecommerce.Magento.Helper;
using Quaberia.Ecommerce.Magento.Objects;
using Quaberia.Ecommerce.Magento.XmlRpc;
using System.Linq;

namespace Quaberia.Ecommerce.Magento
{
    [Serializable]
    public class UploadOrders : UploadBase<OrderInfo>
    {
        public UploadOrders()
            : base("orders")
        {
        }

        /// <summary>
        /// No step catches exceptions, so a failed remote call leaves the method with the cart
        /// already created.
        /// </summary>
        protected override bool UploadRecord(OrderInfo record)
        {
            // Create the shopping cart
            int cartId = Cart.Create(this.Site.Url, this.Site.KeepAlive, this.Site.HttpAuthUser, this.Site.HttpAuthPassword, this.Site.SessionId, "1");

            // Set the customer
            CartCustomer cartCustomer = null;
            // Both addresses start null and are filled from the record or from the customer's
            // stored defaults, depending on the branch below.
            OrderAddress billingAddress = null;
            OrderAddress shippingAddress = null;
            // Only the exact string "1" selects the guest path. Any other value, including null,
            // is treated as a registered customer.
            if (record.customer_is_guest == "1")
            {
                cartCustomer = new CartCustomer() { mode = "guest" };

                // Guest name and email are set only when a billing address exists, since the names
                // are taken from it.
                if (record.billing_address != null)
                {
                    cartCustomer.email = record.customer_email;
                    cartCustomer.firstname = record.billing_address.firstname;
                    cartCustomer.lastname = record.billing_address.lastname;
                }

                // Guest addresses come only from the record, as there is no stored customer to
                // fall back on.
                billingAddress = record.billing_address;
                shippingAddress = record.shipping_address;
            }
            else
            {
                Customer customer = null;

                // Attempt to find customer by id
                int customerId;
                // An id that is missing or not an integer falls through to the email lookup. A
                // valid id never tries the email, even if Customer.Info finds nothing.
                if (!string.IsNullOrEmpty(record.customer_id) && int.TryParse(record.customer_id, out customerId))
                {
                    customer = Customer.Info(this.Site.Url, this.Site.KeepAlive, this.Site.HttpAuthUser, this.Site.HttpAuthPassword, this.Site.SessionId, customerId);
                }
                else
                {
                    // Attempt to find customer by email
                    if (!string.IsNullOrEmpty(record.customer_email))
                    {
                        XmlRpcStruct emailFilter = new XmlRpcStruct();
                        // Builds the filter {"email": {"eq": customer_email}}. If several
                        // customers share the email, the first in the result is used.
                        emailFilter.Add("eq", record.customer_email);
                        XmlRpcStruct filters = new XmlRpcStruct();
                        filters.Add("email", emailFilter);

                        Customer[] result = Customer.List(this.Site.Url, this.Site.KeepAlive, this.Site.HttpAuthUser, this.Site.HttpAuthPassword, this.Site.SessionId, filters);

                        if (result.Length > 0)
                        {
                            customer = result[0];
                        }
                    }
                }

                // When no customer is found, cartCustomer and both addresses stay null, so the
                // customer and address steps below are skipped.
                if (customer != null)
                {
                    // Registered mode copies the id, email, names and stored password hash from
                    // the customer that was found.
                    cartCustomer = new CartCustomer() { mode = "customer", customer_id = customer.customer_id, email = customer.email, firstname = customer.firstname, lastname = customer.lastname, password = customer.password_hash };

                    // Set the customers billing address
                    if (record.billing_address != null)
                    {
                        billingAddress = record.billing_address;
                    }
                    else if (!string.IsNullOrEmpty(customer.default_billing) && int.TryParse(customer.default_billing, out customerId))
                    {                        
                        // customerId is reused to hold the default billing address id. Only names,
                        // street, city, region, telephone, postcode and country are copied, and a
                        // null result leaves billingAddress null.
                        CustomerAddress address = CustomerAddress.Info(this.Site.Url, this.Site.KeepAlive, this.Site.HttpAuthUser, this.Site.HttpAuthPassword, this.Site.SessionId, customerId);
                        if (address != null)
                        {
                            billingAddress = new OrderAddress()
                            {
                                mode = "billing",
                                firstname = address.firstname,
                                lastname = address.lastname,
                                street = address.street,
                                city = address.city,
                                region = address.region,
                                telephone = address.telephone,
                                postcode = address.postcode,
                                country_id = address.country_id
                            };
                        }
                    }

                    // Same precedence as billing: the record's shipping address first, then the
                    // customer's default shipping address.
                    if (record.shipping_address != null)
                    {
                        shippingAddress = record.shipping_address;
                    }
                    else if (!string.IsNullOrEmpty(customer.default_shipping) && int.TryParse(customer.default_shipping, out customerId))
                    {
                        CustomerAddress address = CustomerAddress.Info(this.Site.Url, this.Site.KeepAlive, this.Site.HttpAuthUser, this.Site.HttpAuthPassword, this.Site.SessionId, customerId);
                        if (address != null)
                        {
                            shippingAddress = new OrderAddress()
                            {
                                mode = "shipping",
                                firstname = address.firstname,
                                lastname = address.lastname,
                                street = address.street,
                                city = address.city,
                                region = address.region,
                                telephone = address.telephone,
                                postcode = address.postcode,
                                country_id = address.country_id
                            };
                        }
                    }
                }
            }

            // Skipped only for a registered customer who was not found.
            if (cartCustomer != null)
                CartCustomer.Set(this.Site.Url, this.Site.KeepAlive, this.Site.HttpAuthUser, this.Site.HttpAuthPassword, this.Site.SessionId, cartId, cartCustomer);


            // Add products
            if (record.items != null)
            {
                // Collects every product that is found and sends them together in one call.
                List<CartProduct> cartProducts = new List<CartProduct>();
                foreach(OrderProduct orderProduct in record.items)
                {
                    Product result = null;

                    // Attempt to find product by product id
                    int productId;
                    // A numeric product_id takes precedence. Otherwise the sku is looked up with
                    // an eq filter, and an item found by neither is dropped without a log entry.
                    if (!string.IsNullOrEmpty(orderProduct.product_id) && int.TryParse(orderProduct.product_id, out productId))
                    {
                        result = Product.Info(this.Site.Url, this.Site.KeepAlive, this.Site.HttpAuthUser, this.Site.HttpAuthPassword, this.Site.SessionId, productId);
                    }
                    else if (!string.IsNullOrEmpty(orderProduct.sku))
                    {
                        // Attempt to find product by sku
                        XmlRpcStruct skuFilter = new XmlRpcStruct();
                        skuFilter.Add(FilterType.eq.ToString(), orderProduct.sku);
                        XmlRpcStruct filters = new XmlRpcStruct();
                        filters.Add("sku", skuFilter);

                        Product[] productResult = Product.List(this.Site.Url, this.Site.KeepAlive, this.Site.HttpAuthUser, this.Site.HttpAuthPassword, this.Site.SessionId, filters);

                        if (productResult.Length > 0)
                        {
                            result = productResult[0];
                        }
                    }

                    if (result != null)
                    {                        
                        // The cart line uses the found product's id but the record's sku and
                        // qty_ordered.
                        cartProducts.Add(new CartProduct() { product_id = result.product_id, sku = orderProduct.sku, qty = orderProduct.qty_ordered });
                    }
                }

                if (cartProducts.Count > 0)
                    CartProduct.Add(this.Site.Url, this.Site.KeepAlive, this.Site.HttpAuthUser, this.Site.HttpAuthPassword, this.Site.SessionId, cartId, cartProducts.ToArray());
            }

            
            // Set the addresses
            List<OrderAddress> addresses = new List<OrderAddress>();
            // Billing is added before shipping, and either may be absent. With neither, no address
            // call is made.
            if (billingAddress != null)
            {
                addresses.Add(billingAddress);                
            }

            if (shippingAddress != null)
            {
                addresses.Add(shippingAddress);
            }

            if (addresses.Count > 0)
                CartCustomer.Addresses(this.Site.Url, this.Site.KeepAlive, this.Site.HttpAuthUser, this.Site.HttpAuthPassword, this.Site.SessionId, cartId, addresses.ToArray());
            
            
            // Set the shipping method
            CartShipping shippping = null;
            // The shipping list is read from the cart even when the record names no method.
            CartShipping[] availableShippingMethods = CartShipping.List(this.Site.Url, this.Site.KeepAlive, this.Site.HttpAuthUser, this.Site.HttpAuthPassword, this.Site.SessionId, cartId);
            if (!string.IsNullOrEmpty(record.shipping_method))
            {
                // Matching is exact and case-sensitive: shipping_method against method first, then
                // shipping_description against method_description. The chosen entry's code is what
                // gets sent.
                shippping = availableShippingMethods.FirstOrDefault(cs => cs.method == record.shipping_method);                
            }

            if (shippping == null && !string.IsNullOrEmpty(record.shipping_description))
            {
                shippping = availableShippingMethods.FirstOrDefault(cs => cs.method_description == record.shipping_description);
            }

            if (shippping != null)
                CartShipping.Method(this.Site.Url, this.Site.KeepAlive, this.Site.HttpAuthUser, this.Site.HttpAuthPassword, this.Site.SessionId, cartId, shippping.code);


            // Set the payment method
            CartPayment payment = null;
            CartPayment[] availablePayments = CartPayment.List(this.Site.Url, this.Site.KeepAlive, this.Site.HttpAuthUser, this.Site.HttpAuthPassword, this.Site.SessionId, cartId);
            if (record.payment != null && !string.IsNullOrEmpty(record.payment.method))
            {
                // Payment is matched by code only. With no payment on the record or no match, no
                // payment method is set.
                payment = availablePayments.FirstOrDefault(pm => pm.code == record.payment.method);
            }

            if (payment != null)
            {
                // Copies the code into method on the object passed to CartPayment.Method.
                payment.method = payment.code;
                CartPayment.Method(this.Site.Url, this.Site.KeepAlive, this.Site.HttpAuthUser, this.Site.HttpAuthPassword, this.Site.SessionId, cartId, payment);
            }

            // Create the order
            Cart.Order(this.Site.Url, this.Site.KeepAlive, this.Site.HttpAuthUser, this.Site.HttpAuthPassword, this.Site.SessionId, cartId);

            return false;
        }
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Magento.Helpers;
using Quaberia.Ecommerce.Magento.OptionProviders;
using Quaberia.Ecommerce.Magento.Objects;
using Quaberia.Ecommerce.Magento.XmlRpc;
using Quaberia.Internet.Email.Validation;

namespace Quaberia.Ecommerce.Magento
{
	/// <summary>
	/// Task that creates or updates customers, their default billing and shipping addresses, and
	/// optionally their address book.
	/// </summary>
	[Serializable]
	[Task("Import Customers", "Workflow")]
	[HelpLink( "magento/import-customers.html" )]
	public class UploadCustomers : UploadBase<Customer>
	{
		#region Properties

		[Category( "Import Settings" )]
		[DisplayName( "Standard Price List" )]
		[Description( "If specified all customers without a group id will be assigned to this group on Magento." )]
		[Editor( typeof( DynamicOptionTypeEditor<CustomerGroupOptionProvider, Site> ), typeof( UITypeEditor ) )]
		public QuaberiaObject StandardPriceList { get; set; }

		[Category( "Import Settings" )]
		[DisplayName( "Import Address Book" )]
		[Description( "Set to true to import to the address book for the customer." )]
		public bool UploadAddressBook { get; set; }

		[Category( "Import Settings" )]
		[DisplayName( "Only Updated Old Records" )]
		[Description( "Set to true to only update records where the modified date provided in the XML is more recent than on Magento." )]
		public bool OnlyUpdateOldRecords { get; set; }

		private Dictionary<string, string> _customerGroups;
		#endregion

		public UploadCustomers()
			: base( "customers" )
		{
			Name = "Import Customers";

			// Set the defaults
			OnlyUpdateOldRecords = true;
			StandardPriceList = new QuaberiaObject( QuaberiaObjectType.StaticValue );
			UploadAddressBook = false;
		}

		/// <summary>
		/// If listing the groups fails, the cache stays empty, so SetCustomerGroup clears every
		/// group id for the whole run.
		/// </summary>
		protected override void Initialise()
		{
            // Cache the customer groups dicitionary so we don't have to look up any more than once each
            _customerGroups = new Dictionary<string, string>();
            try
            {
                foreach ( var customerGroup in CustomerGroup.List( Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId ) )
                {
                    // Add throws on a duplicate group code, which ends the loop early and leaves
                    // only the groups read so far.
                    _customerGroups.Add( customerGroup.customer_group_code, customerGroup.customer_group_id );
                }
            }
            catch
            {
                Parent.Log.Error("Failed to retrieve customer groups.");
            }
		}

		protected override void DeInitialise()
		{
			_customerGroups = null;
		}

		/// <summary>
		/// Returns false when the record is skipped or fails validation, or when any address or
		/// server fault occurs. Address-book failures are only logged and do not make it return
		/// false.
		/// </summary>
		protected override bool UploadRecord( Customer customer )
		{
			int customerId;
			// set some defaults - we have an existing customer unless the passed in
			// customer id or email is blank
			bool customerExists;
			bool billingExists;
			bool shippingExists;
			bool erroredEntries = false;

			// has the record on magento been updated more recently than the record provided
			bool magentoRecordNewer = false;

			try
			{
				// check if the customer exists
				CheckCustomer( customer, out customerExists, out billingExists, out shippingExists, out magentoRecordNewer );

				// if the customer exists and we've over-ridden to only update old records
				// then show a log message and end processing
				if ( customerExists && OnlyUpdateOldRecords && magentoRecordNewer )
				{
					Parent.Log.Warning( string.Format( "Skipping customer, record on Magento is newer: {0}", customer.email ) );
					// Skipped records return false without adding an entry to Errors.
					return false;
				}

				// If no customer group is specified, check if the standard price list has been set
				customer.group_id = SetCustomerGroup( customer.group_id, _customerGroups );

				// if the customer exists, then update the record
				if ( customerExists && Int32.TryParse( customer.customer_id, out customerId ) )
				{
					// The update path stamps updated_at with culture-dependent ToString, while
					// creation below uses the "u" format.
					customer.updated_at = DateTime.Now.ToString();

					Customer.Update( Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId, customerId, customer );
				}
				else
				{

					// The email address is required for adds
					if ( string.IsNullOrEmpty( customer.email ) )
					{
						// Only for the message; when there is no email, the company name is the
						// only identifier available to log.
						var isEntrepriseCustomer = customer.default_billing_address != null && !string.IsNullOrEmpty( customer.default_billing_address.company );
						var errorMessage = $"Failed to add customer {(isEntrepriseCustomer ? $"with company name '{customer.default_billing_address.company}'" : string.Empty)} due to missing email address. email is required when adding a new record";
						customer.Errors.Add( new Objects.Error( "Validation Error", errorMessage ) );
						Parent.Log.Error( errorMessage );
						return false;
				
					}

					// The email address must be valid
					if ( !ValidateEmail.ValidEmailFormat( customer.email ) )
					{
						var errorMessage = string.Format( "Failed to add customer: {0} as the provided email address is not valid.", customer.email );
						customer.Errors.Add( new Objects.Error( "Validation Error", errorMessage ) );
						Parent.Log.Error( errorMessage );
						return false;

					}

					// firstname is required for new adds
					if ( string.IsNullOrEmpty( customer.firstname ) )
					{
						var errorMessage = string.Format( "Failed to add customer: {0} due to missing firstname. firstname is required when adding a new record", customer.email );
						customer.Errors.Add( new Objects.Error( "Validation Error", errorMessage ) );
						Parent.Log.Error( errorMessage );
						return false;
			
					}

					// lastname is required for new adds
					if ( string.IsNullOrEmpty( customer.lastname ) )
					{
						var errorMessage = string.Format( "Failed to add customer: {0} due to missing lastname. lastname is required when adding a new record", customer.email );
						customer.Errors.Add( new Objects.Error( "Validation Error", errorMessage ) );
						Parent.Log.Error( errorMessage );
						return false;

					}


					// Ensure the updated dates are formatted as they are strings in this object
					customer.created_at = string.Format( "{0:u}", DateTime.Now );
					customer.updated_at = customer.created_at;

					// The new id is stored back on the customer so the address steps below can
					// link addresses to it.
					customer.customer_id = Customer.Create( Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId, customer );
				}

				// Default Address
				try
				{
					// don't error the customer import if the address import fails
					if ( customer.default_billing_address != null )
					{
						// if the address already exists, then update it
						// if there is no id, then insert the record with a link to the customer
						if ( billingExists && Int32.TryParse( customer.default_billing, out customerId ) )
						{
							CustomerAddress.Update( Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId, customerId, customer.default_billing_address );
							// Update returns no id, so the existing default id is copied onto the
							// address object.
							customer.default_billing_address.customer_address_id = customer.default_billing;
							Parent.Log.Debug( string.Format( "Updated billing address for customer {0}", customer.email ), LogLevelEnum.Task );
						}
						else if ( !string.IsNullOrEmpty( customer.customer_id ) ) // only add an address if we have a linked customer
						{
							customer.default_billing_address.is_default_billing = true;
							customer.default_billing_address.customer_id = customer.customer_id;
							customer.default_billing_address.customer_address_id = CustomerAddress.Create( Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId, customer.default_billing_address );
							Parent.Log.Debug( string.Format( "Inserted default billing address for customer {0}", customer.email ), LogLevelEnum.Task );
						}
					}
				}
				catch ( Exception ex )
				{
					Parent.Log.Warning( string.Format( "Failed to add or update billing address: {0} - {1}", customer.email, ex.Message ) );
					erroredEntries = true;
				}

				// Default Shipping Address
				try
				{
					// don't error the customer import if the address import fails
					if ( customer.default_shipping_address != null )
					{
						// if the address already exists, then update it
						// if there is no id, then insert the record with a link to the customer
						if ( shippingExists && Int32.TryParse( customer.default_shipping, out customerId ) )
						{
							CustomerAddress.Update( Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId, customerId, customer.default_shipping_address );
							customer.default_shipping_address.customer_address_id = customer.default_shipping;
							Parent.Log.Debug( string.Format( "Updated shipping address for customer {0}", customer.email ), LogLevelEnum.Task );
						}
						else if ( !string.IsNullOrEmpty( customer.customer_id ) )  // only add an address if we have a linked customer
						{
							customer.default_shipping_address.is_default_shipping = true;
							customer.default_shipping_address.customer_id = customer.customer_id;
							customer.default_shipping_address.customer_address_id = CustomerAddress.Create( Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId, customer.default_shipping_address );
							Parent.Log.Debug( string.Format( "Inserted default shipping address for customer {0}", customer.email ), LogLevelEnum.Task );
						}
					}
				}
				catch ( Exception ex )
				{
					Parent.Log.Warning( string.Format( "Failed to add or update shipping address: {0} - {1}", customer.email, ex.Message ) );
					erroredEntries = true;
				}

				// address book - if required
				if ( UploadAddressBook && customer.AddressBook != null && customer.AddressBook.Length > 0 )
				{
					foreach ( var address in customer.AddressBook )
					{
						var exists = false;
						int addressId = 0;

						try
						{
							// if the id exists in the address book update the record
							if ( !string.IsNullOrEmpty( address.customer_address_id ) )
							{
								exists = true;
								// A non-numeric id leaves addressId at 0, so the address is
								// created again as a new address.
								Int32.TryParse( address.customer_address_id, out addressId );
							}

							if ( exists && addressId != 0 )
							{
								CustomerAddress.Update( Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId, addressId, address );
								Parent.Log.Debug( string.Format( "Updated address id {0} for customer {1}", addressId, customer.email ), LogLevelEnum.Task );
							}
							else
							{
								address.customer_id = customer.customer_id;
								address.customer_address_id = CustomerAddress.Create( Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId, address );
								Parent.Log.Debug( string.Format( "Inserted address id {0} for customer {1}", address.customer_address_id, customer.email ), LogLevelEnum.Task );
							}
						}
						catch ( XmlRpcFaultException ex )
						{
							Parent.Log.Warning( string.Format( "Unable to add customer address for customer {0}: {1}", customer.email, ex.Message ) );
						}
					}
				}

				Parent.Log.Debug( string.Format( "{0} customer: {1}", customerExists ? "Updated" : "Inserted", customer.email ), LogLevelEnum.Task );
			}
			catch ( XmlRpcFaultException ex )
			{
				// Fault 102 is treated as a customer id that is stored locally but no longer
				// exists on the server.
				if ( ex.FaultCode == 102 )
				{
					Parent.Log.Error( string.Format( "Previously uploaded record has been removed from Magento, if this record is required please remove the entry from the Truth database: {0}", customer.email ) );
				}
				else
				{
					Parent.Log.Error( ex.Message );
				}
				erroredEntries = true;
			}

			return !erroredEntries;
		}

		/// <summary>
		/// Accepts either a group code or a group id. Codes are swapped for ids, unknown values
		/// become null, and the standard price list is applied as a fallback. Example: "Retail"
		/// maps to "1", "1" stays "1", and "99" becomes null or the standard group's id.
		/// </summary>
		private string SetCustomerGroup( string group_id, Dictionary<string, string> customerGroups )
		{
			// If a known group code is provided, swap it for its group id
			if ( !string.IsNullOrEmpty( group_id ) && customerGroups.ContainsKey( group_id ) )
			{
				group_id = customerGroups[group_id];
			}

			// if the value isn't a value set to null
			if ( !customerGroups.ContainsValue( group_id ) )
			{
				group_id = null;
			}

			// If the group id isn't valid and we have a standard price list specified, use that
			if ( string.IsNullOrEmpty( group_id ) && !string.IsNullOrEmpty( (string)StandardPriceList ) && customerGroups.ContainsKey( (string)StandardPriceList ) )
			{
				group_id = customerGroups[(string)StandardPriceList];
			}

			return group_id;
		}

		/// <summary>
		/// Resolves the customer's server id by id or by email and fills any missing address ids
		/// from the server record. The flags are recomputed at the end so they reflect those
		/// lookups.
		/// </summary>
		private void CheckCustomer( Customer customer, out bool customerExists, out bool billingExists, out bool shippingExists, out bool magentoRecordNewer )
		{
			customerExists = !string.IsNullOrEmpty( customer.customer_id );
			billingExists = !string.IsNullOrEmpty( customer.default_billing );
			shippingExists = !string.IsNullOrEmpty( customer.default_shipping );
			magentoRecordNewer = false;


			int id;

			Customer magentoCustomer = null;

			// first off if we have a customer_id, check the record exists
			if ( customerExists && Int32.TryParse( customer.customer_id, out id ) )
			{
				magentoCustomer = Customer.Info( Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId, id );
			}
			// otherwise look up the customer and update our valid flags
			else if ( !string.IsNullOrEmpty( customer.email ) )
			{
				XmlRpcStruct eqFilter = new XmlRpcStruct();
				eqFilter.Add( "eq", customer.email );

				XmlRpcStruct emailFilter = new XmlRpcStruct();
				emailFilter.Add( "email", eqFilter );

				// magento only returns the customer_id and website_id for list calls - website id is not required here
				var results = Customer.List( Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId, emailFilter );

				if ( results.Length > 0 )
				{
					// If several customers share the email, the first match is used.
					magentoCustomer = results[0];
					customer.customer_id = magentoCustomer.customer_id;
					// Keeps the server's created_at so the update does not overwrite the original
					// creation date.
					customer.created_at = magentoCustomer.created_at;
				}
			}

			// if we have an existing record, and no billing id, but the address exists - use the address id from the existing record
			if ( magentoCustomer != null && !billingExists )
			{
				customer.default_billing = magentoCustomer.default_billing;
			}

			if ( magentoCustomer != null && !shippingExists )
			{
				customer.default_shipping = magentoCustomer.default_shipping;
			}

			// Work out the magento record is more recent than the input record
			// if either result cannot be converted to a date, then we must be updating
			DateTime xmlDate;
			DateTime magentoDate;

			if ( magentoCustomer != null
				&& DateTime.TryParse( customer.updated_at, out xmlDate )
				&& DateTime.TryParse( magentoCustomer.updated_at, out magentoDate ) )
			{
				// Equal timestamps count as newer on the server, so a resend with the same date is
				// skipped when OnlyUpdateOldRecords is set.
				magentoRecordNewer = magentoDate >= xmlDate;
			}

			// make sure that these values end up correct
			customerExists = !string.IsNullOrEmpty( customer.customer_id );
			billingExists = !string.IsNullOrEmpty( customer.default_billing );
			shippingExists = !string.IsNullOrEmpty( customer.default_shipping );
		}
	}
}

/*
 * Exports contacts from the Brightpearl contact resource, narrows the query by contact type and
 * fills in each contact's reference data before output. Initialize builds currency, price list and
 * tax code lookup helpers on the shared ApiClient, and Deinitialize drops them, so GetRelatedData
 * only has working helpers between those two calls. For each batch, GetRelatedData fetches the
 * referenced currencies, price lists and tax codes once. It then swaps each contact's stub
 * references for the fetched objects and links its default, billing and delivery addresses from
 * its postal address map. ProcessRecord adds custom field values per contact only when that option
 * is enabled.
 */
using ExportTypeEnum = Quaberia.SAAS.Brightpearl.Objects.ExportTypeEnum;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quaberia.Common;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.Brightpearl.Client;
using Quaberia.SAAS.Brightpearl.Helpers;
using Quaberia.SAAS.Brightpearl.Objects;

namespace Quaberia.SAAS.Brightpearl
{
    [Task("Export Contacts", "Workflow")]
    [HelpLink("brightpearl/export-contacts.html")]
    public class DownloadContacts : BaseDownloadTask<Contact>
    {
        #region Members
        /// <summary>
        /// These lookup helpers are set in Initialize and nulled in Deinitialize, so they hold
        /// values only between those two calls.
        /// </summary>
        private CurrencyLookupHelper _currencyLookup;
        private PriceListLookupHelper _priceListLookup;
        private TaxCodeLookupHelper _taxCodeLookup;
        #endregion

        #region Parameters
        [Category("Export Settings")]
        [DisplayName("Contact Type")]
        [Description("Choose the type of contacts to export.")]
        public ContactTypeEnum ContactType { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Custom Fields")]
        [Description("Set to true to export custom field values.")]
        public Boolean DownloadCustomFields { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// By default every contact type is exported and custom fields are skipped; the XML file
        /// name is handed to the base task.
        /// </summary>
        public DownloadContacts() : base("brightpearl_export_contacts.xml")
        {
            Name = "Export Contacts";
            ContactType = ContactTypeEnum.Any;
            DownloadCustomFields = false;
        }
        #endregion
        
        #region Method        

        protected override void Initialize()
        {
            _currencyLookup = new CurrencyLookupHelper(this.ApiClient);
            _priceListLookup = new PriceListLookupHelper(this.ApiClient);
            _taxCodeLookup = new TaxCodeLookupHelper(this.ApiClient);
        }

        protected override void Deinitialize()
        {
            _currencyLookup = null;
            _priceListLookup = null;
            _taxCodeLookup = null;
        }

        protected override ServiceEnum GetService()
        {
            return ServiceEnum.contact;
        }

        protected override string GetResourcePath()
        {
            return "contact";
        }

        /// <summary>
        /// This asks for the optional postalAddresses data, which the address linking in
        /// GetRelatedData reads; without it that map would have nothing to link.
        /// </summary>
        protected override String GetQueryString()
        {
            return "includeOptional=postalAddresses";
        }

        protected override string GetIdFieldName()
        {
            return "contactId";
        }

        /// <summary>
        /// At most one flag is appended to the base filters. With Customers the result is the base
        /// list plus isCustomer=true, while Any, or any value without a case, returns the base list
        /// unchanged.
        /// </summary>
        protected override List<string> GetFilters(ExportTypeEnum exportType)
        {
            List<string> retVal = base.GetFilters(exportType);
            switch (this.ContactType)
            {
                case ContactTypeEnum.Customers:
                    retVal.Add("isCustomer=true");
                    break;

                case ContactTypeEnum.Suppliers:
                    retVal.Add("isSupplier=true");
                    break;

                case ContactTypeEnum.Staff:
                    retVal.Add("isStaff=true");
                    break;
            }
            return retVal;
        }

        protected override void GetRelatedData(List<Contact> records)
        {
            // Each list is fetched once for the whole batch and then searched per record in the
            // loop below.
            var currencies = GetRelatedData(records, _currencyLookup, r => r.financialDetails.currency);
            var priceLists = GetRelatedData(records, _priceListLookup, r => r.financialDetails.priceList);
            var taxCodes = GetRelatedData(records, _taxCodeLookup, r => r.financialDetails.taxCode);

            foreach (var record in records)
            {
                // Contacts without financial details are skipped. For the rest, each stub
                // reference is replaced by the fetched object with the same id, or by null when no
                // fetched object matches.
                if (record.financialDetails != null)
                {
                    record.financialDetails.currency = currencies.FirstOrDefault(r => r.id == record.financialDetails.currency?.id);
                    record.financialDetails.priceList = priceLists.FirstOrDefault(r => r.id == record.financialDetails.priceList?.id);
                    record.financialDetails.taxCode = taxCodes.FirstOrDefault(r => r.id == record.financialDetails.taxCode?.id);
                }

                // Addresses are linked only when both the id set and the address map exist.
                if (record.postAddressIds != null && record.postalAddresses != null)
                {
                    // The map is keyed by address id as text, so DEF = 42 reads entry "42", stamps
                    // addressId 42 on it and stores it as defaultAddress. An id with no entry
                    // leaves the slot as it was, and if two roles share an id, both slots point to
                    // the same address object.
                    if (record.postAddressIds.DEF.HasValue && record.postalAddresses.ContainsKey(record.postAddressIds.DEF.ToString()))
                    {
                        var address = record.postalAddresses[record.postAddressIds.DEF.ToString()];
                        address.addressId = record.postAddressIds.DEF.Value;
                        record.postAddressIds.defaultAddress = address;
                    }

                    if (record.postAddressIds.BIL.HasValue && record.postalAddresses.ContainsKey(record.postAddressIds.BIL.ToString()))
                    {
                        var address = record.postalAddresses[record.postAddressIds.BIL.ToString()];
                        address.addressId = record.postAddressIds.BIL.Value;
                        record.postAddressIds.billingAddress = address;
                    }

                    if (record.postAddressIds.DEL.HasValue && record.postalAddresses.ContainsKey(record.postAddressIds.DEL.ToString()))
                    {
                        var address = record.postalAddresses[record.postAddressIds.DEL.ToString()];
                        address.addressId = record.postAddressIds.DEL.Value;
                        record.postAddressIds.deliveryAddress = address;
                    }
                }
            }
        }

        protected override void ProcessRecord(Contact record)
        {
            // Custom fields cost an extra helper call per contact, so they are fetched only when
            // the option is on.
            if (this.DownloadCustomFields)
            {
                CustomFieldHelper.GetCustomFields(record, this.ApiClient, ServiceEnum.contact, "contact");
            }
        }
        #endregion
    }
}

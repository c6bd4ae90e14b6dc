/*
 * Imports sales documents, each a header with lines, into Business Central, and resolves every
 * reference the document carries before it is sent. Initialise builds one lookup per referenced
 * entity from Client. PrepareRecordForImport then fills in missing customer, bill-to customer,
 * payment term, shipment method, item and account ids, creating customers or items when the
 * matching switches allow it. It returns a shallow copy stripped of nested objects and lines, so
 * only the header goes to the header API. ImportChildRecords then sends each line against the
 * imported header, and PrepareRecordForSerialization puts the nested objects back on the result.
 * All of these use the lookup fields, so they must run between Initialise and Deinitialise.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Lookup;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;
using Quaberia.Microsoft.Dynamics365BusinessCentral.TypeConverters;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Tasks
{
    /// <summary>
    /// TApi must read, create and update headers, and TLineApi must do the same for lines under a
    /// parent; subclasses pick both and supply the line API through GetLineApi.
    /// </summary>
    public abstract class BaseSalesDocumentImport<TRecord, TLine, TApi, TLineApi> : BaseImportTask<TRecord, TApi, SalesDocumentLookup<TRecord, TLine, TApi>>
      where TRecord : BaseSalesDocument<TLine> where TLine : BaseDocumentLine
      where TApi: IGettableApi<TRecord>, ICreateableApi<TRecord>, IUpdateableApi<TRecord>
      where TLineApi: IGettableChildApi<TLine>, ICreateableChildApi<TLine>, IUpdateableChildApi<TLine>
    {
        [Category("Import Settings")]
        [DisplayName("Auto Create Customers")]
        [Description("Set to true to automatically create new customers if they do not exist in Dynamics 365 Business Central.")]
        public bool AutoCreateCustomers { get; set; }

        [Category("Import Settings")]
        [DisplayName("Auto Create Items")]
        [Description("Set to true to automatically create new items if they do not exist in Dynamics 365 Business Central.")]
        public bool AutoCreateItems { get; set; }

        /// <summary>
        /// The list is handed to the CustomerLookup in Initialise. Assigning a new list after that
        /// does not reach the lookup already built. An empty list is what the constructor sets.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Match Customers On")]
        [Description("Select the fields to use when matching existing customers in Dynamics 365 Business Central. This will be used when an Id or Number isn't provided.")]
        [TypeConverter(typeof(MatchFieldsTypeConverter<TraderMatchFieldsEnum>))]
        public List<TraderMatchFieldsEnum> MatchFields { get; set; }


        /// <summary>
        /// These lookups are set in Initialise and nulled in Deinitialise, so any use outside that
        /// window fails on null.
        /// </summary>
        private ByNumberLookup<Account, AccountApi> _accountLookup;
        private CustomerLookup _customerLookup;
        private ByNumberLookup<Item, ItemApi> _itemLookup;
        private ByCodeLookup<PaymentTerm, PaymentTermApi> _paymentTermsLookup;
        private DocumentLineLookup<TLine, TLineApi> _lineLookup;
        private ByCodeLookup<ShipmentMethod, ShipmentMethodApi> _shipmentMethodLookup;

        /// <summary>
        /// Called once in Initialise for the line lookup and again for every line in
        /// ImportChildRecords.
        /// </summary>
        protected abstract TLineApi GetLineApi();

        /// <summary>
        /// Reprocessing is blocked and both auto-create switches are off by default, so unresolved
        /// customers and items are left unset unless enabled.
        /// </summary>
        public BaseSalesDocumentImport(string dataType) : base(dataType)
        {
            PreventReprocessing = true;
            AutoCreateCustomers = false;
            AutoCreateItems = false;
            MatchFields = new List<TraderMatchFieldsEnum>();
        }

        protected override void Initialise()
        {
            _accountLookup = new ByNumberLookup<Account, AccountApi>(Client.Accounts);
            _customerLookup = new CustomerLookup(Client.Customers, MatchFields);
            _itemLookup = new ByNumberLookup<Item, ItemApi>(Client.Items);
            _paymentTermsLookup = new ByCodeLookup<PaymentTerm, PaymentTermApi>(Client.PaymentTerms);
            _lineLookup = new DocumentLineLookup<TLine, TLineApi>(GetLineApi());
            _shipmentMethodLookup = new ByCodeLookup<ShipmentMethod, ShipmentMethodApi>(Client.ShipmentMethods);
        }

        protected override void Deinitialise()
        {
            _accountLookup = null;
            _customerLookup = null;
            _itemLookup = null;
            _paymentTermsLookup = null;
            _lineLookup = null;
            _shipmentMethodLookup = null;
            
        }

        protected override SalesDocumentLookup<TRecord, TLine, TApi> GetLookup(TApi api)
        {
            return new SalesDocumentLookup<TRecord, TLine, TApi>(api);
        }
    
        /// <summary>
        /// Mutates the incoming record's ids in place, which ImportChildRecords and
        /// PrepareRecordForSerialization later rely on through originalRecord.
        /// </summary>
        protected override TRecord PrepareRecordForImport(TRecord record)
        {
            // Lookup runs only when neither an id nor a number was supplied; either one alone
            // skips matching entirely.
            if (!record.CustomerId.HasValue && string.IsNullOrEmpty(record.CustomerNumber))
            {
                // The last argument is true whenever auto-create is off, so the lookup's behaviour
                // on a miss changes with that switch.
                record.CustomerId = _customerLookup.GetIdAsGuid(record.Customer, Parent.Log, !AutoCreateCustomers);
                // Creation needs all three: the lookup missed, the switch is on, and there is a
                // customer object to create from. With a null Customer the id stays null.
                if (!record.CustomerId.HasValue && AutoCreateCustomers && record.Customer != null)
                {
                    record.Customer = AutoCreateRecord<Customer, CustomerApi, CustomerLookup>(record.Customer, Client.Customers, _customerLookup);
                    // The created record's string Id is parsed into a Guid, so the id must be in
                    // Guid form.
                    record.CustomerId = new Guid(record.Customer.Id);
                }
            }

            // Same resolve-then-create sequence as the sell-to customer, using the same customer
            // lookup and match fields.
            if (!record.BillToCustomerId.HasValue && string.IsNullOrEmpty(record.BillToCustomerNumber))
            {
                record.BillToCustomerId = _customerLookup.GetIdAsGuid(record.BillToCustomer, Parent.Log, !AutoCreateCustomers);
                if (!record.BillToCustomerId.HasValue && AutoCreateCustomers && record.BillToCustomer != null)
                {
                    record.BillToCustomer = AutoCreateRecord<Customer, CustomerApi, CustomerLookup>(record.BillToCustomer, Client.Customers, _customerLookup);
                    record.BillToCustomerId = new Guid(record.BillToCustomer.Id);
                }
            }

            // Payment terms and shipment methods are only looked up, never created, and always
            // pass true as the last argument.
            if (!record.PaymentTermsId.HasValue)
                record.PaymentTermsId = _paymentTermsLookup.GetIdAsGuid(record.PaymentTerm, Parent.Log, true);

            if (!record.ShipmentMethodId.HasValue)
                record.ShipmentMethodId = _shipmentMethodLookup.GetIdAsGuid(record.ShipmentMethod, Parent.Log, true);

            // A null Lines collection skips all line resolution.
            if (record.Lines != null) foreach (var line in record.Lines)
            {
                // A line carrying a LineObjectNumber skips both the item lookup and the account
                // lookup below.
                if (!line.ItemId.HasValue && string.IsNullOrEmpty(line.LineObjectNumber))
                {
                    line.ItemId = _itemLookup.GetIdAsGuid(line.Item, Parent.Log, !AutoCreateItems);
                    if (!line.ItemId.HasValue && AutoCreateItems && line.Item != null)
                    {
                        line.Item = AutoCreateRecord<Item, ItemApi, ByNumberLookup<Item, ItemApi>>(line.Item, Client.Items, _itemLookup);
                        line.ItemId = new Guid(line.Item.Id);
                    }
                }

                // Runs even when an ItemId was just resolved, so a line can end up with both an
                // item and an account id.
                if (!line.AccountId.HasValue && string.IsNullOrEmpty(line.LineObjectNumber))
                    line.AccountId = _accountLookup.GetIdAsGuid(line.Account, Parent.Log, true);
            }

            // The copy shares ids and scalar values with the original. Clearing nested objects and
            // lines on the copy leaves them intact on the original for the later child and
            // serialization steps.
            var importRecord = (TRecord)record.ShallowCopy();
            importRecord.Customer = null;
            importRecord.PaymentTerm = null;
            importRecord.ShipmentMethod = null;
            importRecord.Lines = null;
            return importRecord;
        }

        /// <summary>
        /// A null or empty Lines collection produces an empty array, so importedRecord.Lines is
        /// never null afterwards.
        /// </summary>
        protected override void ImportChildRecords(TRecord originalRecord, TRecord importedRecord, bool parentWasCreated)
        {
            var importedLines = new List<TLine>();
            if (originalRecord.Lines != null)
            {
                foreach (var childRecord in originalRecord.Lines)
                {
                    // Item and Account are detached before each line is sent so only the line's
                    // own fields and ids go out, then reattached to the returned line. The
                    // original line keeps them cleared.
                    var item = childRecord.Item;
                    var account = childRecord.Account;
                    childRecord.Item = null;
                    childRecord.Account = null;
                    var child = ImportChildRecord(importedRecord, childRecord, GetLineApi(), _lineLookup, parentWasCreated);
                    child.Item = item;
                    child.Account = account;
                    importedLines.Add(child);
                }
            }
            importedRecord.Lines = importedLines.ToArray();
        }

        /// <summary>
        /// Restores the customer, payment term and shipment method that PrepareRecordForImport
        /// removed from the copy, so the serialized result shows them again.
        /// </summary>
        protected override void PrepareRecordForSerialization(TRecord importedRecord, TRecord originalRecord)
        {
            importedRecord.Customer = originalRecord.Customer;
            importedRecord.PaymentTerm = originalRecord.PaymentTerm;
            importedRecord.ShipmentMethod = originalRecord.ShipmentMethod;
        }

    }
}

/*
 * Imports purchase documents by saving the header first and then saving each line as a child of
 * it. Initialise builds lookups for accounts, vendors, items and lines from the client, and
 * Deinitialise drops them. PrepareRecordForImport resolves missing vendor, pay-to vendor, item and
 * account Ids on the input, optionally auto-creating vendors and items. It then returns a shallow
 * copy without vendor and lines for the header call. ImportChildRecords imports each line from the
 * original record and attaches the results to the saved header, and PrepareRecordForSerialization
 * puts the vendor back for the output file.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Lookup;
using Quaberia.Microsoft.Dynamics365BusinessCentral.TypeConverters;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Tasks
{
    public abstract class BasePurchaseDocumentImport<TRecord, TLine, TApi, TLineApi> : BaseImportTask<TRecord, TApi, PurchaseDocumentLookup<TRecord, TLine, TApi>>
        where TRecord : BasePurchaseDocument<TLine>
        where TLine : BaseDocumentLine
        where TApi : IGettableApi<TRecord>, ICreateableApi<TRecord>, IUpdateableApi<TRecord>
        where TLineApi : IGettableChildApi<TLine>, ICreateableChildApi<TLine>, IUpdateableChildApi<TLine>
    {
        #region Parameters

        [Category("Import Settings")]
        [DisplayName("Auto Create Items")]
        [Description("Set to true to automatically create new items if they do not exist in Dynamics 365 Business Central.")]
        public bool AutoCreateItems { get; set; }

        [Category("Import Settings")]
        [DisplayName("Auto Create Vendors")]
        [Description("Set to true to automatically create new vendors if they do not exist in Dynamics 365 Business Central.")]
        public bool AutoCreateVendors { get; set; }

        /// <summary>
        /// Used only when a document gives neither a vendor Id nor a vendor number; the default is
        /// an empty list.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Match Vendors On")]
        [Description("Select the fields to use when matching existing vendors in Dynamics 365 Business Central. This will be used when an Id or Number isn't provided.")]
        [TypeConverterAttribute(typeof(MatchFieldsTypeConverter<TraderMatchFieldsEnum>))]
        public List<TraderMatchFieldsEnum> MatchFields { get; set; }

        #endregion

        #region Constructors

        public BasePurchaseDocumentImport(string dataType) : base(dataType)
        {
            // Purchase imports default to skipping documents whose ExternalId has already been
            // registered.
            PreventReprocessing = true;
            AutoCreateItems = false;
            AutoCreateVendors = false;
            MatchFields = new List<TraderMatchFieldsEnum>();
        }

        #endregion

        #region Dynamics Overrides

        protected override void Initialise()
        {
            _accountLookup = new ByNumberLookup<Account, AccountApi>(Client.Accounts);
            _vendorLookup = new VendorLookup(Client.Vendors, MatchFields);
            _itemLookup = new ByNumberLookup<Item, ItemApi>(Client.Items);
            _lineLookup = new DocumentLineLookup<TLine, TLineApi>(GetLineApi());
        }

        protected override void Deinitialise()
        {
            _accountLookup = null;
            _vendorLookup = null;
            _itemLookup = null;
            _lineLookup = null;
        }

        #endregion

        #region Subclass Overridables

        protected override PurchaseDocumentLookup<TRecord, TLine, TApi> GetLookup(TApi api)
        {
            // Each call builds a new lookup on the API passed in.
            return new PurchaseDocumentLookup<TRecord, TLine, TApi>(api);
        }

        protected override TRecord PrepareRecordForImport(TRecord record)
        {
            // A vendor is looked up only when the document has neither a VendorId nor a
            // VendorNumber; if either is present, it is sent as given.
            if (record.VendorId == null && string.IsNullOrEmpty(record.VendorNumber))
            {
                // Resolved Ids are written onto the input record itself, so both the copy made
                // below and the original carry them.
                record.VendorId = _vendorLookup.GetIdAsGuid(record.Vendor, Parent.Log, !AutoCreateVendors);

                // Auto-create needs a Vendor object to create from; the created vendor replaces
                // the nested one, and its Id string is parsed into the Guid.
                if (record.VendorId == null && AutoCreateVendors && record.Vendor != null)
                {
                    record.Vendor = AutoCreateRecord<Vendor, VendorApi, VendorLookup>(record.Vendor, Client.Vendors, _vendorLookup);

                    record.VendorId = new System.Guid(record.Vendor.Id);
                }
            }

            // The pay-to vendor follows the same rules as the buy-from vendor, using the same
            // vendor lookup and the same auto-create setting.
            if (record.PayToVendorId == null && string.IsNullOrEmpty(record.PayToVendorNumber))
            {
                record.PayToVendorId = _vendorLookup.GetIdAsGuid(record.PayToVendor, Parent.Log, !AutoCreateVendors);

                if (record.PayToVendorId == null && AutoCreateVendors && record.PayToVendor != null)
                {
                    record.PayToVendor = AutoCreateRecord<Vendor, VendorApi, VendorLookup>(record.PayToVendor, Client.Vendors, _vendorLookup);

                    record.PayToVendorId = new System.Guid(record.PayToVendor.Id);
                }
            }

            if (record.Lines != null)
            {
                foreach (TLine line in record.Lines)
                {
                    // A line with a LineObjectNumber skips both the item lookup and the account
                    // lookup.
                    if (line.ItemId == null && string.IsNullOrEmpty(line.LineObjectNumber))
                    {
                        line.ItemId = _itemLookup.GetIdAsGuid(line.Item, Parent.Log, !AutoCreateItems);

                        if (line.ItemId == null && AutoCreateItems && line.Item != null)
                        {
                            line.Item = AutoCreateRecord<Item, ItemApi, ByNumberLookup<Item, ItemApi>>(line.Item, Client.Items, _itemLookup);

                            line.ItemId = new System.Guid(line.Item.Id);
                        }
                    }

                    if (line.AccountId == null && string.IsNullOrEmpty(line.LineObjectNumber))
                    {
                        // Accounts have no auto-create option; the flag is fixed to true, the same
                        // value the vendor and item lookups get when auto-create is off.
                        line.AccountId = _accountLookup.GetIdAsGuid(line.Account, Parent.Log, true);
                    }
                }
            }

            // The shallow copy shares every other reference with the input, but clearing Vendor
            // and Lines on the copy leaves the original's vendor and lines intact for
            // ImportChildRecords and for the output.
            TRecord importRecord = (TRecord)record.ShallowCopy();

            importRecord.Vendor = null;
            importRecord.Lines = null;

            return importRecord;
        }

        protected override void ImportChildRecords(TRecord originalRecord, TRecord importedRecord, bool parentWasCreated)
        {
            List<TLine> lines = new List<TLine>();

            // With no lines in the input, the saved header still gets an empty Lines array.
            if (originalRecord.Lines != null)
            {
                foreach (TLine line in originalRecord.Lines)
                {
                    // Item and Account are detached so the child import gets a line without them;
                    // they are then restored on the returned line, which is the input line itself
                    // if its import failed.
                    Item item = line.Item;
                    Account account = line.Account;
                    line.Item = null;
                    line.Account = null;
                    TLine importedLine = ImportChildRecord<TLine, TLineApi, DocumentLineLookup<TLine, TLineApi>>(importedRecord, line, GetLineApi(), _lineLookup, parentWasCreated);
                    importedLine.Item = item;
                    importedLine.Account = account;
                    lines.Add(importedLine);
                }
            }

            // Lines is replaced with the results in input order, with failed lines included as
            // their input lines carrying errors.
            importedRecord.Lines = lines.ToArray();
        }

        protected override void PrepareRecordForSerialization(TRecord importedRecord, TRecord originalRecord)
        {
            // Restores the vendor cleared on the header copy; after a failure both arguments are
            // the same object, so this changes nothing.
            importedRecord.Vendor = originalRecord.Vendor;
        }

        protected abstract TLineApi GetLineApi();

        #endregion

        #region Member Variables

        /// <summary>
        /// Built in Initialise and cleared in Deinitialise; PrepareRecordForImport and
        /// ImportChildRecords use them while they are set.
        /// </summary>
        private ByNumberLookup<Account, AccountApi> _accountLookup;
        private VendorLookup _vendorLookup;
        private ByNumberLookup<Item, ItemApi> _itemLookup;
        private DocumentLineLookup<TLine, TLineApi> _lineLookup;

        #endregion
    }
}

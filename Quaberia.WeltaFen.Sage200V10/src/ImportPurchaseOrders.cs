/*
 * Imports purchase orders and purchase returns from the input company into Sage 200 order
 * processing, one record at a time. RunSageImportInternal sends each record down one of two paths:
 * records flagged for update can only be cancelled, and new records are checked by
 * PreValidatePurchaseOrder before a Sage order or return is built. A new document gets its header
 * from the record, then its lines through AddItems and the Add*Item methods, then notes, status
 * and discounts, and is then confirmed, posted and logged in the Truth store.
 * AutoReceiveReturnOrder and then the invoice helper may run after a successful post. Ledger flags
 * and the log are stored in fields at the start of each run and read by the line-building methods,
 * and each record ends in either the success company or the fail company.
 */
#region using

using Sage.Accounting;
using Sage.Accounting.Common;
using Sage.Accounting.Exceptions;
using Sage.Accounting.OrderProcessing;
using Sage.Accounting.POP;
using Sage.Accounting.PriceBook;
using Sage.Accounting.ProjectCosting;
using Sage.Accounting.ProjectCosting.Integration;
using Sage.Accounting.PurchaseLedger;
using Sage.Accounting.Stock;
using Sage.Accounting.Stock.Views;
using Sage.Accounting.SystemManager;
using Sage.Accounting.TaxModule;
using Sage.Accounting.TradeLedger;
using Sage.Common.Collections.Generic;
using Sage.Common.Data;
using Sage.Common.DataAccess;
using Sage.Common.Messaging;
using Sage.ObjectStore;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using WeltaFen.Objects;
using WeltaFen.Objects.Editors;
using WeltaFen.Objects.Extensions;
using WeltaFen.Objects.TypeConverters;
using WeltaFen.Sage200V10.Helpers;
using WeltaFen.Sage200V10.OptionProviders;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

using static Quaberia.Core.RunTime;
#endregion

namespace WeltaFen.Sage200V10
{
    /// <summary>
    /// A BaseAccountImportTask over PurchaseOrder records. Its public properties are the task
    /// settings; the Category, DisplayName and Description attributes group and label them in a
    /// property grid. Every setting is read during RunSageImportInternal or the validation and
    /// line-building methods it calls.
    /// </summary>
    [Serializable]
    [Task("Import Purchase Orders", "Workflow")]
    [HelpLink("sage-200/import-purchase-orders.html")]
    public class ImportPurchaseOrders : BaseAccountImportTask<PurchaseOrder>
    {
        /// <summary>
        /// Copied from the stock ledger's UseMultipleLocations at the start of each run.
        /// AddStockItem reads it to decide whether an item's Location, or DefaultWarehouse, is
        /// looked up among the stock item's warehouses.
        /// </summary>
        private bool _useMultipleLocations;
        /// <summary>
        /// Copied from the POP ledger's StockNominalAcctSameAs at the start of each run. It is
        /// passed on unchanged to GeneralHelper.GetNominalSpecification in SetNominalCode.
        /// </summary>
        private bool _useStockNominal;
        /// <summary>
        /// Copied from the POP ledger's UseSameCCDeptAsSupplier at the start of each run.
        /// SetNominalCode passes it with the stock flag when it picks a line's cost centre and
        /// department.
        /// </summary>
        private bool _useSupplierCCDept;
        /// <summary>
        /// Rebuilt on every run from the log, the Truth store and the active workflow id. It is
        /// used only on the update path, to find the Sage document that matches an incoming record.
        /// </summary>
        private PurchaseDocumentHelper _purchaseDocumentHelper;
        /// <summary>
        /// Read only by PreValidatePurchaseOrder. When false, an account reference that resolves
        /// but is not among Sage's suppliers fails the record before any Sage document is created.
        /// </summary>
        [Category("Account Settings"), DisplayName("Auto Create Accounts"),
         Description("Automatically create new suppliers in Sage (if they don't already exist) based on the address details of the order.")]
        public bool AutoCreateAccounts { get; set; }

        /// <summary>
        /// Applied after all lines are added, so the credit check sees the full order value. When
        /// it trips, OverCreditLimit replaces any status taken from the input.
        /// </summary>
        [Category("Account Settings"), DisplayName("Check Credit Limit"),
         Description("If the order will put the account over their limit, place the order on hold.")]
        public bool CheckCreditLimit { get; set; }
        
        /// <summary>
        /// Acts only when AutoReceiveOrders is also on and the receipt posts, because the invoice
        /// is raised against the receipt's DbKey.
        /// </summary>
        [Category("Import Settings"), DisplayName("Auto Invoice/Credit"),
         Description("Set to true to automatically invoice/credit imported purchase orders/returns.")]
        public bool AutoInvoiceOrders { get; set; }

        /// <summary>
        /// Runs after the record's try/finally has completed. A failed receipt is logged by
        /// AutoReceiveReturnOrder and leaves the record in the success list.
        /// </summary>
        [Category("Import Settings"), DisplayName("Auto Receive/Despatch"),
         Description("Set to true to automatically receive/despatch imported purchase orders/returns.")]
        public bool AutoReceiveOrders { get; set; }

        /// <summary>
        /// When true, the input PurchaseOrderNumber becomes the DocumentNo and the order's ledger
        /// auto-numbering is turned off. Validation then requires the number to be present and not
        /// already used. When false, Sage's own auto-numbering must be on or every new record fails
        /// validation.
        /// </summary>
        [Category("Import Settings"), DisplayName("Manual Order Number"),
         Description("If the purchase order number specified in the XML should be used.")]
        public bool ManualOrderNumber { get; set; }

        /// <summary>
        /// Passed to IsDuplicateRecord during validation. A duplicate fails, and its
        /// PurchaseOrderNumber is replaced with the document number already held for it.
        /// </summary>
        [Category("Import Settings"), DisplayName("Prevent Duplicates"),
         Description("Prevent a Purchase Order with a previously imported Id from being entered into Sage.")]
        public bool PreventDuplicates { get; set; }

        /// <summary>
        /// When true, CalculateNetPrice is called on stock and charge-line items before their
        /// prices or charge values are set.
        /// </summary>
        [Category("Import Settings"), DisplayName("Prices Include Tax"),
         Description(
             "Set to true if you want to import tax inclusive prices, Quaberia will calculate the net prices based on your tax settings.")]
        public bool PricesIncludeTax { get; set; }

        /// <summary>
        /// Passed to TaxCodeHelper.GetTaxCode for every stock, free-text and charge line, together
        /// with the record, the item and the new line.
        /// </summary>
        [Category("Import Settings"), DisplayName("VAT Settings"),
         Description("Configure custom VAT settings to use when importing orders."),
         TypeConverter(typeof (VatSettingsTypeConverter)), Editor(typeof (VatSettingsTypeEditor), typeof (UITypeEditor))]
        public VatSettings VatSettings { get; set; }

        /// <summary>
        /// Lets AddStockItem create a missing stock item through StockHelper.CreateStockItem, but
        /// only when the item has a Sku. Validation also requires a Name before it allows a missing
        /// product.
        /// </summary>
        [Category("Product Settings"), DisplayName("Auto Create Products"),
         Description("If a product is not found, create the item within Sage.")]
        public bool AutoCreateProducts { get; set; }

        /// <summary>
        /// Passed only to StockHelper.CreateStockItem, so it affects only products created by this
        /// task.
        /// </summary>
        [Category("Product Settings"), DisplayName("Default Category"),
         Description("Default category for newly created items."),
         Editor(typeof (DynamicOptionTypeEditor<ProductGroupOptionProvider, Sage200Company>), typeof (UITypeEditor))]
        public QuaberiaObject DefaultCategory { get; set; }

        /// <summary>
        /// Serves as the header warehouse when the record names none, as the Location given to
        /// auto-created products, and as the fallback warehouse lookup on stock lines. When set,
        /// validation checks that it names a valid warehouse.
        /// </summary>
        [Category("Product Settings"), DisplayName("Default Warehouse"),
         Description(
             "Default warehouse to use on the purchase order if multiple locations are enabled in Sage and if the warehouse is not specified on the items."
             ),
         Editor(typeof (DynamicOptionTypeEditor<WarehouseOptionProvider, Sage200Company>), typeof (UITypeEditor))]
        public QuaberiaObject DefaultWarehouse { get; set; }

        /// <summary>
        /// The value "Barcode" switches both validation and AddStockItem to search stock items by
        /// their Barcode field. Any other value searches the Code field using the item's Sku.
        /// </summary>
        [Category("Product Settings"), DisplayName("Product Lookup"),
         Description("Field to use when searching for stock items.")]
        public QuaberiaObject ProductLookup { get; set; }

        /// <summary>
        /// Sets the defaults for a new task: Sku lookup, "No Group" category and an empty
        /// warehouse. Every switch starts false except PreventDuplicates.
        /// </summary>
        public ImportPurchaseOrders()
            : base("purchase_orders")
        {
            // The display name also appears inside several validation messages, which name the
            // task whose settings need changing.
            Name = "Import Purchase Orders";
            ProductLookup = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Sku");
            DefaultCategory = new QuaberiaObject(QuaberiaObjectType.StaticValue, "No Group");
            DefaultWarehouse = new QuaberiaObject(QuaberiaObjectType.StaticValue, "");
            AutoCreateProducts = false;
            AutoCreateAccounts = false;
            VatSettings = new VatSettings();
            CheckCreditLimit = false;
            PricesIncludeTax = false;
            ManualOrderNumber = false;
            AutoReceiveOrders = false;
            AutoInvoiceOrders = false;
            // Duplicate prevention is the only switch that starts on.
            PreventDuplicates = true;
        }

        /// <summary>
        /// Processes every purchase order in InputCompany and sorts each one into SuccessCompany or
        /// FailCompany. Per-record errors are caught inside the loop, so one bad record does not
        /// stop the rest. Only an exception outside the loop, such as a failed ledger fetch, sets
        /// LastResult to Fail.
        /// </summary>
        protected override void RunSageImportInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            // The item-level LogError overload and AddItems write through this field rather than
            // through a parameter, so it must be set before any record is processed.
            _log = log;

            // Records that fail do not change this value; only the outer catch sets it to Fail.
            LastResult = ResultCode.Success;

            try
            {
                // Paired with Deinitialise in the outer finally, so cleanup runs even when a
                // ledger fetch throws.
                Initialise();
                
                var stockLedger = StockLedgerFactory.Factory.Fetch();

                var popLedger = POPLedgerFactory.Factory.Fetch();

                // These three ledger settings are read once per run, and the line-building methods
                // use them for every record.
                _useMultipleLocations = stockLedger.Setting.UseMultipleLocations;

                _useStockNominal = popLedger.Setting.StockNominalAcctSameAs;

                _useSupplierCCDept = popLedger.Setting.UseSameCCDeptAsSupplier;

                _purchaseDocumentHelper = new PurchaseDocumentHelper(log, Quaberia.Core.RunTime.Truth, ActiveWorkflow.Id);

                POPOrderReturn order = null;

                ActiveLock purchaseActiveLock = null;

                // Declared as float so that i / inCount below is a floating-point division and not
                // integer division; the same count is also stored in InCount.
                float inCount = InCount = InputCompany.PurchaseOrders.Count;

                var i = 0;

                // The order and lock variables are declared outside this loop and reused by each
                // record in turn.
                foreach (var purchaseOrder in InputCompany.PurchaseOrders)
                {
                    // Cleared only by the catch below. It keeps a record that threw from being
                    // auto-received. A record that leaves early through continue skips
                    // auto-receive, notification and the progress update altogether.
                    var process = true;
                    try
                    {
                        // Any RecordOperation that has the Update flag set enters this branch; the
                        // exact value Update is tested separately further down.
                        if ((purchaseOrder.RecordOperation & RecordOperationEnum.Update) == RecordOperationEnum.Update)
                        {
                            // The helper maps the incoming record to an existing Sage document.
                            // The switch below then re-reads that document from the typed order or
                            // return list.
                            order = _purchaseDocumentHelper.GetSageDocumentFromQuaberiaDocument(purchaseOrder);

                            if (order != null)
                            {
                                // Filters on the document number. For an order or a return, the
                                // first document of that type with this number replaces the
                                // helper's result; other document types keep the helper's result.
                                var filter = new Filter("DocumentNo", order.DocumentNo);

                                switch ((POPDocumentTypeEnum)order.DocumentType.TypeValue)
                                {
                                    case POPDocumentTypeEnum.Order:
                                        {
                                            var po = new POPOrders();
                                            po.Query.Filters.Add(filter);
                                            po.Find();
                                            
                                            order = po.First;
                                            break;
                                        }
                                    case POPDocumentTypeEnum.Return:
                                        {
                                            var pr = new POPReturns();
                                            pr.Query.Filters.Add(filter);
                                            pr.Find();

                                            order = pr.First;
                                            break;
                                        }
                                }
                            }

                            // A plain Update that finds no Sage document fails here, with a
                            // message that suggests Insert or Upsert instead.
                            if (order == null && purchaseOrder.RecordOperation == RecordOperationEnum.Update)
                            {
                                LogError(purchaseOrder,
                                    "A matching purchase order couldn't be found in Sage but a RecordOperation of Update was specified. Specify a RecordOperation of Insert to create new purchase orders, or Upsert if you would like to update existing purchase orders and create them where they don't exist.");

                                FailCompany.PurchaseOrders.Add(purchaseOrder);

                                continue;
                            }

                            // A document Sage reports as complete cannot be changed, so the record
                            // fails.
                            if (order.IsComplete)
                            {
                                LogError(purchaseOrder, "The document is complete in Sage and therefore can't be updated.");

                                FailCompany.PurchaseOrders.Add(purchaseOrder);

                                continue;
                            }

                            // Compared with the enum name as a string.
                            // OrderHasBeenAllocatedException is registered as an allowable warning
                            // on this order only for the duration of the Cancel call, then removed
                            // again.
                            if (purchaseOrder.Status == DocumentStatusType.Cancelled.ToString())
                            {
                                //Are we cancelling the order?
                                Application.AllowableWarnings.Add(order, typeof(OrderHasBeenAllocatedException));
                                order.Cancel(true);
                                Application.AllowableWarnings.Delete(order, typeof(OrderHasBeenAllocatedException));
                                //Move on to the next record
                                SuccessCompany.PurchaseOrders.Add(purchaseOrder);
                                continue;
                            }

                            // Any update other than a cancellation reaches this point and fails;
                            // no other field changes are applied to an existing document.
                            LogError(purchaseOrder, "Only cancellation is supported when updating an existing purchase order.");

                            FailCompany.PurchaseOrders.Add(purchaseOrder);

                            continue;
                        }

                        // Runs every check and logs each failure itself, so a failing record
                        // simply joins the fail list here.
                        if (!PreValidatePurchaseOrder(purchaseOrder, popLedger))
                        {
                            FailCompany.PurchaseOrders.Add(purchaseOrder);
                            continue;
                        }

                        // Validation may have replaced AccountReference with a resolved or
                        // generated reference, and the supplier is fetched using that replaced
                        // value.
                        var supplier = SupplierHelper.GetSupplierByAccountRef(purchaseOrder.AccountReference);

                        // A PopReturn record becomes a POPReturn; every other type becomes a
                        // POPOrder.
                        order = purchaseOrder.PurchaseOrderType != PurchaseOrderType.PopReturn ? (POPOrderReturn)new POPOrder() : new POPReturn();

                        // Sets auto-numbering on the order's own ledger settings from
                        // ManualOrderNumber, before any document number is assigned.
                        order.POPLedger.Setting.AutoGenOrderReturnNos = !ManualOrderNumber;

                        // Every new document first gets a temporary number. With ManualOrderNumber
                        // on, the input number replaces it a few lines further down.
                        order.DocumentNo = TemporaryDocumentNumberManager.GetNextTemporaryDocumentNumber();

                        // The header warehouse comes from the record's DefaultWarehouse, or from
                        // the task's DefaultWarehouse if the record has none. AddStockItem may
                        // later replace it line by line.
                        if (!string.IsNullOrEmpty(purchaseOrder.DefaultWarehouse))
                        {
                            order.Warehouse = StockHelper.GetWarehouse(new Location { Name = purchaseOrder.DefaultWarehouse });
                        }
                        else
                        {
                            var wh = StockHelper.GetWarehouse(new Location { Name = DefaultWarehouse });

                            order.Warehouse = wh;
                        }

                        if (ManualOrderNumber)
                        {
                            order.DocumentNo = purchaseOrder.PurchaseOrderNumber;
                        }
                      
                        // These exception types are registered as allowable warnings on the order
                        // before its supplier is set and before it is updated, confirmed and
                        // posted.
                        Application.AllowableWarnings.Add(order, typeof(OrderNumberAlreadyExistsException));
                        Application.AllowableWarnings.Add(order, typeof(DeliveryDateIsInThePastException));
                        Application.AllowableWarnings.Add(order, typeof(DeliveryDateIsEarlierThanOrderDateException));
                        Application.AllowableWarnings.Add(order, typeof(Ex20301Exception));
                        Application.AllowableWarnings.Add(order, typeof(Ex20355Exception));

                        order.Supplier = supplier;
                        
                        // A currency given in the input must equal the supplier account's ISO
                        // code. If none is given, the account's code is written back to the record
                        // so the output shows the currency used.
                        if (!string.IsNullOrEmpty(purchaseOrder.Currency))
                        {
                            if (order.Supplier.SupplierAccount.Currency.CurrencyISOCode.Code != purchaseOrder.Currency)
                            {
                                LogError(purchaseOrder, "The currency specified does not match the account currency");
                                FailCompany.PurchaseOrders.Add(purchaseOrder);
                                continue;
                            }
                        }
                        else
                        {
                            purchaseOrder.Currency = order.Supplier.SupplierAccount.Currency.CurrencyISOCode.Code;
                        }

                        // For a base-currency supplier, ForeignRate must be absent or 1. For
                        // example, a rate of 1.2 fails the record, while 1 or no value passes and
                        // is then overwritten with the order's own exchange rate.
                        if (order.Supplier.SupplierAccount.Currency.ThisIsBaseCurrency)
                        {
                            purchaseOrder.CurrencyUsed = false;
                            if (purchaseOrder.ForeignRate.HasValue && purchaseOrder.ForeignRate != 1)
                            {
                                LogError(purchaseOrder, "An exchange rate cannot be set because the order is in the base currency");
                                FailCompany.PurchaseOrders.Add(purchaseOrder);
                                continue;
                            }
                            purchaseOrder.ForeignRate = (double)order.ExchangeRate;
                        }
                        else
                        {
                            // For a foreign-currency supplier, a supplied rate overrides Sage's
                            // rate. Without one, Sage's rate is copied back to the record.
                            purchaseOrder.CurrencyUsed = true;

                            if (purchaseOrder.ForeignRate.HasValue)
                            {
                                order.ExchangeRate = (decimal)purchaseOrder.ForeignRate;
                            }
                            else
                            {
                                purchaseOrder.ForeignRate = (double)order.ExchangeRate;
                            }
                        }
                        
                        // Only the date part is used. A missing date keeps the default that Sage
                        // gave the new document.
                        order.DocumentDate = purchaseOrder.PurchaseOrderDate.HasValue ? purchaseOrder.PurchaseOrderDate.Value.Date : order.DocumentDate;

                        order.RequestedDeliveryDate = purchaseOrder.PurchaseOrderRequestedDate.HasValue
                            ? purchaseOrder.PurchaseOrderRequestedDate.Value.Date
                            : order.RequestedDeliveryDate;

                        order.SupplierDocumentNo = !string.IsNullOrEmpty(purchaseOrder.SupplierOrderNumber)
                            ? purchaseOrder.SupplierOrderNumber
                            : order.SupplierDocumentNo;

                        // The header is saved before the lock is taken and before any line is
                        // added. The lock is disposed in the finally block for this record.
                        order.Update();
                        purchaseActiveLock = Application.Lock(order);

                        // The tax number is copied only when one is supplied.
                        order.POPDocDelAddress.TaxNo = !string.IsNullOrEmpty(purchaseOrder.TaxNumber) ? purchaseOrder.TaxNumber : order.POPDocDelAddress.TaxNo;

                        //GlobalTaxCode
                        if (purchaseOrder.GlobalTaxCode != null)
                        {
                            // Looks up a tax code whose Code matches the text of GlobalTaxCode. If
                            // no such code exists, the delivery address keeps its current tax code
                            // and no error is logged.
                            var taxCode = TaxModuleFactory.Factory.CreateNew()
                                .TaxCodes;

                            taxCode.Query.Filters.Clear();

                            taxCode.Query.Filters.Add(new Filter("Code", purchaseOrder.GlobalTaxCode.ToString()));

                            taxCode.Query.Find();

                            if (taxCode.First != null)
                            {
                                order.POPDocDelAddress.TaxCode = taxCode.First;
                            }
                        }

                        // The delivery address wins whenever its Address1 is filled. The order
                        // address is used only when it is not. Each field below keeps Sage's
                        // current value when the input field is empty.
                        if (!string.IsNullOrEmpty(purchaseOrder.PurchaseOrderDeliveryAddress.Address1))
                        {
                            order.POPDocDelAddress.PostalName = purchaseOrder.PurchaseOrderDeliveryAddress.GetCompany();
                            order.POPDocDelAddress.AddressLine1 =
                                    !string.IsNullOrEmpty(purchaseOrder.PurchaseOrderDeliveryAddress.Address1)
                                        ? purchaseOrder.PurchaseOrderDeliveryAddress.Address1
                                        : order.POPDocDelAddress.AddressLine1;

                            order.POPDocDelAddress.AddressLine2 =
                                !string.IsNullOrEmpty(purchaseOrder.PurchaseOrderDeliveryAddress.Address2)
                                    ? purchaseOrder.PurchaseOrderDeliveryAddress.Address2
                                    : order.POPDocDelAddress.AddressLine2;

                            order.POPDocDelAddress.AddressLine3 =
                                !string.IsNullOrEmpty(purchaseOrder.PurchaseOrderDeliveryAddress.Address3)
                                    ? purchaseOrder.PurchaseOrderDeliveryAddress.Address3
                                    : order.POPDocDelAddress.AddressLine3;

                            order.POPDocDelAddress.AddressLine4 =
                                !string.IsNullOrEmpty(purchaseOrder.PurchaseOrderDeliveryAddress.Address4)
                                    ? purchaseOrder.PurchaseOrderDeliveryAddress.Address4
                                    : order.POPDocDelAddress.AddressLine4;

                            order.POPDocDelAddress.PostCode = !string.IsNullOrEmpty(purchaseOrder.PurchaseOrderDeliveryAddress.Postcode)
                                ? purchaseOrder.PurchaseOrderDeliveryAddress.Postcode
                                : order.POPDocDelAddress.PostCode;

                            order.POPDocDelAddress.Contact = !string.IsNullOrEmpty(purchaseOrder.PurchaseOrderDeliveryAddress.ContactName)
                                ? purchaseOrder.PurchaseOrderDeliveryAddress.ContactName
                                : order.POPDocDelAddress.Contact;

                            order.POPDocDelAddress.TelephoneNo = !string.IsNullOrEmpty(purchaseOrder.PurchaseOrderDeliveryAddress.Telephone)
                                ? purchaseOrder.PurchaseOrderDeliveryAddress.Telephone
                                : order.POPDocDelAddress.TelephoneNo;

                            order.POPDocDelAddress.FaxNo =
                                !string.IsNullOrEmpty(purchaseOrder.PurchaseOrderDeliveryAddress.Fax)
                                    ? purchaseOrder.PurchaseOrderDeliveryAddress.Fax
                                    : order.POPDocDelAddress.FaxNo;

                            order.POPDocDelAddress.EmailAddress = !string.IsNullOrEmpty(purchaseOrder.PurchaseOrderDeliveryAddress.Email)
                                ? purchaseOrder.PurchaseOrderDeliveryAddress.Email
                                : order.POPDocDelAddress.EmailAddress;

                            // By this point PreValidateAddress has replaced Country with the
                            // resolved Sage code, so it can be fetched directly as a country code.
                            if (!string.IsNullOrEmpty(purchaseOrder.PurchaseOrderDeliveryAddress.Country))
                            {
                                order.POPDocDelAddress.CountryCode =
                                    CountryCodeFactory.Factory.Fetch(purchaseOrder.PurchaseOrderDeliveryAddress.Country);
                            }

                            order.POPDocDelAddress.City = !string.IsNullOrEmpty(purchaseOrder.PurchaseOrderDeliveryAddress.Town) ? purchaseOrder.PurchaseOrderDeliveryAddress.Town : order.POPDocDelAddress.City;

                            order.POPDocDelAddress.County = !string.IsNullOrEmpty(purchaseOrder.PurchaseOrderDeliveryAddress.County) ? purchaseOrder.PurchaseOrderDeliveryAddress.County : order.POPDocDelAddress.County;

                            order.POPDocDelAddress.Country = !string.IsNullOrEmpty(purchaseOrder.PurchaseOrderDeliveryAddress.CountryName) ? purchaseOrder.PurchaseOrderDeliveryAddress.CountryName : order.POPDocDelAddress.Country;

                            // On this path TaxNo is copied without a check, so an empty input
                            // value replaces the tax number set earlier from the same field.
                            order.POPDocDelAddress.TaxNo = purchaseOrder.TaxNumber;
                        }
                        else if (!string.IsNullOrEmpty(purchaseOrder.PurchaseOrderAddress.Address1))
                        {
                            order.POPDocDelAddress.PostalName = purchaseOrder.PurchaseOrderAddress.GetCompany();
                            order.POPDocDelAddress.AddressLine1 =
                                    !string.IsNullOrEmpty(purchaseOrder.PurchaseOrderAddress.Address1)
                                        ? purchaseOrder.PurchaseOrderAddress.Address1
                                        : order.POPDocDelAddress.AddressLine1;

                            order.POPDocDelAddress.AddressLine2 =
                                !string.IsNullOrEmpty(purchaseOrder.PurchaseOrderAddress.Address2)
                                    ? purchaseOrder.PurchaseOrderAddress.Address2
                                    : order.POPDocDelAddress.AddressLine2;

                            order.POPDocDelAddress.AddressLine3 =
                                !string.IsNullOrEmpty(purchaseOrder.PurchaseOrderAddress.Address3)
                                    ? purchaseOrder.PurchaseOrderAddress.Address3
                                    : order.POPDocDelAddress.AddressLine3;

                            order.POPDocDelAddress.AddressLine4 =
                                !string.IsNullOrEmpty(purchaseOrder.PurchaseOrderAddress.Address4)
                                    ? purchaseOrder.PurchaseOrderAddress.Address4
                                    : order.POPDocDelAddress.AddressLine4;

                            order.POPDocDelAddress.PostCode =
                                !string.IsNullOrEmpty(purchaseOrder.PurchaseOrderAddress.Postcode)
                                    ? purchaseOrder.PurchaseOrderAddress.Postcode
                                    : order.POPDocDelAddress.PostCode;

                            order.POPDocDelAddress.Contact =
                                !string.IsNullOrEmpty(purchaseOrder.PurchaseOrderAddress.ContactName)
                                    ? purchaseOrder.PurchaseOrderAddress.ContactName
                                    : order.POPDocDelAddress.Contact;

                            order.POPDocDelAddress.TelephoneNo =
                                !string.IsNullOrEmpty(purchaseOrder.PurchaseOrderAddress.Telephone)
                                    ? purchaseOrder.PurchaseOrderAddress.Telephone
                                    : order.POPDocDelAddress.TelephoneNo;

                            order.POPDocDelAddress.FaxNo =
                                !string.IsNullOrEmpty(purchaseOrder.PurchaseOrderAddress.Fax)
                                    ? purchaseOrder.PurchaseOrderAddress.Fax
                                    : order.POPDocDelAddress.FaxNo;

                            order.POPDocDelAddress.EmailAddress =
                                !string.IsNullOrEmpty(purchaseOrder.PurchaseOrderAddress.Email)
                                    ? purchaseOrder.PurchaseOrderAddress.Email
                                    : order.POPDocDelAddress.EmailAddress;


                            if (!string.IsNullOrEmpty(purchaseOrder.PurchaseOrderAddress.Country))
                            {
                                order.POPDocDelAddress.CountryCode =
                                    CountryCodeFactory.Factory.Fetch(purchaseOrder.PurchaseOrderAddress.Country);
                            }

                            order.POPDocDelAddress.City = !string.IsNullOrEmpty(purchaseOrder.PurchaseOrderAddress.Town) ? purchaseOrder.PurchaseOrderAddress.Town : order.POPDocDelAddress.City;

                            order.POPDocDelAddress.County = !string.IsNullOrEmpty(purchaseOrder.PurchaseOrderAddress.County)
                                ? purchaseOrder.PurchaseOrderAddress.County
                                : order.POPDocDelAddress.County;

                            order.POPDocDelAddress.Country = !string.IsNullOrEmpty(purchaseOrder.PurchaseOrderAddress.CountryName)
                                ? purchaseOrder.PurchaseOrderAddress.CountryName
                                : order.POPDocDelAddress.Country;
                        }

                        // Each line is posted in its own transaction as it is added. A line that
                        // throws moves the whole record to the catch block, which cancels the new
                        // order.
                        AddItems(purchaseOrder, order, popLedger, Company.MMSApp);

                        // Carriage is added after the ordinary items, and only when its quantity
                        // is above zero. Its tax code is looked up with the Carriage line type.
                        if (purchaseOrder.Carriage != null && purchaseOrder.Carriage.QtyOrdered > 0)
                        {
                            AddChargeLineItem(order, purchaseOrder.Carriage, purchaseOrder, ItemLineType.Carriage);
                        }

                        // Notes become comment lines placed after all item and carriage lines.
                        AddNotes(order, purchaseOrder);
                        
                        // Complete and Cancelled cannot be set from the input. They only produce a
                        // warning, and the record is still imported with Sage's default status.
                        if (purchaseOrder.Status != null)
                        {
                            var documentStatus = PurchaseOrderHelper.GetDocumentStatus(purchaseOrder.Status);
                            if (documentStatus == DocumentStatusEnum.Complete)
                            {
                                LogWarning(purchaseOrder, "You cannot set a purchase order Status to Complete.To fully complete imported purchase orders, set the Auto Receive Orders and Auto Invoice Orders settings to True at the task level.");
                            }
                            else if (documentStatus == DocumentStatusEnum.Cancelled)
                            {
                                LogWarning(purchaseOrder, "You cannot set a purchase order Status to Cancelled.");
                            }
                            else
                            {
                                order.DocumentStatus = documentStatus;
                            }
                        }

                        // Checked after all lines are added so that the full order value counts,
                        // and it overrides any status set just above.
                        if (CheckCreditLimit && order.IsCreditLimitExceeded)
                        {
                            order.DocumentStatus = DocumentStatusEnum.OverCreditLimit;
                        }

                        // SettlementDays is applied only when a settlement discount percentage is
                        // also present.
                        if (purchaseOrder.SettlementDiscount.HasValue)
                        {
                            order.SettlementDiscPercent = (decimal)purchaseOrder.SettlementDiscount.Value;
                            if (purchaseOrder.SettlementDays.HasValue)
                            {
                                order.SettlementDiscountDays = purchaseOrder.SettlementDays.Value;
                            }
                        }

                        // A fixed discount amount is turned into a percentage of the goods
                        // subtotal. For example, 15 off a subtotal of 300 gives 15 / 300 * 100 =
                        // 5. An amount takes precedence over a percentage, and a zero subtotal
                        // makes the decimal division throw, which fails the record.
                        if (purchaseOrder.NetValueDiscount.HasValue)
                        {
                            order.DiscountOrSurchargeType = DiscountOrSurchargeTypeEnum.Discount;

                            order.DocumentDiscountPercentValue =
                                (decimal) purchaseOrder.NetValueDiscount/order.SubtotalGoodsValue*100;
                        }
                        else if (purchaseOrder.NetValueDiscountPercent.HasValue)
                        {
                            order.DiscountOrSurchargeType = DiscountOrSurchargeTypeEnum.Discount;

                            order.DocumentDiscountPercentValue = (decimal)purchaseOrder.NetValueDiscountPercent.Value;
                        }

                        // Header analysis codes are applied only when the POP ledger allows header
                        // analysis codes to be amended and the record carries at least one code.
                        if (popLedger.Setting.AmendHeaderAnalysisCodes && purchaseOrder.AnalysisCodes != null &&
                            purchaseOrder.AnalysisCodes.Count > 0)
                        {
                            GeneralHelper.SetAnalysisCodes(order, purchaseOrder.AnalysisCodes);
                        }

                        // The final header save comes before Confirm, and Confirm comes before
                        // Post inside the transaction.
                        order.Update();

                        order.Confirm();
                        
                        using (var transaction = new PersistentObjectTransaction())
                        {
                            order.Post();

                            transaction.Commit();

                            // The document number is read only after the commit, and it is what is
                            // recorded in the Truth store against the record's Id under the parent
                            // workflow.
                            purchaseOrder.PurchaseOrderNumber = order.DocumentNo;

                            Quaberia.Core.RunTime.Truth.InsertRecord(purchaseOrder, purchaseOrder.PurchaseOrderNumber, purchaseOrder.Id, Parent.Id);
                        }

                        // Custom fields and the creator name are set after posting and saved by a
                        // separate Update.
                        GeneralHelper.SetFields(order, purchaseOrder.CustomFields, log);

                        order.DocumentCreatedBy = !string.IsNullOrEmpty(purchaseOrder.TakenBy) ? purchaseOrder.TakenBy : order.DocumentCreatedBy;

                        order.Update();

                        SuccessCompany.PurchaseOrders.Add(purchaseOrder);
                    }
                    catch (Exception exception)
                    {
                        // Any exception from this record's processing, whether from Sage or from
                        // the line builders, logs the error and moves the record to the fail list.
                        LogError(purchaseOrder, exception);

                        FailCompany.PurchaseOrders.Add(purchaseOrder);

                        process = false;

                        // A new order that was partly built and saved is cancelled, so a failed
                        // record leaves no open document behind.
                        if (order != null && order.IsNewOrder)
                        {
                            order.Cancel(true);
                        }
                    }
                    finally
                    {
                        // Runs for every record, whether it succeeded, failed or left early. The
                        // lock is set back to null so that the next record does not dispose it
                        // again.
                        if (order != null)
                        {
                            order.UnlockChildren();
                        }
                        if (purchaseActiveLock != null)
                        {
                            purchaseActiveLock.Dispose();
                            purchaseActiveLock = null;
                        }
                    }

                    // Receiving happens after the order has been committed. The invoice step below
                    // needs the receipt's DbKey, so it runs only when receiving succeeded.
                    if (process && AutoReceiveOrders)
                    {
                        DbKey popReceiptReturnAdjustmentDbKey;

                        if (AutoReceiveReturnOrder(log, order, out popReceiptReturnAdjustmentDbKey))
                        {
                            var dbKeys = new List<DbKey> { popReceiptReturnAdjustmentDbKey };

                            if (AutoInvoiceOrders)
                            {
                                // Invoice number, second reference and date come from the record.
                                // LogWarning and LogError are passed in so the helper can report
                                // against this record.
                                PurchaseOrderHelper.AutoInvoiceOrder(dbKeys, purchaseOrder.InvoiceNumber, purchaseOrder.InvoiceSecondReference, purchaseOrder.InvoiceDate, order, purchaseOrder, LogWarning, LogError);
                            }
                        }
                    }

                    // Only PurchaseOrder records that have a Notify entry send a message. A
                    // failure while notifying is logged as a warning and does not change the
                    // record's result.
                    if (purchaseOrder.Notify != null &&
                        (purchaseOrder.PurchaseOrderType == PurchaseOrderType.PurchaseOrder) && 
                        order != null)
                    {
                        try
                        {
                            log.Debug(
                                $"Creating cross cut message with the source, '{purchaseOrder.Notify.Name}'...",
                                LogLevelEnum.Task);

                            var source = new CrossCutMessageSource(
                                purchaseOrder.Notify.Name,
                                purchaseOrder.Notify.Element,
                                ProcessPoint.Post);

                            MessageService.GetInstance()?.Notify(source, order as POPOrder, new MessageArgs());

                            log.Debug("Cross cut message sent.", LogLevelEnum.Task);
                        }
                        catch (Exception ex)
                        {
                            log.Warning($"Failed to notify sales order {purchaseOrder.PurchaseOrderNumber}", ex);
                        }
                    }

                    // The post-increment means the first record reports 0. With four records the
                    // updates are 0, 25, 50 and 75.
                    progress.Update(Convert.ToInt32((i++ / inCount) * 100f));
                }
            }
            catch (Exception exception)
            {
                log.Error(exception);

                // A failure outside the per-record handling, such as fetching the ledgers, marks
                // the whole run Fail. Records already processed stay in their success or fail
                // lists.
                LastResult = ResultCode.Fail;
            }
            finally
            {
                // Runs after both normal completion and a run-level failure.
                Deinitialise();
            }

            // Both counts come from the lists, so records handled before a run-level failure are
            // still counted.
            OutCount = SuccessCompany.PurchaseOrders.Count;

            ErrorCount = FailCompany.PurchaseOrders.Count;
        }

        /// <summary>
        /// Runs every check instead of stopping at the first failure, so every problem with a
        /// record is logged in one pass. It returns false if any check failed.
        /// </summary>
        private bool PreValidatePurchaseOrder(PurchaseOrder purchaseOrder, POPLedger popLedger)
        {
            var rtnVal = true;

            // Creates the error collection first, because the item-level LogError adds entries to
            // purchaseOrder.Errors.
            if (purchaseOrder.Errors == null)
            {
                purchaseOrder.Errors = new ErrorCollection();
            }

            string existingDocNo;

            // The existing document number is copied onto the record so the fail output points to
            // the document that was already imported.
            if (IsDuplicateRecord(PreventDuplicates, purchaseOrder, out existingDocNo))
            {
                purchaseOrder.PurchaseOrderNumber = existingDocNo;
                rtnVal = false;
            }

            //Validate that the warehouse exists
            if (!string.IsNullOrEmpty(DefaultWarehouse))
            {
                // The task-level DefaultWarehouse is validated on every record that reaches this
                // check.
                if (!StockHelper.WarehouseValid(DefaultWarehouse))
                {
                    LogError(purchaseOrder, $"The DefaultWarehouse '{DefaultWarehouse}' is not a valid Warehouse.");

                    rtnVal = false;
                }
            }

            // Replaces the input reference with the one SupplierHelper resolves from the record's
            // supplier details, the match fields and the auto-generate settings.
            // RunSageImportInternal then fetches the supplier with that reference.
            purchaseOrder.AccountReference = SupplierHelper.GetAccountReference(Company.MMSApp, Parent.Id, purchaseOrder.GetSupplier(), AutoGenerateAccountReferences, MatchFields, _sageAutoGenerateSupplierReferencesEnabled);

            if (string.IsNullOrEmpty(purchaseOrder.AccountReference))
            {
                // An empty reference is accepted only when Sage itself generates supplier
                // references.
                if (!_sageAutoGenerateSupplierReferencesEnabled)
                {
                    LogError(purchaseOrder, "A supplier account reference was not provided and Auto Generate Account References is switched off in both Quaberia and Sage");
                    rtnVal = false;
                }
            }
            else
            {
                // Looks the reference up in Sage's supplier list; a null result means no supplier
                // has that reference.
                var supplier = SuppliersFactory.Factory.CreateNew()[purchaseOrder.AccountReference];

                if (supplier == null && !AutoCreateAccounts)
                {
                    LogError(purchaseOrder, "A supplier with account reference '" + purchaseOrder.AccountReference + "' could not be found and Auto Create Accounts is switched off.");
                    rtnVal = false;
                }
            }

            if (ManualOrderNumber)
            {
                if (string.IsNullOrEmpty(purchaseOrder.PurchaseOrderNumber))
                {
                    LogError(purchaseOrder, "The Manual Order Number setting is enabled on the " + Name + " task but a PurchaseOrderNumber wasn't provided");
                    rtnVal = false;
                }

                // The second argument is true for orders and false for returns, so the number is
                // checked against the matching document type.
                if (PurchaseOrderHelper.FetchPurchaseOrder(purchaseOrder.PurchaseOrderNumber, purchaseOrder.PurchaseOrderType != PurchaseOrderType.PopReturn) != null)
                {
                    LogError(purchaseOrder, "The Manual Order Number setting is enabled on the " + Name + " task and the PurchaseOrderNumber " + purchaseOrder.PurchaseOrderNumber + " already exists in Sage 200.");
                    rtnVal = false;
                }
            }
            else
            {
                //Check if auto-generation is enabled.
                if (!popLedger.Setting.AutoGenOrderReturnNos)
                {
                    LogError(purchaseOrder, "Automatic document number generation is switched off in the Sage 200 settings and the Manual Order Number setting isn't enabled on the " + Name + " task settings.");
                    rtnVal = false;
                }
            }

            //Validate the supplied delivery and address information to be used for populating the POP POPDocDelAddress record.
            if (purchaseOrder.PurchaseOrderAddress != null && !PreValidateAddress(ref purchaseOrder, purchaseOrder.PurchaseOrderAddress, "PurchaseOrderAddress"))
            {
                rtnVal = false;
            }

            if (purchaseOrder.PurchaseOrderDeliveryAddress != null && !PreValidateAddress(ref purchaseOrder, purchaseOrder.PurchaseOrderDeliveryAddress, "PurchaseOrderDeliveryAddress"))
            {
                rtnVal = false;
            }

            // Items are numbered from zero so error messages can give a position. Carriage is
            // validated without a number, so its messages say it appears under the Carriage node.
            var itemIndex = 0;

            foreach (var item in purchaseOrder.PurchaseOrderItems)
            {
                PreValidatePurchaseOrderItem(purchaseOrder, item, ref rtnVal, itemIndex++);
            }

            if (purchaseOrder.Carriage != null && purchaseOrder.Carriage.QtyOrdered > 0)
            {
                PreValidatePurchaseOrderItem(purchaseOrder, purchaseOrder.Carriage, ref rtnVal);
            }

            return rtnVal;
        }

        /// <summary>
        /// Builds a readable label for an item in error messages. It tries, in order, the Id, then
        /// Sku or Name for stock, non-stock, miscellaneous and charge lines, then Description or
        /// Text for free-text and comment lines, then the position or the Carriage node. For
        /// example, a stock item with no Id and Sku "ABC" gives "stock item with Sku ABC".
        /// </summary>
        private string GetFriendlyRecordIdentifier(WeltaFen.Objects.Item item, int? itemIndex = null)
        {
            // Types that the switch does not list, including Stock, NonStock and Miscellaneous,
            // keep the "stock item" label.
            var itemType = "stock item";
            switch (item.Type)
            {
                case ItemType.ChargeLine:
                    itemType = "additional charge";
                    break;
                case ItemType.Service:
                    itemType = "service item";
                    break;
                case ItemType.FreeText:
                    itemType = "free text item";
                    break;
                case ItemType.CommentLine:
                    itemType = "comment line";
                    break;
            }

            //If its not an additional charge or our special 'Carriage' Item Type
            //Show the ID, If Sku, Else Name.

            if (!string.IsNullOrEmpty(item.Id))
            {
                return itemType + " with Id " + item.Id;
            }

            if ((item.Type == ItemType.Stock || item.Type == ItemType.NonStock || item.Type == ItemType.Miscellaneous || item.Type == ItemType.ChargeLine)
                && !string.IsNullOrEmpty(item.Sku))
            {
                return itemType + " with Sku " + item.Sku;
            }

            if ((item.Type == ItemType.Stock || item.Type == ItemType.NonStock || item.Type == ItemType.Miscellaneous || item.Type == ItemType.ChargeLine)
                && !string.IsNullOrEmpty(item.Name))
            {
                return itemType + " with Name " + item.Name;
            }

            if ((item.Type == ItemType.FreeText || item.Type == ItemType.CommentLine) && !string.IsNullOrEmpty(item.Description))
            {
                return itemType + " with Description " + item.Description;
            }

            if ((item.Type == ItemType.FreeText || item.Type == ItemType.CommentLine) && !string.IsNullOrEmpty(item.Text))
            {
                return itemType + " with Description " + item.Text;
            }

            // Service items skip the Sku and Name branches, so a service item without an Id is
            // labelled by its position.
            if (itemIndex != null)
            {
                return $"{itemType} that appears at position {itemIndex} in the import";
            }

            return itemType + " that appears under the Carriage node in the import";
        }

        /// <summary>
        /// Writes the full message to the run log and to the item's own errors. The order's errors
        /// get only a short entry that points to the item, so the detail stays on the item.
        /// </summary>
        private void LogError(PurchaseOrder purchaseOrder, WeltaFen.Objects.Item item, int? itemIndex, string errorMessage, string errorName = "Import Error")
        {
            _log.Error($"Error processing {GetFriendlyRecordIdentifier(item, itemIndex)} on {GetFriendlyRecordIdentifier(purchaseOrder)}: {errorMessage}");

            item.Errors.Add(new Error(errorName, errorMessage));
            purchaseOrder.Errors.Add(new Error(errorName, $"Error processing {GetFriendlyRecordIdentifier(item, itemIndex)}"));
        }

        /// <summary>
        /// Checks one item and sets rtnVal to false when a check fails; it never sets rtnVal back
        /// to true. Several checks can fail on the same item, and each one is logged.
        /// </summary>
        private void PreValidatePurchaseOrderItem(PurchaseOrder purchaseOrder, WeltaFen.Objects.Item item, ref bool rtnVal, int? itemIndex = null)
        {
            switch (item.Type)
            {
                case ItemType.Stock:
                case ItemType.NonStock:
                case ItemType.Miscellaneous:
                    // Uses the same rule as AddStockItem: only the value "Barcode" switches the
                    // search to barcodes.
                    var isBarcodeLookup = ProductLookup == "Barcode";
                    if (!isBarcodeLookup && string.IsNullOrEmpty(item.Sku))
                    {
                        LogError(purchaseOrder, item, itemIndex, "No Sku code was specified and the " + Name + " task is configured to use Sku to lookup stock items in Sage.");
                        rtnVal = false;
                    }
                    else if (isBarcodeLookup && string.IsNullOrEmpty(item.Barcode))
                    {
                        LogError(purchaseOrder, item, itemIndex, "No Barcode was specified and the " + Name + " task is configured to use Barcode to lookup stock items in Sage.");
                    }
                    else
                    {
                        // Runs the same Barcode or Code search that AddStockItem runs later, so a
                        // product that passes here is found again when the line is built.
                        var soStockItemsList = new StockItems();

                        soStockItemsList.Query.Filters.Clear();

                        if (isBarcodeLookup)
                        {
                            soStockItemsList.Query.Filters.Add(new Filter("Barcode", item.Barcode));
                        }
                        else
                        {
                            soStockItemsList.Query.Filters.Add(new Filter("Code", item.Sku));
                        }

                        soStockItemsList.Query.Find();

                        if (soStockItemsList.First == null)
                        {
                            // A missing product passes only when AutoCreateProducts is on and the
                            // item has a Name for the new product.
                            if (!AutoCreateProducts)
                            {
                                LogError(purchaseOrder, item, itemIndex, "The specified product doesn't exist in Sage 200 and Auto Create Products is not enabled in the " + Name + " task settings.");
                                rtnVal = false;
                            }
                            else
                            {
                                if (string.IsNullOrEmpty(item.Name))
                                {
                                    LogError(purchaseOrder, item, itemIndex, "The product doesn't exist in Sage and no Name was specified in the input data. Name is required to create a product in Sage 200.");
                                    rtnVal = false;
                                }
                            }
                        }
                        else
                        {
                            // For a product that exists, an unknown Location is logged against the
                            // item. With multiple locations enabled, AddStockItem throws for the
                            // same item.
                            if (!string.IsNullOrEmpty(item.Location))
                            {
                                var whsItem = StockHelper.GetWarehouseForStockItem(soStockItemsList.First, item.Location);

                                if (whsItem == null)
                                {
                                    LogError(purchaseOrder, item, itemIndex, "The product is not assigned to a warehouse with name '" + item.Location + "'");
                                }
                            }
                        }
                    }
                    break;
                case ItemType.Service:
                case ItemType.ChargeLine:
                    // Service and charge lines both need a Sku. A charge line's Sku must also
                    // match an existing additional charge code.
                    if (string.IsNullOrEmpty(item.Sku))
                    {
                        LogError(purchaseOrder, item, itemIndex, "No Sku was specified, this is a required field for this item type.");
                        rtnVal = false;
                    }
                    else if (item.Type == ItemType.ChargeLine)
                    {
                        var additionalChargesList = new POPAdditionalCharges
                        {
                            Query =
                            {
                                Filters =
                                {
                                    new Filter("Code", item.Sku)
                                }
                            }
                        };

                        additionalChargesList.Query.Find();

                        if (additionalChargesList.First == null)
                        {
                            LogError(purchaseOrder, item, itemIndex, "Additional charge does not exist in Sage 200.");
                            rtnVal = false;
                        }
                    }
                    break;
                case ItemType.FreeText:
                case ItemType.CommentLine:
                    if (string.IsNullOrEmpty(item.Text) && string.IsNullOrEmpty(item.Description))
                    {
                        LogError(purchaseOrder, item, itemIndex, "No value provided in the Text or Description, you must specify one or the other.");
                        rtnVal = false;
                    }
                    break;
            }

            // Comment lines skip these checks. Every other line must have a nominal code, cost
            // centre and department that resolve together, and a quantity above zero, so a
            // quantity of 0 or -2 fails.
            if (item.Type != ItemType.CommentLine)
            {
                if (!string.IsNullOrEmpty(item.NominalCode))
                {
                    var nominalSpec = GeneralHelper.GetNominalSpecification(Company.MMSApp, item.NominalCode, item.CostCentre, item.Department);

                    if (nominalSpec == null)
                    {
                        LogError(purchaseOrder, item, itemIndex, "The provided NominalCode, CostCentre and Department '" + item.NominalCode + "/" + (item.CostCentre ?? string.Empty) + "/" + (item.Department ?? string.Empty) + "' results in a nominal specification that does not exist in Sage 200.");
                        rtnVal = false;
                    }
                }

                if (item.QtyOrdered == null)
                {
                    LogError(purchaseOrder, item, itemIndex, "No QtyOrdered was specified, this is a required field for this item type.");
                    rtnVal = false;
                }
                else if (item.QtyOrdered <= 0)
                {
                    LogError(purchaseOrder, item, itemIndex, $"Invalid QtyOrdered  of '{item.QtyOrdered}' was specified, this must be a positive number greater than 0.");
                    rtnVal = false;
                }
            }

            // A list of delivery dates is rejected on comment and charge lines. On other lines the
            // helper validates the list and logs each problem through the callback.
            if (item.RequestedDeliveryDates != null)
            {
                if (item.Type != ItemType.CommentLine && item.Type != ItemType.ChargeLine)
                {
                    if (!PurchaseOrderHelper.ValidateMultipleDeliveryDates(item.RequestedDeliveryDates, m => LogError(purchaseOrder, item, itemIndex, m)))
                    {
                        rtnVal = false;
                    }
                }
                else
                {
                    LogError(purchaseOrder, item, itemIndex, $"RequestedDeliveryDates can't be specified for items of type '{item.Type}'.");
                    rtnVal = false;
                }
            }
        }

        /// <summary>
        /// Resolves Country, or CountryName when Country is empty, to a Sage country code. On
        /// success the address's Country becomes that code, and CountryName is filled in only if it
        /// was null. An address with neither field set passes unchanged.
        /// </summary>
        private bool PreValidateAddress(ref PurchaseOrder purchaseOrder, Contact address, string addressName)
        {
            var rtnVal = true;

            //Ensure that the country is a valid Sage 200 country.
            if (!string.IsNullOrEmpty(address.Country) || !string.IsNullOrEmpty(address.CountryName))
            {
                var inputCountryCode = !string.IsNullOrEmpty(address.Country) ? address.Country : address.CountryName;

                var soCountryCode = GeneralHelper.GetCountryCode(inputCountryCode);

                if (soCountryCode == null)
                {
                    LogError(purchaseOrder, "The Country/CountryName '" + inputCountryCode + "' specified on the " + addressName + " could not be resolved to a country code in Sage 200.");
                    rtnVal = false;
                }
                else
                {
                    address.Country = soCountryCode.Code;
                    if (address.CountryName == null)
                    {
                        address.CountryName = soCountryCode.Name;
                    }
                }
            }

            return rtnVal;
        }

        /// <summary>
        /// Processes the items under a purchase order
        /// </summary>
        /// <param name="purchaseOrder"></param>
        /// <param name="popOrderReturn"></param>
        /// <param name="popLedger"></param>
        /// <param name="mmsApp"></param>
        private void AddItems(PurchaseOrder purchaseOrder, POPOrderReturn popOrderReturn, POPLedger popLedger, Application mmsApp)
        {
            // Counts handled items for the debug messages. It is not incremented when an item is
            // skipped, so positions reported after a skipped item are one lower than the item's
            // place in the list.
            var i = 0;

            foreach (var item in purchaseOrder.PurchaseOrderItems)
            {
                POPOrderReturnLine popOrderReturnLine = null;

                // Switches on the numeric value of the item type, as labelled in the case
                // comments. Values 0, 1 and 6 all become stock-item lines.
                switch ((int)item.Type)
                {
                    //None
                    case 0:
                    //Stock Item
                    case 1:
                    //Carriage
                    case 6:
                        popOrderReturnLine = AddStockItem(popOrderReturn, popLedger, purchaseOrder, item);
                        break;
                    //ServiceItem
                    case 2:
                        popOrderReturnLine = AddServiceItem(popOrderReturn, popLedger, item);
                        break;
                    //Free Text Item Type
                    case 3:
                        popOrderReturnLine = AddFreeTextItem(popOrderReturn, item, mmsApp, purchaseOrder, popLedger);
                        break;
                    //Comment Line
                    case 4:
                        popOrderReturnLine = AddCommentLineItem(popOrderReturn, item);
                        break;
                    //POPCharge
                    case 5:
                        // Charge items in the item list look up their tax code with the Carriage
                        // line type, the same as the carriage node.
                        popOrderReturnLine = AddChargeLineItem(popOrderReturn, item, purchaseOrder, ItemLineType.Carriage);
                        break;
                    //Invalid
                    case -1:
                        _log.Debug($"{GetFriendlyRecordIdentifier(item, i)} on {GetFriendlyRecordIdentifier(purchaseOrder)} has an invalid item Type.", LogLevelEnum.Task);
                        // Invalid and unknown types are skipped with only a debug message, and the
                        // loop moves on without saving the order.
                        continue;
                    //Unknown Type
                    default:
                        _log.Debug($"{GetFriendlyRecordIdentifier(item, i)} on {GetFriendlyRecordIdentifier(purchaseOrder)} has an unknown item Type.", LogLevelEnum.Task);
                        continue;
                }

                if (popOrderReturnLine != null)
                {
                    // The line is saved whenever the item has analysis codes, even when the ledger
                    // setting stops the codes themselves from being applied.
                    if (item.AnalysisCodes.Count > 0)
                    {
                        if (popOrderReturn.POPLedger.Setting.AmendAnalysisCodes)
                        {
                            GeneralHelper.SetAnalysisCodes(popOrderReturnLine, item.AnalysisCodes);
                        }
                        popOrderReturnLine.Update();
                    }
                }

                // The order is saved after each line, so its totals include every line added so
                // far.
                popOrderReturn.Update();

                i++;
            }
        }

        /// <summary>
        /// Adds the charge line item.
        /// </summary>
        /// <param name="popOrder"></param>
        /// <param name="item"></param>
        /// <param name="purchaseOrder"></param>
        /// <param name="itemLineType"></param>
        private POPAdditionalChargeLine AddChargeLineItem(POPOrderReturn popOrder, WeltaFen.Objects.Item item, PurchaseOrder purchaseOrder, ItemLineType itemLineType)
        {
            // Finds the additional charge by the item's Sku. If none exists, a new empty charge
            // stands in as the line's stored charge.
            var popCharges = new POPAdditionalCharges
            {
                Query =
                {
                    Filters =
                    {
                        new Filter("Code", item.Sku)
                    }
                }
            };

            popCharges.Query.Find();

            var popCharge = popCharges.First ?? new POPAdditionalCharge();

            var popOrderReturnLine = new POPAdditionalChargeLine();

            // The line is added to the order before the tax lookup, because the tax helper
            // receives the line itself.
            popOrder.Lines.Add(popOrderReturnLine);

            var soTaxCode = TaxCodeHelper.GetTaxCode(Company.MMSApp, VatSettings, purchaseOrder, item, popOrderReturnLine, itemLineType);

            if(PricesIncludeTax)
                item.CalculateNetPrice();

            popOrderReturnLine.POPOrderReturn = popOrder;
            popOrderReturnLine.StoredCharge = popCharge;

            // The charge value is the item's total net figure to five decimal places, worked out
            // after any tax-inclusive price has been converted to net.
            popOrderReturnLine.ChargeValue = Convert.ToDecimal(item.CalculateTotalNet(5));

            if (!string.IsNullOrEmpty(item.Name))
                popOrderReturnLine.ItemDescription = item.Name;

            popOrderReturnLine.NominalDepartment = !string.IsNullOrEmpty(item.Department) ? item.Department : popOrderReturnLine.NominalDepartment;

            popOrderReturnLine.NominalAccountRef = !string.IsNullOrEmpty(item.NominalCode) ? item.NominalCode : popOrderReturnLine.NominalAccountRef;

            popOrderReturnLine.NominalCostCentre = !string.IsNullOrEmpty(item.CostCentre) ? item.CostCentre : popOrderReturnLine.NominalCostCentre;
            popOrderReturnLine.NominalSpecification = popOrderReturnLine.NominalSpecification;

            popOrderReturnLine.ItemCode = popCharge.Code;
            popOrderReturnLine.TaxCode = soTaxCode;
            // Rounded to five decimal places, so 2.1234567 becomes 2.12346.
            popOrderReturnLine.LineQuantity = Math.Round(Convert.ToDecimal(item.QtyOrdered), 5);
            popOrderReturnLine.LineTaxValue = Convert.ToDecimal(item.TotalTax);

            // Project accounting is applied inside the transaction before Post. If it throws, Post
            // and Commit never run.
            using (var transaction = new PersistentObjectTransaction())
            {
                SetProjectAccounting(popOrderReturnLine, item);

                popOrderReturnLine.Post();
                transaction.Commit();
            }

            return popOrderReturnLine;
        }

        /// <summary>
        /// Add comment line.
        /// </summary>
        /// <param name="popOrderReturn"></param>
        /// <param name="item"></param>
        private POPCommentLine AddCommentLineItem(POPOrderReturn popOrderReturn, WeltaFen.Objects.Item item)
        {
            // Returns null when the item has neither Text nor Description; AddItems then skips the
            // analysis-code step for that item.
            POPCommentLine popOrderReturnLine = null;

            if (!string.IsNullOrEmpty(item.Text) || !string.IsNullOrEmpty(item.Description))
            {
                // Text takes precedence over Description.
                var commentLine = string.IsNullOrEmpty(item.Text) ? item.Description : item.Text;

                popOrderReturnLine = new POPCommentLine();

                popOrderReturn.Lines.Add(popOrderReturnLine);

                popOrderReturnLine.POPOrderReturn = popOrderReturn;

                popOrderReturnLine.ItemDescription = commentLine;

                // ShowOnDocs changes the supplier-document flag only when it has a value;
                // otherwise Sage's default stays.
                if (item.ShowOnDocs != null)
                {
                    popOrderReturnLine.ShowOnSupplierDocs = item.ShowOnDocs.Value;
                }

                using (var transaction = new PersistentObjectTransaction())
                {
                    popOrderReturnLine.Post();

                    transaction.Commit();
                }
            }

            return popOrderReturnLine;
        }

        /// <summary>
        /// Add free text item
        /// </summary>
        /// <param name="popOrderReturn"></param>
        /// <param name="item"></param>
        /// <param name="mmsApp"></param>
        /// <param name="purchaseOrder"></param>
        /// <param name="popLedger"></param>
        private POPFreeTextLine AddFreeTextItem(POPOrderReturn popOrderReturn, WeltaFen.Objects.Item item, Application mmsApp, PurchaseOrder purchaseOrder, POPLedger popLedger)
        {
            // The line is always created, but it is filled in, added and posted only when Text or
            // Description is present. Otherwise the unposted line is returned.
            var popOrderReturnLine = new POPFreeTextLine {POPOrderReturn = popOrderReturn};

            if (!string.IsNullOrEmpty(item.Text) || !string.IsNullOrEmpty(item.Description))
            {
                var freeTextLine = string.IsNullOrEmpty(item.Text) ? item.Description : item.Text;

                popOrderReturnLine.ItemDescription = freeTextLine;

                popOrderReturnLine.SpareText1 = item.Id ?? popOrderReturnLine.SpareText1;

                if (item.Confirmation != null)
                {
                    // Only the two listed confirmation methods change the intent; any other value
                    // leaves Sage's default.
                    switch (item.Confirmation)
                    {
                        case ConfirmationMethod.NoConfirmation:
                            popOrderReturnLine.ConfirmationIntentType = POPConfirmationIntentEnum.DoNotConfirm;
                            break;
                        case ConfirmationMethod.ServiceFreeText:
                            popOrderReturnLine.ConfirmationIntentType = POPConfirmationIntentEnum.Confirm;
                            break;
                    }
                }

                decimal quantity;

                // The quantity is parsed from its string form. A null or unparsable value gives 0,
                // and any value below 1 becomes 1, so 0.5 becomes 1 and 3 stays 3.
                decimal.TryParse(item.QtyOrdered.ToString(), out quantity);

                popOrderReturnLine.LineQuantity = Math.Round(quantity >= 1 ? quantity : 1, 5);

                var ex20319 = new Ex20319Exception();

                // These two exception types are registered as allowable warnings on the line
                // before its price and discount are set.
                Application.AllowableWarnings.Add(popOrderReturnLine, ex20319.GetType());

                var allowable = new Ex20320Exception();

                Application.AllowableWarnings.Add(popOrderReturnLine, allowable.GetType());

                popOrderReturnLine.UnitBuyingPrice = (decimal) item.UnitPrice;

                popOrderReturnLine.TaxCode = TaxCodeHelper.GetTaxCode(Company.MMSApp, VatSettings, purchaseOrder, item, popOrderReturnLine, ItemLineType.Sales);

                // A unit discount amount takes precedence over a percentage; when neither is
                // given, Sage's defaults stay.
                if (item.UnitDiscountAmount != null)
                {
                    popOrderReturnLine.UnitDiscountValue = (decimal)item.UnitDiscountAmount.Value;
                }
                else if (item.UnitDiscountPercentage != null)
                {
                    popOrderReturnLine.UnitDiscountPercent = (decimal)item.UnitDiscountPercentage.Value;
                }

                popOrderReturnLine.NominalDepartment = !string.IsNullOrEmpty(item.Department) ? item.Department : popOrderReturnLine.NominalDepartment;

                popOrderReturnLine.NominalAccountRef = !string.IsNullOrEmpty(item.NominalCode) ? item.NominalCode : popOrderReturnLine.NominalAccountRef;

                popOrderReturnLine.NominalCostCentre = !string.IsNullOrEmpty(item.CostCentre) ? item.CostCentre : popOrderReturnLine.NominalCostCentre;

                // A list of delivery dates is spread across the line quantity by the helper.
                // Otherwise a single date is taken from the item, then the order, then the line's
                // own default, and only its date part is used.
                if (item.RequestedDeliveryDates != null)
                {
                    PurchaseOrderHelper.SetMultipleDeliveryDates(item.RequestedDeliveryDates, popOrderReturnLine.RequestedDeliveryDates, popOrderReturnLine.LineQuantity, Parent.Log);
                }
                else
                {
                    if (!item.RequestedDeliveryDate.HasValue)
                    {
                        // The chosen date is also written back to the item.
                        item.RequestedDeliveryDate = purchaseOrder.PurchaseOrderRequestedDate.HasValue
                            ? purchaseOrder.PurchaseOrderRequestedDate.Value.Date
                            : popOrderReturnLine.RequestedDeliveryDate;
                    }

                    popOrderReturnLine.RequestedDeliveryDate = item.RequestedDeliveryDate.Value.Date;
                }

                popOrderReturn.Lines.Add(popOrderReturnLine);

                // Ex21178Exception is allowed on the order only while this line is posted, then
                // removed.
                Application.AllowableWarnings.Add(popOrderReturn, typeof(Ex21178Exception));

                using (var transaction = new PersistentObjectTransaction())
                {
                    SetProjectAccounting(popOrderReturnLine, item);
                    popOrderReturnLine.Post(popLedger.Setting.RecordCancelledOrdLines);
                    transaction.Commit();
                }

                Application.AllowableWarnings.Delete(popOrderReturn, typeof(Ex21178Exception));
            }

            return popOrderReturnLine;
        }

        /// <summary>
        /// Add in the service items.
        /// </summary>
        /// <param name="popOrderReturn"></param>
        /// <param name="popLedger"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        private POPStandardItemLine AddServiceItem(POPOrderReturn popOrderReturn, POPLedger popLedger, WeltaFen.Objects.Item item)
        {
            //Check if it exists.
            var stockItems = new StockItems();
            stockItems.Query.Filters.Clear();
            stockItems.Query.Filters.Add(new Filter("Code", item.Sku));

            stockItems.Query.Find();

            if (stockItems.First != null)
            {
                var soWarehouseStockItemViews = new WarehouseStockItemViews();

                soWarehouseStockItemViews.Query.Filters.Clear();

                if (!string.IsNullOrEmpty(item.Location))
                {
                    soWarehouseStockItemViews.Query.Filters.Add(new Filter("WarehouseName", item.Location));
                }

                soWarehouseStockItemViews.Query.Filters.Add(new Filter("Item", stockItems.First.Item));

                soWarehouseStockItemViews.Query.Find();

                if (soWarehouseStockItemViews.First != null)
                {
                    var popOrderReturnLine = new POPStandardItemLine();

                    popOrderReturn.Lines.Add(popOrderReturnLine);

                    popOrderReturnLine.Item = stockItems.First;

                    popOrderReturnLine.WarehouseItem = soWarehouseStockItemViews.First.WarehouseItem;

                    popOrderReturnLine.SpareText1 = item.Id;

                    popOrderReturnLine.LineQuantity = Math.Round((decimal)item.QtyOrdered, 5);

                    // A supplied Description replaces the stock item's description, and
                    // UseDescription marks the line to use it.
                    if (!string.IsNullOrEmpty(item.Description))
                    {
                        popOrderReturnLine.ItemDescription = item.Description;
                        popOrderReturnLine.UseDescription = true;
                    }

                    var ex20319 = new Ex20319Exception();

                    Application.AllowableWarnings.Add(popOrderReturnLine, ex20319.GetType());

                    var allowable = new Ex20320Exception();

                    Application.AllowableWarnings.Add(popOrderReturnLine, allowable.GetType());

                    // Marks the price as overridden before the input price, rounded to five
                    // decimal places, is set.
                    popOrderReturnLine.UnitBuyingPriceOverriden = true;

                    popOrderReturnLine.UnitBuyingPrice = Math.Round((decimal)item.UnitPrice, 5);

                    if (item.UnitDiscountAmount != null)
                    {
                        popOrderReturnLine.UnitDiscountValue = Math.Round((decimal)item.UnitDiscountAmount, 5);
                    }
                    else if (item.UnitDiscountPercentage != null)
                    {
                        popOrderReturnLine.UnitDiscountPercent = (decimal)item.UnitDiscountPercentage.Value;
                    }

                    popOrderReturnLine.Update();

                    using (var transaction = new PersistentObjectTransaction())
                    {
                        popOrderReturnLine.Post(popLedger.Setting.RecordCancelledOrdLines);

                        transaction.Commit();
                    }

                    return popOrderReturnLine;
                }

                throw new Exception($"Warehouse item not found: {item.Sku}");
            }

            throw new Exception($"Service item not found: {item.Sku}");
        }

        POPStandardItemLine AddStockItem(POPOrderReturn popOrderReturn, POPLedger popLedger, PurchaseOrder purchaseOrder, WeltaFen.Objects.Item item)
        {
            // Finds the stock item by barcode or code according to ProductLookup, or creates it
            // when allowed. It then picks a warehouse, sets delivery, tax, nominal, unit,
            // quantity, price and delivery dates, and posts the line. It throws if no stock item
            // is found or created.
            var soStockItemsList = new StockItems();

            soStockItemsList.Query.Filters.Clear();

            var lookupType = (string)ProductLookup;
            switch (lookupType)
            {
                case "Barcode":
                    soStockItemsList.Query.Filters.Add(new Filter("Barcode", item.Barcode));
                    break;
                default:
                    soStockItemsList.Query.Filters.Add(new Filter("Code", item.Sku));
                    break;
            }

            soStockItemsList.Query.Find();

            StockItem soStockItem = null;

            if (soStockItemsList.First != null)
            {
                soStockItem = soStockItemsList.First;
            }
            else if (AutoCreateProducts && !string.IsNullOrEmpty(item.Sku))
            {
                // An auto-created product gets the task's DefaultWarehouse as its Location when
                // the item has none.
                if (string.IsNullOrEmpty(item.Location))
                {
                    item.Location = DefaultWarehouse;
                }

                soStockItem = StockHelper.CreateStockItem(item, DefaultCategory, false, Parent.Log);
            }

            if (soStockItem != null)
            {
                // A direct delivery needs an address with Address1 filled. Such lines get no
                // warehouse item and keep their Location unchanged.
                var directDeliveryAddress = item.DirectDeliveryAddress != null && !string.IsNullOrEmpty(item.DirectDeliveryAddress.Address1);

                //UseMultipleLocations indicates whether we should do a lookup on the stock item warehouse string
                //If multiple locations is false it doesn't matter
                WarehouseItem warehouseItem = null;

                if (!directDeliveryAddress)
                {
                    //Get the warehouse and use that if possible
                    if (_useMultipleLocations)
                    {
                        //Do a lookup of warehouse, using the warehouse string.
                        if (!string.IsNullOrEmpty(item.Location))
                        {
                            //Multiple location set
                            var soWarehouseStockItemView = StockHelper.GetWarehouseForStockItem(soStockItem, item.Location);

                            // With multiple locations enabled, an explicit Location must be one of
                            // the stock item's warehouses, or the line throws with the lookup
                            // field and value in the message.
                            if (soWarehouseStockItemView == null)
                            {
                                var match = lookupType == "Barcode" ? item.Barcode : item.Sku;

                                var message = $"The product with {lookupType}: {match} is not assigned to a warehouse with name '{item.Location}'";

                                throw new Exception(message);
                            }
                            else
                            {
                                warehouseItem = soWarehouseStockItemView.WarehouseItem;
                            }
                        }
                        else if (!string.IsNullOrEmpty(DefaultWarehouse))
                        {
                            // A DefaultWarehouse the item is not stocked in is ignored, and the
                            // line falls back to the item's first location.
                            var soWarehouseStockItemView = StockHelper.GetWarehouseForStockItem(soStockItem, DefaultWarehouse);

                            if (soWarehouseStockItemView != null)
                                warehouseItem = soWarehouseStockItemView.WarehouseItem;
                        }
                    }

                    if (warehouseItem == null)
                    {
                        // Used when multiple locations are off or no warehouse was matched: the
                        // stock item's first location provides the warehouse item.
                        warehouseItem = soStockItem.Locations.First.WarehouseItem;
                    }

                    // The chosen warehouse name is written back to the item so the output shows
                    // where the line was placed.
                    item.Location = warehouseItem.Warehouse.Name;
                }

                var popOrderReturnLine = new POPStandardItemLine();

                popOrderReturn.Lines.Add(popOrderReturnLine);

                // The order header warehouse is set again for every stock line. When the record
                // names no warehouse, the last stock line's first warehouse is the one that stays.
                if (!string.IsNullOrEmpty(purchaseOrder.DefaultWarehouse))
                {
                    popOrderReturn.Warehouse = StockHelper.GetWarehouse(new Location { Name = purchaseOrder.DefaultWarehouse });
                }
                else
                {
                    popOrderReturn.Warehouse = soStockItem.Warehouses.First.Warehouse;
                    popOrderReturn.WarehouseDbKey = soStockItem.Warehouses.First.WarehouseDbKey;
                }

                popOrderReturnLine.POPOrderReturn = popOrderReturn;

                popOrderReturnLine.Item = soStockItem;

                if (directDeliveryAddress)
                {
                    // Marks the line for direct delivery with an Other address type, then copies
                    // each non-empty field, keeping Sage's current value when an input field is
                    // empty.
                    popOrderReturnLine.DeliveryDirectFromSupplier = true;

                    popOrderReturnLine.DirectDeliveryAddress.DeliveryAddressType = POPDeliveryAddressTypeEnum.Other;

                    //Populate the fields.
                    popOrderReturnLine.DirectDeliveryAddress.PostalName = item.DirectDeliveryAddress.GetCompany();
                    popOrderReturnLine.DirectDeliveryAddress.AddressLine1 =
                        !string.IsNullOrEmpty(item.DirectDeliveryAddress.Address1)
                            ? item.DirectDeliveryAddress.Address1
                            : popOrderReturnLine.DirectDeliveryAddress.AddressLine1;

                    popOrderReturnLine.DirectDeliveryAddress.AddressLine2 =
                        !string.IsNullOrEmpty(item.DirectDeliveryAddress.Address2)
                            ? item.DirectDeliveryAddress.Address2
                            : popOrderReturnLine.DirectDeliveryAddress.AddressLine2;

                    popOrderReturnLine.DirectDeliveryAddress.AddressLine3 =
                        !string.IsNullOrEmpty(item.DirectDeliveryAddress.Address3)
                            ? item.DirectDeliveryAddress.Address3
                            : popOrderReturnLine.DirectDeliveryAddress.AddressLine3;

                    popOrderReturnLine.DirectDeliveryAddress.AddressLine4 =
                        !string.IsNullOrEmpty(item.DirectDeliveryAddress.Address4)
                            ? item.DirectDeliveryAddress.Address4
                            : popOrderReturnLine.DirectDeliveryAddress.AddressLine4;

                    popOrderReturnLine.DirectDeliveryAddress.PostCode =
                        !string.IsNullOrEmpty(item.DirectDeliveryAddress.Postcode)
                            ? item.DirectDeliveryAddress.Postcode
                            : popOrderReturnLine.DirectDeliveryAddress.PostCode;

                    popOrderReturnLine.DirectDeliveryAddress.Contact =
                        !string.IsNullOrEmpty(item.DirectDeliveryAddress.ContactName)
                            ? item.DirectDeliveryAddress.ContactName
                            : popOrderReturnLine.DirectDeliveryAddress.Contact;

                    popOrderReturnLine.DirectDeliveryAddress.TelephoneNo =
                        !string.IsNullOrEmpty(item.DirectDeliveryAddress.Telephone)
                            ? item.DirectDeliveryAddress.Telephone
                            : popOrderReturnLine.DirectDeliveryAddress.TelephoneNo;

                    popOrderReturnLine.DirectDeliveryAddress.FaxNo =
                        !string.IsNullOrEmpty(item.DirectDeliveryAddress.Fax)
                            ? item.DirectDeliveryAddress.Fax
                            : popOrderReturnLine.DirectDeliveryAddress.FaxNo;

                    popOrderReturnLine.DirectDeliveryAddress.EmailAddress =
                        !string.IsNullOrEmpty(item.DirectDeliveryAddress.Email)
                            ? item.DirectDeliveryAddress.Email
                            : popOrderReturnLine.DirectDeliveryAddress.EmailAddress;

                    if (!string.IsNullOrEmpty(item.DirectDeliveryAddress.Country))
                    {
                        popOrderReturnLine.DirectDeliveryAddress.CountryCode =
                            CountryCodeFactory.Factory.Fetch(item.DirectDeliveryAddress.Country);
                    }

                    popOrderReturnLine.DirectDeliveryAddress.City = !string.IsNullOrEmpty(item.DirectDeliveryAddress.Town) ? item.DirectDeliveryAddress.Town : popOrderReturnLine.DirectDeliveryAddress.City;

                    popOrderReturnLine.DirectDeliveryAddress.County = !string.IsNullOrEmpty(item.DirectDeliveryAddress.County)
                        ? item.DirectDeliveryAddress.County
                        : popOrderReturnLine.DirectDeliveryAddress.County;

                    popOrderReturnLine.DirectDeliveryAddress.Country = !string.IsNullOrEmpty(item.DirectDeliveryAddress.CountryName)
                        ? item.DirectDeliveryAddress.CountryName
                        : popOrderReturnLine.DirectDeliveryAddress.Country;

                    // The tax number is copied from the order record, not from the item's address.
                    popOrderReturnLine.DirectDeliveryAddress.TaxNo = purchaseOrder.TaxNumber;
                }
                else
                {
                    popOrderReturnLine.WarehouseItem = warehouseItem;
                }

                var soTaxCode = TaxCodeHelper.GetTaxCode(Company.MMSApp, VatSettings, purchaseOrder, item, popOrderReturnLine, ItemLineType.Sales);

                popOrderReturnLine.TaxCode = soTaxCode;

                // Must come after the line has its item, because SetNominalCode reads the order's
                // supplier and the stock item's purchase nominal.
                SetNominalCode(Company.MMSApp, item, soStockItem, popOrderReturnLine, popOrderReturn);

                // Looks for a purchasing unit of the stock item with the given name, and uses it
                // as both buying and pricing unit. If none matches, Sage's default units stay.
                if (!string.IsNullOrEmpty(item.UnitOfSale))
                {
                    var stockItemUnitViews = new StockItemUnitViews();
                    stockItemUnitViews.Query.Filters.Clear();
                    stockItemUnitViews.Query.Filters.Add(new Filter("ItemID", soStockItem.Item));
                    stockItemUnitViews.Query.Filters.Add(new Filter("UnitOfMeasureTypeID", UnitTypeEnum.UsedForPurchasingAndProduction));
                    stockItemUnitViews.Query.Filters.Add(new Filter("Name", item.UnitOfSale));

                    stockItemUnitViews.Query.Find();

                    if (stockItemUnitViews.First != null)
                    {
                        popOrderReturnLine.BuyingUnit = stockItemUnitViews.First.StockItemUnit;

                        popOrderReturnLine.PricingUnit = stockItemUnitViews.First.StockItemUnit;
                    }
                }

                popOrderReturnLine.LineQuantity = Math.Round((decimal)item.QtyOrdered, 5);

                // Converts tax-inclusive prices to net before SetPricing copies them to the line.
                if (PricesIncludeTax)
                    item.CalculateNetPrice();

                SetPricing(popOrderReturnLine, purchaseOrder, item);

                if (item.Description != null) popOrderReturnLine.ItemDescription = item.Description;

                // The item Id is stored in SpareText1 only for non-miscellaneous items whose Sage
                // type is StockItem.
                if (item.Type != ItemType.Miscellaneous && soStockItem.ItemType == StockItemTypeEnum.StockItem)
                {
                    popOrderReturnLine.SpareText1 = item.Id;
                }
                
                if (item.RequestedDeliveryDates != null)
                {
                    PurchaseOrderHelper.SetMultipleDeliveryDates(item.RequestedDeliveryDates, popOrderReturnLine.RequestedDeliveryDates, popOrderReturnLine.LineQuantity, Parent.Log);
                }
                else
                {
                    if (!item.RequestedDeliveryDate.HasValue)
                    {
                        item.RequestedDeliveryDate = purchaseOrder.PurchaseOrderRequestedDate.HasValue
                            ? purchaseOrder.PurchaseOrderRequestedDate.Value.Date
                            : popOrderReturnLine.RequestedDeliveryDate;
                    }

                    popOrderReturnLine.RequestedDeliveryDate = item.RequestedDeliveryDate.Value.Date;
                }

                // Project accounting is applied inside the transaction before Post, so a bad
                // project reference stops the line before it is posted.
                using (var transaction = new PersistentObjectTransaction())
                {
                    SetProjectAccounting(popOrderReturnLine, item);
                    popOrderReturnLine.Post(popLedger.Setting.RecordCancelledOrdLines);
                    transaction.Commit();
                }

                // Custom fields are set after the line is posted.
                GeneralHelper.SetFields(popOrderReturnLine, item.CustomFields, _log);

                return popOrderReturnLine;
            }

            // Names the search field and value, for example "Stock item with Sku: ABC, does not
            // exist".
            var message2 = $"Stock item with {lookupType}: {(lookupType == "Barcode" ? item.Barcode : item.Sku)}, does not exist";

            throw new Exception(message2);
        }

        /// <summary>
        /// Copies pricing in both directions. Input values are rounded to five decimal places and
        /// set on the line, and where the input has no value, Sage's line value is copied back to
        /// the item so the output shows the price used. Discount precedence is amount, then
        /// percentage, then copying both back from the line.
        /// </summary>
        private void SetPricing(POPTradeLine soPOPStandardItemLine, PurchaseOrder order, WeltaFen.Objects.Item item)
        {
            var ex20319 = new Ex20319Exception();

            // The same two exception types are registered as allowable warnings on the line before
            // its prices change.
            Application.AllowableWarnings.Add(soPOPStandardItemLine, ex20319.GetType());

            var allowable = new Ex20320Exception();

            Application.AllowableWarnings.Add(soPOPStandardItemLine, allowable.GetType());

            // Unit price.
            if (item.UnitPrice != null)
            {
                soPOPStandardItemLine.UnitBuyingPrice = Math.Round((decimal) item.UnitPrice, 5);
            }
            else
            {
                item.UnitPrice = (double) soPOPStandardItemLine.UnitBuyingPrice;
            }

            // Discount.
            if (item.UnitDiscountAmount != null)
            {
                soPOPStandardItemLine.UnitDiscountValue = Math.Round((decimal)item.UnitDiscountAmount, 5);
            }
            else if (item.UnitDiscountPercentage != null)
            {
                soPOPStandardItemLine.UnitDiscountPercent = (decimal) item.UnitDiscountPercentage;
            }
            else
            {
                item.UnitDiscountPercentage = (double) soPOPStandardItemLine.UnitDiscountPercent;

                item.UnitDiscountAmount = (double)soPOPStandardItemLine.UnitDiscountValue;
            }

            // Saves the line so the price and discount take effect before the caller posts it.
            soPOPStandardItemLine.Update();
        }

        /// <summary>
        /// Works out the line's nominal account, cost centre and department from the supplier's
        /// default nominal, the stock item's purchase nominal, the item's own values and the two
        /// POP ledger flags read at the start of the run.
        /// </summary>
        private void SetNominalCode(Application mmsApp, WeltaFen.Objects.Item item, StockItem soStockItem, POPStandardItemLine soPOPOrderLine, POPOrderReturn popOrder)
        {
            Sage.Accounting.NominalLedger.NominalSpecification purchaseNominalSpecification = null;

            try
            {
                // Any failure while reading the purchase nominal, such as the item having none,
                // leaves the specification null, and the helper chooses without it.
                purchaseNominalSpecification = soStockItem.NominalCodes[NominalUsageTypeEnum.Purchase].NominalCode.NominalSpecification;
            }
            catch
            {
                purchaseNominalSpecification = null;
            }

            string nominalCode;
            string costCentre;
            string department;

            GeneralHelper.GetNominalSpecification(mmsApp,
                popOrder.Supplier.DefaultNominalCode,
                purchaseNominalSpecification,
                item,
                _useStockNominal,
                _useSupplierCCDept,
                out nominalCode,
                out costCentre,
                out department);

            soPOPOrderLine.NominalAccountRef = nominalCode;

            //Set the cost centre
            soPOPOrderLine.NominalCostCentre = costCentre;

            //Set the department
            soPOPOrderLine.NominalDepartment = department;
        }

        /// <summary>
        /// Adds up to three notes as comment lines, in the order Notes1, Notes2, Notes3, and skips
        /// any empty note.
        /// </summary>
        private void AddNotes(POPOrderReturn popOrderReturn, PurchaseOrder purchaseOrder)
        {
            if (!string.IsNullOrEmpty(purchaseOrder.Notes1))
            {
                AddNotes(popOrderReturn, purchaseOrder.Notes1);
            }
            if (!string.IsNullOrEmpty(purchaseOrder.Notes2))
            {
                AddNotes(popOrderReturn, purchaseOrder.Notes2);
            }
            if (!string.IsNullOrEmpty(purchaseOrder.Notes3))
            {
                AddNotes(popOrderReturn, purchaseOrder.Notes3);
            }
        }

        private void AddNotes(POPOrderReturn popOrderReturn, string note)
        {
            // Unlike item comment lines, the note is posted before it is added to the order's
            // Lines collection.
            var popPersistantCommentLine = new POPCommentLine
            {
                POPOrderReturn = popOrderReturn,
                ItemDescription = note
            };

            using (var transaction = new PersistentObjectTransaction())
            {
                popPersistantCommentLine.Post();
                transaction.Commit();
            }

            popOrderReturn.Lines.Add(popPersistantCommentLine);
        }

        /// <summary>
        /// Automatically receive the items
        /// </summary>
        /// <param name="log"></param>
        /// <param name="popOrderReturn"></param>
        /// <param name="popReceiptReturnAdjustmentDbKey"></param>
        /// <returns></returns>
        bool AutoReceiveReturnOrder(ILog log, POPOrderReturn popOrderReturn, out DbKey popReceiptReturnAdjustmentDbKey)
        {
            // Receives or returns every outstanding line of one posted document through a receipt
            // adjustment dated today. It returns true and the receipt's DbKey only when the post
            // completes. Every failure is logged, not thrown, and leaves the key as DbKey.Null.
            var rtnVal = false;

            POPReceiptReturnAdjustment popReceiptReturnAdjustment = null;

            popReceiptReturnAdjustmentDbKey = DbKey.Null;

            try
            {
                // DoGoodsReceived is true for orders and false for returns. The document number
                // doubles as the supplier GRN number.
                popReceiptReturnAdjustment = new POPReceiptReturnAdjustment
                {
                    AdjustmentDate = DateTime.Today,
                    DoGoodsReceived = popOrderReturn.DocumentType == POPDocumentTypeEnum.Order ? true : false,
                    DoConfirmOnReceipt = true,
                    ShowDirectDeliveryLines = false,
                    Supplier = popOrderReturn.Supplier,
                    SupplierGRNNo = popOrderReturn.DocumentNo
                };

                popReceiptReturnAdjustment.PopulateReceiptReturns();

                if (!popReceiptReturnAdjustment.ReceiptReturnItems.IsEmpty)
                {
                    foreach (POPReceiptReturnItem popRecievedReturnItem in popReceiptReturnAdjustment.ReceiptReturnItems)
                    {
                        // Only the first matching entry gets a concurrency lock, keyed on the
                        // order id and carrying the displayed field values; the loop then stops.
                        if (popRecievedReturnItem.POPOrderReturn.DocumentNo == popOrderReturn.DocumentNo)
                        {
                            var concurrencyLockKey = new ConcurrencyLockKey("POPOrder", popRecievedReturnItem.POPOrderReturnID.ToString());

                            var popReceiptConcurrencyLock =
                                popReceiptReturnAdjustment.LockingCoordinator.CreateConcurrencyLock(concurrencyLockKey);

                            popReceiptConcurrencyLock.AddFieldValue(popRecievedReturnItem.OrderReturnNo);
                            popReceiptConcurrencyLock.AddFieldValue(popRecievedReturnItem.DocumentDate.ToShortDateString());
                            popReceiptConcurrencyLock.AddFieldValue(popRecievedReturnItem.AccountNumber);
                            popReceiptConcurrencyLock.AddFieldValue(popRecievedReturnItem.AccountName);
                            popReceiptConcurrencyLock.AddFieldValue(popRecievedReturnItem.DocumentValue.ToString());
                            break;
                        }
                    }

                    popReceiptReturnAdjustment.LockingCoordinator.Lock();

                    if (popReceiptReturnAdjustment.LockingCoordinator.AllEntriesAreLocked)
                    {
                        // The list is read again after locking, so quantities reflect the
                        // document's state once it is locked.
                        popReceiptReturnAdjustment.PopulateReceiptReturns();

                        if (!popReceiptReturnAdjustment.ReceiptReturnItems.IsEmpty)
                        {
                            foreach (POPReceiptReturnItem popRecievedReturnItem in popReceiptReturnAdjustment.ReceiptReturnItems)
                            {
                                if (popRecievedReturnItem.POPOrderReturn.DocumentNo == popOrderReturn.DocumentNo)
                                {
                                    // Sets each matching line to its full outstanding quantity, so
                                    // an outstanding 10 is received as 10.
                                    popRecievedReturnItem.StockUnitQuantity = popRecievedReturnItem.StockUnitOutstandingQuantity;
                                }
                            }

                            // Blocks until the asynchronous post completes before reading the GRN.
                            new ProgressManagerHelper().WaitForProgress(popReceiptReturnAdjustment.PostAsync());

                            popReceiptReturnAdjustmentDbKey = (popReceiptReturnAdjustment.GRN as POPReceiptReturn).POPReceiptReturn;

                            rtnVal = true;
                        }
                        else
                        {
                            log.Warning($"There are no items to receive for order #{popOrderReturn.DocumentNo}");
                        }
                    }
                    else
                    {
                        log.Warning($"Could not lock order #{popOrderReturn.DocumentNo} for receive");
                    }
                }
                else
                {
                    log.Warning($"There are no items to receive for order #{popOrderReturn.DocumentNo}");
                }
            }
            catch (Exception ex)
            {
                log.Error(new Exception($"Failed to receive order #{popOrderReturn.DocumentNo}", ex));
            }
            finally
            {
                if (popReceiptReturnAdjustment != null)
                {
                    // Locks are cleared and the adjustment is disposed whether the receipt
                    // succeeded, was skipped or threw.
                    popReceiptReturnAdjustment.LockingCoordinator.Clear();
                    popReceiptReturnAdjustment.Dispose();
                }
            }

            return rtnVal;
        }

        /// <summary>
        /// Does nothing when the item has no ProjectRef. Otherwise a project item code is required,
        /// the project must exist and a cost item with that code must be found, and each missing
        /// piece throws with a message naming the item's Sku. Callers run it inside the line's
        /// transaction, before Post.
        /// </summary>
        private void SetProjectAccounting(POPOrderReturnLine popLine, WeltaFen.Objects.Item item)
        {
            if (!string.IsNullOrEmpty(item.ProjectRef))
            {
                if (string.IsNullOrEmpty(item.ProjectItem))
                {
                    var message = $"No project item code provided on the item with Sku: {item.Sku}.";

                    throw new Exception(message);
                }

                // The coordinator is built around this single line, and setting its Project and
                // ProjectCostItem assigns them to the line.
                var poOrderLineCoord = POPOrderLineCoordinatorFactory.Factory.CreateNew(new ArrayList { (object)popLine });

                var project = PCProjectFactory.Factory.Fetch(item.ProjectRef);

                if (project != null)
                {
                    poOrderLineCoord.Project = project;

                    var pcProjectCostItem = PCProjectCostItemsFactory.Factory.CreateNew();

                    pcProjectCostItem.Query.Filters.Add(new Filter("Code", item.ProjectItem));
                    pcProjectCostItem.Find();

                    if (pcProjectCostItem.Count > 0)
                    {
                        poOrderLineCoord.ProjectCostItem = pcProjectCostItem.First;
                    }
                    else
                    {
                        var message = $"The project cost item: {item.ProjectItem} on the item with Sku: {item.Sku} either does not exist in Sage, or is not part of the structure of project {item.ProjectRef}.";

                        throw new Exception(message);
                    }
                }
                else
                {
                    var message = $"The project code: {item.ProjectRef} on the item with Sku: {item.Sku} does not exist in Sage.";

                    throw new Exception(message);
                }
            }
        }

        /// <summary>
        /// Builds an order label that prefers the SupplierOrderNumber, then the order address's
        /// FullName, then the delivery address's FullName, and otherwise falls back to the base
        /// label. The Id is added when present, so number "S1" with Id "7" gives "Purchase order
        /// with SupplierOrderNumber 'S1' and Id '7'".
        /// </summary>
        protected override string GetFriendlyRecordIdentifier(PurchaseOrder @record)
        {
            var recordIdentifier = string.Empty;
            if (!string.IsNullOrEmpty(@record.SupplierOrderNumber))
            {
                recordIdentifier = "Purchase order with SupplierOrderNumber '" + @record.SupplierOrderNumber + "'";
            }
            else if (@record.PurchaseOrderAddress != null && !string.IsNullOrEmpty(@record.PurchaseOrderAddress.FullName))
            {
                recordIdentifier = "Purchase order for '" + @record.PurchaseOrderAddress.FullName + "'";
            }
            else if (@record.PurchaseOrderDeliveryAddress != null && !string.IsNullOrEmpty(@record.PurchaseOrderDeliveryAddress.FullName))
            {
                recordIdentifier = "Purchase order for '" + @record.PurchaseOrderDeliveryAddress.FullName + "'";
            }
            else
            {
                return base.GetFriendlyRecordIdentifier(@record);
            }

            if (!string.IsNullOrEmpty(@record.Id))
            {
                return recordIdentifier + " and Id '" + @record.Id + "'";
            }

            return recordIdentifier;
        }
    }
}

/*
 * Imports sales orders, quotes, pro forma invoices and returns from the input company into Sage
 * 200 as SOP documents. It creates new documents or updates existing ones and puts each record
 * into the success or the fail set. RunSageImportInternal takes each record through duplicate and
 * number checks, a check of its lines against any existing document, PreValidateSalesOrder, header
 * setup, UpsertItems and the carriage line, then confirms and posts the document inside a
 * persistent transaction. Line work fans out from UpsertItems to the Set*Item methods, which share
 * the tax, nominal, delivery date and project helpers. After a save, sales orders go on to stock
 * allocation, printing, acknowledgement, despatch, invoicing and optional back-to-back purchase
 * orders, which read per-run and per-order state kept in fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using WeltaFen.Objects;
using WeltaFen.Sage200V12.Helpers;
using WeltaFen.Sage200V10.Helpers;
using TaxCodeHelper = WeltaFen.Sage200V12.Helpers.TaxCodeHelper;
using Sage200Company = WeltaFen.Sage200V12.Helpers.Sage200Company;
using CustomerHelper = WeltaFen.Sage200V12.Helpers.CustomerHelper;
using Quaberia.Core.Interfaces;
using Sage.Accounting.Common;
using Sage.Accounting.Exceptions;
using Sage.Accounting.OrderProcessing;
using Sage.Accounting.ProjectCosting;
using Sage.Accounting.ProjectCosting.Integration;
using Sage.Accounting.ProjectCosting.Views;
using Sage.Accounting.SalesLedger;
using Sage.Accounting.SOP;
using Sage.Accounting.Stock;
using Sage.Accounting.Stock.Views;
using Sage.Accounting.TaxModule;
using Sage.Accounting.TradeLedger;
using Sage.Common.Data;
using Sage.Common.Messaging;
using Sage.ObjectStore;
using WeltaFen.Sage200V12.OptionProviders;
using Query = Sage.ObjectStore.Query;
using WeltaFen.Sage200V10.Objects;
using System.Linq;
using System.Drawing.Design;
using Sage.Accounting.SystemManager;
using Quaberia.Core;
using WeltaFen.Objects.TypeConverters;
using WeltaFen.Objects.Editors;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.Core.Attributes;
using WeltaFen.Objects.Extensions;
using TraceableTypeEnum = Sage.Accounting.Stock.TraceableTypeEnum;
using SOPUserPermission = Sage.Accounting.Details.SOPUserPermission;
using PCProjectArchiveStatusEnum = Sage.Accounting.Common.ArchiveStatusEnum;

namespace WeltaFen.Sage200V12
{
    [Serializable]
    [Task("Import Sales Orders", "Workflow")]
    [HelpLink("sage-200/import-sales-orders.html")]
    public class ImportSalesOrders : BaseAccountImportTask<SalesOrder>
    {
        /// <summary>
        /// SOP ledger settings, fetched once at the start of each run. Many helpers read this field
        /// (RecordCancelledOrdLines, AmendAnalysisCodes, the default confirmation intents), so it
        /// must be assigned before any order is processed.
        /// </summary>
        private SOPSetting _sopSetting;
        /// <summary>
        /// Worked out once per run from the Sage picking list settings and AutoPrintPickingList. It
        /// is read only after a sales order has been saved and allocated.
        /// </summary>
        private bool _printPickingList = false;
        /// <summary>
        /// Reset to false for each order. SetStockItem sets it when an overridden fulfilment method
        /// is DirectToCustomer or ViaStock. A requested back-to-back purchase order is generated
        /// only when it is true.
        /// </summary>
        private bool _containsBackToBackItems = false;

        /// <summary>
        /// Created at the start of each run and set back to null in the run's finally block.
        /// GetFriendlyRecordIdentifier uses it when it is present and otherwise falls back to the
        /// base identifier. NonSerialized keeps it out of the serialized task state.
        /// </summary>
        [NonSerialized] private SalesDocumentHelper _salesDocumentHelper;
        /// <summary>
        /// Running balance of free traceable quantity for each stock item and batch/serial number,
        /// keyed by the upper-cased Sku and IdentificationNo joined by a hyphen.
        /// PreValidateSalesOrder creates it before checking the lines and discards it afterwards,
        /// so the balance is shared by all lines of one order but never carried to the next order.
        /// </summary>
        private Dictionary<string, decimal> _traceableQuantityAvailable;

        /// <summary>
        /// When no customer matches the order's account reference, the order fails unless this is
        /// on, in which case ImportCustomer creates the account from the order's customer details.
        /// </summary>
        [Category("Account Settings")]
        [DisplayName("Auto Create Accounts")]
        [Description(
            "Automatically create new customers in Sage (if they don't already exist) based on the address details of the order.")]
        public bool AutoCreateAccounts { get; set; }

        /// <summary>
        /// Fallback for each order's ExceededCreditLimitPutOnHold. Only orders that leave that
        /// value unset use the task setting.
        /// </summary>
        [Category("Account Settings")]
        [DisplayName("Check Credit Limit")]
        [Description("If the order will put the account over their limit, place the order on hold.")]
        public bool CheckCreditLimit { get; set; }

        /// <summary>
        /// Only acted on when Sage's PrintOrderAcknowledges setting is on. Without it the later
        /// despatch and invoice posting steps run only if the order has already been printed in
        /// part.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Auto Acknowledge Order")]
        [Description("Auto acknowledge the order during import.")]
        public bool AutoAcknowledgeOrder { get; set; }

        /// <summary>
        /// Despatch runs after allocation and acknowledgement for sales orders, and is the only
        /// step that lets invoice posting go ahead for goods despatch notes.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Auto Despatch Order")]
        [Description("Despatch the order during import.")]
        public bool AutoDespatchOrder { get; set; }

        /// <summary>
        /// Posting runs only when every step before it, including invoice printing, has succeeded.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Auto Post Invoice")]
        [Description("Auto post invoice during import.")]
        public bool AutoPostInvoice { get; set; }

        /// <summary>
        /// Also asks Sage to create a single additional charge invoice/credit on the document, and
        /// triggers invoice printing once lines are ready to print.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Auto Print Order Invoice")]
        [Description("Auto print invoice during import.")]
        public bool AutoPrintInvoice { get; set; }

        /// <summary>
        /// Combined with Sage's own PrintPickingLists setting in RunSageImportInternal. When Sage
        /// has picking lists switched off, nothing is printed even if this is Always.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Auto Print Picking List")]
        [Description(
            "Choose whether to never print picking lists on imported orders, to always print them (regardless of Sage 200 setting) or to print based on the Sage 200 setting (default).")]
        public SageSettingEnum AutoPrintPickingList { get; set; }

        /// <summary>
        /// Copied to the order's InvoicePaymentImmediately flag when an immediate payment is
        /// recorded in SetPaymentMethod.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Invoice Payments")]
        [Description("Automatically invoice payments on saving the Sales Order.")]
        public bool InvoicePayments { get; set; }

        /// <summary>
        /// When on, the record's SalesOrderNumber is required and becomes the Sage document number.
        /// When off, Sage must be set to generate document numbers or every order fails.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Manual Order Number")]
        [Description("If the sales order number specified in the XML should be used.")]
        public bool ManualOrderNumber { get; set; }

        /// <summary>
        /// Passed to IsDuplicateRecord before any other check, so a duplicate is refused before a
        /// document is looked up or created.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Prevent Duplicates")]
        [Description("Prevent a Sales Order with a previously imported Id from being entered into Sage.")]
        public bool PreventDuplicates { get; set; }

        [Category("Import Settings")]
        [DisplayName("Ready for Invoice Print")]
        [Description("If the order should be marked as ready for invoice print.")]
        public bool ReadyForInvoicePrint { get; set; }

        /// <summary>
        /// Checked on the order header and on each line except charge and comment lines. A date
        /// counts as past only when its date part is before today's date.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Validate Delivery Dates")]
        [Description("If the specified delivery dates are in the past, fail the order.")]
        public bool ValidateDeliveryDates { get; set; }

        /// <summary>
        /// Handed to TaxCodeHelper.GetTaxCode when line and charge tax codes are resolved.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("VAT Settings")]
        [Description("Configure custom VAT settings to use when importing orders.")]
        [TypeConverter(typeof(VatSettingsTypeConverter))]
        [Editor(typeof(VatSettingsTypeEditor), typeof(UITypeEditor))]
        public VatSettings VatSettings { get; set; }

        /// <summary>
        /// Passed to SalesOrderHelper.AutoAllocateStock together with AutoAllocateStockEnum.
        /// </summary>
        [Category("Product Settings")]
        [DisplayName("Allow Negative Stock")]
        [Description("Choose whether to allow stock allocation to take the stock level of a product below 0, even when negative stock is allowed in Sage. Only takes affect when Auto Allocate Stock is set to Always and negative stock is enabled in Sage.")]
        public bool AllowNegativeStock { get; set; }

        /// <summary>
        /// Replaces the hidden boolean AutoAllocateStock, which Upgrade converts into this value
        /// for tasks saved before the threshold.
        /// </summary>
        [Category("Product Settings")]
        [DisplayName("Auto Allocate Stock")]
        [Description(
            "Choose whether to allocate stock to imported orders based on the SOP setting (default), or always/never allocate regardless of the SOP setting.")]
        public SageSettingEnum AutoAllocateStockEnum { get; set; }

        /// <summary>
        /// With this off, prevalidation fails any stock line whose product cannot be found. With it
        /// on, SetStockItem creates the product, using the line's location or DefaultWarehouse.
        /// </summary>
        [Category("Product Settings")]
        [DisplayName("Auto Create Products")]
        [Description("If a product is found, create the item within Sage.")]
        public bool AutoCreateProducts { get; set; }

        /// <summary>
        /// Category passed to StockHelper.CreateStockItem for auto-created products.
        /// </summary>
        [Category("Product Settings")]
        [DisplayName("Default Category")]
        [Description("Default category for newly created items.")]
        [Editor(typeof(DynamicOptionTypeEditor<ProductGroupOptionProvider, Sage200Company>), typeof(UITypeEditor))]
        public QuaberiaObject DefaultCategory { get; set; }

        /// <summary>
        /// Default value for the carriage charge Sku option.
        /// </summary>
        [Category("Product Settings")]
        [DisplayName("Default Carriage Sku")]
        [Description("Default sku for carriage charge.")]
        [Editor(typeof(DynamicOptionTypeEditor<AdditionalChargeOptionProvider, Sage200Company>), typeof(UITypeEditor))]
        public QuaberiaObject DefaultCarriageSku { get; set; }

        /// <summary>
        /// Checked for validity on every order. It becomes the header warehouse only for new
        /// documents that name no warehouse themselves, and it supplies the location for
        /// auto-created products.
        /// </summary>
        [Category("Product Settings")]
        [DisplayName("Default Warehouse")]
        [Description(
            "Default warehouse to use when a location is not specified in the input file. Applies to the order header and when auto creating new products.")]
        [Editor(typeof(DynamicOptionTypeEditor<WarehouseOptionProvider, Sage200Company>), typeof(UITypeEditor))]
        public QuaberiaObject DefaultWarehouse { get; set; }

        /// <summary>
        /// When its string form is "Barcode", stock lines are identified and looked up by Barcode
        /// instead of Sku.
        /// </summary>
        [Category("Product Settings")]
        [DisplayName("Product Lookup")]
        [Description("Field to use when searching for stock items.")]
        public QuaberiaObject ProductLookup { get; set; }

        /// <summary>
        /// Passed to allocation and despatch for traceable items whose batch or serial number is
        /// not given.
        /// </summary>
        [Category("Product Settings")]
        [DisplayName("Traceable Sort Type")]
        [Description(
            "Sort type to use when allocating/despatching traceable items, when a batch/serial number is not specified in the input file.")]
        public TraceableSortType TraceableSortType { get; set; }

        /// <summary>
        /// When on, the warehouse loop in SetStockItem walks the item's warehouses by free stock
        /// instead of using the line's location.
        /// </summary>
        [Category("Product Settings")]
        [DisplayName("Use Multiple Warehouses")]
        [Description("Use multiple warehouses for stock items.")]
        public bool UseMultipleWarehouses { get; set; }

        /// <summary>
        /// Adds a UseForSalesTrading filter to the warehouse query in
        /// GetWarehouseUsedForSalesTrading.
        /// </summary>
        [Category("Product Settings")]
        [DisplayName("Use Sales Trading Warehouses")]
        [Description("Use warehouses marked for sales trading.")]
        public bool UseWarehousesMarkedForTradingSales { get; set; }

        /// <summary>
        /// Quantity-in-stock sorts are added to the Sage query. Free-stock sorts are applied in
        /// memory after the query runs.
        /// </summary>
        [Category("Product Settings")]
        [DisplayName("Warehouse Sort Type")]
        [Description("Sort type to use for warehouses.")]
        public WarehouseSortType WarehouseSortType { get; set; }

        /// <summary>
        /// Fallback for the document's ArePricesTaxInclusive when the order does not give
        /// VatInclusive.
        /// </summary>
        [Browsable(false)] public bool PricesIncludeTax { get; set; }

        /// <summary>
        /// True when the string form of ProductLookup is exactly "Barcode". It decides which field
        /// prevalidation requires and searches on.
        /// </summary>
        private bool UsingBarcode => (string) ProductLookup == "Barcode";

        /// <summary>
        /// Hidden legacy settings. Upgrade copies them into AutoGenerateAccountReferences for tasks
        /// serialized before the first version threshold.
        /// </summary>
        [Browsable(false)] 
        public bool AutoGenerateAccountReference { get; set; }
        
        [Browsable(false)] 
        public int AlphabeticLength { get; set; }

        [Browsable(false)] 
        public int NumericLength { get; set; }

        /// <summary>
        /// Hidden legacy flag. Upgrade maps true to Always and false to AsSage in
        /// AutoAllocateStockEnum.
        /// </summary>
        [Browsable(false)] 
        public bool AutoAllocateStock { get; set; }

        /// <summary>
        /// Defaults: products are looked up by Sku, allocation and picking list printing follow
        /// Sage, duplicates are refused, negative stock is allowed when allocation is forced, and
        /// the header and auto-created product warehouse is "HOME".
        /// </summary>
        public ImportSalesOrders() : base("sales_orders")
        {
            Name = "Import Sales Orders";
            ProductLookup = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Sku");
            DefaultCategory = new QuaberiaObject(QuaberiaObjectType.StaticValue, "No Group");
            DefaultWarehouse = new QuaberiaObject(QuaberiaObjectType.StaticValue, "HOME");
            DefaultCarriageSku = new QuaberiaObject(QuaberiaObjectType.StaticValue, "CAR001");
            WarehouseSortType = WarehouseSortType.Default;
            TraceableSortType = TraceableSortType.Default;
            UseWarehousesMarkedForTradingSales = true;
            VatSettings = new VatSettings();
            PricesIncludeTax = false;
            ValidateDeliveryDates = false;
            AutoAcknowledgeOrder = false;
            AutoAllocateStockEnum = SageSettingEnum.AsSage;
            AllowNegativeStock = true;
            AutoCreateAccounts = false;
            AutoPrintPickingList = SageSettingEnum.AsSage;
            AutoPrintInvoice = false;
            AutoPostInvoice = false;
            PreventDuplicates = true;
            AutoGenerateAccountReference = false;
            AlphabeticLength = 3;
            NumericLength = 3;
        }

        /// <summary>
        /// Processes every input sales order in turn. Each one either passes all checks and is
        /// saved, then post-processed, or lands in FailCompany with its errors logged. An exception
        /// thrown for one order is caught per order. An exception outside the loop marks the whole
        /// run as failed.
        /// </summary>
        protected override void RunSageImportInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // The result starts as Success and is changed only by the outer catch. A run in which
            // every order fails on its own still reports Success, with ErrorCount showing the
            // failures.
            progress.Update(0);
            LastResult = ResultCode.Success;

            try
            {
                // Paired with Deinitialise in the outer finally, so whatever Initialise sets up is
                // always torn down even when the loop throws.
                Initialise();

                _printPickingList = false;
                var autoIncrementOrderNo = true;
                SOPOrderReturn masterOrder = null;
                // The ledger is fetched once per run. Its Setting object is kept in _sopSetting
                // for every helper that runs later.
                SOPLedger sopL = SOPLedgerFactory.Factory.Fetch();
                Sage.Accounting.SalesLedger.Customer soCustomer = null;
                _sopSetting = sopL.Setting;

                //Check if print picking lists is turned on in Sage settings
                if (_sopSetting.PrintPickingLists == true)
                {
                    // Reached only when Sage has picking lists switched on. Always forces
                    // printing, AsSage follows Sage's AutoPrintPickingLists flag, and any other
                    // value leaves the flag false.
                    switch (AutoPrintPickingList)
                    {
                        case SageSettingEnum.Always:
                            _printPickingList = true;
                            break;

                        case SageSettingEnum.AsSage:
                            if (_sopSetting.AutoPrintPickingLists)
                            {
                                _printPickingList = true;
                            }
                            break;
                    }
                }

                // The helper maps input documents to Sage documents through RunTime.Truth for the
                // active workflow. It is used for duplicate checks, for finding documents to
                // update and for friendly identifiers.
                _salesDocumentHelper = new SalesDocumentHelper(log, RunTime.Truth, RunTime.ActiveWorkflow.Id);

                // Declared outside the loop because the per-order finally block must see and
                // dispose the lock taken inside the try.
                TaxCodes tc;
                Sage.Accounting.Common.ActiveLock soLock = null;

                var masterUpdated = false;

                // InCount and the progress denominator both come from the number of input orders.
                // With no orders the loop body never runs, so there is no division by zero.
                var counter = (InCount = InputCompany.SalesOrders.Count);
                var i = 0;

                foreach (var order in InputCompany.SalesOrders)
                {
                    // The record's own value wins. For example, a record with
                    // ExceededCreditLimitPutOnHold = false stays false even when CheckCreditLimit
                    // is on.
                    order.ExceededCreditLimitPutOnHold = order.ExceededCreditLimitPutOnHold ?? CheckCreditLimit;
                    // Per-order state is reset before each record, because continue and the catch
                    // block can leave values from the previous order in these variables.
                    masterOrder = null;
                    autoIncrementOrderNo = true;
                    masterUpdated = false;
                    _containsBackToBackItems = false;

                    // Cleared by the catch block so that allocation, printing and despatch are
                    // skipped for an order whose save failed.
                    var canRunDataIntegrity = true;

                    try
                    {
                        // Check for duplicate record
                        if (IsDuplicateRecord(PreventDuplicates, order, out var keyValue, _salesDocumentHelper.GetCollectionFromQuaberiaDocument(order))
                            || IsDuplicateRecord(PreventDuplicates, order, out keyValue, null))
                        {
                            // The key reported by the duplicate check is written to the record's
                            // SalesOrderNumber before it goes to the fail set, so the failed
                            // output carries the matching document's key.
                            order.SalesOrderNumber = keyValue;

                            FailCompany.SalesOrders.Add(order);
                            continue;
                        }

                        if (ManualOrderNumber)
                        {
                            // Manual numbering needs a number on every record. An order without
                            // one fails at once instead of receiving a generated number.
                            if (string.IsNullOrEmpty(order.SalesOrderNumber))
                            {
                                LogError(order, $"The 'Manual Order Number' setting is enabled, but a SalesOrderNumber was not specified in the XML");

                                FailCompany.SalesOrders.Add(order);
                                continue;
                            }

                            // Looks up an existing document of the same type with this number.
                            // When one is found it becomes the document to update.
                            masterOrder = SalesOrderHelper.FetchSOPOrderReturn(order.SalesOrderType, order.SalesOrderNumber, "DocumentNo");

                            // A number that already exists is a clash unless the record's
                            // operation includes the Update flag.
                            if (!order.RecordOperation.Has(RecordOperationEnum.Update) && masterOrder != null)
                            {
                                LogError(order, "Duplicate sales order number");
                                FailCompany.SalesOrders.Add(order);
                                continue;
                            }
                        }
                        else if (!_sopSetting.AutoGenOrderReturnNos)
                        {
                            // Without manual numbering, Sage must generate the document number. If
                            // it is set not to, no order can be created, so each one fails.
                            LogError(order, $"Automatic document number generation is switched off in Sage. To use a manual order number, you need to enable the manual order number setting on the {Name} task");

                            FailCompany.SalesOrders.Add(order);
                            continue;
                        }

                        // With manual numbering off, an update finds its document through the
                        // mapping kept by the sales document helper. The match is then re-fetched
                        // by type and number so the code works on a fully loaded Sage document.
                        if (order.RecordOperation.Has(RecordOperationEnum.Update) && masterOrder == null)
                        {
                            masterOrder = _salesDocumentHelper.GetSageDocumentFromQuaberiaDocument(order);

                            if (masterOrder != null)
                            {
                                masterOrder = SalesOrderHelper.FetchSOPOrderReturn((SOPDocumentTypeEnum)masterOrder.DocumentType.TypeValue, masterOrder.DocumentNo, "DocumentNo");
                            }

                            // Only a pure Update fails when nothing matches. An operation that
                            // carries the Update flag among others falls through and creates a new
                            // document.
                            if (masterOrder == null && order.RecordOperation == RecordOperationEnum.Update)
                            {
                                LogError(order, $"A matching sales order couldn't be found in Sage but a RecordOperation of Update was specified. Specify a RecordOperation of Insert to create new sales orders, or Upsert if you would like to update existing sales orders and create them where they don't exist.");

                                FailCompany.SalesOrders.Add(order);
                                continue;
                            }
                        }

                        // set item.setall to true

                        foreach (Item item in order?.SalesOrderItems ?? new ItemCollection())
                        {
                            // Every line starts with all of its Sage fields marked to be set. For
                            // lines updated on an existing document,
                            // PreValidateSalesOrderItemForUpdate later narrows these flags to the
                            // fields that differ.
                            item.ShouldSetAllSage200SalesOrderItemFields();
                        }

                        // Kept in a local because the carriage line is handled apart from the item
                        // lines: it is prevalidated when its quantity is above zero, and after the
                        // items it is added as a charge line.
                        var carriage = order.Carriage;

                        if (carriage != null)
                        {
                            carriage.ShouldSetAllSage200SalesOrderItemFields();
                        }

                        // Records whether the import replaces all existing lines. That decides
                        // which of the two line checks below runs.
                        var salesOrderItemRemoved = false;

                        if (masterOrder != null)
                        {
                            // From here on, autoIncrementOrderNo also marks whether the document
                            // is new. False means an existing Sage document is being updated,
                            // which changes numbering, warehouse defaults, saving and cleanup on
                            // failure.
                            autoIncrementOrderNo = false;

                            // Complete documents cannot be changed. The record fails before any
                            // locking or line checks are done.
                            if (masterOrder.IsComplete)
                            {
                                LogError(order, "The document is complete in Sage and therefore can't be updated.");

                                FailCompany.SalesOrders.Add(order);
                                continue;
                            }

                            // A Cancelled status on an update cancels the Sage document and ends
                            // processing for this record as a success. The allowable warning
                            // covers documents that still hold allocated stock.
                            if (order.Status == DocumentStatusType.Cancelled.ToString())
                            {
                                AllowableWarnings.Add(masterOrder, typeof(OrderHasBeenAllocatedException));
                                masterOrder.Cancel();
                                AllowableWarnings.Delete(masterOrder, typeof(OrderHasBeenAllocatedException));
                                SuccessCompany.SalesOrders.Add(order);
                                continue;
                            }

                            // Only OnHold documents are special. They can be updated only when the
                            // import also supplies a different status, which is applied and saved
                            // first. Other statuses continue unchanged.
                            switch (masterOrder.DocumentStatus)
                            {
                                case DocumentStatusEnum.OnHold:
                                    if (!string.IsNullOrEmpty(order.Status) && order.Status != DocumentStatusType.OnHold.ToString())
                                    {
                                        masterOrder.DocumentStatus = SalesOrderHelper.GetSageStatus(order.Status);
                                        masterOrder.Update(UpdateFlags.QuoteToInvoice);
                                    }
                                    else
                                    {
                                        LogError(order, "The document is on hold in Sage and therefore can't be updated.");

                                        FailCompany.SalesOrders.Add(order);
                                        continue;
                                    }
                                    break;
                            }

                            // If the order items are being replaced then the original lines need removed.
                            switch (order?.SalesOrderItemsOperation)
                            {
                                // NotSet is treated as Replace. Every item is forced to Insert
                                // because the existing lines are all removed first.
                                case CollectionOperationEnum.NotSet:
                                case CollectionOperationEnum.Replace:
                                    // Default to Replace if not set
                                    order.SalesOrderItemsOperation = CollectionOperationEnum.Replace;

                                    // Line level operations are only processed when using Update
                                    salesOrderItemRemoved = true;

                                    // Every item is checked before the record is failed, so each
                                    // invalid line operation gets its own error instead of only
                                    // the first.
                                    var hasInvalidItemOperation = false;

                                    foreach (Item item in order?.SalesOrderItems ?? new ItemCollection())
                                    {
                                        if (item.RecordOperation == RecordOperationEnum.Update ||
                                            item.RecordOperation == RecordOperationEnum.Delete)
                                        {
                                            LogError(order,
                                                $"The '{item.RecordOperation}' RecordOperation is not valid for sales order items when the SalesOrderItemsOperation is '{order.SalesOrderItemsOperation}'. The SalesOrderItemsOperation must be set to 'Update' to update or delete existing sales order lines.");
                                            hasInvalidItemOperation = true;
                                        }
                                        else
                                        {
                                            item.RecordOperation = RecordOperationEnum.Insert;
                                        }
                                    }

                                    if (hasInvalidItemOperation)
                                    {
                                        FailCompany.SalesOrders.Add(order);
                                        continue;
                                    }
                                    break;
                            }

                            var canRemoveSalesOrderItem = true;

                            // The document is locked while its lines are examined. The lock is
                            // released at the end of this block when the checks pass, and
                            // otherwise by the per-order finally.
                            soLock = Sage.Accounting.Application.Lock(masterOrder);

                            // Each rejected line adds a fragment ending in ", ". The last two
                            // characters are removed before the list goes into the error message.
                            var stringBuilder = new StringBuilder(1000);

                            if (salesOrderItemRemoved)
                            {
                                foreach (SOPOrderReturnLine line in masterOrder.Lines)
                                {
                                    // Lines that are linked to a purchase order, despatched or
                                    // allocated cannot be removed. Replace is refused outright
                                    // rather than partly applied.
                                    if (line is SOPStandardItemLine && (line as SOPStandardItemLine).HasPOPOrder && line.POPOrderReturnLine != null)
                                    {
                                        // A linked purchase order line blocks Replace even for
                                        // lines with nothing despatched or allocated.
                                        stringBuilder.AppendFormat("item with code {0} is linked to a item line on purchase order {1}, ",
                                            line.ItemCode, line.POPOrderReturnLine.POPOrderReturn.DocumentNo);
                                        canRemoveSalesOrderItem = false;
                                    }

                                    // Despatch and allocation checks apply only to standard item
                                    // lines. Free text, comment and charge lines never block a
                                    // Replace.
                                    if (line.DespatchReceiptQuantity > decimal.Zero && line is SOPStandardItemLine)
                                    {
                                        stringBuilder.AppendFormat("item with code {0} has a despatched quantity of {1}, ",
                                            line.ItemCode, line.DespatchReceiptQuantity);
                                        canRemoveSalesOrderItem = false;
                                    }

                                    if (line.AllocatedQuantity > decimal.Zero && line is SOPStandardItemLine)
                                    {
                                        stringBuilder.AppendFormat("item with code {0} has a allocated quantity of {1}, ",
                                            line.ItemCode, line.AllocatedQuantity);
                                        canRemoveSalesOrderItem = false;
                                    }
                                }

                                // One line that cannot be removed rejects the whole Replace. No
                                // lines have been removed yet, so the Sage document is left as it
                                // was.
                                if (!canRemoveSalesOrderItem)
                                {
                                    stringBuilder.Remove(stringBuilder.Length - 2, 2);
                                    LogError(order,
                                        $"One or more items on the order in Sage have a allocated or despatch quantity greater than 0, or are linked to a purchase order. In order to update the lines on an existing order in Sage the existing items cannot have any allocated or despatched quantities associated and cannot be linked to a purchase order item: {stringBuilder.ToString()}.");
                                }
                            }
                            else
                            {
                                // The index counts every item, including inserts that pass
                                // straight away, so error messages name the item's position in the
                                // import.
                                var salesOrderItemIndex = 0;

                                foreach (Item item in order?.SalesOrderItems ?? new ItemCollection())
                                {
                                    if (!PreValidateSalesOrderItemForUpdateOrDelete(masterOrder, item, salesOrderItemIndex++, stringBuilder))
                                    {
                                        canRemoveSalesOrderItem = false;
                                    }
                                }

                                // The carriage line is checked with a null index, so its messages
                                // say it appears under the Carriage node.
                                if (null != order && ((order.Carriage?.QtyOrdered ?? 0) > 0))
                                {
                                    if (!PreValidateSalesOrderItemForUpdateOrDelete(masterOrder, order.Carriage, null, stringBuilder))
                                    {
                                        canRemoveSalesOrderItem = false;
                                    }
                                }

                                // Any failed update or delete check fails the whole record. No
                                // line changes are applied for it.
                                if (!canRemoveSalesOrderItem)
                                {
                                    stringBuilder.Remove(stringBuilder.Length - 2, 2);
                                    LogError(order, $"One or more items on the order in Sage failed to pass prevalidation for update or delete: {stringBuilder.ToString()}.");
                                }
                            }

                            // The builder is cleared and dropped after use. Only its content, now
                            // copied into any logged error, matters.
                            stringBuilder.Clear();
                            stringBuilder = null;

                            if (!canRemoveSalesOrderItem)
                            {
                                FailCompany.SalesOrders.Add(order);
                                continue;
                            }

                            // The check lock is released here so that a new lock can be taken
                            // after the header has been updated. Keeping it would leave two locks
                            // on the same document.
                            if (null != soLock)
                            {
                                soLock.Dispose();
                                soLock = null;
                            }
                        }

                        //
                        // Field Validation
                        //
                        if (!PreValidateSalesOrder(order, masterOrder))
                        {
                            // PreValidateSalesOrder logs its own errors on the record. The caller
                            // only sends the record to the fail set.
                            FailCompany.SalesOrders.Add(order);
                            continue;
                        }

                        //
                        // Prepare the document.
                        //
                        if (masterOrder == null)
                        {
                            // New documents are created from the record's SalesOrderType. Any
                            // other value, including an unset one, becomes a sales order and is
                            // written back to the record so the output shows the type used.
                            switch (order.SalesOrderType)
                            {
                                case SalesOrderType.SalesQuote:
                                    masterOrder = new SOPQuote();
                                    break;
                                case SalesOrderType.ProFormaInvoice:
                                    masterOrder = new SOPProforma();
                                    break;
                                case SalesOrderType.Return:
                                    masterOrder = new SOPReturn();
                                    break;
                                default:
                                    // set order type to sales order
                                    order.SalesOrderType = SalesOrderType.SalesOrder;
                                    masterOrder = new SOPOrder();
                                    break;
                            }
                        }

                        if (!(string.IsNullOrEmpty(order.AccountReference)))
                        {
                            // On an update the account cannot move. A different reference in the
                            // input is replaced with the document's current customer and only a
                            // warning is logged.
                            if (!autoIncrementOrderNo && (order.AccountReference != masterOrder.Customer.Reference))
                            {
                                // Can't change the reference from it's previous value.
                                order.AccountReference = masterOrder.Customer.Reference;
                                LogWarning(order,
                                    $"The account reference can't be changed when updating an existing sales order. The existing account '{order.AccountReference}' will remain.");
                            }

                            // A reference that matches no customer leaves soCustomer null, which
                            // leads to the account creation branch below.
                            soCustomer = SalesModuleFactory.Factory.Fetch().Customers[order.AccountReference] as Sage.Accounting.SalesLedger.Customer;
                        }
                        else
                        {
                            soCustomer = null;
                        }

                        if (soCustomer == null)
                        {
                            //
                            // Create the customer.
                            //
                            if (AutoCreateAccounts)
                            {
                                // The customer is built from the order's address details and
                                // imported through ImportCustomer. Its reference then becomes the
                                // order's reference and is fetched again as a Sage customer.
                                var customer = order.GetCustomer();

                                if (ImportCustomer(customer))
                                {
                                    // set the newly created account reference
                                    order.AccountReference = customer.AccountReference;
                                    soCustomer = SalesModuleFactory.Factory.Fetch().Customers[order.AccountReference] as Sage.Accounting.SalesLedger.Customer;
                                }
                                else
                                {
                                    // The customer's import errors are copied onto the order so
                                    // the failed order explains why no account could be created.
                                    order.Errors.AddRange(customer.Errors);

                                    FailCompany.SalesOrders.Add(order);
                                    continue;
                                }
                            }
                            else
                            {
                                LogError(order, "The customer account could not be found in Sage and Auto Create Accounts is not enabled");

                                FailCompany.SalesOrders.Add(order);
                                continue;
                            }
                        }

                        if (order.CustomerOnHoldProcess.HasValue)
                        {
                            // Ignore and OrderOnHold both allow an order for a customer on hold.
                            // Any other value leaves the hold in place and the order carries on.
                            if (order.CustomerOnHoldProcess.Value == CustomerOnHoldProcessEnum.Ignore ||
                                order.CustomerOnHoldProcess.Value == CustomerOnHoldProcessEnum.OrderOnHold)
                            {
                                if (soCustomer.OnHold)
                                {
                                    // Remove hold so import can be completed
                                    soCustomer.OnHold = false;
                                    // The hold is lifted and saved so that Sage accepts the order.
                                    // masterUpdated makes the finally block put the hold back
                                    // whether the order succeeds or fails.
                                    soCustomer.Update();
                                    masterUpdated = true;

                                    // Re-apply hold afterwards
                                    if (order.CustomerOnHoldProcess.Value == CustomerOnHoldProcessEnum.OrderOnHold)
                                    {
                                        // With OrderOnHold, the order itself is put on hold
                                        // instead, so the customer's hold ends up on the document.
                                        order.Status = DocumentStatusType.OnHold.ToString();
                                    }
                                }
                            }
                        }

                        //
                        // Set the automatically calculate number flag to true.
                        //
                        if (autoIncrementOrderNo)
                        {
                            // The ledger's number generation flag is set to the opposite of
                            // ManualOrderNumber, and a temporary number is assigned until posting
                            // gives the real one. For manual numbers it is overwritten below.
                            masterOrder.SOPLedger.Setting.AutoGenOrderReturnNos = !ManualOrderNumber;
                            masterOrder.DocumentNo = TemporaryDocumentNumberManager.GetNextTemporaryDocumentNumber();
                        }

                        if (AutoPrintInvoice)
                        {
                            // With invoice printing on, Sage is asked to create one additional
                            // charge invoice/credit for the document.
                            masterOrder.CreateAdditionalChargeInvoiceCredit = SOPOrderReturn.PrintAdditionalChargeInvoiceCreditEnum.CreateOne;
                        }

                        masterOrder.ReadyForInvoicePrint = ReadyForInvoicePrint;

                        if (autoIncrementOrderNo)
                        {
                            masterOrder.EntryType = SOPOrderEntryTypeEnum.EnterManually;
                            // For a new document with manual numbering, the record's number
                            // replaces the temporary one assigned above.
                            if (ManualOrderNumber)
                                masterOrder.DocumentNo = order.SalesOrderNumber;
                        }

                        // These warnings stay allowed on the document for the rest of the order.
                        // Only CustomerChangedException is allowed just around the customer
                        // assignment.
                        AllowableWarnings.Add(masterOrder, typeof(OrderNumberAlreadyExistsException));
                        AllowableWarnings.Add(masterOrder, typeof(DeliveryDateIsInThePastException));
                        AllowableWarnings.Add(masterOrder, typeof(DeliveryDateIsEarlierThanOrderDateException));
                        AllowableWarnings.Add(masterOrder, typeof(Ex20301Exception));
                        AllowableWarnings.Add(masterOrder, typeof(Ex10458Exception));
                        AllowableWarnings.Add(masterOrder, typeof(CustomerChangedException));

                        masterOrder.Customer = soCustomer;

                        AllowableWarnings.Delete(masterOrder, typeof(CustomerChangedException));

                        // When cash orders are enabled and the customer is Sage's cash order
                        // account, the document is marked as a cash customer order. That later
                        // enables the cash invoice address copy.
                        if (_sopSetting.AllowCashOrders && _sopSetting.CashOrderAccount.Reference == masterOrder.Customer.Reference)
                        {
                            masterOrder.CustomerType = CustomerAccountTypeEnum.CashCustomer;
                        }

                        // A given currency must match the account's ISO code exactly. When none is
                        // given, the account's currency is written to the record so the output
                        // shows it.
                        if (!String.IsNullOrEmpty(order.Currency))
                        {
                            // Not base currency?
                            if (soCustomer.CustomerAccount.Currency.CurrencyISOCode.Code != order.Currency)
                            {
                                LogError(order, "The currency specified does not match the account currency");

                                FailCompany.SalesOrders.Add(order);
                                continue;
                            }
                        }
                        else
                        {
                            order.Currency = soCustomer.CustomerAccount.Currency.CurrencyISOCode.Code;
                        }

                        // For base currency accounts any given rate must equal 1.0. For example,
                        // 1.0 passes and 1.2 fails the order. The rate Sage holds is then copied
                        // back to the record.
                        if (soCustomer.CustomerAccount.Currency.ThisIsBaseCurrency)
                        {
                            order.CurrencyUsed = false;

                            if (order.ForeignRate != null)
                            {
                                if (order.ForeignRate != 1.0)
                                {
                                    LogError(order, "An exchange rate cannot be set because the order is in the base currency");

                                    FailCompany.SalesOrders.Add(order);
                                    continue;
                                }
                            }

                            order.ForeignRate = (double?) masterOrder.ExchangeRate;
                        }
                        else
                        {
                            // For foreign currency accounts an imported rate overrides Sage's
                            // rate. Without one, Sage's rate is copied to the record.
                            order.CurrencyUsed = true;

                            if (order.ForeignRate != null)
                                masterOrder.ExchangeRate = (decimal) order.ForeignRate.Value;
                            else
                                order.ForeignRate = (double?) masterOrder.ExchangeRate;
                        }
                        
                        // The order's own warehouse always wins. The task's DefaultWarehouse is
                        // used only for new documents, so updates keep their existing warehouse
                        // unless the input names one.
                        if (!string.IsNullOrEmpty(order.DefaultWarehouse))
                        {
                            masterOrder.Warehouse =
                                StockHelper.GetWarehouse(new Location {Name = order.DefaultWarehouse});
                            masterOrder.Update();
                        }
                        else if (autoIncrementOrderNo && !(String.IsNullOrEmpty((string) DefaultWarehouse)))
                        {
                            masterOrder.Warehouse =
                                StockHelper.GetWarehouse(new Location {Name = (string) DefaultWarehouse});
                            masterOrder.Update();
                        }

                        // Header dates and the customer order number keep the document's existing
                        // values when the input leaves them empty. Supplied dates lose their time
                        // part.
                        masterOrder.DocumentDate = order.SalesOrderDate.HasValue
                            ? order.SalesOrderDate.Value.Date
                            : masterOrder.DocumentDate;
                        masterOrder.PromisedDeliveryDate = order.PromisedDeliveryDate.HasValue
                            ? order.PromisedDeliveryDate.Value.Date
                            : masterOrder.PromisedDeliveryDate;
                        masterOrder.RequestedDeliveryDate = order.RequestedDeliveryDate.HasValue
                            ? order.RequestedDeliveryDate.Value.Date
                            : masterOrder.RequestedDeliveryDate;
                        masterOrder.CustomerDocumentNo = !string.IsNullOrEmpty(order.CustomerOrderNumber)
                            ? order.CustomerOrderNumber
                            : masterOrder.CustomerDocumentNo;
                        // The header is saved before the lock is taken and before addresses and
                        // lines are changed.
                        masterOrder.Update();

                        // This lock is held for the rest of the order and disposed in the finally
                        // block, including after a failure.
                        soLock = Sage.Accounting.Application.Lock(masterOrder);
                        // A record without VatInclusive uses the hidden task default
                        // PricesIncludeTax, which the constructor sets to false.
                        masterOrder.ArePricesTaxInclusive = order.VatInclusive.HasValue ? order.VatInclusive.Value : PricesIncludeTax;
                        masterOrder.DocumentCreatedBy = !string.IsNullOrEmpty(order.TakenBy) ? order.TakenBy : masterOrder.DocumentCreatedBy;

                        masterOrder.SOPDocDelAddress.TaxNo = !string.IsNullOrEmpty(order.TaxNumber) ? order.TaxNumber : masterOrder.SOPDocDelAddress.TaxNo;

                        // Priority must be a single non-digit character and is stored in upper
                        // case. For example, "a" becomes "A", while "AB" and "5" only log a
                        // warning and leave the priority unchanged.
                        if (!string.IsNullOrWhiteSpace(order.Priority))
                        {
                            if (order.Priority.Length > 0)
                            {
                                if (order.Priority.Length > 1)
                                {
                                    var warning = $"Value specified for Priority '{order.Priority}' is too long";
                                    LogWarning(order, warning);
                                }
                                else if (char.IsNumber(order.Priority[0]))
                                {
                                    var warning = $"Value specified for Priority '{order.Priority}' is invalid as a number was used";
                                    LogWarning(order, warning);
                                }
                                else
                                {
                                    masterOrder.Priority = order.Priority.ToUpper();
                                }
                            }
                        }

                        // The global tax code is matched by code. If no tax code matches, the
                        // delivery address tax code is left unchanged and no error is logged.
                        if (null != order.GlobalTaxCode)
                        {
                            tc = TaxModuleFactory.Factory.Fetch().TaxCodes;
                            tc.Query.Filters.Clear();
                            tc.Query.Filters.Add(new Filter("Code", order.GlobalTaxCode.ToString()));
                            tc.Query.Find();

                            if (tc.First != null)
                            {
                                masterOrder.SOPDocDelAddress.TaxCode = tc.First;
                            }

                            tc = null;
                        }

                        // The delivery address falls back to the invoice address.
                        // PreValidateSalesOrder has already set both to null when neither had an
                        // Address1.
                        var salesOrderDeliveryAddress = order.SalesOrderDeliveryAddress != null ? order.SalesOrderDeliveryAddress :
                            order.SalesOrderAddress != null ? order.SalesOrderAddress : null;

                        if (salesOrderDeliveryAddress != null)
                        {
                            // Copy the delivery address passed in the datapacket
                            ContactToDelAddress(masterOrder, salesOrderDeliveryAddress);
                        }
                        else
                        {
                            // copy the main address...
                            masterOrder.UseInvoiceAddress = true;

                            // creating new delivery address and copying main address there...
                            order.SalesOrderDeliveryAddress = new Contact();
                            // The customer's main address is copied into the record's delivery
                            // address so the output shows where the order goes, even though Sage
                            // uses the invoice address.
                            order.SalesOrderDeliveryAddress.Address1 = masterOrder.Customer.MainAddress.AddressLine1;
                            order.SalesOrderDeliveryAddress.Address2 = masterOrder.Customer.MainAddress.AddressLine2;
                            order.SalesOrderDeliveryAddress.Address3 = masterOrder.Customer.MainAddress.AddressLine3;
                            order.SalesOrderDeliveryAddress.Postcode = masterOrder.Customer.MainAddress.PostCode;

                            order.SalesOrderDeliveryAddress.Country = masterOrder.Customer.MainAddress.CountryCode.Code;
                            if (_segmentedAddressesEnabled)
                            {
                                order.SalesOrderDeliveryAddress.Town = masterOrder.Customer.MainAddress.City;
                                order.SalesOrderDeliveryAddress.County = masterOrder.Customer.MainAddress.County;
                            }
                            else
                            {
                                order.SalesOrderDeliveryAddress.Town = masterOrder.Customer.MainAddress.AddressLine4;
                            }

                            order.SalesOrderDeliveryAddress.CountryName = masterOrder.Customer.MainAddress.Country;
                        }

                        // Cash customer orders also carry the invoice address from the input, but
                        // only when it has a first line.
                        if (masterOrder.CustomerType == CustomerAccountTypeEnum.CashCustomer && order.SalesOrderAddress != null 
                            && !String.IsNullOrEmpty(order.SalesOrderAddress.Address1))
                        {
                            masterOrder.CashAcctInvoiceAddress.PostalName = order.SalesOrderAddress.GetCompany();
                            masterOrder.CashAcctInvoiceAddress.AddressLine1 = order.SalesOrderAddress.Address1;
                            masterOrder.CashAcctInvoiceAddress.AddressLine2 = order.SalesOrderAddress.Address2;
                            masterOrder.CashAcctInvoiceAddress.AddressLine3 = order.SalesOrderAddress.Address3;
                            masterOrder.CashAcctInvoiceAddress.AddressLine4 = order.SalesOrderAddress.Address4;
                            masterOrder.CashAcctInvoiceAddress.PostCode = order.SalesOrderAddress.Postcode;

                            if (_segmentedAddressesEnabled)
                            {
                                masterOrder.CashAcctInvoiceAddress.City = order.SalesOrderAddress.Town;
                                masterOrder.CashAcctInvoiceAddress.County = order.SalesOrderAddress.County;
                                // The cash invoice address takes its country name from the
                                // delivery address country code set earlier.
                                masterOrder.CashAcctInvoiceAddress.Country = masterOrder.SOPDocDelAddress.CountryCode.Name;
                            }
                        }

                        //
                        // Loop through the items.
                        //
                        UpsertItems(order, masterOrder, sopL, Company.MMSApp);

                        //
                        // Process the carriage charge.
                        //
                        if (null != carriage)
                        {
                            // A carriage line is only added when its quantity is above zero,
                            // matching the check in PreValidateSalesOrder. It is forced to a
                            // charge line whatever type the input gave.
                            if (carriage.QtyOrdered != null && carriage.QtyOrdered > 0)
                            {
                                carriage.Type = ItemType.ChargeLine;

                                // The line is created or fetched and linked to the document before
                                // its fields are set, so SetChargeLineItem works on a line that
                                // already belongs to the order.
                                var sopOrderReturnLine = UpsertSageItemLine(masterOrder, carriage, out var isNewSageItem);
                                LinkSopOrderReturnAndSopOrderReturnLine(masterOrder, sopOrderReturnLine);

                                try
                                {
                                    SetChargeLineItem(masterOrder, carriage, order, ItemLineType.Carriage, ref sopOrderReturnLine);
                                }
                                catch (Exception ex)
                                {
                                    // remove the item we just added to keep the invoice/credit consistent
                                    if (null != sopOrderReturnLine && isNewSageItem)
                                    {
                                        // If setting a new carriage line fails, it is detached and
                                        // removed so the document does not keep a half-built line.
                                        // An existing line that fails is left in place.
                                        sopOrderReturnLine.SOPOrderReturn = null;
                                        if (null != masterOrder && null != masterOrder.Lines && masterOrder.Lines.Contains(sopOrderReturnLine))
                                        {
                                            masterOrder.Lines.Remove(sopOrderReturnLine);
                                        }
                                    }

                                    // The error names the carriage item so the order's error shows
                                    // which line failed. The outer per-order catch then fails the
                                    // order.
                                    throw new Exception($"Unable to add {GetFriendlyItemIdentifier(carriage)}: {ex.Message}", ex);
                                }
                            }
                        }

                        // Totals are recalculated after all lines are in, so the credit limit
                        // check and the order discount below use current values.
                        masterOrder.CalculateValues();

                        //
                        // Add the notes.
                        //
                        AddNotes(masterOrder, order);

                        //
                        // Process the exceeded credit limit.
                        //
                        if (masterOrder is SOPOrder)
                        {
                            // The credit limit check applies only to sales orders. When the flag
                            // is true and the limit is exceeded, the record's status becomes
                            // OnHold, and that status is applied after allocation.
                            if (order.ExceededCreditLimitPutOnHold != null)
                            {
                                if (order.ExceededCreditLimitPutOnHold.Value && ((SOPOrder) masterOrder).IsCreditLimitExceeded)
                                {
                                    order.Status = DocumentStatusType.OnHold.ToString();
                                }
                            }
                        }

                        // Sales orders have their status set after stock allocation
                        //
                        if (masterOrder.DocumentType != SOPDocumentTypeEnum.SalesOrder)
                        {
                            // Quotes, pro formas and returns take their status now. The status is
                            // then read back and written to the record, so an input value Sage
                            // maps differently shows the value Sage used.
                            masterOrder.DocumentStatus = SalesOrderHelper.GetSageStatus(order.Status);
                            // Update the status to any weird status type
                            order.Status = SalesOrderHelper.GetQuaberiaStatus(masterOrder.DocumentStatus).ToString();
                        }

                        //
                        // Add the settlement discount
                        //
                        if (order.SettlementDiscount != null)
                        {
                            // Settlement days are set only when a settlement discount is also
                            // given. Days on their own are ignored.
                            masterOrder.SettlementDiscPercent = (decimal) order.SettlementDiscount.Value;
                            if (order.SettlementDays != null)
                                masterOrder.SettlementDiscountDays = order.SettlementDays.Value;
                        }

                        //
                        // Add the sales order discount
                        //
                        if (order.NetValueDiscount != null || order.NetValueDiscountPercent != null)
                        {
                            // An amount is turned into a percentage of the goods value. For
                            // example, a discount of 10 on goods of 200 gives 5%. A given
                            // percentage is used as it is.
                            order.NetValueDiscountPercent = order.NetValueDiscountPercent ??
                                                            (order.NetValueDiscount.Value /
                                                             (double) masterOrder.SubtotalGoodsValue * 100);

                            // On a positive goods value the percentage must stay below 100. For
                            // example, 250 off 200 goods gives 125% and fails the order. Zero or
                            // negative percentages are ignored.
                            if (masterOrder.SubtotalGoodsValue > (decimal) 0.00)
                            {
                                if (order.NetValueDiscountPercent >= 100)
                                {
                                    throw new Exception(
                                        $"Order discount could not be set on order with Id {order.Id}, the discount specified is greater than the total goods value of the order. Order discount must fall between 0% and 99.99% of the goods value.");
                                }

                                if (order.NetValueDiscountPercent > 0 && order.NetValueDiscountPercent < 100)
                                {
                                    masterOrder.DiscountOrSurchargeType = Sage.Accounting.PriceBook.DiscountOrSurchargeTypeEnum.Discount;
                                    masterOrder.DocumentDiscountPercentValue = (decimal) order.NetValueDiscountPercent;
                                }
                            }
                            else
                            {
                                // With zero goods value, any positive discount fails the order. An
                                // amount of 10 on 0 goods divides to positive infinity in double
                                // arithmetic, so it ends up here.
                                if (order.NetValueDiscountPercent > 0)
                                {
                                    throw new Exception(
                                        $"Order discount could not be set on order with Id {order.Id}, the total goods value of the order is 0");
                                }
                            }
                        }

                        //
                        // Process immediate payments.
                        //
                        if (masterOrder is SOPOrder && !String.IsNullOrEmpty(order.PaymentRef))
                        {
                            // Immediate payments are only recorded on sales orders, and only when
                            // the record gives a payment reference.
                            SetPaymentMethod(masterOrder as SOPOrder, order);
                        }

                        // Header analysis codes are applied only when Sage allows them to be
                        // amended and the record carries at least one.
                        if (_sopSetting.AmendHeaderAnalysisCodes && order.AnalysisCodes.Count > 0)
                        {
                            GeneralHelper.SetAnalysisCodes(masterOrder, order.AnalysisCodes);
                        }

                        GeneralHelper.SetFields(masterOrder, order.CustomFields, log);

                        //
                        // Save the document.
                        //
                        if (!autoIncrementOrderNo)
                        {
                            //
                            // Update the delivery address
                            //
                            if (!masterOrder.UseInvoiceAddress)
                            {
                                // Existing documents are saved explicitly here. Their own delivery
                                // address is saved first, unless the document uses the invoice
                                // address.
                                masterOrder.SOPDocDelAddress.Update();
                            }

                            masterOrder.Update();
                        }

                        // Custom fields are applied again after the explicit save of existing
                        // documents, and for new documents once more before confirmation.
                        GeneralHelper.SetFields(masterOrder, order.CustomFields, log);

                        // Line deletes only happen on updates in Update collection mode. In
                        // Replace mode every line has already been removed, and delete items are
                        // skipped by UpsertItems.
                        if (!autoIncrementOrderNo && order.SalesOrderItemsOperation == CollectionOperationEnum.Update)
                        {
                            // Process line level deletes for Update
                            foreach (var item in from salesOrderItem in order.SalesOrderItems where salesOrderItem.RecordOperation == RecordOperationEnum.Delete select salesOrderItem)
                            {
                                // UpsertSageItemLine finds the existing line by UniqueId, which
                                // line prevalidation set from the Sage match, and throws when
                                // there is no match. The line is then removed.
                                var sopOrderReturnLine = UpsertSageItemLine(masterOrder, item, out var isNewSageItem);
                                RemoveSopOrderReturnLine(masterOrder, sopOrderReturnLine);
                            }

                            // Force order to be saved
                            masterOrder.Update();
                        }

                        //
                        // Confirm the document.
                        //
                        if (masterOrder is SOPOrder)
                        {
                            // Sales orders are confirmed with all three flags first. If Sage
                            // raises Ex20235Exception, confirmation is retried with the first flag
                            // false and a warning records that an available order value discount
                            // was not applied.
                            try
                            {
                                ((SOPOrder) masterOrder).Confirm(true, true, true);
                            }
                            catch (Ex20235Exception)
                            {
                                ((SOPOrder) masterOrder).Confirm(false, true, true);

                                // The retry counts as success. Only a warning is logged, and the
                                // order continues to posting.
                                log.Warning(
                                    $"An order value discount was available for order with Id {order.Id}, but was not applied.");
                            }
                        }
                        else if (masterOrder is SOPReturn)
                        {
                            ((SOPReturn) masterOrder).Confirm(true);
                        }
                        else if (masterOrder is SOPQuote)
                        {
                            ((SOPQuote) masterOrder).Confirm(true);
                        }
                        else if (masterOrder is SOPProforma)
                        {
                            ((SOPProforma) masterOrder).Confirm(true);
                        }

                        //
                        // Save.
                        //
                        using (var objTransaction = new PersistentObjectTransaction())
                        {
                            //
                            // Post the document.
                            //
                            if (masterOrder is SOPOrder)
                            {
                                ((SOPOrder) masterOrder).Post(true, true);
                            }
                            else if (masterOrder is SOPReturn)
                            {
                                ((SOPReturn) masterOrder).Post(true);
                            }
                            else if (masterOrder is SOPQuote)
                            {
                                ((SOPQuote) masterOrder).Post(true);
                            }
                            else if (masterOrder is SOPProforma)
                            {
                                ((SOPProforma) masterOrder).Post(true);

                                // Pro forma invoices also report their posted document number in
                                // ProformaNumber.
                                order.ProformaNumber = masterOrder.DocumentNo;
                            }
                            

                            // The commit comes before the number is read, so SalesOrderNumber
                            // holds the final number rather than the temporary one given before
                            // posting.
                            objTransaction.Commit();
                            order.SalesOrderNumber = masterOrder.DocumentNo;

                            // The mapping between the input record and the Sage document is stored
                            // in RunTime.Truth. Later duplicate checks and updates find the
                            // document through it.
                            RunTime.Truth.InsertRecord(order, order.SalesOrderNumber, order.Id, order.SalesOrderType.ToString(),
                                Parent.Id, true);

                            // Need to create client initiators
                            if (!this.Company.CreateClientInitiators && order.Notify != null)
                            {
                                // Asking for a notification without client initiators enabled on
                                // the connection only logs a warning. The order still succeeds.
                                log.Warning(
                                    "You need to enable the 'Create Client Initiators' option in your Sage 200 connection before notifying 3rd party applications.");
                            }
                                
                            else if (this.Company.CreateClientInitiators && order.Notify != null && masterOrder is SOPOrder)
                            {
                                try
                                {
                                    log.Debug(
                                        $"Creating cross cut message with the source, '{order.Notify.Name}'...",
                                        LogLevelEnum.Task);

                                    // A cross cut message is raised at the Post process point,
                                    // naming the record's Notify source, and sent with the sales
                                    // order.
                                    CrossCutMessageSource source = new CrossCutMessageSource(
                                        order.Notify.Name,
                                        order.Notify.Element,
                                        ProcessPoint.Post);

                                    MessageService.GetInstance()?.Notify(
                                        source,
                                        masterOrder as SOPOrder,
                                        new MessageArgs());

                                    log.Debug("Cross cut message sent.", LogLevelEnum.Task);
                                }
                                catch (Exception ex)
                                {
                                    // A failed notification is logged as a warning and does not
                                    // move the order to the fail set.
                                    log.Warning($"Failed to notify sales order {order.SalesOrderNumber}", ex);
                                }
                            }

                            // The record counts as a success once posted. Allocation, printing and
                            // despatch below can still add errors but do not move it to the fail
                            // set.
                            SuccessCompany.SalesOrders.Add(order);

                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure in the order body lands here. The record is failed and the
                        // post-save steps are disabled.
                        LogError(order, ex);
                        FailCompany.SalesOrders.Add(order);

                        canRunDataIntegrity = false;

                        // remove sales delivery accounting entries as will not remove automatically with new sage version
                        if (autoIncrementOrderNo && masterOrder != null)
                        {
                            // A new document that was partly built is cancelled so no
                            // half-imported order remains. Existing documents being updated are
                            // left as they are.
                            AllowableWarnings.Add(masterOrder, typeof(OrderHasBeenAllocatedException));
                            masterOrder.Cancel();
                            AllowableWarnings.Delete(masterOrder, typeof(OrderHasBeenAllocatedException));
                        }
                    }
                    finally
                    {
                        // The finally block runs for every order, including those that hit
                        // continue. It puts back a customer hold lifted earlier, unlocks child
                        // objects and releases the document lock.
                        if (masterUpdated)
                        {
                            if (soCustomer != null)
                            {
                                soCustomer.OnHold = true;
                                soCustomer.Update();
                            }
                        }

                        if (masterOrder != null)
                        {
                            masterOrder.UnlockChildren();
                        }

                        if (null != soLock)
                        {
                            soLock.Dispose();
                            soLock = null;
                        }
                    }

                    // Post-save work runs only for orders that got through the try block.
                    // Documents whose number is still the literal "TBA" are skipped.
                    if (canRunDataIntegrity && !string.Equals("TBA", masterOrder.DocumentNo))
                    {
                        if (masterOrder.DocumentType == SOPDocumentTypeEnum.SalesOrder)
                        {
                            // Stock is allocated after the save, so the status held on the record
                            // is applied only afterwards, following the existing comment on
                            // deferred status for sales orders.
                            SalesOrderHelper.AutoAllocateStock(
                                order,
                                masterOrder.DocumentNo,
                                AutoAllocateStockEnum,
                                AllowNegativeStock,
                                TraceableSortType,
                                log);

                            // The status is read back from Sage and written to the record, so any
                            // value Sage maps differently is reported as Sage stores it.
                            masterOrder.DocumentStatus = SalesOrderHelper.GetSageStatus(order.Status);
                            // Update the status to any weird status type
                            order.Status = SalesOrderHelper.GetQuaberiaStatus(masterOrder.DocumentStatus).ToString();

                            masterOrder.Update();

                            //
                            // Printing lists if Sage flag is set
                            //
                            if (_printPickingList)
                            {
                                // A failed picking list print stops acknowledgement, despatch and
                                // invoice posting, but not invoice printing.
                                canRunDataIntegrity =
                                    SalesOrderHelper.PrintPickingList(log, masterOrder);
                            }

                            //
                            // Acknowledge order(s)
                            //
                            if (canRunDataIntegrity && _sopSetting.PrintOrderAcknowledges)
                            {
                                // When Sage prints acknowledgements: with AutoAcknowledgeOrder the
                                // order is acknowledged now; without it, later steps go ahead only
                                // if some of the document has already been printed, otherwise they
                                // stop.
                                if (AutoAcknowledgeOrder)
                                {
                                    canRunDataIntegrity = SalesOrderHelper.AcknowledgeOrder(log, masterOrder as SOPOrder, out var outVal);
                                    if (!canRunDataIntegrity)
                                    {
                                        log.Warning($"Failed to acknowledge sales order {masterOrder.DocumentNo}: {outVal}");
                                        // A failed acknowledgement is logged as a warning and also
                                        // added to the record's errors, so it appears in the
                                        // output without failing the order.
                                        order.Errors.Add(new Error("Acknowledge Error", outVal));
                                    }
                                }
                                else if (masterOrder.DocumentPrintStatus != DocumentPrintStatusEnum.NoneOfTheDocumentPrinted)
                                {
                                    canRunDataIntegrity = true;
                                }
                                else
                                {
                                    canRunDataIntegrity = false;
                                }
                            }

                            //
                            // Despatch order(s)
                            //
                            if (canRunDataIntegrity && AutoDespatchOrder)
                            {
                                // The despatch result decides whether the invoice can be posted.
                                canRunDataIntegrity =
                                    SalesOrderHelper.DespatchOrder(log, order, masterOrder, TraceableSortType);
                            }

                            //
                            // Print Invoice
                            //
                            if (masterOrder.LinesReadyToPrint.Count > 0 && AutoPrintInvoice)
                            {
                                // Invoice printing does not check earlier results, only that lines
                                // are ready to print. Its result replaces the flag that gates
                                // posting.
                                canRunDataIntegrity = SalesOrderHelper.PrintInvoice(log, masterOrder, order);
                            }

                            //
                            // Post the Invoice
                            //
                            if (canRunDataIntegrity && AutoPostInvoice)
                            {
                                SalesOrderHelper.PostInvoice(log, masterOrder, order);
                            }

                            //
                            // Generate back to back POP orders
                            //
                            if (order.GenerateBackToBackPurchaseOrder != null &&
                                (bool) order.GenerateBackToBackPurchaseOrder && masterOrder is SOPOrder)
                            {
                                // The flag set by SetStockItem shows whether any line has a
                                // fulfilment method that needs a purchase order. Without such a
                                // line only a warning is logged.
                                if (_containsBackToBackItems)
                                {
                                    SalesOrderHelper.GenerateBackToBackPurchaseOrder(log, masterOrder as SOPOrder);

                                    // The sales order is fetched again by number after generation
                                    // so that the new purchase order links on its lines can be
                                    // read.
                                    SOPOrderReturns sopOrderReturns = new SOPOrderReturns();
                                    sopOrderReturns.Query.Filters.Add(new Filter("DocumentNo",
                                        masterOrder.DocumentNo));
                                    sopOrderReturns.Find();

                                    if (sopOrderReturns.First != null)
                                    {
                                        foreach (SOPOrderReturnLine line in sopOrderReturns.First.Lines)
                                        {
                                            if (line.HasPOPOrder)
                                            {
                                                var poDocNumber =
                                                    line.POPOrderReturnLine.POPOrderReturn.DocumentNo;

                                                foreach (Item orderItem in order.SalesOrderItems)
                                                {
                                                    // Lines are matched to input items by code. Every
                                                    // item with the same Sku gets the purchase order
                                                    // number of the last linked line with that code.
                                                    if (orderItem.Sku == line.ItemCode)
                                                    {
                                                        orderItem.PurchaseOrderNumber = poDocNumber;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    log.Warning(
                                        $"Failed to create a back to back purchase order for sales order {masterOrder.DocumentNo}: There are no items which require a purchase order to be generated.");
                                }
                            }
                        }
                        else if (masterOrder.DocumentType == SOPDocumentTypeEnum.GoodsDespatchNote)
                        {
                            //
                            // Despatch
                            //
                            if (AutoDespatchOrder)
                            {
                                // For despatch notes, despatch is the only step that can allow
                                // invoice posting. With AutoDespatchOrder off, posting is skipped.
                                canRunDataIntegrity =
                                    SalesOrderHelper.DespatchOrder(log, order, masterOrder, TraceableSortType);
                            }
                            else
                            {
                                canRunDataIntegrity = false;
                            }
                            
                            //
                            // Print Invoice
                            //
                            if (masterOrder.LinesReadyToPrint.Count > 0 && AutoPrintInvoice)
                            {
                                canRunDataIntegrity = SalesOrderHelper.PrintInvoice(log, masterOrder, order);
                            }

                            //
                            // Post Invoice
                            //
                            if (canRunDataIntegrity && AutoPostInvoice)
                            {
                                SalesOrderHelper.PostInvoice(log, masterOrder, order);
                            }
                        }

                        // Allocated and despatched quantities on the record are refreshed from the
                        // Sage lines for both sales orders and despatch notes.
                        UpdateQuantityAllocatedDespatchedOnSalesOrder(order, masterOrder);
                    }

                    i++;
                    // For example, after the third of four orders the progress is 3 / 4 × 100 =
                    // 75.
                    progress.Update(Convert.ToInt32((i/(float) counter)*100));
                }
            }
            catch (Exception ex)
            {
                // Reached only by failures outside the per-order try. Orders not yet processed are
                // in neither the success nor the fail set.
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }
            finally
            {
                _salesDocumentHelper = null;
                Deinitialise();
            }

            // OutCount and ErrorCount are counted from the success and fail sets, so orders
            // skipped by a run-level failure count in neither.
            OutCount = SuccessCompany.SalesOrders.Count;
            ErrorCount = FailCompany.SalesOrders.Count;
        }

        /// <summary>
        /// Makes sure the line is in the document's Lines collection and points back to the
        /// document. The back reference is reassigned only when its document id differs from this
        /// document's.
        /// </summary>
        private static void LinkSopOrderReturnAndSopOrderReturnLine(SOPOrderReturn sopOrderReturn, SOPOrderReturnLine chargeLine)
        {
            if (!sopOrderReturn.Lines.Contains(chargeLine))
            {
                sopOrderReturn.Lines.Add(chargeLine);
            }

            if (chargeLine.SOPOrderReturn.SOPOrderReturn != sopOrderReturn.SOPOrderReturn)
            {
                chargeLine.SOPOrderReturn = sopOrderReturn;
            }
        }

        /// <summary>
        /// Removing a line that has allocated stock, or that Sage would raise Ex20284Exception for,
        /// is allowed only for the duration of this call. Sage's RecordCancelledOrdLines setting is
        /// passed through to RemoveLine.
        /// </summary>
        private void RemoveSopOrderReturnLine(SOPOrderReturn sopOrderReturn, SOPOrderReturnLine currentLine)
        {
            AllowableWarnings.Add(currentLine, typeof(Ex20284Exception));
            AllowableWarnings.Add(currentLine, typeof(LineHasAllocatedStockException));

            // The line is removed from the order's Lines collection by RemoveLine.
            currentLine.RemoveLine(_sopSetting.RecordCancelledOrdLines);

            AllowableWarnings.Delete(currentLine, typeof(LineHasAllocatedStockException));
            AllowableWarnings.Delete(currentLine, typeof(Ex20284Exception));
        }

        /// <summary>
        /// Decides whether one item may update or delete a line of an existing document. Items
        /// without an operation become inserts and pass. Others must match exactly one Sage line.
        /// The matched line's id is stored in UniqueId so UpsertSageItemLine can find it again.
        /// </summary>
        private bool PreValidateSalesOrderItemForUpdateOrDelete(SOPOrderReturn sopOrderReturn, Item salesOrderItem, int? salesOrderItemIndex, StringBuilder itemLineStatusValidationMessageBuilder)
        {
            if (salesOrderItem.RecordOperation == RecordOperationEnum.NotSet)
            {
                salesOrderItem.RecordOperation = RecordOperationEnum.Insert;
            }

            if (salesOrderItem.RecordOperation == RecordOperationEnum.Insert)
            {
                return true;
            }

            var matchingSalesOrderItems = LookupExistingSopOrderReturnLines(sopOrderReturn, salesOrderItem);

            SOPOrderReturnLine matchingSalesOrderItem = null;

            // More than one match, for example two lines with the same Sku and no print sequence
            // number, is refused rather than guessing which line to change.
            if (matchingSalesOrderItems.Count > 1)
            {
                itemLineStatusValidationMessageBuilder.AppendFormat("found more than one {0} on the sales order, ",
                    GetFriendlyItemIdentifier(salesOrderItem, salesOrderItemIndex));
                return false;
            }

            matchingSalesOrderItem = matchingSalesOrderItems.First;

            if (matchingSalesOrderItem == null)
            {
                itemLineStatusValidationMessageBuilder.AppendFormat("failed to find {0} on the sales order, ",
                    GetFriendlyItemIdentifier(salesOrderItem, salesOrderItemIndex));
                return false;
            }

            // The Sage line id replaces any Sku-based identity. From here on the item is matched
            // only by UniqueId.
            salesOrderItem.UniqueId = matchingSalesOrderItem.SOPOrderReturnLine.ToString();

            // Every delete goes on to the delete rule.
            if (salesOrderItem.RecordOperation == RecordOperationEnum.Delete)
            {
                // Deletes are checked against the matched line's despatch and purchase order
                // state.
                return PreValidateSalesOrderItemForDelete(salesOrderItem, salesOrderItemIndex, matchingSalesOrderItem, itemLineStatusValidationMessageBuilder);
            }

            if (salesOrderItem.RecordOperation == RecordOperationEnum.Update)
            {
                // Any operation other than Delete or Update (which is neither Insert nor NotSet)
                // passes without further checks.
                return PreValidateSalesOrderItemForUpdate(salesOrderItem, salesOrderItemIndex, matchingSalesOrderItem, itemLineStatusValidationMessageBuilder);
            }

            return true;
        }

        /// <summary>
        /// Turns the item into a field-by-field update. Each ShouldSet flag is true only where the
        /// import differs from the Sage line, and fields left equal or unset are filled from Sage.
        /// It then refuses changes the line's invoice, despatch or purchase order state no longer
        /// permits.
        /// </summary>
        private bool PreValidateSalesOrderItemForUpdate(Item salesOrderItem, int? salesOrderItemIndex, SOPOrderReturnLine matchingSalesOrderItem, StringBuilder itemLineStatusValidationMessageBuilder)
        {
            var sopStandardItemLine = matchingSalesOrderItem as SOPStandardItemLine;

            // The Sku is compared after trimming and ignoring case. For example, " pen " against
            // "PEN" is equal, so the code is not set and the item's Sku becomes "PEN".
            salesOrderItem.ShouldSetCode = ShouldSetStringFieldOnSalesOrderItem(() => salesOrderItem.Sku, () => matchingSalesOrderItem.ItemCode, s => salesOrderItem.Sku = s);
            // Descriptions are compared exactly, so a difference only in case or trailing spaces
            // still updates the description.
            salesOrderItem.ShouldSetDescription = ShouldSetStringFieldOnSalesOrderItem(() => salesOrderItem.Description, () => matchingSalesOrderItem.LineDescription, s => salesOrderItem.Description = s, false, false);
            // Fulfilment methods are compared as enum names. The import value is first mapped
            // through GetFulfilmentMethod, which throws for unknown names.
            var matchingSalesOrderItemFulfilmentMethodString = matchingSalesOrderItem is SOPStandardItemLine ? (matchingSalesOrderItem as SOPStandardItemLine).FulfilmentMethod.ToString() : null;
            salesOrderItem.ShouldSetFulfilmentMethod = ShouldSetStringFieldOnSalesOrderItem(() => !string.IsNullOrWhiteSpace(salesOrderItem.FulfilmentMethod) ? GetFulfilmentMethod(salesOrderItem).ToString() : null, () => matchingSalesOrderItemFulfilmentMethodString, s => salesOrderItem.FulfilmentMethod = s);
            salesOrderItem.ShouldSetWarehouse = ShouldSetStringFieldOnSalesOrderItem(() => salesOrderItem.Location, () => sopStandardItemLine?.WarehouseItem?.Warehouse?.Name, s => salesOrderItem.Location = s);

            // if fulfillment method is to change in import data and fulfilment method is 'supplier to customer' there will be no warehouse selected so default to tick it here for updating lines and let it be set during update operation
            if (salesOrderItem.ShouldSetFulfilmentMethod.HasValueAndValueIsTrue() && sopStandardItemLine.FulfilmentMethod == SOPOrderFulfilmentMethodEnum.DirectToCustomer && !salesOrderItem.ShouldSetWarehouse.HasValueAndValueIsTrue())
            {
                // The warehouse is forced to be set and the location cleared, so the update step
                // picks a warehouse for the line when its fulfilment method changes.
                salesOrderItem.ShouldSetWarehouse = true;
                salesOrderItem.Location = null;
            }

            // Both unit comparisons pass null as the import value, so they always return false and
            // copy Sage's unit names onto the item. Units are never changed on update.
            salesOrderItem.ShouldSetUnitOfSale = ShouldSetStringFieldOnSalesOrderItem(() => null, () => sopStandardItemLine?.SellingUnit?.Unit?.Name, s => salesOrderItem.UnitOfSale = s);
            salesOrderItem.ShouldSetPricingUnit = ShouldSetStringFieldOnSalesOrderItem(() => null, () => sopStandardItemLine?.PricingUnit?.Unit?.Name, s => salesOrderItem.PricingUnit = s);
            // The discount amount is compared when no percentage is given, otherwise the
            // percentage. Only the chosen kind is checked.
            salesOrderItem.ShouldSetDiscount = salesOrderItem.UnitDiscountPercentage == null ? ShouldSetNumberFieldOnSalesOrderItem(() => salesOrderItem.UnitDiscountAmount?.ToString(), () => matchingSalesOrderItem.UnitDiscountValue.ToString(), s => salesOrderItem.UnitDiscountAmount = double.Parse(s)) : ShouldSetNumberFieldOnSalesOrderItem(() => salesOrderItem.UnitDiscountPercentage.Value.ToString(), () => matchingSalesOrderItem.UnitDiscountPercent.ToString(), s => salesOrderItem.UnitDiscountPercentage = double.Parse(s));
            salesOrderItem.ShouldSetQuantity = ShouldSetNumberFieldOnSalesOrderItem(() => salesOrderItem.QtyOrdered?.ToString(), () => matchingSalesOrderItem.LineQuantity.ToString(), s => salesOrderItem.QtyOrdered = double.Parse(s));
            // Updates never change a line's allocation. PopulateAndPostStockItem then keeps the
            // line's existing allocated quantity.
            salesOrderItem.ShouldSetAllocationQuantity = false;
            salesOrderItem.ShouldSetUnitPrice = ShouldSetNumberFieldOnSalesOrderItem(() => salesOrderItem.UnitPrice?.ToString(), () => matchingSalesOrderItem.UnitSellingPrice.ToString(), s => salesOrderItem.UnitPrice = double.Parse(s));
            salesOrderItem.ShouldSetUnitCost = ShouldSetNumberFieldOnSalesOrderItem(() => salesOrderItem.UnitCost?.ToString(), () => matchingSalesOrderItem.CostPrice.ToString(), s => salesOrderItem.UnitCost = decimal.Parse(s));
            salesOrderItem.ShouldSetTaxCode = ShouldSetNumberFieldOnSalesOrderItem(() => salesOrderItem.TaxCode?.ToString(), () => matchingSalesOrderItem.TaxCode.Code.ToString(), s => salesOrderItem.TaxCode = int.Parse(s));

            // With a nominal code given, all three parts are compared. The non-short-circuit |
            // makes every comparison run, so each part left equal is filled from Sage.
            if (!string.IsNullOrEmpty(salesOrderItem.NominalCode))
            {
                var shouldSetNominalCodeViaNominalCode = ShouldSetStringFieldOnSalesOrderItem(() => salesOrderItem.NominalCode, () => matchingSalesOrderItem.NominalAccountRef, s => salesOrderItem.NominalCode = s);
                var shouldSetNominalCodeViaCostCentre = ShouldSetStringFieldOnSalesOrderItem(() => salesOrderItem.CostCentre, () => matchingSalesOrderItem.NominalCostCentre, s => salesOrderItem.CostCentre = s);
                var shouldSetNominalCodeViaDepartment = ShouldSetStringFieldOnSalesOrderItem(() => salesOrderItem.Department, () => matchingSalesOrderItem.NominalDepartment, s => salesOrderItem.Department = s);
                salesOrderItem.ShouldSetNominalCode = shouldSetNominalCodeViaNominalCode | shouldSetNominalCodeViaCostCentre | shouldSetNominalCodeViaDepartment;
            }
            else
            {
                // Without a nominal code the line keeps its Sage nominal, and all three parts are
                // copied onto the item for the output.
                salesOrderItem.ShouldSetNominalCode = false;
                salesOrderItem.NominalCode = matchingSalesOrderItem.NominalAccountRef;
                salesOrderItem.CostCentre = matchingSalesOrderItem.NominalCostCentre;
                salesOrderItem.Department = matchingSalesOrderItem.NominalDepartment;
            }

            // Dates are compared by date part only. A missing import date is filled from the Sage
            // line.
            salesOrderItem.ShouldSetRequestedDeliveryDate = ShouldSetDateFieldOnSalesOrderItem(() => salesOrderItem.RequestedDeliveryDate, () => matchingSalesOrderItem.RequestedDeliveryDate, dt => salesOrderItem.RequestedDeliveryDate = dt);
            salesOrderItem.ShouldSetPromisedDeliveryDate = ShouldSetDateFieldOnSalesOrderItem(() => salesOrderItem.PromisedDeliveryDate, () => matchingSalesOrderItem.PromisedDeliveryDate, dt => salesOrderItem.PromisedDeliveryDate = dt);

            // Validate whether we can update or not based on whether we're trying to set fields normally only settable before we've invoiced or despatched on the original item
            if (salesOrderItem.IsSettingUpdateBeforeInvoiceFields)
            {
                // Fields that can only change before invoicing are refused outright on complete
                // lines or lines linked to a purchase order.
                if (matchingSalesOrderItem.IsComplete || matchingSalesOrderItem.HasPOPOrder)
                {
                    itemLineStatusValidationMessageBuilder.AppendFormat("{0} is not valid to update because the line in Sage is {1}, ", GetFriendlyItemIdentifier(salesOrderItem, salesOrderItemIndex), GetSopOrderReturnLineFriendlyStatus(matchingSalesOrderItem));
                    return false;
                }
            }

            // Only the first matching category is reported: invoiced lines with before-invoice
            // fields, then despatched lines with before-despatch fields, then any create-only
            // field whatever the line's quantities.
            var valid = true;

            string appendFriendlyErrorForUpdatingUpdateBeforeInvoiceFields = string.Empty;

            if (salesOrderItem.IsSettingUpdateBeforeInvoiceFields && matchingSalesOrderItem.InvoiceCreditQuantity > decimal.Zero)
            {
                appendFriendlyErrorForUpdatingUpdateBeforeInvoiceFields = salesOrderItem.GetSpecifiedUpdateBeforeInvoiceFields();
                valid = false;
            }
            else if (salesOrderItem.IsSettingUpdateBeforeDespatchFields && matchingSalesOrderItem.DespatchReceiptQuantity > decimal.Zero)
            {
                appendFriendlyErrorForUpdatingUpdateBeforeInvoiceFields = salesOrderItem.GetSpecifiedUpdateBeforeDespatchFields();
                valid = false;
            }
            else if (salesOrderItem.IsSettingCreateFields)
            {
                appendFriendlyErrorForUpdatingUpdateBeforeInvoiceFields = salesOrderItem.GetSpecifiedCreateFields();
                valid = false;
            }

            if (!valid)
            {
                itemLineStatusValidationMessageBuilder.AppendFormat("cannot update the {0} on {1} because the line in Sage is {2}, ", appendFriendlyErrorForUpdatingUpdateBeforeInvoiceFields, GetFriendlyItemIdentifier(salesOrderItem, salesOrderItemIndex), GetSopOrderReturnLineFriendlyStatus(matchingSalesOrderItem));
            }

            // The quantity cannot drop below what has already been despatched. For example, with 6
            // despatched, a new quantity of 4 fails and 6 or more passes.
            if (salesOrderItem.ShouldSetQuantity.HasValueAndValueIsTrue())
            {
                decimal quantity;

                if ((decimal.TryParse(salesOrderItem.QtyOrdered.HasValue ? salesOrderItem.QtyOrdered.Value.ToString() : null, out quantity)) && quantity < matchingSalesOrderItem.DespatchReceiptQuantity)
                {
                    valid = false;
                    itemLineStatusValidationMessageBuilder.AppendFormat("cannot reduce the Quantity to {0} on {1} as this is less than the amount already despatched/invoiced in Sage ({2}), ", quantity, GetFriendlyItemIdentifier(salesOrderItem, salesOrderItemIndex), matchingSalesOrderItem.DespatchReceiptQuantity);
                }
            }

            return valid;
        }

        /// <summary>
        /// Chooses the first state that applies, in this order: complete, partially invoiced, fully
        /// invoiced, partially despatched, fully despatched, on a purchase order, open. For
        /// example, 4 of 10 invoiced gives "partially invoiced".
        /// </summary>
        private string GetSopOrderReturnLineFriendlyStatus(SOPOrderReturnLine sopOrderReturnLine)
        {
            if (sopOrderReturnLine.IsComplete)
            {
                return "complete";
            }

            if (sopOrderReturnLine.InvoiceCreditQuantity > decimal.Zero && sopOrderReturnLine.InvoiceCreditQuantity != sopOrderReturnLine.LineQuantity)
            {
                return "partially invoiced";
            }

            if (sopOrderReturnLine.InvoiceCreditQuantity > decimal.Zero)
            {
                return "fully invoiced";
            }

            if (sopOrderReturnLine.DespatchReceiptQuantity > decimal.Zero && sopOrderReturnLine.DespatchReceiptQuantity != sopOrderReturnLine.LineQuantity)
            {
                return "partially despatched";
            }

            if (sopOrderReturnLine.DespatchReceiptQuantity > decimal.Zero)
            {
                return "fully despatched";
            }

            if (sopOrderReturnLine.HasPOPOrder)
            {
                return "on pop order";
            }

            return "open";
        }

        /// <summary>
        /// A line can be deleted only when nothing has been despatched and it is not linked to a
        /// purchase order. Allocated stock alone does not block it.
        /// </summary>
        private bool PreValidateSalesOrderItemForDelete(Item salesOrderItem, int? salesOrderItemIndex, SOPOrderReturnLine matchingSalesOrderItem, StringBuilder itemLineStatusValidationMessageBuilder)
        {
            if (matchingSalesOrderItem.DespatchReceiptQuantity == decimal.Zero && !matchingSalesOrderItem.HasPOPOrder)
            {
                return true;
            }

            itemLineStatusValidationMessageBuilder.AppendFormat("the {0} is not valid to delete because the line in Sage is {1}, ", GetFriendlyItemIdentifier(salesOrderItem, salesOrderItemIndex), GetSopOrderReturnLineFriendlyStatus(matchingSalesOrderItem));
            return false;
        }

        /// <summary>
        /// Finds candidate lines on the document: by UniqueId when it is set, otherwise by Sku plus
        /// PrintSequenceNumber when one is given. With neither, it returns null.
        /// </summary>
        private SOPOrderReturnLines LookupExistingSopOrderReturnLines(SOPOrderReturn sopOrderReturn, Item salesOrderItem)
        {
            SOPOrderReturnLines matchingSalesOrderItems = null;

            if (!string.IsNullOrWhiteSpace(salesOrderItem.UniqueId))
            {
                matchingSalesOrderItems = GeneralHelper.ApplyFilters(() => new SOPOrderReturnLines(), sopOrderReturn.Lines, new Filter("SOPOrderReturnLine", salesOrderItem.UniqueId));
            }
            else if (!string.IsNullOrWhiteSpace(salesOrderItem.Sku))
            {
                var filters = new List<Filter>();
                filters.Add(new Filter("ItemCode", salesOrderItem.Sku));

                // Could be set to 0
                if (!string.IsNullOrWhiteSpace(salesOrderItem.PrintSequenceNumber?.ToString()))
                {
                    // A print sequence number of 0 is still used, because the check is on its text
                    // form and "0" is not blank.
                    filters.Add(new Filter("PrintSequenceNumber", salesOrderItem.PrintSequenceNumber.Value));
                }

                matchingSalesOrderItems = GeneralHelper.ApplyFilters(() => new SOPOrderReturnLines(), sopOrderReturn.Lines, filters);
            }

            return matchingSalesOrderItems;
        }

        /// <summary>
        /// Returns true only when Sage has a value, the import gave a non-empty one (or empty is
        /// allowed) and the two differ. In every other case the Sage value, trimmed when trimming
        /// is on, is written back to the item and the field is left alone.
        /// </summary>
        private bool ShouldSetStringFieldOnSalesOrderItem(Func<string> getQuaberiaItemString, Func<string> getSageItemString, Action<string> setQuaberiaItemString, bool ignoreTrailingSpaces = true, bool ignoreCase = true, bool allowEmpty = false)
        {
            var sageString = getSageItemString();

            if (sageString != null)
            {
                var quaberiaItemString = getQuaberiaItemString();

                var quaberiaStringSpecified = quaberiaItemString != null;

                if (quaberiaItemString == null)
                {
                    quaberiaItemString = string.Empty;
                }

                if (ignoreTrailingSpaces)
                {
                    quaberiaItemString = quaberiaItemString.Trim();
                    sageString = sageString.Trim();
                }

                // A null import value counts as not specified, so it never triggers an update,
                // even when allowEmpty is true.
                if (quaberiaStringSpecified && (!string.IsNullOrEmpty(quaberiaItemString) | allowEmpty))
                {
                    if (!quaberiaItemString.Equals(sageString, ignoreCase ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture))
                    {
                        return true;
                    }
                }
            }

            setQuaberiaItemString(sageString);
            return false;
        }

        /// <summary>
        /// Compares both values as decimals. For example, "5" against "5.00000" is equal. If either
        /// side does not parse, or they match, the Sage value is written back through the setter
        /// and false is returned.
        /// </summary>
        private bool ShouldSetNumberFieldOnSalesOrderItem(Func<string> getQuaberiaItemNumberAsString, Func<string> getSageItemNumberAsString, Action<string> setQuaberiaItemNumberAsString)
        {
            var quaberiaItemNumberAsString = getQuaberiaItemNumberAsString();
            var sageItemNumberAsString = getSageItemNumberAsString();
            decimal quaberiaItemNumber, sageItemNumber;

            if (decimal.TryParse(quaberiaItemNumberAsString, out quaberiaItemNumber) && decimal.TryParse(sageItemNumberAsString, out sageItemNumber) && !quaberiaItemNumber.Equals(sageItemNumber))
            {
                return true;
            }

            setQuaberiaItemNumberAsString(sageItemNumberAsString);
            return false;
        }

        /// <summary>
        /// True only when the import gives a date whose date part differs from Sage's. Otherwise
        /// Sage's date, including its time, is written back to the item.
        /// </summary>
        private bool ShouldSetDateFieldOnSalesOrderItem(Func<DateTime?> getQuaberiaItemNullableDateTime, Func<DateTime> getSageItemDateTime, Action<DateTime> setQuaberiaItemDateTime)
        {
            var quaberiaItemNullableDateTime = getQuaberiaItemNullableDateTime();
            var sageItemDateTime = getSageItemDateTime();

            if (quaberiaItemNullableDateTime.HasValue)
            {
                if (quaberiaItemNullableDateTime.Value.Date != sageItemDateTime.Date)
                {
                    return true;
                }
            }

            setQuaberiaItemDateTime(sageItemDateTime);
            return false;
        }

        /// <summary>
        /// Copies an input contact onto the document's own delivery address and stops it using the
        /// invoice address. The contact name falls back to the full name. City, county and country
        /// name are copied only when segmented addresses are enabled.
        /// </summary>
        private void ContactToDelAddress(SOPOrderReturn sopOrderReturn, Contact contact)
        {
            sopOrderReturn.UseInvoiceAddress = false;
            sopOrderReturn.SOPDocDelAddress.PostalName = contact.GetCompany();
            sopOrderReturn.SOPDocDelAddress.AddressLine1 = contact.Address1;
            sopOrderReturn.SOPDocDelAddress.AddressLine2 = contact.Address2;
            sopOrderReturn.SOPDocDelAddress.AddressLine3 = contact.Address3;
            sopOrderReturn.SOPDocDelAddress.AddressLine4 = contact.Address4;
            sopOrderReturn.SOPDocDelAddress.PostCode = contact.Postcode;
            sopOrderReturn.SOPDocDelAddress.Contact = contact.ContactName ?? contact.FullName;
            sopOrderReturn.SOPDocDelAddress.TelephoneNo = contact.Telephone;
            sopOrderReturn.SOPDocDelAddress.FaxNo = contact.Fax;
            sopOrderReturn.SOPDocDelAddress.EmailAddress = contact.Email;
            sopOrderReturn.SOPDocDelAddress.CountryCode =
                CountryCodeFactory.Factory.Fetch(contact.Country) ?? CountryCodeFactory.Factory.Fetch("");
            if (_segmentedAddressesEnabled)
            {
                sopOrderReturn.SOPDocDelAddress.City = contact.Town;
                sopOrderReturn.SOPDocDelAddress.County = contact.County;
                sopOrderReturn.SOPDocDelAddress.Country = contact.CountryName;
            }
        }

        /// <summary>
        /// Runs every header and line check and logs each problem on the record, so one pass
        /// reports all of them. It also changes the record: it resolves the account reference,
        /// fills in or drops addresses, normalises country codes and marks carriage as a charge
        /// line. It returns false when any check failed.
        /// </summary>
        private bool PreValidateSalesOrder(SalesOrder salesOrder, SOPOrderReturn sopOrderReturn)
        {
            bool rtnVal = true;

            if (null == salesOrder.Errors)
                salesOrder.Errors = new ErrorCollection();

            if (sopOrderReturn != null)
            {
                // A cancellation of an existing document skips every other check. The record is
                // handled by the cancel branch in RunSageImportInternal.
                if (salesOrder.Status == DocumentStatusType.Cancelled.ToString())
                {
                    // It's going to be cancelled so skip further pre validation
                    return rtnVal;
                }
            }

            Trader customer = null;
            string errorHolder = string.Empty;
            try
            {
                var checkCustomerOnHold = true;

                // An update that names no customer uses the document's own customer and skips the
                // on-hold check, since that account already has the order.
                if (salesOrder.AccountReference == null && salesOrder.CustomerId == null && sopOrderReturn != null)
                {
                    salesOrder.AccountReference = sopOrderReturn.Customer.Reference;
                    checkCustomerOnHold = false;
                }

                // The reference is resolved through CustomerHelper using the task's reference
                // generation and match settings. The result may differ from the input value.
                salesOrder.AccountReference = CustomerHelper.GetAccountReference(Company.MMSApp, Parent.Id, salesOrder.GetCustomer(), AutoGenerateAccountReferences, MatchFields, _sageAutoGenerateCustomerReferencesEnabled, Parent.Log);

                customer = SalesModuleFactory.Factory.Fetch().Customers[salesOrder.AccountReference];

                // A missing customer is an error only when no reference was produced and Sage does
                // not generate references, or when a reference was produced but Auto Create
                // Accounts is off.
                if (customer == null)
                {
                    if (string.IsNullOrEmpty(salesOrder.AccountReference))
                    {
                        if (!_sageAutoGenerateCustomerReferencesEnabled)
                        {
                            errorHolder = "A customer account reference was not provided and Auto Generate Account References is switched off in both Quaberia and Sage";
                        }
                    }
                    else if (!AutoCreateAccounts)
                    {
                        errorHolder = $"A customer with account reference '{salesOrder.AccountReference}' could not be found and Auto Create Accounts is switched off.";
                    }
                }

                else if (checkCustomerOnHold == true && customer.OnHold == true)
                {
                    // A hold blocks the order unless the record gives an on-hold process other
                    // than AsSage.
                    if (!(salesOrder.CustomerOnHoldProcess.HasValue && salesOrder.CustomerOnHoldProcess.Value != CustomerOnHoldProcessEnum.AsSage))
                    {
                        // A customer on hold blocks the order unless the record asks for an
                        // on-hold process other than AsSage.
                        errorHolder = $"The customer with Code '{salesOrder.AccountReference}' is on hold in Sage, orders cannot be processed for this customer.";
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while resolving or fetching the customer becomes the error message,
                // so the record fails instead of stopping the run.
                errorHolder = ex.Message;
            }
            
            if (!string.IsNullOrEmpty(errorHolder))
            {
                LogError(salesOrder, errorHolder);
                rtnVal = false;
            }

            // The task's default warehouse is checked on every record. An invalid one fails every
            // order, even those that name their own warehouse.
            if (!string.IsNullOrEmpty((string)DefaultWarehouse) && !StockHelper.WarehouseValid((string)DefaultWarehouse))
            {
                rtnVal = false;
                string msg = $"The default warehouse provided is invalid, '{DefaultWarehouse}'";
                LogError(salesOrder, msg);
            }

            if (string.IsNullOrEmpty(salesOrder.SalesOrderDeliveryAddress.Address1) && customer != null && 
                CustomerHelper.HasDefaultDeliveryAddress(customer.TradingAccountID,Company.MMSApp, out var defaultCustDeliveryAddress))
            {
                // Apply default delivery address
                salesOrder.SalesOrderDeliveryAddress.Company = defaultCustDeliveryAddress.PostalName;
                // With no delivery address line in the input, the customer's default delivery
                // address from Sage is copied onto the record field by field.
                salesOrder.SalesOrderDeliveryAddress.Address1 = defaultCustDeliveryAddress.AddressLine1;
                salesOrder.SalesOrderDeliveryAddress.Address2 = defaultCustDeliveryAddress.AddressLine2;
                salesOrder.SalesOrderDeliveryAddress.Address3 = defaultCustDeliveryAddress.AddressLine3;
                salesOrder.SalesOrderDeliveryAddress.Address4 = defaultCustDeliveryAddress.AddressLine4;

                if (_segmentedAddressesEnabled)
                {
                    salesOrder.SalesOrderDeliveryAddress.Town = defaultCustDeliveryAddress.City;
                    salesOrder.SalesOrderDeliveryAddress.County = defaultCustDeliveryAddress.County;
                    salesOrder.SalesOrderDeliveryAddress.CountryName = defaultCustDeliveryAddress.Country;

                }
                else
                {
                    // Without segmented addresses the town, county and country name are cleared,
                    // because the unsegmented Sage address has no such fields.
                    salesOrder.SalesOrderDeliveryAddress.Town = null;
                    salesOrder.SalesOrderDeliveryAddress.County = null;
                    salesOrder.SalesOrderDeliveryAddress.CountryName = null;
                }

                salesOrder.SalesOrderDeliveryAddress.Postcode = defaultCustDeliveryAddress.PostCode;
                salesOrder.SalesOrderDeliveryAddress.Country = defaultCustDeliveryAddress.CountryCode.Code;
                salesOrder.SalesOrderDeliveryAddress.ContactName = defaultCustDeliveryAddress.Contact;
                salesOrder.SalesOrderDeliveryAddress.Email = defaultCustDeliveryAddress.EmailAddress;
                salesOrder.SalesOrderDeliveryAddress.Telephone = defaultCustDeliveryAddress.TelephoneNo;
                salesOrder.SalesOrderDeliveryAddress.Fax = defaultCustDeliveryAddress.FaxNo;
            }
            else if (string.IsNullOrEmpty(salesOrder.SalesOrderDeliveryAddress.Address1) && !string.IsNullOrEmpty(salesOrder.SalesOrderAddress.Address1))
            {
                // Otherwise the invoice address is used. This assigns the same Contact object, so
                // later changes to the delivery address also change the invoice address.
                salesOrder.SalesOrderDeliveryAddress = salesOrder.SalesOrderAddress;
            }

            if (!string.IsNullOrEmpty(salesOrder.SalesOrderDeliveryAddress.Address1))
            {
                // The country is resolved through GeneralHelper.GetCountryCode. A match replaces
                // the input value with Sage's code and name. No match only logs a warning.
                CountryCode country = GeneralHelper.GetCountryCode(salesOrder.SalesOrderDeliveryAddress.Country);

                if (country == null)
                {
                    var msg =
                        $"The Country '{salesOrder.SalesOrderDeliveryAddress.Country}', specified on the SalesOrderDeliveryAddress could not be resolved against a country code in Sage. N.B. If AddressLine1 was not populated on the SalesOrderDeliveryAddress but was on the SalesOrderAddress then this is the address that will be imported on the sales order.";
                    LogWarning(salesOrder, msg);
                }
                else
                {
                    salesOrder.SalesOrderDeliveryAddress.Country = country.Code;
                    salesOrder.SalesOrderDeliveryAddress.CountryName = country.Name;
                }
            }
            else
            {
                // With no first address line anywhere, both addresses are dropped.
                // RunSageImportInternal then uses the customer's main address.
                salesOrder.SalesOrderAddress = null;
                salesOrder.SalesOrderDeliveryAddress = null;
            }

            if (ValidateDeliveryDates)
            {
                if (IsDateInPast(salesOrder.RequestedDeliveryDate))
                {
                    var msg =
                        $"The RequestedDeliveryDate '{salesOrder.RequestedDeliveryDate.Value}', specified on the SalesOrder is in the past.";
                    LogError(salesOrder, msg);

                    rtnVal = false;
                }

                if (IsDateInPast(salesOrder.PromisedDeliveryDate))
                {
                    var msg =
                        $"The PromisedDeliveryDate '{salesOrder.PromisedDeliveryDate.Value}', specified on the SalesOrder is in the past.";
                    LogError(salesOrder, msg);

                    rtnVal = false;
                }
            }

            // The traceable balance is rebuilt for this order, so every line using the same stock
            // item and batch draws from one running total.
            _traceableQuantityAvailable = new Dictionary<string, decimal>();

            var itemIndex = 0;

            foreach (Item salesOrderItem in salesOrder.SalesOrderItems)
            {
                PreValidateSalesOrderItem(ref salesOrder, salesOrderItem, ref rtnVal, itemIndex++);
            }

            _traceableQuantityAvailable.Clear();
            _traceableQuantityAvailable = null;

            var carriage = salesOrder.Carriage;

            if (carriage != null)
            {
                if (carriage.QtyOrdered != null)
                {
                    if (carriage.QtyOrdered > 0)
                    {
                        carriage.Type = ItemType.ChargeLine;
                        // Carriage is checked only when its quantity is above zero. It gets no
                        // index, so its messages refer to the Carriage node.
                        PreValidateSalesOrderItem(ref salesOrder, carriage, ref rtnVal);
                    }
                }
            }

            return rtnVal;
        }

        /// <summary>
        /// Checks a single line by type, then its nominal code, quantity and, when enabled,
        /// delivery dates. Problems are logged on the line and the order and clear rtnVal. Delete
        /// lines are skipped because they only need to match an existing Sage line.
        /// </summary>
        private void PreValidateSalesOrderItem(ref SalesOrder salesOrder, Item item, ref bool rtnVal, int? itemIndex = null)
        {
            if (item.RecordOperation == RecordOperationEnum.Delete)
            {
                return;
            }

            switch (item.Type)
            {
                case ItemType.StockItem:
                    // The required field depends on ProductLookup. With barcode lookup a line
                    // without a Barcode fails, even if it has a Sku.
                    if ((!UsingBarcode && string.IsNullOrEmpty(item.Sku)) || (UsingBarcode && string.IsNullOrEmpty(item.Barcode)))
                    {
                        var term = UsingBarcode ? "Barcode" : "Sku";
                        LogError(salesOrder, item, itemIndex, $"No {term} has been provided, this is required to identify the product.", "Pre-Validation");
                        rtnVal = false;
                    }
                    else if (!AutoCreateProducts)
                    {
                        // The product and its warehouse are checked only when products will not be
                        // auto-created. With auto-create on, a missing product is created later in
                        // SetStockItem.
                        var stockItems = new StockItems();
                        stockItems.Query.Filters.Clear();

                        if (UsingBarcode)
                        {
                            stockItems.Query.Filters.Add(new Filter("Barcode", item.Barcode));
                        }
                        else
                        {
                            stockItems.Query.Filters.Add(new Filter("Code", item.Sku));
                        }

                        stockItems.Query.Find();

                        if (stockItems.First == null)
                        {
                            LogError(salesOrder, item, itemIndex, "The product does not exist in Sage 200 and Auto Create Products is not enabled.", "Pre-Validation");
                            rtnVal = false;
                        }
                        else if (!string.IsNullOrEmpty(item.Location) && GetWarehouseForStockItem(stockItems.First, item.Location) == null)
                        {
                            LogError(salesOrder, item, itemIndex, $"The warehouse with name '{item.Location}' is not associated with the product in Sage 200.", "Pre-Validation");
                            rtnVal = false;
                        }
                    }

                    // check Batches and valid IdentificationNo values (match on StockItemDbKey and IdentificationNo.
                    var stockItem = GetStockItem(item.Sku);

                    if (null != stockItem)
                    {
                        foreach (var itemBatch in item?.Batches?.BatchCollection ?? new BatchCollection())
                        {
                            if (!string.IsNullOrEmpty(itemBatch.IdentificationNo))
                            {
                                // Marks the item as carrying batch or serial numbers as soon as
                                // one has an IdentificationNo.
                                item.Batches.BatchesProvided = true;

                                // check the stock item is marked for traceability.
                                if (stockItem.TraceableType == TraceableTypeEnum.NotTraceable)
                                {
                                    LogError(salesOrder, item, itemIndex, "One or more batch/serial entries were specified but the product isn't set up in Sage to use traceability.", "Pre-Validation");
                                    rtnVal = false;
                                    break;
                                }
                                else
                                {
                                    // For example, Sku "pen" with batch "b7" gives the key
                                    // "PEN-B7". Case differences between lines therefore share one
                                    // balance.
                                    string dictionaryKey = item.Sku.ToUpper() + "-" + itemBatch.IdentificationNo.ToUpper();
                                    decimal quantityAvailable = decimal.Zero;

                                    if (!_traceableQuantityAvailable.ContainsKey(dictionaryKey))
                                    {
                                        //get total of all batches with Identification number and stock item that fit criteria
                                        foreach (TraceableItem traceableItem in GetTraceableItems(stockItem.PrimaryKey.Value, itemBatch.IdentificationNo))
                                        {
                                            // The first use of a key sums, over the matching
                                            // traceable rows, goods in minus goods out, reserved
                                            // and allocated quantities. Later lines reuse the
                                            // reduced balance from the dictionary.
                                            quantityAvailable += traceableItem.GoodsInQuantity - (traceableItem.GoodsOutQuantity + traceableItem.QuantityReserved + traceableItem.AllocatedQuantity);
                                        }
                                    }
                                    else
                                    {
                                        quantityAvailable = _traceableQuantityAvailable[dictionaryKey];
                                    }

                                    if (itemBatch.Quantity > quantityAvailable)
                                    {
                                        LogError(salesOrder, item, itemIndex, $"The quantity specified for batch/serial with identification no {itemBatch.IdentificationNo.ToUpper()} would take the traceable quantity below the total available.", "Pre-Validation");
                                        rtnVal = false;
                                    }

                                    //easy way to keep track of the left overs for any other batches using same stock item & identification no
                                    quantityAvailable -= itemBatch.Quantity;
                                    // For example, with 10 available, a first line of 6 passes and
                                    // leaves 4. A second line of 5 on the same batch fails and
                                    // leaves -1.
                                    _traceableQuantityAvailable[dictionaryKey] = quantityAvailable;
                                }
                            }
                        }
                    }
                    else if (null == stockItem && null != item)
                    {
                        // checks to avoid errors on delete codepath that may also end up executing this code
                        if ((item.Batches?.BatchCollection?.Count ?? 0) > 0)
                        {
                            // Batches on a product that does not exist in Sage cannot be matched
                            // to any stock, so they fail the line.
                            LogError(salesOrder, item, itemIndex, "One or more batch/serial entries were provided in the input but the stock item isn't set up in Sage and so would not have any batch/serial entries available.", "Pre-Validation");
                            rtnVal = false;
                        }
                    }
                    break;
                case ItemType.ChargeLine:
                    // Charge lines take their description from the item's Name, overwriting any
                    // description given.
                    item.Description = item.Name;

                    if (string.IsNullOrEmpty(item.Sku))
                    {
                        LogError(salesOrder, item, itemIndex, "No Sku has been provided, this is a required field for this type of item.", "Pre-Validation");
                        rtnVal = false;
                    }
                    else
                    {
                        // The additional charge must already exist in Sage. Charges are never
                        // created automatically.
                        var addCharges = new SOPAdditionalCharges();
                        addCharges.Query.Filters.Add(new Filter("Code", item.Sku));
                        addCharges.Query.Find();

                        if (addCharges.First == null)
                        {
                            LogError(salesOrder, item, itemIndex, "The additional charge does not exist in Sage 200.", "Pre-Validation");
                            rtnVal = false;
                        }
                    }

                    break;
                case ItemType.Service:
                    if (string.IsNullOrEmpty(item.Sku))
                    {
                        LogError(salesOrder, item, itemIndex, "No Sku has been specified, this is required to identify the item.", "Pre-Validation");
                        rtnVal = false;
                    }

                    break;
                case ItemType.FreeText:
                case ItemType.CommentLine:
                    // Text and comment lines need either Text or Description. Both fields are
                    // accepted because the line setters use Text first and Description as the
                    // fallback.
                    if (string.IsNullOrEmpty(item.Text) && string.IsNullOrEmpty(item.Description))
                    {
                        LogError(salesOrder, item, itemIndex, "No Text or Description has been specified, you must provide a value in one of these fields for this type of item line.", "Pre-Validation");
                        rtnVal = false;
                    }
                    break;
            }

            if (item.Type != ItemType.CommentLine)
            {
                if (!string.IsNullOrEmpty(item.NominalCode))
                {
                    // A nominal code is valid only when the code, cost centre and department
                    // together exist as one nominal specification in Sage.
                    var nominalSpec = GeneralHelper.GetNominalSpecification(Company.MMSApp, item.NominalCode, item.CostCentre, item.Department);

                    if (null == nominalSpec)
                    {
                        var msg = $"The specified nominal specification '{item.NominalCode}/{item.CostCentre ?? string.Empty}/{item.Department ?? string.Empty}' does not exist in Sage 200.";
                        LogError(salesOrder, item, itemIndex, msg, "Pre-Validation");
                        rtnVal = false;
                    }
                }

                // Every line except comments needs a quantity.
                if (!item.QtyOrdered.HasValue)
                {
                    var msg = $"No QtyOrdered was specified, this is required for this type of item.";
                    LogError(salesOrder, item, itemIndex, msg, "Pre-Validation");
                    rtnVal = false;
                }

                // Free text lines may have negative quantities
                if (item.Type != ItemType.FreeText)
                {
                    if (item.QtyOrdered != null)
                    {
                        // Zero is rejected as well as negative values, although the message speaks
                        // only of negative quantities.
                        if (item.QtyOrdered <= 0)
                        {
                            var msg = $"A negative QtyOrdered was specified, only positive values are supported for the specified item type.";
                            LogError(salesOrder, item, itemIndex, msg, "Pre-Validation");
                            rtnVal = false;
                        }
                    }
                }
            }

            // Charge and comment lines have no delivery dates of their own, so only the other line
            // types are checked.
            if (ValidateDeliveryDates && item.Type != ItemType.ChargeLine && item.Type != ItemType.CommentLine)
            {
                if (IsDateInPast(item.RequestedDeliveryDate))
                {
                    var msg =
                        $"The RequestedDeliveryDate '{item.RequestedDeliveryDate.Value}' is invalid as the provided date is in the past and the Validate Delivery Dates option was specified.";
                    LogError(salesOrder, item, itemIndex, msg, "Pre-Validation");

                    rtnVal = false;
                }

                if (IsDateInPast(item.PromisedDeliveryDate))
                {
                    var msg =
                        $"The PromisedDeliveryDate '{item.PromisedDeliveryDate.Value}' is invalid as the provided date is in the past and the Validate Delivery Dates option was specified.";
                    LogError(salesOrder, item, itemIndex, msg, "Pre-Validation");

                    rtnVal = false;
                }
            }
        }

        /// <summary>
        /// Logs a line error to the task log, adds the full message to the line and adds a shorter
        /// message to the order that points at the line.
        /// </summary>
        private void LogError(SalesOrder salesOrder, Item item, int? itemIndex, string errorMessage,
            string errorName = "Import Error")
        {
            _log.Error($"Error processing {GetFriendlyItemIdentifier(item, itemIndex)} on {GetFriendlyRecordIdentifier(salesOrder)}: {errorMessage}");

            item.Errors.Add(new Error(errorName, errorMessage));

            salesOrder.Errors.Add(new Error(errorName,
                $"Error processing {GetFriendlyItemIdentifier(item, itemIndex)}"));
        }

        /// <summary>
        /// Looks up a stock item by exact code and returns the first match or null.
        /// </summary>
        private StockItem GetStockItem(string sku)
        {
            var stockItems = new StockItems();
            stockItems.Query.Filters.Add(new Filter("Code", sku));
            stockItems.Query.Find();

            var rtnVal = stockItems.First;

            stockItems.Query = null;

            return rtnVal;
        }

        /// <summary>
        /// Builds a query for the traceable rows of one stock item and batch/serial number, limited
        /// to rows with GoodsInQuantity above GoodsOutQuantity. BoundParameter is turned off on
        /// that filter, which names the second column.
        /// </summary>
        private TraceableItems GetTraceableItems(object sageStockItemDbKey, string identificationNo)
        {
            var traceableItems = new TraceableItems();
            traceableItems.Query.Filters.Add(new Filter("StockItemDbKey", sageStockItemDbKey));
            traceableItems.Query.Filters.Add(new Filter("IdentificationNo", identificationNo));
            traceableItems.Query.Filters.Add(new Filter("GoodsInQuantity", FilterOperator.GreaterThan,
                "GoodsOutQuantity") {BoundParameter = false});

            return traceableItems;
        }

        /// <summary>
        /// Compares date parts only, against the local current date. For example, any time on
        /// today's date is not past. Null is never past.
        /// </summary>
        private bool IsDateInPast(DateTime? date)
        {
            if (date.HasValue)
            {
                return date.Value.Date < DateTime.Now.Date;
            }

            return false;
        }

        /// <summary>
        /// Fills QtyAllocated and QtyDespatched on each input line from its Sage line, matching by
        /// UniqueId ignoring case. Items without a UniqueId are left as they are.
        /// </summary>
        private void UpdateQuantityAllocatedDespatchedOnSalesOrder(SalesOrder zso, SOPOrderReturn sop)
        {
            foreach (SOPOrderReturnLine line in sop.Lines)
            {
                foreach (Item item in zso.SalesOrderItems)
                {
                    if (!string.IsNullOrEmpty(line.SOPOrderReturnLine.ToString()) &&
                        !string.IsNullOrEmpty(item.UniqueId) &&
                        item.UniqueId.ToUpper() == line.SOPOrderReturnLine.ToString().ToUpper())
                    {
                        item.QtyAllocated = 0.0;
                        foreach (SOPAllocationLine allocLine in line.SOPAllocationLines)
                        {
                            // Allocated quantity is the sum over all allocation lines, since one
                            // order line can be allocated in several parts.
                            item.QtyAllocated += (double) allocLine.AllocatedQuantity;
                        }

                        item.QtyDespatched = (double) line.DespatchReceiptQuantity;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Records an immediate payment on a sales order. It only works for base currency accounts
        /// and needs a Sage payment method named exactly as the PaymentRef. A missing method throws
        /// and fails the order.
        /// </summary>
        private void SetPaymentMethod(SOPOrder sopOrder, SalesOrder order)
        {
            if (sopOrder.Customer.CustomerAccount.Currency.ThisIsBaseCurrency)
            {
                SOPPaymentMethods sopPaymentMethods = null;
                sopPaymentMethods = new SOPPaymentMethods(false);
                sopPaymentMethods.Query.Filters.Clear();
                sopPaymentMethods.Query.Filters.Add(new Filter("Name", order.PaymentRef));
                sopPaymentMethods.Query.Find();

                if (sopPaymentMethods.First != null)
                {
                    AllowableWarnings.Add(sopOrder, typeof(OrderHasAssociatedFullPaymentException));

                    sopOrder.PaymentMethod = sopPaymentMethods.First;
                    // The second reference is used when present, otherwise the payment method
                    // reference itself.
                    sopOrder.PaymentReference = order.PaymentSecondRef ?? order.PaymentRef;
                    // For example, a payment of 50 against a gross value of 120 is Partial, and
                    // 120 or more is Full.
                    sopOrder.PaymentType = (decimal) order.PaymentAmount.Value < sopOrder.TotalGrossValue
                        ? SOPOrderPaymentTypeEnum.Partial
                        : SOPOrderPaymentTypeEnum.Full;
                    sopOrder.PaymentValue = (decimal) order.PaymentAmount.Value;
                    sopOrder.PaymentWithOrder = true;
                    sopOrder.InvoicePaymentImmediately = InvoicePayments;

                    AllowableWarnings.Delete(sopOrder, typeof(OrderHasAssociatedFullPaymentException));
                }
                else
                {
                    throw new Exception($"Payment method not found, please add {order.PaymentRef} as a Payment method within Sage.");
                }
            }
            else
            {
                LogWarning(order, "Unable to set payment, account is not in base currency.");
            }
        }

        /// <summary>
        /// Each non-empty note among the three becomes its own comment line, in order.
        /// </summary>
        private void AddNotes(SOPOrderReturn sopOrder, SalesOrder salesOrder)
        {
            if (!string.IsNullOrEmpty(salesOrder.Notes1))
            {
                AddNote(sopOrder, salesOrder.Notes1);
            }

            if (!string.IsNullOrEmpty(salesOrder.Notes2))
            {
                AddNote(sopOrder, salesOrder.Notes2);
            }

            if (!string.IsNullOrEmpty(salesOrder.Notes3))
            {
                AddNote(sopOrder, salesOrder.Notes3);
            }
        }

        /// <summary>
        /// Posts a comment line in its own transaction and only then adds it to the document's
        /// Lines. On failure the line is detached and removed before the error is rethrown.
        /// </summary>
        private void AddNote(SOPOrderReturn sopOrder, string note)
        {
            SOPCommentLine comment = null;

            try
            {
                comment = new SOPCommentLine();
                comment.SOPOrderReturn = sopOrder;
                comment.ItemDescription = note;

                using (var transaction = new PersistentObjectTransaction())
                {
                    comment.Post();

                    transaction.Commit();
                }

                sopOrder.Lines.Add(comment);
            }
            catch
            {
                if (null != comment)
                {
                    comment.SOPOrderReturn = null;

                    if (null != sopOrder && null != sopOrder.Lines && sopOrder.Lines.Contains(comment))
                        sopOrder.Lines.Remove(comment);
                }

                throw;
            }
        }

        /// <summary>
        /// Returns the Sage line to work on for an item. Updates and deletes with a UniqueId get
        /// the matching line instance from the document's own Lines. Anything else gets a new line
        /// of the type that fits the item, with isNew set to true.
        /// </summary>
        private SOPOrderReturnLine UpsertSageItemLine(SOPOrderReturn sopOrderReturn, Item item, out bool isNew)
        {
            isNew = false;

            // Are we upserting the item?
            if (item.IsUpdate() || item.RecordOperation == RecordOperationEnum.Delete)
            {
                // Do we have a way of finding the item we wish to update?
                if (!string.IsNullOrWhiteSpace(item.UniqueId))
                {
                    // Lookup goes through LookupExistingSopOrderReturnLines, which matches by
                    // UniqueId because that is set here.
                    var matchingSalesOrderItems = LookupExistingSopOrderReturnLines(sopOrderReturn, item);

                    if (item.RecordOperation != RecordOperationEnum.Insert)
                    {
                        if (matchingSalesOrderItems == null || matchingSalesOrderItems.Count == 0)
                        {
                            throw new Exception($"The operation type of {item.RecordOperation} was specified which requires an existing item on the sales order, but no matching item was found.");
                        }
                    }

                    if (matchingSalesOrderItems != null && matchingSalesOrderItems.Count > 1)
                    {
                        throw new Exception($"The operation type of {item.RecordOperation} was specified which requires a single matching item on the sales order, but multiple matching items were found.");
                    }

                    // Exactly 1 match, we cannot trust item index.
                    if (matchingSalesOrderItems != null && matchingSalesOrderItems.Count == 1)
                    {
                        // The matching line is taken from the document's Lines, not the filtered
                        // result, so changes are made to the instance the document will save.
                        foreach (SOPOrderReturnLine line in sopOrderReturn.Lines)
                        {
                            if (line.SOPOrderReturnLine == matchingSalesOrderItems.First.SOPOrderReturnLine)
                            {
                                return line;
                            }
                        }
                    }
                }
            }

            // Reached for inserts, and for updates with no UniqueId or whose match was not found
            // in Lines. All of them get a fresh line.
            isNew = true;

            // The item is new.
            switch (item.Type)
            {
                // Stock and service items both become standard item lines. SetServiceItem tells
                // them apart later by setting the stock item type.
                case ItemType.INVALID:
                    throw new Exception("Invalid item type.");
                case ItemType.StockItem:
                    //The default order line is now a normal order line with no values set for the default values.
                    return new SOPStandardItemLine();
                case ItemType.Service:
                    return new SOPStandardItemLine();
                case ItemType.FreeText:
                    return new SOPFreeTextLine();
                case ItemType.CommentLine:
                    return new SOPCommentLine();
                case ItemType.ChargeLine:
                    return new SOPAdditionalChargeLine();
                default:
                    throw new Exception("Unknown item type.");
            }
        }

        /// <summary>
        /// Writes the record's lines into the document. In Replace mode every existing line is
        /// removed first. Each non-delete item is then created or fetched, filled by the setter for
        /// its type and saved. A failure cancels a new line and rethrows with the item named.
        /// </summary>
        private void UpsertItems(SalesOrder salesOrder, SOPOrderReturn sopOrder, SOPLedger sopLedger, Sage.Accounting.Application mmsApp)
        {
            // If the SalesOrderItems operation is set to Replace then we must remove all lines.
            if (salesOrder.SalesOrderItemsOperation == CollectionOperationEnum.Replace)
            {
                // The index stays at zero. Each pass removes the first line, since RemoveLine
                // takes it out of Lines, so the loop ends once Lines is empty.
                var index = 0;
                while (index < sopOrder.Lines.Count)
                {
                    var sopOrderReturnLine = sopOrder.Lines[index];

                    RemoveSopOrderReturnLine(sopOrder, sopOrderReturnLine);
                }

                // Update the sales/purchase order.
                sopOrder.Update();
            }

            foreach (var item in from i in salesOrder.SalesOrderItems where i.RecordOperation != RecordOperationEnum.Delete select i)
            {
                SOPOrderReturnLine sopOrderReturnLine = null;

                var isNewSageItem = false;

                try
                {
                    // UpsertSageItemLine creates a new SOP order return line for inserts, and fetches the existing one for updates where one can be found.
                    sopOrderReturnLine = UpsertSageItemLine(sopOrder, item, out isNewSageItem);
                    // Linking comes before the type setters so that every setter works on a line
                    // already attached to the document.
                    LinkSopOrderReturnAndSopOrderReturnLine(sopOrder, sopOrderReturnLine);

                    // Allocation and the listed Sage exceptions are allowed as warnings while the
                    // line is being set, and removed again once it has been filled.
                    AllowableWarnings.Add(sopOrderReturnLine, typeof(LineHasAllocatedStockException));
                    AllowableWarnings.Add(sopOrderReturnLine, typeof(Ex20284Exception));
                    AllowableWarnings.Add(sopOrderReturnLine, typeof(Ex20701Exception));
                    AllowableWarnings.Add(sopOrderReturnLine, typeof(Ex20702Exception));
                    AllowableWarnings.Add(sopOrderReturnLine, typeof(Ex20703Exception));
                    AllowableWarnings.Add(sopOrderReturnLine, typeof(Ex20704Exception));

                    var nominal = sopOrderReturnLine.NominalSpecification;

                    // Set the line type.
                    switch (item.Type)
                    {
                        // Each item type goes to its own setter. Charge lines among the items are
                        // treated like carriage for tax code purposes.
                        case ItemType.StockItem:
                            // Set the stock item.
                            SetStockItem(sopOrder, sopLedger, salesOrder, item, ref sopOrderReturnLine);
                            break;
                        case ItemType.Service:
                            //
                            // Set the service item.
                            //
                            SetServiceItem(sopOrder, sopLedger, salesOrder, item, ref sopOrderReturnLine);
                            break;
                        case ItemType.FreeText:
                            //
                            // Set the free text item.
                            //
                            SetFreeTextItem(sopOrder, item, mmsApp, salesOrder, ref sopOrderReturnLine);
                            break;
                        case ItemType.CommentLine:
                            //
                            // Set the comment line.
                            //
                            SetCommentLineItem(sopOrder, item, ref sopOrderReturnLine);
                            break;
                        case ItemType.ChargeLine:
                            //
                            // Set the additional charge item.
                            //
                            SetChargeLineItem(sopOrder, item, salesOrder, ItemLineType.Carriage,
                                ref sopOrderReturnLine);
                            break;
                        case ItemType.INVALID:
                            throw new Exception("Invalid item type.");
                        default:
                            throw new Exception("Unknown item type.");
                    }

                    AllowableWarnings.Delete(sopOrderReturnLine, typeof(Ex20704Exception));
                    AllowableWarnings.Delete(sopOrderReturnLine, typeof(Ex20703Exception));
                    AllowableWarnings.Delete(sopOrderReturnLine, typeof(Ex20702Exception));
                    AllowableWarnings.Delete(sopOrderReturnLine, typeof(Ex20701Exception));

                    AllowableWarnings.Delete(sopOrderReturnLine, typeof(Ex20284Exception));
                    AllowableWarnings.Delete(sopOrderReturnLine, typeof(LineHasAllocatedStockException));

                    if (null != sopOrderReturnLine)
                    {
                        // Record the Sage line id on the item so that it can be matched later.
                        item.UniqueId = sopOrderReturnLine.SOPOrderReturnLine.ToString();

                        // only set analysis codes on line items if it is not complete
                        if (!sopOrderReturnLine.IsComplete && item.AnalysisCodes.Count > 0 && _sopSetting.AmendAnalysisCodes)
                        {
                            // Line analysis codes are applied only to lines that are not complete,
                            // only when the item has some and only when Sage allows them to be
                            // amended.
                            GeneralHelper.SetAnalysisCodes(sopOrderReturnLine, item.AnalysisCodes);
                        }

                        // Update the item.
                        sopOrderReturnLine.Update();

                        // Custom fields are written only to lines that are not complete.
                        if (!sopOrderReturnLine.IsComplete)
                        {
                            GeneralHelper.SetFields(sopOrderReturnLine, item.CustomFields, Parent.Log);
                        }
                    }

                    // Update the sales/purchase order.
                    sopOrder.Update();
                }
                catch (Exception ex)
                {
                    // remove the item we just added to keep the invoice/credit consistent
                    if (null != sopOrderReturnLine && isNewSageItem)
                    {
                        try
                        {
                            // Only lines created in this pass are cancelled. Any failure while
                            // cancelling is ignored so the original error is the one reported.
                            sopOrderReturnLine.CancelNewLine();
                        }
                        catch
                        {
                        }
                    }

                    // The wrapped message names the item and keeps the original exception as the
                    // inner exception.
                    throw new Exception($"Unable to add {GetFriendlyItemIdentifier(item)}: {ex.Message}", ex);
                }
            }
        }

        /// <summary>
        /// Fills a standard line for a stock item. When the code is to be set, the product is found
        /// by Sku or Barcode, or created. It then decides the fulfilment method and picks a
        /// warehouse, and hands everything to PopulateAndPostStockItem.
        /// </summary>
        private void SetStockItem(SOPOrderReturn sopOrder, SOPLedger sopLedger, SalesOrder salesOrder, Item item, ref SOPOrderReturnLine itemLine)
        {
            SOPStandardItemLine soSOPStandardItemLine = itemLine as SOPStandardItemLine;

            // Always allow updating price, discount, tax etc in case exceeded allowable %
            AllowableWarnings.Add(soSOPStandardItemLine, typeof(PriceAndDiscountHaveManualValuesException));
            // Find stock item
            StockItem stockItem = null;

            if (item.ShouldSetCode.HasValueAndValueIsTrue())
            {
                new Query();
                var Stockitems = new StockItems();

                Stockitems.Query.Filters.Clear();

                // The same ProductLookup choice as in prevalidation decides which field is
                // searched.
                if ((string) ProductLookup == "Barcode")
                {
                    Stockitems.Query.Filters.Add(new Filter("Barcode", item.Barcode));
                }
                else
                {
                    Stockitems.Query.Filters.Add(new Filter("Code", item.Sku));
                }

                Stockitems.Query.Find();

                if (Stockitems.First != null)
                {
                    stockItem = Stockitems.First;
                }
                else if (AutoCreateProducts)
                {
                    // Create stock item if required. Only possible if a warehouse location is specified.
                    if (string.IsNullOrEmpty(item.Location))
                    {
                        // A product without a location uses the task's default warehouse. With
                        // neither set, the product cannot be created and the line fails.
                        if (!string.IsNullOrEmpty((string) DefaultWarehouse))
                        {
                            item.Location = (string) DefaultWarehouse;
                        }
                        else
                        {
                            throw new Exception("Unable to auto create product, no Location was specified in the XML and no Default Warehouse is provided in the task settings.");
                        }
                    }

                    // The new product is created in DefaultCategory at the item's location.
                    stockItem = StockHelper.CreateStockItem(item, (string) DefaultCategory, true, Parent.Log);
                }

                soSOPStandardItemLine.Item = stockItem;
            }
            else
            {
                // When the code is not being changed, the line keeps its current product.
                stockItem = soSOPStandardItemLine.Item;
            }

            if (null != stockItem)
            {
                //
                // Fulfilment method
                //
                SOPOrderFulfilmentMethodEnum? fulfillmentMethod = null;

                // The fulfilment method is overridden only for stock type items that give one. The
                // Sage user must be allowed to override it, otherwise the line fails.
                if (item.ShouldSetFulfilmentMethod.HasValueAndValueIsTrue())
                {
                    if (!String.IsNullOrEmpty(item.FulfilmentMethod) && item.Type == ItemType.Stock)
                    {
                        if (((SOPUserPermission) sopOrder.SOPUserPermission).OverrideFulfilmentMethod)
                        {
                            fulfillmentMethod = GetFulfilmentMethod(item);

                            if (fulfillmentMethod == SOPOrderFulfilmentMethodEnum.DirectToCustomer ||
                                fulfillmentMethod == SOPOrderFulfilmentMethodEnum.ViaStock)
                            {
                                // Indicates that an order includes an item that has a
                                // FulfillmentMethodType of DirectToCustomer or ViaStock
                                _containsBackToBackItems = true;
                            }
                        }
                        else
                        {
                            throw new Exception(
                                $"The user does not have permission to override the fulfilment method for item '{item.Sku}'");
                        }
                    }
                }
                else
                {
                    // When the method is not being set, the line's current method decides whether
                    // a warehouse is needed.
                    fulfillmentMethod = soSOPStandardItemLine.FulfilmentMethod;
                }

                //
                // Find the warehouse to use.
                //
                WarehouseItem warehouseItem = null;

                //
                // If the fulfillment method is direct to customer then we shouldn't attempt to allocate stock so no further processing of locations is required.
                //
                if (fulfillmentMethod != null && fulfillmentMethod.Value == SOPOrderFulfilmentMethodEnum.DirectToCustomer)
                {
                    // N.B. Do nothing.
                }
                else if (item.ShouldSetWarehouse.HasValueAndValueIsTrue())
                {
                    // Direct-to-customer lines skip this block, so no warehouse is chosen and none
                    // is allocated from.
                    WarehouseStockItemView warehouse = null;

                    var warehouses = GetWarehouseUsedForSalesTrading(stockItem);

                    var warehouseCount = warehouses.Count;

                    if (warehouseCount == 0)
                    {
                        throw new Exception($"The {GetFriendlyItemIdentifier(item)} has no locations defined for it. You must specify at least one location before it can be used.");
                    }

                    // Worked example with multiple warehouses and 10 ordered: free stock 4 leaves
                    // 6 to cover, and free stock 3 leaves 3. A third warehouse, being the last, is
                    // taken whatever its stock. Had the second held 12, it would have been taken
                    // and the loop would have stopped.
                    int locationIndex = 1;
                    decimal qtyOrdered = Convert.ToDecimal(item.QtyOrdered);
                    bool locationWasFound = false;

                    foreach (var targetWarehouse in warehouses)
                    {
                        if (locationWasFound)
                        {
                            break;
                        }

                        if (UseMultipleWarehouses)
                        {
                            // Each warehouse with free stock replaces the previous choice, so the
                            // line ends up with one warehouse: the one that covers the remainder
                            // or the last one that had stock.
                            if (targetWarehouse.FreeStockAvailable > decimal.Zero && qtyOrdered > decimal.Zero)
                            {
                                warehouse = targetWarehouse;
                                warehouseItem = warehouse.WarehouseItem;

                                //
                                // If last location allocate all to this location regardless
                                //
                                if (locationIndex == warehouseCount)
                                {
                                    qtyOrdered = 0;
                                }
                                else if (targetWarehouse.FreeStockAvailable >= qtyOrdered)
                                {
                                    qtyOrdered = 0;
                                    locationWasFound = true;
                                }
                                else
                                {
                                    qtyOrdered -= targetWarehouse.FreeStockAvailable;
                                }
                            }
                            else if (locationIndex == warehouseCount) // we are out of warehouses to look at so just set, the process will manage the over allocation.
                            {
                                // On the last warehouse with nothing chosen, the first warehouse
                                // in default order becomes the line's warehouse.
                                warehouse = StockHelper.GetWarehouseUsedForSalesTrading(stockItem, WarehouseSortType.Default, UseWarehousesMarkedForTradingSales).Cast<WarehouseStockItemView>().ToList().First() ?? targetWarehouse;
                                warehouseItem = warehouse.WarehouseItem;
                                qtyOrdered = 0;
                            }
                        }
                        else
                        {
                            // Without multiple warehouses, a given location must exist for the
                            // product, otherwise the line fails with the warehouse named.
                            if (!string.IsNullOrEmpty(item.Location))
                            {
                                //
                                // Get the selected location.
                                //
                                try
                                {
                                    warehouse = GetWarehouseForStockItem(stockItem, item.Location);

                                    if (null == warehouse)
                                        throw new Exception();

                                    warehouseItem = warehouse.WarehouseItem;
                                    locationWasFound = true;
                                }
                                catch (Exception)
                                {
                                    throw new Exception(
                                        $"Warehouse '{item.Location}' not found for item '{item.Sku}'.");
                                }
                            }
                            else
                            {
                                warehouse = null;
                            }
                        }

                        // When no location was given, the first warehouse from the sorted list is
                        // used once every warehouse has been looked at.
                        if (warehouse == null && locationIndex == warehouseCount)
                        {
                            warehouse = GetWarehouseUsedForSalesTrading(stockItem).First();
                            warehouseItem = warehouse.WarehouseItem;
                            locationWasFound = true;
                        }

                        locationIndex++;
                    }
                }

                PopulateAndPostStockItem(sopOrder, salesOrder, item, soSOPStandardItemLine, stockItem, fulfillmentMethod, warehouseItem);

                // Every allowable warning registered on the line is removed after posting,
                // including those added in PopulateAndPostStockItem.
                Sage.Accounting.Application.AllowableWarnings.DeleteAll(soSOPStandardItemLine);
            }
            else
            {
                throw new Exception("The stock item does not exist in Sage 200 and AutoCreateProducts is turned off on the task level");
            }
        }

        /// <summary>
        /// Copies the chosen fulfilment method, warehouse, units, quantity, allocation, pricing,
        /// nominal, description, dates, project analysis and weight onto a standard line and posts
        /// it in its own transaction. Each field is set only where its ShouldSet flag is true.
        /// </summary>
        private void PopulateAndPostStockItem(SOPOrderReturn sopOrder, SalesOrder salesOrder, Item item, SOPStandardItemLine standardItemLine, StockItem stockItem, SOPOrderFulfilmentMethodEnum? fulfilmentMethod, WarehouseItem selectedWarehouse)
        {
            StockItemHoldingInsufficientException stockItemHoldingInsufficientException = new StockItemHoldingInsufficientException();
            Sage.Accounting.Application.AllowableWarnings.Add(standardItemLine,
                stockItemHoldingInsufficientException.GetType());

            //
            // Fulfilment method
            //
            if (item.ShouldSetFulfilmentMethod.HasValueAndValueIsTrue() && fulfilmentMethod.HasValue)
            {
                // A line that is direct-to-customer has no warehouse, so one is given before the
                // method changes.
                if (standardItemLine.FulfilmentMethod == SOPOrderFulfilmentMethodEnum.DirectToCustomer)
                {
                    standardItemLine.WarehouseItem = selectedWarehouse;
                }

                standardItemLine.FulfilmentMethod = fulfilmentMethod.Value;
            }

            if (standardItemLine.FulfilmentMethod != SOPOrderFulfilmentMethodEnum.DirectToCustomer && item.ShouldSetWarehouse.HasValueAndValueIsTrue())
            {
                //
                // Set the warehouse
                //
                standardItemLine.WarehouseItem = selectedWarehouse;
            }
            
            // A selling unit is applied only when the product group uses multiple selling units.
            // An unknown unit name is ignored.
            if (item.ShouldSetUnitOfSale.HasValueAndValueIsTrue() && item.Type == ItemType.Stock && !string.IsNullOrEmpty(item.UnitOfSale))
            {
                if (stockItem.ProductGroup.SellQuantsUseMultUnits)
                {
                    var unit = GetStockItemUnit(stockItem, item.UnitOfSale);
                    if (null != unit)
                    {
                        standardItemLine.SellingUnit = unit;
                    }
                }
            }

            // Pricing unit changes are stricter than selling units: an unknown unit, or a product
            // group without multiple pricing units, fails the line.
            if (item.ShouldSetPricingUnit.HasValueAndValueIsTrue() && item.Type == ItemType.Stock)
            {
                if (!string.IsNullOrEmpty(item.PricingUnit))
                {
                    if (item.PricingUnit != standardItemLine.PricingUnitDescription)
                    {
                        if (stockItem.ProductGroup.SellPricesUseMultUnits)
                        {
                            var pricingUnit = GetStockItemUnit(stockItem, item.PricingUnit);
                            if (pricingUnit != null)
                            {
                                standardItemLine.PricingUnit = pricingUnit;
                            }
                            else
                            {
                                throw new Exception(
                                    $"The pricing unit '{item.PricingUnit}' is not is not available for item '{item.Sku}'.");
                            }
                        }
                        else
                        {
                            throw new Exception(
                                $"Multiple selling price units is not enabled in the product group '{stockItem.ProductGroup.Code}' for item '{item.Sku}'.");
                        }
                    }
                }
                else
                {
                    item.PricingUnit = standardItemLine.PricingUnitDescription;
                }
            }

            // Existing allocations are kept unless the allocation quantity is flagged to be set,
            // in which case it becomes zero.
            var toAllocate = decimal.Zero;

            if (!item.ShouldSetAllocationQuantity.HasValueAndValueIsTrue())
            {
                // If we're updating a line item that may already have allocations against it, honour that value on update, if otherwise set to the zero value no matter what.
                toAllocate = standardItemLine.AllocatedQuantity;
            }

            if ((item.ShouldSetQuantity ?? false))
            {
                // Test problems with floating point representation of specified values e.g. 14 procudes 14.000000000000992 while 14.1 produces 14.100000000000359 causing equality tests to fail.
                standardItemLine.LineQuantity = Math.Round(Convert.ToDecimal(item.QtyOrdered), 5);
            }

            var remainingQtyToDespatch = standardItemLine.LineQuantity - standardItemLine.DespatchReceiptQuantity;

            // Do not allocate more than the quantity still to be despatched.
            if (toAllocate > remainingQtyToDespatch)
                toAllocate = remainingQtyToDespatch;

            // Capped at the quantity still to despatch. For example, a line of 10 with 7
            // despatched and 5 allocated keeps 3 allocated.
            standardItemLine.ToAllocateQuantity = toAllocate;
            
            SetTaxAndPricing(standardItemLine, salesOrder, item);
            SetNominalCode(item, standardItemLine);

            if (item.ShouldSetDescription.HasValueAndValueIsTrue() && !string.IsNullOrEmpty(item.Description))
            {
                standardItemLine.ItemDescription = item.Description;
                standardItemLine.UseDescription = true;
            }

            {
                // Only real stock items have the import Id stored in SpareText1.
                if (stockItem.ItemType == StockItemTypeEnum.StockItem)
                {
                    standardItemLine.SpareText1 = item.Id;
                }
            }

            SetDeliveryDates(salesOrder, item, standardItemLine);
            AddProjectAnalysisForLine(salesOrder, item, sopOrder, standardItemLine);

            decimal weight;

            // The weight goes through its text form and is set only when that parses as a decimal.
            if (item.UnitWeight.HasValue && decimal.TryParse($"{item.UnitWeight}", out weight))
            {
                standardItemLine.SellingUnitWeight = weight;
            }

            // Otherwise it errors with message 'It's not possible to change the Outstanding Quantity without changing the Gross Price' when attempting to process partially invoiced and partially despatched order.
            AllowableWarnings.Add(standardItemLine, typeof(Ex21097Exception));

            // Each line is posted and committed on its own transaction, before the document itself
            // is posted.
            using (var objTransaction = new PersistentObjectTransaction())
            {
                standardItemLine.Post(_sopSetting.RecordCancelledOrdLines);
                objTransaction.Commit();
            }
        }

        /// <summary>
        /// Returns the product's warehouse view for a warehouse with this exact name, or null when
        /// the product is not held there.
        /// </summary>
        private WarehouseStockItemView GetWarehouseForStockItem(StockItem stockItem, string warehouse)
        {
            var wv = new WarehouseStockItemViews();
            wv.Query.Filters.Clear();
            wv.Query.Filters.Add(new Filter("Item", stockItem.Item));
            wv.Query.Filters.Add(new Filter("WarehouseName", warehouse));
            wv.Query.Find();

            return wv.First;
        }

        /// <summary>
        /// Lists the product's warehouses, optionally limited to those used for sales trading.
        /// Quantity-in-stock sorts are added to the query, and free-stock sorts are applied in
        /// memory once the rows are loaded.
        /// </summary>
        private List<WarehouseStockItemView> GetWarehouseUsedForSalesTrading(StockItem stockItem)
        {
            var wv = new WarehouseStockItemViews();
            wv.Query.Filters.LogicalOperator = LogicalOperator.And;
            wv.Query.Filters.Clear();
            wv.Query.Filters.Add(new Filter("Item", stockItem.Item));

            if (UseWarehousesMarkedForTradingSales)
            {
                wv.Query.Filters.Add(new Filter("UseForSalesTrading", true));
            }

            switch (WarehouseSortType)
            {
                case WarehouseSortType.LowestQuantity:
                    wv.Query.Sorts.Clear();
                    wv.Query.Sorts.Add(new Sort("ConfirmedQtyInStock", false));
                    break;
                case WarehouseSortType.HighestQuantity:
                    wv.Query.Sorts.Clear();
                    wv.Query.Sorts.Add(new Sort("ConfirmedQtyInStock", true));
                    break;
                default:
                    break;
            }

            wv.Query.Find();

            var warehouses = wv.Cast<WarehouseStockItemView>().ToList();

            if (WarehouseSortType == WarehouseSortType.HighestFreeStockQuantity)
            {
                warehouses = warehouses.OrderByDescending(a => a.FreeStockAvailable).ToList();
            }
            else if (WarehouseSortType == WarehouseSortType.LowestFreeStockQuantity)
            {
                warehouses = warehouses.OrderBy(a => a.FreeStockAvailable).ToList();
            }

            return warehouses;
        }

        /// <summary>
        /// Returns the product's unit with this exact name, or null when it has none.
        /// </summary>
        private StockItemUnit GetStockItemUnit(StockItem stockItem, string stockItemUnitName)
        {
            StockItemUnit piu = null;
            var su = new StockItemUnitViews();
            su.Query.Filters.Add(new Filter("ItemID", stockItem.Item));
            su.Query.Filters.Add(new Filter("Name", stockItemUnitName));
            su.Find();

            if (su.First != null)
            {
                piu = su.First.StockItemUnit;
            }

            return piu;
        }

        /// <summary>
        /// Accepts the display names and the enum member names. For example, both "Direct To
        /// Customer" and "DirectToCustomer" give DirectToCustomer. Enum.TryParse also accepts
        /// numeric text. Anything else throws and fails the line.
        /// </summary>
        private SOPOrderFulfilmentMethodEnum GetFulfilmentMethod(Item item)
        {
            switch (item.FulfilmentMethod)
            {
                case "From Stock":
                    return SOPOrderFulfilmentMethodEnum.Normal;
                case "Supplier Via Stock":
                    return SOPOrderFulfilmentMethodEnum.ViaStock;
                case "Direct To Customer":
                    return SOPOrderFulfilmentMethodEnum.DirectToCustomer;
                default:
                    SOPOrderFulfilmentMethodEnum fulfilmentMethod;
                    if (Enum.TryParse(item.FulfilmentMethod, out fulfilmentMethod)) return fulfilmentMethod;
                    break;
            }

            throw new Exception($"An unrecognised fulfilment method '{item.FulfilmentMethod}' was provided for the item '{item.Sku}'");
        }

        /// <summary>
        /// Fills a standard line as a service or labour item. The product must already exist and is
        /// never created. Its first warehouse record is used. The line is saved and then posted in
        /// its own transaction.
        /// </summary>
        private void SetServiceItem(SOPOrderReturn sopOrder, SOPLedger sopLedger, SalesOrder salesOrder, Item item, ref SOPOrderReturnLine itemLine)
        {
            SOPStandardItemLine soSOPStandardItemLine = itemLine as SOPStandardItemLine;

            // Find the item.
            StockItem stockItem = null;

            if (item.ShouldSetCode.HasValueAndValueIsTrue())
            {
                var Stockitems = new StockItems();
                Stockitems.Query.Filters.Clear();
                Stockitems.Query.Filters.Add(new Filter("Code", item.Sku));
                Stockitems.Query.Find();

                stockItem = Stockitems.First;

                if (stockItem == null)
                {
                    throw new Exception("Service item not found");
                }

                soSOPStandardItemLine.Item = stockItem;
            }
            else
            {
                stockItem = soSOPStandardItemLine.Item;
            }

            //
            // Find the warehouse to use.
            //
            if (item.ShouldSetWarehouse.HasValueAndValueIsTrue())
            {
                var wv = new WarehouseStockItemViews();
                wv.Query.Filters.Clear();
                // The warehouse query filters on the stock item object and takes the first
                // warehouse the query returns.
                wv.Query.Filters.Add(new Filter("Item", stockItem));
                wv.Query.Find();

                if (wv.First == null)
                {
                    throw new Exception("Warehouse item not found");
                }

                soSOPStandardItemLine.WarehouseItem = wv.First.WarehouseItem;
            }

            // The line is marked as a service or labour item and takes Sage's default confirmation
            // intent for such items.
            soSOPStandardItemLine.StockItemType = StockItemTypeEnum.ServOrLabItem;
            soSOPStandardItemLine.ConfirmationIntentType = _sopSetting.DefaultServLabConfirmIntent;

            if (item.ShouldSetDescription.HasValueAndValueIsTrue() && !string.IsNullOrEmpty(item.Description))
            {
                soSOPStandardItemLine.ItemDescription = item.Description;
                soSOPStandardItemLine.UseDescription = true;
            }

            soSOPStandardItemLine.SpareText1 = item.Id;

            if (item.ShouldSetQuantity.HasValueAndValueIsTrue())
            {
                // Test problems with floating point representation of specified values e.g. 14 procudes 14.000000000000992 while 14.1 produces 14.100000000000359 causing equality tests to fail.
                soSOPStandardItemLine.LineQuantity = Math.Round((decimal)item.QtyOrdered.Value, 5);
            }

            SetTaxAndPricing(soSOPStandardItemLine, salesOrder, item);

            soSOPStandardItemLine.Update();

            //
            // Save
            //
            using (var objTransaction = new PersistentObjectTransaction())
            {
                soSOPStandardItemLine.Post(_sopSetting.RecordCancelledOrdLines);
                objTransaction.Commit();
            }
        }

        /// <summary>
        /// Fills and posts a free text line. Lines with neither Text nor Description are left
        /// unposted. Text wins over Description, and a missing quantity counts as 1 when the
        /// quantity is set.
        /// </summary>
        private void SetFreeTextItem(SOPOrderReturn sopOrder, Item item, Sage.Accounting.Application mmsApp, SalesOrder salesOrder, ref SOPOrderReturnLine itemline)
        {
            SOPFreeTextLine soSOPFreeTextLine = itemline as SOPFreeTextLine;

            // Set the confirmation intent.
            soSOPFreeTextLine.ConfirmationIntentType = _sopSetting.DefaultFreeTextConfirmIntent;

            if (!String.IsNullOrEmpty(item.Text) || !String.IsNullOrEmpty(item.Description))
            {
                if (item.ShouldSetDescription.HasValueAndValueIsTrue())
                {
                    string value = string.IsNullOrEmpty(item.Text)
                        ? item.Description
                        : item.Text;
                    soSOPFreeTextLine.ItemDescription = value;
                }

                soSOPFreeTextLine.SpareText1 = item.Id ?? soSOPFreeTextLine.SpareText1;

                if (item.ShouldSetQuantity.HasValueAndValueIsTrue())
                {
                    // Test problems with floating point representation of specified values e.g. 14 procudes 14.000000000000992 while 14.1 produces 14.100000000000359 causing equality tests to fail.
                    soSOPFreeTextLine.LineQuantity = Math.Round(item.QtyOrdered == null ? decimal.One : (decimal)item.QtyOrdered.Value, 5);
                }

                if (item.UnitPrice != null && item.UnitPrice < 0)
                {
                    // The warning is added to the document only once and is not removed in this
                    // method, so it stays allowed for the rest of the order.
                    if (!Sage.Accounting.Application.AllowableWarnings.IsAllowed(sopOrder, typeof(Ex21190Exception)))
                    {
                        // Allow "Ex.21190 : Negative Free Text line must be accompanied by another item line with a total above the sum of the negative values"
                        // as the lines are checked as they are added, before the remaining lines are known.
                        Sage.Accounting.Application.AllowableWarnings.Add(sopOrder, typeof(Ex21190Exception));
                    }
                }

                SetTaxAndPricing(soSOPFreeTextLine, salesOrder, item);
                SetNominalCode(item, soSOPFreeTextLine);
                SetDeliveryDates(salesOrder, item, soSOPFreeTextLine);
                AddProjectAnalysisForLine(salesOrder, item, sopOrder, soSOPFreeTextLine);

                decimal weight;

                if (item.UnitWeight.HasValue && decimal.TryParse($"{item.UnitWeight}", out weight))
                {
                    soSOPFreeTextLine.SellingUnitWeight = weight;
                }

                // Ex.21178 : It is not possible to add free text lines which do not have allow FA analysis on the nominal code if the SOP trade account is asset based
                AllowableWarnings.Add(sopOrder, typeof(Ex21178Exception));

                // Post.
                using (var objTransaction = new PersistentObjectTransaction())
                {
                    soSOPFreeTextLine.Post();
                    objTransaction.Commit();
                }

                // The asset warning is allowed only while this line posts. Every warning on the
                // line is then cleared.
                AllowableWarnings.Delete(sopOrder, typeof(Ex21178Exception));
                Sage.Accounting.Application.AllowableWarnings.DeleteAll(soSOPFreeTextLine);
            }
        }

        /// <summary>
        /// Fills and posts a comment line when it has Text or Description. Visibility on customer
        /// documents and picking lists is changed only when the input says so.
        /// </summary>
        private void SetCommentLineItem(SOPOrderReturn sopOrder, Item item, ref SOPOrderReturnLine itemLine)
        {
            SOPCommentLine soSOPCommentLine = itemLine as SOPCommentLine;
            
            if (!String.IsNullOrEmpty(item.Text) || !String.IsNullOrEmpty(item.Description))
            {
                if (item.ShouldSetDescription.HasValueAndValueIsTrue())
                {
                    string value = string.IsNullOrEmpty(item.Text) ? item.Description : item.Text;
                    soSOPCommentLine.ItemDescription = value;
                }
                
                if (item.ShowOnDocs.HasValue)
                {
                    soSOPCommentLine.ShowOnCustomerDocs = item.ShowOnDocs.Value;
                }

                if (item.ShowOnPickingList.HasValue)
                {
                    soSOPCommentLine.ShowOnPickingListType = item.ShowOnPickingList.Value ? SOPShowOnPickingListEnum.ShowOnList : SOPShowOnPickingListEnum.DontShowOnList;
                }

                // Post.
                using (var objTransaction = new PersistentObjectTransaction())
                {
                    soSOPCommentLine.Post();
                    objTransaction.Commit();
                }
            }
        }

        /// <summary>
        /// Fills and posts an additional charge line. The stored charge is looked up by code and
        /// its description chosen. Price, quantity, tax, nominal, cost and project analysis are set
        /// as flagged, and the line is posted in its own transaction.
        /// </summary>
        private void SetChargeLineItem(SOPOrderReturn sopOrder, Item item, SalesOrder salesOrder, ItemLineType lineType, ref SOPOrderReturnLine itemLine)
        {
            SOPAdditionalChargeLine soSOPAdditionalChargeLine = itemLine as SOPAdditionalChargeLine;

            if (item.ShouldSetCode.HasValueAndValueIsTrue())
            {
                //
                // Find the item.
                //
                var sopAdd = new SOPAdditionalCharges();
                sopAdd.Query.Filters.Add(new Filter("Code", item.Sku));
                sopAdd.Query.Find();

                if (sopAdd.First == null)
                {
                    throw new Exception("Additional charge not found");
                }

                soSOPAdditionalChargeLine.StoredCharge = sopAdd.First;
                soSOPAdditionalChargeLine.ItemCode = sopAdd.First.Code;
            }

            // Use the description if set, otherwise the name
            if ((item.ShouldSetDescription.HasValueAndValueIsTrue() && !string.IsNullOrEmpty(item.Description)) ||
                !string.IsNullOrEmpty(item.Name))
            {
                // A flagged, non-empty Description wins. Otherwise the Name is used.
                soSOPAdditionalChargeLine.ItemDescription = item.ShouldSetDescription.HasValueAndValueIsTrue() &&
                    !string.IsNullOrEmpty(item.Description) ? item.Description : item.Name;
            }



            //
            // Find the tax code incase we should use the additional charge one.
            //
            var taxCode = TaxCodeHelper.GetTaxCode(Company.MMSApp, VatSettings, salesOrder, item, soSOPAdditionalChargeLine,
                lineType);

            // For tax-inclusive documents the item works out its net price first, so the charge
            // value set below is net.
            if (sopOrder.ArePricesTaxInclusive)
            {
                // Need to set these because the percentage will not necessarily be derived from the tax code set on the order. specifically line or settlement when apply settlement disc to order
                // but not to lines.
                item.CalculateNetPrice();
            }

            //
            // Set the price.
            //
            if (item.ShouldSetUnitPrice.HasValueAndValueIsTrue())
            {
                // The charge value is the item's total net, rounded to five places.
                soSOPAdditionalChargeLine.ChargeValue = Convert.ToDecimal(item.CalculateTotalNet(5));
            }

            if (item.ShouldSetQuantity.HasValueAndValueIsTrue())
            {
                // Test problems with floating point representation of specified values e.g. 14 procudes 14.000000000000992 while 14.1 produces 14.100000000000359 causing equality tests to fail.
                soSOPAdditionalChargeLine.LineQuantity = Math.Round(Convert.ToDecimal(item.QtyOrdered), 5);
            }

            //
            // Set the tax code.
            //
            if (item.ShouldSetTaxCode.HasValueAndValueIsTrue())
            {
                // Setting the tax code also copies the line tax from the item's TotalTax, instead
                // of waiting for Sage to calculate it.
                soSOPAdditionalChargeLine.TaxCode = taxCode;

                // set the tax value from the deserialized Item directly rather than waiting for the document to calculate it after subsequent operations.
                soSOPAdditionalChargeLine.LineTaxValue = Convert.ToDecimal(item.TotalTax);
            }

            //
            // Set the nominal code.
            //
            SetNominalCode(item, soSOPAdditionalChargeLine);

            // Without a flagged cost, Sage's cost price is written back to the item for the
            // output.
            if (item.ShouldSetUnitCost.HasValueAndValueIsTrue() && item.UnitCost.HasValue)
            {
                soSOPAdditionalChargeLine.CostPrice = Math.Round(item.UnitCost.Value, 5);
            }
            else
            {
                item.UnitCost = new decimal?(soSOPAdditionalChargeLine.CostPrice);
            }

            AddProjectAnalysisForLine(salesOrder, item, sopOrder, soSOPAdditionalChargeLine);

            decimal weight;
            if (item.UnitWeight.HasValue && decimal.TryParse($"{item.UnitWeight}", out weight))
            {
                soSOPAdditionalChargeLine.SellingUnitWeight = weight;
            }

            // Post.
            using (var objTransaction = new PersistentObjectTransaction())
            {
                soSOPAdditionalChargeLine.Post();
                objTransaction.Commit();
            }
        }

        /// <summary>
        /// When the nominal is flagged, the item's code is written with an empty cost centre and
        /// department where they are missing. A flagged item without a code receives the line's
        /// current nominal instead.
        /// </summary>
        private void SetNominalCode(Item item, SOPOrderReturnLine soSOPOrderReturnLine)
        {
            if (item.ShouldSetNominalCode.HasValueAndValueIsTrue())
            {
                if (item.NominalCode != null)
                {
                    soSOPOrderReturnLine.NominalAccountRef = item.NominalCode;
                    soSOPOrderReturnLine.NominalCostCentre = item.CostCentre ?? string.Empty;
                    soSOPOrderReturnLine.NominalDepartment = item.Department ?? string.Empty;
                }
                else
                {
                    item.NominalCode = soSOPOrderReturnLine.NominalAccountRef;
                    item.CostCentre = soSOPOrderReturnLine.NominalCostCentre;
                    item.Department = soSOPOrderReturnLine.NominalDepartment;
                }
            }
        }

        /// <summary>
        /// Applies the tax code, unit price, discount and cost to a trade line as flagged, then
        /// saves the line. Any of these the item leaves empty is filled from the line, so the
        /// output shows the values Sage used.
        /// </summary>
        private void SetTaxAndPricing(SOPTradeLine soSOPTradeLine, SalesOrder salesOrder, Item item)
        {
            //
            // Set the tax code
            //
            if (item.ShouldSetTaxCode.HasValueAndValueIsTrue())
            {
                // Line tax codes are resolved through TaxCodeHelper with the task's VAT settings,
                // treated as sales lines.
                var taxCode = TaxCodeHelper.GetTaxCode(Company.MMSApp, VatSettings, salesOrder, item, soSOPTradeLine, ItemLineType.Sales);
                soSOPTradeLine.TaxCode = taxCode;
            }

            //
            // Set the unit price.
            //
            if (item.ShouldSetUnitPrice.HasValueAndValueIsTrue())
            {
                // You can't change the unit price of an item that's part of an order if the price book value is greater
                // than 0 and the user does not have allow price overrides.
                Sage.Accounting.Application.AllowableWarnings.Add(soSOPTradeLine, typeof(Ex20319Exception));
                // The price is marked as overridden so Sage keeps the imported price instead of a
                // price book value.
                soSOPTradeLine.UnitSellPriceOverridden = true;
                if (null != item.UnitPrice)
                {
                    soSOPTradeLine.UnitSellingPrice = Math.Round(Convert.ToDecimal(item.UnitPrice), 5);
                }
                else
                {
                    item.UnitPrice = (double)soSOPTradeLine.UnitSellingPrice;
                }
                Sage.Accounting.Application.AllowableWarnings.Delete(soSOPTradeLine, typeof(Ex20319Exception));
            }

            //
            // Set the discount.
            //
            if (item.ShouldSetDiscount.HasValueAndValueIsTrue())
            {
                // You can't change the discount of an item that's part of an order if the price book value is greater than 0 and the user does not have allow price overrides.
                Sage.Accounting.Application.AllowableWarnings.Add(soSOPTradeLine, typeof(Ex20320Exception));

                // An amount takes priority over a percentage. When both are given, only the amount
                // is applied.
                if (null != item.UnitDiscountAmount)
                {
                    soSOPTradeLine.UnitDiscountOverridden = true;
                    soSOPTradeLine.UnitDiscountValue = Math.Round((decimal) item.UnitDiscountAmount.Value, 5);
                }
                else if (null != item.UnitDiscountPercentage)
                {
                    soSOPTradeLine.UnitDiscountOverridden = true;
                    soSOPTradeLine.UnitDiscountPercent = (decimal) item.UnitDiscountPercentage;
                }

                Sage.Accounting.Application.AllowableWarnings.Delete(soSOPTradeLine, typeof(Ex20320Exception));
            }

            //
            // Set the cost.
            //
            if (item.ShouldSetUnitCost.HasValueAndValueIsTrue())
            {
                if (item.UnitCost.HasValue)
                {
                    soSOPTradeLine.CostPrice = Math.Round(item.UnitCost.Value, 5);
                }
                else
                {
                    item.UnitCost = new decimal?(soSOPTradeLine.CostPrice);
                }
            }

            soSOPTradeLine.Update();
        }

        /// <summary>
        /// Sets line delivery dates where flagged. Each missing date falls back to the order's date
        /// and then to the line's current one. The allowable warnings added here are cleared with
        /// the line's other warnings after posting.
        /// </summary>
        private void SetDeliveryDates(SalesOrder salesOrder, Item item, SOPTradeLine soSOPTradeLine)
        {
            AllowableWarnings.Add(soSOPTradeLine, typeof(DeliveryDateIsEarlierThanOrderDateException));
            AllowableWarnings.Add(soSOPTradeLine, typeof(DeliveryDateIsInThePastException));

            //
            // Process the requested delivery date.
            //
            if (item.ShouldSetRequestedDeliveryDate.HasValueAndValueIsTrue())
            {
                if (!item.RequestedDeliveryDate.HasValue)
                {
                    item.RequestedDeliveryDate = salesOrder.RequestedDeliveryDate.HasValue ? salesOrder.RequestedDeliveryDate.Value.Date : soSOPTradeLine.RequestedDeliveryDate;
                }
                soSOPTradeLine.RequestedDeliveryDate = item.RequestedDeliveryDate.Value.Date;
            }
            
            // 
            // Process the promised delivery date.
            //
            if (item.ShouldSetPromisedDeliveryDate.HasValueAndValueIsTrue())
            {
                if (!item.PromisedDeliveryDate.HasValue)
                {
                    item.PromisedDeliveryDate = salesOrder.PromisedDeliveryDate.HasValue ? salesOrder.PromisedDeliveryDate.Value.Date : soSOPTradeLine.PromisedDeliveryDate;
                }

                soSOPTradeLine.PromisedDeliveryDate = item.PromisedDeliveryDate.Value.Date;
            }
        }

        /// <summary>
        /// Links a line to a project when the item names one. The project must allow costs and
        /// revenue, and a revenue item is required. A cost item is also required when the line is a
        /// line-cost type and stock settings post cost of sales for SOP.
        /// </summary>
        private void AddProjectAnalysisForLine(SalesOrder order, Item item, SOPOrderReturn sopOrderReturn, SOPOrderReturnLine sopOrderReturnLine)
        {
            if (!String.IsNullOrEmpty(item.ProjectRef))
            {
                SOPOrderReturnLineCoordinator lineCoordinator =
                    SOPOrderReturnLineCoordinatorFactory.Factory.CreateNew(sopOrderReturnLine);

                lineCoordinator.Project = GetProject(sopOrderReturn, order, item);
                lineCoordinator.RevenueProjectCostItem = GetRevenueItem(lineCoordinator.Project, item);

                // get line cost item and cost price if sage settings set that way and line is for a line cost type item in sage
                if (lineCoordinator.IsLineCostType && new StockSettings()[0].PostCOSForSOP)
                {
                    lineCoordinator.CostProjectCostItem = GetCostItem(lineCoordinator.Project, item);
                }
            }
        }

        /// <summary>
        /// Finds a live project by code that allows both costs and revenue. When the document has a
        /// customer, a join restricts the search to projects with a billing contract for that
        /// customer.
        /// </summary>
        private PCProject GetProject(SOPOrderReturn sopOrderReturn, SalesOrder order, Item item)
        {
            PCProject project = null;
            PCProjectStatusViews projects = new PCProjectStatusViews();
            projects.Query.Filters.Add(new Filter("Code", item.ProjectRef));
            Filters filters = new Filters();
            filters.Add(new Filter("AllowCosts", true));
            filters.Add(new Filter("AllowRevenue", true));
            filters.LogicalOperator = LogicalOperator.And;
            projects.Query.Filters.Add(filters);

            if (!sopOrderReturn.CustomerDbKey.IsNull)
            {
                Join join = new Join("PCProjectItem", "BLContract", "PCProjectItemID",
                    "PCProjectItemID");
                join.Filters.Add(new Filter("SLCustomerID", sopOrderReturn.CustomerDbKey));
                projects.Joins.Add(join);
            }

            projects.Find();

            if (projects.First != null)
            {
                project = PCProjectFactory.Factory.Fetch(projects.First.PCProjectItemID);

                if (project == null)
                {
                    throw new Exception(
                        $"The project with code {item.ProjectRef} either doesn't exist, or doesn't have a billing schedule for the customer {order.AccountReference}.");
                }

                if (project.ArchiveStatus != PCProjectArchiveStatusEnum.Live)
                {
                    throw new Exception($"The project with code {item.ProjectRef} is not live.");
                }
            }
            else
            {
                throw new Exception(
                    $"The project with code {item.ProjectRef} either doesn't exist, doesn't allow costs and revenue, or doesn't have a billing schedule for the customer {order.AccountReference}.");
            }

            return project;
        }

        /// <summary>
        /// Returns the first revenue item of the project whose code matches the item's ProjectItem.
        /// A missing or unknown code fails the line.
        /// </summary>
        private PCProjectCostItem GetRevenueItem(PCProject project, Item item)
        {
            if (!String.IsNullOrEmpty(item.ProjectItem))
            {
                PCProjectCostItem targetItem = null;

                foreach (PCProjectCostAndGroupItemView projectItem in new PCProjectCostAndGroupItemViews(project,
                    PCIntegrationOptionTypeEnum.SLLine, CostRevenueTypeEnum.Revenue))
                {
                    if (projectItem.ProjectItem.Code == item.ProjectItem)
                    {
                        targetItem = projectItem.ProjectItem;
                        break;
                    }
                }

                if (targetItem == null)
                {
                    throw new Exception(
                        $"The revenue item '{item.ProjectItem}' was not found in the project {item.ProjectRef}.");
                }

                return targetItem;
            }
            else
            {
                throw new Exception($"A revenue item must be provided for the project {item.ProjectRef}.");
            }
        }

        /// <summary>
        /// Returns the first cost item, from sales line and cash book entries filtered by the item
        /// type id shown, whose code matches the item's ProjectCostItem. A missing or unknown code
        /// fails the line.
        /// </summary>
        private PCProjectCostItem GetCostItem(PCProject project, Item item)
        {
            if (!String.IsNullOrEmpty(item.ProjectCostItem))
            {
                PCProjectCostItem targetItem = null;

                var views = new PCProjectCostAndGroupItemViews(project, new[] { PCIntegrationOptionTypeEnum.SLLine, PCIntegrationOptionTypeEnum.CashBookEntry }, CostRevenueTypeEnum.Cost);

                views.Query.Filters.Add(new Filter("PCProjectItemTypeID", 2));
                views.Find();

                foreach (PCProjectCostAndGroupItemView projectItem in views)
                {
                    if (projectItem.ProjectItem.Code == item.ProjectCostItem)
                    {
                        targetItem = projectItem.ProjectItem;
                        break;
                    }
                }

                if (targetItem == null)
                {
                    throw new Exception(
                        $"The cost item '{item.ProjectCostItem}' was not found in the project {item.ProjectRef}.");
                }

                return targetItem;
            }
            else
            {
                throw new Exception($"A cost item must be provided for the project {item.ProjectRef}.");
            }
        }

        /// <summary>
        /// The helper exists only during a run. Outside one, the base identifier is used.
        /// </summary>
        protected override string GetFriendlyRecordIdentifier(SalesOrder record)
        {
            if (null != _salesDocumentHelper)
            {
                return _salesDocumentHelper.GetFriendlyIdentifierStringFromQuaberiaDocument(record);
            }

            return base.GetFriendlyRecordIdentifier(record);
        }

        /// <summary>
        /// Anything that is not a charge, service, free text or comment line is described as a
        /// stock item.
        /// </summary>
        private string GetFriendlyItemType(ItemType itemType)
        {
            switch (itemType)
            {
                case ItemType.ChargeLine:
                    return "additional charge";
                case ItemType.Service:
                    return "service item";
                case ItemType.FreeText:
                    return "free text item";
                case ItemType.CommentLine:
                    return "comment line";
                default:
                    return "stock item";
            }
        }

        /// <summary>
        /// Builds the item reference used in messages from its type and any UniqueId, Id,
        /// Description or Text, Barcode or Sku, Name and print sequence number. With none of these,
        /// it names the item's position, or the Carriage node when there is no index.
        /// </summary>
        private string GetFriendlyItemIdentifier(Item item, int? itemIndex = null)
        {
            StringBuilder stringBuilder = new StringBuilder();

            stringBuilder.Append(GetFriendlyItemType(item.Type));

            List<String> friendlyIdentifiers = new List<string>();

            if (!string.IsNullOrWhiteSpace(item.UniqueId))
            {
                friendlyIdentifiers.Add("UniqueId '" + item.UniqueId + "'");
            }

            if (!string.IsNullOrWhiteSpace(item.Id))
            {
                friendlyIdentifiers.Add("Id '" + item.Id + "'");
            }

            switch (item.Type)
            {
                case ItemType.CommentLine:
                case ItemType.FreeText:
                    if (!string.IsNullOrWhiteSpace(item.Description))
                    {
                        friendlyIdentifiers.Add("Description '" + item.Description + "'");
                    }
                    else if (!string.IsNullOrWhiteSpace(item.Text))
                    {
                        friendlyIdentifiers.Add("Text '" + item.Text + "'");
                    }
                    break;
                default:
                    // The barcode is named only under barcode lookup and never for charge or
                    // service lines, which are always identified by Sku.
                    if ((string) ProductLookup == "Barcode" && item.Type != ItemType.ChargeLine &&
                        item.Type != ItemType.Service && !string.IsNullOrWhiteSpace(item.Barcode))
                    {
                        friendlyIdentifiers.Add("Barcode '" + item.Barcode + "'");
                    }
                    else if (!string.IsNullOrWhiteSpace(item.Sku))
                    {
                        friendlyIdentifiers.Add("Sku '" + item.Sku + "'");
                    }

                    if (!string.IsNullOrWhiteSpace(item.Name))
                    {
                        friendlyIdentifiers.Add("Name '" + item.Name + "'");
                    }

                    break;
            }

            // Could be set to 0
            if (item.PrintSequenceNumber.HasValue)
            {
                friendlyIdentifiers.Add($"PrintSequenceNumber '{item.PrintSequenceNumber}'");
            }

            if (friendlyIdentifiers.Count > 0) {
                stringBuilder.AppendFormat(" with {0}", StringExtensions.FriendlyJoin(friendlyIdentifiers.ToArray()));
                } else if (itemIndex.HasValue)
                {
                    // For example, a stock line with no identifiers at index 2 becomes "stock item
                    // that appears at position '2' in the import".
                    stringBuilder.AppendFormat(" that appears at position '{0}' in the import", itemIndex);
                } 
                else
                {
                    stringBuilder.Append(" that appears under the Carriage node in the import");
                }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Moves settings from older serialized tasks into their newer forms: the three account
        /// reference settings into AutoGenerateAccountReferences, and the AutoAllocateStock flag
        /// into AutoAllocateStockEnum. Each step runs only when ShouldUpgrade approves its version.
        /// </summary>
        public override void Upgrade(Version serializedVersion)
        {
            var v = new Version("1.5.18");
            if (ShouldUpgrade(serializedVersion, v))
            {
                AutoGenerateAccountReferences = new ReferenceGenerationSettings()
                {
                    AutoGenerateAccountReference = AutoGenerateAccountReference,
                    AlphabeticLength = AlphabeticLength,
                    NumericLength = NumericLength
                };
            }
            
            v = new Version("1.6.26");
            if (ShouldUpgrade(serializedVersion, v))
            {
                // A saved true becomes Always and false becomes AsSage, so older tasks keep
                // allocating stock when they did before.
                if (AutoAllocateStock)
                {
                    AutoAllocateStockEnum = SageSettingEnum.Always;
                }
                else
                {
                    AutoAllocateStockEnum = SageSettingEnum.AsSage;
                }
                // The assignment changes only the local parameter and is not seen by the caller.
                serializedVersion = v;
            }
        }
    }
}

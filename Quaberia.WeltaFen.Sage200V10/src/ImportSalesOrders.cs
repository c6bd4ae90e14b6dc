using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Sage.Accounting;
using Sage.Accounting.BOMProcessing;
using Sage.Accounting.CashBook;
using Sage.Accounting.Common;
using Sage.Accounting.Contacts;
using Sage.Accounting.Exceptions;
using Sage.Accounting.General;
using Sage.Accounting.OrderProcessing;
using Sage.Accounting.PriceBook;
using Sage.Accounting.ProjectCosting;
using Sage.Accounting.ProjectCosting.Integration;
using Sage.Accounting.ProjectCosting.Views;
using Sage.Accounting.PurchaseInvoice;
using Sage.Accounting.PurchaseLedger;
using Sage.Accounting.PurchaseOrder;
using Sage.Accounting.Reports;
using Sage.Accounting.SalesLedger;
using Sage.Accounting.SOP;
using Sage.Accounting.Stock;
using Sage.Accounting.Stock.ConfigurableItems;
using Sage.Accounting.Stock.Controls.Import;
using Sage.Accounting.Stock.Views;
using Sage.Accounting.StockAdjustment;
using Sage.Accounting.StockManagement;
using Sage.Accounting.StockManagement.ProductRollback;
using Sage.Accounting.StockTransfer;
using Sage.Accounting.Stock.WorkInProgress;
using Sage.Accounting.SystemManager;
using Sage.Accounting.TaxModule;
using Sage.Accounting.Utils.ExchangeCommerce;
using Sage.Common.Data;
using Sage.Common.Messaging;
using Sage.Common.Settings;
using Sage.ObjectStore;
using Sage.Reporting.Engine.Integration.XtraReports.ReportPolio;
using WeltaFen.Objects;
using WeltaFen.Objects.Extensions;
using WeltaFen.Objects.Editors;
using WeltaFen.Objects.TypeConverters;
using WeltaFen.Sage200V10.Helpers;
using WeltaFen.Sage200V10.Objects;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using IProgress = Quaberia.Core.Interfaces.IProgress;
using TraceableItem = Sage.Accounting.Stock.TraceableItem;
using Customer = Sage.Accounting.SalesLedger.Customer;
using TraceableTypeEnum = Sage.Accounting.Stock.TraceableTypeEnum;
using NominalSpecification = Sage.Accounting.NominalLedger.NominalSpecification;
using Contact = WeltaFen.Objects.Contact;
using WeltaFen.Sage200V10.OptionProviders;

namespace WeltaFen.Sage200V10
{
    /// <summary>
    /// A Sage 200 import task.
    /// </summary>
    [Serializable]
    [Task("Import Sales Orders", "Workflow")]
    [HelpLink("sage-200/import-sales-orders.html")]
    public class ImportSalesOrders : BaseAccountImportTask<SalesOrder>
    {
        #region Declarations

        /// <summary>
        /// Sales order processing settings read from the SOP ledger at the start of each run. Later
        /// steps consult them for number generation, acknowledgement printing, analysis code
        /// amendment, recording of cancelled lines and the default confirmation intents for service
        /// and free text lines.
        /// </summary>
        private SOPSetting _sopSetting;

        /// <summary>
        /// Created for each run from the run's log, truth store and active workflow id, and set
        /// back to null in the run's finally block. NonSerialized keeps it out of the saved task.
        /// GetFriendlyRecordIdentifier uses it only while it is set.
        /// </summary>
        [NonSerialized] private SalesDocumentHelper _salesDocumentHelper;

        /// <summary>
        /// Running free quantity per SKU and batch or serial number, keyed as the upper-case text
        /// SKU, a dash, then the identification number. It exists only while PreValidateSalesOrder
        /// checks one order's items. Several lines drawing on the same batch are therefore checked
        /// against what earlier lines of that same order have already claimed.
        /// </summary>
        private Dictionary<string, decimal> _traceableQuantityAvailable;

        #endregion

        #region Parameters

        #region Account Settings

        /// <summary>
        /// Gets or sets whether to create accounts on import.
        /// </summary>
        [Category("Account Settings")]
        [DisplayName("Auto Create Accounts")]
        [Description("Automatically create new customers in Sage (if they don't already exist) based on the address details of the order.")]
        public bool AutoCreateAccounts { get; set; }

        /// <summary>
        /// Gets or sets whether to check the credit limit on import.
        /// </summary>
        [Category("Account Settings")]
        [DisplayName("Check Credit Limit")]
        [Description("If the order will put the account over their limit, place the order on hold.")]
        public bool CheckCreditLimit { get; set; }

        #endregion

        #region Import Settings

        /// <summary>
        /// Gets or sets whether to auto acknowledge orders on import.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Auto Acknowledge Order")]
        [Description("Auto acknowledge the order during import.")]
        public bool AutoAcknowledgeOrder { get; set; }

        /// <summary>
        /// Gets or sets whether to auto despatch orders on import.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Auto Despatch Order")]
        [Description("Despatch the order during import.")]
        public bool AutoDespatchOrder { get; set; }

        /// <summary>
        /// Gets or sets whether to auto post invoice on import
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Auto Post Invoice")]
        [Description("Auto post invoice during import.")]
        public bool AutoPostInvoice { get; set; }

        /// <summary>
        /// Gets or sets whether to auto print invoice on import
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Auto Print Order Invoice")]
        [Description("Auto print invoice during import.")]
        public bool AutoPrintInvoice { get; set; }

        /// <summary>
        /// Gets or sets whether to auto print picking lists on import.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Auto Print Picking List")]
        [Description("Choose whether to never print picking lists on imported orders, to always print them (regardless of Sage 200 setting) or to print based on the Sage 200 setting (default).")]
        public SageSettingEnum AutoPrintPickingList { get; set; }

        /// <summary>
        /// Gets or sets whether to auto invoice payments
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Invoice Payments")]
        [Description("Automatically invoice payments on saving the Sales Order.")]
        public bool InvoicePayments { get; set; }

        /// <summary>
        /// Gets or sets whether to use the order number specified in the XML.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Manual Order Number")]
        [Description("If the sales order number specified in the XML should be used.")]
        public bool ManualOrderNumber { get; set; }

        /// <summary>
        /// Gets or sets whether to prevent duplicate orders
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Prevent Duplicates")]
        [Description("Prevent a Sales Order with a previously imported Id from being entered into Sage.")]
        public bool PreventDuplicates { get; set; }

        /// <summary>
        /// Gets or sets whether to mark as ready for invoice print on import.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Ready for Invoice Print")]
        [Description("If the order should be marked as ready for invoice print.")]
        public bool ReadyForInvoicePrint { get; set; }

        /// <summary>
        /// Gets or sets whether to validate delivery dates
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Validate Delivery Dates")]
        [Description("If the specified delivery dates are in the past, fail the order.")]
        public bool ValidateDeliveryDates { get; set; }

        /// <summary>
        /// Gets or sets the vat settings to use when importing orders.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("VAT Settings")]
        [Description("Configure custom VAT settings to use when importing orders.")]
        [TypeConverter(typeof(VatSettingsTypeConverter))]
        [Editor(typeof(VatSettingsTypeEditor), typeof(UITypeEditor))]
        public VatSettings VatSettings { get; set; }

        #endregion

        #region Product Settings

        /// <summary>
        /// Gets or sets whether to allow stock allocation with negative stock when the sage setting allows it.
        /// </summary>
        [Category("Product Settings")]
        [DisplayName("Allow Negative Stock")]
        [Description("Choose whether to allow stock allocation to take the stock level of a product below 0, even when negative stock is allowed in Sage. Only takes affect when Auto Allocate Stock is set to Always and negative stock is enabled in Sage.")]
        public bool AllowNegativeStock { get; set; }

        /// <summary>
        /// Gets or sets whether to auto allocate stock on import.
        /// </summary>
        [Category("Product Settings")]
        [DisplayName("Auto Allocate Stock")]
        [Description("Choose whether to allocate stock to imported orders based on the SOP setting (default), or always/never allocate regardless of the SOP setting.")]
        public SageSettingEnum AutoAllocateStockEnum { get; set; }

        /// <summary>
        /// Gets or sets whether to automatically create products.
        /// </summary>
        [Category("Product Settings")]
        [DisplayName("Auto Create Products")]
        [Description("If a product is found, create the item within Sage.")]
        public bool AutoCreateProducts { get; set; }

        /// <summary>
        /// Gets or sets the default category
        /// </summary>
        [Category("Product Settings")]
        [DisplayName("Default Category")]
        [Description("Default category for newly created items.")]
        [Editor(typeof(DynamicOptionTypeEditor<ProductGroupOptionProvider, Sage200Company>), typeof(UITypeEditor))]
        public QuaberiaObject DefaultCategory { get; set; }

        /// <summary>
        /// Gets or sets the default carriage sku.
        /// </summary>
        [Category("Product Settings")]
        [DisplayName("Default Carriage Sku")]
        [Description("Default sku for carriage charge.")]
        [Editor(typeof(DynamicOptionTypeEditor<AdditionalChargeOptionProvider, Sage200Company>), typeof(UITypeEditor))]
        public QuaberiaObject DefaultCarriageSku { get; set; }

        /// <summary>
        /// Gets or sets the default warehouse
        /// </summary>
        [Category("Product Settings")]
        [DisplayName("Default Warehouse")]
        [Description("Default warehouse to use when a location is not specified in the input file. Applies to the order header and when auto creating new products.")]
        [Editor(typeof(DynamicOptionTypeEditor<WarehouseOptionProvider, Sage200Company>), typeof(UITypeEditor))]
        public QuaberiaObject DefaultWarehouse { get; set; }

        /// <summary>
        /// Gets or sets the field to use for product lookups.
        /// </summary>
        [Category("Product Settings")]
        [DisplayName("Product Lookup")]
        [Description("Field to use when searching for stock items.")]
        public QuaberiaObject ProductLookup { get; set; }

        /// <summary>
        /// Gets or sets the sort type to use for traceable items.
        /// </summary>
        [Category("Product Settings")]
        [DisplayName("Traceable Sort Type")]
        [Description("Sort type to use when allocating/despatching traceable items, when a batch/serial number is not specified in the input file.")]
        public TraceableSortType TraceableSortType { get; set; }

        /// <summary>
        /// Gets or sets whether to use multiple warehouses.
        /// </summary>
        [Category("Product Settings")]
        [DisplayName("Use Multiple Warehouses")]
        [Description("Use multiple warehouses for stock items.")]
        public bool UseMultipleWarehouses { get; set; }

        /// <summary>
        /// Gets or sets whether to use only warehouses marked as used for trading sales.
        /// </summary>
        [Category("Product Settings")]
        [DisplayName("Use Sales Trading Warehouses")]
        [Description("Use warehouses marked for sales trading.")]
        public bool UseWarehousesMarkedForTradingSales { get; set; }

        /// <summary>
        /// Gets or sets the warehouse sort type to use.
        /// </summary>
        [Category("Product Settings")]
        [DisplayName("Warehouse Sort Type")]
        [Description("Sort type to use for warehouses.")]
        public WarehouseSortType WarehouseSortType { get; set; }

        #endregion

        /// <summary>
        /// Gets or sets whether prices contain tax.
        /// </summary>
        [Browsable(false)]
        public bool PricesIncludeTax { get; set; }

        /// <summary>
        /// True only when the lookup setting's string value is exactly "Barcode", with a
        /// case-sensitive comparison. Item prevalidation and friendly identifiers switch between
        /// Barcode and Sku on it, while SetStockItem switches on the same string itself.
        /// </summary>
        private bool UsingBarcode => ((string)ProductLookup == "Barcode");

        /// <summary>
        /// Hidden legacy account reference setting. Within this class it is read only by Upgrade,
        /// which copies it together with AlphabeticLength and NumericLength into
        /// AutoGenerateAccountReferences.
        /// </summary>
        [Browsable(false)]
        public bool AutoGenerateAccountReference { get; set; }

        /// <summary>
        /// Hidden legacy setting, 3 by default, folded into AutoGenerateAccountReferences by
        /// Upgrade.
        /// </summary>
        [Browsable(false)]
        public int AlphabeticLength { get; set; }

        /// <summary>
        /// Hidden legacy setting, 3 by default, folded into AutoGenerateAccountReferences by
        /// Upgrade.
        /// </summary>
        [Browsable(false)]
        public int NumericLength { get; set; }

        /// <summary>
        /// Hidden legacy flag. Upgrade maps true to AutoAllocateStockEnum Always and false to
        /// AsSage; the import itself reads only AutoAllocateStockEnum.
        /// </summary>
        [Browsable(false)]
        public bool AutoAllocateStock { get; set; }

        #endregion

        #region Declarations

        /// <summary>
        /// Reset at the start of each run and set once from the SOP settings and
        /// AutoPrintPickingList, so every posted order in the run follows the same choice.
        /// </summary>
        private bool _printPickingList = false;
        /// <summary>
        /// Reset for every order. SetStockItem raises it when a stock line is given a
        /// DirectToCustomer or MakeToOrder fulfilment method, and the back-to-back purchase order
        /// step runs only when it is set.
        /// </summary>
        private bool _containsBackToBackItems = false;

        #endregion

        #region Constructor

        /// <summary>
        /// Initialises a new instance of the <see cref="ImportSalesOrders"/> class.
        /// </summary>
        public ImportSalesOrders()
            : base("sales_orders")
        {
            // Defaults for a new task: lookup by SKU, and a fixed product group, warehouse and
            // carriage charge code. Stock allocation and picking-list printing follow Sage,
            // negative stock is allowed where Sage allows it, and duplicate prevention is on.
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

        #endregion

        #region Public Methods

        /// <summary>
        /// Processes every sales order of the input company in turn. A failure inside one order is
        /// caught, logged on that order, and the next order follows. Only an exception outside the
        /// per-order block, such as one from Initialise or from the SOP ledger fetch, marks the
        /// whole run as Fail. OutCount and ErrorCount are read from the success and fail
        /// collections after Deinitialise.
        /// </summary>
        protected override void RunSageImportInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            // Assumed successful until the outer catch sees an exception; failures of single
            // orders don't change it.
            LastResult = ResultCode.Success;

            try
            {
                // Initialise is paired with Deinitialise in the outer finally, so Deinitialise
                // runs even when the loop throws.
                Initialise();

                _printPickingList = false;

                // poNew, sop, the hold flag and the back-to-back flag are declared outside the
                // loop but reset at the top of every iteration. They have to be, because the
                // catch, finally and post-processing blocks read them after an order has been
                // handled.
                bool poNew = true;

                SOPOrderReturn sop = null;
                // The ledger is fetched once per run and passed to UpsertItems; its Setting is
                // kept in _sopSetting for the helper methods.
                SOPLedger sopLedger = SOPLedgerFactory.Factory.Fetch();

                Customer so_customer = null;

                _sopSetting = sopLedger.Setting;

                // PrintPickingLists need to be on
                if (_sopSetting.PrintPickingLists && (AutoPrintPickingList == SageSettingEnum.Always || (AutoPrintPickingList == SageSettingEnum.AsSage && _sopSetting.AutoPrintPickingLists)))
                {
                    // Example: with AutoPrintPickingList set to AsSage, printing happens only if
                    // Sage has both PrintPickingLists and AutoPrintPickingLists on. With Always,
                    // only PrintPickingLists must be on. With Never, neither branch matches and
                    // lists are never printed.
                    _printPickingList = true;
                }

                // Built here so that duplicate checks, the existing-document lookup and friendly
                // record identifiers all go through the run's truth store and workflow id.
                _salesDocumentHelper = new SalesDocumentHelper(
                    log,
                    RunTime.Truth,
                    RunTime.ActiveWorkflow.Id);

                // Holds a lock on the Sage document while it is edited. It is disposed early after
                // update prevalidation and again in the per-order finally, and set back to null
                // each time so a disposed lock is never reused for the next order.
                ActiveLock poLock = null;

                // Set when an on-hold customer is released for this order, so the finally block
                // knows to put the hold back.
                var customerAccountOnHoldInSage = false;

                // count is a float, so inc / count below is floating-point division; with integer
                // division every step before the last would report 0. InCount records how many
                // orders were read.
                float count = InCount = InputCompany.SalesOrders.Count;
                int inc = 0;

                foreach (SalesOrder so in InputCompany.SalesOrders)
                {
                    // The order's own credit limit setting wins; when it is null, the task's
                    // CheckCreditLimit is used. The result is read after CalculateValues to decide
                    // whether to put the order on hold.
                    so.ExceededCreditLimitPutOnHold = so.ExceededCreditLimitPutOnHold ?? CheckCreditLimit;
                    sop = null;
                    poNew = true;
                    customerAccountOnHoldInSage = false;
                    _containsBackToBackItems = false;
                    // Cleared only by the catch block or by the post-processing steps, and it
                    // gates allocation, printing, despatch and invoicing after posting. An order
                    // left through continue never reaches that stage: continue runs the finally
                    // block and then skips the rest of the loop body.
                    var shouldOrderBeConfirmedAndPosted = true;

                    try
                    {
                        #region Duplicate Order Check

                        // Receives the Sage order number of an earlier import of this record. It
                        // is written onto the failed order so the output shows which document the
                        // order duplicates.
                        string salesOrderNumber;

                        // Two duplicate checks run in turn. The first checks against the
                        // collection the document helper returns for this order; the second uses
                        // the overload without a collection and runs only when the first finds
                        // nothing. A match from either fails the order.
                        if (IsDuplicateRecord(PreventDuplicates, so, out salesOrderNumber, _salesDocumentHelper.GetCollectionFromQuaberiaDocument(so)) || IsDuplicateRecord(PreventDuplicates, so, out salesOrderNumber))
                        {
                            so.SalesOrderNumber = salesOrderNumber;
                            FailCompany.SalesOrders.Add(so);
                            continue;
                        }

                        #endregion

                        // With ManualOrderNumber on, the XML must supply the number, and that
                        // number also serves to look up an existing Sage document of the same
                        // type.
                        if (ManualOrderNumber)
                        {
                            if (string.IsNullOrEmpty(so.SalesOrderNumber))
                            {
                                LogError(so, "The 'Manual Order Number' setting is enabled, but a SalesOrderNumber was not specified in the XML", "Import Error");
                                FailCompany.SalesOrders.Add(so);
                                continue;
                            }
                            else
                            {
                                // A non-null result means a document with this type and number is
                                // already in Sage. It becomes the document to update when the
                                // order asks for an update.
                                sop = SalesOrderHelper.FetchSOPOrderReturn(so.SalesOrderType, so.SalesOrderNumber);

                                // Finding an existing number is an error unless the order's
                                // RecordOperation carries the Update flag, so an Insert whose
                                // number is already in Sage fails here.
                                if (!so.RecordOperation.Has(RecordOperationEnum.Update) && sop != null)
                                {
                                    LogError(so, "Duplicate sales order number", "Import Error");
                                    FailCompany.SalesOrders.Add(so);
                                    continue;
                                }
                            }
                        }
                        else
                        {
                            // Without a manual number, Sage must generate numbers itself. If its
                            // automatic numbering is off, the order fails before anything is
                            // created.
                            if (!_sopSetting.AutoGenOrderReturnNos)
                            {
                                LogError(so, $"Automatic document number generation is switched off in Sage. To use a manual order number, you need to enable the manual order number setting on the {Name} task", "Import Error");
                                FailCompany.SalesOrders.Add(so);
                                continue;
                            }
                        }

                        #region Update Checks

                        // The update lookup through the truth store runs only when the
                        // manual-number fetch found nothing.
                        if (so.RecordOperation.HasFlag(RecordOperationEnum.Update) && sop == null)
                        {
                            sop = _salesDocumentHelper.GetSageDocumentFromQuaberiaDocument(so);

                            if (sop != null)
                            {
                                // The document returned by the helper is fetched again by type and
                                // number, so the rest of the import works on an object obtained
                                // the same way as in the manual-number path.
                                sop = SalesOrderHelper.FetchSOPOrderReturn((SOPDocumentTypeEnum)sop.DocumentType.TypeValue, sop.DocumentNo);
                            }

                            // Only a plain Update fails when nothing matches. Any other operation
                            // carrying the Update flag, as the message describes for Upsert, falls
                            // through with sop still null, and a new document is created.
                            if (sop == null && so.RecordOperation == RecordOperationEnum.Update)
                            {
                                LogError(so, $"A matching sales order couldn't be found in Sage but a RecordOperation of Update was specified. Specify a RecordOperation of Insert to create new sales orders, or Upsert if you would like to update existing sales orders and create them where they don't exist.", "Import Error");
                                FailCompany.SalesOrders.Add(so);
                                continue;
                            }
                        }

                        #endregion

                        // Runs for every line and for the carriage before any update
                        // prevalidation. For lines that then go through
                        // PreValidateSalesOrderItemForUpdate, the ShouldSet flags are recalculated
                        // field by field against the existing Sage line.
                        foreach (Item salesOrderItem in so?.SalesOrderItems)
                        {
                            salesOrderItem.ShouldSetAllSage200SalesOrderItemFields();
                        }

                        if (so.Carriage != null)
                        {
                            so.Carriage.ShouldSetAllSage200SalesOrderItemFields();
                        }

                        // Becomes true when the whole line collection is being replaced. It
                        // switches prevalidation from matching line by line to checking that every
                        // existing Sage line can be removed.
                        bool isItemOperationNew = false;

                        #region Existing order in Sage, update operation

                        if (sop != null)
                        {
                            // From here on the order updates an existing document: it is not
                            // cancelled on failure, the customer can't change and the task's
                            // default warehouse isn't applied.
                            poNew = false;

                            // A document that is complete in Sage is never edited.
                            if (sop.IsComplete)
                            {
                                LogError(so, "The document is complete in Sage and therefore can't be updated.", "Import Error");
                                FailCompany.SalesOrders.Add(so);
                                continue;
                            }

                            #region Sage order status check

                            // A Cancelled status on an update cancels the Sage document and ends
                            // processing for that order as a success, with no line changes and no
                            // posting. OrderHasBeenAllocatedException is allowed only for the
                            // Cancel call.
                            if (so.Status == DocumentStatusType.Cancelled.ToString())
                            {
                                Application.AllowableWarnings.Add(sop, typeof(OrderHasBeenAllocatedException));
                                sop.Cancel();
                                Application.AllowableWarnings.Delete(sop, typeof(OrderHasBeenAllocatedException));
                                SuccessCompany.SalesOrders.Add(so);
                                continue;
                            }
                            else if (sop.DocumentStatus == DocumentStatusEnum.OnHold)
                            {
                                // An on-hold Sage document is updated only when the input supplies
                                // a status other than OnHold. That status is saved first, so the
                                // rest of the update runs against a released document; without
                                // such a status the order fails.
                                if (!string.IsNullOrEmpty(so.Status) && so.Status != DocumentStatusType.OnHold.ToString())
                                {
                                    // Saves the new status with UpdateFlags.KeepLocked before the
                                    // line work begins.
                                    sop.DocumentStatus = SalesOrderHelper.GetSageStatus(so.Status);
                                    sop.Update(UpdateFlags.KeepLocked);
                                }
                                else
                                {
                                    LogError(so, "The document is on hold in Sage and therefore can't be updated.", "Import Error");
                                    FailCompany.SalesOrders.Add(so);
                                    continue;
                                }
                            }

                            #endregion

                            #region Operation handling

                            // Replace and Update collection operations are treated alike. Both
                            // become Update, which makes UpsertItems remove every existing Sage
                            // line and insert the incoming lines as new ones.
                            if ((so != null && so.SalesOrderItemsOperation == CollectionOperationEnum.Replace) || (so != null && so.SalesOrderItemsOperation == CollectionOperationEnum.Update))
                            {
                                // isItemOperationNew marks replace mode for the prevalidation
                                // branch below.
                                so.SalesOrderItemsOperation = CollectionOperationEnum.Update;
                                isItemOperationNew = true;

                                foreach (Item salesOrderItem in so?.SalesOrderItems)
                                {
                                    // A per-line Update or Delete has nothing to act on when all
                                    // lines are replaced, so such lines record an error on the
                                    // order. All other lines, NotSet ones included, are turned
                                    // into Inserts.
                                    if (salesOrderItem.RecordOperation == RecordOperationEnum.Update ||
                                        salesOrderItem.RecordOperation == RecordOperationEnum.Delete)
                                    {
                                        LogError(so, $"The '{salesOrderItem.RecordOperation}' RecordOperation is not valid for sales order items when the SalesOrderItemsOperation is '{so.SalesOrderItemsOperation}'. The SalesOrderItemsOperation must be set to 'Update' to update or delete existing sales order lines.", "Import Error");
                                        FailCompany.SalesOrders.Add(so);
                                    }
                                    else
                                    {
                                        salesOrderItem.RecordOperation = RecordOperationEnum.Insert;
                                    }
                                }
                            }

                            #endregion

                            #region Item/carriage prevalidation

                            // Any single failing line or carriage clears this flag, but every line
                            // is still checked so the error lists all problems at once.
                            bool allSalesOrderItemsAndCarriageAreValidForUpdatingOrDeleting = true;
                            // The document is locked while its lines are compared. The lock is
                            // released once prevalidation passes, and the per-order finally
                            // releases it if the order fails here.
                            poLock = Application.Lock(sop);
                            // Collects the failure reasons from every check below, each one
                            // followed by a comma and a space.
                            StringBuilder salesOrderItemStatusValidation = new StringBuilder(1000);

                            ////Update sales order item operation.
                            if (!isItemOperationNew)
                            {
                                //Items
                                int currentIndex = 0;
                                // Per-line mode: each incoming line is matched to a Sage line by
                                // UniqueId, or by Sku plus PrintSequenceNumber. The zero-based
                                // index passed along is used only to name the line in messages
                                // when it has no other identifiers.
                                foreach (Item salesOrderItem in so?.SalesOrderItems)
                                {
                                    bool salesOrderItemIsValidForUpdatingOrDeleting =
                                        this.PreValidateSalesOrderItemForUpdateOrDelete(
                                            sop,
                                            salesOrderItem,
                                            currentIndex++,
                                            salesOrderItemStatusValidation);

                                    if (!salesOrderItemIsValidForUpdatingOrDeleting)
                                    {
                                        allSalesOrderItemsAndCarriageAreValidForUpdatingOrDeleting = false;
                                    }
                                }

                                //Carriage
                                if ((so != null && so.Carriage != null && (so.Carriage.QtyOrdered > 0)))
                                {
                                    // The carriage is checked with a null index, so its friendly
                                    // name says it sits under the Carriage node.
                                    bool salesOrderItemIsValidForUpdatingOrDeleting =
                                        this.PreValidateSalesOrderItemForUpdateOrDelete(
                                            sop,
                                            so.Carriage,
                                            null,
                                            salesOrderItemStatusValidation);

                                    if (!salesOrderItemIsValidForUpdatingOrDeleting)
                                    {
                                        allSalesOrderItemsAndCarriageAreValidForUpdatingOrDeleting = false;
                                    }
                                }

                                // Example: after "failed to find stock item with Sku 'A1' on the
                                // sales order, " the Remove drops the final comma and space before
                                // the text goes into the error. Every path that clears the flag
                                // also appends a reason, so the trim never runs on an empty
                                // builder.
                                if (!allSalesOrderItemsAndCarriageAreValidForUpdatingOrDeleting)
                                {
                                    salesOrderItemStatusValidation.Remove(salesOrderItemStatusValidation.Length - 2, 2);
                                    LogError(so, $"One or more items on the order in Sage failed to pass prevalidation for update or delete: {salesOrderItemStatusValidation.ToString()}.", "Import Error");
                                }
                            }
                            else
                            {
                                //Existing lines
                                foreach (SOPOrderReturnLine existingLine in sop.Lines)
                                {
                                    // Replace mode: every existing line must be removable. A
                                    // standard item line that is linked to a purchase order line,
                                    // or has despatched or allocated stock, blocks the
                                    // replacement; other line types are not checked.
                                    if (existingLine is SOPStandardItemLine && existingLine.HasPOPOrder && existingLine.POPOrderReturnLine != null)
                                    {
                                        salesOrderItemStatusValidation.AppendFormat("item with code {0} is linked to a item line on purchase order {1}, ", existingLine.ItemCode, existingLine.POPOrderReturnLine.POPOrderReturn.DocumentNo);
                                        allSalesOrderItemsAndCarriageAreValidForUpdatingOrDeleting = false;
                                    }

                                    if (existingLine.DespatchReceiptQuantity > 0 && existingLine is SOPStandardItemLine)
                                    {
                                        salesOrderItemStatusValidation.AppendFormat("item with code {0} has a despatched quantity of {1}, ", existingLine.ItemCode, existingLine.DespatchReceiptQuantity);
                                        allSalesOrderItemsAndCarriageAreValidForUpdatingOrDeleting = false;
                                    }

                                    if (existingLine.AllocatedQuantity > 0 && existingLine is SOPStandardItemLine)
                                    {
                                        salesOrderItemStatusValidation.AppendFormat("item with code {0} has a allocated quantity of {1}, ", existingLine.ItemCode, existingLine.AllocatedQuantity);
                                        allSalesOrderItemsAndCarriageAreValidForUpdatingOrDeleting = false;
                                    }
                                }

                                // Replace-mode errors list every blocking line after the same
                                // trailing comma-and-space trim.
                                if (!allSalesOrderItemsAndCarriageAreValidForUpdatingOrDeleting)
                                {
                                    salesOrderItemStatusValidation.Remove(salesOrderItemStatusValidation.Length - 2, 2);
                                    LogError(so, $"One or more items on the order in Sage have a allocated or despatch quantity greater than 0, or are linked to a purchase order. In order to update the lines on an existing order in Sage the existing items cannot have any allocated or despatched quantities associated and cannot be linked to a purchase order item: {salesOrderItemStatusValidation.ToString()}.", "Import Error");
                                }
                            }

                            salesOrderItemStatusValidation.Clear();
                            salesOrderItemStatusValidation = null;

                            #endregion

                            // Failed prevalidation stops the order before anything in Sage has
                            // changed, apart from a status change already saved for an on-hold
                            // document.
                            if (!allSalesOrderItemsAndCarriageAreValidForUpdatingOrDeleting)
                            {
                                FailCompany.SalesOrders.Add(so);
                                continue;
                            }

                            // Released before the header work; a new lock is taken after the
                            // header Update further down.
                            if (poLock != null)
                            {
                                poLock.Dispose();
                                poLock = null;
                            }
                        }

                        #endregion

                        // Order-level prevalidation covers the customer, the default warehouse,
                        // addresses, delivery dates and every line. It also rewrites fields on the
                        // order that the code below relies on, such as AccountReference and the
                        // delivery address.
                        if (!PreValidateSalesOrder(so, sop))
                        {
                            FailCompany.SalesOrders.Add(so);
                            continue;
                        }

                        #region New Order

                        // A new document's class follows SalesOrderType. Any other value, Order
                        // included, creates an SOPOrder and sets the type to Order, so the truth
                        // record and post-processing see the type that was actually created.
                        if (sop == null)
                        {
                            switch (so.SalesOrderType)
                            {
                                case SalesOrderType.Quote:
                                    sop = new SOPQuote();
                                    break;
                                case SalesOrderType.SopProforma:
                                    sop = new SOPProforma();
                                    break;
                                case SalesOrderType.Return:
                                    sop = new SOPReturn();
                                    break;
                                default:
                                    so.SalesOrderType = SalesOrderType.Order;
                                    sop = new SOPOrder();
                                    break;
                            }

                        }

                        #endregion

                        // For an update, an AccountReference that differs from the document's
                        // customer is replaced by the existing one with a warning, so the lookup
                        // below always uses the document's own customer.
                        if (!string.IsNullOrEmpty(so.AccountReference))
                        {
                            if (!poNew && so.AccountReference != sop.Customer.Reference)
                            {
                                so.AccountReference = sop.Customer.Reference;
                                LogWarning(so, $"The account reference can't be changed when updating an existing sales order. The existing account '{so.AccountReference}' will remain.");
                            }

                            // Looks the customer up by account reference; a null result leads to
                            // the auto-create branch below.
                            so_customer = (Customer)(Sage.Accounting.SalesLedger.SalesModuleFactory.Factory.Fetch().Customers)[
                                so.AccountReference];
                        }
                        else
                        {
                            so_customer = null;
                        }

                        // With no customer, either AutoCreateAccounts builds one from the order's
                        // details or the order fails.
                        if (so_customer == null)
                        {
                            if (AutoCreateAccounts)
                            {
                                var newCustomer = so.GetCustomer();

                                // On success, the new account's reference is written back to the
                                // order and looked up again. On failure, the customer's errors are
                                // copied onto the order.
                                if (ImportCustomer(newCustomer))
                                {
                                    so.AccountReference = newCustomer.AccountReference;
                                    so_customer = (Customer)(Sage.Accounting.SalesLedger.SalesModuleFactory.Factory.Fetch().Customers)[so.AccountReference];
                                }
                                else
                                {
                                    so.Errors.AddRange(newCustomer.Errors);
                                    FailCompany.SalesOrders.Add(so);
                                    continue;
                                }
                            }
                            else
                            {
                                LogError(so, $"The customer account could not be found in Sage and Auto Create Accounts is not enabled", "Import Error");
                                FailCompany.SalesOrders.Add(so);
                                continue;
                            }
                        }

                        #region On-hold checks

                        // A customer on hold is taken off hold only for this import. finally puts
                        // the hold back, even if the order fails. OrderOnHold also
                        // places the order on hold.
                        if (so.CustomerOnHoldProcess.HasValue &&
                            (so.CustomerOnHoldProcess.Value == CustomerOnHoldProcessEnum.Ignore ||
                             so.CustomerOnHoldProcess.Value ==
                             CustomerOnHoldProcessEnum.OrderOnHold) && so_customer.OnHold)
                        {
                            // The hold is lifted and saved now so the order can be entered and
                            // posted. customerAccountOnHoldInSage makes the finally block set the
                            // hold back after this order, whatever the outcome.
                            so_customer.OnHold = false;
                            so_customer.Update();

                            customerAccountOnHoldInSage = true;

                            // OrderOnHold also marks the order's status as OnHold. That status
                            // reaches the Sage document before confirm for non-order types, and
                            // after posting and allocation for orders.
                            if (so.CustomerOnHoldProcess.Value == CustomerOnHoldProcessEnum.OrderOnHold)
                            {
                                so.Status = DocumentStatusType.OnHold.ToString();
                            }
                        }

                        #endregion

                        if (poNew)
                        {
                            // For new documents, the ledger's automatic numbering is turned off
                            // when manual numbers are used. The document first gets a temporary
                            // number, which a manual number replaces below.
                            sop.SOPLedger.Setting.AutoGenOrderReturnNos = !ManualOrderNumber;
                            sop.DocumentNo = TemporaryDocumentNumberManager.GetNextTemporaryDocumentNumber();
                        }

                        // AutoPrintInvoice also asks Sage to print additional charge invoices and
                        // credits for this document.
                        if (AutoPrintInvoice)
                        {
                            sop.CreateAdditionalChargeInvoiceCredit = SOPOrderReturn.PrintAdditionalChargeInvoiceCreditEnum.Print;
                        }

                        // Applied to every order, new or updated, so an update can clear the flag
                        // as well as set it.
                        sop.ReadyForInvoicePrint = ReadyForInvoicePrint;

                        if (poNew)
                        {
                            // EntryType is reset only on new documents.
                            sop.EntryType = SOPOrderEntryTypeEnum.NotSet;

                            if (ManualOrderNumber)
                            {
                                // A manual number replaces the temporary one on new documents
                                // only; updates keep their existing number.
                                sop.DocumentNo = so.SalesOrderNumber;
                            }
                        }

                        #region Set Header Information

                        // Several warnings are allowed for the header work: a reused number, past
                        // delivery dates, delivery before the order date, two numbered conditions
                        // and a change of customer. CustomerChangedException is withdrawn again
                        // right after the customer is assigned.
                        Application.AllowableWarnings.Add(sop,
                            typeof(OrderNumberAlreadyExistsException));

                        Application.AllowableWarnings.Add(sop,
                            typeof(DeliveryDateIsInThePastException));

                        Application.AllowableWarnings.Add(sop,
                            typeof(DeliveryDateIsEarlierThanOrderDateException));

                        Application.AllowableWarnings.Add(sop, typeof(Ex20301Exception));

                        Application.AllowableWarnings.Add(sop, typeof(Ex10458Exception));

                        Application.AllowableWarnings.Add(sop, typeof(CustomerChangedException));

                        sop.Customer = so_customer;

                        Application.AllowableWarnings.Delete(sop, typeof(CustomerChangedException));

                        // Orders for the configured cash order account become cash orders. Further
                        // down, that lets the input's invoice address replace the cash account
                        // invoice address.
                        if (_sopSetting.AllowCashOrders && _sopSetting.CashOrderAccount.Reference == sop.Customer.Reference)
                        {
                            sop.CustomerType = CustomerAccountTypeEnum.CashOrder;
                        }

                        #region Handle Order Currency and Exchange Rate Changes

                        // A supplied currency must match the customer account's currency; an empty
                        // one is filled from the account so the output carries it.
                        if (!string.IsNullOrEmpty(so.Currency))
                        {
                            if (so_customer.CustomerAccount.Currency.CurrencyISOCode.Code != so.Currency)
                            {
                                LogError(so, "The currency specified does not match the account currency", "Import Error");
                                FailCompany.SalesOrders.Add(so);
                                continue;
                            }
                        }
                        else
                        {
                            so.Currency = so_customer.CustomerAccount.Currency.CurrencyISOCode.Code;
                        }

                        //Only change exchange values foreign currencies.
                        if (so_customer.CustomerAccount.Currency.ThisIsBaseCurrency)
                        {
                            // Base currency: the order's rate must be absent or exactly 1, and it
                            // is then replaced with the document's rate. Example: ForeignRate 1.2
                            // on a base-currency account fails the order, while a null ForeignRate
                            // becomes the document's rate.
                            so.CurrencyUsed = false;

                            if (so.ForeignRate != null && so.ForeignRate != 1)
                            {
                                LogError(so, "An exchange rate cannot be set because the order is in the base currency", "Import Error");
                                FailCompany.SalesOrders.Add(so);
                                continue;
                            }                     

                            so.ForeignRate = (double)sop.ExchangeRate;
                        }
                        else
                        {
                            // Foreign currency: a supplied rate overrides the document's rate;
                            // otherwise the document's rate is copied back onto the order.
                            so.CurrencyUsed = true;

                            if (so.ForeignRate != null)
                            {
                                sop.ExchangeRate = (decimal)so.ForeignRate;
                            }
                            else
                            {
                                so.ForeignRate = (double)sop.ExchangeRate;
                            }
                        }

                        #endregion

                        // The order's own warehouse name wins on both new and updated documents,
                        // and the task default is used only for new ones. Each choice is saved
                        // with Update immediately.
                        if (!string.IsNullOrEmpty(so.DefaultWarehouse))
                        {
                            sop.Warehouse = StockHelper.GetWarehouse(new Location() { Name = so.DefaultWarehouse });
                            sop.Update();
                        }
                        else if (poNew && !string.IsNullOrEmpty((string)DefaultWarehouse))
                        {
                            sop.Warehouse = StockHelper.GetWarehouse(new Location() { Name = (string)DefaultWarehouse });
                            sop.Update();
                        }

                        // Header dates keep the document's current value when the input has none,
                        // and only the date part of an input value is used.
                        sop.DocumentDate = so.SalesOrderDate.HasValue ? so.SalesOrderDate.Value.Date : sop.DocumentDate;

                        sop.PromisedDeliveryDate = so.PromisedDeliveryDate.HasValue
                            ? so.PromisedDeliveryDate.Value.Date
                            : sop.PromisedDeliveryDate;

                        sop.RequestedDeliveryDate = so.RequestedDeliveryDate.HasValue
                            ? so.RequestedDeliveryDate.Value.Date
                            : sop.RequestedDeliveryDate;

                        // An empty customer order number leaves the existing one in place.
                        sop.CustomerDocumentNo = !string.IsNullOrEmpty(so.CustomerOrderNumber)
                            ? so.CustomerOrderNumber
                            : sop.CustomerDocumentNo;

                        // Saves the header before the document is locked and lines are added.
                        sop.Update();

                        #endregion

                        #region Item lines specific properties

                        // The lock taken here is held through the line work, confirm and post, and
                        // released in the per-order finally.
                        poLock = Application.Lock(sop);

                        // The order's VatInclusive value wins, with PricesIncludeTax as the
                        // fallback. SetChargeLineItem later reads this to decide whether to
                        // convert prices to net.
                        sop.ArePricesTaxInclusive = so.VatInclusive ?? PricesIncludeTax;

                        // Taken-by and tax number are overwritten only when supplied.
                        sop.DocumentCreatedBy = !string.IsNullOrEmpty(so.TakenBy) ? so.TakenBy : sop.DocumentCreatedBy;

                        sop.SOPDocDelAddress.TaxNo = !string.IsNullOrEmpty(so.TaxNumber) ? so.TaxNumber : sop.SOPDocDelAddress.TaxNo;

                        // Priority must be a single character that is not a digit. Example: 'b' is
                        // stored as 'B', while 'bb' and '7' only log a warning and leave the
                        // document's priority unchanged.
                        if (!string.IsNullOrWhiteSpace(so.Priority) && so.Priority.Length > 0)
                        {
                            if (so.Priority.Length > 1)
                            {
                                string errorMessage =
                                    $"Value specified for Priority '{so.Priority}' is too long";
                                LogWarning(so, errorMessage);
                            }
                            else if (char.IsNumber(so.Priority[0]))
                            {
                                string errorMessage =
                                    $"Value specified for Priority '{so.Priority}' is invalid as a number was used";
                                LogWarning(so, errorMessage);
                            }
                            else
                            {
                                sop.Priority = so.Priority.ToUpper();
                            }
                        }

                        // The global tax code is looked up by its code as text. If no tax code
                        // matches, the delivery address keeps its current tax code and no message
                        // is logged.
                        if (so.GlobalTaxCode.HasValue)
                        {
                            var taxCodes = TaxModuleFactory.Factory.Fetch().TaxCodes;

                            taxCodes.Query.Filters.Clear();
                            taxCodes.Query.Filters.Add(new Filter("Code", so.GlobalTaxCode.ToString()));
                            taxCodes.Query.Find();

                            if (taxCodes.First != null)
                            {
                                sop.SOPDocDelAddress.TaxCode = taxCodes.First;
                            }
                        }

                        // The delivery contact is the delivery address, or the invoice address
                        // when no delivery address is set. PreValidateSalesOrder nulls both when
                        // neither has an Address1, which sends the order to the branch that uses
                        // the customer's main address.
                        Contact soContact = so.SalesOrderDeliveryAddress != null
                            ? so.SalesOrderDeliveryAddress
                            : so.SalesOrderAddress != null
                                ? so.SalesOrderAddress
                                : null;

                        if (soContact != null)
                        {
                            ContactToDelAddress(sop, soContact);
                        }
                        else
                        {
                            // With no address in the input, the document uses the invoice address.
                            // The order's delivery address is filled from the customer's main
                            // address so the output shows where the order will go.
                            sop.UseInvoiceAddress = true;

                            so.SalesOrderDeliveryAddress = new Contact();

                            so.SalesOrderDeliveryAddress.Address1 = sop.Customer.MainAddress.AddressLine1;
                            so.SalesOrderDeliveryAddress.Address2 = sop.Customer.MainAddress.AddressLine2;
                            so.SalesOrderDeliveryAddress.Address3 = sop.Customer.MainAddress.AddressLine3;
                            so.SalesOrderDeliveryAddress.Postcode = sop.Customer.MainAddress.PostCode;
                            so.SalesOrderDeliveryAddress.Country = sop.Customer.MainAddress.CountryCode.Code;
                            // With segmented addresses, town and county come from separate fields;
                            // otherwise the town is taken from the fourth address line.
                            if (_segmentedAddressesEnabled)
                            {
                                so.SalesOrderDeliveryAddress.Town = sop.Customer.MainAddress.City;
                                so.SalesOrderDeliveryAddress.County = sop.Customer.MainAddress.County;
                            }
                            else
                            {
                                so.SalesOrderDeliveryAddress.Town = sop.Customer.MainAddress.AddressLine4;
                            }
                            so.SalesOrderDeliveryAddress.CountryName = sop.Customer.MainAddress.Country;
                        }

                        #region Cash account invoice address

                        // Cash orders only: a supplied invoice address with an Address1 replaces
                        // the cash account invoice address on the document.
                        if (sop.CustomerType == CustomerAccountTypeEnum.CashOrder && so.SalesOrderAddress != null && !string.IsNullOrEmpty(so.SalesOrderAddress.Address1))
                        {
                            sop.CashAcctInvoiceAddress.PostalName = so.SalesOrderAddress.GetCompany();
                            sop.CashAcctInvoiceAddress.AddressLine1 = so.SalesOrderAddress.Address1;
                            sop.CashAcctInvoiceAddress.AddressLine2 = so.SalesOrderAddress.Address2;
                            sop.CashAcctInvoiceAddress.AddressLine3 = so.SalesOrderAddress.Address3;
                            sop.CashAcctInvoiceAddress.AddressLine4 = so.SalesOrderAddress.Address4;
                            sop.CashAcctInvoiceAddress.PostCode = so.SalesOrderAddress.Postcode;
                            // The country name is taken from the delivery address's country code,
                            // not from the invoice address.
                            if (_segmentedAddressesEnabled)
                            {
                                sop.CashAcctInvoiceAddress.City = so.SalesOrderAddress.Town;
                                sop.CashAcctInvoiceAddress.County = so.SalesOrderAddress.County;
                                sop.CashAcctInvoiceAddress.Country = sop.SOPDocDelAddress.CountryCode.Name;
                            }
                        }

                        #endregion

                        // Adds, updates or replaces the normal lines. Each line is posted as it is
                        // set, and a failure on any line throws out of the order.
                        UpsertItems(so, sop, sopLedger, Company.MMSApp);

                        // The carriage is processed only when it has a positive quantity, and it
                        // is always handled as an additional charge line.
                        if (so.Carriage != null && so.Carriage.QtyOrdered > 0)
                        {
                            // Forcing the type to ChargeLine makes UpsertSageItemLine create an
                            // additional charge line and makes friendly names say additional
                            // charge.
                            so.Carriage.Type = ItemType.ChargeLine;

                            bool carriage_sii_new;
                            // Finds the existing carriage line when the carriage has an update
                            // operation and a UniqueId; otherwise a new SOPAdditionalChargeLine is
                            // created.
                            var chargeLine = this.UpsertSageItemLine(sop, so.Carriage, out carriage_sii_new);

                            // Puts the line in the document's Lines and points it back to the
                            // document before its values are set.
                            LinkSopOrderReturnAndSopOrderReturnLine(sop, chargeLine);

                            try
                            {
                                SetChargeLineItem(sop, so.Carriage, so, ItemLineType.Carriage, ref chargeLine);
                            }
                            catch (Exception e)
                            {
                                // If setting fails, a newly created carriage line is detached and
                                // removed from the document so it isn't left on the order. An
                                // existing line is left as it was.
                                if (chargeLine != null && carriage_sii_new)
                                {
                                    chargeLine.SOPOrderReturn = null;

                                    if (sop != null && sop.Lines != null && sop.Lines.Contains(chargeLine))
                                    {
                                        sop.Lines.Remove(chargeLine);
                                    }
                                }

                                // The message names the carriage, and the original exception is
                                // kept as the inner exception.
                                throw new Exception($"Unable to add {GetFriendlyItemIdentifier(so.Carriage)}: {e.Message}", e);
                            }
                        }

                        // Totals are recalculated after all lines are in, because the credit limit
                        // check and the order discount below rely on SubtotalGoodsValue.
                        sop.CalculateValues();

                        // Each of Notes1 to Notes3 that isn't empty becomes its own posted comment
                        // line.
                        AddNotes(sop, so);

                        // Only SOPOrder documents are credit checked. The OnHold status set here
                        // reaches the document in the status update after posting.
                        if (sop is SOPOrder && so.ExceededCreditLimitPutOnHold == true && ((SOPOrder)sop).IsCreditLimitExceeded)
                        {
                            so.Status = DocumentStatusType.OnHold.ToString();
                        }

                        // Non-order documents take their status from the input now, before
                        // confirm. The mapped Sage status is converted back so the output shows
                        // the status Sage accepted.
                        if (sop.DocumentType != SOPDocumentTypeEnum.Order)
                        {
                            sop.DocumentStatus = SalesOrderHelper.GetSageStatus(so.Status);
                            so.Status = SalesOrderHelper.GetQuaberiaStatus(sop.DocumentStatus).ToString();
                        }

                        // Settlement days are set only together with a settlement discount.
                        if (so.SettlementDiscount != null)
                        {
                            sop.SettlementDiscPercent = (decimal)so.SettlementDiscount.Value;

                            if (so.SettlementDays != null)
                            {
                                sop.SettlementDiscountDays = so.SettlementDays.Value;
                            }
                        }

                        // The discount is applied when either a value or a percentage is given; a
                        // given percentage wins over the value.
                        if (so.NetValueDiscount != null || so.NetValueDiscountPercent != null)
                        {
                            // A fixed discount is turned into a percentage of the goods subtotal.
                            // Example: NetValueDiscount 20 on a subtotal of 200 gives 10%, which
                            // is set as a percent discount. 250 on 200 gives 125% and fails the
                            // order, and any positive discount on a zero subtotal also fails.
                            so.NetValueDiscountPercent = so.NetValueDiscountPercent ??
                                                         (so.NetValueDiscount.Value /
                                                          (double)sop.SubtotalGoodsValue) * 100;

                            // A zero discount sets nothing; only values strictly between 0 and 100
                            // change the document.
                            if (sop.SubtotalGoodsValue > 0)
                            {
                                if (so.NetValueDiscountPercent >= 100)
                                {
                                    string errorMessage =
                                        $"Order discount could not be set on order with Id {so.Id}, the discount specified is greater than the total goods value of the order. Order discount must fall between 0% and 99.99% of the goods value.";
                                    throw new Exception(errorMessage);
                                }
                                else if (so.NetValueDiscountPercent > 0 && so.NetValueDiscountPercent < 100)
                                {
                                    sop.DiscountOrSurchargeType = DiscountOrSurchargeTypeEnum.Percent;
                                    sop.DocumentDiscountPercentValue = (decimal)so.NetValueDiscountPercent.Value;
                                }
                            }
                            else if (so.NetValueDiscountPercent > 0)
                            {
                                string errorMessage =
                                    $"Order discount could not be set on order with Id {so.Id}, the total goods value of the order is 0";
                                throw new Exception(errorMessage);
                            }
                        }

                        #region Set Payment Method

                        // Payment details are set only for orders that name a payment method.
                        if (sop is SOPOrder && !string.IsNullOrEmpty(so.PaymentRef))
                        {
                            SetPaymentMethod(sop as SOPOrder, so);
                        }

                        #endregion

                        #region Analysis Codes

                        // Header analysis codes are applied only when Sage allows them to be
                        // amended.
                        if (_sopSetting.AmendHeaderAnalysisCodes && so.AnalysisCodes.Count > 0)
                        {
                            GeneralHelper.SetAnalysisCodes(sop, so.AnalysisCodes);
                        }

                        #endregion

                        GeneralHelper.SetFields(sop, so.CustomFields, log);

                        // An existing document's header is saved here. Its delivery address is
                        // saved separately, unless the document uses the invoice address.
                        if (!poNew)
                        {
                            if (!sop.UseInvoiceAddress)
                            {
                                sop.SOPDocDelAddress.Update();
                            }

                            sop.Update();
                        }

                        GeneralHelper.SetFields(sop, so.CustomFields, log);

                        // For updates, lines marked Delete are found through the UniqueId that
                        // prevalidation stored, and then removed. UpsertItems skips these lines,
                        // so this is the only place they are handled.
                        if (!poNew)
                        {
                            foreach (var matchingSalesOrderItem in
                                so.SalesOrderItems.Where(i => i.RecordOperation == RecordOperationEnum.Delete))
                            {
                                bool sii_new;
                                // The lookup uses the stored UniqueId; a missing or ambiguous
                                // match throws and fails the order.
                                var line = this.UpsertSageItemLine(sop, matchingSalesOrderItem, out sii_new);

                                this.RemoveSopOrderReturnLine(sop, line);
                            }

                            // Saves the document once all deletions are done.
                            sop.Update();
                        }

                        #endregion

                        // Confirm is called on the concrete type. If an order's first attempt
                        // raises Ex20235Exception, it is confirmed again with the first argument
                        // false, and a warning says an order value discount was available but not
                        // applied.
                        if (sop is SOPOrder)
                        {
                            try
                            {
                                ((SOPOrder)sop).Confirm(true, true, true);
                            }
                            catch (Ex20235Exception)
                            {
                                ((SOPOrder)sop).Confirm(false, true, true);
                                log.Warning($"An order value discount was available for order with Id {so.Id}, but was not applied.");
                            }
                        }
                        else if (sop is SOPReturn)
                        {
                            ((SOPReturn)sop).Confirm(true);
                        }
                        else if (sop is SOPQuote)
                        {
                            ((SOPQuote)sop).Confirm(true);
                        }
                        else if (sop is SOPProforma)
                        {
                            ((SOPProforma)sop).Confirm(true);
                        }

                        #region Post Order

                        // Posting runs in one transaction. If Post throws, the commit is never
                        // reached and the catch below cancels a new document.
                        using (PersistentObjectTransaction transaction = new PersistentObjectTransaction())
                        {
                            if (sop is SOPOrder)
                            {
                                ((SOPOrder)sop).Post(true, true);
                            }
                            else if (sop is SOPReturn)
                            {
                                ((SOPReturn)sop).Post(true);
                            }
                            else if (sop is SOPQuote)
                            {
                                ((SOPQuote)sop).Post(true);
                            }
                            else if (sop is SOPProforma)
                            {
                                ((SOPProforma)sop).Post(true);
                                // Proformas also report their document number as ProformaNumber.
                                so.ProformaNumber = sop.DocumentNo;
                            }

                            transaction.Commit();

                            // The document number Sage holds after posting becomes the order's
                            // SalesOrderNumber. It is recorded in the truth store with the order
                            // id, the order type and the parent task id.
                            so.SalesOrderNumber = sop.DocumentNo;

                            RunTime.Truth.InsertRecord(so, so.SalesOrderNumber, so.Id, so.SalesOrderType.ToString(), Parent.Id);

                            // Notifying another application needs Create Client Initiators on the
                            // Sage connection; without it, only a warning is logged. Only SOPOrder
                            // documents send a message, and a failed notification is only a
                            // warning.
                            if (!Company.CreateClientInitiators && so.Notify != null)
                            {
                                log.Warning("You need to enable the 'Create Client Initiators' option in your Sage 200 connection before notifying 3rd party applications.");
                            }
                            else if (Company.CreateClientInitiators && so.Notify != null && sop is SOPOrder)
                            {
                                try
                                {
                                    log.Debug($"Creating cross cut message with the source, '{so.Notify.Name}'...",
                                                         LogLevelEnum.Task);

                                    // The message source is built from the Notify name and element
                                    // at the Post process point.
                                    CrossCutMessageSource source =
                                            new CrossCutMessageSource(
                                                    so.Notify.Name,
                                                    so.Notify.Element, ProcessPoint.Post);

                                    // If MessageService returns no instance, the null-conditional
                                    // operator skips the call.
                                    MessageService.GetInstance()?.Notify(source, sop as SOPOrder, new MessageArgs());

                                    log.Debug("Cross cut message sent.", LogLevelEnum.Task);
                                }
                                catch (Exception e)
                                {
                                    log.Warning($"Failed to notify sales order {so.SalesOrderNumber}", e);
                                }
                            }
                        }

                        #endregion

                        // Added to the successes as soon as posting finishes. Nothing in the
                        // allocation, printing, despatch or invoicing steps below moves it to the
                        // fail collection.
                        SuccessCompany.SalesOrders.Add(so);
                    }
                    catch (Exception e)
                    {
                        // Any exception in the order's try ends that order: it is logged against
                        // the order, counted as a failure, and post-processing is skipped.
                        LogError(so, e);
                        FailCompany.SalesOrders.Add(so);
                        shouldOrderBeConfirmedAndPosted = false;

                        #region Cancel unposted sales order in Sage

                        // Only documents created in this iteration are cancelled. An existing
                        // document that failed part-way through an update stays in Sage as it was
                        // at the point of failure.
                        if (poNew && sop != null)
                        {
                            Application.AllowableWarnings.Add(sop, typeof(OrderHasBeenAllocatedException));
                            sop.Cancel();
                            Application.AllowableWarnings.Delete(sop, typeof(OrderHasBeenAllocatedException));
                        }

                        #endregion
                    }
                    finally
                    {
                        // Puts the customer's hold back after an order that lifted it, whatever
                        // the outcome.
                        if (customerAccountOnHoldInSage && so_customer != null)
                        {
                            so_customer.OnHold = true;
                            so_customer.Update();
                        }

                        // UnlockChildren runs whenever a document was found or created, and the
                        // lock is disposed afterwards.
                        if (sop != null)
                        {
                            sop.UnlockChildren();
                        }

                        if (poLock != null)
                        {
                            poLock.Dispose();
                            poLock = null;
                        }
                    }

                    //Picking lists need printing, then Acknowledge, then Invoice, then Post Invoice

                    if (shouldOrderBeConfirmedAndPosted &&
                        !string.Equals("TBA", sop.DocumentNo))
                    {
                        // For SOPOrders, each later step is gated by
                        // shouldOrderBeConfirmedAndPosted, while allocation and the status update
                        // always run first. Post-processing also requires that the document number
                        // isn't the literal TBA.
                        if (sop.DocumentType == SOPDocumentTypeEnum.Order) // Order Specific
                        {
                            // Allocation follows AutoAllocateStockEnum, AllowNegativeStock and
                            // TraceableSortType, and runs before the final status is applied.
                            SalesOrderHelper.AutoAllocateStock(so, sop.DocumentNo, this.AutoAllocateStockEnum, this.AllowNegativeStock, this.TraceableSortType, log);    // So it shows under printing
                            // Applies the status decided earlier, such as OnHold from the credit
                            // check or from the customer-on-hold option, and echoes back the
                            // status Sage accepted.
                            sop.DocumentStatus = SalesOrderHelper.GetSageStatus(so.Status);
                            so.Status = SalesOrderHelper.GetQuaberiaStatus(sop.DocumentStatus).ToString();
                            // Saved before printing, so picking lists and acknowledgements see the
                            // allocation and the status.
                            sop.Update();

                            // Picking lists follow the run-wide decision. A failed print stops
                            // acknowledgement and despatch; an invoice print can still run
                            // afterwards, and its result decides posting.
                            if (_printPickingList)
                            {
                                shouldOrderBeConfirmedAndPosted = SalesOrderHelper.PrintPickingList(log, sop);
                            }

                            // Applies when Sage requires acknowledgements to be printed. With
                            // AutoAcknowledgeOrder on, the order is acknowledged now, and a
                            // failure is logged and stored on the order; otherwise the later steps
                            // continue only if the document has already been printed. Example:
                            // PrintOrderAcknowledges on, AutoAcknowledgeOrder off and
                            // DocumentPrintStatus NotPrinted stop despatch and invoice posting.
                            if (shouldOrderBeConfirmedAndPosted && _sopSetting.PrintOrderAcknowledges)
                            {
                                if (AutoAcknowledgeOrder)
                                {
                                    string errorMessage;
                                    shouldOrderBeConfirmedAndPosted = SalesOrderHelper.AcknowledgeOrder(log, sop as SOPOrder, out errorMessage);

                                    if (!shouldOrderBeConfirmedAndPosted)
                                    {
                                        log.Warning($"Failed to acknowledge sales order {sop.DocumentNo}: {errorMessage}");
                                        so.Errors.Add(new Error("Acknowledge Error", errorMessage));
                                    }
                                }
                                else if (sop.DocumentPrintStatus != DocumentPrintStatusEnum.NotPrinted)
                                {
                                    shouldOrderBeConfirmedAndPosted = true;
                                }
                                else
                                {
                                    shouldOrderBeConfirmedAndPosted = false;
                                }
                            }

                            // Despatch passes TraceableSortType for traceable items, and its
                            // result gates the invoice posting.
                            if (shouldOrderBeConfirmedAndPosted && AutoDespatchOrder)
                            {
                                shouldOrderBeConfirmedAndPosted = SalesOrderHelper.DespatchOrder(log, so, sop, this.TraceableSortType);
                            }

                            // Printing an invoice needs lines ready to print. Its result replaces
                            // the flag, so it decides whether the invoice is then posted.
                            if (sop.LinesReadyToPrint.Count > 0 && AutoPrintInvoice)
                            {
                                shouldOrderBeConfirmedAndPosted = SalesOrderHelper.PrintInvoice(log, sop, so);
                            }

                            // Posting the invoice needs the flag to still be true after every
                            // earlier step.
                            if (shouldOrderBeConfirmedAndPosted && AutoPostInvoice)
                            {
                                SalesOrderHelper.PostInvoice(log, sop, so);
                            }

                            // Back-to-back purchase orders are generated only when the order asks
                            // for them and a line was given a DirectToCustomer or MakeToOrder
                            // fulfilment method; otherwise a warning is logged.
                            if (so.GenerateBackToBackPurchaseOrder == true && sop is SOPOrder)
                            {
                                if (this._containsBackToBackItems)
                                {
                                    SalesOrderHelper.GenerateBackToBackPurchaseOrder(log, sop as SOPOrder);

                                    // The order is read again by document number so its lines show
                                    // their new purchase order links.
                                    SOPOrderReturns tempOrder = new SOPOrderReturns();
                                    tempOrder.Query.Filters.Add(new Filter("DocumentNo", sop.DocumentNo));
                                    tempOrder.Find();
                                    if (tempOrder.First != null)
                                    {
                                        SOPOrderReturn soTemp = tempOrder.First;

                                        foreach (SOPOrderReturnLine soLineTemp in soTemp.Lines)
                                        {
                                            if (soLineTemp.HasPOPOrder)
                                            {
                                                // prodCode holds the linked purchase order's
                                                // document number. It is written to every input item
                                                // whose Sku equals the Sage line's item code.
                                                string prodCode = soLineTemp.POPOrderReturnLine.POPOrderReturn.DocumentNo;

                                                foreach (Item item in so.SalesOrderItems)
                                                {
                                                    if (item.Sku == soLineTemp.ItemCode)
                                                    {
                                                        item.PurchaseOrderNumber = prodCode;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    log.Warning($"Failed to create a back to back purchase order for sales order {sop.DocumentNo}: There are no items which require a purchase order to be generated.");
                                }
                            }
                        }
                        else if (sop.DocumentType == SOPDocumentTypeEnum.Return) // Returns Specific
                        {
                            // Returns: without AutoDespatchOrder the flag is cleared, and only a
                            // successful invoice print can set it again before posting.
                            if (AutoDespatchOrder)
                            {
                                shouldOrderBeConfirmedAndPosted = SalesOrderHelper.DespatchOrder(log, so, sop, this.TraceableSortType);
                            }
                            else
                            {
                                shouldOrderBeConfirmedAndPosted = false;
                            }

                            if (sop.LinesReadyToPrint.Count > 0 && AutoPrintInvoice)
                            {
                                shouldOrderBeConfirmedAndPosted = SalesOrderHelper.PrintInvoice(log, sop, so);
                            }

                            if (shouldOrderBeConfirmedAndPosted && AutoPostInvoice)
                            {
                                SalesOrderHelper.PostInvoice(log, sop, so);
                            }
                        }

                        // Copies the allocated and despatched quantities back onto the input items
                        // for every posted document, including quotes and proformas.
                        this.UpdateQuantityAllocatedDespatchedOnSalesOrder(so, sop);
                    }

                    inc++;
                    // Example: after the 3rd of 8 orders, 3 / 8f * 100 gives 37.5, which
                    // Convert.ToInt32 rounds to the even value 38.
                    progress.Update(Convert.ToInt32(inc / count * 100));
                }
            }
            catch (Exception e)
            {
                // Reached only by exceptions outside an order's own try, and these fail the whole
                // task.
                log.Error(e);
                LastResult = ResultCode.Fail;
            }
            finally
            {
                // Cleared so that GetFriendlyRecordIdentifier falls back to the base identifier
                // outside a run.
                _salesDocumentHelper = null;
                Deinitialise();
            }

            // The counts are read from the success and fail collections after the run, whether or
            // not the loop completed.
            OutCount = SuccessCompany.SalesOrders.Count;
            ErrorCount = FailCompany.SalesOrders.Count;
        }

        /// <summary>
        /// Joins a line to a document in both directions. The line is added to Lines if missing,
        /// and is pointed at the document when its current document's SOPOrderReturn value differs.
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

        #endregion

        /// <summary>
        /// Removes one line with RemoveLine, recording it as cancelled when Sage's
        /// RecordCancelledOrdLines is on. Two warnings, one of them for allocated stock, are
        /// allowed only for the removal.
        /// </summary>
        private void RemoveSopOrderReturnLine(SOPOrderReturn sopOrderReturn, SOPOrderReturnLine currentLine)
        {
            Application.AllowableWarnings.Add(currentLine, typeof(Ex20284Exception));
            Application.AllowableWarnings.Add(currentLine, typeof(LineHasAllocatedStockException));
            currentLine.RemoveLine(_sopSetting.RecordCancelledOrdLines);
            Application.AllowableWarnings.Delete(currentLine, typeof(LineHasAllocatedStockException));
            Application.AllowableWarnings.Delete(currentLine, typeof(Ex20284Exception));
        }

        /// <summary>
        /// Checks one incoming item against the existing order before anything changes. An unset operation (NotSet) is
        /// treated as Insert, and inserts always pass. Update and delete must match exactly one
        /// Sage line. On a match the Sage line id is copied into UniqueId, so later lookups hit
        /// that exact line. Failure reasons go into the builder as "reason, " fragments, and the
        /// caller trims the final ", ".
        /// </summary>
        private bool PreValidateSalesOrderItemForUpdateOrDelete(SOPOrderReturn sopOrderReturn, Item salesOrderItem, int? salesOrderItemIndex, StringBuilder itemLineStatusValidationMessageBuilder)
        {
            // NotSet becomes Insert on the item itself, so later steps see an explicit Insert.
            if (salesOrderItem.RecordOperation == RecordOperationEnum.NotSet)
            {
                salesOrderItem.RecordOperation = RecordOperationEnum.Insert;
            }

            if (salesOrderItem.RecordOperation == RecordOperationEnum.Insert)
            {
                return true;
            }

            // Matches by UniqueId if given, otherwise by Sku with an optional PrintSequenceNumber.
            SOPOrderReturnLines sopOrderReturnLines = this.LookupExistingSopOrderReturnLines(sopOrderReturn, salesOrderItem);
            SOPOrderReturnLine matchingSalesOrderItem = null;

            // Several matches are reported as ambiguous rather than picking one of them to change.
            if (sopOrderReturnLines.Count > 1)
            {
                itemLineStatusValidationMessageBuilder.AppendFormat("found more than one {0} on the sales order, ", GetFriendlyItemIdentifier(salesOrderItem, salesOrderItemIndex));
                return false;
            }
            else
            {
                matchingSalesOrderItem = sopOrderReturnLines.First;
            }

            // No match at all is reported with the line's friendly identifier.
            if (matchingSalesOrderItem == null)
            {
                itemLineStatusValidationMessageBuilder.AppendFormat("failed to find {0} on the sales order, ", GetFriendlyItemIdentifier(salesOrderItem, salesOrderItemIndex));
                return false;
            }

            salesOrderItem.UniqueId = matchingSalesOrderItem.SOPOrderReturnLine.ToString();

            // Every delete goes on to the delete rule.
            if (salesOrderItem.RecordOperation == RecordOperationEnum.Delete)
            {
                return this.PreValidateSalesOrderItemForDelete(salesOrderItem, salesOrderItemIndex, matchingSalesOrderItem, itemLineStatusValidationMessageBuilder);
            }

            if (salesOrderItem.RecordOperation == RecordOperationEnum.Update)
            {
                return this.PreValidateSalesOrderItemForUpdate(salesOrderItem, salesOrderItemIndex, matchingSalesOrderItem, itemLineStatusValidationMessageBuilder);
            }

            // Any other operation passes once a single line has matched, with no field checks.
            return true;
        }

        /// <summary>
        /// Decides, field by field, whether an Update line changes the matched Sage line. Each
        /// ShouldSet helper returns true when the input differs and otherwise writes the Sage value
        /// into the item, so the item mirrors the Sage line for untouched fields. It then refuses
        /// changes the line's progress forbids and reports the reasons through the builder.
        /// </summary>
        private bool PreValidateSalesOrderItemForUpdate(Item salesOrderItem, int? salesOrderItemIndex, SOPOrderReturnLine matchingSalesOrderItem, StringBuilder itemLineStatusValidationMessageBuilder)
        {
            // The code comparison ignores case and surrounding spaces, and an empty code never
            // counts as a change.
            salesOrderItem.ShouldSetCode = this.ShouldSetStringFieldOnSalesOrderItem(
                () => salesOrderItem.Sku,
                () => matchingSalesOrderItem.ItemCode,
                s => salesOrderItem.Sku = s,
                ignoreTrailingSpaces: true,
                ignoreCase: true,
                allowEmpty: false);

            // Descriptions compare exactly, so a change of case or spacing counts as a change.
            salesOrderItem.ShouldSetDescription = this.ShouldSetStringFieldOnSalesOrderItem(
                () => salesOrderItem.Description,
                () => matchingSalesOrderItem.LineDescription,
                s => salesOrderItem.Description = s,
                ignoreTrailingSpaces: false,
                ignoreCase: false,
                allowEmpty: false);

            // Lines other than standard item lines give null here. Their fulfilment method and
            // warehouse therefore compare against a null Sage value, are never flagged, and the
            // item takes null for both fields.
            SOPStandardItemLine matchingSalesOrderItemAsSopStandardItemLine = matchingSalesOrderItem as SOPStandardItemLine;
            string matchingSalesOrderItemFulfilmentMethodString = matchingSalesOrderItemAsSopStandardItemLine?.FulfilmentMethod.ToString();

            // The input method is first normalised through GetFulfilmentMethod, so Direct To
            // Customer and DirectToCustomer both match the same Sage value. An empty input yields
            // null and keeps the Sage method.
            salesOrderItem.ShouldSetFulfilmentMethod = this.ShouldSetStringFieldOnSalesOrderItem(
                () => string.IsNullOrWhiteSpace(salesOrderItem.FulfilmentMethod) ? null : this.GetFulfilmentMethod(salesOrderItem).ToString(),
                () => matchingSalesOrderItemFulfilmentMethodString,
                s => salesOrderItem.FulfilmentMethod = s,
                ignoreTrailingSpaces: true,
                ignoreCase: true,
                allowEmpty: false);

            // Warehouse names compare ignoring case and surrounding spaces.
            salesOrderItem.ShouldSetWarehouse = this.ShouldSetStringFieldOnSalesOrderItem(
                () => salesOrderItem.Location,
                () => matchingSalesOrderItemAsSopStandardItemLine?.WarehouseItem?.Warehouse?.Name,
                s => salesOrderItem.Location = s,
                ignoreTrailingSpaces: true,
                ignoreCase: true,
                allowEmpty: false);

            // Moving a line away from DirectToCustomer forces the warehouse to be set with no
            // location, so SetStockItem picks one from the item's warehouse list.
            if (salesOrderItem.ShouldSetFulfilmentMethod.HasValueAndValueIsTrue() &&
                 (matchingSalesOrderItemAsSopStandardItemLine.FulfilmentMethod == SOPOrderFulfilmentMethodEnum.DirectToCustomer &&
                  !salesOrderItem.ShouldSetWarehouse.HasValueAndValueIsTrue()))
            {
                salesOrderItem.ShouldSetWarehouse = true;
                salesOrderItem.Location = null;
            }

            // The input side is always null here, so units of sale and pricing units are never
            // flagged on updates; the Sage unit names are copied into the item instead.
            salesOrderItem.ShouldSetUnitOfSale = this.ShouldSetStringFieldOnSalesOrderItem(
                () => null,
                () => matchingSalesOrderItemAsSopStandardItemLine?.SellingUnit?.Unit?.Name,
                s => salesOrderItem.UnitOfSale = s,
                ignoreTrailingSpaces: true,
                ignoreCase: true,
                allowEmpty: false);

            salesOrderItem.ShouldSetPricingUnit = this.ShouldSetStringFieldOnSalesOrderItem(
                () => null,
                () => matchingSalesOrderItemAsSopStandardItemLine?.PricingUnit?.Unit?.Name,
                s => salesOrderItem.PricingUnit = s,
                ignoreTrailingSpaces: true,
                ignoreCase: true,
                allowEmpty: false);

            // A percentage discount is compared when given, otherwise the amount. Example: an
            // input amount of 2.5 against Sage's 2.50 parses to equal decimals, so no change is
            // flagged and the item's amount is set from the Sage text.
            if (!salesOrderItem.UnitDiscountPercentage.HasValue)
            {
                salesOrderItem.ShouldSetDiscount = this.ShouldSetNumberFieldOnSalesOrderItem(
                    () => salesOrderItem.UnitDiscountAmount?.ToString(),
                    () => matchingSalesOrderItem.UnitDiscountValue.ToString(),
                    s => salesOrderItem.UnitDiscountAmount = double.Parse(s));
            }
            else
            {
                salesOrderItem.ShouldSetDiscount = this.ShouldSetNumberFieldOnSalesOrderItem(
                    () => salesOrderItem.UnitDiscountPercentage.Value.ToString(),
                    () => matchingSalesOrderItem.UnitDiscountPercent.ToString(),
                    s => salesOrderItem.UnitDiscountPercentage = double.Parse(s));
            }

            // Example: an input of 5 against a Sage LineQuantity of 5.00000 is equal as decimals,
            // so ShouldSetQuantity is false and QtyOrdered is set from the Sage text to 5.
            salesOrderItem.ShouldSetQuantity = this.ShouldSetNumberFieldOnSalesOrderItem(
                () => salesOrderItem.QtyOrdered?.ToString(),
                () => matchingSalesOrderItem.LineQuantity.ToString(),
                s => salesOrderItem.QtyOrdered = double.Parse(s));

            // Update lines never set the allocation quantity, so PopulateAndPostStockItem keeps
            // the line's existing allocation, capped to the quantity not yet despatched.
            salesOrderItem.ShouldSetAllocationQuantity = false;

            // Price, cost and tax code compare as decimals, the same way as quantities.
            salesOrderItem.ShouldSetUnitPrice = this.ShouldSetNumberFieldOnSalesOrderItem(
                () => salesOrderItem.UnitPrice?.ToString(),
                () => matchingSalesOrderItem.UnitSellingPrice.ToString(),
                s => salesOrderItem.UnitPrice = double.Parse(s));

            salesOrderItem.ShouldSetUnitCost = this.ShouldSetNumberFieldOnSalesOrderItem(
                () => salesOrderItem.UnitCost?.ToString(),
                () => matchingSalesOrderItem.CostPrice.ToString(),
                s => salesOrderItem.UnitCost = decimal.Parse(s));

            salesOrderItem.ShouldSetTaxCode = this.ShouldSetNumberFieldOnSalesOrderItem(
                () => salesOrderItem.TaxCode?.ToString(),
                () => matchingSalesOrderItem.TaxCode.Code.ToString(),
                s => salesOrderItem.TaxCode = int.Parse(s));

            // The nominal code, cost centre and department are written together when any of them
            // differs. With no code supplied, all three are taken from the Sage line.
            if (!string.IsNullOrEmpty(salesOrderItem.NominalCode))
            {
                var shouldSetNominalCodeSageNominalCode = this.ShouldSetStringFieldOnSalesOrderItem(
                    () => salesOrderItem.NominalCode,
                    () => matchingSalesOrderItem.NominalAccountRef,
                    s => salesOrderItem.NominalCode = s,
                    ignoreTrailingSpaces: true,
                    ignoreCase: true,
                    allowEmpty: false);

                var shouldSetNominalCodeSageCostCentre = this.ShouldSetStringFieldOnSalesOrderItem(
                    () => salesOrderItem.CostCentre,
                    () => matchingSalesOrderItem.NominalCostCentre,
                    s => salesOrderItem.CostCentre = s,
                    ignoreTrailingSpaces: true,
                    ignoreCase: true,
                    allowEmpty: false);

                var shouldSetNominalCodeSageDepartment = this.ShouldSetStringFieldOnSalesOrderItem(
                    () => salesOrderItem.Department,
                    () => matchingSalesOrderItem.NominalDepartment,
                    s => salesOrderItem.Department = s,
                    ignoreTrailingSpaces: true,
                    ignoreCase: true,
                    allowEmpty: false);

                salesOrderItem.ShouldSetNominalCode = shouldSetNominalCodeSageNominalCode
                                                      || shouldSetNominalCodeSageCostCentre
                                                      || shouldSetNominalCodeSageDepartment;
            }
            else
            {
                salesOrderItem.ShouldSetNominalCode = false;
                salesOrderItem.NominalCode = matchingSalesOrderItem.NominalAccountRef;
                salesOrderItem.CostCentre = matchingSalesOrderItem.NominalCostCentre;
                salesOrderItem.Department = matchingSalesOrderItem.NominalDepartment;
            }

            // Line dates compare by date only.
            salesOrderItem.ShouldSetRequestedDeliveryDate = this.ShouldSetDateFieldOnSalesOrderItem(
                () => salesOrderItem.RequestedDeliveryDate,
                () => matchingSalesOrderItem.RequestedDeliveryDate,
                s => salesOrderItem.RequestedDeliveryDate = s);

            salesOrderItem.ShouldSetPromisedDeliveryDate = this.ShouldSetDateFieldOnSalesOrderItem(
                () => salesOrderItem.PromisedDeliveryDate,
                () => matchingSalesOrderItem.PromisedDeliveryDate,
                s => salesOrderItem.PromisedDeliveryDate = s);

            // A line that is complete or on a purchase order refuses any change to fields that may
            // change only before invoicing.
            if (salesOrderItem.IsSettingUpdateBeforeInvoiceFields && (matchingSalesOrderItem.IsComplete || matchingSalesOrderItem.HasPOPOrder))
            {
                itemLineStatusValidationMessageBuilder.AppendFormat("{0} is not valid to update because the line in Sage is {1}, ", GetFriendlyItemIdentifier(salesOrderItem, salesOrderItemIndex), GetSopOrderReturnLineFriendlyStatus(matchingSalesOrderItem));
                return false;
            }

            var result = true;
            string specifiedUpdateFields = string.Empty;

            // Only the first matching rule is reported: fields locked by invoicing, then fields
            // locked by despatch, then fields that can be given only on creation.
            // specifiedUpdateFields names the offending fields in the message.
            if (salesOrderItem.IsSettingUpdateBeforeInvoiceFields && matchingSalesOrderItem.InvoiceCreditQuantity > 0)
            {
                specifiedUpdateFields = salesOrderItem.GetSpecifiedUpdateBeforeInvoiceFields();
                result = false;
            }
            else if (salesOrderItem.IsSettingUpdateBeforeDespatchFields && matchingSalesOrderItem.DespatchReceiptQuantity > 0)
            {
                specifiedUpdateFields = salesOrderItem.GetSpecifiedUpdateBeforeDespatchFields();
                result = false;
            }
            else if (salesOrderItem.IsSettingCreateFields)
            {
                specifiedUpdateFields = salesOrderItem.GetSpecifiedCreateFields();
                result = false;
            }

            if (!result)
            {
                itemLineStatusValidationMessageBuilder.AppendFormat("cannot update the {0} on {1} because the line in Sage is {2}, ", specifiedUpdateFields, GetFriendlyItemIdentifier(salesOrderItem, salesOrderItemIndex), GetSopOrderReturnLineFriendlyStatus(matchingSalesOrderItem));
            }

            decimal quantityOrdered;
            // Example: with 4 already despatched in Sage, a new quantity of 3 fails, while 4 or
            // more is accepted.
            if (salesOrderItem.ShouldSetQuantity.HasValueAndValueIsTrue() && decimal.TryParse(salesOrderItem.QtyOrdered.HasValue ? salesOrderItem.QtyOrdered.GetValueOrDefault().ToString() : null, out quantityOrdered) && quantityOrdered < matchingSalesOrderItem.DespatchReceiptQuantity)
            {
                result = false;
                itemLineStatusValidationMessageBuilder.AppendFormat("cannot reduce the Quantity to {0} on {1} as this is less than the amount already despatched/invoiced in Sage ({2}), ", quantityOrdered, GetFriendlyItemIdentifier(salesOrderItem, salesOrderItemIndex), matchingSalesOrderItem.DespatchReceiptQuantity);
            }

            return result;
        }

        /// <summary>
        /// The checks run in a fixed order, so the first match names the status. Example:
        /// LineQuantity 10 with 4 invoiced gives partially invoiced, even if all 10 were
        /// despatched.
        /// </summary>
        private string GetSopOrderReturnLineFriendlyStatus(SOPOrderReturnLine sopOrderReturnLine)
        {
            if (sopOrderReturnLine.IsComplete)
            {
                return "complete";
            }

            if (sopOrderReturnLine.InvoiceCreditQuantity > 0 && sopOrderReturnLine.InvoiceCreditQuantity != sopOrderReturnLine.LineQuantity)
            {
                return "partially invoiced";
            }

            if (sopOrderReturnLine.InvoiceCreditQuantity > 0)
            {
                return "fully invoiced";
            }

            if (sopOrderReturnLine.DespatchReceiptQuantity > 0 && sopOrderReturnLine.DespatchReceiptQuantity != sopOrderReturnLine.LineQuantity)
            {
                return "partially despatched";
            }

            if (sopOrderReturnLine.DespatchReceiptQuantity > 0)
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
        /// A line can be deleted only when nothing has been despatched and it has no purchase order
        /// link.
        /// </summary>
        private bool PreValidateSalesOrderItemForDelete(Item salesOrderItem, int? salesOrderItemIndex, SOPOrderReturnLine matchingSalesOrderItem, StringBuilder itemLineStatusValidationMessageBuilder)
        {
            if (matchingSalesOrderItem.DespatchReceiptQuantity == 0 && !matchingSalesOrderItem.HasPOPOrder)
            {
                return true;
            }

            itemLineStatusValidationMessageBuilder.AppendFormat("the {0} is not valid to delete because the line in Sage is {1}, ", GetFriendlyItemIdentifier(salesOrderItem, salesOrderItemIndex), GetSopOrderReturnLineFriendlyStatus(matchingSalesOrderItem));
            return false;
        }

        /// <summary>
        /// Matches by UniqueId when present, else by Sku and, when given, PrintSequenceNumber.
        /// Returns null when the item has neither a UniqueId nor a Sku.
        /// </summary>
        private SOPOrderReturnLines LookupExistingSopOrderReturnLines(SOPOrderReturn sopOrderReturn, Item salesOrderItem)
        {
            SOPOrderReturnLines matchingLines = null;

            if (!string.IsNullOrWhiteSpace(salesOrderItem.UniqueId))
            {
                matchingLines = GeneralHelper.ApplyFilters(() => new SOPOrderReturnLines(), sopOrderReturn.Lines, new Filter("SOPOrderReturnLine", salesOrderItem.UniqueId));
            }
            else if (!string.IsNullOrWhiteSpace(salesOrderItem.Sku))
            {
                List<Filter> filters = new List<Filter>();
                filters.Add(new Filter("ItemCode", salesOrderItem.Sku));

                if (!string.IsNullOrWhiteSpace(salesOrderItem.PrintSequenceNumber?.ToString()))
                {
                    filters.Add(new Filter("PrintSequenceNumber", (salesOrderItem.PrintSequenceNumber).Value));
                }

                matchingLines = GeneralHelper.ApplyFilters(() => new SOPOrderReturnLines(), sopOrderReturn.Lines, filters);
            }

            return matchingLines;
        }

        /// <summary>
        /// Returns true only when the Sage value exists, the input is non-null, the input is
        /// non-empty after optional trimming (unless allowEmpty), and the two differ under the
        /// chosen case rule. In every other case the Sage value is written into the item and false
        /// is returned. Example: input ' abc' against Sage 'ABC', with trimming and ignoreCase,
        /// matches, so the item's value becomes 'ABC'.
        /// </summary>
        private bool ShouldSetStringFieldOnSalesOrderItem(Func<string> getQuaberiaItemString, Func<string> getSageItemString, Action<string> setQuaberiaItemString, bool ignoreTrailingSpaces, bool ignoreCase, bool allowEmpty)
        {
            string sageItemString = getSageItemString();

            if (sageItemString != null)
            {
                var quaberiaItemString = getQuaberiaItemString();

                bool isQuaberiaItemStringNull = quaberiaItemString == null;

                // A null input is compared as empty but remembered as null, because a field that
                // was not supplied must never count as a change.
                if (isQuaberiaItemStringNull)
                {
                    quaberiaItemString = string.Empty;
                }

                // Trim works on both ends, so leading spaces are ignored as well as trailing ones.
                if (ignoreTrailingSpaces)
                {
                    quaberiaItemString = quaberiaItemString.Trim();
                    sageItemString = sageItemString.Trim();
                }

                if (!isQuaberiaItemStringNull && (!string.IsNullOrEmpty(quaberiaItemString) || allowEmpty) && !quaberiaItemString.Equals(sageItemString, ignoreCase ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture))
                {
                    return true;
                }
            }

            // When the Sage value is null, this writes null into the item.
            setQuaberiaItemString(sageItemString);
            return false;
        }

        /// <summary>
        /// Both sides are parsed from text and compared as decimals. If either fails to parse, a
        /// null input included, the Sage text is written back through the setter and no change is
        /// flagged.
        /// </summary>
        private bool ShouldSetNumberFieldOnSalesOrderItem(Func<string> getQuaberiaItemNumberAsString, Func<string> getSageItemNumberAsString, Action<string> setQuaberiaItemNumberAsString)
        {
            var quaberiaItemNumberAsString = getQuaberiaItemNumberAsString();
            var sageItemNumberAsString = getSageItemNumberAsString();

            decimal quaberiaItemNumber;
            decimal sageItemNumber;

            if (decimal.TryParse(quaberiaItemNumberAsString, out quaberiaItemNumber) && decimal.TryParse(sageItemNumberAsString, out sageItemNumber))
            {
                if (!quaberiaItemNumber.Equals(sageItemNumber))
                {
                    return true;
                }
            }

            setQuaberiaItemNumberAsString(sageItemNumberAsString);
            return false;
        }

        /// <summary>
        /// Only the date parts are compared; a missing input date takes the Sage date and flags no
        /// change.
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
        /// Marks the document as using its own delivery address and copies the contact's fields
        /// onto it. ContactName is used when set, otherwise FullName.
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
            sopOrderReturn.SOPDocDelAddress.CountryCode = CountryCodeFactory.Factory.Fetch(contact.Country) ??
                                                    CountryCodeFactory.Factory.Fetch("");
            if (_segmentedAddressesEnabled)
            {
                sopOrderReturn.SOPDocDelAddress.City = contact.Town;
                sopOrderReturn.SOPDocDelAddress.County = contact.County;
                sopOrderReturn.SOPDocDelAddress.Country = contact.CountryName;
            }
        }

        /// <summary>
        /// Logs every problem found and returns false, rather than stopping at the first one.
        /// Cancelled updates of existing documents skip validation entirely. Along the way it fills
        /// in the account reference, a missing delivery address and country names on the order, and
        /// checks each line and the carriage.
        /// </summary>
        private bool PreValidateSalesOrder(SalesOrder salesOrder, SOPOrderReturn sopOrderReturn)
        {
            var runValidation = true;

            // An Errors collection is created if missing, so the log calls below can add to it.
            if (salesOrder.Errors == null)
            {
                salesOrder.Errors = new ErrorCollection();
            }

            // Cancelling an existing document needs none of the checks below.
            if (sopOrderReturn != null && salesOrder.Status == DocumentStatusType.Cancelled.ToString())
            {
                return runValidation;
            }

            Customer soCustomer = null;
            string soCustomerValidationMessage = string.Empty;

            try
            {
                // Stays true unless the customer comes from the existing document, in which case
                // the on-hold check below is skipped.
                bool reassignValidationStopper = true;

                // An update that names no customer takes the existing document's customer.
                if (salesOrder.AccountReference == null && salesOrder.CustomerId == null && sopOrderReturn != null)
                {
                    salesOrder.AccountReference = sopOrderReturn.Customer.Reference;
                    reassignValidationStopper = false;
                }

                // CustomerHelper resolves the final reference from the order's customer details,
                // the task's generation and matching settings and Sage's own auto-generation
                // setting. The result replaces whatever reference the order had.
                salesOrder.AccountReference = CustomerHelper.GetAccountReference(Company.MMSApp, Parent.Id, salesOrder.GetCustomer(), this.AutoGenerateAccountReferences, this.MatchFields, _sageAutoGenerateCustomerReferencesEnabled, Parent.Log);

                soCustomer = (Customer)Sage.Accounting.SalesLedger.SalesModuleFactory.Factory.Fetch().Customers[
                    salesOrder.AccountReference];

                // A missing customer is an error only when it can't be created later: with no
                // reference, Sage must generate references, and with a reference,
                // AutoCreateAccounts must be on.
                if (soCustomer == null)
                {
                    if (string.IsNullOrEmpty(salesOrder.AccountReference))
                    {
                        if (!_sageAutoGenerateCustomerReferencesEnabled)
                        {
                            soCustomerValidationMessage = "A customer account reference was not provided and Auto Generate Account References is switched off in both Quaberia and Sage";
                        }
                    }
                    else
                    {
                        if (!AutoCreateAccounts)
                        {
                            soCustomerValidationMessage = $"A customer with account reference '{salesOrder.AccountReference}' could not be found and Auto Create Accounts is switched off.";
                        }
                    }
                }
                else if (reassignValidationStopper && soCustomer.OnHold && (!salesOrder.CustomerOnHoldProcess.HasValue || salesOrder.CustomerOnHoldProcess.Value == CustomerOnHoldProcessEnum.AsSage))
                {
                    // An on-hold customer blocks the order when the order gives no on-hold process
                    // or asks for AsSage. Ignore and OrderOnHold are handled by the main loop,
                    // which lifts the hold for that order only.
                    soCustomerValidationMessage = $"The customer with Code '{salesOrder.AccountReference}' is on hold in Sage, orders cannot be processed for this customer.";
                }
            }
            catch (Exception e)
            {
                // Any exception while resolving the customer becomes the validation message
                // instead of escaping.
                soCustomerValidationMessage = e.Message;
            }

            // Customer problems fail validation, but the checks after this still run.
            if (!string.IsNullOrEmpty(soCustomerValidationMessage))
            {
                LogError(salesOrder, soCustomerValidationMessage, "Import Error");
                runValidation = false;
            }

            // The task's default warehouse is checked for every order, even when the order names
            // its own warehouse.
            if (!string.IsNullOrEmpty((string)DefaultWarehouse))
            {
                if (!StockHelper.WarehouseValid((string)DefaultWarehouse))
                {
                    runValidation = false;
                    var errorMessage = $"The default warehouse provided is invalid, '{DefaultWarehouse}'";
                    LogError(salesOrder, errorMessage, "Import Error");
                }
            }

            CustDeliveryAddress defaultCustAddress;

            // With no delivery Address1, the customer's default delivery address in Sage is copied
            // in. Failing that, the invoice address is used when it has an Address1.
            if (string.IsNullOrEmpty(salesOrder.SalesOrderDeliveryAddress.Address1) && soCustomer != null &&
                CustomerHelper.HasDefaultDeliveryAddress(soCustomer.TradingAccountID, Company.MMSApp, out defaultCustAddress))
            {
                salesOrder.SalesOrderDeliveryAddress.Company = defaultCustAddress.PostalName;
                salesOrder.SalesOrderDeliveryAddress.Address1 = defaultCustAddress.AddressLine1;
                salesOrder.SalesOrderDeliveryAddress.Address2 = defaultCustAddress.AddressLine2;
                salesOrder.SalesOrderDeliveryAddress.Address3 = defaultCustAddress.AddressLine3;
                salesOrder.SalesOrderDeliveryAddress.Address4 = defaultCustAddress.AddressLine4;
                if (_segmentedAddressesEnabled)
                {
                    salesOrder.SalesOrderDeliveryAddress.Town = defaultCustAddress.City;
                    salesOrder.SalesOrderDeliveryAddress.County = defaultCustAddress.County;
                    salesOrder.SalesOrderDeliveryAddress.CountryName = defaultCustAddress.Country;
                }
                else
                {
                    // Without segmented addresses, the town, county and country name fields are
                    // cleared.
                    salesOrder.SalesOrderDeliveryAddress.Town = null;
                    salesOrder.SalesOrderDeliveryAddress.County = null;
                    salesOrder.SalesOrderDeliveryAddress.CountryName = null;
                }

                salesOrder.SalesOrderDeliveryAddress.Postcode = defaultCustAddress.PostCode;
                salesOrder.SalesOrderDeliveryAddress.Country = defaultCustAddress.CountryCode.Code;
                salesOrder.SalesOrderDeliveryAddress.ContactName = defaultCustAddress.Contact;
                salesOrder.SalesOrderDeliveryAddress.Email = defaultCustAddress.EmailAddress;
                salesOrder.SalesOrderDeliveryAddress.Telephone = defaultCustAddress.TelephoneNo;
                salesOrder.SalesOrderDeliveryAddress.Fax = defaultCustAddress.FaxNo;
            }
            else if (string.IsNullOrEmpty(salesOrder.SalesOrderDeliveryAddress.Address1) &&
                     !string.IsNullOrEmpty(salesOrder.SalesOrderAddress.Address1))
            {
                // Used when only the invoice address has an Address1.
                salesOrder.SalesOrderDeliveryAddress = salesOrder.SalesOrderAddress;
            }

            // A country that can't be resolved is only a warning. A resolved one replaces Country
            // with Sage's code and fills CountryName.
            if (!string.IsNullOrEmpty(salesOrder.SalesOrderDeliveryAddress.Address1))
            {
                CountryCode countryCode = GeneralHelper.GetCountryCode(salesOrder.SalesOrderDeliveryAddress.Country);

                if (countryCode == null)
                {
                    string errorMessage =
                        $"The Country '{salesOrder.SalesOrderDeliveryAddress.Country}', specified on the SalesOrderDeliveryAddress could not be resolved against a country code in Sage. N.B. If AddressLine1 was not populated on the SalesOrderDeliveryAddress but was on the SalesOrderAddress then this is the address that will be imported on the sales order.";
                    LogWarning(salesOrder, errorMessage);
                }
                else
                {
                    salesOrder.SalesOrderDeliveryAddress.Country = countryCode.Code;
                    salesOrder.SalesOrderDeliveryAddress.CountryName = countryCode.Name;
                }
            }
            else
            {
                // With no usable address both are cleared, which later makes the document use the
                // invoice address taken from the customer's main address.
                salesOrder.SalesOrderAddress = null;
                salesOrder.SalesOrderDeliveryAddress = null;
            }

            // Past header dates fail the order only when ValidateDeliveryDates is on.
            if (ValidateDeliveryDates)
            {
                if (IsDateInPast(salesOrder.RequestedDeliveryDate))
                {
                    string errorMessage = $"The RequestedDeliveryDate '{salesOrder.RequestedDeliveryDate.Value}', specified on the SalesOrder is in the past.";
                    LogError(salesOrder, errorMessage, "Import Error");
                    runValidation = false;
                }

                if (IsDateInPast(salesOrder.PromisedDeliveryDate))
                {
                    string errorMessage = $"The PromisedDeliveryDate '{salesOrder.PromisedDeliveryDate.Value}', specified on the SalesOrder is in the past.";
                    LogError(salesOrder, errorMessage, "Import Error");
                    runValidation = false;
                }
            }

            // A fresh availability map for this order's lines, discarded afterwards, so batch
            // quantities are not carried from one order to the next.
            _traceableQuantityAvailable = new Dictionary<string, decimal>();
            int itemIndex = 0;

            // Every line is checked with a zero-based index used in messages. rtnVal is shared by
            // reference, so any failing line fails the order.
            foreach (Item salesOrderItem in salesOrder.SalesOrderItems)
            {
                PreValidateSalesOrderItem(ref salesOrder, salesOrderItem, ref runValidation, itemIndex++);
            }

            _traceableQuantityAvailable.Clear();
            _traceableQuantityAvailable = null;

            // The carriage is validated as a charge line, with no index, only when it has a
            // positive quantity.
            if (salesOrder.Carriage != null && salesOrder.Carriage.QtyOrdered.HasValue &&
                    salesOrder.Carriage.QtyOrdered.Value > 0)
            {
                salesOrder.Carriage.Type = ItemType.ChargeLine;
                PreValidateSalesOrderItem(ref salesOrder, salesOrder.Carriage, ref runValidation);
            }

            return runValidation;
        }

        /// <summary>
        /// Checks one line and sets rtnVal to false on any problem, logging each one; it never sets
        /// rtnVal back to true. Lines to be deleted are not validated.
        /// </summary>
        private void PreValidateSalesOrderItem(ref SalesOrder salesOrder, Item item, ref bool rtnVal, int? itemIndex = null)
        {
            if (item.RecordOperation == RecordOperationEnum.Delete)
            {
                return;
            }

            switch (item.Type)
            {
                case ItemType.Stock:
                case ItemType.NonStock:
                    
                    // The identifier required depends on the lookup mode: Barcode when
                    // UsingBarcode is true, otherwise Sku.
                    if ((!UsingBarcode && string.IsNullOrEmpty(item.Sku)) ||
                         UsingBarcode && string.IsNullOrEmpty(item.Barcode))
                    {
                        string identifier = UsingBarcode ? "Barcode" : "Sku";
                        LogError(salesOrder, item, itemIndex, $"No {identifier} has been provided, this is required to identify the product.", "Pre-Validation");
                        rtnVal = false;
                    }
                    else
                    {
                        // Without AutoCreateProducts, the product must already exist.
                        if (!AutoCreateProducts)
                        {
                            StockItems stockItems = new StockItems();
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
                            else
                            {
                                // A named location must be one of the product's warehouses in
                                // Sage.
                                if (!String.IsNullOrEmpty(item.Location))
                                {
                                    WarehouseStockItemView warehouseView =
                                        GetWarehouseForStockItem(stockItems.First, item.Location);

                                    if (warehouseView == null)
                                    {
                                        LogError(salesOrder, item, itemIndex, $"The warehouse with name '{item.Location}' is not associated with the product in Sage 200.", "Pre-Validation");
                                        rtnVal = false;
                                    }
                                }
                            }

                            stockItems = null;
                        }
                    }

                    // The batch check always looks the stock item up by Sku, even in barcode mode.
                    StockItem stockItem = GetStockItem(item.Sku);
                    if (stockItem != null)
                    {
                        // Only batches with an identification number count, and the first one
                        // marks the item's batches as provided.
                        foreach (Batch foundBatch in item?.Batches?.BatchCollection)
                        {
                            if (!string.IsNullOrEmpty(foundBatch.IdentificationNo))
                            {
                                item.Batches.BatchesProvided = true;

                                // A product that isn't traceable can't take batches; the loop
                                // stops at the first such batch.
                                if (stockItem.TraceableType == TraceableTypeEnum.NotTraceable)
                                {
                                    LogError(salesOrder, item, itemIndex, $"One or more batch/serial entries were specified but the product isn't set up in Sage to use traceability.", "Pre-Validation");
                                    rtnVal = false;
                                    break;
                                }

                                // Example: Sage holds 10 free of batch B1 for SKU abc (15 in,
                                // minus 3 out, 0 reserved and 2 allocated). A first line asking
                                // for 6 passes and leaves 4 under ABC-B1; a second line asking for
                                // 6 then fails, and the stored figure drops to -2.
                                string dictionaryKey = item.Sku.ToUpper() + "-" + foundBatch.IdentificationNo.ToUpper();
                                decimal quantityAvailable = 0;

                                if (!_traceableQuantityAvailable.ContainsKey(dictionaryKey))
                                {
                                    TraceableItems traceableItems = GetTraceableItems(((Sage.ObjectStore.PersistentObject)stockItem).PrimaryKey.Value, foundBatch.IdentificationNo);

                                    foreach (TraceableItem traceableItem in traceableItems)
                                    {
                                        // Free quantity for each traceable entry is goods in minus
                                        // goods out, reserved and allocated, summed over all
                                        // entries with this identification number.
                                        quantityAvailable += traceableItem.GoodsInQuantity - (traceableItem.GoodsOutQuantity +
                                                                                    traceableItem.QuantityReserved +
                                                                                    traceableItem.AllocatedQuantity);
                                    }

                                    traceableItems = null;
                                }
                                else
                                {
                                    // Later lines reuse the remaining figure instead of asking
                                    // Sage again.
                                    quantityAvailable = _traceableQuantityAvailable[dictionaryKey];
                                }

                                // The request is subtracted and stored even after a failure, so
                                // later lines see the shortfall as well.
                                if (foundBatch.Quantity > quantityAvailable)
                                {
                                    LogError(salesOrder, item, itemIndex, $"The quantity specified for batch/serial with identification no {foundBatch.IdentificationNo.ToUpper()} would take the traceable quantity below the total available.", "Pre-Validation");
                                    rtnVal = false;
                                }

                                quantityAvailable = quantityAvailable - foundBatch.Quantity;
                                _traceableQuantityAvailable[dictionaryKey] = quantityAvailable;
                            }
                        }
                    }
                    else if (stockItem == null && item?.Batches?.BatchCollection?.Count > 0)
                    {
                        // Batches for a stock item that isn't in Sage can never be satisfied.
                        LogError(salesOrder, item, itemIndex, $"One or more batch/serial entries were provided in the input but the stock item isn't set up in Sage and so would not have any batch/serial entries available.", "Pre-Validation");
                        rtnVal = false;
                    }

                    break;
                case ItemType.ChargeLine:

                    // Charge lines take their Name as the description, and the additional charge
                    // code must exist in Sage.
                    item.Description = item.Name;

                    if (string.IsNullOrEmpty(item.Sku))
                    {
                        LogError(salesOrder, item, itemIndex, $"No Sku has been provided, this is a required field for this type of item.", "Pre-Validation");
                        rtnVal = false;
                    }
                    else
                    {
                        SOPAdditionalCharges additionalCharges = new SOPAdditionalCharges();
                        additionalCharges.Query.Filters.Add(new Filter("Code", item.Sku));
                        additionalCharges.Query.Find();

                        if (additionalCharges.First == null)
                        {
                            LogError(salesOrder, item, itemIndex, "The additional charge does not exist in Sage 200.", "Pre-Validation");
                            rtnVal = false;
                        }
                    }
                    break;
                case ItemType.Service:
                    if (string.IsNullOrEmpty(item.Sku))
                    {
                        LogError(salesOrder, item, itemIndex, $"No Sku has been specified, this is required to identify the item.", "Pre-Validation");
                        rtnVal = false;
                    }
                    break;
                case ItemType.FreeText:
                case ItemType.CommentLine:
                    // Free text and comment lines need Text or Description.
                    if (string.IsNullOrEmpty(item.Text) && string.IsNullOrEmpty(item.Description))
                    {
                        LogError(salesOrder, item, itemIndex, $"No Text or Description has been specified, you must provide a value in one of these fields for this type of item line.", "Pre-Validation");
                        rtnVal = false;
                    }
                    break;
            }

            // Every line except a comment line needs a quantity, and a nominal specification that
            // exists when a nominal code is given. Zero is rejected along with negatives, except
            // on free text lines.
            if (item.Type != ItemType.CommentLine)
            {
                if (!string.IsNullOrEmpty(item.NominalCode))
                {
                    // The nominal code, cost centre and department must together form an existing
                    // specification.
                    if (GeneralHelper.GetNominalSpecification(Company.MMSApp, item.NominalCode, item.CostCentre, item.Department) == null)
                    {
                        LogError(salesOrder, item, itemIndex, $"The specified nominal specification '{item.NominalCode}/{ item.CostCentre ?? string.Empty}/{item.Department ?? string.Empty}' does not exist in Sage 200.", "Pre-Validation");
                        rtnVal = false;
                    }
                }

                if (!item.QtyOrdered.HasValue)
                {
                    LogError(salesOrder, item, itemIndex, $"No QtyOrdered was specified, this is required for this type of item.", "Pre-Validation");
                    rtnVal = false;
                }

                if (item.Type != ItemType.FreeText && item.QtyOrdered != null && item.QtyOrdered <= 0)
                {
                    LogError(salesOrder, item, itemIndex, $"A negative QtyOrdered was specified, only positive values are supported for the specified item type.", "Pre-Validation");
                    rtnVal = false;
                }
            }

            if (ValidateDeliveryDates)
            {
                // Line delivery dates are checked for stock, non-stock, service and free text
                // lines.
                if (item.Type != ItemType.ChargeLine && item.Type != ItemType.CommentLine)
                {
                    if (IsDateInPast(item.RequestedDeliveryDate))
                    {
                        string errorMessage =
                            $"The RequestedDeliveryDate '{item.RequestedDeliveryDate.Value}' is invalid as the provided date is in the past and the Validate Delivery Dates option was specified.";
                        LogError(salesOrder, item, itemIndex, errorMessage, "Pre-Validation");
                        rtnVal = false;
                    }
                    if (IsDateInPast(item.PromisedDeliveryDate))
                    {
                        string errorMessage =
                            $"The PromisedDeliveryDate '{item.PromisedDeliveryDate.Value}' is invalid as the provided date is in the past and the Validate Delivery Dates option was specified.";
                        LogError(salesOrder, item, itemIndex, errorMessage, "Pre-Validation");
                        rtnVal = false;
                    }
                }
            }
        }

        /// <summary>
        /// Logs the full message, stores it on the line and adds a short pointer to the line on the
        /// order, so the order's errors name the failing line.
        /// </summary>
        private void LogError(SalesOrder salesOrder, Item item, int? itemIndex, string errorMessage, string errorName = "Import Error")
        {
            _log.Error($"Error processing {GetFriendlyItemIdentifier(item, itemIndex)} on {GetFriendlyRecordIdentifier(salesOrder)}: {errorMessage}");
            item.Errors.Add(new Error(errorName, errorMessage));
            salesOrder.Errors.Add(new Error(errorName, $"Error processing {GetFriendlyItemIdentifier(item, itemIndex)}"));
        }

        /// <summary>
        /// Returns the first stock item whose Code equals the SKU, or null.
        /// </summary>
        private StockItem GetStockItem(string sku)
        {
            var stockItems = new StockItems();
            stockItems.Query.Filters.Add(new Filter("Code", sku));
            stockItems.Query.Find();

            var stockItem = stockItems.First;
            stockItems.Query = null;
            stockItems = null;

            return stockItem;
        }

        /// <summary>
        /// Builds a query for one stock item's traceable entries with the given identification
        /// number; the caller iterates the result.
        /// </summary>
        private TraceableItems GetTraceableItems(object sageStockItemDbKey, string identificationNo)
        {
            TraceableItems traceableItems = new TraceableItems();
            traceableItems.Query.Filters.Add(new Filter("StockItemDbKey", sageStockItemDbKey));
            traceableItems.Query.Filters.Add(new Filter("IdentificationNo", identificationNo));
            traceableItems.Query.Filters.Add(new Filter("GoodsInQuantity", FilterOperator.GreaterThan, "GoodsOutQuantity") { BoundParameter = false });

            return traceableItems;
        }

        private bool IsDateInPast(DateTime? date)
        {
            // Example: yesterday at any time is in the past; today at any time is not, and null
            // never is.
            return date.HasValue && date.Value.Date < DateTime.Now.Date;
        }

        #region Update Order

        /// <summary>
        /// Matches Sage lines to input items by UniqueId, ignoring case. It writes the sum of the
        /// line's allocation lines and its despatched quantity onto the first matching item.
        /// </summary>
        private void UpdateQuantityAllocatedDespatchedOnSalesOrder(SalesOrder salesOrder, SOPOrderReturn sop)
        {
            foreach (SOPOrderReturnLine line in sop.Lines)
            {
                foreach (Item item in salesOrder.SalesOrderItems)
                {
                    // Items without a UniqueId are never matched, and the break stops at the first
                    // matching item.
                    if (!string.IsNullOrEmpty(line.SOPOrderReturnLine.ToString()) && !string.IsNullOrEmpty(item.UniqueId) && (item.UniqueId.ToUpper() == line.SOPOrderReturnLine.ToString().ToUpper()))
                    {
                        item.QtyAllocated = 0;

                        foreach (SOPAllocationLine allocationLine in line.SOPAllocationLines)
                        {
                            item.QtyAllocated += (double)allocationLine.AllocatedQuantity;
                        }

                        item.QtyDespatched = (double)line.DespatchReceiptQuantity;

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Payment with the order is possible only for base-currency accounts; a foreign-currency
        /// account gets a warning only. An unknown payment method throws and fails the order.
        /// </summary>
        private void SetPaymentMethod(SOPOrder sopOrder, SalesOrder salesOrder)
        {
            if (sopOrder.Customer.CustomerAccount.Currency.ThisIsBaseCurrency)
            {
                SOPPaymentMethods pm = null;
                // Looks the method up by Name.
                pm = new SOPPaymentMethods(false);
                pm.Query.Filters.Clear();
                pm.Query.Filters.Add(new Filter("Name", salesOrder.PaymentRef));
                pm.Query.Find();

                if (pm.First != null)
                {
                    // OrderHasAssociatedFullPaymentException is allowed only while the payment
                    // fields are set.
                    Application.AllowableWarnings.Add(sopOrder, typeof(OrderHasAssociatedFullPaymentException));

                    sopOrder.PaymentMethod = pm.First;
                    // PaymentSecondRef, when given, becomes the reference; otherwise the method
                    // name is reused.
                    sopOrder.PaymentReference = salesOrder.PaymentSecondRef ?? salesOrder.PaymentRef;
                    // Example: paying 50 on a gross total of 120 is a partial payment, while
                    // paying 120 or more is a full payment.
                    sopOrder.PaymentType = (decimal)salesOrder.PaymentAmount.Value < sopOrder.TotalGrossValue
                        ? SOPOrderPaymentTypeEnum.PartialPaymentAmount
                        : SOPOrderPaymentTypeEnum.FullPayment;
                    sopOrder.PaymentValue = (decimal)salesOrder.PaymentAmount.Value;
                    sopOrder.PaymentWithOrder = true;
                    // InvoicePayments decides whether Sage invoices the payment straight away.
                    sopOrder.InvoicePaymentImmediately = InvoicePayments;

                    Application.AllowableWarnings.Delete(sopOrder, typeof(OrderHasAssociatedFullPaymentException));
                }
                else
                {
                    throw new Exception($"Payment method not found, please add {salesOrder.PaymentRef} as a Payment method within Sage.");
                }
            }
            else
            {
                LogWarning(salesOrder, $"Unable to set payment, account is not in base currency.");
            }
        }

        /// <summary>
        /// Each non-empty note becomes its own comment line, in the order Notes1, Notes2, Notes3.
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
        /// Posts the comment line in its own transaction before it is added to the document's
        /// Lines. On failure the line is detached and removed, and the exception is rethrown so the
        /// order fails.
        /// </summary>
        private void AddNote(SOPOrderReturn sopOrder, string note)
        {
            SOPCommentLine noteLine = null;

            try
            {
                noteLine = new SOPCommentLine();
                // The line is tied to the document before posting, but joins Lines only after the
                // commit.
                noteLine.SOPOrderReturn = sopOrder;
                noteLine.ItemDescription = note;

                using (PersistentObjectTransaction trans = new PersistentObjectTransaction())
                {
                    noteLine.Post();
                    trans.Commit();
                }

                // don't add line until it's saved.
                sopOrder.Lines.Add(noteLine);
            }
            catch
            {
                if (noteLine != null)
                {
                    noteLine.SOPOrderReturn = null;

                    if (sopOrder != null && sopOrder.Lines != null && sopOrder.Lines.Contains(noteLine))
                    {
                        sopOrder.Lines.Remove(noteLine);
                    }
                }

                throw;
            }
        }

        /// <summary>
        /// Returns the document's own line object for an existing line, or a new, unattached line
        /// of the right class. isNew tells the caller whether a failure must undo a new line.
        /// </summary>
        private SOPOrderReturnLine UpsertSageItemLine(SOPOrderReturn sopOrderReturn, Item item, out bool isNew)
        {
            isNew = false;

            // Existing lines are searched only for update or delete operations that have a
            // UniqueId; any other item gets a new line.
            bool lookupExistingLine =
                (item.IsUpdate() || item.RecordOperation == RecordOperationEnum.Delete) &&
                !string.IsNullOrWhiteSpace(item.UniqueId);

            if (lookupExistingLine)
            {
                var matchingLines = this.LookupExistingSopOrderReturnLines(
                    sopOrderReturn, 
                    item);

                // No match is an error for every operation except Insert, and more than one match
                // is always an error.
                if (item.RecordOperation != RecordOperationEnum.Insert && (matchingLines == null || matchingLines.Count == 0))
                {
                    throw new Exception($"The operation type of {item.RecordOperation} was specified which requires an existing item on the sales order, but no matching item was found.");
                }

                if (matchingLines != null && matchingLines.Count > 1)
                {
                    throw new Exception($"The operation type of {item.RecordOperation} was specified which requires a single matching item on the sales order, but multiple matching items were found.");
                }

                if (matchingLines != null && matchingLines.Count == 1)
                {
                    // The match from the query is swapped for the matching instance in the
                    // document's Lines, so changes land on the object the document will save.
                    foreach (SOPOrderReturnLine line in
                        sopOrderReturn.Lines)
                    {
                        if (line.SOPOrderReturnLine == matchingLines.First.SOPOrderReturnLine)
                        {
                            return line;
                        }
                    }
                }
            }

            // A new line is also created when the single match isn't found in Lines.
            isNew = true;

            // Stock, non-stock and service items all use standard item lines; SetServiceItem marks
            // the service type later.
            switch (item.Type)
            {
                case ItemType.INVALID:
                    throw new Exception("Invalid item type.");
                case ItemType.NonStock:
                case ItemType.Stock:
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
        /// Writes every input line not marked Delete onto the document, through the Set method for
        /// its type, and saves the document after each line. Any line failure cancels that line if
        /// it is new, then throws and fails the whole order.
        /// </summary>
        private void UpsertItems(SalesOrder salesOrder, SOPOrderReturn sopOrder, SOPLedger sopLedger, Application mmsApp)
        {
            if (salesOrder.SalesOrderItemsOperation == CollectionOperationEnum.Update)
            {
                int index = 0;
                // Update mode empties the document first. index stays at 0, so each pass removes
                // the current first line, and the loop ends once Lines.Count is 0.
                while (index < sopOrder.Lines.Count)
                {
                    SOPOrderReturnLine currentLine = sopOrder.Lines[index];
                    this.RemoveSopOrderReturnLine(sopOrder, currentLine);
                }

                sopOrder.Update();
            }

            // Delete lines are skipped here; the main loop removes them after the header is saved.
            foreach (var item in salesOrder.SalesOrderItems.Where(i => i.RecordOperation != RecordOperationEnum.Delete))
            {
                SOPOrderReturnLine soSOPTradeLine = null;
                bool newItem = false;

                try
                {
                    // Creates or finds the line, then links it both ways before any values are
                    // set.
                    soSOPTradeLine = this.UpsertSageItemLine(sopOrder, item, out newItem);
                    LinkSopOrderReturnAndSopOrderReturnLine(sopOrder, soSOPTradeLine);

                    // Allowed warnings cover allocated stock and several numbered conditions while
                    // the line is set, and are withdrawn in reverse order afterwards.
                    Application.AllowableWarnings.Add(soSOPTradeLine, typeof(LineHasAllocatedStockException));
                    Application.AllowableWarnings.Add(soSOPTradeLine, typeof(Ex20284Exception));
                    Application.AllowableWarnings.Add(soSOPTradeLine, typeof(Ex20701Exception));
                    Application.AllowableWarnings.Add(soSOPTradeLine, typeof(Ex20702Exception));
                    Application.AllowableWarnings.Add(soSOPTradeLine, typeof(Ex20703Exception));
                    Application.AllowableWarnings.Add(soSOPTradeLine, typeof(Ex20704Exception));

                    NominalSpecification itemNominalSpec =
                        soSOPTradeLine.NominalSpecification;

                    switch (item.Type)
                    {
                        case ItemType.Stock:
                        case ItemType.NonStock:
                            SetStockItem(sopOrder, sopLedger, salesOrder, item, ref soSOPTradeLine);
                            break;
                        case ItemType.Service:
                            SetServiceItem(sopOrder, sopLedger, salesOrder, item, ref soSOPTradeLine);
                            break;
                        case ItemType.FreeText:
                            SetFreeTextItem(sopOrder, item, mmsApp, salesOrder, ref soSOPTradeLine);
                            break;
                        case ItemType.CommentLine:
                            SetCommentLineItem(sopOrder, item, ref soSOPTradeLine);
                            break;
                        case ItemType.ChargeLine:
                            // Charge lines in the item list are set with the Carriage line type,
                            // the same as the carriage itself.
                            SetChargeLineItem(sopOrder, item, salesOrder, ItemLineType.Carriage, ref soSOPTradeLine);
                            break;
                        case ItemType.INVALID:
                            throw new Exception("Invalid item type.");
                        default:
                            throw new Exception("Unknown item type.");
                    }

                    Application.AllowableWarnings.Delete(soSOPTradeLine, typeof(Ex20704Exception));
                    Application.AllowableWarnings.Delete(soSOPTradeLine, typeof(Ex20703Exception));
                    Application.AllowableWarnings.Delete(soSOPTradeLine, typeof(Ex20702Exception));
                    Application.AllowableWarnings.Delete(soSOPTradeLine, typeof(Ex20701Exception));
                    Application.AllowableWarnings.Delete(soSOPTradeLine, typeof(Ex20284Exception));
                    Application.AllowableWarnings.Delete(soSOPTradeLine, typeof(LineHasAllocatedStockException));

                    if (soSOPTradeLine != null)
                    {
                        // The Sage line id is stored as UniqueId, which
                        // UpdateQuantityAllocatedDespatchedOnSalesOrder uses to report quantities
                        // back.
                        item.UniqueId = soSOPTradeLine.SOPOrderReturnLine.ToString();

                        // Analysis codes and custom fields are written only to lines that aren't
                        // complete, and analysis codes only when Sage allows line codes to be
                        // amended.
                        if (!soSOPTradeLine.IsComplete && item.AnalysisCodes.Count > 0)
                        {
                            if (_sopSetting.AmendAnalysisCodes)
                            {
                                GeneralHelper.SetAnalysisCodes(soSOPTradeLine, item.AnalysisCodes);
                            }
                        }

                        // Saved after the line id is recorded and before custom fields are set.
                        soSOPTradeLine.Update();

                        if(!soSOPTradeLine.IsComplete)
                        {
                            GeneralHelper.SetFields(soSOPTradeLine, item.CustomFields, Parent.Log);
                        }
                    }

                    sopOrder.Update();
                }
                catch (Exception e)
                {
                    if (soSOPTradeLine != null && newItem)
                    {
                        try
                        {
                            // Errors from CancelNewLine are swallowed so that the original line
                            // failure is the one reported.
                            soSOPTradeLine.CancelNewLine();
                        }
                        catch
                        {
                            // ignored as trying to ensure we don't end up with a record
                            // in Sage that doesn't match a record in Truth as this would cause
                            // errors that can often not be addressed, such as attempting to 
                            // cancel the order later.
                        }
                    }

                    // Wraps the error with the line's friendly identifier. The main loop's catch
                    // then fails the order and cancels it if it is new.
                    throw new Exception($"Unable to add {GetFriendlyItemIdentifier(item)}: {e.Message}", e);
                }
            }
        }

        /// <summary>
        /// Resolves the stock item, fulfilment method and warehouse for a stock or non-stock line,
        /// then hands them to PopulateAndPostStockItem. When the code is not being changed, the
        /// line's current item is reused and no product lookup runs.
        /// </summary>
        private void SetStockItem(SOPOrderReturn sopOrder, SOPLedger sopLedger, SalesOrder salesOrder, Item item,
            ref SOPOrderReturnLine itemLine)
        {
            SOPStandardItemLine soSOPStandardItemLine = (itemLine as SOPStandardItemLine);

            Application.AllowableWarnings.Add(soSOPStandardItemLine,
                typeof(PriceAndDiscountHaveManualValuesException));

            StockItem stockItem = null;

            if (item.ShouldSetCode.HasValueAndValueIsTrue())
            {
                StockItems stockItems = new StockItems();

                stockItems.Query.Filters.Clear();

                // The lookup field follows ProductLookup: Barcode searches by barcode, and any
                // other value searches by Code.
                switch ((string)ProductLookup)
                {
                    case "Barcode":
                        stockItems.Query.Filters.Add(new Filter("Barcode", item.Barcode));
                        break;
                    default:
                        stockItems.Query.Filters.Add(new Filter("Code", item.Sku));
                        break;
                }

                stockItems.Query.Find();

                if (stockItems.First != null)
                {
                    stockItem = stockItems.First;
                }
                else if (AutoCreateProducts)
                {
                    // Auto-creating a product needs a location. The task's default warehouse fills
                    // a missing one, and without either the line fails.
                    if (string.IsNullOrEmpty(item.Location))
                    {
                        if (!string.IsNullOrEmpty((string)DefaultWarehouse))
                        {
                            item.Location = (string)DefaultWarehouse;
                        }
                        else
                        {
                            throw new Exception("Unable to auto create product, no Location was specified in the XML and no Default Warehouse is provided in the task settings.");
                        }
                    }

                    // A new product is created in the default category and then assigned to the
                    // line.
                    stockItem = StockHelper.CreateStockItem(item, (string)DefaultCategory, true, Parent.Log);
                }

                // stockItem can still be null here when the product wasn't found and
                // AutoCreateProducts is off; the check below then throws.
                soSOPStandardItemLine.Item = stockItem;
            }
            else
            {
                stockItem = soSOPStandardItemLine.Item;
            }

            if (stockItem != null)
            {
                SOPOrderFulfilmentMethodEnum? fulfilmentMethod = null;

                // Only an explicit change on a stock item sets a method. The user must be allowed
                // to override it, and DirectToCustomer or MakeToOrder mark the order for
                // back-to-back purchase orders. Non-stock items ignore the input method.
                if (item.ShouldSetFulfilmentMethod.HasValueAndValueIsTrue())
                {
                    if (!string.IsNullOrEmpty(item.FulfilmentMethod) && item.Type == ItemType.Stock)
                    {
                        // Without permission to override the fulfilment method, the whole line
                        // fails.
                        if (sopOrder.SOPUserPermission.OverrideFulfilmentMethod)
                        {
                            fulfilmentMethod = this.GetFulfilmentMethod(item);

                            if (fulfilmentMethod == SOPOrderFulfilmentMethodEnum.DirectToCustomer ||
                                fulfilmentMethod == SOPOrderFulfilmentMethodEnum.MakeToOrder)
                            {
                                _containsBackToBackItems = true;
                            }
                        }
                        else
                        {
                            throw new Exception(string.Format("The user does not have permission to override the fulfilment method for item '{0}'", item.Sku));
                        }
                    }
                }
                else
                {
                    // Without a change, the line's current method is kept.
                    fulfilmentMethod = soSOPStandardItemLine.FulfilmentMethod;
                }

                WarehouseItem selectedWarehouse = null;

                // DirectToCustomer lines take no warehouse; all other lines choose one when the
                // warehouse is being set.
                if (!fulfilmentMethod.HasValue || fulfilmentMethod.Value != SOPOrderFulfilmentMethodEnum.DirectToCustomer)
                {
                    if (item.ShouldSetWarehouse.HasValueAndValueIsTrue())
                    {
                        List<WarehouseStockItemView> warehouses = null;
                        WarehouseStockItemView selectedWarehouseView = null;
                        // Candidate warehouses for the item, optionally limited to those used for
                        // sales trading, in the order given by WarehouseSortType.
                        warehouses = GetWarehouseUsedForSalesTrading(stockItem);

                        int warehouseCount = warehouses.Count;

                        // An item with no candidate warehouses fails the line.
                        if (warehouseCount == 0)
                        {
                            throw new Exception(string.Format("The {0} has no locations defined for it. You must specify at least one location before it can be used.", GetFriendlyItemIdentifier(item)));
                        }

                        // warehouseNumber counts from 1, so it equals warehouseCount on the last
                        // candidate.
                        int warehouseNumber = 1;
                        // Multiple-warehouse mode walks the list taking free stock in turn.
                        // Example: 10 ordered across A (4 free), B (3 free) and C (1 free): A
                        // covers 4, B covers 3, and C, being last, takes the remaining 3. Only
                        // selectedWarehouse leaves the loop, so the line is given C. Had A held 12
                        // free, it would cover all 10 and the next pass would stop with A
                        // selected.
                        decimal leftToAllocate = Convert.ToDecimal(item.QtyOrdered);
                        decimal toAllocate = leftToAllocate;
                        bool warehouseChosen = false;

                        foreach (WarehouseStockItemView warehouse in warehouses)
                        {
                            if (warehouseChosen)
                            {
                                break;
                            }
                            else if (UseMultipleWarehouses)
                            {
                                if (warehouse.FreeStockAvailable > 0 && leftToAllocate > 0)
                                {
                                    selectedWarehouseView = warehouse;
                                    selectedWarehouse = selectedWarehouseView.WarehouseItem;

                                    if (warehouseNumber == warehouseCount)
                                    {
                                        toAllocate = leftToAllocate;
                                        leftToAllocate = 0;
                                    }
                                    else
                                    {
                                        if (warehouse.FreeStockAvailable >= leftToAllocate)
                                        {
                                            toAllocate = leftToAllocate;
                                            leftToAllocate = 0;
                                            warehouseChosen = true;
                                        }
                                        else
                                        {
                                            toAllocate = warehouse.FreeStockAvailable;
                                            leftToAllocate = leftToAllocate - warehouse.FreeStockAvailable;
                                        }
                                    }
                                }
                                else if (warehouseNumber == warehouseCount)
                                {
                                    // Reached on the last candidate when it has no free stock or
                                    // nothing is left to allocate. The list is read again in
                                    // default order and its first warehouse is selected.
                                    warehouses = StockHelper.GetWarehouseUsedForSalesTrading(stockItem, WarehouseSortType.Default, UseWarehousesMarkedForTradingSales).Cast<WarehouseStockItemView>().ToList();
                                    selectedWarehouseView = warehouses.First() ?? warehouse;
                                    selectedWarehouse = selectedWarehouseView.WarehouseItem;
                                    toAllocate = leftToAllocate;
                                    leftToAllocate = 0;
                                }
                            }
                            else
                            {
                                // Single-warehouse mode: a named location must be one of the
                                // item's warehouses, and any lookup error is reported as that
                                // warehouse not being found.
                                if (!string.IsNullOrEmpty(item.Location))
                                {
                                    try
                                    {
                                        selectedWarehouseView = GetWarehouseForStockItem(stockItem, item.Location);

                                        if (selectedWarehouseView == null)
                                        {
                                            throw new Exception();
                                        }

                                        selectedWarehouse = selectedWarehouseView.WarehouseItem;

                                        warehouseChosen = true;
                                    }
                                    catch (Exception)
                                    {
                                        throw new Exception($"Warehouse '{item.Location}' not found for item '{item.Sku}'.");
                                    }
                                }
                                else
                                {
                                    // With no location named, the choice falls to the
                                    // last-candidate rule below.
                                    selectedWarehouseView = null;
                                }
                            }

                            // Fallback once the last candidate is reached with nothing selected:
                            // the first warehouse of a fresh query in the configured sort order is
                            // used.
                            if (selectedWarehouseView == null && warehouseNumber == warehouseCount)
                            {
                                toAllocate = leftToAllocate;
                                warehouses = GetWarehouseUsedForSalesTrading(stockItem);
                                selectedWarehouseView = warehouses.First();
                                selectedWarehouse = selectedWarehouseView.WarehouseItem;
                                warehouseChosen = true;
                            }

                            warehouseNumber++;
                        }
                    }
                }

                //quantity check and VAT charge
                PopulateAndPostStockItem(sopOrder, salesOrder, item, soSOPStandardItemLine, stockItem, fulfilmentMethod,
                    selectedWarehouse);

                // All of the line's allowed warnings are cleared once it has been posted.
                Application.AllowableWarnings.DeleteAll(soSOPStandardItemLine);
            }
            else
            {
                throw new Exception("The stock item does not exist in Sage 200 and AutoCreateProducts is turned off on the task level");
            }
        }

        /// <summary>
        /// Applies fulfilment, warehouse, units, quantity, allocation, pricing, nominal,
        /// description, dates, project analysis and weight to a standard item line, then posts it
        /// in a transaction.
        /// </summary>
        private void PopulateAndPostStockItem(SOPOrderReturn sopOrder, SalesOrder salesOrder, Item item,
            SOPStandardItemLine standardItemLine, StockItem stockItem,
            SOPOrderFulfilmentMethodEnum? fulfilmentMethod, WarehouseItem selectedWarehouse)
        {
            // Insufficient stock holding is allowed as a warning for this line.
            StockItemHoldingInsufficientException stockItemHoldingInsufficientWarning =
                new StockItemHoldingInsufficientException();

            Application.AllowableWarnings.Add(standardItemLine, stockItemHoldingInsufficientWarning.GetType());

            if (item.ShouldSetFulfilmentMethod.HasValueAndValueIsTrue() && fulfilmentMethod.HasValue)
            {
                // A line that is currently DirectToCustomer receives the selected warehouse before
                // the new method is applied.
                if (standardItemLine.FulfilmentMethod == SOPOrderFulfilmentMethodEnum.DirectToCustomer)
                {
                    standardItemLine.WarehouseItem = selectedWarehouse;
                }

                standardItemLine.FulfilmentMethod = fulfilmentMethod.Value;
            }

            if (standardItemLine.FulfilmentMethod != SOPOrderFulfilmentMethodEnum.DirectToCustomer)
            {
                if (item.ShouldSetWarehouse.HasValueAndValueIsTrue())
                {
                    standardItemLine.WarehouseItem = selectedWarehouse;
                }
            }

            // A unit of sale is applied only to stock items whose product group sells in multiple
            // units. An unknown unit of sale is ignored without a message, whereas an unknown
            // pricing unit fails the line.
            if (item.ShouldSetUnitOfSale.HasValueAndValueIsTrue() && item.Type == ItemType.Stock &&
                    !string.IsNullOrEmpty(item.UnitOfSale))
            {
                if (stockItem.ProductGroup.SellQuantsUseMultUnits)
                {
                    StockItemUnit unitOfSale =
                        GetStockItemUnit(stockItem, item.UnitOfSale);

                    if (unitOfSale != null)
                    {
                        standardItemLine.SellingUnit = unitOfSale;
                    }
                }
            }

            if (item.ShouldSetPricingUnit.HasValueAndValueIsTrue() && item.Type == ItemType.Stock)
            {
                if (!string.IsNullOrEmpty(item.PricingUnit))
                {
                    // A pricing unit equal to the line's current description is left alone.
                    // Otherwise the product group must allow multiple price units and the unit
                    // must exist, or the line fails.
                    if (item.PricingUnit != standardItemLine.PricingUnitDescription)
                    {
                        if (stockItem.ProductGroup.SellPricesUseMultUnits)
                        {
                            StockItemUnit pricingUnit =
                                GetStockItemUnit(stockItem, item.PricingUnit);

                            if (pricingUnit != null)
                            {
                                standardItemLine.PricingUnit = pricingUnit;
                            }
                            else
                            {
                                throw
                                    new Exception($"The pricing unit '{item.PricingUnit}' is not is not available for item '{item.Sku}'.");
                            }
                        }
                        else
                        {
                            throw
                                new Exception($"Multiple selling price units is not enabled in the product group '{stockItem.ProductGroup.Code}' for item '{item.Sku}'.");
                        }
                    }
                }
                else
                {
                    // With no pricing unit in the input, the line's current pricing unit is
                    // reported back.
                    item.PricingUnit = standardItemLine.PricingUnitDescription;
                }
            }

            // The existing allocation is kept unless allocation is being set, in which case it
            // starts from 0. Example: with 8 allocated, a new quantity of 6 and 2 despatched
            // leaves 4 to allocate, so the allocation is cut to 4.
            Decimal allocationQuantity = 0;

            if (!item.ShouldSetAllocationQuantity.HasValueAndValueIsTrue())
            {
                allocationQuantity = standardItemLine.AllocatedQuantity;
            }

            if (item.ShouldSetQuantity.HasValueAndValueIsTrue())
            {
                // Quantities are rounded to 5 decimal places.
                standardItemLine.LineQuantity = Math.Round(Convert.ToDecimal(item.QtyOrdered), 5);
            }

            Decimal lineQtyToBeAllocated = standardItemLine.LineQuantity - standardItemLine.DespatchReceiptQuantity;

            // Check to make sure the allocation quantity is the correct quantity
            if (allocationQuantity > lineQtyToBeAllocated)
            {
                allocationQuantity = lineQtyToBeAllocated;
            }

            standardItemLine.ToAllocateQuantity = allocationQuantity;

            // Pricing and nominal are applied before description and dates; SetTaxAndPricing also
            // saves the line.
            this.SetTaxAndPricing(standardItemLine, salesOrder, item);
            this.SetNominalCode(item, standardItemLine);

            if (item.ShouldSetDescription.HasValueAndValueIsTrue() && !string.IsNullOrEmpty(item.Description))
            {
                standardItemLine.ItemDescription = item.Description;
                standardItemLine.UseDescription = true;
            }

            // Component stock items carry the feed item Id in
            // SpareText1.
            if (stockItem.ItemType == StockItemTypeEnum.Component)
            {
                standardItemLine.SpareText1 = item.Id;
            }

            // Delivery dates fall back to the order's dates, and project analysis runs only for
            // lines with a ProjectRef.
            SetDeliveryDates(salesOrder, item, standardItemLine);
            AddProjectAnalysisForLine(salesOrder, item, sopOrder, standardItemLine);

            decimal lineDecimalValue;
            // Weight is set only when the item's weight parses as a decimal.
            if (item.UnitWeight.HasValue && decimal.TryParse($"{item.UnitWeight}", out lineDecimalValue))
                standardItemLine.SellingUnitWeight = lineDecimalValue;

            // Ex21097Exception is allowed for the post; SetStockItem clears all of the line's
            // allowed warnings afterwards.
            Application.AllowableWarnings.Add(standardItemLine, typeof(Ex21097Exception));

            using (PersistentObjectTransaction trans = new PersistentObjectTransaction())
            {
                standardItemLine.Post(_sopSetting.RecordCancelledOrdLines);
                trans.Commit();
            }
        }

        /// <summary>
        /// The first warehouse view for the stock item whose warehouse name matches, or null.
        /// </summary>
        private WarehouseStockItemView GetWarehouseForStockItem(StockItem stockItem, string warehouse)
        {
            var warehouseViews = new WarehouseStockItemViews();
            warehouseViews.Query.Filters.Clear();
            warehouseViews.Query.Filters.Add(new Filter("Item", stockItem.Item));
            warehouseViews.Query.Filters.Add(new Filter("WarehouseName", warehouse));
            warehouseViews.Query.Find();
            return warehouseViews.First;
        }

        /// <summary>
        /// HighestQuantity and LowestQuantity sort in the query by confirmed stock.
        /// HighestFreeStockQuantity and LowestFreeStockQuantity sort the fetched list in memory by
        /// free stock. Default keeps the query's own order.
        /// </summary>
        private List<WarehouseStockItemView> GetWarehouseUsedForSalesTrading(StockItem stockItem)
        {
            var warehouseViews = new WarehouseStockItemViews();

            // The item filter and the optional sales trading filter must both match.
            warehouseViews.Query.Filters.LogicalOperator = LogicalOperator.And;
            warehouseViews.Query.Filters.Clear();
            warehouseViews.Query.Filters.Add(new Filter("Item", stockItem.Item));
            if (UseWarehousesMarkedForTradingSales)
            {
                warehouseViews.Query.Filters.Add(new Filter("UseForSalesTrading", true));
            }

            switch (WarehouseSortType)
            {
                case WarehouseSortType.HighestQuantity:
                    warehouseViews.Query.Sorts.Clear();
                    warehouseViews.Query.Sorts.Add(new Sort("ConfirmedQtyInStock", false));
                    break;
                case WarehouseSortType.LowestQuantity:
                    warehouseViews.Query.Sorts.Clear();
                    warehouseViews.Query.Sorts.Add(new Sort("ConfirmedQtyInStock", true));
                    break;
            }

            warehouseViews.Query.Find();

            List<WarehouseStockItemView> output = warehouseViews.Cast<WarehouseStockItemView>().ToList();

            if (WarehouseSortType == WarehouseSortType.HighestFreeStockQuantity)
            {
                output = output.OrderByDescending(a => a.FreeStockAvailable).ToList();
            }
            else if (WarehouseSortType == WarehouseSortType.LowestFreeStockQuantity)
            {
                output = output.OrderBy(a => a.FreeStockAvailable).ToList();
            }

            return output;
        }

        /// <summary>
        /// Finds a unit of the stock item by name, or returns null.
        /// </summary>
        private StockItemUnit GetStockItemUnit(StockItem stockItem, string stockItemUnitName)
        {
            StockItemUnit siu = null;
            StockItemUnitViews siuv = new StockItemUnitViews();
            siuv.Query.Filters.Add(new Filter("ItemID", stockItem.Item));
            siuv.Query.Filters.Add(new Filter("Name", stockItemUnitName));
            siuv.Find();
            if (siuv.First != null)
            {
                siu = siuv.First.StockItemUnit;
            }

            return siu;
        }

        /// <summary>
        /// Accepts the three display names, where Supplier Via Stock means MakeToOrder, or an enum
        /// member name; anything else throws. Enum.TryParse is case-sensitive here and also accepts
        /// numeric text.
        /// </summary>
        private SOPOrderFulfilmentMethodEnum GetFulfilmentMethod(Item item)
        {
            switch (item.FulfilmentMethod)
            {
                case "From Stock":
                    return SOPOrderFulfilmentMethodEnum.FromStock;

                case "Supplier Via Stock":
                    return SOPOrderFulfilmentMethodEnum.MakeToOrder;

                case "Direct To Customer":
                    return SOPOrderFulfilmentMethodEnum.DirectToCustomer;
                default:
                    if (Enum.TryParse(item.FulfilmentMethod, out SOPOrderFulfilmentMethodEnum sopOrderFulfilmentMethod))
                    {
                        return sopOrderFulfilmentMethod;
                    }
                    else
                    {
                        break;
                    }
            }

            throw 
                new Exception($"An unrecognised fulfilment method '{item.FulfilmentMethod}' was provided for the item '{item.Sku}'");
        }

        /// <summary>
        /// When the code is being set, the service item must exist. When the warehouse is being
        /// set, the line gets the first warehouse found for the item. The line is saved with Update
        /// and then posted.
        /// </summary>
        private void SetServiceItem(SOPOrderReturn sopOrder, SOPLedger sopLedger, SalesOrder salesOrder, Item item, ref SOPOrderReturnLine itemLine)
        {
            SOPStandardItemLine soSOPStandardItemLine = (itemLine as SOPStandardItemLine);
            StockItem serviceItem = null;

            if (item.ShouldSetCode.HasValueAndValueIsTrue())
            {
                StockItems serviceItems = new StockItems();
                serviceItems.Query.Filters.Clear();

                serviceItems.Query.Filters.Add(new Filter("Code", item.Sku));
                serviceItems.Query.Find();

                serviceItem = serviceItems.First;

                if (serviceItem == null)
                {
                    throw new Exception("Service item not found");
                }

                soSOPStandardItemLine.Item = serviceItem;
            }
            else
            {
                serviceItem = soSOPStandardItemLine.Item;
            }

            if (item.ShouldSetWarehouse.HasValueAndValueIsTrue())
            {
                WarehouseStockItemViews warehouseItemView = new WarehouseStockItemViews();
                warehouseItemView.Query.Filters.Clear();
                warehouseItemView.Query.Filters.Add(new Filter("Item", serviceItem));
                warehouseItemView.Query.Find();

                if (warehouseItemView.First == null)
                {
                    throw new Exception("Warehouse item not found");
                }

                soSOPStandardItemLine.WarehouseItem = warehouseItemView.First.WarehouseItem;
            }

            // Service lines are typed as service and take Sage's default service confirmation
            // intent. SpareText1 always receives the input Id, even when that Id is null.
            soSOPStandardItemLine.StockItemType = StockItemTypeEnum.Service;

            soSOPStandardItemLine.ConfirmationIntentType = _sopSetting.DefaultServLabConfirmIntent;

            if (item.ShouldSetDescription.HasValueAndValueIsTrue() && !string.IsNullOrEmpty(item.Description))
            {
                soSOPStandardItemLine.ItemDescription = item.Description;
                soSOPStandardItemLine.UseDescription = true;
            }

            soSOPStandardItemLine.SpareText1 = item.Id;

            // Quantity is rounded to 5 places, and only when flagged.
            if (item.ShouldSetQuantity.HasValueAndValueIsTrue())
            {
                soSOPStandardItemLine.LineQuantity = Math.Round((decimal)item.QtyOrdered.Value, 5);
            }

            SetTaxAndPricing(soSOPStandardItemLine, salesOrder, item);

            // Update saves the line before it is posted in its own transaction.
            soSOPStandardItemLine.Update();

            using (PersistentObjectTransaction trans = new PersistentObjectTransaction())
            {
                soSOPStandardItemLine.Post(_sopSetting.RecordCancelledOrdLines);
                trans.Commit();
            }
        }

        /// <summary>
        /// Free text lines are written only when the item has Text or Description; otherwise
        /// nothing is set or posted. Text wins over Description.
        /// </summary>
        private void SetFreeTextItem(SOPOrderReturn sopOrder, Item item, Application mmsApp, SalesOrder salesOrder, ref SOPOrderReturnLine itemline)
        {
            SOPFreeTextLine soSOPFreeTextItem = (itemline as SOPFreeTextLine);

            // Sage's default free text confirmation intent is applied on every call.
            soSOPFreeTextItem.ConfirmationIntentType = _sopSetting.DefaultFreeTextConfirmIntent;

            if (!string.IsNullOrEmpty(item.Text) || !string.IsNullOrEmpty(item.Description))
            {
                if (item.ShouldSetDescription.HasValueAndValueIsTrue())
                {
                    String desc = string.IsNullOrEmpty(item.Text)
                        ? item.Description
                        : item.Text;
                    soSOPFreeTextItem.ItemDescription = desc;
                }

                // SpareText1 keeps its current value when the item has no Id.
                soSOPFreeTextItem.SpareText1 = item.Id ?? soSOPFreeTextItem.SpareText1;

                if (item.ShouldSetQuantity.HasValueAndValueIsTrue())
                {
                    // A missing quantity counts as 1.
                    soSOPFreeTextItem.LineQuantity = Math.Round(item.QtyOrdered == null
                        ? 1M
                        : (decimal)item.QtyOrdered.Value, 5);
                }

                // A negative unit price is permitted by adding Ex21190Exception to the order's
                // allowed warnings, once per order.
                if (item.UnitPrice != null && item.UnitPrice < 0 &&
                    !Application.AllowableWarnings.IsAllowed(sopOrder, typeof(Ex21190Exception)))
                {
                    Application.AllowableWarnings.Add(sopOrder, typeof(Ex21190Exception));
                }

                // Free text lines get pricing, nominal, delivery dates, project analysis and
                // weight the same way stock lines do.
                SetTaxAndPricing(soSOPFreeTextItem, salesOrder, item);
                SetNominalCode(item, soSOPFreeTextItem);
                SetDeliveryDates(salesOrder, item, soSOPFreeTextItem);
                AddProjectAnalysisForLine(salesOrder, item, sopOrder, soSOPFreeTextItem);

                decimal lineDecimalValue;
                if (item.UnitWeight != null && decimal.TryParse($"{item.UnitWeight}", out lineDecimalValue))
                    soSOPFreeTextItem.SellingUnitWeight = lineDecimalValue;

                // Ex21178Exception is allowed on the order only around the post, and all of the
                // line's own allowed warnings are cleared afterwards.
                Application.AllowableWarnings.Add(sopOrder, typeof(Ex21178Exception));
                
                using (PersistentObjectTransaction trans = new PersistentObjectTransaction())
                {
                    soSOPFreeTextItem.Post();
                    trans.Commit();
                }
                
                Application.AllowableWarnings.Delete(sopOrder, typeof(Ex21178Exception));
                Application.AllowableWarnings.DeleteAll(soSOPFreeTextItem);
            }
        }

        /// <summary>
        /// Comment lines follow the same rule of Text over Description and are skipped when both
        /// are empty.
        /// </summary>
        private void SetCommentLineItem(SOPOrderReturn sopOrder, Item item, ref SOPOrderReturnLine itemLine)
        {
            var soSOPCommentLine = itemLine as SOPCommentLine;

            if (!string.IsNullOrEmpty(item.Text) || !string.IsNullOrEmpty(item.Description))
            {
                if (item.ShouldSetDescription.HasValueAndValueIsTrue())
                {
                    String description = string.IsNullOrEmpty(item.Text) ? item.Description : item.Text;
                    soSOPCommentLine.ItemDescription = description;
                }

                // ShowOnDocs and ShowOnPickingList change the line only when supplied.
                if (item.ShowOnDocs != null)
                {
                    soSOPCommentLine.ShowOnCustomerDocs = (bool)item.ShowOnDocs;
                }

                if (item.ShowOnPickingList.HasValue)
                {
                    soSOPCommentLine.ShowOnPickingListType = item.ShowOnPickingList.Value
                        ? SOPShowOnPickingListEnum.Yes
                        : SOPShowOnPickingListEnum.No;
                }

                using (PersistentObjectTransaction trans = new PersistentObjectTransaction())
                {
                    soSOPCommentLine.Post();
                    trans.Commit();
                }
            }
        }

        /// <summary>
        /// Sets an additional charge line. The tax code is resolved before prices so that
        /// tax-inclusive prices can be converted first, and the charge value comes from the item's
        /// net total rather than its unit price.
        /// </summary>
        private void SetChargeLineItem(SOPOrderReturn sopOrder, Item item, SalesOrder salesOrder,
                ItemLineType lineType, ref SOPOrderReturnLine itemLine)
        {
            SOPAdditionalChargeLine soSOPChargeItem = (itemLine as SOPAdditionalChargeLine);

            // The charge code must exist when it is being set; the line then takes the stored
            // charge and its code.
            if (item.ShouldSetCode.HasValueAndValueIsTrue())
            {
                SOPAdditionalCharges additionalCharges = new SOPAdditionalCharges();
                additionalCharges.Query.Filters.Add(new Filter("Code", item.Sku));
                additionalCharges.Query.Find();

                if (additionalCharges.First == null)
                {
                    throw new Exception("Additional charge not found");
                }

                soSOPChargeItem.StoredCharge = additionalCharges.First;
                soSOPChargeItem.ItemCode = additionalCharges.First.Code;
            }

            // An explicit description wins, otherwise the item's Name; with neither, the line
            // keeps its description.
            if ((item.ShouldSetDescription.HasValueAndValueIsTrue() && !string.IsNullOrEmpty(item.Description)) ||
                (!string.IsNullOrEmpty(item.Name)))
            {
                soSOPChargeItem.ItemDescription = item.ShouldSetDescription.HasValueAndValueIsTrue() && !string.IsNullOrEmpty(item.Description)
                    ? item.Description
                    : item.Name;
            }

            // GetTaxCode uses the task's VatSettings, the order, the item and the line type; the
            // code is assigned only when the tax code is flagged for change.
            TaxCode taxCode = TaxCodeHelper.GetTaxCode(Company.MMSApp, VatSettings, salesOrder,
                item, soSOPChargeItem, lineType);

            // For tax-inclusive documents, the item's prices are converted to net before the
            // charge value is taken.
            if (sopOrder.ArePricesTaxInclusive)
            {
                item.CalculateNetPrice();
            }

            if (item.ShouldSetUnitPrice.HasValueAndValueIsTrue())
            {
                //use total net to deal with prices including vat
                soSOPChargeItem.ChargeValue = Convert.ToDecimal(item.CalculateTotalNet(5));
            }

            // Quantity is rounded to 5 places when flagged.
            if (item.ShouldSetQuantity.HasValueAndValueIsTrue())
            {
                soSOPChargeItem.LineQuantity = Math.Round(Convert.ToDecimal(item.QtyOrdered), 5);
            }

            if (item.ShouldSetTaxCode.HasValueAndValueIsTrue())
            {
                soSOPChargeItem.TaxCode = taxCode;

                //as orders are usually taxed by total we have provided taxvalue to avoid rounding discrepancies
                soSOPChargeItem.LineTaxValue = Convert.ToDecimal(item.TotalTax);
            }

            SetNominalCode(item, soSOPChargeItem);

            // A supplied cost is rounded to 5 places; otherwise the line's cost is reported back
            // on the item.
            if (item.ShouldSetUnitCost.HasValueAndValueIsTrue() && item.UnitCost != null)
            {
                soSOPChargeItem.CostPrice = Math.Round((decimal)item.UnitCost, 5);
            }
            else
            {
                item.UnitCost = soSOPChargeItem.CostPrice;
            }

            // Charge lines can carry project analysis too.
            AddProjectAnalysisForLine(salesOrder, item, sopOrder, soSOPChargeItem);

            decimal lineDecimalValue;
            if (item.UnitWeight != null && decimal.TryParse($"{item.UnitWeight}", out lineDecimalValue))
                soSOPChargeItem.SellingUnitWeight = lineDecimalValue;            

            using (PersistentObjectTransaction trans = new PersistentObjectTransaction())
            {
                soSOPChargeItem.Post();
                trans.Commit();
            }
        }

        /// <summary>
        /// When flagged, writes the nominal account, cost centre and department, with empty strings
        /// replacing a null cost centre or department. When flagged with no code, the line's values
        /// are copied to the item instead.
        /// </summary>
        private void SetNominalCode(Item item,

              SOPOrderReturnLine soSOPOrderReturnLine)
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
        /// Applies the tax code, price, discount and cost where flagged, then saves the line. Where
        /// a value is flagged but missing from the input, the line's value is copied back to the
        /// item.
        /// </summary>
        private void SetTaxAndPricing(SOPTradeLine soSOPTradeLine, SalesOrder salesOrder,
                Item item)
        {
            // The tax code comes from TaxCodeHelper with the Sales line type, using the task's
            // VatSettings.
            if (item.ShouldSetTaxCode.HasValueAndValueIsTrue())
            {
                TaxCode taxCode = TaxCodeHelper.GetTaxCode(Company.MMSApp, VatSettings, salesOrder,
                        item, soSOPTradeLine, ItemLineType.Sales);

                soSOPTradeLine.TaxCode = taxCode;
            }

            if (item.ShouldSetUnitPrice.HasValueAndValueIsTrue())
            {
                // Ex20319Exception is allowed only while the price is overridden.
                Application.AllowableWarnings.Add(soSOPTradeLine, typeof(Ex20319Exception));
                soSOPTradeLine.UnitSellPriceOverridden = true;
                if (item.UnitPrice.HasValue)
                {
                    soSOPTradeLine.UnitSellingPrice = Math.Round((decimal)item.UnitPrice, 5);
                }
                else
                {
                    item.UnitPrice = (double)soSOPTradeLine.UnitSellingPrice;
                }
                Application.AllowableWarnings.Delete(soSOPTradeLine, typeof(Ex20319Exception));
            }

            // A discount amount takes precedence over a percentage, and either one marks the
            // discount as overridden.
            if (item.ShouldSetDiscount.HasValueAndValueIsTrue())
            {
                Application.AllowableWarnings.Add(soSOPTradeLine, typeof(Ex20320Exception));
                if (item.UnitDiscountAmount != null)
                {
                    soSOPTradeLine.UnitDiscountOverridden = true;
                    soSOPTradeLine.UnitDiscountValue = Math.Round((decimal)item.UnitDiscountAmount, 5);
                }
                else if (item.UnitDiscountPercentage != null)
                {
                    soSOPTradeLine.UnitDiscountOverridden = true;
                    soSOPTradeLine.UnitDiscountPercent = (decimal)item.UnitDiscountPercentage;
                }
                Application.AllowableWarnings.Delete(soSOPTradeLine, typeof(Ex20320Exception));
            }

            if (item.ShouldSetUnitCost.HasValueAndValueIsTrue())
            {
                if (item.UnitCost != null)
                {
                    soSOPTradeLine.CostPrice = Math.Round((decimal)item.UnitCost, 5);
                }
                else
                {
                    item.UnitCost = soSOPTradeLine.CostPrice;
                }
            }

            // This Update is the save for every caller; SetServiceItem saves once more itself.
            soSOPTradeLine.Update();
        }

        /// <summary>
        /// Missing line dates fall back to the order's date and then to the line's current date,
        /// and only the date part is written. Past dates and dates earlier than the order are
        /// allowed as warnings on the line.
        /// </summary>
        private void SetDeliveryDates(SalesOrder salesOrder, Item item, SOPTradeLine soSOPTradeLine)
        {
            Application.AllowableWarnings.Add(soSOPTradeLine,
                typeof(DeliveryDateIsEarlierThanOrderDateException));
            Application.AllowableWarnings.Add(soSOPTradeLine,
                typeof(DeliveryDateIsInThePastException));

            if (item.ShouldSetRequestedDeliveryDate.HasValueAndValueIsTrue())
            {
                if (item.RequestedDeliveryDate == null)
                {
                    item.RequestedDeliveryDate = salesOrder.RequestedDeliveryDate.HasValue
                        ? salesOrder.RequestedDeliveryDate.Value.Date
                        : soSOPTradeLine.RequestedDeliveryDate;
                }

                soSOPTradeLine.RequestedDeliveryDate = item.RequestedDeliveryDate.Value.Date;
            }

            if (item.ShouldSetPromisedDeliveryDate.HasValueAndValueIsTrue())
            {
                if (item.PromisedDeliveryDate == null)
                {
                    item.PromisedDeliveryDate = salesOrder.PromisedDeliveryDate.HasValue
                        ? salesOrder.PromisedDeliveryDate.Value.Date
                        : soSOPTradeLine.PromisedDeliveryDate;
                }

                soSOPTradeLine.PromisedDeliveryDate = item.PromisedDeliveryDate.Value.Date;
            }
        }

        /// <summary>
        /// A line with a ProjectRef gets project analysis: a project matched to the order's
        /// customer and a required revenue item. Cost-type lines also need a cost item when the
        /// first stock settings entry posts cost of sales for SOP.
        /// </summary>
        private void AddProjectAnalysisForLine(SalesOrder order, Item item, SOPOrderReturn sopOrderReturn,
                SOPOrderReturnLine sopOrderReturnLine)
        {
            if (!string.IsNullOrEmpty(item.ProjectRef))
            {
                SOPOrderReturnLineCoordinator poPurchaseOrderLineCoordinator =
                        SOPOrderReturnLineCoordinatorFactory.Factory.CreateNew(sopOrderReturnLine);

                poPurchaseOrderLineCoordinator.Project = this.GetProject(sopOrderReturn, order, item);
                poPurchaseOrderLineCoordinator.RevenueProjectCostItem = this.GetRevenueItem(poPurchaseOrderLineCoordinator.Project, item);

                if (poPurchaseOrderLineCoordinator.IsLineCostType)
                {
                    StockSettings stockSettings = new StockSettings();

                    // Only the first StockSettings entry is read for PostCOSForSOP.
                    if (stockSettings[0].PostCOSForSOP)
                    {
                        poPurchaseOrderLineCoordinator.CostProjectCostItem = this.GetCostItem(poPurchaseOrderLineCoordinator.Project, item);
                    }
                }
            }
        }

        /// <summary>
        /// Finds a project by code that allows both costs and revenue; with a customer on the
        /// document, it must also have a billing contract for that customer. A missing or non-live
        /// project throws.
        /// </summary>
        private PCProject GetProject(SOPOrderReturn sopOrderReturn, SalesOrder order, Item item)
        {
            PCProject project = null;

            PCProjectStatusViews pProjectViews = new PCProjectStatusViews();

            pProjectViews.Query.Filters.Add(new Filter("Code", item.ProjectRef));

            // AllowCosts and AllowRevenue are combined with And into one filter group.
            Filters filters = new Filters();
            filters.Add(new Filter("AllowCosts", true));
            filters.Add(new Filter("AllowRevenue", true));
            filters.LogicalOperator = LogicalOperator.And;
            pProjectViews.Query.Filters.Add(filters);

            // Skipped when the document has no customer key, in which case any project with the
            // code and flags matches.
            if (!sopOrderReturn.CustomerDbKey.IsNull)
            {
                Join customJoin = new Join("PCProjectItem", "BLContract",
                        "PCProjectItemID", "PCProjectItemID");
                customJoin.Filters.Add(new Filter("SLCustomerID",
                        sopOrderReturn.CustomerDbKey));
                pProjectViews.Joins.Add(customJoin);
            }

            pProjectViews.Find();

            if (pProjectViews.First != null)
            {
                // The view's project id is fetched as a full project; a null fetch or a project
                // that isn't live throws.
                project = PCProjectFactory.Factory.Fetch(pProjectViews.First.PCProjectItemID);

                if (project == null)
                {
                    throw new Exception(string.Format("The project with code {0} either doesn't exist, or doesn't have a billing schedule for the customer {1}."
                            , item.ProjectRef
                            , order.AccountReference));
                }

                if (project.ArchiveStatus != ArchiveStatusEnum.Live)
                {
                    throw new Exception(string.Format("The project with code {0} is not live."
                            , item.ProjectRef));
                }
            }
            else
            {
                throw new Exception(string.Format("The project with code {0} either doesn't exist, doesn't allow costs and revenue, or doesn't have a billing schedule for the customer {1}."
                        , item.ProjectRef
                        , order.AccountReference));
            }

            return project;
        }

        /// <summary>
        /// Scans the project's revenue items for sales order integration and returns the one whose
        /// code matches; a missing code or no match throws.
        /// </summary>
        private PCProjectCostItem GetRevenueItem(PCProject project, Item item)
        {
            if (!string.IsNullOrEmpty(item.ProjectItem))
            {
                PCProjectCostItem revenueItem = null;
                PCProjectCostAndGroupItemViews costRevenueAndGroupItems = new PCProjectCostAndGroupItemViews(
                                                (PCProjectItem)project,
                                                PCIntegrationOptionTypeEnum.ProjectCostingSalesOrders,
                                                CostRevenueTypeEnum.Revenue);

                foreach (PCProjectCostAndGroupItemView view in costRevenueAndGroupItems)
                {
                    if (view.ProjectItem.Code == item.ProjectItem)
                    {
                        revenueItem = view.ProjectItem;
                        break;
                    }
                }

                if (revenueItem == null)
                {
                    throw new Exception(string.Format("The revenue item '{0}' was not found in the project {1}.",
                            item.ProjectItem, item.ProjectRef));
                }

                return revenueItem;
            }
            else
            {
                throw new Exception(string.Format("A revenue item must be provided for the project {0}.",
                        item.ProjectRef));
            }
        }

        /// <summary>
        /// Works like GetRevenueItem, but scans cost items for sales orders and sales invoices,
        /// with an extra item type filter and an explicit Find.
        /// </summary>
        private PCProjectCostItem GetCostItem(PCProject project, Item item)
        {
            if (!string.IsNullOrEmpty(item.ProjectCostItem))
            {
                PCProjectCostItem costItem = null;
                PCProjectCostAndGroupItemViews costRevenueAndGroupItems = new PCProjectCostAndGroupItemViews(
                            (PCProjectItem)project,
                            new PCIntegrationOptionTypeEnum[] { PCIntegrationOptionTypeEnum.ProjectCostingSalesOrders, PCIntegrationOptionTypeEnum.ProjectCostingSalesInvoices },
                            CostRevenueTypeEnum.Cost);
                costRevenueAndGroupItems.Query.Filters.Add(new Filter("PCProjectItemTypeID", 2));
                costRevenueAndGroupItems.Find();

                foreach (PCProjectCostAndGroupItemView view in costRevenueAndGroupItems)
                {
                    if (view.ProjectItem.Code == item.ProjectCostItem)
                    {
                        costItem = view.ProjectItem;
                        break;
                    }
                }

                if (costItem == null)
                {
                    throw new Exception(string.Format("The cost item '{0}' was not found in the project {1}.", item.ProjectCostItem, item.ProjectRef));
                }

                return costItem;
            }
            else
            {
                throw new Exception(string.Format("A cost item must be provided for the project {0}.", item.ProjectRef));
            }
        }

        #endregion

        #region Friendly Identifiers

        /// <summary>
        /// Uses the document helper's identifier while a run is active, and the base identifier
        /// otherwise.
        /// </summary>
        protected override string GetFriendlyRecordIdentifier(SalesOrder record)
        {
            if (_salesDocumentHelper != null)
            {
                return _salesDocumentHelper.GetFriendlyIdentifierStringFromQuaberiaDocument(record);
            }
            else
            {
                return base.GetFriendlyRecordIdentifier(record);
            }
        }

        /// <summary>
        /// Stock, non-stock and any other unlisted type read as stock item.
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
        /// Builds a phrase naming the line type followed by its identifying segments: UniqueId, Id,
        /// a type-specific field and PrintSequenceNumber, joined by FriendlyJoin. With no segments,
        /// it falls back to the zero-based position in the import, and with no index to the
        /// Carriage wording.
        /// </summary>
        private string GetFriendlyItemIdentifier(Item item, int? itemIndex = null)
        {
            StringBuilder identifier = new StringBuilder();
            identifier.Append(GetFriendlyItemType(item.Type));

            List<string> identifierSegements = new List<string>();

            // UniqueId and Id come first when present.
            if (!string.IsNullOrWhiteSpace(item.UniqueId))
            {
                identifierSegements.Add($"UniqueId '{item.UniqueId}'");
            }

            if (!string.IsNullOrWhiteSpace(item.Id))
            {
                identifierSegements.Add($"Id '{item.Id}'");
            }

            // Free text and comment lines are named by Description, or by Text when there is no
            // Description.
            switch (item.Type)
            {
                case ItemType.FreeText:
                case ItemType.CommentLine:
                    if (!string.IsNullOrWhiteSpace(item.Description))
                    {
                        identifierSegements.Add($"Description '{item.Description}'");
                    }
                    else if (!string.IsNullOrWhiteSpace(item.Text))
                    {
                        identifierSegements.Add($"Text '{item.Text}'");
                    }
                    break;
                default:
                    // Barcode is used only in barcode mode and never for charge or service lines;
                    // otherwise the Sku is used, and a Name is added as well.
                    if (UsingBarcode && item.Type != ItemType.ChargeLine && item.Type != ItemType.Service && !string.IsNullOrWhiteSpace(item.Barcode))
                    {
                        identifierSegements.Add($"Barcode '{item.Barcode}'");
                    }
                    else if (!string.IsNullOrWhiteSpace(item.Sku))
                    {
                        identifierSegements.Add($"Sku '{item.Sku}'");
                    }

                    if (!string.IsNullOrWhiteSpace(item.Name))
                    {
                        identifierSegements.Add($"Name '{item.Name}'");
                    }
                    break;
            }

            // PrintSequenceNumber is added for any type.
            if (item.PrintSequenceNumber.HasValue)
            {
                identifierSegements.Add($"PrintSequenceNumber '{item.PrintSequenceNumber}'");
            }

            // Example: a line with no identifiers at index 0 reads stock item that appears at
            // position '0' in the import.
            if (identifierSegements.Count > 0)
            {
                identifier.AppendFormat(" with {0}", identifierSegements.ToArray().FriendlyJoin());
            }
            else if (itemIndex.HasValue)
            {
                identifier.AppendFormat(" that appears at position '{0}' in the import", itemIndex);
            }
            else
            {
                identifier.Append(" that appears under the Carriage node in the import");
            }

            return identifier.ToString();
        }

        #endregion

        /// <summary>
        /// Brings older saved settings forward. When ShouldUpgrade selects version 1.5.18, the flat
        /// account reference fields become a ReferenceGenerationSettings. When it selects 1.6.26,
        /// the boolean AutoAllocateStock becomes AutoAllocateStockEnum.
        /// </summary>
        public override void Upgrade(Version serializedVersion)
        {
            var version1518 = new Version("1.5.18");

            if (ShouldUpgrade(serializedVersion, version1518))
            {
                this.AutoGenerateAccountReferences = new Quaberia.Core.Objects.ReferenceGenerationSettings
                {
                    AutoGenerateAccountReference = this.AutoGenerateAccountReference,
                    AlphabeticLength = this.AlphabeticLength,
                    NumericLength = this.NumericLength
                };
            }

            var version1626 = new Version("1.6.26");
            if (this.ShouldUpgrade(serializedVersion, version1626))
            {
                // True maps to Always; false maps to AsSage, which follows the SOP setting rather
                // than never allocating.
                if (AutoAllocateStock)
                {
                    this.AutoAllocateStockEnum = SageSettingEnum.Always;
                }
                else
                {
                    this.AutoAllocateStockEnum = SageSettingEnum.AsSage;
                }

                serializedVersion = version1626;
            }
        }
    }
}

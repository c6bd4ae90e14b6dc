/*
 * Selects live Sage 200 sales orders and returns that match the user's filter and sorts them. It
 * then works through each one with up to five steps: allocate (or receive, for a return),
 * acknowledge, despatch, print and post. At the end of the run it writes every order to either a
 * fail or a success XML file. ExportLiveSalesOrders and ExportFreeStock run export tasks into
 * temporary files and read the results back. ImportSalesOrderUpdates builds a minimal update
 * order, hands it to UpdateSalesOrders through temporary files, and copies the applied quantities
 * back onto the in-memory order so that later steps see them. The per-order flag _continue and the
 * scratch _inputCompany are shared across these calls. RunInternal resets the flag before each
 * order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;
using WeltaFen.Objects;
using WeltaFen.Sage200V12.Helpers;
using WeltaFen.Sage200V10.Helpers;
using WeltaFen.Sage200V10;
using WeltaFen.Sage200V10.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Database.SqlBuilder.Objects;
using LogLevelEnum = Quaberia.Core.Objects.LogLevelEnum;

namespace WeltaFen.Sage200V12
{
    /// <summary>
    /// Workflow task whose settings are exposed through the property attributes below. Its results
    /// come out through the two XML files, the counters and LastResult, not through the returned
    /// object.
    /// </summary>
    [Serializable]
    [Task("Allocate Sales Orders", "Workflow")]
    [HelpLink("sage-200/allocate-sales-orders.html")]
    public class AllocateSalesOrders : BaseSage200Task
    {
        #region Private variables

        /// <summary>
        /// Cleared by ImportSalesOrderUpdates when a Full allocation lacks stock or the update task
        /// reports errors. RunInternal checks it before each later step, so those steps are skipped
        /// for the rest of that order.
        /// </summary>
        private bool _continue = true;
        /// <summary>
        /// Collects orders where any step failed. RunInternal serializes it to FailFile, and
        /// _successCompany to SuccessFile.
        /// </summary>
        private Company _failCompany;
        /// <summary>
        /// Scratch container. It is cleared and refilled with exactly one update order before every
        /// UpdateSalesOrders run.
        /// </summary>
        private Company _inputCompany;
        private Company _successCompany;

        #endregion

        #region Properties

        /// <summary>
        /// Partial caps a line's allocation at the free stock and logs a warning. Full records a
        /// validation error for the line and stops the order's later steps.
        /// </summary>
        [Category("Allocation Settings")]
        [DisplayName("Allocation Type")]
        [Description(
            "Choose to either support partially allocating orders or support only allocating orders that can be fully allocated.")]
        public AllocationTypeEnum AllocationType { get; set; }

        /// <summary>
        /// When true, ImportSalesOrderUpdates still fetches free stock but skips the shortage and
        /// zero-stock checks. It then requests the whole outstanding quantity.
        /// </summary>
        [Category("Allocation Settings")]
        [DisplayName("Allow Negative Stock")]
        [Description("Only takes effect when negative stock is enabled in Sage.")]
        public bool AllowNegativeStock { get; set; }

        /// <summary>
        /// Written at the end of every run that does not throw, including when the connection fails
        /// (then with no orders).
        /// </summary>
        [Category("File Settings")]
        [DisplayName("Fail File")]
        [Description("The XML file to save records which failed to import into Sage.")]
        public QuaberiaObject FailFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Success File")]
        [Description("The XML file to save successfully imported records to.")]
        public QuaberiaObject SuccessFile { get; set; }

        /// <summary>
        /// Never modified by the task. CloneQuerySettings copies it before the extra columns and
        /// filters are added.
        /// </summary>
        [Category("Query Settings")]
        [DisplayName("Data Filter")]
        [Description("Settings to allow filtering of the data.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public QuerySettings QuerySettings { get; set; }

        /// <summary>
        /// Adds a filter on DocumentCreatedBy equal to the active Sage login's user name.
        /// </summary>
        [Category("Sales Order Settings")]
        [DisplayName("Allocate as Current User")]
        [Description(
            "Restrict the allocation routine to only allocate sales orders created by the current user.")]
        public bool AllocateAsCurrentUser { get; set; }

        /// <summary>
        /// Both adds no document type filter at all.
        /// </summary>
        [Category("Sales Order Settings")]
        [DisplayName("Sales Order Type")]
        [Description("Choose to allocate either sales orders, sales returns or both.")]
        public AllocateSalesOrderTypeEnum AllocateSalesOrderType { get; set; }

        /// <summary>
        /// Applies only to non-return orders, and only when the SOP ledger setting
        /// PrintOrderAcknowledges is on.
        /// </summary>
        [Category("Sales Order Settings")]
        [DisplayName("Auto Acknowledge Order")]
        [Description("Auto acknowledge the order during import.")]
        public bool AutoAcknowledgeOrder { get; set; }

        /// <summary>
        /// Skipped for sales returns. Print and post below apply to returns as well.
        /// </summary>
        [Category("Sales Order Settings")]
        [DisplayName("Auto Despatch Orders")]
        [Description("Despatch the sales order after the allocation process.")]
        public bool AutoDespatch { get; set; }

        [Category("Sales Order Settings")]
        [DisplayName("Auto Post Orders")]
        [Description("Post the sales order after the print process.")]
        public bool AutoPost { get; set; }

        [Category("Sales Order Settings")]
        [DisplayName("Auto Print")]
        [Description(" Print the sales order after the despatch process.")]
        public bool AutoPrint { get; set; }

        /// <summary>
        /// Any value not handled in RunInternal leaves the orders in the order the export returned
        /// them.
        /// </summary>
        [Category("Sales Order Settings")]
        [DisplayName("Sort")]
        [Description(
            "Sort the sales orders returned by the criteria so you can apply allocations based on priority. For example, you may choose to allocate oldest orders first. ")]
        public AllocationSortEnum Sort { get; set; }

        /// <summary>
        /// Passed unchanged to every UpdateSalesOrders run.
        /// </summary>
        [Category("Sales Order Settings")]
        [DisplayName("Traceable Sort Type")]
        [Description("Sort type to use when allocating/despatching traceable items.")]
        public TraceableSortType TraceableSortType { get; set; }

        #endregion

        #region Constructors

        public AllocateSalesOrders()
        {
            Name = "Allocate Sales Orders";
            AllocationType = AllocationTypeEnum.Partial;
            AllowNegativeStock = false;
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "sage_200_allocate_sales_orders_fail.xml");
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "sage_200_allocate_sales_orders_success.xml");
            QuerySettings = new QuerySettings();
            AllocateAsCurrentUser = false;
            AllocateSalesOrderType = AllocateSalesOrderTypeEnum.Both;
            AutoAcknowledgeOrder = false;
            AutoDespatch = false;
            AutoPost = false;
            AutoPrint = false;
            Sort = AllocationSortEnum.OldestOrdersFirst;
            TraceableSortType = TraceableSortType.Default;
        }

        #endregion

        #region Overridden methods

        /// <summary>
        /// Returns an empty object in every path. Fail and success outcomes are counted in
        /// ErrorCount and OutCount, and LastResult is Success even when some orders failed.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var output = new QuaberiaObject();
            // Fresh containers per run, so orders from a previous run never reach this run's
            // files.
            _failCompany = new Company();
            _inputCompany = new Company();
            _successCompany = new Company();

            try
            {
                if (Connect())
                {
                    var salesOrders = ExportLiveSalesOrders(progress, log);
                    // Counts only orders that passed IsValidSalesOrder. An empty result gives
                    // SuccessNoData rather than Fail.
                    InCount = salesOrders.Count;
                    if (InCount > 0)
                    {
                        switch (Sort)
                        {
                            case AllocationSortEnum.OldestOrdersFirst:
                                salesOrders = salesOrders.OrderBy(so => so.SalesOrderDate).ToList();
                                break;
                            case AllocationSortEnum.NewestOrdersFirst:
                                salesOrders = salesOrders.OrderByDescending(so => so.SalesOrderDate).ToList();
                                break;
                            case AllocationSortEnum.OrderNumberAscending:
                                salesOrders = salesOrders.OrderBy(so => so.SalesOrderNumber).ToList();
                                break;
                            case AllocationSortEnum.OrderNumberDescending:
                                salesOrders = salesOrders.OrderByDescending(so => so.SalesOrderNumber).ToList();
                                break;
                        }

                        foreach (var salesOrder in salesOrders)
                        {
                            log.Debug($"Processing sales order {salesOrder.SalesOrderNumber}...");

                            // Reset per order, so a stop on one order does not skip the next.
                            _continue = true;
                            var success = false;
                            var importErrors = new List<Error>();
                            var isReturn = salesOrder.SalesOrderType.Equals(SalesOrderType.SalesReturn);

                            // Returns go through the receive path and orders through the allocate
                            // path. The result seeds success, and later steps combine with it.
                            if (isReturn)
                                success = ImportSalesOrderUpdates(progress, log, salesOrder, false, true, false, false,
                                    false, importErrors);
                            else
                                success = ImportSalesOrderUpdates(progress, log, salesOrder, true, false, false, false,
                                    false, importErrors);

                            // Fetches the Sage order again by document number. A failed
                            // acknowledgement marks the order failed but leaves _continue set, so
                            // despatch, print and post still run.
                            if (_continue && !isReturn && AutoAcknowledgeOrder)
                            {
                                var ledger = Sage.Accounting.SOP.SOPLedgerFactory.Factory.Fetch();
                                var s200SalesOrder =
                                    SalesOrderHelper.FetchSalesOrder(salesOrder.SalesOrderNumber, "DocumentNo");
                                if (ledger.Setting.PrintOrderAcknowledges)
                                {
                                    if (!SalesOrderHelper.AcknowledgeOrder(log, s200SalesOrder, out var failReason))
                                    {
                                        success = false;
                                        var error = new Error
                                        {
                                            Name = "Acknowledgement Error",
                                            Description = failReason
                                        };

                                        importErrors.Add(error);
                                    }
                                }
                            }

                            // Despatch relies on the QtyAllocated values that the allocate step
                            // added to the in-memory order, because its line quantity is the
                            // allocated quantity. &= always evaluates the call, so a step still
                            // runs after an earlier false result as long as _continue is true.
                            if (_continue && !isReturn && AutoDespatch)
                                success &= ImportSalesOrderUpdates(progress, log, salesOrder, false, false, true, false,
                                    false, importErrors);

                            // The print and post calls send no item lines. They only carry the
                            // AutoPrintOrderInvoice or AutoPostInvoice flag on the update order.
                            if (_continue && AutoPrint)
                                success &= ImportSalesOrderUpdates(progress, log, salesOrder, false, false, false, true,
                                    false, importErrors);

                            if (_continue && AutoPost)
                                success &= ImportSalesOrderUpdates(progress, log, salesOrder, false, false, false, false,
                                    true, importErrors);

                            salesOrder.Errors.AddRange(importErrors);

                            // Each step only combines with success, so an earlier failed step
                            // keeps the order failed. Errors from every step are kept on the order.
                            if (success == false)
                            {
                                ErrorCount++;
                                _failCompany.SalesOrders.Add(salesOrder);
                            }
                            else
                            {
                                OutCount++;
                                _successCompany.SalesOrders.Add(salesOrder);
                            }

                            log.Debug($"Processed sales order {salesOrder.SalesOrderNumber}.");
                        }

                        LastResult = ResultCode.Success;
                    }
                    else
                    {
                        log.Debug("There were no live sales orders matching the criteria.");
                        LastResult = ResultCode.SuccessNoData;
                    }
                }
                else
                    LastResult = ResultCode.Fail;

                // Reached after a failed connection as well. An exception skips both writes.
                SerializeHelper.Serialize(FailFile, _failCompany, false);
                SerializeHelper.Serialize(SuccessFile, _successCompany, false);
            }
            catch (Exception exception)
            {
                log.Error(exception);
                LastResult = ResultCode.Fail;
            }

            return output;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Runs ExportStockInventoryV2 filtered to one SKU. It takes the first inventory returned
        /// and its location whose name matches exactly, then returns quantity in stock minus
        /// quantity allocated. For example, 12 in stock and 5 allocated gives 7. It returns 0 when
        /// there is no inventory or no matching location, and the result is negative when allocated
        /// exceeds stock.
        /// </summary>
        private double ExportFreeStock(IProgress progress, ILog log, string sku, string location)
        {
            var sdkQuerySettings = new QuerySettings<Sage200SdkJoin>();
            // String values such as the SKU use LiteralValue false here, while the numeric ID
            // filters in ExportLiveSalesOrders use true.
            var where = new Where
            {
                Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.EqualTo, FieldName = "[StockItem].[Code]",
                LiteralValue = false, Value = sku
            };
            sdkQuerySettings.Where.Add(where);

            var exportStockInventoryV2 = new ExportStockInventoryV2
            {
                ConnectionPointer = ConnectionPointer,
                DebugLoggingEnabled = DebugLoggingEnabled,
                OutputFile = Path.GetTempFileName(),
                Parent = Parent,
                SdkQuerySettings = sdkQuerySettings
            };

            exportStockInventoryV2.Run(progress, log, new QuaberiaObject(), CanResume);

            var exported =
                SerializeHelper.Deserialize<Company>(exportStockInventoryV2.OutputFile);

            // The export writes to a temporary file that is removed as soon as it has been read.
            File.Delete(exportStockInventoryV2.OutputFile);

            if (exported.Inventories.Count > 0)
            {
                var inv = exported.Inventories[0];
                var loc = inv.Locations.FirstOrDefault(l => l.Name.Equals(location));
                if (loc == null)
                    return 0;
                return loc.QtyInStock.Value - loc.QtyAllocated.Value;
            }
            else return 0;
        }

        /// <summary>
        /// Exports a single order by document number with the same two line columns. If nothing
        /// matches, indexing the first order throws.
        /// </summary>
        private SalesOrder ExportSalesOrder(IProgress progress, ILog log, string salesOrderNumber)
        {
            var querySettings = new QuerySettings<Sage200SdkJoin>();
            // Line ID and line type, which ImportSalesOrderUpdates later looks up by name among
            // each item's custom fields.
            querySettings.Columns.Add("[SOPOrderReturnLine].[SOPOrderReturnLineID]");
            querySettings.Columns.Add("[SOPOrderReturnLine].[LineTypeID]");

            var where = new Where
            {
                Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.EqualTo, FieldName = "[SOPOrderReturn].[DocumentNo]",
                LiteralValue = false, Value = salesOrderNumber
            };

            querySettings.Where.Add(where);

            var exportSalesOrders = new ExportSalesOrdersV2
            {
                ConnectionPointer = ConnectionPointer,
                DebugLoggingEnabled = DebugLoggingEnabled,
                OutputFile = Path.GetTempFileName(),
                Parent = Parent,
                SdkQuerySettings = querySettings,
                ExportSettings = { ExportType = ExportTypeEnum.Orders }
            };

            exportSalesOrders.Run(progress, log, new QuaberiaObject(), CanResume);
            var exported = SerializeHelper
                .Deserialize<Company>(exportSalesOrders.OutputFile);

            File.Delete(exportSalesOrders.OutputFile);

            return exported.SalesOrders[0];
        }

        /// <summary>
        /// Builds the query from a copy of the user's filter plus the type, status and user
        /// conditions, exports the matching orders, and keeps only those with outstanding work.
        /// </summary>
        private List<SalesOrder> ExportLiveSalesOrders(IProgress progress, ILog log)
        {
            var orders = new List<SalesOrder>();
            var querySettings = CloneQuerySettings();
            // ImportSalesOrderUpdates needs these on every line, because it reads them by name
            // without checking that they exist.
            querySettings.Columns.Add("[SOPOrderReturnLine].[SOPOrderReturnLineID]");
            querySettings.Columns.Add("[SOPOrderReturnLine].[LineTypeID]");

            // Orders-only adds DocumentTypeID 0 and returns-only adds DocumentTypeID 1. Both
            // leaves the type unfiltered.
            switch (AllocateSalesOrderType)
            {
                case AllocateSalesOrderTypeEnum.SalesOrdersOnly:
                    var where0 = new Where
                    {
                        Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.EqualTo,
                        FieldName = "[SOPOrderReturn].[DocumentTypeID]", LiteralValue = true, Value = 0
                    };
                    querySettings.Where.Add(where0);
                    break;
                case AllocateSalesOrderTypeEnum.SalesReturnsOnly:
                    var where1 = new Where
                    {
                        Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.EqualTo,
                        FieldName = "[SOPOrderReturn].[DocumentTypeID]", LiteralValue = true, Value = 1
                    };
                    querySettings.Where.Add(where1);
                    break;
            }

            // Always excludes documents whose DocumentStatusID is 2, whatever the user's filter
            // says.
            var where2 = new Where
            {
                Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.NotEqualTo,
                FieldName = "[SOPOrderReturn].[DocumentStatusID]", LiteralValue = true, Value = 2
            };
            querySettings.Where.Add(where2);

            if (AllocateAsCurrentUser)
            {
                var where4 = new Where
                {
                    Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.EqualTo,
                    FieldName = "[SOPOrderReturn].[DocumentCreatedBy]", LiteralValue = false,
                    Value = Sage.Accounting.Security.LoginCoordinator.ActiveUserLogin.UserName
                };
                querySettings.Where.Add(where4);
            }

            var exportSalesOrders = new ExportSalesOrdersV2
            {
                ConnectionPointer = ConnectionPointer,
                DebugLoggingEnabled = DebugLoggingEnabled,
                OutputFile = Path.GetTempFileName(),
                Parent = Parent,
                SdkQuerySettings = querySettings
            };

            exportSalesOrders.ExportSettings = new SdkExportSettings
            {
                ExportType = ExportTypeEnum.Orders
            };

            exportSalesOrders.Run(progress, log, new QuaberiaObject(), CanResume);

            var exported = SerializeHelper
                .Deserialize<Company>(exportSalesOrders.OutputFile);

            File.Delete(exportSalesOrders.OutputFile);

            // Orders with nothing left to allocate or receive are dropped here, so they are
            // counted neither as failures nor as successes.
            foreach (var so in exported.SalesOrders)
                if (IsValidSalesOrder(so))
                    orders.Add(so);

            return orders;
        }

        /// <summary>
        /// Performs one step on one order. In the calls shown, exactly one of allocate, receive,
        /// despatch, print and post is true. The update order carries only the type, number, print
        /// and post flags, and the lines that have a quantity to apply. It returns false on a
        /// validation error, when there is nothing to apply, or when the update task reports
        /// errors, and true otherwise.
        /// </summary>
        private bool ImportSalesOrderUpdates(IProgress progress, ILog log, SalesOrder salesOrder, bool allocate,
            bool receive, bool despatch, bool print, bool post, List<Error> errors)
        {
            var salesOrderUpdate = new SalesOrder();
            salesOrderUpdate.SalesOrderType = salesOrder.SalesOrderType;
            salesOrderUpdate.SalesOrderNumber = salesOrder.SalesOrderNumber;
            salesOrderUpdate.AutoPrintOrderInvoice = print;
            salesOrderUpdate.AutoPostInvoice = post;

            if (allocate | receive | despatch)
            {
                // The label is used only in log messages. Despatch overrides receive, which
                // overrides allocate.
                var operation = "allocate";

                if (receive)
                    operation = "receive";

                if (despatch)
                    operation = "despatch";

                foreach (var item in salesOrder.SalesOrderItems)
                {
                    // Each item must carry both custom fields, otherwise .Value on the missing
                    // field throws and the whole run fails.
                    var uniqueId = item.CustomFields.FirstOrDefault(cf => cf.Name.Equals("SOPOrderReturnLineID")).Value;
                    var lineType = Convert.ToInt32(item.CustomFields.FirstOrDefault(cf => cf.Name.Equals("LineTypeID"))
                        .Value);

                    // Only lines with type 0 are acted on. All other line types are logged and
                    // left untouched.
                    if (!lineType.Equals(0))
                    {
                        log.Debug(
                            $"Skipping item {item.Sku} ({uniqueId}) as it is not a standard item...");
                        continue;
                    }

                    log.Debug(
                        $"Processing item {item.Sku} ({uniqueId}) on sales order {salesOrder.SalesOrderNumber}...");

                    // A line counts as done for allocation when either its allocated or its
                    // despatched quantity equals the ordered quantity.
                    if (allocate && (item.QtyAllocated.Equals(item.QtyOrdered) ||
                                     item.QtyDespatched.Equals(item.QtyOrdered)))
                    {
                        log.Debug($"There is nothing to {operation} on item {item.Sku} ({uniqueId})...");
                    }

                    else if (receive && item.QtyReceived.Equals(item.QtyOrdered))
                    {
                        log.Debug($"There is nothing to {operation} on item {item.Sku} ({uniqueId})...");
                    }

                    else if (despatch && item.QtyDespatched.Equals(item.QtyOrdered))
                    {
                        log.Debug($"There is nothing to {operation} on item {item.Sku} ({uniqueId})...");
                    }

                    else
                    {
                        var updatesItem = new Item();
                        updatesItem.UniqueId = uniqueId;
                        updatesItem.Sku = item.Sku;
                        updatesItem.Location = item.Location;
                        updatesItem.Batches = new Batches {AutoSelect = true};

                        // Stays 0 unless allocating. Every check below that reads it is also
                        // guarded by allocate.
                        double qtyToAllocate = 0;

                        if (allocate) // Only decrement the free stock if we are allocating.
                        {
                            qtyToAllocate = ExportFreeStock(progress, log, item.Sku, item.Location);

                            // Decrement any incomplete qty to allocation.
                            foreach (var otherItem in salesOrderUpdate.SalesOrderItems)
                                if (otherItem.Sku.Equals(item.Sku) && otherItem.Location.Equals(item.Location))
                                    qtyToAllocate -= Convert.ToDouble(otherItem.QtyToAllocate);
                        }

                        var qtyOrdered = item.QtyOrdered.Value;
                        var qtyAllocated = item.QtyAllocated.Value;
                        var qtyDespatched = item.QtyDespatched.Value;

                        // Outstanding quantity for allocation is ordered minus allocated minus
                        // despatched. For example, 10 ordered, 3 allocated and 2 despatched leaves
                        // 5. Receive overrides this with ordered minus received (a return's
                        // received quantity is in QtyDespatched), and despatch overrides it with
                        // what is already allocated.
                        var updateQty = qtyOrdered - qtyAllocated - qtyDespatched;

                        if (receive)
                            updateQty = qtyOrdered - qtyDespatched;

                        if (despatch)
                            updateQty = qtyAllocated;

                        // Partial example: 5 outstanding and 3 free gives a warning and requests
                        // 3. In Full mode the error is attached and _continue is cleared, and no
                        // further lines are queued because Errors is no longer empty.
                        if (allocate && !AllowNegativeStock && updateQty > qtyToAllocate)
                        {
                            if (AllocationType == AllocationTypeEnum.Full)
                            {
                                var error = new Error
                                {
                                    Name = "Validation",
                                    Description =
                                        $"There was an error processing item {item.Sku} ({uniqueId}). The allocation type is set to Full and there is not enough free stock available to allocate this item in Sage 200"
                                };

                                errors.Add(error);
                                salesOrderUpdate.Errors.Add(error);
                                updatesItem.Errors.Add(error);
                                salesOrderUpdate.SalesOrderItems.Add(updatesItem);
                                log.Error(error.Description);
                                _continue = false;
                            }
                            else
                            {
                                log.Warning(
                                    $"There is not enough free stock ({qtyToAllocate}) to allocate {updateQty} on item {item.Sku} ({uniqueId}).");
                                updateQty = qtyToAllocate;
                            }
                        }

                        // Raised in both allocation types but does not clear _continue itself.
                        // Negative free stock, say -2, bypasses this check: in Partial mode
                        // updateQty becomes -2 and the line is left out by the updateQty > 0 test.
                        if (allocate && !AllowNegativeStock && qtyToAllocate == 0)
                        {
                            var error = new Error
                            {
                                Name = "Validation",
                                Description =
                                    $"There was an error processing item {item.Sku} ({uniqueId}). Allow Negative Stock is disabled and there is 0 free stock available for this product in Sage 200"
                            };

                            errors.Add(error);
                            salesOrderUpdate.Errors.Add(error);
                            updatesItem.Errors.Add(error);
                            salesOrderUpdate.SalesOrderItems.Add(updatesItem);
                            log.Error(error.Description);
                        }

                        else if (salesOrderUpdate.Errors.Count == 0 && updateQty > 0)
                        {
                            if (allocate)
                                updatesItem.QtyToAllocate = Convert.ToDecimal(updateQty);

                            if (receive)
                                updatesItem.QtyToReceive = Convert.ToDecimal(updateQty);

                            if (despatch)
                                updatesItem.QtyToDespatch = Convert.ToDecimal(updateQty);

                            salesOrderUpdate.SalesOrderItems.Add(updatesItem);
                        }
                    }

                    log.Debug(
                        $"Processed item {item.Sku} ({uniqueId}) on sales order {salesOrder.SalesOrderNumber}.");
                }

                // Any validation error fails the step before anything is sent to Sage.
                if (salesOrderUpdate.Errors.Count > 0)
                    return false;

                // Returns false without clearing _continue, so for example despatch can still run
                // after an allocate step that had nothing to do.
                if (salesOrderUpdate.SalesOrderItems.Count == 0)
                {
                    log.Debug($"There is nothing to {operation} on sales order {salesOrder.SalesOrderNumber}...");
                    return false;
                }
            }

            // Only the current update may be in the input file, because the update task processes
            // everything in it.
            _inputCompany.SalesOrders.Clear();
            _inputCompany.SalesOrders.Add(salesOrderUpdate);

            // save this object to disk
            var input = System.IO.Path.GetTempFileName();
            SerializeHelper.Serialize(input, _inputCompany, false);

            // Sends the update through UpdateSalesOrders, which reads and writes files. All three
            // temporary files are deleted once the results are read back.
            var updateSalesOrders = new UpdateSalesOrders
            {
                ConnectionPointer = ConnectionPointer,
                DebugLoggingEnabled = DebugLoggingEnabled,
                FailFile = Path.GetTempFileName(),
                InputFile = input,
                Parent = Parent,
                SuccessFile = Path.GetTempFileName(),
                TraceableSortType = TraceableSortType
            };

            updateSalesOrders.Run(progress, log, new QuaberiaObject(), CanResume);

            var fail = SerializeHelper.Deserialize<Company>(updateSalesOrders.FailFile);
            var success = SerializeHelper.Deserialize<Company>(updateSalesOrders.SuccessFile);

            File.Delete(updateSalesOrders.FailFile);
            File.Delete(updateSalesOrders.InputFile);
            File.Delete(updateSalesOrders.SuccessFile);

            // Only one order was sent, so the errors are taken from the first failed order.
            // _continue is cleared so that no later step runs on this order.
            if (updateSalesOrders.ErrorCount > 0)
            {
                _continue = false;

                foreach (var error in fail.SalesOrders[0].Errors)
                    errors.Add(error);

                return false;
            }
            else
            {
                // Copies the applied quantities back by matching each line's SOPOrderReturnLineID
                // to the returned UniqueId. Allocation adds to the existing quantity, so 3
                // allocated plus 5 applied gives 8. Received and despatched quantities are
                // overwritten.
                if (allocate | receive | despatch && success.SalesOrders != null && success.SalesOrders.Count > 0)
                    foreach (var salesOrderItemUpdate in success.SalesOrders[0].SalesOrderItems)
                    {
                        if (allocate)
                            salesOrder.SalesOrderItems.FirstOrDefault(soi =>
                                    soi.CustomFields.FirstOrDefault(cf => cf.Name.Equals("SOPOrderReturnLineID")).Value
                                        .Equals(salesOrderItemUpdate.UniqueId))
                                .QtyAllocated += Convert.ToDouble(salesOrderItemUpdate.QtyToAllocate);

                        if (receive)
                            salesOrder.SalesOrderItems.FirstOrDefault(soi =>
                                    soi.CustomFields.FirstOrDefault(cf => cf.Name.Equals("SOPOrderReturnLineID")).Value
                                        .Equals(salesOrderItemUpdate.UniqueId))
                                .QtyReceived = Convert.ToDouble(salesOrderItemUpdate.QtyToReceive);

                        if (despatch)
                            salesOrder.SalesOrderItems.FirstOrDefault(soi =>
                                    soi.CustomFields.FirstOrDefault(cf => cf.Name.Equals("SOPOrderReturnLineID")).Value
                                        .Equals(salesOrderItemUpdate.UniqueId))
                                .QtyDespatched = Convert.ToDouble(salesOrderItemUpdate.QtyToDespatch);
                    }
            }

            // Only a successful post step marks the in-memory order Completed. That status then
            // appears in the success or fail file.
            if (post)
                salesOrder.Status = "Completed";

            return true;
        }

        /// <summary>
        /// An order is worth processing when at least one line still has work of any line type. For
        /// a return, that means ordered differs from received. For an order, it means ordered
        /// differs from both allocated and despatched. For example, a line with 10 ordered and 10
        /// allocated has nothing left.
        /// </summary>
        private bool IsValidSalesOrder(SalesOrder salesOrder)
        {
            if (salesOrder.SalesOrderType.Equals(SalesOrderType.SalesReturn))
                return salesOrder.SalesOrderItems.FirstOrDefault(soi =>
                    !soi.QtyOrdered.Equals(soi.QtyReceived)) != null;

            return salesOrder.SalesOrderItems.FirstOrDefault(soi =>
                !soi.QtyOrdered.Equals(soi.QtyAllocated) && !soi.QtyOrdered.Equals(soi.QtyDespatched)) != null;
        }

        /// <summary>
        /// Copies columns, joins and where conditions into new lists, so the filters added per run
        /// never build up on the user's QuerySettings. Joins are rebuilt as Sage200SdkJoin objects.
        /// </summary>
        private QuerySettings<Sage200SdkJoin> CloneQuerySettings()
        {
            return new QuerySettings<Sage200SdkJoin>
            {
                Columns = QuerySettings.Columns.Select(c => (string) c.Clone()).ToList(),
                Joins = QuerySettings.Joins.Select(j => new Sage200SdkJoin(j)).ToList(),
                Where = QuerySettings.Where.Select(w => w.Clone()).ToList()
            };
        }

        #endregion
    }
}

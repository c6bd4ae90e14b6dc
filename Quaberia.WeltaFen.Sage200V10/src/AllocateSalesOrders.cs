/*
 * Finds live Sage 200 sales orders and returns that still have lines to allocate or receive. It
 * allocates each order or receives each return, then can run acknowledge, despatch, print and post
 * steps. RunInternal drives the run: ExportLiveSalesOrders builds a filtered query from a copy of
 * the configured settings, exports into a temp file and drops orders with no work left, then the
 * orders are sorted and handled one at a time. Every change to Sage goes through
 * ImportSalesOrderUpdates, which writes a one-order update to a temp file through the shared input
 * company, runs UpdateSalesOrders and reads back its success and fail files. The _continue flag
 * carries a failure in one step forward and stops that order's remaining steps. Each order ends up
 * in the fail or success company, and both are saved to the configured files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Sage.Accounting;
using Sage.Accounting.SOP;
using WeltaFen.Objects;
using WeltaFen.Sage200V10.Helpers;
using WeltaFen.Sage200V10.Objects;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Database.SqlBuilder.Objects;
using Customer = Sage.Accounting.SOP.Customer;
using Company = WeltaFen.Objects.Company;

namespace WeltaFen.Sage200V10
{
    [Serializable]
    [Task("Allocate Sales Orders", "Workflow")]
    [HelpLink("sage-200/allocate-sales-orders.html")]
    public class AllocateSalesOrders : BaseSage200Task
    {
        /// <summary>
        /// RunInternal rebuilds these three companies at the start of each run. The fail and
        /// success companies collect whole orders for the output files. The input company is
        /// scratch space that ImportSalesOrderUpdates empties and refills with a single update
        /// before each call to Sage.
        /// </summary>
        private Company _failCompany;
        private Company _inputCompany;
        private Company _successCompany;
        
        #region Allocation Settings

        /// <summary>
        /// With Full, a line whose outstanding quantity exceeds free stock records a validation
        /// error, fails the order and blocks its later steps. With Partial, the line is cut down to
        /// the free stock instead.
        /// </summary>
        [Category("Allocation Settings")]
        [DisplayName("Allocation Type")]
        [Description("Choose to either support partially allocating orders or support only allocating orders that can be fully allocated.")]
        public AllocationTypeEnum AllocationType { get; set; }
        
        /// <summary>
        /// Free stock is still looked up for every line being allocated. This flag only turns off
        /// the shortfall and zero-stock checks that use it.
        /// </summary>
        [Category("Allocation Settings")]
        [DisplayName("Allow Negative Stock")]
        [Description("Only takes effect when negative stock is enabled in Sage.")]
        public bool AllowNegativeStock { get; set; }

        #endregion

        #region File Settings
        
        /// <summary>
        /// Both files are written after every run that does not throw. That includes a failed
        /// connection, in which case they hold empty companies.
        /// </summary>
        [Category("File Settings")]
        [DisplayName("Fail File")]
        [Description("The XML file to save records which failed to import into Sage.")]
        public QuaberiaObject FailFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Success File")]
        [Description("The XML file to save successfully imported records to.")]
        public QuaberiaObject SuccessFile { get; set; }

        #endregion
        
        #region Query Settings

        /// <summary>
        /// A run never changes this object: ExportLiveSalesOrders adds its own filters to a copy
        /// made by CloneQuerySettings.
        /// </summary>
        [Category("Query Settings")]
        [DisplayName("Data Filter")]
        [Description("Settings to allow filtering of the data.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public QuerySettings QuerySettings { get; set; }

        #endregion

        #region Sales Order Settings

        
        /// <summary>
        /// Matched against the document's created-by field, using the user name of the active Sage
        /// login.
        /// </summary>
        [Category("Sales Order Settings")]
        [DisplayName("Allocate as Current User")]
        [Description("Restrict the allocation routine to only allocate sales orders created by the current user.")]
        public bool AllocateAsCurrentUser { get; set; }
        
        [Category("Sales Order Settings")]
        [DisplayName("Sales Order Type")]
        [Description("Choose to allocate either sales orders, sales returns or both.")]
        public AllocateSalesOrderTypeEnum AllocateSalesOrderType { get; set; }

        /// <summary>
        /// Applies to sales orders only, and only when the SOP ledger setting for printing order
        /// acknowledgements is on.
        /// </summary>
        [Category("Sales Order Settings")]
        [DisplayName("Auto Acknowledge Order")]
        [Description("Auto acknowledge the order during import.")]
        public bool AutoAcknowledgeOrder { get; set; }

        /// <summary>
        /// Skipped for sales returns. Despatch sends each line's allocated quantity.
        /// </summary>
        [Category("Sales Order Settings")]
        [DisplayName("Auto Despatch Orders")]
        [Description("Despatch the sales order after the allocation process.")]
        public bool AutoDespatch { get; set; }

        
        [Category("Sales Order Settings")]
        [DisplayName("Auto Post Orders")]
        [Description("Post the sales order after the print process.")]
        public bool AutoPost { get; set; }

        /// <summary>
        /// Print and post also run for sales returns, after the receive step.
        /// </summary>
        [Category("Sales Order Settings")]
        [DisplayName("Auto Print")]
        [Description(" Print the sales order after the despatch process.")]
        public bool AutoPrint { get; set; }

        [Category("Sales Order Settings")]
        [DisplayName("Sort")]
        [Description("Sort the sales orders returned by the criteria so you can apply allocations based on priority. For example, you may choose to allocate oldest orders first. ")]
        public AllocationSortEnum Sort { get; set; }
        
        /// <summary>
        /// Passed through to every UpdateSalesOrders run.
        /// </summary>
        [Category("Sales Order Settings")]
        [DisplayName("Traceable Sort Type")]
        [Description("Sort type to use when allocating/despatching traceable items.")]
        public TraceableSortType TraceableSortType { get; set; }
        
        #endregion
        
        /// <summary>
        /// Reset to true for each order. It is set to false when a Full allocation hits a shortfall
        /// or when Sage reports errors, which stops the acknowledge, despatch, print and post steps
        /// for that order.
        /// </summary>
        private bool _continue = true;
        /// <summary>
        /// Defaults are partial allocation, both orders and returns, oldest order date first and
        /// FIFO traceable sorting, with every automatic step off.
        /// </summary>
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
            Sort = AllocationSortEnum.SalesOrderDateAscending;
            TraceableSortType = TraceableSortType.FIFO;
        }

        /// <summary>
        /// The returned object is always empty. Results go to FailFile and SuccessFile, to the in
        /// and out counters and ErrorCount, and to LastResult.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var output = new QuaberiaObject();

            _failCompany = new Company();
            _inputCompany = new Company();
            _successCompany = new Company();

            try
            {
                if (Connect())
                {
                    var salesOrders = ExportLiveSalesOrders(progress, log);
                    // Counts only orders that passed the IsValidSalesOrder filter, not every order
                    // the query returned.
                    InCount = salesOrders.Count;

                    if (InCount > 0)
                    {
                        // Any other Sort value keeps the order in which the export returned the
                        // orders.
                        switch (Sort)
                        {
                            case AllocationSortEnum.SalesOrderDateAscending:
                                salesOrders = salesOrders.OrderBy(so => so.SalesOrderDate).ToList();
                                break;
                            case AllocationSortEnum.SalesOrderDateDescending:
                                salesOrders = salesOrders.OrderByDescending(so => so.SalesOrderDate).ToList();
                                break;
                            case AllocationSortEnum.SalesOrderNumberAscending:
                                salesOrders = salesOrders.OrderBy(so => so.SalesOrderNumber).ToList();
                                break;
                            case AllocationSortEnum.SalesOrderNumberDescending:
                                salesOrders = salesOrders.OrderByDescending(so => so.SalesOrderNumber).ToList();
                                break;
                        }

                        foreach (SalesOrder salesOrder in salesOrders)
                        {
                            log.Debug($"Processing sales order {salesOrder.SalesOrderNumber}...");
                            _continue = true;
                            var issue = false;
                            var errors = new List<Error>();

                            // Returns are received and orders are allocated. The result is true
                            // when Sage accepted the update, and false on validation errors, Sage
                            // errors or when no line needed work.
                            if (salesOrder.SalesOrderType.Equals(SalesOrderType.SalesReturn))
                            {
                                issue = ImportSalesOrderUpdates(progress, log, salesOrder, false, true, false, false, false, errors);
                            }
                            else
                            {
                                issue = ImportSalesOrderUpdates(progress, log, salesOrder, true, false, false, false, false, errors);
                            }

                            //Acknowledge Orders
                            if (_continue && !salesOrder.SalesOrderType.Equals(SalesOrderType.SalesReturn) && AutoAcknowledgeOrder)
                            {
                                var sopLedger = SOPLedgerFactory.Factory.Fetch();
                                // AcknowledgeOrder works on the Sage order object fetched here by
                                // DocumentNo, not on the exported copy.
                                var ssO = SalesOrderHelper.FetchSalesOrder(salesOrder.SalesOrderNumber,"DocumentNo");
                                if(sopLedger.Setting.PrintOrderAcknowledges)
                                {
                                    // Each step only combines with issue, so an earlier failed
                                    // step keeps the order failed.
                                    if (!SalesOrderHelper.AcknowledgeOrder(log,ssO,out string error))
                                    {
                                        issue = false;
                                        Error error1 = new Error
                                        {
                                            Name = "Acknowledgement Error",
                                            Description = error
                                        };
                                        
                                        errors.Add(error1);
                                    }
                                }                                
                            }
                            if (_continue && !salesOrder.SalesOrderType.Equals(SalesOrderType.SalesReturn) && AutoDespatch)
                            {
                                // Because of &=, a false result here fails the order even after a
                                // good allocation. That includes an order where no line has any
                                // allocated quantity left to despatch, since that case also
                                // returns false.
                                issue &= ImportSalesOrderUpdates(progress, log, salesOrder, false, false, true, false, false, errors);
                            }

                            if (_continue && AutoPrint)
                            {
                                issue &= ImportSalesOrderUpdates(progress, log, salesOrder, false, false, false, true, false, errors);
                            }

                            if (_continue && AutoPost)
                            {
                                issue &= ImportSalesOrderUpdates(progress, log, salesOrder, false, false, false, false, true, errors);
                            }

                            // Errors from every step are attached to the order, so they appear
                            // with it in whichever output file it lands in.
                            salesOrder.Errors.AddRange(errors);

                            // Example: the allocation step returns true and despatch returns
                            // false, so issue becomes true & false = false. The order goes to the
                            // fail company and ErrorCount goes up by one.
                            if (!issue)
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

                        // Success is set once the loop finishes, even if some orders went to the
                        // fail company. The per-order outcome is carried by ErrorCount and
                        // OutCount.
                        LastResult = ResultCode.Success;
                    }
                    else
                    {
                        log.Debug("There were no live sales orders matching the criteria.");
                        LastResult = ResultCode.SuccessNoData;
                    }
                }
                else
                {
                    LastResult = ResultCode.ConnectionFailed;
                }

                //Serialize results
                SerializeHelper.Serialize(FailFile, _failCompany);
                SerializeHelper.Serialize(SuccessFile, _successCompany);
            }
            catch (Exception e)
            {
                // An exception jumps past the serialization above, so neither output file is
                // written for that run.
                log.Error(e);
                LastResult = ResultCode.Fail;
            }

            return output;
        }

        /// <summary>
        /// Runs the stock export for one stock code into a temp file and returns the free stock at
        /// one location: quantity in stock minus quantity allocated. Example: 12 in stock and 5
        /// allocated gives 7. Returns 0 when the code is not found or no location name matches
        /// exactly, and the caller then treats the line as having no free stock.
        /// </summary>
        private double ExportFreeStock(IProgress progress, ILog log, string sku, string location)
        {
            var inventory = new Inventory();
           
            var where = new Where
            {
                Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.Equals,
                FieldName = "[StockItem].[Code]",
                LiteralValue = false,
                Value = sku
            };
            
            // A fresh query holding only the stock code filter, so nothing from the configured
            // data filter applies here.
            var querySettings = new QuerySettings<Sage200SdkJoin>();
            querySettings.Where.Add(where);
            
            var action = new ExportStockInventoryV2
            {
                ConnectionPointer = ConnectionPointer,
                DebugLoggingEnabled = DebugLoggingEnabled,
                OutputFile = Path.GetTempFileName(),
                Parent = Parent,
                SdkQuerySettings = querySettings
            };

            action.Run(progress, log, new QuaberiaObject(), CanResume);
            
            var exported = SerializeHelper.Deserialize<Company>(action.OutputFile);

            File.Delete(action.OutputFile);

            if (exported.Inventories.Count > 0)
            {
                // Only the first inventory returned for the code is used.
                inventory = exported.Inventories[0];
                var loc = inventory.Locations.FirstOrDefault(l => l.Name.Equals(location));
                if (loc == null)
                    return 0;
                return loc.QtyInStock.Value - loc.QtyAllocated.Value;
            }

            return 0;
        }

        private SalesOrder ExportSalesOrder(IProgress progress, ILog log, string salesOrderNumber)
        {
            var qso = new QuerySettings<Sage200SdkJoin>();
            qso.Columns.Add("[SOPOrderReturnLine].[SOPOrderReturnLineID]");
            qso.Columns.Add("[SOPOrderReturnLine].[LineTypeID]");
            var where = new Where
            {
                Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.Equals,
                FieldName = "[SOPOrderReturn].[DocumentNo]",
                LiteralValue = false,
                Value = salesOrderNumber
            };
            qso.Where.Add(where);
            
            var action = new ExportSalesOrdersV2
            {
                ConnectionPointer = ConnectionPointer,
                DebugLoggingEnabled = DebugLoggingEnabled,
                OutputFile = Path.GetTempFileName(),
                Parent = Parent,
                SdkQuerySettings = qso
            };

            action.ExportSettings.ExportType = ExportTypeEnum.Live;

            action.Run(progress, log, new QuaberiaObject(), CanResume);
            
            var exported = SerializeHelper.Deserialize<Company>(action.OutputFile);

            File.Delete(action.OutputFile);

            return exported.SalesOrders[0];
        }

        /// <summary>
        /// Copies the configured settings, then adds the line ID and line type columns that
        /// ImportSalesOrderUpdates reads from each item's custom fields. It adds the document-type,
        /// status and optional creator filters, runs the live export, and keeps only orders that
        /// still have a line to work on.
        /// </summary>
        private List<SalesOrder> ExportLiveSalesOrders(IProgress progress, ILog log)
        {
            var ret = new List<SalesOrder>();

            var qso = CloneQuerySettings();
            qso.Columns.Add("[SOPOrderReturnLine].[SOPOrderReturnLineID]");
            qso.Columns.Add("[SOPOrderReturnLine].[LineTypeID]");

            // The Both option adds no type filter, so orders and returns come back together.
            switch (AllocateSalesOrderType)
            {
                case AllocateSalesOrderTypeEnum.SalesOrders:
                    var where1 = new Where
                    {
                        Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.Equals,
                        FieldName = "[SOPOrderReturn].[DocumentTypeID]",
                        LiteralValue = true,
                        Value = 0
                    };

                    qso.Where.Add(where1);

                    break;
                case AllocateSalesOrderTypeEnum.SalesReturns:
                    var where1SalesReturn = new Where
                    {
                        Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.Equals,
                        FieldName = "[SOPOrderReturn].[DocumentTypeID]",
                        LiteralValue = true,
                        Value = 1
                    };

                    qso.Where.Add(where1SalesReturn);

                    break;
            }

            const string whereField = "[SOPOrderReturn].[DocumentStatusID]";
            const int valueTwo = 2;

            var where2 = new Where
            {
                Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.GreaterThan,
                FieldName = whereField,
                LiteralValue = true,
                Value = valueTwo
            };
            // The status filter is added on every run, on top of whatever filters the configured
            // settings hold.
            qso.Where.Add(where2);

            if (AllocateAsCurrentUser)
            {
                var where3 = new Where
                {
                    Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.Equals,
                    FieldName = "[SOPOrderReturn].[DocumentCreatedBy]",
                    LiteralValue = false,
                    Value = Sage.Accounting.Security.LoginCoordinator.ActiveUserLogin.UserName
                };

                qso.Where.Add(where3);
            }

            var action = new ExportSalesOrdersV2
            {
                ConnectionPointer = ConnectionPointer,
                DebugLoggingEnabled = DebugLoggingEnabled,
                OutputFile = Path.GetTempFileName(),
                Parent = Parent,
                SdkQuerySettings = qso,
                ExportSettings = new SdkExportSettings { ExportType = ExportTypeEnum.Live }
            };

            action.Run(progress, log, new QuaberiaObject(), CanResume);
            
            var list = SerializeHelper.Deserialize<Company>(action.OutputFile);

            File.Delete(action.OutputFile);

            foreach (var item in list.SalesOrders)
            {
                //Filter orders without allocatable lines
                if (IsValidSalesOrder(item))
                {
                    ret.Add(item);
                }
            }

            return ret;
        }

        /// <summary>
        /// Builds an update for one order and runs it through UpdateSalesOrders. At most one of
        /// allocate, receive and despatch is set by the caller; the print and post calls set none
        /// of them and send the order with no lines, only its print or post flag. Returns true only
        /// when Sage accepted the update, and any errors are appended to the caller's list.
        /// </summary>
        private bool ImportSalesOrderUpdates(IProgress progress, ILog log, SalesOrder salesOrder, bool allocate, bool receive, bool despatch, bool print, bool post, List<Error> errors)
        {            
            var update = new SalesOrder();
            
            update.SalesOrderType = salesOrder.SalesOrderType;
            update.SalesOrderNumber = salesOrder.SalesOrderNumber;
            update.AutoPrintOrderInvoice = print;
            update.AutoPostInvoice = post;

            // The print and post calls skip line building and go straight to sending.
            if (allocate || receive || despatch)
            {
                var actionDebug = "allocate";

                if (receive)
                    actionDebug = "receive";

                if (despatch)
                    actionDebug = "despatch";

                foreach (var item in salesOrder.SalesOrderItems)
                {
                    // Both custom fields come from the extra columns ExportLiveSalesOrders adds to
                    // its query.
                    var soItemSage200ID = item.CustomFields.FirstOrDefault(cf => cf.Name.Equals("SOPOrderReturnLineID")).Value;

                    var lineType = Convert.ToInt32(item.CustomFields.FirstOrDefault(cf => cf.Name.Equals("LineTypeID")).Value);
                    
                    //Skip items which are not standard items | LineTypeID 0 = Stock
                    if (!lineType.Equals(0))
                    {
                        log.Debug($"Skipping item {item.Sku} ({soItemSage200ID}) as it is not a standard item...");
                        continue;
                    }
                    
                    log.Debug($"Processing item {item.Sku} ({soItemSage200ID}) on sales order {salesOrder.SalesOrderNumber}...");

                    // When allocating, a line is skipped if it is already fully allocated or fully
                    // despatched. When receiving or despatching, it is skipped if that quantity
                    // already equals the ordered quantity.
                    if ((allocate && (item.QtyAllocated.Equals(item.QtyOrdered) || item.QtyDespatched.Equals(item.QtyOrdered))) ||
                        (receive && item.QtyReceived.Equals(item.QtyOrdered)) ||
                        (despatch && item.QtyDespatched.Equals(item.QtyOrdered)))
                    {
                        log.Debug($"There is nothing to {actionDebug} on item {item.Sku} ({soItemSage200ID})...");
                        continue;
                    }

                    var updateItem = new Item
                    {
                        UniqueId = soItemSage200ID,
                        Sku = item.Sku,
                        Location = item.Location,
                        Batches = new Batches { AutoSelect = true }
                    };

                    var availableStock = 0d;

                    if (allocate)
                    {
                        // Free stock is read from Sage before this order's update is sent, so it
                        // does not yet reflect lines added to the update earlier in this loop.
                        availableStock = ExportFreeStock(progress, log, item.Sku, item.Location);
                        
                        //substract quantities for the same stock item lines (don't want duplicate allocation lines for the same SKU - may as well consolidate)
                        foreach (var i in update.SalesOrderItems)
                        {
                            // Example: with 10 free and an earlier line of the same SKU and
                            // location set to allocate 6, this line sees 4.
                            if (i.Sku.Equals(item.Sku) && i.Location.Equals(item.Location))
                            {
                                availableStock = availableStock - Convert.ToDouble(i.QtyToAllocate);
                            }
                        }
                    }
                    
                    // Outstanding quantity for allocation. Example: ordered 10, allocated 3 and
                    // despatched 2 gives 5.
                    var qtyToUpdate = item.QtyOrdered.Value - item.QtyAllocated.Value - item.QtyDespatched.Value;

                    if (receive)
                    {
                        // Receiving books what is left to receive: ordered minus received (a
                        // return's received quantity is in QtyDespatched).
                        qtyToUpdate = item.QtyOrdered.Value - item.QtyDespatched.Value;
                    }

                    if (despatch)
                    {
                        // Despatch sends the line's whole allocated quantity.
                        qtyToUpdate = item.QtyAllocated.Value;
                    }

                    // Example with 5 outstanding and 4 free: Partial lowers the quantity to 4,
                    // while Full records an error and stops the order's later steps. If
                    // consolidation has pushed free stock below zero, Partial makes the quantity
                    // negative, and the positive-quantity check below leaves the line out of the
                    // update.
                    if (allocate && !AllowNegativeStock && qtyToUpdate > availableStock)
                    {
                        if (AllocationType == AllocationTypeEnum.Full)
                        {
                            var error = new Error
                            {
                                Name = "Validation",
                                Description =
                                    $"There was an error processing item {item.Sku} ({soItemSage200ID}). The allocation type is set to Full and there is not enough free stock available to allocate this item in Sage 200"
                            };

                            errors.Add(error);
                            update.Errors.Add(error);
                            updateItem.Errors.Add(error);
                            update.SalesOrderItems.Add(updateItem);

                            log.Error(error.Description);
                            _continue = false;
                        }
                        else
                        {
                            log.Warning(
                                $"There is not enough free stock ({availableStock}) to allocate {qtyToUpdate} on item {item.Sku} ({soItemSage200ID}).");
                            qtyToUpdate = availableStock;
                        }
                    }
                    
                    // Zero free stock is an error even under Partial. Under Full with zero stock,
                    // a line gets both the Full error above and this one.
                    if (allocate && !AllowNegativeStock && availableStock == 0)
                    {
                        var error = new Error
                        {
                            Name = "Validation",
                            Description =
                                $"There was an error processing item {item.Sku} ({soItemSage200ID}). Allow Negative Stock is disabled and there is 0 free stock available for this product in Sage 200"
                        };

                        errors.Add(error);
                        update.Errors.Add(error);
                        updateItem.Errors.Add(error);
                        update.SalesOrderItems.Add(updateItem);

                        log.Error(error.Description);
                    }
                    else if (update.Errors.Count == 0 && qtyToUpdate > 0)
                    {
                        if (allocate)
                        {
                            updateItem.QtyToAllocate = Convert.ToDecimal(qtyToUpdate);
                        }

                        if (receive)
                        {
                            updateItem.QtyToReceive = Convert.ToDecimal(qtyToUpdate);
                        }

                        if (despatch)
                        {
                            updateItem.QtyToDespatch = Convert.ToDecimal(qtyToUpdate);
                        }

                        update.SalesOrderItems.Add(updateItem);
                    }
                    
                    log.Debug($"Processed item {item.Sku} ({soItemSage200ID}) on sales order {salesOrder.SalesOrderNumber}.");
                }

                // Any recorded error returns false here, and nothing is sent to Sage for this
                // order.
                if (update.Errors.Count > 0)
                {
                    return false;
                }

                // A line-level update with no lines to send returns false, which the caller counts
                // as a failed step.
                if (update.SalesOrderItems.Count == 0)
                {
                    log.Debug($"There is nothing to {actionDebug} on sales order {salesOrder.SalesOrderNumber}...");
                    return false;
                }
            }
            
            //send off to Sage 200
            _inputCompany.SalesOrders.Clear();
            // Clearing first makes the input file hold only this single update.
            _inputCompany.SalesOrders.Add(update);

            var tempFile = Path.GetTempFileName();

            SerializeHelper.Serialize(tempFile, _inputCompany);

            var action = new UpdateSalesOrders
            {
                ConnectionPointer = ConnectionPointer,
                DebugLoggingEnabled = DebugLoggingEnabled,
                FailFile = Path.GetTempFileName(),
                InputFile = tempFile,
                Parent = Parent,
                SuccessFile = Path.GetTempFileName(),
                TraceableSortType = TraceableSortType
            };

            action.Run(progress, log, new QuaberiaObject(), CanResume);
            
            //pull in result
            var fail = SerializeHelper.Deserialize<Company>(action.FailFile);
            var success = SerializeHelper.Deserialize<Company>(action.SuccessFile);

            File.Delete(action.FailFile);
            File.Delete(action.InputFile);
            File.Delete(action.SuccessFile);

            // Only the first failed order's errors are copied. That is the one order sent by this
            // call.
            if (action.ErrorCount > 0)
            {
                _continue = false;

                foreach (var error in fail.SalesOrders[0].Errors)
                {
                    errors.Add(error);
                }

                return false;
            }
            
            // Results are written back onto the in-memory order so that the saved files reflect
            // what Sage did. The allocated quantity is increased by the amount processed in this
            // call; the other quantities are replaced by it.
            if ((allocate || receive || despatch) && success.SalesOrders != null && success.SalesOrders.Count > 0)
            {
                foreach (var salesOrderItemUpdate in success.SalesOrders[0].SalesOrderItems)
                {
                    if (allocate)
                    {
                        // The matching line is found through its SOPOrderReturnLineID custom
                        // field, which was sent to Sage as the update line's UniqueId.
                        var allocatedItem = salesOrder.SalesOrderItems
                            .FirstOrDefault(soi =>
                                soi.CustomFields.FirstOrDefault(cf => cf.Name.Equals("SOPOrderReturnLineID"))
                                    .Value.Equals(salesOrderItemUpdate.UniqueId));
                        allocatedItem.QtyAllocated = allocatedItem.QtyAllocated.Value +
                            Convert.ToDouble(salesOrderItemUpdate.QtyToAllocate);
                    }

                    if (receive)
                    {
                        salesOrder.SalesOrderItems
                            .FirstOrDefault(soi =>
                                soi.CustomFields.FirstOrDefault(cf => cf.Name.Equals("SOPOrderReturnLineID"))
                                    .Value.Equals(salesOrderItemUpdate.UniqueId)).QtyReceived =
                            Convert.ToDouble(salesOrderItemUpdate.QtyToReceive);
                    }

                    if (despatch)
                    {
                        salesOrder.SalesOrderItems
                            .FirstOrDefault(soi =>
                                soi.CustomFields.FirstOrDefault(cf => cf.Name.Equals("SOPOrderReturnLineID"))
                                    .Value.Equals(salesOrderItemUpdate.UniqueId)).QtyDespatched =
                            Convert.ToDouble(salesOrderItemUpdate.QtyToDespatch);
                    }
                }
            }

            if (post)
            {
                // Only the in-memory order's status changes, and that is what the saved success
                // file shows.
                salesOrder.Status = "Completed";
            }
            
            return true;
        }
        
        /// <summary>
        /// Keeps an order when at least one line still has work. For a return, that is a line whose
        /// received quantity differs from the ordered quantity. For an order, it is a line that is
        /// neither fully allocated nor fully despatched. Example: ordered 5, allocated 2 and
        /// despatched 0 keeps the order, while allocated 5 or despatched 5 on every line drops it.
        /// </summary>
        private bool IsValidSalesOrder(SalesOrder salesOrder)
        {
            //On sales return check Qty Returned != Qty Ordered
            if (salesOrder.SalesOrderType.Equals(SalesOrderType.SalesReturn))
            {
                return salesOrder.SalesOrderItems.FirstOrDefault(soi => !soi.QtyOrdered.Equals(soi.QtyReceived)) != null;
            }

            //On sales order check either Qty Allocated != Qty Ordered or Qty Despatched != Qty Ordered
            return salesOrder.SalesOrderItems.FirstOrDefault(soi =>
                       !soi.QtyOrdered.Equals(soi.QtyAllocated) && !soi.QtyOrdered.Equals(soi.QtyDespatched)) != null;
        }

        /// <summary>
        /// Copies columns, joins and where clauses into new objects, so the filters
        /// ExportLiveSalesOrders adds do not build up on the configured QuerySettings from run to
        /// run.
        /// </summary>
        private QuerySettings<Sage200SdkJoin> CloneQuerySettings()
        {
            return new QuerySettings<Sage200SdkJoin>
            {
                Columns = QuerySettings.Columns.Select(c => (string) c.Clone()).ToList(),
                Joins = QuerySettings.Joins.Select(j => new Sage200SdkJoin(j)).ToList(),
                Where = QuerySettings.Where.Select(w => w.Clone<Where>()).ToList()
            };
        }
    }
}

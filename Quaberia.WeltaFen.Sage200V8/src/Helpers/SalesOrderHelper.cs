/*
 * Connects an integration layer to Sage 200 sales order processing. It maps status values between
 * the integration's enum and Sage's enum, fetches sales documents by a field value, and runs
 * Sage's coordinators to acknowledge orders, convert proformas, allocate stock, despatch or
 * receive, print picking lists and invoices, post invoices and raise back-to-back purchase orders.
 * Most operations follow one sequence: build a coordinator, narrow it to one document, populate
 * it, lock it, check AllEntriesAreLocked, act, then unlock and dispose in a finally block.
 * Failures are logged through ILog, often added to the integration order's Errors, and reported as
 * a bool instead of being rethrown. Allocation writes the chosen batch or serial numbers into the
 * order item's BatchCollection, and the first DespatchOrder overload later reads QuantityAllocated
 * from that same collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Accounting;
using Sage.Accounting.Common;
using Sage.Accounting.Exceptions;
using Sage.Accounting.OrderProcessing;
using Sage.Accounting.SOP;
using Sage.Accounting.Stock;
using Sage.Accounting.TradeLedger;
using Sage.ObjectStore;
using Sage.Common.DataAccess;
using WeltaFen.Objects;
using Quaberia.Core.Extensions;
using static WeltaFen.Sage200V10.Helpers.GeneralHelper;

namespace WeltaFen.Sage200V8.Helpers
{
    /// <summary>
    /// A stateless static class with no fields, so each method works only on its arguments and on
    /// the Sage objects it creates.
    /// </summary>
    public static class SalesOrderHelper
    {
        /// <summary>
        /// Turns a status name into the Sage enum. The text is matched against the member names of
        /// the integration's DocumentStatusType, and the match is then translated case by case.
        /// </summary>
        public static DocumentStatusEnum GetSageStatus(string status)
        {
            DocumentStatusEnum result;
            // Stays Unknown when status is null or matches no member name, so any unrecognised
            // input maps to DocumentStatusEnum.Unknown.
            WeltaFen.Objects.DocumentStatusType docStatus = WeltaFen.Objects.DocumentStatusType.Unknown;
            // Enum.GetValues returns the values sorted by numeric value, and the matching position
            // is later turned back into a value with Enum.ToObject. The match therefore relies on
            // the values being numbered consecutively from zero, so that each position equals its
            // value.
            Array docStatuses = Enum.GetValues(typeof(WeltaFen.Objects.DocumentStatusType));
            for (int index = 0, docStatusCount = docStatuses.Length; index < docStatusCount; index++)
            {
                // ToString yields the member name, and == compares ordinally and case-sensitively.
                // For example "Part_Despatched" matches, but "PartDespatched" or "invoiced" falls
                // through to Unknown.
                if (docStatuses.GetValue(index).ToString() == status)
                {
                    docStatus = (WeltaFen.Objects.DocumentStatusType)Enum.ToObject(typeof(WeltaFen.Objects.DocumentStatusType), index);
                }
            }
            // Every integration status that has a Sage counterpart is translated one to one; any
            // other member takes the default branch and becomes Unknown.
            switch (docStatus)
            {
                case WeltaFen.Objects.DocumentStatusType.Despatched: result = DocumentStatusEnum.Despatched; break;
                case WeltaFen.Objects.DocumentStatusType.Invoiced: result = DocumentStatusEnum.Invoiced; break;
                case WeltaFen.Objects.DocumentStatusType.Part_Despatched: result = DocumentStatusEnum.PartDespatched; break;
                case WeltaFen.Objects.DocumentStatusType.Unknown: result = DocumentStatusEnum.Unknown; break;
                case WeltaFen.Objects.DocumentStatusType.Unprocessed: result = DocumentStatusEnum.Unprocessed; break;
                default: result = DocumentStatusEnum.Unknown; break;
            }
            return result;
        }

        /// <summary>
        /// The reverse of GetSageStatus: each Sage status maps to the integration member of the
        /// same meaning, and anything else becomes Unknown.
        /// </summary>
        public static WeltaFen.Objects.DocumentStatusType GetQuaberiaStatus(DocumentStatusEnum sageStatus)
        {
            switch (sageStatus)
            {
                case DocumentStatusEnum.Despatched: return WeltaFen.Objects.DocumentStatusType.Despatched;
                case DocumentStatusEnum.Invoiced: return WeltaFen.Objects.DocumentStatusType.Invoiced;
                case DocumentStatusEnum.PartDespatched: return WeltaFen.Objects.DocumentStatusType.Part_Despatched;
                case DocumentStatusEnum.Unknown: return WeltaFen.Objects.DocumentStatusType.Unknown;
                case DocumentStatusEnum.Unprocessed: return WeltaFen.Objects.DocumentStatusType.Unprocessed;
                default: return WeltaFen.Objects.DocumentStatusType.Unknown;
            }
        }

        /// <summary>
        /// Changes the caller's order by appending a named error, then adds that same order
        /// instance to the failed collection so the error travels with it.
        /// </summary>
        public static void AddToErrorsCollectionFailedSalesOrder(WeltaFen.Objects.SalesOrderCollection failedSalesOrders, WeltaFen.Objects.SalesOrder salesOrder, string errorName, string errorDescription)
        {
            salesOrder.Errors.Add(new WeltaFen.Objects.Error(errorName, errorDescription));
            failedSalesOrders.Add(salesOrder);
        }

        /// <summary>
        /// Each typed fetch passes its Sage document type to the general lookup and casts the
        /// result with 'as', so a document of another type gives null instead of throwing. The
        /// field defaults to DocumentNo.
        /// </summary>
        public static SOPOrder FetchSalesOrder(string value, string field = "DocumentNo")
        {
            return FetchSOPOrderReturn(SOPDocumentTypeEnum.Order, value, field) as SOPOrder;
        }

        public static SOPQuote FetchSalesQuote(string value, string field = "DocumentNo")
        {
            return FetchSOPOrderReturn(SOPDocumentTypeEnum.Quote, value, field) as SOPQuote;
        }

        public static SOPProforma FetchSalesProforma(string value, string field = "DocumentNo")
        {
            return FetchSOPOrderReturn(SOPDocumentTypeEnum.Proforma, value, field) as SOPProforma;
        }

        public static Sage.Accounting.SOP.SOPReturn FetchSalesReturn(string value, string field = "DocumentNo")
        {
            return FetchSOPOrderReturn(SOPDocumentTypeEnum.Return, value, field) as SOPReturn;
        }

        /// <summary>
        /// Order and any other integration type not listed fall to the default branch, so only
        /// Proforma, Quote and Return choose a different Sage collection.
        /// </summary>
        public static SOPOrderReturn FetchSOPOrderReturn(WeltaFen.Objects.SalesOrderType salesOrderType, string value, string field = "DocumentNo")
        {
            SOPDocumentTypeEnum sopDocumentTypeEnum;

            switch (salesOrderType)
            {
                case WeltaFen.Objects.SalesOrderType.Proforma: sopDocumentTypeEnum = SOPDocumentTypeEnum.Proforma; break;
                case WeltaFen.Objects.SalesOrderType.Quote: sopDocumentTypeEnum = SOPDocumentTypeEnum.Quote; break;
                case WeltaFen.Objects.SalesOrderType.Return: sopDocumentTypeEnum = SOPDocumentTypeEnum.Return; break;
                default: sopDocumentTypeEnum = SOPDocumentTypeEnum.Order; break;
            }
            return FetchSOPOrderReturn(sopDocumentTypeEnum, value, field);
        }

        /// <summary>
        /// Builds one Filter from the field name and value and applies it to a fresh collection of
        /// the requested document type. Find runs the query and First takes the first hit. A
        /// document type outside the four handled cases returns null without querying.
        /// </summary>
        public static SOPOrderReturn FetchSOPOrderReturn(SOPDocumentTypeEnum documentType, string value, string field = "DocumentNo")
        {
            SOPOrderReturn result = null;
            Filter filterOrderReturn = new Filter(field, value);

            switch (documentType)
            {
                case SOPDocumentTypeEnum.Order:
                    SOPOrders orders = new SOPOrders();
                    orders.Query.Filters.Add(filterOrderReturn);
                    orders.Find();
                    result = orders.First;
                    break;
                case SOPDocumentTypeEnum.Return:
                    SOPReturns returns = new SOPReturns();
                    returns.Query.Filters.Add(filterOrderReturn);
                    returns.Find();
                    result = returns.First;
                    break;
                case SOPDocumentTypeEnum.Proforma:
                    SOPProformas proformas = new SOPProformas();
                    proformas.Query.Filters.Add(filterOrderReturn);
                    proformas.Find();
                    result = proformas.First;
                    break;
                case SOPDocumentTypeEnum.Quote:
                    SOPQuotes quotes = new SOPQuotes();
                    quotes.Query.Filters.Add(filterOrderReturn);
                    quotes.Find();
                    result = quotes.First;
                    break;
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// Prints an acknowledgement for a sales order
        /// </summary>
        /// <param name="log">The logger</param>
        /// <param name="order">The order to print the acknowledgement for</param>
        /// <param name="message">An output message if an issue occurred</param>
        internal static bool AcknowledgeOrder(Quaberia.Core.Interfaces.ILog log, SOPOrder order, out string message)
        {
            // Starts as true when the ledger does not print order acknowledgements. In that case
            // nothing is printed, but the caller still sees success along with an explanatory
            // message.
            bool result = !order.SOPLedger.Setting.PrintOrderAcknowledges;
            message = null;

            if (!result)
            {
                // An order already marked as acknowledged is not printed again. The method returns
                // false, with a warning in message.
                if (order.DocumentPrintStatus == DocumentPrintStatusEnum.Ackd)
                {
                    message = string.Format("Sales order #{0} has already been acknowledged", order.DocumentNo);
                    log.Warning(message);
                }
                else
                {
                    SOPPrintOrderAckCoordinator orderAckCoordinator = null;
                    try
                    {
                        orderAckCoordinator = new SOPPrintOrderAckCoordinator();
                        // Registers Ex20245Exception as an allowable warning on this coordinator,
                        // so that warning does not stop the acknowledgement run.
                        Application.AllowableWarnings.Add(orderAckCoordinator, typeof(Ex20245Exception));
                        // The criteria are cleared before the single order number is set.
                        // Populating then picks up only this order, and UpdatePrintStatus marks it
                        // as acknowledged.
                        orderAckCoordinator.ClearCriteria();
                        orderAckCoordinator.SingleOrderNumber = order.DocumentNo;
                        orderAckCoordinator.PopulateOrderAcks();
                        orderAckCoordinator.UpdatePrintStatus();
                        // Re-reads the order so the caller's object reflects the new print status
                        // set by the coordinator.
                        order.Read();
                        result = true;
                    }
                    catch (Exception ex)
                    {
                        message = string.Format("Failed to acknowledge order #{0}", order.DocumentNo);
                        log.Error(message);
                        log.Error(ex.Message);
                    }
                    finally
                    {
                        // Disposal runs on both success and failure, so the coordinator is always
                        // released once it has been created.
                        if (orderAckCoordinator != null)
                        {
                            orderAckCoordinator.Dispose();
                            orderAckCoordinator = null;
                        }
                    }
                }
            }
            else
            {
                // Sets the message on the path where the setting is off; the method still returns
                // true there.
                message = string.Format("Print order acknowledgements setting isn't enabled in Sage 200, the operation was ignored.", order.DocumentNo);
            }
            return result;
        }

        /// <summary>
        /// Convert proforma to order
        /// </summary>
        /// <param name="log">The logger</param>
        /// <param name="proforma">The proforma object</param>
        /// <param name="message">An output message if an issue occurred</param>
        internal static SOPOrder ConvertProformaToOrder(Quaberia.Core.Interfaces.ILog log, SOPProforma proforma, WeltaFen.Objects.SalesOrder salesOrder, out string message)
        {
            // result is assigned only in the finally block from newOrder. Any path that leaves
            // newOrder set, including a caught credit-limit exception, hands the order back to the
            // caller.
            SOPOrder result = null;

            SOPOrder newOrder = null;
            message = null;
            ActiveLock proformaLock = null;
            // The customer's on-hold flag is captured before anything changes it, so the finally
            // block can put it back.
            bool customerOnHoldToggle = proforma.Customer.OnHold;
            // A null setting counts as false. Credit-limit breaches then fail posting instead of
            // putting the order on hold.
            bool shouldPutOnHold = salesOrder.ExceededCreditLimitPutOnHold ?? false;
            try
            {
                // The proforma stays locked for the whole conversion and is released in the outer
                // finally block.
                proformaLock = Application.Lock(proforma);
                // The hold is lifted temporarily only when the customer is on hold and an on-hold
                // process other than CancelOrder is supplied. With no process, or with
                // CancelOrder, conversion goes ahead with the customer still on hold.
                if (customerOnHoldToggle && salesOrder.CustomerOnHoldProcess.HasValue && salesOrder.CustomerOnHoldProcess.Value != WeltaFen.Objects.CustomerOnHoldProcessEnum.CancelOrder)
                {
                    proforma.Customer.OnHold = false;
                    proforma.Customer.Update();
                }
                newOrder = proforma.ConvertToOrder(false);
                // Records each warning type registered on the new order, so the inner finally
                // block removes exactly those types and no others.
                var allowableWarnings = new List<Type>();
                try
                {
                    // Delivery dates in the past, or earlier than the order date, are allowed as
                    // warnings because the dates copied from the integration order may be older
                    // than today.
                    Type allowableWarning = typeof(DeliveryDateIsInThePastException);
                    Application.AllowableWarnings.Add(newOrder, allowableWarning);
                    allowableWarnings.Add(allowableWarning);

                    Type allowableWarning2 = typeof(DeliveryDateIsEarlierThanOrderDateException);
                    Application.AllowableWarnings.Add(newOrder, allowableWarning2);
                    allowableWarnings.Add(allowableWarning2);

                    if (salesOrder != null)
                    {
                        // Copies the integration order's document, promised and requested delivery
                        // dates onto the new order through the setter lambdas before it is
                        // confirmed.
                        SetValueIfNotNull<DateTime>(value => { newOrder.DocumentDate = value; }, salesOrder.SalesOrderDate);
                        SetValueIfNotNull<DateTime>(value => { newOrder.PromisedDeliveryDate = value; }, salesOrder.PromisedDeliveryDate);
                        SetValueIfNotNull<DateTime>(value => { newOrder.RequestedDeliveryDate = value; }, salesOrder.RequestedDeliveryDate);
                    }

                    // The second argument and failIfCustomerLimitReached are both the inverse of
                    // shouldPutOnHold. When put-on-hold is requested, exceeding the credit limit
                    // does not fail the post.
                    newOrder.Confirm(true, !shouldPutOnHold, true);
                    newOrder.Post(postEvenIfNoLinesUnprocessed: true, failIfCustomerLimitReached: !shouldPutOnHold);
                }
                catch (Ex20301Exception)
                {
                    log.Warning("The customer " + proforma.Customer.Reference + " associated with proforma " + proforma.DocumentNo + " has exceeded their credit limit.");
                    if (newOrder != null)
                    {
                        Type allowableWarning = typeof(Ex20301Exception);
                        Application.AllowableWarnings.Add(newOrder, allowableWarning);
                        allowableWarnings.Add(allowableWarning);
                        
                        newOrder.Confirm(true, !shouldPutOnHold, true);
                        newOrder.Post(postEvenIfNoLinesUnprocessed: true, failIfCustomerLimitReached: !shouldPutOnHold);
                    }
                }
                finally
                {
                    // Runs whether confirm and post succeed or fail, so warning registrations are
                    // never left on the returned order.
                    if (newOrder != null)
                    {
                        foreach (Type allowableWarning in allowableWarnings)
                        {
                            Application.AllowableWarnings.Delete(newOrder, allowableWarning);
                        }
                    }
                }
            }
            catch (CustomerHasExceededCreditLimitException cer)
            {
                log.Warning(cer.Message);
            }
            catch (Exception ex)
            {
                result = null;
                message = string.Format("An error occurred while converting proforma with number #{0} to an order: {1}", proforma.DocumentNo, ex.Message);

                // Cancels the half-created order only when the proforma's status reads Unknown.
                // OrderHasBeenAllocatedException is allowed during the cancel. If cancelling
                // throws, the error is ignored and newOrder keeps its value, so the finally block
                // still returns it.
                if (newOrder != null && proforma.DocumentStatus == DocumentStatusEnum.Unknown)
                {
                    try
                    {
                        Application.AllowableWarnings.Add(newOrder, typeof(OrderHasBeenAllocatedException));
                        newOrder.Cancel();
                        Application.AllowableWarnings.Delete(newOrder, typeof(OrderHasBeenAllocatedException));
                        newOrder = null;
                    }
                    catch
                    {
                    }
                }

                log.Error(message);
                log.Error(ex);
            }
            finally
            {
                if (newOrder != null)
                {
                    result = newOrder;
                }
                // Restores on-hold whenever the customer was on hold at the start, whether or not
                // the hold was lifted above.
                if (customerOnHoldToggle)
                {
                    proforma.Customer.OnHold = true;
                    proforma.Customer.Update();
                }

                if (proformaLock != null)
                {
                    proformaLock.Dispose();
                }
            }

            return result;
        }

        /// <summary>
        /// Narrows an allocation adjustment to one order number and locks that order. It returns
        /// the adjustment ready for manual allocation, or null when no order is found or nothing is
        /// locked. The caller owns a returned adjustment and must unlock and dispose it.
        /// </summary>
        internal static SOPAllocationAdjustment PrepareForAllocation(string orderNumber)
        {
            SOPAllocationAdjustment allocationAdjustment = new SOPAllocationAdjustment();
            try
            {
                allocationAdjustment.OrderNumberFrom = orderNumber;
                allocationAdjustment.OrderNumberTo = orderNumber;
                // Clears any earlier lock entries so that only the lock built below is requested.
                allocationAdjustment.LockingCoordinator.Clear();
                allocationAdjustment.PopulateManualOrders();
                ConcurrencyLockKey lockKey = null;

                if (allocationAdjustment.OrderList == null || allocationAdjustment.OrderList.Count == 0)
                {
                    return null;
                }

                // Only the first order in the list is locked. Its database key forms the
                // "SOPOrder" lock key, and its number, date, customer reference, customer name and
                // value are added as the lock's field values.
                var item = allocationAdjustment.OrderList.First;
                lockKey = new ConcurrencyLockKey("SOPOrder", item.SOPOrderReturnDbKey.ToString());
                var lockedItem = allocationAdjustment.LockingCoordinator.CreateConcurrencyLock(lockKey);
                lockedItem.AddFieldValue(item.DocumentNo);
                lockedItem.AddFieldValue(item.DocumentDate.ToShortDateString());
                lockedItem.AddFieldValue(item.CustomerReference);
                lockedItem.AddFieldValue(item.CustomerName);
                lockedItem.AddFieldValue(item.DocumentValue.ToString());

                // After Lock, the order must be fully locked and the coordinator must report at
                // least one locked item before manual allocations are populated.
                allocationAdjustment.LockingCoordinator.Lock();
                if (allocationAdjustment.LockingCoordinator.AllEntriesAreLocked)
                {
                    if (allocationAdjustment.LockingCoordinator.LockedItems.Count > 0)
                    {
                        allocationAdjustment.PopulateManualAllocations();
                        return allocationAdjustment;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    // A lock that cannot be taken is raised as an exception. The catch below then
                    // unlocks, disposes the adjustment and rethrows it to the caller.
                    throw new Exception(string.Format("Order could not be locked for allocation #{0}", orderNumber));
                }
            }
            catch (Exception)
            {
                allocationAdjustment.LockingCoordinator.Unlock();
                allocationAdjustment.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Allocates stock on every stock-item line of one Sage order. Traceable lines get batch or
        /// serial selections, and the chosen selections are written back onto the matching
        /// integration order items. Returns true once any line is posted, and also when allocation
        /// is switched off.
        /// </summary>
        internal static bool AutoAllocateStock(WeltaFen.Objects.SalesOrder quaberiaSalesOrder, string orderNumber, WeltaFen.Sage200V10.Objects.SageSettingEnum autoAllocateStock, bool allowNegativeStock, WeltaFen.Objects.TraceableSortType traceableSortType, Quaberia.Core.Interfaces.ILog log)
        {
            bool result = false;
            WeltaFen.Objects.Item orderItem = null;

            SOPLedger sopLedger = SOPLedgerFactory.Factory.Fetch();

            //Check Autoallocation setting selected in Quaberia task
            if (autoAllocateStock == WeltaFen.Sage200V10.Objects.SageSettingEnum.Disabled ||
                (autoAllocateStock == WeltaFen.Sage200V10.Objects.SageSettingEnum.AsSage && !sopLedger.Setting.AllocateStkOnOrderEntry))
            {
                return true;
            }

            SOPAllocationAdjustment allocationAdjustment = null;
            try
            {
                // A null adjustment means the order was not found or not locked; the method
                // returns false, and the finally block has nothing to release.
                allocationAdjustment = PrepareForAllocation(orderNumber);
                if (allocationAdjustment == null)
                {
                    return false;
                }

                allocationAdjustment.PopulateManualAllocations();

                foreach (AllocationManualLine line in allocationAdjustment.ManualLines)
                {
                    foreach (SOPAllocationAdjustmentLine allocationLine in line.AllocationAdjustmentLines)
                    {
                        //Suppress allocated quantity exception messages during grid population
                        Application.AllowableWarnings.Add(allocationLine, typeof(AllocatedQuantityExceedsAvailableQuantityDUPEException));
                        Application.AllowableWarnings.Add(allocationLine, typeof(AllocatedQuantityExceedsAvailableQuantityException));
                        
                        // Only plain stock-item lines are allocated; other back-to-back statuses
                        // are skipped.
                        if (allocationLine.BackToBackStatus == BackToBackStatusEnum.StockItem)
                        {
                            var standardItemLine = allocationLine.StandardItemLine;
                            // Matches the integration item whose UniqueId equals the Sage line's
                            // primary key as a string. orderItem is null when there is no
                            // integration order or no match.
                            orderItem = quaberiaSalesOrder?.SalesOrderItems.FirstOrDefault(item => item.UniqueId == standardItemLine.PrimaryKey.DbValue.ToString());

                            // Adds the line's current allocation to free stock, because stock
                            // already held by this line is not counted as free. For example, free
                            // 3 plus allocated 2 gives 5, so a line quantity of 8 is capped at 5
                            // below.
                            decimal warehouseStockAvailable = allocationLine.StandardItemLine.WarehouseItem.Holding.FreeStockAvailable + allocationLine.Quantity;
                            decimal lineQuantity = standardItemLine.LineQuantity;

                            if (lineQuantity > warehouseStockAvailable)
                            {
                                lineQuantity = warehouseStockAvailable;
                            }

                            // Traceable items allocated individually need specific batch or serial
                            // records chosen. Other lines only need a quantity.
                            if (standardItemLine.TraceableType != Sage.Accounting.Stock.TraceableTypeEnum.NONE && standardItemLine.AllocateIndividualItems)
                            {
                                allocationLine.Quantity = lineQuantity;

                                var adjustmentItems = standardItemLine.TraceableAllocationAdjustment.ActivityQuantity - standardItemLine.TraceableAllocationAdjustment.AllocatedQuantity;

                                // Reselects only when there is still something to allocate,
                                // adjustment items remain open, and the amount to allocate differs
                                // from what is already allocated.
                                if (standardItemLine.ToAllocateQuantity > 0 && adjustmentItems > 0 && standardItemLine.ToAllocateQuantity != standardItemLine.TraceableAllocationAdjustment.AllocatedQuantity)
                                {
                                    UnselectTraceableAdjustmentItems(standardItemLine.TraceableAllocationAdjustment.AdjustmentItems);
                                    // Treated as false when the item, its Batches or the
                                    // BatchesProvided flag is null.
                                    bool trackByBatches = (orderItem?.Batches?.BatchesProvided).GetValueOrDefault() == true;
                                    if (trackByBatches)
                                    {
                                        // Each supplied batch must be fully met from records with
                                        // its identification number. Any shortfall throws, and the
                                        // catch below records the error against this item and the
                                        // order.
                                        foreach (WeltaFen.Objects.Batch batch in orderItem.Batches.BatchCollection)
                                        {
                                            decimal allocateQty = batch.Quantity;
                                            string batchSerialNo = batch.IdentificationNo;
                                            var outstanding = PopulateTraceableAdjustmentItemAllocations(standardItemLine, allocateQty, traceableSortType, traceableIdentificationNo: batchSerialNo);
                                            if (outstanding > 0)
                                            {
                                                throw new Quaberia.Core.Exceptions.QuaberiaException(string.Format("An error occurred while attempting to auto allocate {0} on order {1}, insufficient stock available for traceable item with identification no '{2}'; {3} more required to fulfil the batches specified on the input.", standardItemLine.ItemCode, orderNumber, batchSerialNo, outstanding));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Without supplied batches, the gap between the amount to
                                        // allocate and the amount already allocated is spread over
                                        // the records in list order.
                                        PopulateTraceableAdjustmentItemAllocations(standardItemLine, standardItemLine.ToAllocateQuantity - standardItemLine.TraceableAllocationAdjustment.AllocatedQuantity, traceableSortType);
                                    }
                                }
                                else if (standardItemLine.ToAllocateQuantity == 0 && standardItemLine.TraceableAllocationAdjustment.AllocatedQuantity > 0)
                                {
                                    foreach (TraceableAdjustmentItem allocateItem in standardItemLine.TraceableAllocationAdjustment.AdjustmentItems)
                                    {
                                        if (allocateItem.IsSelected)
                                        {
                                            allocateItem.IsSelected = false;
                                            allocateItem.Quantity = 0;
                                            allocateItem.Update();
                                        }
                                    }
                                }

                                // Replaces the item's batch list with the records now selected,
                                // storing each one's quantity as QuantityAllocated. The first
                                // DespatchOrder overload later despatches from these values.
                                if (orderItem != null)
                                {
                                    orderItem.Batches.BatchCollection = null;
                                    orderItem.Batches.BatchCollection = new WeltaFen.Objects.BatchCollection();
                                    foreach (TraceableAdjustmentItem allocateItem in standardItemLine.TraceableAllocationAdjustment.AdjustmentItems)
                                    {
                                        if (allocateItem.IsSelected)
                                        {
                                            orderItem.Batches.BatchCollection.Add(new WeltaFen.Objects.Batch() { IdentificationNo = allocateItem.IdentificationNo, Type = (standardItemLine.TraceableType == Sage.Accounting.Stock.TraceableTypeEnum.SERIAL_NO ? WeltaFen.Objects.TraceableTypeEnum.SerialNo : WeltaFen.Objects.TraceableTypeEnum.BatchNo), QuantityAllocated = allocateItem.Quantity });
                                        }
                                    }
                                }
                                allocationLine.Post();
                                result = true;
                            }
                            else if (allocationLine.OutstandingQuantity > 0)
                            {
                                // Negative stock is used only when both the task flag and the
                                // item's product group allow it. The full outstanding quantity is
                                // then allocated regardless of stock.
                                bool hasNegativeQuantities = (allowNegativeStock && allocationLine.StandardItemLine.Item.ProductGroup.CanItemLevelsGoNegative);
                                if (!hasNegativeQuantities)
                                {
                                    // Otherwise the capped quantity is used, or 0 when no stock is
                                    // available. For example, free stock of -2 with nothing
                                    // allocated gives -2, so the line is set to 0.
                                    if (lineQuantity > 0)
                                    {
                                        allocationLine.Quantity = lineQuantity;
                                    }
                                    else
                                    {
                                        allocationLine.Quantity = 0;
                                    }
                                }
                                else if (hasNegativeQuantities)
                                {
                                    allocationLine.Quantity = allocationLine.OutstandingQuantity;
                                }
                                allocationLine.Post();
                                result = true;
                            }
                            // Cleared after each line, so the catch block blames an item only when
                            // the failure happened while that item's line was being processed.
                            orderItem = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Lines posted before the failure stay posted, so result can still be true from an
                // earlier line even though the error was recorded.
                if (orderItem != null)
                {
                    log.Error("Failed to allocate the '" + orderItem.Sku + "' item on sales order " + orderNumber, ex);
                    orderItem.Errors.Add(new WeltaFen.Objects.Error() { Name = "Allocation", Description = ex.Message });
                }
                else
                {
                    log.Error("Failed to allocate sales order " + orderNumber, ex);
                }
                if (quaberiaSalesOrder != null)
                {
                    quaberiaSalesOrder.Errors.Add(new WeltaFen.Objects.Error() { Name = "Allocation", Description = ex.Message });
                }
            }
            finally
            {
                if (allocationAdjustment != null)
                {
                    allocationAdjustment.LockingCoordinator.Unlock();
                    allocationAdjustment.Dispose();
                }
            }
            return result;
        }

        /// <summary>
        /// Clears every record's selection and quantity before a fresh selection is made.
        /// </summary>
        private static void UnselectTraceableAdjustmentItems(ITraceableItems traceableItems)
        {
            foreach (TraceableAdjustmentItem item in traceableItems)
            {
                item.Quantity = 0;
                item.IsSelected = false;
            }
        }

        /// <summary>
        /// Greedily selects traceable records in list order until traceableQty is met, and returns
        /// the shortfall (0 when fully met). A record qualifies when it is selectable, not yet
        /// selected, has stock available and, if an identification number is given, matches it
        /// case-insensitively.
        /// </summary>
        internal static decimal PopulateTraceableAdjustmentItemAllocations(SOPStandardItemLine standardItemLine, decimal traceableQty, WeltaFen.Objects.TraceableSortType traceableSortType, string traceableIdentificationNo = null)
        {
            decimal quantityLeft = traceableQty;
            // With sale from a single batch, a record is taken only if its available stock covers
            // the whole request. For a request of 10 over records of 4 and 12, the 4 is skipped
            // and 10 is taken from the 12; without the rule, 4 and then 6 are taken.
            bool checkQty = standardItemLine.SaleFromSingleBatch;
            foreach (var item in SortTraceableItems(standardItemLine.TraceableAllocationAdjustment.AdjustmentItems, traceableSortType))
            {
                decimal quantity = 0;
                if (item.Selectable)
                {
                    if(!item.IsSelected)
                    {
                        if (item.AvailableQuantity > 0)
                        {
                            if (traceableIdentificationNo == null || (traceableIdentificationNo != null && traceableIdentificationNo.Equals(item.IdentificationNo, StringComparison.CurrentCultureIgnoreCase)))
                            {
                                quantity = item.AvailableQuantity;
                            }
                        }
                    }
                }

                if (quantity > 0 && (!checkQty || checkQty && quantity >= traceableQty))
                {
                    // Each record contributes at most the amount still needed, so selections never
                    // exceed the request.
                    if (quantity > quantityLeft)
                    {
                        quantity = quantityLeft;
                    }

                    item.IsSelected = true;
                    item.Quantity = quantity;

                    quantityLeft -= quantity;
                }

                // The loop ends as soon as the request is exactly met; otherwise the remaining
                // amount is returned.
                if (quantityLeft == 0)
                {
                    break;
                }
            }

            return quantityLeft;
        }

        /// <summary>
        /// Despatch a sales order
        /// </summary>
        /// <param name="log">The logger</param>
        /// <param name="order">The order to despatch</param>
        public static bool DespatchOrder(Quaberia.Core.Interfaces.ILog log, WeltaFen.Objects.SalesOrder quaberiaSalesOrder, SOPOrderReturn order, WeltaFen.Objects.TraceableSortType traceableSortType)
        {
            bool result = false;
            SOPDespatchReceiptAdjustment despatchReceipt = null;
            try
            {
                // An order not yet acknowledged while acknowledgements are required is skipped
                // with a warning and returns false.
                if (order is SOPOrder && order.SOPLedger.Setting.PrintOrderAcknowledges && order.DocumentPrintStatus == DocumentPrintStatusEnum.NotAckd)
                {
                    log.Warning(string.Format("Order #{0} has not been acknowledged.", order.DocumentNo));
                }
                else
                {
                    //Initialise despatch coordinator
                    despatchReceipt = new SOPDespatchReceiptAdjustment();
                    // Despatches are done for orders; for returns the flag is false, so the same
                    // coordinator handles receipts.
                    despatchReceipt.DoDespatches = order is SOPOrder;
                    despatchReceipt.DoConfirmationOnly = false;

                    //Filter by order number from/to
                    despatchReceipt.OrderReturnNoFrom = despatchReceipt.OrderReturnNoTo = order.DocumentNo;
                    // The first populate only finds the document to lock. The second, after
                    // locking, reloads the items so they reflect the locked state.
                    despatchReceipt.PopulateDespatchReceipts();
                    if (!despatchReceipt.DespatchReceiptItems.IsEmpty)
                    {
                        //Build up concurrency lock key
                        ConcurrencyLockKey lockKey = new ConcurrencyLockKey("SOPOrder", despatchReceipt.DespatchReceiptItems.First.SOPOrderReturnDbKey.ToString());
                        ConcurrencyLock concurrencyLock = despatchReceipt.LockingCoordinator.CreateConcurrencyLock(lockKey);
                        concurrencyLock.AddFieldValue(despatchReceipt.DespatchReceiptItems.First.OrderReturnNo);
                        concurrencyLock.AddFieldValue(despatchReceipt.DespatchReceiptItems.First.DocumentDate.ToShortDateString());
                        concurrencyLock.AddFieldValue(despatchReceipt.DespatchReceiptItems.First.CustomerReference);
                        concurrencyLock.AddFieldValue(despatchReceipt.DespatchReceiptItems.First.CustomerName);
                        concurrencyLock.AddFieldValue(despatchReceipt.DespatchReceiptItems.First.DocumentValue.ToString());
                        
                        despatchReceipt.LockingCoordinator.Lock();
                        if (despatchReceipt.LockingCoordinator.AllEntriesAreLocked)
                        {
                            despatchReceipt.PopulateDespatchReceipts();
                            if (!despatchReceipt.DespatchReceiptItems.IsEmpty)
                            {
                                foreach (SOPDespatchReceiptItem item in despatchReceipt.DespatchReceiptItems)
                                {
                                    if (item.BackToBackStatus == BackToBackStatusEnum.StockItem && item.StandardItemLine != null)
                                    {
                                        //Check if item is traceable
                                        bool traceable = (item.StandardItemLine.TraceableType != Sage.Accounting.Stock.TraceableTypeEnum.NONE);

                                        //Match up the sage 200 sales order item by its unique id
                                        var orderItem = quaberiaSalesOrder?.SalesOrderItems.FirstOrDefault(zi => zi.UniqueId == item.StandardItemLine.PrimaryKey.DbValue.ToString());

                                        // Starts from the full quantity available for despatch;
                                        // traceable lines below may reduce it.
                                        item.Quantity = item.AvailableForDespatch;

                                        if (traceable)
                                        {
                                            // Records are reselected only when the selected total
                                            // differs from the quantity being despatched.
                                            if (item.Quantity != item.TraceableAdjustment.TraceableItemsTotalQuantity)
                                            {
                                                UnselectTraceableAdjustmentItems(item.TraceableAdjustment.AdjustmentItems);
                                                bool trackByBatches = (orderItem?.Batches?.BatchesProvided).GetValueOrDefault() == true;
                                                if (trackByBatches)
                                                {
                                                    foreach (WeltaFen.Objects.Batch batch in orderItem.Batches.BatchCollection)
                                                    {
                                                        // Uses QuantityAllocated, which AutoAllocateStock
                                                        // stored for each batch, so a batch allocated as 3
                                                        // is despatched as 3. Any shortfall throws.
                                                        decimal despatchQty = batch.QuantityAllocated;
                                                        string batchSerialNo = batch.IdentificationNo;
                                                        var outstanding = PopulateTraceableAdjustmentItemDespatches(item, despatchQty, traceableSortType, traceableIdentificationNo: batchSerialNo);
                                                        if (outstanding > 0)
                                                        {
                                                            throw new Quaberia.Core.Exceptions.QuaberiaException(string.Format("An error occurred while attempting to auto despatch {0} on order {1}, insufficient stock available for traceable item with identification no '{2}'; {3} more required to fulfil the batches specified on the input.", item.StandardItemLine.ItemCode, item.StandardItemLine.SOPOrderReturn.DocumentNo, batchSerialNo, outstanding));
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Without batches, any shortfall lowers the line
                                                    // quantity. For example, available 5 with records
                                                    // covering 3 leaves a shortfall of 2, so 3 is
                                                    // despatched.
                                                    decimal outstanding = PopulateTraceableAdjustmentItemDespatches(item, item.Quantity, traceableSortType);
                                                    if (outstanding > 0)
                                                    {
                                                        item.Quantity = item.Quantity - outstanding;
                                                    }
                                                }
                                            }

                                            if (orderItem != null)
                                            {
                                                orderItem.Batches.BatchCollection = null;
                                                orderItem.Batches.BatchCollection = new WeltaFen.Objects.BatchCollection();
                                                foreach (TraceableAdjustmentItem despatchItem in item.TraceableAdjustment.AdjustmentItems)
                                                {
                                                    // For each record, works out the allocation left on
                                                    // the order line after this despatch and the amount
                                                    // being despatched now. A record allocated 5 with 3
                                                    // selected gives allocated 2 and despatched 3; a
                                                    // record with both at zero is left out.
                                                    decimal allocatedQuantity = default(decimal);
                                                    decimal despatchedQuantity = default(decimal);
                                                    if (despatchItem.AllocatedToWho == SerialNoAllocatedToWhoEnum.SOP_ORDER_DETAIL_LINE && despatchItem.AllocatedQuantity > 0)
                                                    {
                                                        allocatedQuantity = despatchItem.AllocatedQuantity - despatchItem.Quantity;
                                                    }

                                                    if (despatchItem.IsSelected && despatchItem.Quantity > 0)
                                                    {
                                                        despatchedQuantity = despatchItem.Quantity;
                                                    }

                                                    if (allocatedQuantity > 0 || despatchedQuantity > 0)
                                                    {
                                                        orderItem.Batches.BatchCollection.Add(new WeltaFen.Objects.Batch() { IdentificationNo = despatchItem.IdentificationNo, Type = (item.TraceableType == Sage.Accounting.Stock.TraceableTypeEnum.SERIAL_NO ? WeltaFen.Objects.TraceableTypeEnum.SerialNo : WeltaFen.Objects.TraceableTypeEnum.BatchNo), QuantityAllocated = allocatedQuantity, QuantityDespatched = despatchedQuantity });
                                                    }
                                                }
                                            }
                                        }

                                    }
                                }
                                despatchReceipt.Post();
                                result = true;
                            }
                            else
                            {
                                // No despatchable items after locking is treated as success, with
                                // a warning.
                                log.Warning(string.Format("There are no items to despatch / receive for order #{0}", order.DocumentNo));
                                result = true;
                            }
                        }
                        else
                        {
                            // A failed lock returns false; the unlock below still runs.
                            log.Warning(string.Format("Could not lock order #{0} for despatch / receive", order.DocumentNo));
                        }
                        despatchReceipt.LockingCoordinator.Unlock();
                    }
                    else
                    {
                        log.Warning(string.Format("There are no items to despatch / receive for order #{0}", order.DocumentNo));
                        result = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Pending changes are discarded and the lock released before the finally block
                // disposes the coordinator.
                log.Error(new Exception(string.Format("Failed to despatch / receive order #{0}", order.DocumentNo), ex));
                despatchReceipt?.DiscardChanges();
                despatchReceipt?.LockingCoordinator.Unlock();
            }
            finally
            {
                if (despatchReceipt != null)
                {
                    despatchReceipt.Dispose();
                    despatchReceipt = null;
                }
            }
            return result;
        }

        /// <summary>
        /// Works like the allocation version but has no single-batch rule. The amount offered per
        /// record depends on the stock ledger setting: with individual allocation it is the
        /// record's allocated quantity, otherwise its available quantity.
        /// </summary>
        internal static decimal PopulateTraceableAdjustmentItemDespatches(SOPDespatchReceiptItem despatchReceiptItem, decimal traceableQty, WeltaFen.Objects.TraceableSortType traceableSortType, string traceableIdentificationNo = null)
        {
            decimal quantityLeft = traceableQty;
            foreach (var item in SortTraceableItems(despatchReceiptItem.TraceableAdjustment.AdjustmentItems, traceableSortType))
            {
                decimal quantity = 0;
                if (item.Selectable)
                {
                    if (!item.IsSelected)
                    {
                        if (item.AvailableQuantity > 0)
                        {
                            if (traceableIdentificationNo == null || (traceableIdentificationNo != null && traceableIdentificationNo.Equals(item.IdentificationNo, StringComparison.CurrentCultureIgnoreCase)))
                            {
                                quantity = item.StockItem.StockLedger.Setting.AllocateIndividualItems ? item.AllocatedQuantity : item.AvailableQuantity;
                            }
                        }
                    }
                }

                if (quantity > 0)
                {
                    if (quantity > quantityLeft)
                    {
                        quantity = quantityLeft;
                    }

                    item.IsSelected = true;
                    item.Quantity = quantity;

                    quantityLeft -= quantity;
                }

                if (quantityLeft == 0)
                {
                    break;
                }
            }

            return quantityLeft;
        }

        /// <summary>
        /// Casts every record to TraceableAdjustmentItem and copies them into a list in the
        /// collection's own enumeration order. A record of another type makes the cast throw.
        /// </summary>
        internal static List<TraceableAdjustmentItem> SortTraceableItems(ITraceableItems traceableItems, WeltaFen.Objects.TraceableSortType traceableSortType)
        {
            return traceableItems.Cast<TraceableAdjustmentItem>().ToList();
        }

        /// <summary>
        /// Prints the picking list for one order if it has not been printed before, then marks it
        /// as printed. Returns false when nothing needs picking, when no report can be created, or
        /// on any error.
        /// </summary>
        internal static bool PrintPickingList(Quaberia.Core.Interfaces.ILog log, SOPOrderReturn order)
        {
            bool result = false;

            SOPPrintPickingListCoordinator printPickingListCoordinator = null;
            ActiveLock orderLock = null;
            try
            {
                printPickingListCoordinator = new SOPPrintPickingListCoordinator();
                printPickingListCoordinator.ClearCriteria();
                printPickingListCoordinator.PrintOnlyPrevUnprinted = true;
                // The order stays locked while the list is printed and its status updated; the
                // lock is released in the finally block.
                orderLock = Application.Lock(order);
                printPickingListCoordinator.OrderNumberFrom = printPickingListCoordinator.OrderNumberTo = order.DocumentNo;
                // Whether PickingListItems is empty after this call decides if a report is run at
                // all.
                printPickingListCoordinator.PrintPickingLists();
                if (!printPickingListCoordinator.PickingListItems.IsEmpty)
                {
                    //Try to apply criteria and use the new way of printing reports
                    Sage.Accounting.Reporting.Report report = null;
                    try
                    {
                        // A failure to create the report is ignored, and the method then returns
                        // false without logging.
                        report = Application.ReportingService.CreateReport();
                    }
                    catch (Exception)
                    {
                    }

                    if (report != null)
                    {
                        //New way of printing reports
                        Sage.Accounting.Reporting.Criteria criteria = report.Criteria;

                        Sage.Accounting.Reporting.Criterion criterion = null;

                        // Both order-number criteria are pinned to this document. The print-status
                        // criterion is fixed to 0 when only unprinted lists are wanted, and the
                        // remaining criteria are added with no bounds.
                        criterion = criteria.Add();
                        criterion.Name = "OrderReturnNo";
                        criterion.High = criterion.Low = order.DocumentNo;

                        criterion = criteria.Add();
                        criterion.Name = "OrderNo";
                        criterion.High = criterion.Low = order.DocumentNo;

                        criterion = criteria.Add();
                        criterion.Name = "CustomerRef";

                        criterion = criteria.Add();
                        criterion.Name = "PickingListPrintStatusID";
                        if (printPickingListCoordinator.PrintOnlyPrevUnprinted)
                        {
                            criterion.Low = criterion.High = 0;
                        }

                        criterion = criteria.Add();
                        criterion.Name = "DocumentDate";

                        criterion = criteria.Add();
                        criterion.Name = "PromisedDeliveryDate";

                        criterion = criteria.Add();
                        criterion.Name = "WarehouseName";

                        criterion = criteria.Add();
                        criterion.Name = "ItemCode";

                        report.OutputMode = Sage.Accounting.Reporting.OutputModeEnum.Print;
                        report.FileName = @"SOP\Picking List.report";

                        report.Run();

                        log.Debug(string.Format("Successfully printed picking list for order with document no {0}", order.DocumentNo), Quaberia.Core.Objects.LogLevelEnum.Debug);

                        //Update with status printed
                        printPickingListCoordinator.UpdatePrintStatus();
                        result = true;
                    }
                }
                else
                {
                    log.Warning(string.Format("Order #{0} does not require picking", order.DocumentNo));
                }
            }
            catch (Exception ex)
            {
                if (log != null)
                {
                    log.Error(string.Format("Failed to print picking list for order #{0}", order.DocumentNo));
                    log.Error(ex);
                }
                result = false;
            }
            finally
            {
                if (orderLock != null)
                {
                    orderLock.Dispose();
                    orderLock = null;
                }
                if (printPickingListCoordinator != null)
                {
                    printPickingListCoordinator.Dispose();
                    printPickingListCoordinator = null;
                }
            }
            return result;
        }

        /// <summary>
        /// Uses the integration order's invoice date, date part only, if it is set. Otherwise it
        /// uses today and writes today back onto that order. The order is passed on in a list even
        /// when it is null, and PrintInvoices skips null entries.
        /// </summary>
        internal static bool PrintInvoice(Quaberia.Core.Interfaces.ILog log, SOPOrderReturn order, WeltaFen.Objects.SalesOrder quaberiaOrder = null)
        {
            
            DateTime dateToUse = DateTime.Today;
            if (quaberiaOrder != null)
            {
                if (quaberiaOrder.InvoiceDate != null)
                {
                    dateToUse = quaberiaOrder.InvoiceDate.Value.Date;
                }
                else
                {
                    quaberiaOrder.InvoiceDate = dateToUse;
                }
            }
            return PrintInvoices(log, new List<string>() { order.DocumentNo }, order.DocumentType == SOPDocumentTypeEnum.Order, dateToUse, false, new List<WeltaFen.Objects.SalesOrder>() { quaberiaOrder });
        }

        /// <summary>
        /// Prints invoices to the current companys chosen printer
        /// </summary>
        internal static bool PrintInvoices(Quaberia.Core.Interfaces.ILog log, IEnumerable<string> documentNumbers, bool isOrder, DateTime invoiceCreditDate, bool consolidateDifferingAddresses, IEnumerable<WeltaFen.Objects.SalesOrder> quaberiaOrders = null)
        {
            bool result = false;
            SOPPrintInvCredCoordinator printInvoiceCreditCoordinator = null;

            // No document numbers counts as success, with nothing printed.
            if (documentNumbers == null || documentNumbers.Count() == 0)
            {
                return true;
            }

            // The numbers are sorted with the default string comparer, and the first and last give
            // the from/to range. The range can include unlisted documents, for example "0005" to
            // "0009" includes "0007"; the Contains check below locks only the listed ones.
            List<string> sortedStrings = documentNumbers.ToList();
            sortedStrings.Sort();
            string orderNoFrom = sortedStrings.First();
            string orderNoTo = sortedStrings.Last();

            string singleOrPlural = isOrder ? "sales order" : "sales return";
            string s = sortedStrings.Count > 1 ? "s" : string.Empty;
            string orderOrReturnMessage = singleOrPlural + s + " " + sortedStrings.ToArray().FriendlyJoin();
            try
            {
                printInvoiceCreditCoordinator = new SOPPrintInvCredCoordinator();
                printInvoiceCreditCoordinator.ClearCriteria();
                printInvoiceCreditCoordinator.DoPrintInvoices = isOrder;

                //Filter by order numbers from and to.
                printInvoiceCreditCoordinator.OrderNumberFrom = orderNoFrom;
                printInvoiceCreditCoordinator.OrderNumberTo = orderNoTo;
                printInvoiceCreditCoordinator.Destination = DestinationEnum.Printer;

                printInvoiceCreditCoordinator.ConsolidateDifferingAddresses = consolidateDifferingAddresses;
                printInvoiceCreditCoordinator.InvoiceCreditDate = invoiceCreditDate;

                //Apply the filters, this is important
                printInvoiceCreditCoordinator.ApplyFilters();

                if (!printInvoiceCreditCoordinator.FilteredOrderList.IsEmpty)
                {
                    foreach (SOPOrderItem item in printInvoiceCreditCoordinator.FilteredOrderList)
                    {
                        if (documentNumbers.Contains(item.DocumentNo))
                        {
                            ConcurrencyLockKey lockKey = new ConcurrencyLockKey("SOPOrder", item.SOPOrderReturn.ToString());
                            ConcurrencyLock concurrencyLock = printInvoiceCreditCoordinator.LockingCoordinator.CreateConcurrencyLock(lockKey);
                            concurrencyLock.AddFieldValue(item.DocumentNo);
                            concurrencyLock.AddFieldValue(item.DocumentDate.ToShortDateString());
                            concurrencyLock.AddFieldValue(item.AccountReference);
                            concurrencyLock.AddFieldValue(item.AccountName);
                            concurrencyLock.AddFieldValue(item.DocumentValue.ToString());
                        }
                    }

                    printInvoiceCreditCoordinator.LockingCoordinator.Lock();
                    // When any lock fails, the method returns false without a warning.
                    if (printInvoiceCreditCoordinator.LockingCoordinator.AllEntriesAreLocked)
                    {
                        printInvoiceCreditCoordinator.PrepareInvoiceCreditsToPrint(false);
                        if (!printInvoiceCreditCoordinator.PreparedItems.IsEmpty)
                        {
                            // Runs one report for each document layout version, covering only the
                            // prepared invoice or credit IDs that use that layout. Layouts with no
                            // prepared items are skipped.
                            foreach (Sage.Accounting.Common.SYSDocumentLayoutVersion docLayoutVersion in new Sage.Accounting.Common.SYSDocumentLayoutVersions())
                            {
                                bool docLayoutVersionFound = false;

                                Sage.Accounting.Reporting.Report report = Application.ReportingService.CreateReport();
                                Sage.Accounting.Reporting.Criteria reportCriterias = report.Criteria;
                                Sage.Accounting.Reporting.Criterion repCriterion = reportCriterias.Add();
                                repCriterion.Name = "UseAlternativeLayout";

                                repCriterion = reportCriterias.Add();
                                repCriterion.Name = "Key_SOPInvoiceCredits_SOPInvoiceCreditID";
                                List<object> invoiceCreditIDS = new List<object>();
                                foreach (SOPInvCredPreparedItem invoiceCreditItem in printInvoiceCreditCoordinator.PreparedItems)
                                {
                                    if (invoiceCreditItem.SYSDocumentLayoutVersionID == (docLayoutVersion.SYSDocumentLayoutVersionID))
                                    {
                                        invoiceCreditIDS.Add(invoiceCreditItem.InvoiceCreditID);
                                        docLayoutVersionFound = true;
                                    }
                                }

                                if (docLayoutVersionFound)
                                {
                                    repCriterion.Values = invoiceCreditIDS.ToArray();
                                    report.FileName = "#" + docLayoutVersion.Layout;
                                    report.OutputMode = Sage.Accounting.Reporting.OutputModeEnum.Print;
                                    report.Run();
                                }
                            }
                            // Set once the layout loop finishes, even if no layout matched a
                            // prepared item.
                            result = true;
                        }
                        else
                        {
                            log.Warning("There are no items that require an invoice to be printed on " + orderOrReturnMessage);
                        }
                    }
                }
                else
                {
                    log.Warning("An invoice is not required to be printed for " + orderOrReturnMessage);
                }
            }
            catch (Exception ex)
            {
                // Each non-null integration order receives the exception's Source and Message as
                // an error.
                if (quaberiaOrders != null && quaberiaOrders.Count() > 0)
                {
                    foreach (var quaberiaOrder in quaberiaOrders)
                    {
                        if (quaberiaOrder != null)
                        {
                            quaberiaOrder.Errors.Add(new WeltaFen.Objects.Error(ex.Source, ex.Message));
                        }
                    }
                }
                log.Error("Failed to print an invoice for " + orderOrReturnMessage, ex);
            }
            finally
            {
                // Null-conditional calls let cleanup run even when the coordinator was never
                // created.
                printInvoiceCreditCoordinator?.LockingCoordinator?.Unlock();
                printInvoiceCreditCoordinator?.Dispose();
                printInvoiceCreditCoordinator = null;
            }
            return result;
        }

        /// <summary>
        /// Posts an order invoice
        /// </summary>
        internal static bool PostInvoice(Quaberia.Core.Interfaces.ILog log, SOPOrderReturn order, WeltaFen.Objects.SalesOrder quaberiaOrder = null)
        {
            // Posts the invoice or credit for one document. Success requires the lock to hold and
            // at least one invoice or credit item to be present after posting; every failure path
            // sets message.
            bool result = false;
            SOPPostInvCredCoordinator postInvCreditCoordinator = null;
            string message = null;
            try
            {
                postInvCreditCoordinator = new SOPPostInvCredCoordinator();
                // The selector type depends on whether the document is an order or a return, and
                // SingleDocumentNo narrows the list to this document.
                postInvCreditCoordinator.SelectorType = order.DocumentType == SOPDocumentTypeEnum.Order ? SOPPostInvCredSelectorTypeEnum.DocumentCreditNoteList : SOPPostInvCredSelectorTypeEnum.OrderReturnNo;
                postInvCreditCoordinator.SingleDocumentNo = order.DocumentNo;
                postInvCreditCoordinator.PopulateOrderList();
                postInvCreditCoordinator.LockingCoordinator.Lock();
                if (postInvCreditCoordinator.LockingCoordinator.AllEntriesAreLocked)
                {
                    postInvCreditCoordinator.PopulateInvoiceCreditItems();
                    postInvCreditCoordinator.PostInvoiceCredits();
                    if (!postInvCreditCoordinator.InvoiceCreditItems.IsEmpty)
                    {
                        result = true;
                    }
                    else
                    {
                        message = "No items to post for order #" + order.DocumentNo;
                    }
                }
                else
                {
                    message = "Could not lock order #" + order.DocumentNo + " for invoice post";
                }
                // Reached only when nothing threw; the catch releases the lock on the failure
                // path.
                postInvCreditCoordinator.LockingCoordinator.Unlock();
            }
            catch (Exception error)
            {
                message = "Failed to post invoice for order #" + order.DocumentNo + ": " + error.Message;
                postInvCreditCoordinator?.LockingCoordinator.Unlock();
            }
            finally
            {
                if (postInvCreditCoordinator != null)
                {
                    postInvCreditCoordinator.Dispose();
                    postInvCreditCoordinator = null;
                }
            }

            // With an integration order, a failure is added to its errors and logged as an error.
            // Without one, it is only logged as a warning.
            if (!result)
            {
                if (quaberiaOrder != null)
                {
                    quaberiaOrder.Errors.Add(new WeltaFen.Objects.Error("Post Invoice", message));
                    log.Error(message);
                }
                else
                {
                    log.Warning(message);
                }
            }

            return result;
        }

        /// <summary>
        /// Despatch a sales order
        /// </summary>
        /// <param name="log">The logger</param>
        /// <param name="order">The order to despatch</param>
        /// <param name="allocationBatches">Allocation batches to populate</param>
        public static bool DespatchOrder(Quaberia.Core.Interfaces.ILog log, SOPOrderReturn order, Dictionary<string, WeltaFen.Objects.BatchCollection> allocationBatches)
        {
            bool result = false;
            SOPDespatchReceiptAdjustment despatchReceipt = null;
            try
            {
                if (order is SOPOrder && order.SOPLedger.Setting.PrintOrderAcknowledges && order.DocumentPrintStatus == DocumentPrintStatusEnum.NotAckd)
                {
                    log.Warning(string.Format("Order #{0} has not been acknowedged.", order.DocumentNo));
                }
                else
                {
                    //Initialise despatch coordinator
                    despatchReceipt = new SOPDespatchReceiptAdjustment();
                    despatchReceipt.DoDespatches = order is SOPOrder;
                    despatchReceipt.DoConfirmationOnly = false;

                    //Filter by order number from/to
                    despatchReceipt.OrderReturnNoFrom = despatchReceipt.OrderReturnNoTo = order.DocumentNo;
                    despatchReceipt.PopulateDespatchReceipts();
                    if (!despatchReceipt.DespatchReceiptItems.IsEmpty)
                    {
                        //Build up concurrency lock key
                        ConcurrencyLockKey lockKey = new ConcurrencyLockKey("SOPOrder", despatchReceipt.DespatchReceiptItems.First.SOPOrderReturnDbKey.ToString());
                        ConcurrencyLock concurrencyLock = despatchReceipt.LockingCoordinator.CreateConcurrencyLock(lockKey);
                        concurrencyLock.AddFieldValue(despatchReceipt.DespatchReceiptItems.First.OrderReturnNo);
                        concurrencyLock.AddFieldValue(despatchReceipt.DespatchReceiptItems.First.DocumentDate.ToShortDateString());
                        concurrencyLock.AddFieldValue(despatchReceipt.DespatchReceiptItems.First.CustomerReference);
                        concurrencyLock.AddFieldValue(despatchReceipt.DespatchReceiptItems.First.CustomerName);
                        concurrencyLock.AddFieldValue(despatchReceipt.DespatchReceiptItems.First.DocumentValue.ToString());

                        despatchReceipt.LockingCoordinator.Lock();
                        if (despatchReceipt.LockingCoordinator.AllEntriesAreLocked)
                        {
                            despatchReceipt.PopulateDespatchReceipts();
                            if (!despatchReceipt.DespatchReceiptItems.IsEmpty)
                            {
                                foreach (SOPDespatchReceiptItem item in despatchReceipt.DespatchReceiptItems)
                                {
                                    // Covers every line that has a standard item line, whatever
                                    // its back-to-back status. Non-traceable lines get no changes
                                    // here and keep what the coordinator populated.
                                    if (item.StandardItemLine != null)
                                    {
                                        //Check if item is traceable
                                        bool traceable = (item.StandardItemLine.TraceableType != Sage.Accounting.Stock.TraceableTypeEnum.NONE);

                                        decimal qty = item.AllocatedQuantity;
                                        decimal allocateQty = default(decimal);

                                        if (traceable)
                                        {
                                            // Traceable lines with no adjustment data are skipped
                                            // entirely.
                                            if (item.TraceableAdjustment == null)
                                            {
                                                continue;
                                            }

                                            //Allow looping through batch collection if the order item has defined batches-serials
                                            WeltaFen.Objects.BatchCollection traceableLines = new WeltaFen.Objects.BatchCollection();
                                            // Lines missing from the dictionary get an empty batch
                                            // list, so none of their records are selected.
                                            if (allocationBatches.ContainsKey(item.SOPOrderReturnLineDbKey.ToString()))
                                            {
                                                traceableLines = allocationBatches[item.SOPOrderReturnLineDbKey.ToString()];
                                            }

                                            //Unselect existing adjustment items for the item being despatched
                                            foreach (TraceableAdjustmentItem traceableAdjustmentItem in item.TraceableAdjustment.AdjustmentItems)
                                            {
                                                traceableAdjustmentItem.IsSelected = false;
                                            }

                                            foreach (WeltaFen.Objects.Batch traceableLine in traceableLines)
                                            {
                                                // allocateQty holds only the amount taken from the
                                                // last matched batch, so the loop stops once a
                                                // single batch has reached the line's allocated
                                                // quantity.
                                                if (allocateQty >= qty) break;

                                                foreach (TraceableAdjustmentItem traceableItem in item.TraceableAdjustment.AdjustmentItems)
                                                {
                                                    if (traceableItem.IdentificationNo == traceableLine.IdentificationNo)
                                                    {
                                                        // Serial-numbered records take the supplied batch
                                                        // quantity; other records take 1. The amount is then
                                                        // capped at the target, set to zero when sale from a
                                                        // single batch cannot be met from bin free stock,
                                                        // and capped at the record's own allocation.
                                                        if (traceableItem.TraceableType == Sage.Accounting.Stock.TraceableTypeEnum.SERIAL_NO)
                                                        {
                                                            allocateQty = traceableLine.Quantity;
                                                        }
                                                        else
                                                        {
                                                            allocateQty = 1;
                                                        }

                                                        if (allocateQty > qty)
                                                        {
                                                            allocateQty = qty;
                                                        }
                                                        if (item.StandardItemLine.Item.SaleFromSingleBatch && traceableItem.BinFreeStockAvailable < allocateQty)
                                                        {
                                                            allocateQty = default(decimal);
                                                        }

                                                        if (allocateQty > traceableItem.AllocatedQuantity)
                                                        {
                                                            allocateQty = traceableItem.AllocatedQuantity;
                                                        }

                                                        // A zero amount leaves the record unselected and
                                                        // moves on to the next supplied batch.
                                                        if (allocateQty <= 0)
                                                        {
                                                            break;
                                                        }

                                                        traceableItem.IsSelected = true;
                                                        traceableItem.Quantity = allocateQty;
                                                        // The line quantity grows by each amount selected,
                                                        // and only the first record with a matching number
                                                        // is used.
                                                        item.Quantity += allocateQty;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                despatchReceipt.Post();
                                result = true;
                            }
                            else
                            {
                                log.Warning(string.Format("There are no items to despatch / receive for order #{0}", order.DocumentNo));
                            }
                        }
                        else
                        {
                            log.Warning(string.Format("Could not lock order #{0} for despatch / receive", order.DocumentNo));
                        }
                        despatchReceipt.LockingCoordinator.Unlock();
                    }
                    else
                    {
                        log.Warning(string.Format("There are no items to despatch / receive for order #{0}", order.DocumentNo));
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the wrapped failure and releases the lock; the finally block then disposes
                // the coordinator and the method returns false.
                log.Error(new Exception(string.Format("Failed to despatch / receive order #{0}", order.DocumentNo), ex));
                despatchReceipt?.LockingCoordinator.Unlock();
            }
            finally
            {
                if (despatchReceipt != null)
                {
                    despatchReceipt.Dispose();
                    despatchReceipt = null;
                }
            }
            return result;
        }

        /// <summary>
        /// If the sales order is supply item, generate a purchase order back to back
        /// </summary>
        public static void GenerateBackToBackPurchaseOrder(Quaberia.Core.Interfaces.ILog log, SOPOrder order)
        {
            // Adds one order to a back-to-back coordinator, locks it and generates the purchase
            // orders only if every lock is held. A failed lock is silent and errors are only
            // logged.
            SOPBackToBackCoordinator backToBackOrderCoordinator = new SOPBackToBackCoordinator();

            try
            {
                //Add order to back to back coordinator - order list for generation property
                backToBackOrderCoordinator.SOPOrdersForGeneration.Add(order);

                //Create order locks for the back to back coordinator
                backToBackOrderCoordinator.CreateOrderLocks();

                //Attempt locking the order
                backToBackOrderCoordinator.LockingCoordinator.Lock();
                if (backToBackOrderCoordinator.LockingCoordinator.AllEntriesAreLocked)
                {
                    //Generate the purchase order, this is an automatic process
                    backToBackOrderCoordinator.GenerateOrders();
                }
            }
            catch (Exception ex)
            {
                log.Error(string.Format("Failed to create a back to back purchase order for sales order {0}", order.DocumentNo), ex);
            }
            finally
            {
                //Unlock the order
                backToBackOrderCoordinator.LockingCoordinator.Unlock();
                // Unlocks and then clears the lock entries on every path, after generation or
                // after a logged error.
                backToBackOrderCoordinator.LockingCoordinator.Clear();
            }
        }
    }
}

/*
 * Maps order statuses between the integration's DocumentStatusType and Sage 200's
 * DocumentStatusEnum. It also drives Sage 200 sales order processing for one document at a time:
 * fetching, acknowledging, converting proformas, allocating, despatching, printing picking lists
 * and invoices, posting invoices and back-to-back generation. Most operations build a Sage
 * coordinator for one document number, register a concurrency lock, call Lock, and act only when
 * AllEntriesAreLocked, then unlock and dispose in catch or finally. Traceable stock moves through
 * Batch collections: AutoAllocateStock rewrites an item's batches from Sage's selections, and the
 * first DespatchOrder overload reads QuantityAllocated back from them. Failures are mostly logged
 * or added to Errors rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Accounting;
using Sage.Accounting.OrderProcessing;
using Sage.Accounting.PersistentObjects;
using Sage.Accounting.SOP;
using Sage.ObjectStore;
using WeltaFen.Objects;
using DocumentStatusEnum = Sage.Accounting.OrderProcessing.DocumentStatusEnum;
using TraceableTypeEnum = Sage.Accounting.Stock.TraceableTypeEnum;
using Sage.Accounting.Common;
using Sage.Accounting.Exceptions;
using Sage.Accounting.Financials;
using Sage.Accounting.Reporting;
using Sage.Accounting.Stock;
using Sage.Accounting.SystemManager;
using Sage.Common.Collections.Generic;
using Sage.Utils;
using WeltaFen.Sage200V10.Objects;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V10.Helpers
{
    /// <summary>
    /// Stateless helpers. Every method works on the Sage objects and SalesOrder instances passed
    /// in, and most of them own the coordinator they create for the length of the call.
    /// </summary>
    public static class SalesOrderHelper
    {
        /// <summary>
        /// Turns a status name into a Sage order status in two steps. First it finds the
        /// DocumentStatusType whose name equals the string exactly, matching case too. Then it maps
        /// that value through the switch. For example, "OnHold" becomes ordStatusOnHold. An
        /// unknown, misspelt or null string keeps the Live default and yields ordStatusUnconfirmed.
        /// </summary>
        public static DocumentStatusEnum GetSageStatus(string status)
        {
            // Default status
            var quaberiaDocumentStatus = DocumentStatusType.Live;

            var stauts = string.Empty;
            var enumCount = Enum.GetValues(typeof(DocumentStatusType)).Length;

            // Compares each enum value's name with the input. When nothing matches,
            // quaberiaDocumentStatus keeps its Live default.
            for (var i = 0; i < enumCount; i++)
            {
                stauts = Enum.GetValues(typeof(DocumentStatusType)).GetValue(i).ToString();

                if (stauts == status)
                {
                    // Converts the matched position i back into a DocumentStatusType.
                    quaberiaDocumentStatus = (DocumentStatusType)Enum.ToObject(typeof(DocumentStatusType), i);
                }
            }

            DocumentStatusEnum sageDocumentStatus;

            // Live maps to ordStatusUnconfirmed and InProgress to ordStatusPartProcessed.
            // GetQuaberiaStatus reverses these pairs, so a name for one of the five listed
            // statuses survives a round trip unchanged.
            switch (quaberiaDocumentStatus)
            {
                case DocumentStatusType.Cancelled:
                    sageDocumentStatus = DocumentStatusEnum.ordStatusCancelled;
                    break;
                case DocumentStatusType.Complete:
                    sageDocumentStatus = DocumentStatusEnum.ordStatusCompleted;
                    break;
                case DocumentStatusType.OnHold:
                    sageDocumentStatus = DocumentStatusEnum.ordStatusOnHold;
                    break;
                case DocumentStatusType.Live:
                    sageDocumentStatus = DocumentStatusEnum.ordStatusUnconfirmed;
                    break;
                case DocumentStatusType.InProgress:
                    sageDocumentStatus = DocumentStatusEnum.ordStatusPartProcessed;
                    break;
                default:
                    sageDocumentStatus = DocumentStatusEnum.ordStatusUnconfirmed;
                    break;
            }

            return sageDocumentStatus;
        }

        /// <summary>
        /// The inverse of the switch in GetSageStatus. Any Sage status outside the five listed
        /// ones, for example one with no counterpart here, is reported as Live.
        /// </summary>
        public static DocumentStatusType GetQuaberiaStatus(DocumentStatusEnum sageStatus)
        {
            switch (sageStatus)
            {
                case DocumentStatusEnum.ordStatusCancelled:
                    return DocumentStatusType.Cancelled;
                case DocumentStatusEnum.ordStatusCompleted:
                    return DocumentStatusType.Complete;
                case DocumentStatusEnum.ordStatusOnHold:
                    return DocumentStatusType.OnHold;
                case DocumentStatusEnum.ordStatusUnconfirmed:
                    return DocumentStatusType.Live;
                case DocumentStatusEnum.ordStatusPartProcessed:
                    return DocumentStatusType.InProgress;
                default:
                    return DocumentStatusType.Live;
            }
        }

        /// <summary>
        /// Records the error on the order itself before adding the order to the failed collection,
        /// so callers that read the collection also see why each order failed.
        /// </summary>
        public static void AddToErrorsCollectionFailedSalesOrder(SalesOrderCollection failedSalesOrders,
            SalesOrder salesOrder, string errorName, string errorDescription)
        {
            salesOrder.Errors.Add(new Error(errorName, errorDescription));
            failedSalesOrders.Add(salesOrder);
        }

        /// <summary>
        /// Convenience wrappers over FetchSOPOrderReturn that cast the result to the concrete
        /// document class. By default they match on DocumentNo, but any field name the Sage query
        /// accepts can be passed.
        /// </summary>
        public static SOPOrder FetchSalesOrder(string value, string field = "DocumentNo")
        {
            return (SOPOrder)FetchSOPOrderReturn(SOPDocumentTypeEnum.Order, value, field);
        }

        public static SOPQuote FetchSalesQuote(string value, string field = "DocumentNo")
        {
            return (SOPQuote)FetchSOPOrderReturn(SOPDocumentTypeEnum.Quote, value, field);
        }

        public static SOPProforma FetchSalesProforma(string value, string field = "DocumentNo")
        {
            return (SOPProforma)FetchSOPOrderReturn(SOPDocumentTypeEnum.Proforma, value, field);
        }

        public static SOPReturn FetchSalesReturn(string value, string field = "DocumentNo")
        {
            return (SOPReturn)FetchSOPOrderReturn(SOPDocumentTypeEnum.Return, value, field);
        }

        /// <summary>
        /// Translates the integration's SalesOrderType into Sage's SOPDocumentTypeEnum. Any type
        /// other than Quote, SopProforma or Return, including a plain order, is looked up as a Sage
        /// Order.
        /// </summary>
        public static SOPOrderReturn FetchSOPOrderReturn(SalesOrderType salesOrderType, string value,
            string field = "DocumentNo")
        {
            SOPDocumentTypeEnum documentType;
            switch (salesOrderType)
            {
                case SalesOrderType.Quote:
                    documentType = SOPDocumentTypeEnum.Quote;
                    break;
                case SalesOrderType.SopProforma:
                    documentType = SOPDocumentTypeEnum.Proforma;
                    break;
                case SalesOrderType.Return:
                    documentType = SOPDocumentTypeEnum.Return;
                    break;
                default:
                    documentType = SOPDocumentTypeEnum.Order;
                    break;
            }

            return FetchSOPOrderReturn(documentType, value, field);
        }

        /// <summary>
        /// Runs a single-filter query against the Sage collection that matches documentType and
        /// returns that collection's First entry. For a documentType outside the four handled
        /// cases, no query runs and null is returned.
        /// </summary>
        public static SOPOrderReturn FetchSOPOrderReturn(SOPDocumentTypeEnum documentType, string value,
            string field = "DocumentNo")
        {
            SOPOrderReturn sopOrder = null;

            // One equality filter on the named field, shared by whichever collection the switch
            // picks. For example, field "DocumentNo" with value "0000123" looks up that document
            // number.
            var filter = new Filter(field, value);

            switch (documentType)
            {
                case SOPDocumentTypeEnum.Order:

                    var sopOrders = new SOPOrders();
                    sopOrders.Query.Filters.Add(filter);
                    sopOrders.Find();

                    // Only the first row of the result is used, so a filter that matches several
                    // documents returns just one of them.
                    sopOrder = sopOrders.First;
                    break;
                case SOPDocumentTypeEnum.Return:

                    var sopReturns = new SOPReturns();
                    sopReturns.Query.Filters.Add(filter);
                    sopReturns.Find();

                    sopOrder = sopReturns.First;
                    break;
                case SOPDocumentTypeEnum.Proforma:

                    var sopProformas = new SOPProformas();
                    sopProformas.Query.Filters.Add(filter);
                    sopProformas.Find();

                    sopOrder = sopProformas.First;
                    break;
                case SOPDocumentTypeEnum.Quote:

                    var sopQuotes = new SOPQuotes();
                    sopQuotes.Query.Filters.Add(filter);
                    sopQuotes.Find();

                    sopOrder = sopQuotes.First;
                    break;
            }

            return sopOrder;
        }

        /// <summary>
        /// Returns true when the caller may treat the order as acknowledged. When the ledger does
        /// not print acknowledgements, the result is true and message explains that nothing was
        /// done. When the order is already printed, the result is false with a warning. Otherwise
        /// the result is true only if the acknowledgement coordinator runs without an exception.
        /// </summary>
        internal static bool AcknowledgeOrder(ILog log, SOPOrder order, out string message)
        {
            // The flag starts as the inverse of the ledger setting, so the printing branch below
            // runs only when Sage requires acknowledgements.
            var continueToAcknowledge = !order.SOPLedger.Setting.PrintOrderAcknowledges;
            message = null;

            if (!continueToAcknowledge)
            {
                // An order whose print status is already prnPrinted is not acknowledged a second
                // time, and the method returns false for it.
                if (order.DocumentPrintStatus == DocumentPrintStatusEnum.prnPrinted)
                {
                    message =
                        $"Sales order #{order.DocumentNo} has already been acknowledged";
                    log.Warning(message);
                }
                else
                {
                    SOPPrintOrderAckCoordinator sopPrintOrdAckCoord = null;

                    try
                    {
                        sopPrintOrdAckCoord = new SOPPrintOrderAckCoordinator();
                        // Registers Ex20245Exception as an allowable warning for this coordinator,
                        // so that warning type does not stop the run.
                        Application.AllowableWarnings.Add(sopPrintOrdAckCoord,
                            typeof(Ex20245Exception));

                        // The criteria are cleared before the single order number is set, so
                        // populating the acknowledgements covers just this document.
                        // UpdatePrintStatus must follow PopulateOrderAcks, because it marks the
                        // populated rows.
                        sopPrintOrdAckCoord.ClearCriteria();

                        sopPrintOrdAckCoord.SingleOrderNumber = order.DocumentNo;

                        sopPrintOrdAckCoord.PopulateOrderAcks();
                        sopPrintOrdAckCoord.UpdatePrintStatus();

                        // Re-reads the order after the coordinator changed its print status, so
                        // the caller's in-memory SOPOrder reflects the acknowledgement.
                        order.Read();

                        continueToAcknowledge = true;
                    }
                    catch (Exception ex)
                    {
                        message = $"Failed to acknowledge order #{order.DocumentNo}";
                        log.Error(message);
                        log.Error(ex.Message);
                    }
                    finally
                    {
                        // The coordinator is disposed on both the success and failure paths.
                        if (sopPrintOrdAckCoord != null)
                        {
                            sopPrintOrdAckCoord.Dispose();
                            sopPrintOrdAckCoord = null;
                        }
                    }
                }
            }
            else
            {
                // A message is set here even though the method returns true, so callers can tell a
                // skipped acknowledgement from a real one.
                message =
                    $"Print order acknowledgements setting isn't enabled in Sage 200, the operation was ignored.";
            }

            return continueToAcknowledge;
        }

        /// <summary>
        /// Converts a proforma into a confirmed and posted sales order and returns it, or returns
        /// null when the conversion fails. The proforma is locked for the whole call. A customer on
        /// hold may be taken off hold temporarily, depending on CustomerOnHoldProcess, and is put
        /// back on hold in finally. Dates supplied on salesOrder override the converted order's
        /// dates before confirmation.
        /// </summary>
        internal static SOPOrder ConvertProformaToOrder(ILog log, SOPProforma proforma, SalesOrder salesOrder, out string message)
        {
            SOPOrder convertedSopOrder = null;
            SOPOrder createdSopOrder = null;
            message = null;

            ActiveLock activeLock = null;

            var trader = proforma.Customer;
            var onHold = trader.OnHold;
            // When ExceededCreditLimitPutOnHold is null it counts as false. Its negation is passed
            // to Confirm and Post.
            var contineAfterCredit = (salesOrder.ExceededCreditLimitPutOnHold ?? false);

            try
            {
                // The ActiveLock is held until the finally block disposes it, so the proforma
                // stays locked through conversion, confirmation and any rollback.
                activeLock = Application.Lock(proforma);

                // The hold is lifted only when the customer is on hold and the order asks for
                // something other than the AsSage behaviour. With no CustomerOnHoldProcess set,
                // Sage's own handling applies.
                if (onHold && salesOrder.CustomerOnHoldProcess.HasValue && salesOrder.CustomerOnHoldProcess.Value != CustomerOnHoldProcessEnum.AsSage)
                {
                    trader.OnHold = false;
                    
                    trader.Update();
                }

                // Creates the new order from the proforma. Later failures in this method may
                // cancel it again.
                createdSopOrder = proforma.ConvertToOrder(false);

                // Collects every warning type registered on createdSopOrder so the inner finally
                // can remove each of them, including the credit limit type that is added only on
                // retry.
                var removals = new List<Type>();

                try
                {
                    //Cannot save the order as one of these two warnings will pop up.
                    var deliveryDateIsInThePastException = typeof(DeliveryDateIsInThePastException);
                    Application.AllowableWarnings.Add(createdSopOrder, deliveryDateIsInThePastException);
                    removals.Add(deliveryDateIsInThePastException);

                    var deliveryDateIsEarlierThanOrderDateException = typeof(DeliveryDateIsEarlierThanOrderDateException);
                    Application.AllowableWarnings.Add(createdSopOrder, deliveryDateIsEarlierThanOrderDateException);
                    removals.Add(deliveryDateIsEarlierThanOrderDateException);

                    // Each date is copied only when the incoming order supplies it, so missing
                    // values keep whatever ConvertToOrder produced.
                    if (salesOrder != null)
                    {
                        GeneralHelper.SetValueIfNotNull(value => createdSopOrder.DocumentDate = value, salesOrder.SalesOrderDate);
                        GeneralHelper.SetValueIfNotNull(value => createdSopOrder.PromisedDeliveryDate = value, salesOrder.PromisedDeliveryDate);
                        GeneralHelper.SetValueIfNotNull(value => createdSopOrder.RequestedDeliveryDate = value, salesOrder.RequestedDeliveryDate);
                    }

                    // Confirm and Post are the equivalent of 
                    // Authorize for Credit 
                    // Confirm
                    // Save 
                    createdSopOrder.Confirm(true, !contineAfterCredit, true);

                    // And
                    // Post
                    // Equivalent of Post in Sage
                    createdSopOrder.Post(true, !contineAfterCredit);
                }
                catch (Ex20301Exception)
                {
                    // When Ex20301Exception is thrown, the type is registered as an allowable
                    // warning and Confirm and Post are called a second time with the same
                    // arguments. An exception during this retry reaches the outer catch blocks.
                    log.Warning($"The customer {proforma.Customer.Reference} associated with proforma {proforma.DocumentNo} has exceeded their credit limit.");
                    if (createdSopOrder != null)
                    {
                        var unitCreditLimit = typeof(Ex20301Exception);
                        Application.AllowableWarnings.Add(createdSopOrder, unitCreditLimit);
                        removals.Add(unitCreditLimit);

                        createdSopOrder.Confirm(true, !contineAfterCredit, true);
                        createdSopOrder.Post(true, !contineAfterCredit);
                    }
                }
                finally
                {
                    // Removes the allowable warnings registered above, so they only affect this
                    // conversion.
                    if (createdSopOrder != null)
                    {
                        foreach (var allowableWarningToRemove in removals)
                        {
                            Application.AllowableWarnings.Delete(createdSopOrder, allowableWarningToRemove);
                        }
                    }
                }
            }
            catch (CustomerHasExceededCreditLimitException exCustomerCreditLimit)
            {
                // This exception is only logged as a warning. message stays null, and finally
                // still returns createdSopOrder when it is not null.
                log.Warning(exCustomerCreditLimit.Message);
            }
            catch (Exception ex)
            {
                // For any other failure the message carries the proforma number and the exception
                // text, and the result is null unless the created order survives the rollback
                // below.
                convertedSopOrder = null;
                message = $"An error occurred while converting proforma with number #{proforma.DocumentNo} to an order: {ex.Message}";

                // A partly created order is cancelled only while the proforma is still
                // unconfirmed. Setting createdSopOrder to null after a successful cancel makes
                // finally return null. A failed cancel is swallowed, leaving createdSopOrder set
                // so finally returns it.
                if (createdSopOrder != null && proforma.DocumentStatus == DocumentStatusEnum.ordStatusUnconfirmed)
                {
                    try
                    {
                        Application.AllowableWarnings.Add(createdSopOrder, typeof(OrderHasBeenAllocatedException));
                        createdSopOrder.Cancel();
                        Application.AllowableWarnings.Delete(createdSopOrder, typeof(OrderHasBeenAllocatedException));
                        createdSopOrder = null;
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
                // Whatever order still exists at this point becomes the result, including after a
                // credit limit warning.
                if (createdSopOrder != null)
                    convertedSopOrder = createdSopOrder;

                // The hold flag is restored whenever the customer was originally on hold, whether
                // or not it was lifted above.
                if (onHold)
                {
                    proforma.Customer.OnHold = true;
                    proforma.Customer.Update();
                }

                activeLock?.Dispose();
            }

            return convertedSopOrder;
        }

        /// <summary>
        /// Builds a manual allocation adjustment for one order number and returns it with the order
        /// locked and its allocation lines populated. It returns null when Sage lists no order or
        /// no locked items. The caller owns a returned adjustment and must Unlock its
        /// LockingCoordinator and Dispose it. On any exception, including the lock failure thrown
        /// below, this method unlocks and disposes the adjustment itself before rethrowing.
        /// </summary>
        internal static SOPAllocationAdjustment PrepareForAllocation(string orderNumber)
        {
            var manualAllocation = new SOPAllocationAdjustment();
            try
            {
                // Setting the range's From and To to the same number restricts the manual
                // allocation to this one order.
                manualAllocation.OrderNumberFrom = orderNumber;
                manualAllocation.OrderNumberTo = orderNumber;
                // Clears any previously registered locks, so only the lock added below is
                // requested.
                manualAllocation.LockingCoordinator.Clear();

                manualAllocation.PopulateManualOrders();

                Sage.Accounting.Common.ConcurrencyLockKey concurrencyLockKey = null;
                Sage.Accounting.Common.ConcurrencyLock concurrencyLock = null;

                // No matching order means there is nothing to allocate, and the caller treats null
                // as that case.
                if (manualAllocation.OrderList == null || manualAllocation.OrderList.Count == 0)
                    return null;

                var sopAllocationView = manualAllocation.OrderList.First;
                // The key identifies the order by its database key under "SOPOrder". The field
                // values appended after it describe the locked row.
                concurrencyLockKey = new Sage.Accounting.Common.ConcurrencyLockKey("SOPOrder", sopAllocationView.SOPOrderReturnDbKey.ToString());
                concurrencyLock = manualAllocation.LockingCoordinator.CreateConcurrencyLock(concurrencyLockKey);
                concurrencyLock.AddFieldValue(sopAllocationView.DocumentNo);
                concurrencyLock.AddFieldValue(sopAllocationView.DocumentDate.ToShortDateString());
                concurrencyLock.AddFieldValue(sopAllocationView.CustomerReference);
                concurrencyLock.AddFieldValue(sopAllocationView.CustomerName);
                concurrencyLock.AddFieldValue(sopAllocationView.DocumentValue.ToString());

                // Lock must run after the lock is registered. AllEntriesAreLocked below reports
                // whether it succeeded.
                manualAllocation.LockingCoordinator.Lock();

                /* this extra 'if' check is necessary otherwise the unlocking in the code after is done entirely incorrectly resulting in the concurrency lock count (c_SOPConAll) not being decremented
                   as it should */
                if (manualAllocation.LockingCoordinator.AllEntriesAreLocked)
                {
                    // Allocation lines are loaded only after the lock is confirmed, so they are
                    // read while the order is held.
                    if (manualAllocation.LockingCoordinator.LockedItems.Count > 0)
                    {
                        manualAllocation.PopulateManualAllocations();
                        return manualAllocation;
                    }
                    else
                    {
                        return null;
                    }
                }

                // Reached only when the lock was refused. Throwing inside the try routes through
                // the catch, which unlocks and disposes before the exception leaves the method.
                throw new Exception($"Order could not be locked for allocation #{orderNumber}");
            }
            catch (Exception)
            {
                manualAllocation.LockingCoordinator.Unlock();
                manualAllocation.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Allocates stock on one order line by line and reports whether any line was posted. It
        /// returns true without doing anything when auto allocation is disabled, or when it is left
        /// to Sage and the SOP ledger does not allocate on order entry. It returns false when
        /// PrepareForAllocation yields no adjustment. Exceptions are not rethrown: the error is
        /// added to the current item, when known, and to the order, and the allocated flag reflects
        /// only the lines posted before the failure.
        /// </summary>
        internal static bool AutoAllocateStock(SalesOrder quaberiaSalesOrder, string orderNumber, SageSettingEnum autoAllocateStock,
            bool allowNegativeStock, TraceableSortType traceableSortType, ILog log)
        {
            var allocated = false;

            Item currentItem = null;

            var sopLedger = SOPLedgerFactory.Factory.Fetch();

            // For example, AsSage with AllocateStkOnOrderEntry off counts as success with nothing
            // allocated.
            if (autoAllocateStock == SageSettingEnum.Disabled
                || (autoAllocateStock == SageSettingEnum.AsSage
                    && !sopLedger.Setting.AllocateStkOnOrderEntry))
            {
                return true;
            }

            SOPAllocationAdjustment manualAllocation = null;

            try
            {
                manualAllocation = PrepareForAllocation(orderNumber);

                if (manualAllocation == null)
                    return false;

                manualAllocation.PopulateManualAllocations();

                foreach (AllocationManualLine sopManualAllocation in manualAllocation.ManualLines)
                {
                    foreach (SOPAllocationAdjustmentLine sopManualAllocationLine in sopManualAllocation
                        .AllocationAdjustmentLines)
                    {
                        // Both allocated-exceeds-available warning types are registered as
                        // allowable on each line before its quantity is changed.
                        Application.AllowableWarnings.Add(sopManualAllocationLine,
                            typeof(AllocatedQuantityExceedsAvailableQuantityDUPEException));

                        Application.AllowableWarnings.Add(sopManualAllocationLine,
                            typeof(AllocatedQuantityExceedsAvailableQuantityException));

                        // Back-to-back lines are left untouched by auto allocation.
                        if (sopManualAllocationLine.BackToBackStatus != BackToBackStatusEnum.None)
                            continue;
                        
                        var standardItemLine = sopManualAllocationLine.StandardItemLine;

                        // Matches the incoming order item by UniqueId against the Sage line's
                        // primary key. currentItem stays null when there is no incoming order or
                        // no match.
                        currentItem = quaberiaSalesOrder?.SalesOrderItems.FirstOrDefault(item => item.UniqueId == standardItemLine.PrimaryKey.DbValue.ToString());

                        // Get the available stock
                        var availableStock = sopManualAllocationLine.StandardItemLine.WarehouseItem.Holding.FreeStockAvailable + sopManualAllocationLine.Quantity;

                        // Start off with the amount required, capped at the available stock

                        var toAllocate = standardItemLine.LineQuantity;
                        // The stock available to this line includes what the line already holds.
                        // For example, with 3 free in the warehouse, 2 already allocated on the
                        // line and a line quantity of 10, availableStock is 5, so toAllocate is
                        // capped at 5.
                        if (toAllocate > availableStock)
                            toAllocate = availableStock;

                        // Traceable lines that allocate individual batches or serials take this
                        // branch. Every other line, traceable or not, uses the plain quantity
                        // branch below.
                        if (standardItemLine.TraceableType != TraceableTypeEnum.None
                            && standardItemLine.AllocateIndividualItems)
                        {
                            sopManualAllocationLine.Quantity = toAllocate;

                            // The quantity still free on the traceable adjustment is what Sage
                            // shows as activity minus what is already allocated.
                            var availableTraceableStock =
                                standardItemLine.TraceableAllocationAdjustment.ActivityQuantity -
                                standardItemLine.TraceableAllocationAdjustment.AllocatedQuantity;

                            var quantityToAllocate = standardItemLine.ToAllocateQuantity;

                            // Selections are rebuilt only when something is still to allocate,
                            // traceable stock is free, and the target differs from what is already
                            // allocated.
                            if (quantityToAllocate > 0
                                && availableTraceableStock > 0
                                && standardItemLine.ToAllocateQuantity != standardItemLine.TraceableAllocationAdjustment.AllocatedQuantity)
                            {
                                // First unset everything which has been set.
                                UnselectTraceableAdjustmentItems(standardItemLine.TraceableAllocationAdjustment.AdjustmentItems);

                                // When the incoming item names batches, each one is allocated from
                                // that identification number only. Without batches, the
                                // outstanding quantity is spread over the sorted traceable stock.
                                if (currentItem?.Batches?.BatchesProvided == true)
                                {
                                    foreach (Batch batch in currentItem.Batches.BatchCollection)
                                    {
                                        var quantity = batch.Quantity;
                                        var identificationNo = batch.IdentificationNo;

                                        // Any shortfall for a named batch aborts the whole order
                                        // through the catch below. Lines posted earlier stay
                                        // posted.
                                        var remainder = PopulateTraceableAdjustmentItemAllocations(standardItemLine, quantity, traceableSortType, identificationNo);
                                        if (remainder > 0)
                                        {
                                            throw new QuaberiaException($"An error occurred while attempting to auto allocate {standardItemLine.ItemCode} on order {orderNumber}, insufficient stock available for traceable item with identification no '{identificationNo}'; {remainder} more required to fulfil the batches specified on the input.");
                                        }
                                    }
                                }
                                else
                                {
                                    // Requests the difference between the target and the current
                                    // allocation. Any remainder returned here is ignored, so the
                                    // line may end up part allocated.
                                    PopulateTraceableAdjustmentItemAllocations(standardItemLine,
                                         standardItemLine.ToAllocateQuantity - standardItemLine.TraceableAllocationAdjustment.AllocatedQuantity,
                                         traceableSortType);
                                }
                            }
                            else if (standardItemLine.ToAllocateQuantity == 0
                                && standardItemLine.TraceableAllocationAdjustment.AllocatedQuantity > 0)
                            {
                                // There is nothing to allocate but something is already allocated, unselect and update the allocated items.
                                foreach (TraceableAdjustmentItem item in standardItemLine.TraceableAllocationAdjustment.AdjustmentItems)
                                {
                                    // Clears every selected batch or serial and writes the change
                                    // back to Sage immediately with Update.
                                    if (item.IsSelected)
                                    {
                                        item.IsSelected = false;
                                        item.Quantity = 0;
                                        item.Update();
                                    }
                                }
                            }

                            // The incoming item's batches are replaced by what Sage now has
                            // selected, so DespatchOrder can later despatch the same
                            // identification numbers.
                            if (currentItem != null)
                            {
                                currentItem.Batches.BatchCollection = null;
                                currentItem.Batches.BatchCollection = new BatchCollection();
                                // Sync with sage that which has been allocated
                                foreach (TraceableAdjustmentItem item in standardItemLine.TraceableAllocationAdjustment.AdjustmentItems)
                                {
                                    if (item.IsSelected)
                                    {
                                        currentItem.Batches.BatchCollection.Add(new Batch
                                        {
                                            IdentificationNo = item.IdentificationNo,
                                            Type = standardItemLine.TraceableType == TraceableTypeEnum.Serial
                                                 ? WeltaFen.Objects.TraceableTypeEnum.Serial
                                                 : WeltaFen.Objects.TraceableTypeEnum.Batch,
                                            QuantityAllocated = item.Quantity,
                                        });
                                    }
                                }
                            }
                            
                            // Save the allocated quantity
                            sopManualAllocationLine.Post();

                            // The flag is set per posted line, so one posted line is enough for
                            // the method to return true.
                            allocated = true;
                        }
                        else
                        {
                            // Lines with nothing outstanding are not posted and do not set the
                            // allocated flag.
                            if (sopManualAllocationLine.OutstandingQuantity > 0)
                            {
                                // Negative stock is used only when the caller allows it and the
                                // item's product group permits negative levels.
                                var negativeStock = (allowNegativeStock
                                                     && sopManualAllocationLine.StandardItemLine.Item.ProductGroup.CanItemLevelsGoNegative);

                                if (!negativeStock)
                                {
                                    // A toAllocate of zero or less, which happens when free stock
                                    // is at or below zero, sets the line's allocation to 0.
                                    if (toAllocate > 0)
                                    {
                                        sopManualAllocationLine.Quantity = toAllocate;
                                    }
                                    else
                                    {
                                        sopManualAllocationLine.Quantity = 0;
                                    }
                                }
                                else if (negativeStock)
                                {
                                    // With negative stock allowed, the full outstanding quantity
                                    // is allocated whatever the free stock is.
                                    sopManualAllocationLine.Quantity = sopManualAllocationLine.OutstandingQuantity;
                                }

                                sopManualAllocationLine.Post();

                                allocated = true;
                            }
                        }

                        // Resetting currentItem after each line means the catch blames a specific
                        // item only when the failure happens while that item's line is being
                        // processed.
                        currentItem = null;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are added to the item when one was being processed, and also to the
                // order.
                if (currentItem != null)
                {
                    log.Error($"Failed to allocate the '{currentItem.Sku}' item on sales order {orderNumber}", ex);

                    currentItem.Errors.Add(new Error
                    {
                        Name = "Allocation",
                        Description = ex.Message,
                    });
                }
                else
                {
                    log.Error($"Failed to allocate sales order {orderNumber}", ex);
                }

                if (quaberiaSalesOrder != null)
                {
                    quaberiaSalesOrder.Errors.Add(new Error
                    {
                        Name = "Allocation",
                        Description = ex.Message,
                    });
                }
            }
            finally
            {
                // The lock is released and the adjustment disposed on every path that reached
                // PrepareForAllocation successfully.
                if (manualAllocation != null)
                {
                    manualAllocation.LockingCoordinator.Unlock();
                    manualAllocation.Dispose();
                }
            }

            return allocated;
        }

        /// <summary>
        /// Clears quantity and selection on each traceable entry in memory. The callers then select
        /// afresh and post, or let the change go with the coordinator.
        /// </summary>
        private static void UnselectTraceableAdjustmentItems(ITraceableItems traceableItems)
        {
            // First unset everything which has been set.
            foreach (TraceableAdjustmentItem item in traceableItems)
            {
                item.Quantity = 0;
                item.IsSelected = false;
            }
        }

        /// <summary>
        /// Greedily selects traceable stock in the order given by SortTraceableItems until
        /// traceableQty is covered, and returns how much could not be placed. When
        /// traceableIdentificationNo is given, only entries with that identification, ignoring
        /// case, are eligible. Entries that are already selected, not selectable or have nothing
        /// available are skipped.
        /// </summary>
        internal static decimal PopulateTraceableAdjustmentItemAllocations(SOPStandardItemLine standardItemLine,
                  decimal traceableQty,
                  TraceableSortType traceableSortType, string traceableIdentificationNo = null)
        {
            decimal quantityOutstanding = traceableQty;

            bool saleFromSingleBatchOnly = standardItemLine.SaleFromSingleBatch;

            var sortedTraceableItems = SortTraceableItems(standardItemLine.TraceableAllocationAdjustment.AdjustmentItems, traceableSortType);

            foreach (TraceableAdjustmentItem traceableItem in sortedTraceableItems)
            {
                var holding = 0M;

                // An eligible entry offers its whole AvailableQuantity. Ineligible entries leave
                // holding at 0 and contribute nothing.
                if (traceableItem.Selectable
                    && !traceableItem.IsSelected
                    && traceableItem.AvailableQuantity > 0
                    && (traceableIdentificationNo == null || (traceableIdentificationNo != null && traceableIdentificationNo.Equals(traceableItem.IdentificationNo, StringComparison.CurrentCultureIgnoreCase))))
                {
                        holding = traceableItem.AvailableQuantity;
                }

                // With SaleFromSingleBatch, an entry is used only if it alone covers the full
                // requested traceableQty. For example, with 10 requested and entries of 4 and 8,
                // neither qualifies and 10 is returned. Without that setting, 4 is taken, then 8
                // is trimmed to the remaining 6, and the result is 0.
                if (holding > 0 && (!saleFromSingleBatchOnly || holding >= traceableQty))
                {
                    if (holding > quantityOutstanding)
                        holding = quantityOutstanding;

                    traceableItem.IsSelected = true;
                    traceableItem.Quantity = holding;

                    quantityOutstanding -= holding;
                }

                // Stops as soon as the request is fully covered, so later entries keep their
                // selections.
                if (quantityOutstanding == 0)
                {
                    break;
                }
            }

            return quantityOutstanding;
        }

        /// <summary>
        /// Despatches, or receives for returns, everything available on one order. Traceable lines
        /// use the batches recorded on the incoming item when they are provided. Afterwards the
        /// incoming item's batches are rewritten from Sage. It returns true after posting, and also
        /// when there is nothing to despatch or the order still awaits acknowledgement. It returns
        /// false on a lock failure or an exception, which is logged.
        /// </summary>
        public static bool DespatchOrder(ILog log, SalesOrder quaberiaSalesOrder, SOPOrderReturn order, TraceableSortType traceableSortType)
        {
            var success = false;

            SOPDespatchReceiptAdjustment despatchReceiptAdjustment = null;
            try
            {
                // An order whose acknowledgement is required but not yet printed is skipped with a
                // warning, and this overload still reports success.
                if (order is SOPOrder && ((SOPOrder)order).SOPLedger.Setting.PrintOrderAcknowledges
                    && order.DocumentPrintStatus == DocumentPrintStatusEnum.prnNotPrinted)
                {
                    log.Warning($"Order #{order.DocumentNo} has not been acknowledged.");
                    return true;
                }

                despatchReceiptAdjustment = new SOPDespatchReceiptAdjustment();
                // DoDespatches is true only for a SOPOrder, so other documents, such as returns,
                // are processed as receipts.
                despatchReceiptAdjustment.DoDespatches = order is SOPOrder;
                despatchReceiptAdjustment.DoConfirmationOnly = false;
                despatchReceiptAdjustment.OrderReturnNoFrom = despatchReceiptAdjustment.OrderReturnNoTo = order.DocumentNo;

                // This first population only finds the order's key and header values for the
                // concurrency lock. The list is populated again once the lock is held.
                despatchReceiptAdjustment.PopulateDespatchReceipts();

                if (!(despatchReceiptAdjustment.DespatchReceiptItems.IsEmpty))
                {
                    // The lock key and field values come from the first despatch row, which with a
                    // single-number range belongs to this order.
                    ConcurrencyLockKey concurrencyLockKey = new ConcurrencyLockKey("SOPOrder",
                        despatchReceiptAdjustment.DespatchReceiptItems.First.SOPOrderReturnDbKey.ToString());

                    ConcurrencyLock concurrencyLock = despatchReceiptAdjustment.LockingCoordinator.CreateConcurrencyLock(
                        concurrencyLockKey);
                    concurrencyLock.AddFieldValue(despatchReceiptAdjustment.DespatchReceiptItems.First.OrderReturnNo);
                    concurrencyLock.AddFieldValue(despatchReceiptAdjustment.DespatchReceiptItems.First.DocumentDate.ToShortDateString());
                    concurrencyLock.AddFieldValue(despatchReceiptAdjustment.DespatchReceiptItems.First.CustomerReference);
                    concurrencyLock.AddFieldValue(despatchReceiptAdjustment.DespatchReceiptItems.First.CustomerName);
                    concurrencyLock.AddFieldValue(despatchReceiptAdjustment.DespatchReceiptItems.First.DocumentValue.ToString());

                    despatchReceiptAdjustment.LockingCoordinator.Lock();

                    if (despatchReceiptAdjustment.LockingCoordinator.AllEntriesAreLocked)
                    {
                        // Re-populates under the lock so the quantities despatched are the ones
                        // current while the order is held.
                        despatchReceiptAdjustment.PopulateDespatchReceipts();

                        if (!(despatchReceiptAdjustment.DespatchReceiptItems.IsEmpty))
                        {
                            foreach (SOPDespatchReceiptItem item in despatchReceiptAdjustment.DespatchReceiptItems)
                            {
                                // Skip any backtoback items
                                if (item.BackToBackStatus != BackToBackStatusEnum.None)
                                    continue;

                                if (item.StandardItemLine != null)
                                {
                                    // Matches the incoming item by UniqueId against the Sage line
                                    // key. A null quaberiaItem means no batches are used or synced
                                    // for this line.
                                    var quaberiaItem = quaberiaSalesOrder?.SalesOrderItems.FirstOrDefault(zi => zi.UniqueId == item.StandardItemLine.PrimaryKey.DbValue.ToString());

                                    // Each line is set to despatch everything Sage reports as
                                    // available before any traceable selection is made.
                                    item.Quantity = item.AvailableForDespatch;

                                    if (item.StandardItemLine.TraceableType != TraceableTypeEnum.None)
                                    {
                                        // Selections are rebuilt only when the traceable total
                                        // differs from the line quantity. Otherwise Sage's
                                        // existing selection is kept.
                                        if (item.Quantity != item.TraceableAdjustment.TraceableItemsTotalQuantity)
                                        {
                                            // First unset everything which has been set
                                            UnselectTraceableAdjustmentItems(item.TraceableAdjustment.AdjustmentItems);

                                            if (quaberiaItem?.Batches?.BatchesProvided == true)
                                            {
                                                foreach (Batch batch in quaberiaItem.Batches.BatchCollection)
                                                {
                                                    // Uses QuantityAllocated, which AutoAllocateStock
                                                    // writes into the batches, as the amount to despatch
                                                    // from each identification number.
                                                    var quantity = batch.QuantityAllocated;
                                                    var identificationNo = batch.IdentificationNo;

                                                    var remainder = PopulateTraceableAdjustmentItemDespatches(item,
                                                            quantity,
                                                            traceableSortType, identificationNo);
                                                    if (remainder > 0)
                                                    {
                                                        throw new QuaberiaException($"An error occurred while attempting to auto despatch {item.StandardItemLine.ItemCode} on order {item.StandardItemLine.SOPOrderReturn.DocumentNo}, insufficient stock available for traceable item with identification no '{identificationNo}'; {remainder} more required to fulfil the batches specified on the input.");
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Without named batches, the stock is spread over
                                                // sorted traceable entries and the line is reduced
                                                // by any shortfall. For example, 10 available with
                                                // only 7 selectable leaves a remainder of 3, so the
                                                // line despatches 7.
                                                var remainder = PopulateTraceableAdjustmentItemDespatches(item,
                                                    item.Quantity, traceableSortType);

                                                if (remainder > 0)
                                                {
                                                    item.Quantity -= remainder;
                                                }
                                            }
                                        }

                                        if (quaberiaItem != null)
                                        {
                                            // Rebuilds the incoming item's batches to mirror Sage
                                            // after selection, recording what is despatched now
                                            // and what stays allocated elsewhere.
                                            quaberiaItem.Batches.BatchCollection = null;
                                            quaberiaItem.Batches.BatchCollection = new BatchCollection();
                                            // Sync with sage that which has been despatched
                                            foreach (TraceableAdjustmentItem traceableAdjustmentItem in item.TraceableAdjustment.AdjustmentItems)
                                            {
                                                var quantityAllocated = 0M;
                                                var quantityDespatched = 0M;

                                                // When the item has been allocated and sold to someone else, record all of the other allocations
                                                if (traceableAdjustmentItem.AllocatedToWho == SerialNoAllocatedToWhoEnum.AllocatedElsewhereForSOP 
                                                    && traceableAdjustmentItem.AllocatedQuantity > 0)
                                                {
                                                    // For entries allocated to another SOP order, only
                                                    // the part not despatched here is recorded. For
                                                    // example, 5 allocated with 2 selected records 3 as
                                                    // allocated.
                                                    quantityAllocated = traceableAdjustmentItem.AllocatedQuantity - traceableAdjustmentItem.Quantity;
                                                }

                                                // Only record the item when there's something despatched
                                                if (traceableAdjustmentItem.IsSelected && traceableAdjustmentItem.Quantity > 0)
                                                {
                                                    // Only selected entries with a positive quantity
                                                    // count as despatched.
                                                    quantityDespatched = traceableAdjustmentItem.Quantity;
                                                }

                                                // Only add if there's something setup
                                                if (quantityAllocated > 0 || quantityDespatched > 0)
                                                {
                                                    quaberiaItem.Batches.BatchCollection.Add(new Batch
                                                    {
                                                        IdentificationNo = traceableAdjustmentItem.IdentificationNo,
                                                        Type = item.TraceableType == TraceableTypeEnum.Serial
                                                             ? WeltaFen.Objects.TraceableTypeEnum.Serial
                                                             : WeltaFen.Objects.TraceableTypeEnum.Batch,
                                                        QuantityAllocated = quantityAllocated,
                                                        QuantityDespatched = quantityDespatched,
                                                    });
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // A single Post commits every line's quantity and traceable selection
                            // together.
                            despatchReceiptAdjustment.Post();
                            success = true;
                        }
                        else
                        {
                            // An empty list after locking counts as success here, as does the
                            // unlocked empty case below.
                            log.Warning($"There are no items to despatch / receive for order #{order.DocumentNo}");
                            success = true;
                        }
                    }
                    else
                    {
                        log.Warning($"Could not lock order #{order.DocumentNo} for despatch / receive");
                    }

                    // Unlock runs on both the locked and unlocked paths. On an exception it is
                    // skipped here and runs in the catch below instead.
                    despatchReceiptAdjustment.LockingCoordinator.Unlock();
                }
                else
                {
                    log.Warning($"There are no items to despatch / receive for order #{order.DocumentNo}");
                    success = true;
                }
            }
            catch (Exception ex)
            {
                // The error is logged with the order number, pending changes are discarded, and
                // the lock is released before finally disposes the adjustment.
                log.Error(new Exception($"Failed to despatch / receive order #{order.DocumentNo}", ex));
                despatchReceiptAdjustment?.DiscardChanges();
                despatchReceiptAdjustment?.LockingCoordinator.Unlock();
            }
            finally
            {
                // Disposed on every path, including the early return for unacknowledged orders.
                if (despatchReceiptAdjustment != null)
                {
                    despatchReceiptAdjustment.Dispose();
                    despatchReceiptAdjustment = null;
                }
            }
            return success;
        }

        /// <summary>
        /// Works like PopulateTraceableAdjustmentItemAllocations for despatch rows, but has no
        /// single-batch rule and returns the uncovered quantity. An entry offers its
        /// AllocatedQuantity when the stock ledger allocates individual items, and its
        /// AvailableQuantity otherwise.
        /// </summary>
        internal static decimal PopulateTraceableAdjustmentItemDespatches(SOPDespatchReceiptItem despatchReceiptItem,
            decimal traceableQty,
            TraceableSortType traceableSortType, string traceableIdentificationNo = null)
        {
            decimal quantityOutstanding = traceableQty;

            var sortedTraceableItems = SortTraceableItems(despatchReceiptItem.TraceableAdjustment.AdjustmentItems,
                traceableSortType);

            foreach (TraceableAdjustmentItem item in sortedTraceableItems)
            {
                var holding = 0M;

                if (item.Selectable
                    && !item.IsSelected
                    && item.AvailableQuantity > 0
                    && (traceableIdentificationNo == null || (traceableIdentificationNo != null && traceableIdentificationNo.Equals(item.IdentificationNo, StringComparison.CurrentCultureIgnoreCase))))
                {
                    // An entry must still have AvailableQuantity above 0 to be eligible, even when
                    // its AllocatedQuantity is what gets offered.
                    holding = item.StockItem.StockLedger.Setting.AllocateIndividualItems
                         ? item.AllocatedQuantity
                         : item.AvailableQuantity;
                }

                // Any positive holding is used, trimmed to what is still outstanding.
                if (holding > 0)
                {
                    if (holding > quantityOutstanding)
                        holding = quantityOutstanding;

                    item.IsSelected = true;
                    item.Quantity = holding;

                    quantityOutstanding -= holding;
                }

                if (quantityOutstanding == 0)
                {
                    break;
                }
            }

            return quantityOutstanding;
        }

        /// <summary>
        /// Copies the traceable entries into a list and orders it by sell-by or use-by date when
        /// that sort type is requested and the stock item records that date. In every other case
        /// the list keeps the collection's own order.
        /// </summary>
        internal static List<TraceableAdjustmentItem> SortTraceableItems(ITraceableItems traceableItems,
                                                                 TraceableSortType traceableSortType)
        {
            var sortedTraceableItems = traceableItems.Cast<TraceableAdjustmentItem>().ToList();

            // A sell-by sort on an item without sell-by dates falls through unchanged rather than
            // being sorted by an empty date.
            if ((traceableSortType == TraceableSortType.SellByAscending || traceableSortType == TraceableSortType.SellByDescending)
                && traceableItems.Adjustment.StockItem.UsesSellByDate)
            {
                if (traceableSortType == TraceableSortType.SellByAscending)
                {
                    sortedTraceableItems = sortedTraceableItems.OrderBy(a => a.SellByDate).ToList();
                }
                else
                {
                    sortedTraceableItems = sortedTraceableItems.OrderByDescending(a => a.SellByDate)
                                                               .ToList();
                }
            }

            // The two date checks are exclusive by sort type, so at most one ordering is applied.
            if ((traceableSortType == TraceableSortType.UseByAscending || traceableSortType == TraceableSortType.UseByDescending)
                && traceableItems.Adjustment.StockItem.UsesUseByDate)
            {
                if (traceableSortType == TraceableSortType.UseByAscending)
                {
                    sortedTraceableItems = sortedTraceableItems.OrderBy(a => a.UseByDate)
                                                               .ToList();
                }
                else
                {
                    sortedTraceableItems = sortedTraceableItems.OrderByDescending(a => a.UseByDate)
                                                               .ToList();
                }
            }

            return sortedTraceableItems;
        }

        /// <summary>
        /// Prints the picking list for one order that has not yet been printed and marks it as
        /// printed. It returns true only after the report runs. It returns false when no list is
        /// needed, when the report cannot be created, or on an exception.
        /// </summary>
        internal static bool PrintPickingList(ILog log, SOPOrderReturn order)
        {
            bool success = false;

            SOPPrintPickingListCoordinator sopPrintPickingListCoordinator = null;
            ActiveLock orderLock = null;

            try
            {
                sopPrintPickingListCoordinator = new SOPPrintPickingListCoordinator();
                sopPrintPickingListCoordinator.ClearCriteria();
                // PrintOnlyPrevUnprinted limits the coordinator to unprinted lists. It also makes
                // the print status criterion below select status 0 only.
                sopPrintPickingListCoordinator.PrintOnlyPrevUnprinted = true;

                // The order stays locked until finally, across populating, running the report and
                // updating the print status.
                orderLock = Application.Lock(order);

                // A single-number range restricts the picking list to this order.
                sopPrintPickingListCoordinator.OrderNumberFrom = sopPrintPickingListCoordinator.OrderNumberTo =
                    order.DocumentNo;

                sopPrintPickingListCoordinator.PrintPickingLists();

                if (!sopPrintPickingListCoordinator.PickingListItems.IsEmpty)
                {
                    Report report = null;
                    try
                    {
                        // A failure to create the report is swallowed. The method then returns
                        // false without logging, and the print status is left unchanged.
                        report = Application.ReportingService.CreateReport();
                    }
                    catch (Exception)
                    {

                    }
                    if (report != null)
                    {
                        Criteria criteria = report.Criteria;

                        Criterion criterion = null;

                        // The criteria restrict the report to this order number. The entries that
                        // are only named, with no bounds, carry no limit.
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
                        // With only previously unprinted lists wanted, the print status criterion
                        // is pinned to the range 0 to 0.
                        if (sopPrintPickingListCoordinator.PrintOnlyPrevUnprinted)
                        {
                            criterion.Low = 0;
                            criterion.High = 0;
                        }

                        criterion = criteria.Add();
                        criterion.Name = "DocumentDate";

                        criterion = criteria.Add();
                        criterion.Name = "PromisedDeliveryDate";

                        criterion = criteria.Add();
                        criterion.Name = "WarehouseName";

                        criterion = criteria.Add();
                        criterion.Name = "ItemCode";

                        // The report output goes back to the calling application rather than to a
                        // printer or file chosen here.
                        report.OutputMode = OutputModeEnum.RetToFrontEndApp;
                        report.FileName = @"SOP\Picking List.report";
                        report.Run();
                        
                        log.Debug($"Successfully printed picking list for order with document no {order.DocumentNo}", LogLevelEnum.Task);

                        // The print status is updated only after the report ran, so a failed run
                        // leaves the list still unprinted.
                        sopPrintPickingListCoordinator.UpdatePrintStatus();

                        success = true;
                    }
                }
                else
                {
                    // An empty picking list means nothing needs picking. This is logged as a
                    // warning and the result is false.
                    log.Warning($"Order #{order.DocumentNo} does not require picking");
                }
            }
            catch (Exception ex)
            {
                // The null check on log applies only in this catch, and the order number is logged
                // before the exception.
                if (log != null)
                {
                    log.Error($"Failed to print picking list for order #{order.DocumentNo}");
                    log.Error(ex);
                }

                success = false;
            }
            finally
            {
                // The order lock and the coordinator are released on every path.
                if (orderLock != null)
                {
                    orderLock.Dispose();
                    orderLock = null;
                }

                if (sopPrintPickingListCoordinator != null)
                {
                    sopPrintPickingListCoordinator.Dispose();
                    sopPrintPickingListCoordinator = null;
                }
            }

            return success;
        }

        /// <summary>
        /// Prints the invoice or credit for a single document through PrintInvoices. The invoice
        /// date is taken from the incoming order when it has one. Otherwise today's date is used
        /// and written back to the order. Documents of type Order print invoices, and all others
        /// print credit notes.
        /// </summary>
        internal static bool PrintInvoice(ILog log, SOPOrderReturn order, SalesOrder quaberiaOrder = null)
        {
            var invoiceCreditDate = DateTime.Today;

            if (quaberiaOrder != null)
            {
                if (quaberiaOrder.InvoiceDate.HasValue)
                {
                    invoiceCreditDate = quaberiaOrder.InvoiceDate.Value.Date;
                }
                else
                {
                    quaberiaOrder.InvoiceDate = invoiceCreditDate;
                }
            }

            // The incoming order is wrapped in an array even when it is null, because
            // PrintInvoices skips null orders when recording errors.
            var success = PrintInvoices(log, new List<string> { order.DocumentNo }, order.DocumentType == SOPDocumentTypeEnum.Order, invoiceCreditDate, false, new[] { quaberiaOrder });

            return success;
        }

        /// <summary>
        /// Prints invoices, or credits when isOrder is false, for a set of document numbers in one
        /// coordinator run. It returns true for an empty or null set. Otherwise it returns true
        /// only when prepared items were found under a full lock. A lock failure returns false
        /// without a log entry. On an exception, the error is added to each supplied order and
        /// logged.
        /// </summary>
        internal static bool PrintInvoices(ILog log, IEnumerable<string> documentNumbers, bool isOrder, DateTime invoiceCreditDate, bool consolidateDifferingAddresses, IEnumerable<SalesOrder> quaberiaOrders = null)
        {
            bool success = false;

            SOPPrintInvCredCoordinator sopPrintInvoiceCredits = null;

            if (documentNumbers == null
                || documentNumbers.Count() == 0)
                return true;

            var orderedNos = documentNumbers.ToList();
            // The numbers are sorted as strings to form a From and To range. For example, "0005",
            // "0002" and "0009" give the range 0002 to 0009. Any other document inside that range
            // is excluded by the Contains check below.
            orderedNos.Sort();

            var from = orderedNos.First();
            var to = orderedNos.Last();

            var type = isOrder ? "sales order" : "sales return";
            var extension = orderedNos.Count == 1 ? string.Empty : "s";

            // Builds the log text from the document kind, a plural "s" when more than one number
            // is given, and the joined numbers.
            var description = string.Concat(type, extension, " ", orderedNos.ToArray().FriendlyJoin());

            try
            {
                sopPrintInvoiceCredits = new SOPPrintInvCredCoordinator();
                sopPrintInvoiceCredits.ClearCriteria();

                sopPrintInvoiceCredits.DoPrintInvoices = isOrder;
                sopPrintInvoiceCredits.OrderNumberFrom = from;
                sopPrintInvoiceCredits.OrderNumberTo = to;
                sopPrintInvoiceCredits.Destination = DestinationEnum.FrontEndApp;
                sopPrintInvoiceCredits.ConsolidateDifferingAddresses = consolidateDifferingAddresses;
                sopPrintInvoiceCredits.InvoiceCreditDate = invoiceCreditDate;

                // ApplyFilters fills FilteredOrderList from the criteria set above, and the locks
                // are then built from that list.
                sopPrintInvoiceCredits.ApplyFilters();

                if (!sopPrintInvoiceCredits.FilteredOrderList.IsEmpty)
                {
                    foreach (SOPOrderItem sopOrder in sopPrintInvoiceCredits.FilteredOrderList)
                    {
                        // Documents in the range that were not requested are skipped and never
                        // locked.
                        if (!documentNumbers.Contains(sopOrder.DocumentNo))
                            continue;

                        // Each requested document gets its own concurrency lock, so a single
                        // refused lock blocks the whole batch through AllEntriesAreLocked.
                        ConcurrencyLockKey concurrencyLockKey =
                            new ConcurrencyLockKey("SOPOrder", sopOrder.SOPOrderReturn.ToString());

                        ConcurrencyLock concurrencyLock =
                            sopPrintInvoiceCredits.LockingCoordinator.CreateConcurrencyLock(concurrencyLockKey);
                        concurrencyLock.AddFieldValue(sopOrder.DocumentNo);
                        concurrencyLock.AddFieldValue(sopOrder.DocumentDate.ToShortDateString());
                        concurrencyLock.AddFieldValue(sopOrder.AccountReference);
                        concurrencyLock.AddFieldValue(sopOrder.AccountName);
                        concurrencyLock.AddFieldValue(sopOrder.DocumentValue.ToString());
                    }

                    sopPrintInvoiceCredits.LockingCoordinator.Lock();

                    if (sopPrintInvoiceCredits.LockingCoordinator.AllEntriesAreLocked)
                    {
                        // Prepares the invoice or credit records. The prepared items are grouped
                        // by layout below.
                        sopPrintInvoiceCredits.PrepareInvoiceCreditsToPrint(false);
                        if (!sopPrintInvoiceCredits.PreparedItems.IsEmpty)
                        {
                            // One report runs per document layout version, covering only the
                            // prepared items that use that layout. Layouts with no items are
                            // skipped.
                            foreach (SYSDocumentLayoutVersion layout in new SYSDocumentLayoutVersions())
                            {
                                var layoutComplete = false;

                                Report report = Application.ReportingService.CreateReport();

                                Criteria criteria = report.Criteria;
                                Criterion criterion = criteria.Add();
                                criterion.Name = "UseAlternativeLayout";

                                criterion = criteria.Add();
                                criterion.Name = "Key_SOPInvoiceCredits_SOPInvoiceCreditID";

                                var invoiceCreditIDs = new List<object>();

                                foreach (SOPInvCredPreparedItem item in sopPrintInvoiceCredits.PreparedItems)
                                {
                                    // Items are filtered by layout version ID, so each prepared
                                    // item is printed with its own layout.
                                    if (item.SYSDocumentLayoutVersionID != layout.SYSDocumentLayoutVersionID)
                                        continue;

                                    invoiceCreditIDs.Add(item.InvoiceCreditID);

                                    layoutComplete = true;
                                }

                                if (layoutComplete)
                                {
                                    criterion.Values = invoiceCreditIDs.ToArray();

                                    // The report file name is "#" followed by the layout's Layout
                                    // value.
                                    report.FileName = @"#" + layout.Layout;
                                    report.OutputMode = OutputModeEnum.RetToFrontEndApp;

                                    report.Run();
                                }
                            }

                            // Success is set once prepared items exist, even if none of them
                            // matched a listed layout.
                            success = true;
                        }
                        else
                        {
                            log.Warning($"There are no items that require an invoice to be printed on {description}");
                        }
                    }
                }
                else
                {
                    log.Warning($"An invoice is not required to be printed for {description}");
                }
            }
            catch (Exception ex)
            {
                // The error is recorded on every non-null supplied order, using the exception's
                // Source as its name.
                if (quaberiaOrders != null && quaberiaOrders.Count() > 0)
                {
                    foreach (var quaberiaOrder in quaberiaOrders)
                    {
                        if (quaberiaOrder == null)
                            continue;

                        quaberiaOrder.Errors.Add(new Error(ex.Source, ex.Message));
                    }
                }

                log.Error($"Failed to print an invoice for {description}", ex);
            }
            finally
            {
                // Unlocks whenever a coordinator exists, then disposes it, on every path.
                if (sopPrintInvoiceCredits?.LockingCoordinator != null)
                {
                    sopPrintInvoiceCredits.LockingCoordinator.Unlock();
                }

                if (sopPrintInvoiceCredits != null)
                {
                    sopPrintInvoiceCredits.Dispose();
                    sopPrintInvoiceCredits = null;
                }
            }

            return success;
        }

        /// <summary>
        /// Posts the printed invoice or credit for one document. It returns true only when the post
        /// ran under a lock and produced items. Failures are not thrown: they become an error on
        /// the incoming order with an error log entry, or just a warning log entry when no order is
        /// given.
        /// </summary>
        internal static bool PostInvoice(ILog log, SOPOrderReturn order, SalesOrder quaberiaOrder = null)
        {
            bool success = false;
            SOPPostInvCredCoordinator sopPostInvoiceCredits = null;
            var errorMessage = default(string);

            try
            {
                sopPostInvoiceCredits = new SOPPostInvCredCoordinator();
                // Orders post invoices and all other document types post credits.
                sopPostInvoiceCredits.SelectorType = order.DocumentType == SOPDocumentTypeEnum.Order ? SOPPostInvCredSelectorTypeEnum.Invoice : SOPPostInvCredSelectorTypeEnum.Credit;

                sopPostInvoiceCredits.SingleDocumentNo = order.DocumentNo;
                sopPostInvoiceCredits.PopulateOrderList();

                // Lock follows PopulateOrderList, which supplies what is locked.
                sopPostInvoiceCredits.LockingCoordinator.Lock();

                if (sopPostInvoiceCredits.LockingCoordinator.AllEntriesAreLocked)
                {
                    sopPostInvoiceCredits.PopulateInvoiceCreditItems();
                    // The item list is checked after posting, so "no items to post" means the post
                    // ran over an empty list.
                    sopPostInvoiceCredits.PostInvoiceCredits();

                    if (!sopPostInvoiceCredits.InvoiceCreditItems.IsEmpty)
                    {
                        success = true;
                    }
                    else
                    {
                        errorMessage = $"No items to post for order #{order.DocumentNo}";
                    }
                }
                else
                {
                    errorMessage = $"Could not lock order #{order.DocumentNo} for invoice post";
                }

                // Unlocks on the normal path. The catch unlocks on the exception path, and finally
                // disposes.
                sopPostInvoiceCredits.LockingCoordinator.Unlock();
            }
            catch (Exception ex)
            {
                // The exception text is kept in the message that is recorded after finally, not
                // logged here.
                errorMessage = $"Failed to post invoice for order #{order.DocumentNo}: {ex.Message}";
                sopPostInvoiceCredits?.LockingCoordinator.Unlock();
            }
            finally
            {
                if (sopPostInvoiceCredits != null)
                {
                    sopPostInvoiceCredits.Dispose();
                    sopPostInvoiceCredits = null;
                }
            }

            // errorMessage is set on each path that leaves success false, so the recorded error
            // always has text.
            if (!success)
            {
                if (quaberiaOrder != null)
                {
                    quaberiaOrder.Errors.Add(new Error("Post Invoice", errorMessage));
                    log.Error(errorMessage);
                }
                else
                {
                    log.Warning(errorMessage);
                }
            }

            return success;
        }

        /// <summary>
        /// Despatches one order using traceable selections from allocationBatches. The dictionary
        /// is keyed by each order line's database key as a string and gives the batches to use for
        /// that line. Non-traceable lines are posted with the quantities Sage populated. Unlike the
        /// other overload, this one returns false for an unacknowledged order and when there is
        /// nothing to despatch.
        /// </summary>
        public static bool DespatchOrder(ILog log, SOPOrderReturn order, Dictionary<string, BatchCollection> allocationBatches)
        {
            var success = false;
            SOPDespatchReceiptAdjustment despatchReceiptAdjustment = null;

            try
            {
                // An unacknowledged order is skipped with a warning, and here the result is false.
                if (order is SOPOrder && ((SOPOrder)order).SOPLedger.Setting.PrintOrderAcknowledges
                    && order.DocumentPrintStatus == DocumentPrintStatusEnum.prnNotPrinted)
                {
                    log.Warning($"Order #{order.DocumentNo} has not been acknowedged.");
                    return false;
                }

                despatchReceiptAdjustment = new SOPDespatchReceiptAdjustment();
                despatchReceiptAdjustment.DoDespatches = order is SOPOrder;
                despatchReceiptAdjustment.DoConfirmationOnly = false;
                despatchReceiptAdjustment.OrderReturnNoFrom = despatchReceiptAdjustment.OrderReturnNoTo = order.DocumentNo;

                // As in the other overload, the first population only supplies the lock key. The
                // rows are populated again once the lock is held.
                despatchReceiptAdjustment.PopulateDespatchReceipts();

                if (!(despatchReceiptAdjustment.DespatchReceiptItems.IsEmpty))
                {
                    ConcurrencyLockKey concurrencyLockKey = new ConcurrencyLockKey("SOPOrder", despatchReceiptAdjustment.DespatchReceiptItems.First.SOPOrderReturnDbKey.ToString());
                    ConcurrencyLock concurrencyLock = despatchReceiptAdjustment.LockingCoordinator.CreateConcurrencyLock(concurrencyLockKey);
                    concurrencyLock.AddFieldValue(despatchReceiptAdjustment.DespatchReceiptItems.First.OrderReturnNo);
                    concurrencyLock.AddFieldValue(despatchReceiptAdjustment.DespatchReceiptItems.First.DocumentDate.ToShortDateString());
                    concurrencyLock.AddFieldValue(despatchReceiptAdjustment.DespatchReceiptItems.First.CustomerReference);
                    concurrencyLock.AddFieldValue(despatchReceiptAdjustment.DespatchReceiptItems.First.CustomerName);
                    concurrencyLock.AddFieldValue(despatchReceiptAdjustment.DespatchReceiptItems.First.DocumentValue.ToString());

                    despatchReceiptAdjustment.LockingCoordinator.Lock();
                    if (despatchReceiptAdjustment.LockingCoordinator.AllEntriesAreLocked)
                    {
                        // Re-populates under the lock before traceable selections are made.
                        despatchReceiptAdjustment.PopulateDespatchReceipts();

                        if (!despatchReceiptAdjustment.DespatchReceiptItems.IsEmpty)
                        {
                            foreach (SOPDespatchReceiptItem item in despatchReceiptAdjustment.DespatchReceiptItems)
                            {
                                // Despatch rows without a standard item line, and non-traceable
                                // lines, pass through with Sage's populated quantities.
                                if (item.StandardItemLine != null)
                                {
                                    var isTraceableItem = item.StandardItemLine.TraceableType != TraceableTypeEnum.None;
                                    // The cap for this line starts at the allocated quantity and
                                    // is reduced by each selected batch. For example, with 5
                                    // allocated, a batch of 8 is trimmed to 5.
                                    var outstandingQuantity = item.AllocatedQuantity;
                                    // Running quantity for one batch at a time. It is reset for
                                    // every match, not summed across batches.
                                    var tempTraceableQuantity = 0M;

                                    if (isTraceableItem && item.TraceableAdjustment != null)
                                    {
                                        var identificationToQty = new BatchCollection();
                                        // A line with no entry in the dictionary gets an empty
                                        // collection, so it ends up with nothing selected.
                                        if (allocationBatches.ContainsKey(item.SOPOrderReturnLineDbKey.ToString()))
                                        {
                                            identificationToQty = allocationBatches[item.SOPOrderReturnLineDbKey.ToString()];
                                        }

                                        // Every entry is deselected first, so only the batches
                                        // named in the dictionary are despatched.
                                        foreach (TraceableAdjustmentItem traceableItem in item.TraceableAdjustment.AdjustmentItems)
                                        {
                                            traceableItem.IsSelected = false;
                                        }
                                        
                                        // Batches are consumed in dictionary order until the
                                        // allocated quantity is used up. For example, with 5
                                        // allocated and batches of 3 and 4, the first takes 3 and
                                        // the second is trimmed to 2, which leaves nothing
                                        // outstanding.
                                        foreach (Batch batch in identificationToQty)
                                        {
                                            // Something has gone really wrong?
                                            if (outstandingQuantity <= 0)
                                                break;

                                            // Find the batch quantity
                                            foreach (TraceableAdjustmentItem traceableItem in item.TraceableAdjustment.AdjustmentItems)
                                            {
                                                // Identification numbers are compared exactly here,
                                                // with case, unlike the case-insensitive match in
                                                // the Populate helpers. Only the first matching
                                                // entry is used for each batch.
                                                if (traceableItem.IdentificationNo == batch.IdentificationNo)
                                                {
                                                    // Serial items are fixed at one unit per matched
                                                    // batch, while every other traceable type takes the
                                                    // batch's full quantity.
                                                    if (traceableItem.TraceableType != TraceableTypeEnum.Serial)
                                                    {
                                                        tempTraceableQuantity = batch.Quantity;
                                                    }
                                                    else
                                                    {
                                                        tempTraceableQuantity = 1M;
                                                    }

                                                    // Cap it at the max quantity we require
                                                    if (tempTraceableQuantity > outstandingQuantity)
                                                    {
                                                        tempTraceableQuantity = outstandingQuantity;
                                                    }

                                                    // For single-batch items, a batch whose bin free
                                                    // stock cannot cover the capped quantity is dropped
                                                    // entirely rather than taken in part.
                                                    if (item.StandardItemLine.Item.SaleFromSingleBatch
                                                        && traceableItem.BinFreeStockAvailable < tempTraceableQuantity)
                                                    {
                                                        tempTraceableQuantity = 0;
                                                    }

                                                    // Cap at the allocated amount
                                                    if (tempTraceableQuantity > traceableItem.AllocatedQuantity)
                                                    {
                                                        // A batch can never despatch more than that
                                                        // traceable entry has allocated.
                                                        tempTraceableQuantity = traceableItem.AllocatedQuantity;
                                                    }

                                                    if (tempTraceableQuantity > 0)
                                                    {
                                                        traceableItem.IsSelected = true;
                                                        traceableItem.Quantity = tempTraceableQuantity;
                                                        item.Quantity += tempTraceableQuantity;
                                                        outstandingQuantity -= tempTraceableQuantity;
                                                    }
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                            // Posts all lines in one call once every row has been processed.
                            despatchReceiptAdjustment.Post();

                            success = true;
                        }
                        else
                        {
                            // An empty list after locking is only a warning, and success stays
                            // false.
                            log.Warning($"There are no items to despatch / receive for order #{order.DocumentNo}");
                        }
                    }
                    else
                    {
                        log.Warning($"Could not lock order #{order.DocumentNo} for despatch / receive");
                    }

                    despatchReceiptAdjustment.LockingCoordinator.Unlock();
                }
                else
                {
                    log.Warning($"There are no items to despatch / receive for order #{order.DocumentNo}");
                }
            }
            catch (Exception ex)
            {
                // The failure is logged and the lock released. Unlike the other overload, pending
                // changes are not discarded before finally disposes.
                log.Error(new Exception($"Failed to despatch / receive order #{order.DocumentNo}", ex));
                despatchReceiptAdjustment?.LockingCoordinator.Unlock();
            }
            finally
            {
                if (despatchReceiptAdjustment != null)
                {
                    despatchReceiptAdjustment.Dispose();
                    despatchReceiptAdjustment = null;
                }
            }
            return success;
        }

        /// <summary>
        /// Generates a back-to-back purchase order for one sales order. Generation runs only if
        /// every lock the coordinator created was acquired. A refused lock produces no log entry,
        /// and exceptions are only logged.
        /// </summary>
        public static void GenerateBackToBackPurchaseOrder(ILog log, SOPOrder order)
        {
            var backToBackCoordinator = new SOPBackToBackCoordinator();
            try
            {
                backToBackCoordinator.SOPOrdersForGeneration.Add(order);
                // CreateOrderLocks must run after the order is added, so that a lock exists for it
                // before Lock is called.
                backToBackCoordinator.CreateOrderLocks();

                backToBackCoordinator.LockingCoordinator.Lock();

                // Generation is skipped when any lock is refused.
                if (backToBackCoordinator.LockingCoordinator.AllEntriesAreLocked)
                {
                    backToBackCoordinator.GenerateOrders();
                }
            }
            catch (Exception ex)
            {
                log.Error($"Failed to create a back to back purchase order for sales order {order.DocumentNo}", ex);
            }
            finally
            {
                // The locks are released before clearing, and the coordinator is never disposed
                // here.
                backToBackCoordinator.LockingCoordinator.Unlock();
                backToBackCoordinator.LockingCoordinator.Clear();
            }
        }
    }
}

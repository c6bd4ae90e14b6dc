/*
 * Applies header and line changes from incoming purchase orders to existing Sage 200 purchase
 * orders and returns. Each order is found in Sage through PurchaseDocumentHelper and is rejected
 * if it is missing, complete, or has invalid multiple delivery dates. Otherwise its analysis codes
 * and per-line requested delivery dates are written, and each changed line is posted in its own
 * persistent transaction. Orders then get receipt adjustments and returns get return adjustments,
 * each run through an amend helper followed by a plain helper; both helpers are undone together on
 * failure and cleaned up afterwards. Only when that step succeeds is the Sage document updated
 * recursively and the order counted in SuccessCompany; otherwise it goes to FailCompany and
 * ErrorCount is raised.
 */
namespace WeltaFen.Sage200V10
{
    using WeltaFen.Objects;
    using WeltaFen.Sage200V10.Helpers;
    using System;
    using Quaberia.Core;
    using Quaberia.Core.Attributes;
    using Quaberia.Core.Interfaces;
    using Quaberia.Core.Objects;
    using Sage.Accounting.POP;
    using Sage.ObjectStore;
    using Sage.Accounting.Purchases;
    using Sage.Accounting.PurchaseLedger;

    /// <summary>
    /// InCount is set once, while OutCount and ErrorCount are incremented per order as each one is
    /// routed, instead of being read from collection sizes at the end.
    /// </summary>
    [Serializable]
    [Task("Update Purchase Orders", "Workflow")]
    [HelpLink("sage-200/update-purchase-orders.html")]
    public class UpdatePurchaseOrders : BaseImportTask<PurchaseOrder>
    {
        /// <summary>
        /// Only the display name is set; this task has no import settings of its own.
        /// </summary>
        public UpdatePurchaseOrders() : base("update_purchase_orders")
        {
            Name = "Update Purchase Orders";
        }
                
        /// <summary>
        /// Failures while writing one order are caught per order, so the loop moves on to the next
        /// order. An exception outside that block, such as during helper creation or the Sage
        /// lookup, ends the run and is only logged, leaving LastResult unchanged.
        /// </summary>
        protected override void RunSageImportInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            try
            {
                // One document helper, bound to the log, RunTime.Truth and the active workflow id,
                // serves every order for lookups, names and item lists.
                PurchaseDocumentHelper purchaseDocumentHelper = new PurchaseDocumentHelper(log, RunTime.Truth, RunTime.ActiveWorkflow.Id);

                InCount = InputCompany.PurchaseOrders.Count;
                POPOrderReturn purchaseOrder;

                foreach (PurchaseOrder order in InputCompany.PurchaseOrders)
                {
                    purchaseOrder = purchaseDocumentHelper.GetSageDocumentFromQuaberiaDocument(order);
                    // The friendly name is kept for the warning messages about unmatched lines
                    // further down.
                    var purchaseOrderName = purchaseDocumentHelper.GetFriendlyIdentifierStringFromQuaberiaDocument(order);
                    if (purchaseOrder == null)
                    {
                        AddError(order, $"Could not find {purchaseDocumentHelper.GetFriendlyIdentifierStringFromQuaberiaDocument(order)}", log);

                        FailCompany.PurchaseOrders.Add(order);
                        ErrorCount++;
                    }
                    else if (purchaseOrder.IsComplete == true)
                    {
                        // A Sage document flagged complete is rejected before any of its data is
                        // touched.
                        AddError(order, $"{purchaseDocumentHelper.GetFriendlyIdentifierStringFromQuaberiaDocument(order)} is complete in Sage therefore cannot be updated.", log);

                        FailCompany.PurchaseOrders.Add(order);
                        ErrorCount++;
                    }
                    else
                    {
                        // Delivery dates are checked for every item before anything is written, so
                        // an order with one invalid set is rejected without changes. The first
                        // invalid item stops the check and the loop skips to the next order.
                        bool deliveryDatesValid = true;
                        foreach (var item in purchaseDocumentHelper.GetQuaberiaItemsFromQuaberiaDocument(order))
                        {
                            if (item.RequestedDeliveryDates != null)
                            {
                                // The callback routes each message from the validator into
                                // AddError, which attaches it to the order and logs it.
                                var success = PurchaseOrderHelper.ValidateMultipleDeliveryDates(item.RequestedDeliveryDates, m => AddError(order, m, log));
                                if (!success)
                                {
                                    FailCompany.PurchaseOrders.Add(order);
                                    ErrorCount++;
                                    deliveryDatesValid = false;
                                    break;
                                }
                            }
                        }

                        if (!deliveryDatesValid)
                        {
                            continue;
                        }

                        try
                        {
                            // Starts false, so an order whose Sage document is neither an Order
                            // nor a Return is sent to FailCompany after its line changes.
                            bool exitReturnHelper = false;
                            if (order.AnalysisCodes.Count > 0)
                            {
                                GeneralHelper.SetAnalysisCodes(purchaseOrder, order.AnalysisCodes);
                            }

                            foreach (var item in purchaseDocumentHelper.GetQuaberiaItemsFromQuaberiaDocument(order))
                            {
                                // The SKU is upper-cased before comparison with Sage item codes,
                                // so "ab12" matches a line with code AB12; a missing SKU becomes
                                // empty and turns SKU matching off.
                                var sku = !string.IsNullOrEmpty(item.Sku) ? item.Sku.ToUpper() : string.Empty;
                                var printSequenceNumber = item.PrintSequenceNumber;
                                var uniqueId = item.UniqueId;

                                // When there is no explicit UniqueId, the item's external Id is
                                // mapped to an internal id through RunTime.Truth under Parent.Id.
                                if (string.IsNullOrWhiteSpace(uniqueId) && !string.IsNullOrWhiteSpace(item.Id))
                                {
                                    uniqueId = RunTime.Truth.GetInternalId(item, item.Id, Parent.Id);
                                }

                                // Only items that carry analysis codes or requested delivery dates
                                // are matched against Sage lines; all other items are skipped.
                                if ((item.AnalysisCodes != null && item.AnalysisCodes.Count > 0) || item.RequestedDeliveryDates != null || item.RequestedDeliveryDate.HasValue)
                                {
                                    var itemMatches = false;
                                    foreach (POPOrderReturnLine line in purchaseOrder.Lines)
                                    {
                                        // The unique id is compared with the text of the line's
                                        // POPOrderReturnLine value. This is tried first and
                                        // reassigns itemMatches on every line.
                                        if (!string.IsNullOrWhiteSpace(uniqueId))
                                        {
                                            var lineUniqueKey = line.POPOrderReturnLine.ToString();
                                            itemMatches = uniqueId == lineUniqueKey;
                                        }

                                        // SKU matching is the fallback when no unique id matched.
                                        // When the item gives a print sequence, the line must also
                                        // have that number, so SKU AB12 with sequence 3 only
                                        // matches the AB12 line whose PrintSequenceNumber is 3.
                                        if (!itemMatches && !string.IsNullOrWhiteSpace(sku))
                                        {
                                            itemMatches = (sku == line.ItemCode) && (!printSequenceNumber.HasValue || line.PrintSequenceNumber == printSequenceNumber.Value);
                                        }

                                        if (itemMatches)
                                        {
                                            if (item.AnalysisCodes != null && item.AnalysisCodes.Count > 0)
                                            {
                                                GeneralHelper.SetAnalysisCodes(line, item.AnalysisCodes);
                                            }

                                            // A list of dates takes precedence over a single date.
                                            // A single date clears the line's date list and keeps
                                            // only its date part, dropping any time.
                                            if (item.RequestedDeliveryDates != null || item.RequestedDeliveryDate.HasValue)
                                            {
                                                // Standard item lines and free-text lines are
                                                // handled the same way; any other line type still
                                                // counts as a match but has no dates changed.
                                                POPStandardItemLine poplineitem = line as POPStandardItemLine;
                                                if (poplineitem != null)
                                                {
                                                    if (item.RequestedDeliveryDates != null)
                                                    {
                                                        PurchaseOrderHelper.SetMultipleDeliveryDates(item.RequestedDeliveryDates, poplineitem.RequestedDeliveryDates, poplineitem.LineQuantity, Parent.Log);
                                                    }
                                                    else if (item.RequestedDeliveryDate.HasValue)
                                                    {
                                                        poplineitem.RequestedDeliveryDates.Clear();
                                                        poplineitem.RequestedDeliveryDate = item.RequestedDeliveryDate.Value.Date;
                                                    }

                                                    // Each changed line is posted and committed on its
                                                    // own, before the order-level adjustment below runs.
                                                    using (PersistentObjectTransaction trans = new PersistentObjectTransaction())
                                                    {
                                                        poplineitem.Post();
                                                        trans.Commit();
                                                    }
                                                }
                                                else
                                                {
                                                    POPFreeTextLine poptextlineitem = line as POPFreeTextLine;
                                                    if (poptextlineitem != null)
                                                    {
                                                        if (item.RequestedDeliveryDates != null)
                                                        {
                                                            PurchaseOrderHelper.SetMultipleDeliveryDates(item.RequestedDeliveryDates, poptextlineitem.RequestedDeliveryDates, poptextlineitem.LineQuantity, Parent.Log);
                                                        }
                                                        else if (item.RequestedDeliveryDate.HasValue)
                                                        {
                                                            poptextlineitem.RequestedDeliveryDates.Clear();
                                                            poptextlineitem.RequestedDeliveryDate = item.RequestedDeliveryDate.Value.Date;
                                                        }

                                                        using (PersistentObjectTransaction trans = new PersistentObjectTransaction())
                                                        {
                                                            poptextlineitem.Post();
                                                            trans.Commit();
                                                        }
                                                    }
                                                }
                                            }

                                            // The first matching line ends the search, so at most
                                            // one Sage line is changed per item.
                                            break;
                                        }
                                    }

                                    // An unmatched item gets an item-level error and a warning,
                                    // but the order is not failed for it. The message names
                                    // UniqueId when one was available and Sku otherwise, so an
                                    // item with SKU AB12 and no unique id yields "Sku AB12".
                                    if (!itemMatches)
                                    {
                                        var errorMessage = String.Format("Unable to find a matching item line with {0} {1} in Sage, analysis codes and delivery dates were not updated", string.IsNullOrWhiteSpace(uniqueId) ? "Sku" : "UniqueId", string.IsNullOrWhiteSpace(uniqueId) ? sku : uniqueId);
                                        item.Errors.Add(new Error("Import Error", errorMessage));
                                        log.Warning("A problem occurred while updating " + purchaseOrderName + ": " + errorMessage);
                                    }
                                }
                            }

                            // Orders get receipt adjustments and returns get return adjustments,
                            // both processed with TraceableSortType.FIFODueDate.
                            if ((purchaseOrder.DocumentType) == POPDocumentTypeEnum.Order)
                            {
                                var poReceiptHelper = new PurchaseReceiptHelper(log, RunTime.Truth, RunTime.ActiveWorkflow.Id, true);
                                var amendPoReceiptHelper = new AmendPurchaseReceiptHelper(log, RunTime.Truth, RunTime.ActiveWorkflow.Id, true);

                                exitReturnHelper = true;
                                try
                                {
                                    // The amend helper runs first, and the plain helper runs only
                                    // if it succeeded; a false result from either one undoes both
                                    // helpers.
                                    exitReturnHelper = amendPoReceiptHelper.ProcessAdjustment(order, TraceableSortType.FIFODueDate);
                                    if(exitReturnHelper)
                                    {
                                        exitReturnHelper = poReceiptHelper.ProcessAdjustment(order, TraceableSortType.FIFODueDate);
                                    }

                                    if (!exitReturnHelper)
                                    {
                                        poReceiptHelper.Undo();
                                        amendPoReceiptHelper.Undo();
                                    }
                                }
                                catch(Exception ex)
                                {
                                    // An exception is recorded on the order under the exception
                                    // type name, treated as a failure, and both helpers are
                                    // undone.
                                    log.Error(ex.Message);
                                    order.Errors.Add(new Error(ex.GetType().Name, ex.Message));
                                    exitReturnHelper = false;
                                    poReceiptHelper.Undo();
                                    amendPoReceiptHelper.Undo();
                                }
                                finally
                                {
                                    // Cleanup runs for both helpers whether the adjustment
                                    // succeeded, failed or threw.
                                    poReceiptHelper.Cleanup();
                                    amendPoReceiptHelper.Cleanup();
                                }
                            }
                            else if ((purchaseOrder.DocumentType) == POPDocumentTypeEnum.Return)
                            {
                                var returnHelper = new ReturnHelper(log, RunTime.Truth, RunTime.ActiveWorkflow.Id, true);
                                var amendReturnHelper = new AmendReturnHelper(log, RunTime.Truth, RunTime.ActiveWorkflow.Id, true);

                                exitReturnHelper = true;
                                try
                                {
                                    // Follows the same sequence as for orders: the amend helper
                                    // first, the plain return helper only on success, and an undo
                                    // of both on a false result.
                                    exitReturnHelper = amendReturnHelper.ProcessAdjustment(order, TraceableSortType.FIFODueDate);
                                    if(exitReturnHelper)
                                    {
                                        exitReturnHelper = returnHelper.ProcessAdjustment(order, TraceableSortType.FIFODueDate);
                                    }

                                    if (!exitReturnHelper)
                                    {
                                        returnHelper.Undo();
                                        amendReturnHelper.Undo();
                                    }
                                }
                                catch (Exception ex)
                                {
                                    log.Error(ex.Message);
                                    order.Errors.Add(new Error(ex.GetType().Name, ex.Message));
                                    exitReturnHelper = false;
                                    if(!exitReturnHelper)
                                    {
                                        returnHelper.Undo();
                                        amendReturnHelper.Undo();
                                    }
                                }
                                finally
                                {
                                    amendReturnHelper.Cleanup();
                                    returnHelper.Cleanup();
                                }
                            }

                            if(exitReturnHelper)
                            {
                                // The Sage document, including its lines, is written back only
                                // after the adjustment step succeeded.
                                purchaseOrder.Update(UpdateFlags.Recursive);

                                LastResult = ResultCode.Success;
                                SuccessCompany.PurchaseOrders.Add(order);

                                OutCount++;
                            }
                            else
                            {
                                FailCompany.PurchaseOrders.Add(order);
                                ErrorCount++;
                            }

                        }
                        catch (Exception ex)
                        {
                            // An exception while writing one order fails only that order and
                            // records the exception type and message on it.
                            log.Error(ex.Message);

                            order.Errors.Add(new Error(ex.GetType().Name, ex.Message));
                            FailCompany.PurchaseOrders.Add(order);
                            ErrorCount++;
                        }
                    }
                }

                // Set after the loop, whatever number of orders failed.
                LastResult = ResultCode.Success;
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
            }
        }

        /// <summary>
        /// Attaches an error titled "Error updating purchase order" to the order and logs the same
        /// message. It neither moves the order nor changes ErrorCount; the callers do that.
        /// </summary>
        void AddError(PurchaseOrder order, string errorMessage, ILog log)
        {
            Error errorObject = new Error("Error updating purchase order", errorMessage);
            order.Errors.Add(errorObject);

            log.Error(errorMessage);
        }
    }
}

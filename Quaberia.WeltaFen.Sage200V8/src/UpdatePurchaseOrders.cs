/*
 * Updates existing Sage 200 purchase orders and returns from incoming purchase order documents,
 * handling one order at a time. Each order must resolve to a Sage document that is not complete
 * and whose requested delivery dates are valid. Header and line analysis codes and line delivery
 * dates are then written, with lines matched by UniqueId or by SKU and print sequence. After that,
 * an amend helper and a receipt or return helper are run as a pair with undo tracking, and the
 * Sage document is updated only when both succeed. Failures are counted per order and do not stop
 * the others.
 */
using WeltaFen.Objects;
using Quaberia.Core.Attributes;
using TaskCategories = Quaberia.Core.Consts.TaskType;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using System;
using System.Diagnostics;
using WeltaFen.Sage200V8.Helpers;
using GeneralHelper = WeltaFen.Sage200V10.Helpers.GeneralHelper;
using PurchaseDocumentHelper = WeltaFen.Sage200V10.Helpers.PurchaseDocumentHelper;
using PurchaseReceiptHelper = WeltaFen.Sage200V10.Helpers.PurchaseReceiptHelper;
using AmendPurchaseReceiptHelper = WeltaFen.Sage200V10.Helpers.AmendPurchaseReceiptHelper;
using ReturnHelper = WeltaFen.Sage200V10.Helpers.ReturnHelper;
using AmendReturnHelper = WeltaFen.Sage200V10.Helpers.AmendReturnHelper;
using System.Linq;
using Sage.Accounting.POP;
using Sage.ObjectStore;

namespace WeltaFen.Sage200V8
{
    /// <summary>
    /// Workflow task that works only on orders already in Sage; it adds nothing new except through
    /// the adjustment helpers.
    /// </summary>
    [Serializable]
    [TaskAttribute("Update Purchase Orders", TaskCategories.Workflow)]
    [HelpLinkAttribute("sage-200/update-purchase-orders.html")]

    public class UpdatePurchaseOrders : BaseImportTask<PurchaseOrder>
    {
        public UpdatePurchaseOrders() : base("update_purchase_orders")
        {
            this.Name = "Update Purchase Orders";
        }

        protected override void RunSageImportInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            try
            {
                // One document helper, keyed to the active workflow, is used for every order to
                // look up Sage documents, describe orders in messages and list their item lines.
                var documentHelper = new PurchaseDocumentHelper(log, Truth, ActiveWorkflow.Id);

                this.InCount = this.InputCompany.PurchaseOrders.Count;
                foreach (var order in this.InputCompany.PurchaseOrders)
                {
                    // A null result means no matching Sage order or return exists; the order fails
                    // at once and nothing is written.
                    var sagePoOReturn = documentHelper.GetSageDocumentFromQuaberiaDocument(order);
                    var orderString = documentHelper.GetFriendlyIdentifierStringFromQuaberiaDocument(order);
                    if (sagePoOReturn == null)
                    {
                        AddError(order, $"Could not find {documentHelper.GetFriendlyIdentifierStringFromQuaberiaDocument(order)}", log);
                        this.FailCompany.PurchaseOrders.Add(order);
                        this.ErrorCount++;
                        continue;
                    }

                    // A completed Sage document is rejected before any change is attempted.
                    if (sagePoOReturn.IsComplete)
                    {
                        AddError(order, $"{documentHelper.GetFriendlyIdentifierStringFromQuaberiaDocument(order)} is complete in Sage therefore cannot be updated.", log);
                        this.FailCompany.PurchaseOrders.Add(order);
                        this.ErrorCount++;
                        continue;
                    }

                    // Every line's delivery dates are checked before anything is written, so an
                    // order with bad dates fails with no partial changes; the check does not stop
                    // at the first bad line, so every problem is reported.
                    var datesValid = true;
                    foreach (var item in documentHelper.GetQuaberiaItemsFromQuaberiaDocument(order))
                    {
                        if (item.RequestedDeliveryDates != null)
                        {
                            // Each validation message is passed through AddError, which adds it to
                            // the order's errors and logs it.
                            if (!PurchaseOrderHelper.ValidateMultipleDeliveryDates(item.RequestedDeliveryDates, (m) => AddError(order, m, log)))
                            {
                                datesValid = false;
                            }
                        }
                    }

                    if (!datesValid)
                    {
                        this.FailCompany.PurchaseOrders.Add(order);
                        this.ErrorCount++;
                        continue;
                    }

                    try
                    {
                        var success = false;
                        // Header analysis codes are written only when the order carries at least
                        // one.
                        if (order.AnalysisCodes.Count > 0)
                        {
                            GeneralHelper.SetAnalysisCodes(sagePoOReturn, order.AnalysisCodes);
                        }

                        foreach (var itemline in documentHelper.GetQuaberiaItemsFromQuaberiaDocument(order))
                        {
                            // The SKU is upper-cased before its case-sensitive comparison with the
                            // Sage ItemCode; a null or empty SKU becomes an empty string, which
                            // turns SKU matching off.
                            var itemSku = !string.IsNullOrEmpty(itemline.Sku) ? itemline.Sku.ToUpper() : string.Empty;
                            var itemPrintSequence = itemline.PrintSequenceNumber;
                            var itemUniqueId = itemline.UniqueId;

                            // When no UniqueId was supplied but the line has its own Id, the Sage
                            // line id recorded earlier under the parent Id is looked up instead.
                            if (string.IsNullOrWhiteSpace(itemUniqueId) && !string.IsNullOrWhiteSpace(itemline.Id))
                            {
                                itemUniqueId = Truth.GetInternalId(itemline, itemline.Id, base.Parent.Id);
                            }

                            // Lines with no analysis codes and no delivery dates have nothing to
                            // update, so they are skipped without matching and without a warning.
                            if ((itemline.AnalysisCodes == null || itemline.AnalysisCodes.Count <= 0)
                                && itemline.RequestedDeliveryDates == null && !itemline.RequestedDeliveryDate.HasValue)
                            {
                                continue;
                            }

                            var found = false;
                            // The first Sage line that matches wins; the loop breaks after
                            // handling it, so later lines with the same SKU are never touched.
                            foreach (POPOrderReturnLine retLine in sagePoOReturn.Lines)
                            {
                                // With a UniqueId, found is reassigned on every Sage line by
                                // comparing it to that line's POPOrderReturnLine id as a string.
                                if (!string.IsNullOrWhiteSpace(itemUniqueId))
                                {
                                    var retLineId = retLine.POPOrderReturnLine.ToString();
                                    found = itemUniqueId == retLineId;
                                }

                                // The SKU check also runs when a UniqueId was given but did not
                                // match this line. A print sequence narrows the match only when
                                // supplied: SKU "abc" with no sequence matches the first Sage line
                                // whose ItemCode is "ABC".
                                if (!found && !string.IsNullOrWhiteSpace(itemSku))
                                {
                                    found = itemSku == retLine.ItemCode
                                            && (!itemPrintSequence.HasValue || retLine.PrintSequenceNumber == itemPrintSequence.Value);
                                }

                                if (found)
                                {
                                    if (itemline.AnalysisCodes != null && itemline.AnalysisCodes.Count > 0)
                                    {
                                        GeneralHelper.SetAnalysisCodes(retLine, itemline.AnalysisCodes);
                                    }

                                    // A line carrying only analysis codes stops here, without
                                    // posting the Sage line.
                                    if (itemline.RequestedDeliveryDates == null && !itemline.RequestedDeliveryDate.HasValue)
                                    {
                                        break;
                                    }

                                    // Only standard item and free text lines take delivery dates;
                                    // a matched line of any other type gets its analysis codes but
                                    // nothing is posted for it.
                                    if (retLine is POPStandardItemLine stdLine)
                                    {
                                        if (itemline.RequestedDeliveryDates != null)
                                        {
                                            // A list of dates takes priority over a single date
                                            // and is spread against the Sage line's quantity by
                                            // the purchase order helper.
                                            PurchaseOrderHelper.SetMultipleDeliveryDates(
                                                itemline.RequestedDeliveryDates,
                                                stdLine.RequestedDeliveryDates,
                                                stdLine.LineQuantity,
                                                this.Parent.Log);
                                        }
                                        else if (itemline.RequestedDeliveryDate.HasValue)
                                        {
                                            // A single date replaces any existing list; the time
                                            // part is dropped through .Date.
                                            stdLine.RequestedDeliveryDates.Clear();
                                            stdLine.RequestedDeliveryDate = itemline.RequestedDeliveryDate.Value.Date;
                                        }

                                        // Each line is posted and committed in its own
                                        // object-store transaction, so earlier lines stay
                                        // committed if a later one throws; an exception skips
                                        // Commit and falls to the per-order catch.
                                        using (PersistentObjectTransaction transaction = new PersistentObjectTransaction())
                                        {
                                            stdLine.Post();
                                            transaction.Commit();
                                        }
                                    }
                                    else if (retLine is POPFreeTextLine freeTextLine)
                                    {
                                        if (itemline.RequestedDeliveryDates != null)
                                        {
                                            PurchaseOrderHelper.SetMultipleDeliveryDates(
                                                itemline.RequestedDeliveryDates,
                                                freeTextLine.RequestedDeliveryDates,
                                                freeTextLine.LineQuantity,
                                                this.Parent.Log);
                                        }
                                        else if (itemline.RequestedDeliveryDate.HasValue)
                                        {
                                            freeTextLine.RequestedDeliveryDates.Clear();
                                            freeTextLine.RequestedDeliveryDate = itemline.RequestedDeliveryDate.Value.Date;
                                        }

                                        using (PersistentObjectTransaction transaction = new PersistentObjectTransaction())
                                        {
                                            freeTextLine.Post();
                                            transaction.Commit();
                                        }
                                    }

                                    break;
                                }
                            }

                            // An unmatched line is recorded as a line error and a warning only;
                            // the order itself can still succeed.
                            if (!found)
                            {
                                // The message names UniqueId when one was available and otherwise
                                // the upper-cased SKU.
                                var error = string.Format("Unable to find a matching item line with {0} {1} in Sage, analysis codes and delivery dates were not updated",
                                    string.IsNullOrWhiteSpace(itemUniqueId) ? "Sku" : "UniqueId",
                                    string.IsNullOrWhiteSpace(itemUniqueId) ? itemSku : itemUniqueId);
                                itemline.Errors.Add(new Error("Import Error", error));
                                log.Warning($"A problem occurred while updating {orderString}: {error}");
                            }
                        }

                        // Orders run the amend helper first and the receipt helper only if the
                        // amend succeeded; a document that is neither an order nor a return keeps
                        // success false and fails with no added error.
                        if (sagePoOReturn.DocumentType == POPDocumentTypeEnum.Order)
                        {
                            var receiptHelper = new PurchaseReceiptHelper(log, Truth, ActiveWorkflow.Id, trackUndos: true);
                            var amendHelper = new AmendPurchaseReceiptHelper(log, Truth, ActiveWorkflow.Id, trackUndos: true);
                            success = true;

                            try
                            {
                                success = amendHelper.ProcessAdjustment(order);
                                if (success)
                                {
                                    success = receiptHelper.ProcessAdjustment(order);
                                }
                                // On a false result both helpers undo their tracked changes, the
                                // receipt helper first.
                                if (!success)
                                {
                                    receiptHelper.Undo();
                                    amendHelper.Undo();
                                }
                            }
                            catch (Exception e)
                            {
                                // An exception from either helper is recorded on the order and
                                // both helpers are undone, just as for a false result.
                                AddError(order, $"error when processing : {e.Message}", log);
                                success = false;
                                receiptHelper.Undo();
                                amendHelper.Undo();
                            }
                            finally
                            {
                                // Cleanup runs on both helpers after success, failure or
                                // exception.
                                receiptHelper.Cleanup();
                                amendHelper.Cleanup();
                            }
                        }
                        else if (sagePoOReturn.DocumentType == POPDocumentTypeEnum.Return)
                        {
                            // Returns follow the same pattern with the return helper in place of
                            // the receipt helper; here Cleanup runs on the amend helper first.
                            var returnHelper = new ReturnHelper(log, Truth, ActiveWorkflow.Id, trackUndos: true);
                            var amendHelper = new AmendReturnHelper(log, Truth, ActiveWorkflow.Id, trackUndos: true);
                            success = true;

                            try
                            {
                                success = amendHelper.ProcessAdjustment(order);
                                if (success)
                                {
                                    success = returnHelper.ProcessAdjustment(order);
                                }

                                if (!success)
                                {
                                    returnHelper.Undo();
                                    amendHelper.Undo();
                                }
                            }
                            catch (Exception e)
                            {
                                AddError(order, $"error when processing : {e.Message}", log);
                                success = false;
                                returnHelper.Undo();
                                amendHelper.Undo();
                            }
                            finally
                            {
                                amendHelper.Cleanup();
                                returnHelper.Cleanup();
                            }
                        }

                        // The Sage document is saved only when both adjustment steps succeed;
                        // NoUpdateDates is passed with the update.
                        if (success)
                        {
                            sagePoOReturn.Update(UpdateFlags.NoUpdateDates);
                            LastResult = ResultCode.Success;
                            this.SuccessCompany.PurchaseOrders.Add(order);
                            this.OutCount++;
                        }
                        else
                        {
                            this.FailCompany.PurchaseOrders.Add(order);
                            this.ErrorCount++;
                        }
                    }
                    catch (Exception e)
                    {
                        // Catches anything thrown while writing codes, dates or the update itself;
                        // the exception type name becomes the error title and the loop moves on to
                        // the next order.
                        log.Error(e.Message);
                        order.Errors.Add(new Error(e.GetType().Name, e.Message));
                        this.FailCompany.PurchaseOrders.Add(order);
                        this.ErrorCount++;
                    }
                }

                // The run reports success once the loop ends, even if every order failed; Fail is
                // set only when something outside the per-order handling throws.
                LastResult = ResultCode.Success;
            }
            catch (Exception e)
            {
                log.Error(e.Message);
                LastResult = ResultCode.Fail;
            }
        }
        /// <summary>
        /// Adds an error with a fixed "Error updating purchase order" title to the order and logs
        /// the same message as an error.
        /// </summary>
        private void AddError(PurchaseOrder order, string errorMessage, ILog log)
        {
            var error = new Error("Error updating purchase order", errorMessage);
            order.Errors.Add(error);
            log.Error(errorMessage);
        }
    }
}

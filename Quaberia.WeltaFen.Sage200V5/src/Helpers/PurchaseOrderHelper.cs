/*
 * Helpers that turn incoming purchase order data into Sage 200 purchase order and return objects,
 * and that invoice or credit received goods through Sage's matching coordinator. Status text and
 * confirmation numbers are mapped to Sage or local enums. Named analysis codes are written onto
 * the order header or its lines by label. AutoInvoiceOrder drives invoicing by calling
 * SelectInvoiceItems, which picks order lines and spreads each quantity over receipt lines via
 * SelectGrn. Requested delivery dates should pass ValidateMultipleDeliveryDates before
 * SetMultipleDeliveryDates copies them onto a Sage line, because the setter reads Date, Quantity
 * and Position without checking them.
 */
#region

using System;
using Sage.Accounting;
using Sage.Accounting.Exceptions;
using Sage.Accounting.OrderProcessing;
using Sage.Accounting.POP;
using Sage.Accounting.TradeLedger;
using Sage.Common.Data;
using Sage.Common.Exceptions;
using Sage.ObjectStore;
using System.Collections.Generic;
using System.Linq;
using WeltaFen.Objects;
using Quaberia.Core.Interfaces;

#endregion

namespace WeltaFen.Sage200V5.Helpers
{
    /// <summary>
    ///     Helper class for use with purchase orders/purchase credit notes
    /// </summary>
    public static class PurchaseOrderHelper
    {
        #region Statuses

        /// <summary>
        ///     Get the purchase order/credit note document status from the text.
        /// </summary>
        /// <returns>Document Status</returns>
        public static DocumentStatusEnum GetDocumentStatus(string status)
        {
            // Unknown is kept when no enum name equals the text exactly. The comparison is
            // case-sensitive, so "live" does not match Live.
            var docStatus = Objects.DocumentStatusType.Unknown;

            var statusNamesSize = Enum.GetValues(typeof(Objects.DocumentStatusType)).Length;

            for (var i = 0; i < statusNamesSize; i++)
            {
                // The loop has no break, so if more than one entry matched, the last one would
                // win.
                if (Enum.GetValues(typeof(WeltaFen.Objects.DocumentStatusType)).GetValue(i).ToString() == status)
                {
                    docStatus = (Objects.DocumentStatusType)Enum.ToObject(typeof(WeltaFen.Objects.DocumentStatusType), i);
                }
            }

            switch (docStatus)
            {
                case Objects.DocumentStatusType.Quotation:
                    return DocumentStatusEnum.Quotation;
                case Objects.DocumentStatusType.Live:
                    return DocumentStatusEnum.Live;
                case Objects.DocumentStatusType.Held:
                    return DocumentStatusEnum.OnHold;
                // An unrecognised status falls through to Unknown, so it creates a quotation
                // rather than failing.
                case Objects.DocumentStatusType.Unknown:
                    return DocumentStatusEnum.Quotation;
                case Objects.DocumentStatusType.Complete:
                    return DocumentStatusEnum.Complete;
                default:
                    return DocumentStatusEnum.Quotation;
            }
        }

        /// <summary>
        /// Get the confirmation method from the integer value stored on a purchase order/purchase credit note.
        /// </summary>
        /// <returns>Confirmation Method</returns>
        public static Objects.ConfirmationMethod GetConfirmationMethodFromInt(int confMethod)
        {
            // Only the integer values of None and Printed are recognised. Any other value falls
            // back to NotConfirmed.
            var cMethod = Objects.ConfirmationMethod.NotConfirmed;
            switch (confMethod)
            {
                case (Int32)Objects.ConfirmationMethod.None:
                    cMethod = Objects.ConfirmationMethod.None;
                    break;
                case (Int32)Objects.ConfirmationMethod.Printed:
                    cMethod = Objects.ConfirmationMethod.Printed;
                    break;
            }

            return cMethod;
        }
        #endregion

        #region Analysis Codes
        /// <summary>
        ///     Sets the fields(analysis codes) in sage to correspond
        ///     to analysis codes values for the field (initialises the properties that are NOT part of the base interface)
        /// </summary>
        public static void SetAnalysisCodes(POPOrderReturn popOrder, Objects.PurchaseOrder order)
        {
            foreach (Objects.AnalysisCode analysisCode in order.AnalysisCodes)
            {
                // Names with no matching label are skipped silently. A label that matches but
                // cannot be amended throws from FindAnalysisCode instead.
                var index = FindAnalysisCode(popOrder, analysisCode.Name, true);

                if (index != null)
                {
                    // Set the value
                    popOrder.AnalysisCodes[(int)index].AnalysisValue = analysisCode.Value;
                }
            }
        }

        /// <summary>
        ///     Sets the fields(analysis codes) on the line in sage to correspond
        ///     to analysis codes values for the field (initialises the properties that are NOT part of the base interface)
        /// </summary>
        public static void SetAnalysisCodes(POPOrderReturnLine popOrderReturnLine, Objects.Item orderItem)
        {
            foreach (Objects.AnalysisCode analysisCode in orderItem.AnalysisCodes)
            {
                // The index is looked up on the parent order's header analysis codes and then used
                // to name the line field.
                var index = FindAnalysisCode(popOrderReturnLine.POPOrderReturn, analysisCode.Name, true);

                if (index != null)
                {
                    // Set the value
                    popOrderReturnLine.Fields["AnalysisCode" + (index + 1)].Value = analysisCode.Value;
                }
            }
        }

        /// <summary>
        ///     Finds an analysis code by comparing the label text from the fields chosen for analysis codes
        /// </summary>
        public static int? FindAnalysisCode(POPOrderReturn popOrder, string searchTerm, bool ignoreCase)
        {
            // The first label that matches wins. The ignoreCase flag controls whether "Region"
            // matches "REGION".
            for (var i = 0; i < popOrder.AnalysisCodes.Count; i++)
            {
                if (string.Compare(popOrder.AnalysisCodes[i].AnalysisCodeLabel, searchTerm, ignoreCase) == 0)
                {
                    if (popOrder.AnalysisCodes[i].CanAmend)
                    {
                        return i;
                    }

                    // A match that cannot be amended throws rather than returning null, so callers
                    // can tell it apart from a missing label.
                    throw new ApplicationException(string.Format("There was a problem setting the Analysis Code [{0}]. It is not marked as amendable within Sage.", searchTerm));
                }
            }

            return null;
        }

        #endregion

        #region Errors
        /// <summary>
        ///     Adds a purchase order to the failed collection with the error passed
        /// </summary>
        public static void AddToErrorsCollectionFailedPurchaseOrder(PurchaseOrderCollection failedPurchaseOrders,
            Objects.PurchaseOrder purchaseOrder, string errorName, string errorDescription)
        {
            // The error goes onto the order itself before the order is queued, so the failed
            // collection carries the reason with it.
            purchaseOrder.Errors.Add(new Error(errorName, errorDescription));
            failedPurchaseOrders.Add(purchaseOrder);
        }

        #endregion

        #region Invoicing

        /// <summary>
        /// The document type filter stops an order and a return that share a number from being
        /// confused. The result is the first match of the query.
        /// </summary>
        public static POPOrderReturn FetchPurchaseOrder(string purchaseOrderReturnNumber, bool isPurchaseOrder = true)
        {
            POPOrderReturns pOPOrders = new POPOrderReturns();
            POPDocumentTypeEnum docType = (isPurchaseOrder ? POPDocumentTypeEnum.Order : POPDocumentTypeEnum.Return);
            // The filters are cleared so that only the type and number filters below apply to this
            // query.
            pOPOrders.Query.Filters.Clear();
            pOPOrders.Query.Filters.Add(new Filter("DocumentType", docType));
            pOPOrders.Query.Filters.Add(new Filter("DocumentNo", purchaseOrderReturnNumber));
            pOPOrders.Query.Find();
            return pOPOrders.First;
        }

        /// <summary>
        /// Creates an invoice, or a credit note for a return, against the given order. Only the
        /// receipts, returns or adjustments whose keys are passed in are matched. Every exception,
        /// including the quantity checks thrown by SelectInvoiceItems, is caught and sent to
        /// logErrorAction, so the caller only sees the result as false. The result is true only
        /// when at least one line was selected and posted.
        /// </summary>
        public static bool AutoInvoiceOrder<T>(List<DbKey> popReceiptReturnAdjustmentDbKeys, string invoiceNumber, string secondReference, DateTime? invoiceDate
        , POPOrderReturn popOrderReturn, T loggingTarget, Action<T, string> logWarningAction, Action<T, Exception, string> logErrorAction
        , Objects.ItemCollection invoiceItems = null, bool allowUnmatchedInvoiceQuantities = false, bool allowOverInvoicing = false) where T : BaseObject
        {
            var invoiceCreated = false;
            POPMatchInvCredCoordinator matcher = null;
            try
            {
                matcher = new POPMatchInvCredCoordinator();

                // Warning Ex20450 is registered as allowable for this matcher, and Ex20541 is also
                // registered when unmatched quantities are permitted. Sage then lets these
                // warnings pass instead of stopping the post.
                Application.AllowableWarnings.Add(matcher, typeof(Ex20450Exception));
                if (allowUnmatchedInvoiceQuantities)
                {
                    Application.AllowableWarnings.Add(matcher, typeof(Ex20541Exception));
                }

                // Returns are credited, not invoiced, so matching to invoices is switched off for
                // them.
                matcher.MatchInvoices = popOrderReturn.DocumentType != POPDocumentTypeEnum.Return;
                matcher.Supplier = popOrderReturn.Supplier;

                // When no date is given, the matcher's own default date is kept. A given date
                // loses its time part.
                matcher.InvoiceCreditDate = invoiceDate.HasValue ? invoiceDate.Value.Date : matcher.InvoiceCreditDate;
                matcher.InvoiceCreditNo = invoiceNumber != null ? invoiceNumber : matcher.InvoiceCreditNo;

                // The candidate items must be populated before they can be filtered and selected
                // below.
                matcher.PopulateInvCredItems();

                if (!matcher.InvCredItems.IsEmpty)
                {
                    // matchOrderOnly is true only when invoicing, not crediting, and the ledger
                    // setting matches invoices to orders only. In that case no receipt lines are
                    // selected.
                    if (SelectInvoiceItems(matcher.InvCredItems, matcher.MatchInvoices && matcher.POPLedger.Setting.MatchInvCredToOrdRetOnly
                                            , popOrderReturn.DocumentNo, popReceiptReturnAdjustmentDbKeys, invoiceItems, allowUnmatchedInvoiceQuantities
                                            , allowOverInvoicing))
                    {
                        TradingInstrument tradingInstrument = null;
                        // Post creates the trading instrument. Its reference fields are then set
                        // and saved with Update.
                        tradingInstrument = matcher.Post();

                        //Set invoice no passed in and second reference
                        if (tradingInstrument != null)
                        {
                            // The supplied invoice number is written again after posting. When
                            // none was supplied, the matcher's number is used.
                            tradingInstrument.InstrumentNo = invoiceNumber != null ? invoiceNumber : matcher.InvoiceCreditNo;
                            if (!string.IsNullOrEmpty(secondReference))
                            {
                                tradingInstrument.SecondReferenceNo = secondReference;
                            }
                            tradingInstrument.Update();

                            //Log purchase invoice unique id
                            if (loggingTarget is PurchaseInvoice purchaseInvoice)
                            {
                                // The posting URN is recorded only when the logging target is a
                                // purchase invoice. It becomes null when there is no posting
                                // reference.
                                purchaseInvoice.UniqueId = tradingInstrument.PostingReference?.URN.ToString();
                            }
                        }

                        invoiceCreated = true;
                    }
                }

                // This warning also covers the case where lines existed but none had a positive
                // quantity to invoice.
                if (!invoiceCreated)
                {
                    logWarningAction.Invoke(loggingTarget, "There are no items to print.");
                }

                // The allowable warnings are removed in the same way they were added, including
                // the condition on Ex20541.
                Application.AllowableWarnings.Delete(matcher, typeof(Ex20450Exception));
                if (allowUnmatchedInvoiceQuantities)
                {
                    Application.AllowableWarnings.Delete(matcher, typeof(Ex20541Exception));
                }
            }
            catch (Exception e)
            {
                ExceptionManager.WriteExceptionMessageToDebugWindow(e);
                // The error message names a credit note for returns and an invoice for everything
                // else.
                var invOrCredit = popOrderReturn.DocumentType == POPDocumentTypeEnum.Return ? "credit note" : "invoice";
                logErrorAction.Invoke(loggingTarget, e, "Failed to create " + invOrCredit);
            }
            finally
            {
                // The finally block disposes the matcher on success and on failure alike.
                matcher?.Dispose();
            }

            return invoiceCreated;
        }

        /// <summary>
        ///     Selects the order lines and GRN lines to be invoiced/credited.
        /// </summary>
        /// <param name="matchOrderOnly">
        ///     Whether the invoice must only match the PO (True) or can also match the GRNs (False).
        ///     Set to true when Sage setting for POP order/invoice matching is "Match Orders to Invoices/Credit Notes Only".
        /// </param>
        private static bool SelectInvoiceItems(POPInvCredItems items, bool matchOrderOnly, string documentNo, List<DbKey> popReceiptReturnAdjustmentDbKeys
                                              , Objects.ItemCollection invoiceItems, bool allowUnmatchedInvoiceQuantities, bool allowOverInvoicing)
        {
            // The result records whether any line was selected. The caller posts only when it is
            // true.
            var selectedInvoiceLinesExist = false;
            items.Query.Filters.Add(new Filter("DocumentNo", documentNo));
            items.Find();

            //ensure only certain receipts/returns are brought in
            Filters grnFilters = new Filters();
            // The key filters are joined with Or, so a receipt line matches if its receipt, return
            // or adjustment is any one of the supplied keys.
            grnFilters.LogicalOperator = LogicalOperator.Or;
            foreach (DbKey key in popReceiptReturnAdjustmentDbKeys)
            {
                grnFilters.Add(new Filter("POPReceiptReturnDbKey", key));
            }
            
            foreach (POPInvCredItem item in items)
            {
                // Each order line's receipt lines are reloaded through the key filter, so the
                // spreading step below only ever sees the permitted receipts.
                item.POPOrderReturnLine.POPReceiptReturnLines.Query.Filters.Add(grnFilters);
                item.POPOrderReturnLine.POPReceiptReturnLines.Find();

                //Control what items are included and whether we allow multiple invoices per order
                Objects.Item invoiceItem = null;

                // When invoice items are supplied, only order lines whose item code equals an
                // item's Sku are invoiced, using the first such item. When none are supplied,
                // every line is considered.
                if (invoiceItems != null && invoiceItems.Count > 0)
                {
                    foreach (Objects.Item checkIfReceived in invoiceItems)
                    {
                        if (checkIfReceived.Sku == item.POPOrderReturnLine.ItemCode)
                        {
                            invoiceItem = checkIfReceived;
                            break;
                        }
                    }

                    if (invoiceItem == null)
                    {
                        continue;
                    }
                }

                // Determine invoice quantity
                decimal invoiceQuantity = item.POPOrderReturnLine.ReceiptReturnQuantity - item.POPOrderReturnLine.InvoiceCreditQuantity;
                decimal invoiceQuantityCheck = invoiceQuantity;
                if (invoiceItem != null)
                {
                    if (invoiceItem.QtyInvoiced.HasValue)
                    {
                        invoiceQuantity = (decimal)invoiceItem.QtyInvoiced.Value;

                        // Example: 10 ordered, 4 invoiced and 7 requested gives 11, which is more
                        // than 10, so this throws unless over-invoicing is allowed.
                        if (!allowOverInvoicing && invoiceQuantity + item.POPOrderReturnLine.InvoiceCreditQuantity > item.POPOrderReturnLine.LineQuantity)
                        {
                            throw new Exception($"The quantity to invoice for {invoiceItem.Sku} is {invoiceQuantity}, but this would take invoiced quantity above the quantity ordered which is {item.POPOrderReturnLine.LineQuantity}. To allow a higher quantity to be invoiced than was ordered, set AllowOverInvoicing to true in the XML.");
                        }
                        // Example: 6 available and 7 requested throws unless unmatched quantities
                        // are allowed. A request below the available quantity always passes.
                        if (!allowUnmatchedInvoiceQuantities && invoiceQuantity > invoiceQuantityCheck)
                        {
                            throw new Exception($"The quantity to invoice for {invoiceItem.Sku} is {invoiceQuantity}, but the quantity available to invoice is {invoiceQuantityCheck}. To allow products to be invoiced before they are received, set AllowUnmatchedInvoiceQuantities to true in the XML.");
                        }
                    }
                }

                // Invoice Quantity must always be greater than 0
                if (invoiceQuantity > 0)
                {
                    // The line is selected and its quantity is set before Validate runs, so Sage
                    // checks the chosen quantity.
                    item.IsSelected = true;
                    item.NewInvoiceCreditQuantity = invoiceQuantity;
                    item.Validate();
                    selectedInvoiceLinesExist = true;

                    // Select the GRN lines, spreading the invoice quantity over however many GRN lines are necessary.
                    if (!matchOrderOnly)
                    {
                        // The invoice quantity is spread over receipt lines in order. For example,
                        // 8 to invoice over receipts with 5 and 5 uninvoiced selects 5 and then 3,
                        // and stops.
                        var quantitySelected = 0.0M;
                        foreach (PersistentPOPReceiptReturnLine popReceiptReturnLine in item.POPOrderReturnLine.POPReceiptReturnLines)
                        {
                            var unInvoicedGRNQty = popReceiptReturnLine.ReceiptReturnQuantity -
                                                    popReceiptReturnLine.InvoiceCreditQuantity;

                            var remainingInvoiceQty = invoiceQuantity - quantitySelected;
                            // Each receipt line gets the smaller of what is left to invoice and
                            // what it still has uninvoiced.
                            var quantityToSelect = remainingInvoiceQty < unInvoicedGRNQty ? remainingInvoiceQty : unInvoicedGRNQty;

                            SelectGrn(item, popReceiptReturnLine, quantityToSelect);

                            quantitySelected += quantityToSelect;

                            // The loop stops once the full quantity is covered. If the receipts
                            // run out first, less than the invoice quantity is selected on them.
                            if (quantitySelected >= invoiceQuantity)
                            {
                                break;
                            }
                        }
                    }
                }
            }

            return selectedInvoiceLinesExist;
        }

        private static void SelectGrn(POPInvCredItem item, PersistentPOPReceiptReturnLine popReceiptReturnLine, decimal qty)
        {
            // Every matcher GRN line that refers to the same underlying receipt line is selected
            // with the given quantity.
            foreach (POPMatchInvCredGRNLine sageGrnItem in item.GRNLines)
            {
                if (sageGrnItem.POPReceiptReturnLine.POPReceiptReturnLine.Equals(popReceiptReturnLine.POPReceiptReturnLine))
                {
                    sageGrnItem.IsSelected = true;
                    sageGrnItem.NewInvoiceCreditQuantity = qty;
                }
            }
        }

        #endregion

        #region Delivery Dates

        /// <summary>
        /// Every check runs even after an earlier one fails, so all problems are logged in one
        /// pass. The result is false if any check failed.
        /// </summary>
        public static bool ValidateMultipleDeliveryDates(Objects.RequestedDeliveryDates requestedDeliveryDates, Action<string> logError)
        {
            bool result = true;
            if (requestedDeliveryDates.Operation == CollectionOperationEnum.None)
            {
                // Defaulting None to Replace changes the caller's object, so
                // SetMultipleDeliveryDates later clears Sage's dates for it.
                requestedDeliveryDates.Operation = CollectionOperationEnum.Replace;
            }

            if (requestedDeliveryDates.Items.Any(d => !d.Date.HasValue))
            {
                logError("A Date must be specified for every RequestedDeliveryDate in the RequestedDeliveryDates collection.");
                result = false;
            }

            if (requestedDeliveryDates.Items.Any(d => !d.Quantity.HasValue))
            {
                logError("A Quantity must be specified for every RequestedDeliveryDate in the RequestedDeliveryDates collection.");
                result = false;
            }

            // Only the positions that were given are checked. Entries without a position are
            // appended later.
            var positions = requestedDeliveryDates.Items.Where(d => d.Position.HasValue).Select(d => d.Position.Value);
            if (positions.Any(p => p < 1))
            {
                logError("The Position of each RequestedDeliveryDate in the RequestedDeliveryDates collection must be 1 or higher.");
                result = false;
            }

            // Duplicates are found by comparing counts. For example, positions 1, 2 and 2 give 3
            // against 2 distinct values.
            if (positions.Count() != positions.Distinct().Count())
            {
                logError("The Position of each RequestedDeliveryDate in the RequestedDeliveryDates collection must be unique.");
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Replace validates totals first and then clears the Sage dates. Each incoming date then
        /// overwrites or appends a Sage date by its one-based Position. Update afterwards rebuilds
        /// the incoming collection from Sage's final dates and validates them. Any other operation
        /// only applies the dates.
        /// </summary>
        public static void SetMultipleDeliveryDates(Objects.RequestedDeliveryDates quaberiaDates, Sage.Accounting.POP.RequestedDeliveryDates sageDates, decimal lineQuantity, ILog log)
        {
            if (quaberiaDates.Operation == CollectionOperationEnum.Replace)
            {
                //Validations
                decimal totalSpecifiedQty = (decimal)quaberiaDates.Items.Sum(zd => (double)zd.Quantity);
                // The cast to double expects every Quantity to be set, which
                // ValidateMultipleDeliveryDates checks. For example, a line of 10 with dates of 4
                // and 6 passes.
                if (totalSpecifiedQty > lineQuantity)
                {
                    throw new Exception($"The total quantity across all delivery dates is {totalSpecifiedQty} which exceeds the line quantity {lineQuantity}");
                }
                // Dates of 4 and 5 on a line of 10 are rejected unless quantity without a delivery
                // date is allowed.
                if (!quaberiaDates.AllowQtyWithNoDeliveryDate && totalSpecifiedQty != lineQuantity)
                {
                    throw new Exception($"The total quantity across all delivery dates is {totalSpecifiedQty}, which doesn't match the line quantity {lineQuantity}");
                }

                //Remove the default date created by Sage
                sageDates.Clear();
            }

            //Adds or update delivery dates to sage based on the Position
            foreach (var quaberiaDate in quaberiaDates.Items)
            {
                Sage.Accounting.POP.RequestedDeliveryDate sageDate;
                if (quaberiaDate.Position != null)
                {
                    // Positions start at 1, so position 1 overwrites sageDates[0]. A position
                    // below 1 is rejected by ValidateMultipleDeliveryDates.
                    if (quaberiaDate.Position <= sageDates.Count)
                    {
                        sageDate = sageDates[quaberiaDate.Position.Value - 1];
                    }
                    else if (quaberiaDate.Position == sageDates.Count + 1)
                    {
                        // A position one past the end appends a new date, which keeps the
                        // positions contiguous.
                        sageDate = sageDates.AddNew();
                    }
                    else
                    {
                        // A gap is not left. With 2 existing dates, position 5 appends the date as
                        // position 3 and writes 3 back to the incoming item.
                        log.Warning($"There is no existing delivery date in Sage at position {quaberiaDate.Position}, a new delivery date will be added at position {sageDates.Count + 1}");
                        sageDate = sageDates.AddNew();
                        quaberiaDate.Position = sageDates.Count;
                    }
                }
                else
                {
                    // A date without a position is appended, and its new position is recorded back
                    // on the incoming item.
                    sageDate = sageDates.AddNew();
                    quaberiaDate.Position = sageDates.Count;
                }

                // Date.Value expects Date to be set, which the validator checks. The time of day
                // is dropped.
                sageDate.DeliveryDate = quaberiaDate.Date.Value.Date;

                try
                {
                    // If Sage raises Ex20503 or Ex20502 while the quantity is set, the exception
                    // is swallowed. The date stays, with whatever quantity Sage holds.
                    sageDate.Quantity = (decimal)quaberiaDate.Quantity;
                }
                catch (Ex20503Exception)
                {
                }
                catch (Ex20502Exception)
                {
                }
            }

            //Update also reports back our order's multiple delivery dates
            if (quaberiaDates.Operation == CollectionOperationEnum.Update)
            {
                // The incoming items are replaced with every Sage date, including ones that were
                // not touched, so the caller sees the line's complete schedule.
                quaberiaDates.Items.Clear();
                decimal totalSpecifiedQty = 0;
                for (int i = 0; i < sageDates.Count; i++)
                {
                    Sage.Accounting.POP.RequestedDeliveryDate sageDate = sageDates[i];
                    totalSpecifiedQty += sageDate.Quantity;
                    quaberiaDates.Items.Add(new Objects.RequestedDeliveryDate
                    {
                        Position = i + 1,
                        Date = sageDate.DeliveryDate,
                        Quantity = (double)sageDate.Quantity
                    });
                }

                //Validations
                if (totalSpecifiedQty > lineQuantity)
                {
                    throw new Exception($"The total quantity across all delivery dates is {totalSpecifiedQty} which exceeds the line quantity {lineQuantity}");
                }
                if (!quaberiaDates.AllowQtyWithNoDeliveryDate && totalSpecifiedQty != lineQuantity)
                {
                    throw new Exception($"The total quantity across all delivery dates is {totalSpecifiedQty}, which doesn't match the line quantity {lineQuantity}");
                }
            }
        }

        #endregion

    }
}

/*
 * Converts between the integration's purchase order objects and the Sage 200 POP API, and drives
 * invoicing or crediting of received purchase order lines. The two enum converters map an incoming
 * status string and confirmation method number onto Sage and local enums, and FetchPurchaseOrder
 * loads one POP order or return by document number. AutoInvoiceOrder sets up a Sage match
 * coordinator, calls SelectInvoiceItems to choose lines and quantities, which calls SelectGrn to
 * pick goods received lines, then posts the result. For delivery dates,
 * ValidateMultipleDeliveryDates changes a Default operation to Update and checks that every Date
 * and Quantity is set; SetMultipleDeliveryDates reads both values through .Value and branches on
 * the operation, so validation is meant to run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaFen.Sage200V8.Helpers;
using WeltaFen.Objects;

namespace WeltaFen.Sage200V8.Helpers
{
    public static class PurchaseOrderHelper
    {
        /// <summary>
        /// Matches the status string against each DocumentStatusType name, case-sensitively, and
        /// maps the hit onto the Sage enum. A null or unmatched string keeps the Open default, so
        /// "OnHold" gives DocumentStatus_OnHold but "onhold" gives DocumentStatus_Open.
        /// </summary>
        public static Sage.Accounting.OrderProcessing.DocumentStatusEnum GetDocumentStatus(string status)
        {
            var edsTempValueType = WeltaFen.Objects.DocumentStatusType.Open;
            // Only the count is cached; the enum values are fetched again on every pass. The loop
            // does not break, so if two names matched, the later one would win.
            var valueTypeLength = Enum.GetValues(typeof(DocumentStatusType)).Length;

            for (int i = 0; i < valueTypeLength; i++)
            {
                if (Enum.GetValues(typeof(DocumentStatusType)).GetValue(i).ToString() == status)
                {
                    edsTempValueType = (DocumentStatusType)Enum.ToObject(typeof(DocumentStatusType), i);
                }
            }

            // Any value without a case here falls through to the Open return below.
            switch (edsTempValueType)
            {
                case DocumentStatusType.Cancelled:
                    return Sage.Accounting.OrderProcessing.DocumentStatusEnum.DocumentStatus_Cancelled;
                case DocumentStatusType.InProgress:
                    return Sage.Accounting.OrderProcessing.DocumentStatusEnum.DocumentStatus_InProgress;
                case DocumentStatusType.OnHold:
                    return Sage.Accounting.OrderProcessing.DocumentStatusEnum.DocumentStatus_OnHold;
                case DocumentStatusType.Open:
                    return Sage.Accounting.OrderProcessing.DocumentStatusEnum.DocumentStatus_Open;
                case DocumentStatusType.Posted:
                    return Sage.Accounting.OrderProcessing.DocumentStatusEnum.DocumentStatus_Posted;
            }
            return Sage.Accounting.OrderProcessing.DocumentStatusEnum.DocumentStatus_Open;
        }

        /// <summary>
        /// Only Print and Telephone are recognised; any other number, including those of other
        /// ConfirmationMethod members, returns Unknown.
        /// </summary>
        public static ConfirmationMethod GetConfirmationMethodFromInt(int confMethod)
        {
            var confirmationMethodEnum = ConfirmationMethod.Unknown;

            switch (confMethod)
            {
                case (int)ConfirmationMethod.Print:
                    confirmationMethodEnum = ConfirmationMethod.Print;
                    break;
                case (int)ConfirmationMethod.Telephone:
                    confirmationMethodEnum = ConfirmationMethod.Telephone;
                    break;
            }

            return confirmationMethodEnum;
        }


        /// <summary>
        /// The error is attached to the order before the order is added, so the failed collection
        /// holds the order together with the reason it failed.
        /// </summary>
        public static void AddToErrorsCollectionFailedPurchaseOrder(PurchaseOrderCollection failedPurchaseOrders, PurchaseOrder purchaseOrder, string errorName, string errorDescription)
        {
            purchaseOrder.Errors.Add(new WeltaFen.Objects.Error(errorName, errorDescription));
            failedPurchaseOrders.Add(purchaseOrder);
        }

        /// <summary>
        /// With the default argument this searches purchase orders; passing false searches returns
        /// instead, because document numbers are matched only within the chosen type.
        /// </summary>
        public static Sage.Accounting.POP.POPOrderReturn FetchPurchaseOrder(string purchaseOrderReturnNumber, bool isPurchaseOrder = true)
        {
            var popOrderReturns = new Sage.Accounting.POP.POPOrderReturns();

            var typeToMatch = isPurchaseOrder ? Sage.Accounting.POP.POPDocumentTypeEnum.POPDocType_PurchaseOrder
                                              : Sage.Accounting.POP.POPDocumentTypeEnum.POPDocType_Return;

            // Clearing first means the query filters on nothing but document type and number.
            popOrderReturns.Query.Filters.Clear();
            popOrderReturns.Query.Filters.Add(new Sage.ObjectStore.Filter("DocumentType", typeToMatch));
            popOrderReturns.Query.Filters.Add(new Sage.ObjectStore.Filter("DocumentNo", purchaseOrderReturnNumber));

            popOrderReturns.Query.Find();

            return popOrderReturns.First;
        }

        /// <summary>
        /// Invoices a purchase order, or credits a return, against goods received, and returns true
        /// only when SelectInvoiceItems selected at least one line and Post ran. Exceptions are not
        /// rethrown: they are sent to logErrorAction and the method returns false. When the logging
        /// target is a PurchaseInvoice, its UniqueId is also set from the posted document.
        /// </summary>
        public static bool AutoInvoiceOrder<T>(List<Sage.Common.Data.DbKey> popReceiptReturnAdjustmentDbKeys, string invoiceNumber, string secondReference, DateTime? invoiceDate,
            Sage.Accounting.POP.POPOrderReturn popOrderReturn, T loggingTarget, Action<T, string> logWarningAction, Action<T, Exception, string> logErrorAction,
            ItemCollection invoiceItems = null, bool allowUnmatchedInvoiceQuantities = false, bool allowOverInvoicing = false)
            where T : BaseObject
        {
            var success = false;
            Sage.Accounting.POP.POPMatchInvCredCoordinator popMatchInvCredCoordinator = null;
            try
            {
                popMatchInvCredCoordinator = new Sage.Accounting.POP.POPMatchInvCredCoordinator();
                // Warning 20450 is always registered for this coordinator, and 20541 only when
                // unmatched quantities are allowed. The matching Delete calls at the end of the
                // try block run only if no exception is thrown.
                Sage.Accounting.Application.AllowableWarnings.Add(popMatchInvCredCoordinator, typeof(Sage.Accounting.Exceptions.Ex20450Exception));
                if (allowUnmatchedInvoiceQuantities)
                {
                    Sage.Accounting.Application.AllowableWarnings.Add(popMatchInvCredCoordinator, typeof(Sage.Accounting.Exceptions.Ex20541Exception));
                }

                // Any document type other than Return is treated as an invoice match; a Return
                // produces a credit note.
                popMatchInvCredCoordinator.MatchInvoices = popOrderReturn.DocumentType != Sage.Accounting.POP.POPDocumentTypeEnum.POPDocType_Return;
                popMatchInvCredCoordinator.Supplier = popOrderReturn.Supplier;

                // A supplied date has its time part dropped. A null date or null number leaves the
                // coordinator's own default in place.
                popMatchInvCredCoordinator.InvoiceCreditDate = invoiceDate.HasValue ? invoiceDate.Value.Date : popMatchInvCredCoordinator.InvoiceCreditDate;
                popMatchInvCredCoordinator.InvoiceCreditNo = invoiceNumber ?? popMatchInvCredCoordinator.InvoiceCreditNo;

                popMatchInvCredCoordinator.PopulateInvCredItems();

                if (!popMatchInvCredCoordinator.InvCredItems.IsEmpty)
                {
                    // GRN lines are chosen only when matchOrderOnly is false. That flag is true
                    // only for invoice matching with the ledger's MatchInvCredToOrdRetOnly setting
                    // switched on.
                    if (SelectInvoiceItems(popMatchInvCredCoordinator.InvCredItems, popMatchInvCredCoordinator.MatchInvoices &&
                        popMatchInvCredCoordinator.POPLedger.Setting.MatchInvCredToOrdRetOnly, popOrderReturn.DocumentNo, popReceiptReturnAdjustmentDbKeys, invoiceItems,
                        allowUnmatchedInvoiceQuantities, allowOverInvoicing))
                    {
                        Sage.Accounting.TradeLedger.TradingInstrument tradingInstrument = null;
                        tradingInstrument = popMatchInvCredCoordinator.Post();

                        if (tradingInstrument != null)
                        {
                            // The number is written again after posting, falling back to the
                            // coordinator's number when none was supplied, and then saved with
                            // Update.
                            tradingInstrument.InstrumentNo = invoiceNumber ?? popMatchInvCredCoordinator.InvoiceCreditNo;
                            if (!string.IsNullOrEmpty(secondReference))
                            {
                                tradingInstrument.SecondReferenceNo = secondReference;
                            }
                            tradingInstrument.Update();

                            //Set UniqueId to be the URN of the posted invoice/credit note
                            if (loggingTarget is PurchaseInvoice purchaseInvoice)
                            {
                                // If the posting reference is null, UniqueId becomes null.
                                purchaseInvoice.UniqueId = tradingInstrument.PostingReference?.URN.ToString();
                            }
                        }

                        // This is set even when Post returns null, as long as lines were selected.
                        success = true;
                    }
                }

                if (!success)
                {
                    // Covers both an empty item list and a selection that chose no lines.
                    logWarningAction(loggingTarget, "There are no items to print.");
                }

                Sage.Accounting.Application.AllowableWarnings.Delete(popMatchInvCredCoordinator, typeof(Sage.Accounting.Exceptions.Ex20450Exception));
                if (allowUnmatchedInvoiceQuantities)
                {
                    Sage.Accounting.Application.AllowableWarnings.Delete(popMatchInvCredCoordinator, typeof(Sage.Accounting.Exceptions.Ex20541Exception));
                }
            }
            catch (Exception ex)
            {
                Sage.Common.Exceptions.ExceptionManager.WriteExceptionMessageToDebugWindow(ex);
                // The wording of the log message follows the document type, using the same test as
                // MatchInvoices above.
                var docType = popOrderReturn.DocumentType == Sage.Accounting.POP.POPDocumentTypeEnum.POPDocType_Return ? "credit note" : "invoice";
                logErrorAction(loggingTarget, ex, $"Failed to create {docType}");
            }
            finally
            {
                // Null-conditional because the constructor itself may have thrown.
                popMatchInvCredCoordinator?.Dispose();
            }

            return success;
        }

        /// <summary>
        /// Chooses invoice quantities on the coordinator's items for one document and, unless
        /// matchOrderOnly is set, spreads each quantity across GRN lines. Returns true if any line
        /// was selected. Quantity-rule breaches throw and are caught in AutoInvoiceOrder.
        /// </summary>
        private static bool SelectInvoiceItems(Sage.Accounting.POP.POPInvCredItems items, bool matchOrderOnly, string documentNo, List<Sage.Common.Data.DbKey> popReceiptReturnAdjustmentDbKeys, 
           ItemCollection invoiceItems, bool allowUnmatchedInvoiceQuantities, bool allowOverInvoicing)
        {
            var success = false;

            items.Query.Filters.Add(new Sage.ObjectStore.Filter("DocumentNo", documentNo));
            items.Find();

            // OR-ed, so a receipt line qualifies if it belongs to any one of the given receipt,
            // return or adjustment keys.
            var receiptReturnFilters = new Sage.ObjectStore.Filters();
            receiptReturnFilters.LogicalOperator = Sage.Common.Data.LogicalOperator.Or;
            foreach (var dbKey in popReceiptReturnAdjustmentDbKeys)
            {
                receiptReturnFilters.Add(new Sage.ObjectStore.Filter("POPReceiptReturnDbKey", dbKey));
            }

            foreach (Sage.Accounting.POP.POPInvCredItem itm in items)
            {
                // The same filter group is added to every line's receipt query, which limits the
                // GRN lines the allocation loop below walks through.
                itm.POPOrderReturnLine.POPReceiptReturnLines.Query.Filters.Add(receiptReturnFilters);
                itm.POPOrderReturnLine.POPReceiptReturnLines.Find();

                Item invoiceItem = null;

                // If a non-empty invoiceItems list is given, only lines whose ItemCode equals an
                // item's Sku are invoiced, and the first matching item is used. A null or empty
                // list invoices every line at its full available quantity.
                if (invoiceItems != null
                    && invoiceItems.Count > 0)
                {
                    foreach (Item itemToInvoice in invoiceItems)
                    {
                        if (itemToInvoice.Sku == itm.POPOrderReturnLine.ItemCode)
                        {
                            invoiceItem = itemToInvoice;
                            break;
                        }
                    }

                    if (invoiceItem == null)
                    {
                        //If no item was passed to the API, invoice nothing
                        continue;
                    }
                }

                // Received minus already invoiced, so 10 received with 4 invoiced leaves 6
                // available.
                var maxAvailableInvoiceQty = itm.POPOrderReturnLine.ReceiptReturnQuantity - itm.POPOrderReturnLine.InvoiceCreditQuantity;
                var quantityToInvoice = maxAvailableInvoiceQty;
                if (invoiceItem != null)
                {
                    if (invoiceItem.QtyInvoiced != null)
                    {
                        // An explicit QtyInvoiced replaces the available quantity. Without one,
                        // the line uses the full available amount.
                        quantityToInvoice = (decimal)invoiceItem.QtyInvoiced;

                        // Checked against the ordered quantity: with 10 ordered, 4 invoiced and 7
                        // requested, 4 + 7 = 11 > 10, which throws unless over-invoicing is
                        // allowed.
                        if (!allowOverInvoicing
                            && (quantityToInvoice + itm.POPOrderReturnLine.InvoiceCreditQuantity) > itm.POPOrderReturnLine.LineQuantity)
                        {
                            throw new Exception(string.Format("The quantity to invoice for {0} is {1}, but this would take invoiced quantity above the quantity ordered which is {2}. To allow a higher quantity to be invoiced than was ordered, set AllowOverInvoicing to true in the XML.",
                                invoiceItem.Sku, quantityToInvoice, itm.POPOrderReturnLine.LineQuantity));
                        }

                        // Checked against the received quantity: 7 requested with 6 available
                        // throws unless unmatched quantities are allowed.
                        if (!allowUnmatchedInvoiceQuantities && quantityToInvoice > maxAvailableInvoiceQty)
                        {
                            throw new Exception(string.Format("The quantity to invoice for {0} is {1}, but the quantity available to invoice is {2}. To allow products to be invoiced before they are received, set AllowUnmatchedInvoiceQuantities to true in the XML.",
                                invoiceItem.Sku, quantityToInvoice, maxAvailableInvoiceQty));
                        }
                    }
                }

                // A zero or negative quantity leaves the line unselected, for example when nothing
                // has been received and no quantity was supplied.
                if (quantityToInvoice > decimal.Zero)
                {
                    itm.IsSelected = true; //Select line
                    itm.LineUnitQuantity = quantityToInvoice;
                    // Validate runs after both the selection and the quantity are set on the line.
                    itm.Validate();

                    success = true;

                    if (!matchOrderOnly)
                    {
                        // Select GRNs, up to the selected invoice quantity
                        var invoicedQty = 0m;
                        var receiptReturnLines = itm.POPOrderReturnLine.POPReceiptReturnLines;
                        // Allocates greedily in list order. To invoice 7 against GRNs with 5 and 4
                        // remaining, it takes 5 and then 2, and stops. If the GRNs hold less than
                        // the requested total, the loop ends with part of the quantity
                        // unallocated.
                        for (var i = 0; i < receiptReturnLines.Count; i++)
                        {
                            var grnLine = receiptReturnLines[i];
                            var grnRemainingQty = grnLine.ReceiptReturnQuantity - grnLine.InvoiceCreditQuantity;
                            var qtyRemainingToReceive = quantityToInvoice - invoicedQty;
                            var qtyToReceive = qtyRemainingToReceive < grnRemainingQty ? qtyRemainingToReceive : grnRemainingQty;

                            SelectGrn(itm, grnLine, qtyToReceive);

                            invoicedQty += qtyToReceive;
                            if (invoicedQty >= quantityToInvoice)
                            {
                                break;
                            }
                        }
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Finds the coordinator's GRN entries that refer to the given receipt line. It compares
        /// the underlying POPReceiptReturnLine objects and marks every match with the quantity.
        /// </summary>
        private static void SelectGrn(Sage.Accounting.POP.POPInvCredItem item, Sage.Accounting.PersistentPOPReceiptReturnLine popReceiptReturnLine, decimal qty)
        {
            foreach (Sage.Accounting.POP.POPMatchInvCredGRNLine grnItem in item.GRNLines)
            {
                if (grnItem.POPReceiptReturnLine.POPReceiptReturnLine.Equals(popReceiptReturnLine.POPReceiptReturnLine))
                {
                    grnItem.IsSelected = true;
                    grnItem.LineUnitQuantity = qty;
                }
            }
        }

        /// <summary>
        /// Checks four rules and logs each failure instead of stopping at the first, so one call
        /// can report several errors. It also changes the caller's collection, turning a Default
        /// operation into Update.
        /// </summary>
        public static bool ValidateMultipleDeliveryDates(WeltaFen.Objects.RequestedDeliveryDates requestedDeliveryDates, Action<string> logError)
        {
            var valid = true;

            if (requestedDeliveryDates.Operation == CollectionOperationEnum.Default)
            {
                requestedDeliveryDates.Operation = CollectionOperationEnum.Update;
            }

            if ((requestedDeliveryDates.Items.Any(d => d.Date == null)))
            {
                logError("A Date must be specified for every RequestedDeliveryDate in the RequestedDeliveryDates collection.");
                valid = false;
            }

            if ((requestedDeliveryDates.Items.Any(d => d.Quantity == null)))
            {
                logError("A Quantity must be specified for every RequestedDeliveryDate in the RequestedDeliveryDates collection.");
                valid = false;
            }

            // This query is lazy and runs again for each check. Entries without a Position are
            // ignored, so any number of unpositioned dates pass; positions 1, 2, 2 fail the
            // uniqueness check.
            var positionsSet = requestedDeliveryDates.Items.Where(d => d.Position != null).Select(d => d.Position.Value);
            if (positionsSet.Any(p => p < 1))
            {
                logError("The Position of each RequestedDeliveryDate in the RequestedDeliveryDates collection must be 1 or higher.");
                valid = false;
            }

            if (positionsSet.Count() != positionsSet.Distinct().Count())
            {
                logError("The Position of each RequestedDeliveryDate in the RequestedDeliveryDates collection must be unique.");
                valid = false;
            }

            return valid;
        }

        /// <param name="quaberiaDates">Use for GET and (lineQty != 0) SET</param>
        /// <param name="sageDates">Use for SET (lineQty != 0)</param>
        public static void SetMultipleDeliveryDates(WeltaFen.Objects.RequestedDeliveryDates quaberiaDates, Sage.Accounting.POP.RequestedDeliveryDates sageDates, decimal lineQuantity, Quaberia.Core.Interfaces.ILog log)
        {
            // Update replaces Sage's dates with the request. The totals are checked against the
            // line quantity first, and only then are the existing Sage dates cleared. With a line
            // quantity of 10, dates of 4 and 6 pass; 4 and 7 always throw; 4 and 5 throw unless
            // AllowQtyWithNoDeliveryDate is set.
            if (quaberiaDates.Operation == CollectionOperationEnum.Update)
            {
                // Calls .Value on every Quantity, so a null throws here;
                // ValidateMultipleDeliveryDates rejects nulls ahead of this.
                var deliveryQtys = (decimal)quaberiaDates.Items.Sum(zd => zd.Quantity.Value);

                if (deliveryQtys > lineQuantity)
                {
                    throw new Exception(string.Format("The total quantity across all delivery dates is {0} which exceeds the line quantity {1}",
                                                      deliveryQtys,
                                                      lineQuantity));
                }

                if (!quaberiaDates.AllowQtyWithNoDeliveryDate &&
                    deliveryQtys != lineQuantity)
                {
                    throw new Exception(string.Format("The total quantity across all delivery dates is {0}, which doesn't match the line quantity {1}",
                                                      deliveryQtys,
                                                      lineQuantity));
                }

                // After the clear Count is 0, so in Update mode position 1 is appended and any
                // higher position falls into the warning branch below.
                sageDates.Clear();
            }

            foreach (var zd in quaberiaDates.Items)
            {
                Sage.Accounting.POP.RequestedDeliveryDate sd;

                if (zd.Position != null)
                {
                    //If it is aleady existing, or one past the last available position, set it
                    if (zd.Position <= sageDates.Count)
                    {
                        sd = sageDates[zd.Position.Value - 1];
                    }
                    else if (zd.Position == sageDates.Count + 1)
                    {
                        // A position exactly one past the end is appended, which keeps the
                        // requested and actual positions the same.
                        sd = sageDates.AddNew();
                    }
                    else
                    {
                        //Position is currently a pointless input since we need to use AddNew, so log a warning if we couldn't use it.
                        log.Warning(string.Format("There is no existing delivery date in Sage at position {0}, a new delivery date will be added at position {1}",
                            zd.Position, sageDates.Count + 1));
                        sd = sageDates.AddNew();
                        // Position is rewritten to the slot actually used. For example, position 5
                        // requested when Sage holds 2 dates becomes 3.
                        zd.Position = sageDates.Count;
                    }
                }
                else
                {
                    sd = sageDates.AddNew();
                    zd.Position = sageDates.Count;
                }

                // Only the date part is stored.
                sd.DeliveryDate = zd.Date.Value.Date;

                try
                {
                    // Sage checks each quantity against the line quantity as it is set. Only these
                    // two warnings are swallowed; any other exception is passed on to the caller.
                    sd.Quantity = (decimal)zd.Quantity.Value;
                }
                catch (Sage.Accounting.Exceptions.Ex20503Exception)
                {
                    //Ignore the POPWarning saying that the quantity doesn't match the line quantity, since the line quantity
                    //hasn't been set onto the line yet
                }
                catch (Sage.Accounting.Exceptions.Ex20502Exception)
                {
                    //Ignore the POPWarning saying that the quantity exceeds the line quantity, since the line quantity
                    //hasn't been set onto the line yet
                }
            }

            // All rebuilds the caller's list from Sage's full set, using 1-based positions and
            // double quantities. It then runs the same total checks on Sage's totals, which
            // include any existing dates the request did not touch. A Default operation skips both
            // this block and the Update pre-check.
            if (quaberiaDates.Operation == CollectionOperationEnum.All)
            {
                quaberiaDates.Items.Clear();

                var deliveryQtys = 0m;
                for (var i = 0; i < sageDates.Count; i++)
                {
                    Sage.Accounting.POP.RequestedDeliveryDate sd = sageDates[i];

                    deliveryQtys += sd.Quantity;

                    quaberiaDates.Items.Add(new RequestedDeliveryDate
                    {
                        Position = i + 1,
                        Date = sd.DeliveryDate,
                        Quantity = (double)sd.Quantity
                    });
                }

                if (deliveryQtys > lineQuantity)
                {
                    throw new Exception(string.Format("The total quantity across all delivery dates is {0} which exceeds the line quantity {1}",
                                                      deliveryQtys,
                                                      lineQuantity));
                }

                if (!quaberiaDates.AllowQtyWithNoDeliveryDate &&
                    deliveryQtys != lineQuantity)
                {
                    throw new Exception(string.Format("The total quantity across all delivery dates is {0}, which doesn't match the line quantity {1}",
                                                      deliveryQtys,
                                                      lineQuantity));
                }
            }
        }
    }
}

/*
 * Maps status text and confirmation method codes to Sage enum values, looks up a purchase order or
 * return by number, and records failed orders. AutoInvoiceOrder fills a Sage
 * POPMatchInvCredCoordinator, calls SelectInvoiceItems to choose order lines and spread their
 * quantities over receipt or return lines through SelectGrn, then posts the result and stamps the
 * posted document's references. The two delivery date helpers must run in order.
 * ValidateMultipleDeliveryDates sets a default operation and checks that each date and quantity is
 * present. SetMultipleDeliveryDates relies on that when it reads them with .Value while copying
 * dates into Sage's list by position and, for Fetch, copying Sage's list back.
 */
using Sage.Accounting.POP;
using Sage.Common.Data;
using Sage.Common.Exceptions;
using Sage.ObjectStore;
using System;
using WeltaFen.Objects;
using Application = Sage.Accounting.Application;
using System.Linq;
using System.Collections.Generic;
using Quaberia.Core.Interfaces;

namespace WeltaFen.Sage200V10.Helpers
{
    public static class PurchaseOrderHelper
    {
        /// <summary>
        /// Matches the status text against the enum member names, case-sensitively. Unmatched or
        /// null text is treated as Released, which maps to Quotation.
        /// </summary>
        public static Sage.Accounting.OrderProcessing.DocumentStatusEnum GetDocumentStatus(string status)
        {
            WeltaFen.Objects.DocumentStatusType documentStatusType = DocumentStatusType.Released;
            string text = string.Empty;
            // The loop runs over every member without breaking, so if two members render to the
            // same text the later one wins; for example "InProgress" ends as Ordered, while
            // "inprogress" finds no match and stays Released.
            int length = Enum.GetValues(typeof(DocumentStatusType)).Length;
            for (int i = 0; i < length; i++)
            {
                // Each member is compared through its ToString name, so the input must match the
                // declared name exactly.
                text = Enum.GetValues(typeof(DocumentStatusType)).GetValue(i).ToString();
                if (text == status)
                {
                    documentStatusType = (DocumentStatusType)Enum.ToObject(typeof(DocumentStatusType), i);
                }
            }
            // InProgress maps to Ordered and PartDelivered to PartiallyReceived; the other named
            // cases keep their own meaning, and any member not listed falls to the default.
            switch (documentStatusType)
            {
                case DocumentStatusType.Complete:
                    return Sage.Accounting.OrderProcessing.DocumentStatusEnum.Complete;

                case DocumentStatusType.InProgress:
                    return Sage.Accounting.OrderProcessing.DocumentStatusEnum.Ordered;

                case DocumentStatusType.PartDelivered:
                    return Sage.Accounting.OrderProcessing.DocumentStatusEnum.PartiallyReceived;

                case DocumentStatusType.Released:
                    return Sage.Accounting.OrderProcessing.DocumentStatusEnum.Quotation;

                case DocumentStatusType.Expired:
                    return Sage.Accounting.OrderProcessing.DocumentStatusEnum.Expired;

                default:
                    return Sage.Accounting.OrderProcessing.DocumentStatusEnum.Quotation;
            }
        }

        /// <summary>
        /// Only codes 0 and 2 are recognised: 0 gives Fax, 2 gives Print, and any other value,
        /// including 1 or a negative number, gives Unknown.
        /// </summary>
        public static WeltaFen.Objects.ConfirmationMethod GetConfirmationMethodFromInt(int confMethod)
        {

            WeltaFen.Objects.ConfirmationMethod conf = ConfirmationMethod.Unknown;

            switch (confMethod)
            {
                case 0:
                    conf = ConfirmationMethod.Fax; break;
                case 2:
                    conf = ConfirmationMethod.Print; break;
                default:
                    conf = ConfirmationMethod.Unknown; break;
            }

            return conf;
        }

        /// <summary>
        /// The error is attached to the order itself before the order is added to the failed
        /// collection, so whoever reads the collection sees why each order failed.
        /// </summary>
        public static void AddToErrorsCollectionFailedPurchaseOrder(PurchaseOrderCollection failedPurchaseOrders, PurchaseOrder purchaseOrder, string errorName, string errorDescription)
        {
            purchaseOrder.Errors.Add(new Error(errorName, errorDescription));
            failedPurchaseOrders.Add(purchaseOrder);
        }

        /// <summary>
        /// Despite the parameter name, the same number lookup serves both document kinds: true
        /// searches purchase orders, false searches purchase order returns.
        /// </summary>
        public static POPOrderReturn FetchPurchaseOrder(string purchaseOrderReturnNumber, bool isPurchaseOrder = true)
        {
            POPOrderReturns popOrderReturns = new POPOrderReturns();
            POPDocumentTypeEnum type = isPurchaseOrder ? POPDocumentTypeEnum.PurchaseOrder : POPDocumentTypeEnum.PurchaseOrderReturn;

            // Filters are cleared first so that only the document type and number restrict the
            // search.
            popOrderReturns.Query.Filters.Clear();
            popOrderReturns.Query.Filters.Add(new Filter("DocumentType", type));
            popOrderReturns.Query.Filters.Add(new Filter("DocumentNo", purchaseOrderReturnNumber));
            popOrderReturns.Query.Find();
            return popOrderReturns.First;
        }

        /// <summary>
        /// Returns true only when a document was posted; every failure is reported through
        /// logErrorAction instead of being thrown, and the coordinator is disposed whatever
        /// happens.
        /// </summary>
        public static bool AutoInvoiceOrder<T>(List<DbKey> popReceiptReturnAdjustmentDbKeys, string invoiceNumber,
            string secondReference, DateTime? invoiceDate, POPOrderReturn popOrderReturn, T loggingTarget,
            Action<T, string> logWarningAction, Action<T, Exception, string> logErrorAction, ItemCollection invoiceItems = null, bool allowUnmatchedInvoiceQuantities = false, bool allowOverInvoicing = false) where T : BaseObject
        {
            Boolean entryCreatedAndPosted = false;
            POPMatchInvCredCoordinator popMatchInvCredCoordinator = null;

            try
            {
                popMatchInvCredCoordinator = new POPMatchInvCredCoordinator();

                // Ex20450Exception is registered as an allowable warning for this coordinator
                // only; Ex20541Exception is added as well when unmatched quantities are allowed,
                // and both are removed again after posting.
                Application.AllowableWarnings.Add(popMatchInvCredCoordinator, typeof(Sage.Accounting.Exceptions.Ex20450Exception));

                if (allowUnmatchedInvoiceQuantities)
                    Application.AllowableWarnings.Add(popMatchInvCredCoordinator, typeof(Sage.Accounting.Exceptions.Ex20541Exception));

                // Returns are credited rather than matched to invoices, so MatchInvoices is false
                // only for a purchase order return.
                popMatchInvCredCoordinator.MatchInvoices = popOrderReturn.DocumentType == POPDocumentTypeEnum.PurchaseOrderReturn ? false : true;
                popMatchInvCredCoordinator.Supplier = popOrderReturn.Supplier;
                // A null date or a null invoice number leaves the coordinator's own value in
                // place; the date is truncated to midnight.
                popMatchInvCredCoordinator.InvoiceCreditDate = invoiceDate.HasValue ? invoiceDate.Value.Date : popMatchInvCredCoordinator.InvoiceCreditDate;
                popMatchInvCredCoordinator.InvoiceCreditNo = invoiceNumber ?? popMatchInvCredCoordinator.InvoiceCreditNo;
                popMatchInvCredCoordinator.PopulateInvCredItems();

                if (!popMatchInvCredCoordinator.InvCredItems.IsEmpty) // all of the ones on the order and receipt are already invoiced
                {
                    // Matching to the order alone applies only when invoices are matched and the
                    // ledger setting MatchInvCredToOrdRetOnly is on; otherwise quantities are also
                    // spread over receipt or return lines.
                    bool invoiceItemsSelected = SelectInvoiceItems(popMatchInvCredCoordinator.InvCredItems, popMatchInvCredCoordinator.MatchInvoices && popMatchInvCredCoordinator.POPLedger.Setting.MatchInvCredToOrdRetOnly, popOrderReturn.DocumentNo, popReceiptReturnAdjustmentDbKeys, invoiceItems, allowUnmatchedInvoiceQuantities, allowOverInvoicing);
                    if (invoiceItemsSelected)
                    {
                        Sage.Accounting.PurchaseLedger.PendingPurchaseBatchEntry newBatch = popMatchInvCredCoordinator.Post();

                        // Only the first batch item's trade instrument is updated; its number is
                        // set again after posting so that the supplied invoice number, or the
                        // coordinator's number when none was supplied, appears on the posted
                        // document.
                        var tradeInstrument = newBatch.BatchItems[0].TradeInstrument;
                        if (tradeInstrument != null)
                        {
                            tradeInstrument.InstrumentNo = invoiceNumber ?? popMatchInvCredCoordinator.InvoiceCreditNo;
                            if (!string.IsNullOrEmpty(secondReference))
                            {
                                tradeInstrument.SecondReferenceNo = secondReference;
                            }
                            tradeInstrument.Update();

                            // When the logging target is a purchase invoice, its UniqueId receives
                            // the posting reference's URN as text, or null when there is no
                            // posting reference.
                            if (loggingTarget is PurchaseInvoice purchaseInvoice)
                            {
                                (loggingTarget as PurchaseInvoice).UniqueId = tradeInstrument.PostingReference?.URN.ToString();
                            }
                        }

                        entryCreatedAndPosted = true;
                    }
                    else
                    {
                        logWarningAction.Invoke(loggingTarget, $"There are no items to print.");
                    }
                }

                Application.AllowableWarnings.Delete(popMatchInvCredCoordinator, typeof(Sage.Accounting.Exceptions.Ex20450Exception));

                if (allowUnmatchedInvoiceQuantities)
                    Application.AllowableWarnings.Delete(popMatchInvCredCoordinator, typeof(Sage.Accounting.Exceptions.Ex20541Exception));
            }
            catch (Exception ex)
            {
                ExceptionManager.WriteExceptionMessageToDebugWindow(ex);
                // The message names a credit note for returns and an invoice otherwise, matching
                // the MatchInvoices choice above.
                var docType = popOrderReturn.DocumentType == POPDocumentTypeEnum.PurchaseOrderReturn ? "credit note" : "invoice";
                logErrorAction.Invoke(loggingTarget, ex, $"Failed to create {docType}");
            }
            finally
            {
                if (popMatchInvCredCoordinator != null)
                {
                    popMatchInvCredCoordinator.Dispose();
                }
            }

            return entryCreatedAndPosted;
        }

        /// <summary>
        /// Select the items to invoice or credit, and also select the receipts or return lines for each item.
        /// </summary>
        /// <param name="items">The invoice/credit items</param>
        /// <param name="matchOrderOnly">True to match to an order or return only, false to match to an order/return and receipt/return.</param>
        /// <param name="documentNo">The order or return number to select items from.</param>
        /// <param name="popReceiptReturnAdjustmentDbKeys">The receipts or returns to select receipt/return lines from.</param>
        /// <param name="invoiceItems">An optional list of invoice items and their quantities that can specify item quantities to invoice rather than just invoicing the full quantity.</param>
        /// <returns>True if at least one item or line was selected.</returns>
        static bool SelectInvoiceItems(POPInvCredItems items, bool matchOrderOnly, string documentNo, List<DbKey> popReceiptReturnAdjustmentDbKeys, ItemCollection invoiceItems, bool allowUnmatchedInvoiceQuantities, bool allowOverInvoicing)
        {
            bool itemsSelected = false;
            // The same DocumentNo filter narrows the coordinator's items to the one order or
            // return before they are enumerated.
            items.Query.Filters.Add(new Filter("DocumentNo", documentNo));
            items.Find();
            // One OR filter is built over all supplied receipt or return keys, and that single
            // Filters object is attached to every order line's receipt query below.
            Filters filters = new Filters();
            filters.LogicalOperator = LogicalOperator.Or;

            foreach (var popReceiptReturnAdjustmentDbKey in popReceiptReturnAdjustmentDbKeys)
            {
                filters.Add(new Filter("POPReceiptReturnDbKey", popReceiptReturnAdjustmentDbKey));
            }

            foreach (POPInvCredItem item in items)
            {
                item.POPOrderReturnLine.POPReceiptReturnLines.Query.Filters.Add(filters);
                item.POPOrderReturnLine.POPReceiptReturnLines.Find();

                Item invoiceItem = null;

                // When a non-empty invoiceItems list is given, it acts as a whitelist: the first
                // entry whose Sku equals the line's item code supplies the quantity, and lines
                // with no matching Sku are skipped entirely.
                if (invoiceItems != null && invoiceItems.Count > 0)
                {
                    foreach(WeltaFen.Objects.Item i in invoiceItems)
                    {
                        if (i.Sku == item.POPOrderReturnLine.ItemCode)
                        {
                            invoiceItem = i;
                            break;
                        }
                    }

                    if (invoiceItem == null)
                    {
                        continue;
                    }
                }

                // we can ignore any already invoiced items
                // if this is a return, note the only way we can tell it has been fully invoiced if its the same as the return quantity, because this is a negative
                decimal maxQty = (item.POPOrderReturnLine.ReceiptReturnQuantity - item.POPOrderReturnLine.InvoiceCreditQuantity);
                // By default the line is invoiced for everything received and not yet invoiced;
                // for example 8 received and 3 invoiced gives 5.
                decimal lineUnitQuantity = maxQty;

                if (invoiceItem != null && invoiceItem.QtyInvoiced.HasValue)
                {
                    lineUnitQuantity = (decimal)invoiceItem.QtyInvoiced.Value;

                    // Example: ordered 10, already invoiced 4, requested 7 gives 11, which is
                    // above 10 and throws unless allowOverInvoicing is set.
                    if (!allowOverInvoicing && (lineUnitQuantity + item.POPOrderReturnLine.InvoiceCreditQuantity) > item.POPOrderReturnLine.LineQuantity)
                    {
                        throw new Exception($"The quantity to invoice for {invoiceItem.Sku} is {lineUnitQuantity}, but this would take invoiced quantity above the quantity ordered which is {item.POPOrderReturnLine.LineQuantity}. To allow a higher quantity to be invoiced than was ordered, set AllowOverInvoicing to true in the XML.");
                    }

                    // Example: received 5, invoiced 4 gives maxQty 1, so a request for 3 throws
                    // unless allowUnmatchedInvoiceQuantities is set.
                    if (!allowUnmatchedInvoiceQuantities && lineUnitQuantity > maxQty)
                    {
                        throw new Exception($"The quantity to invoice for {invoiceItem.Sku} is {lineUnitQuantity}, but the quantity available to invoice is {maxQty}. To allow products to be invoiced before they are received, set AllowUnmatchedInvoiceQuantities to true in the XML.");
                    }
                }
                
                // A zero or negative quantity leaves the line unselected, so it adds nothing to
                // the posting and does not count towards the result.
                if (lineUnitQuantity > 0)
                {
                    item.IsSelected = true;

                    // in very rare cases we need to specify the quantity to invoice to be different than the amount remaining.
                    // Its assumed that if this is the case there is a reason the other software wasn't able to bill them all in one go.
                    item.LineUnitQuantity = lineUnitQuantity;
                    // Validate runs after the quantity is set so the coordinator checks the
                    // selected line with its final quantity.
                    item.Validate();
                    itemsSelected = true;

                    if (!matchOrderOnly)
                    {
                        // The quantity is spread over the receipt or return lines in the order
                        // they were found, each taking at most what it has left to invoice.
                        // Example: 10 to invoice over lines with 6 and 8 outstanding gives 6 to
                        // the first and 4 to the second, then the loop stops.
                        decimal accumQty = 0;

                        for (int i = 0; i < item.POPOrderReturnLine.POPReceiptReturnLines.Count; i++)
                        {
                            if (accumQty <= lineUnitQuantity)
                            {
                                Sage.Accounting.PersistentPOPReceiptReturnLine popReceiptReturnLine = item.POPOrderReturnLine.POPReceiptReturnLines[i];
                                decimal maximumQty = popReceiptReturnLine.ReceiptReturnQuantity - popReceiptReturnLine.InvoiceCreditQuantity;
                                decimal qty = lineUnitQuantity - accumQty;

                                if (qty >= maximumQty)
                                {
                                    qty = maximumQty;
                                }

                                SelectGrn(item, popReceiptReturnLine, qty);
                                accumQty += qty;
                            }

                            // The break is tested after every line, so no further receipt lines
                            // are touched once the full quantity has been placed.
                            if (accumQty >= lineUnitQuantity)
                            {
                                break;
                            }
                        }
                    }
                }
            }

            return itemsSelected;
        }
        /// <summary>
        /// Selects the GRN lines of the item that match the receipt or return line and sets their quantity.
        /// </summary>
        static void SelectGrn(POPInvCredItem item, Sage.Accounting.PersistentPOPReceiptReturnLine popReceiptReturnLine, decimal qty)
        {
            // Every GRN line that points to the given receipt or return line is selected with the
            // same quantity; a receipt line with no matching GRN line selects nothing.
            foreach (POPMatchInvCredGRNLine grnLine in item.GRNLines)
            {
                if (grnLine.POPReceiptReturnLineID.Equals(popReceiptReturnLine.POPReceiptReturnLine))
                {
                    grnLine.IsSelected = true;
                    grnLine.LineUnitQuantity = qty;
                }
            }
        }

        /// <summary>
        /// Validates multiple delivery dates in Quaberia against the requirements of Sage.
        /// </summary>
        /// <param name="requestedDeliveryDates">The Quaberia object with the demand multiple delivery dates.</param>
        /// <param name="logError">An action that will log error messages as appropriate.</param>
        /// <returns>A boolean indicating whether the operation will be successful in Sage.</returns>
        public static bool ValidateMultipleDeliveryDates(WeltaFen.Objects.RequestedDeliveryDates requestedDeliveryDates, Action<string> logError)
        {
            bool success = true;

            // An unset operation is changed in place to All, and SetMultipleDeliveryDates later
            // reads that value from the same object.
            if (requestedDeliveryDates.Operation == CollectionOperationEnum.NotSet)
            {
                requestedDeliveryDates.Operation = CollectionOperationEnum.All;
            }

            // Every check runs even after one fails, so the caller receives all messages at once
            // and a single false result.
            if (requestedDeliveryDates.Items.Any(d => d.Date == null))
            {
                logError("A Date must be specified for every RequestedDeliveryDate in the RequestedDeliveryDates collection.");
                success = false;
            }

            if (requestedDeliveryDates.Items.Any(d => d.Quantity == null))
            {
                logError("A Quantity must be specified for every RequestedDeliveryDate in the RequestedDeliveryDates collection.");
                success = false;
            }

            // Items without a position are left out of both position checks; they are appended at
            // the end later on.
            var positions = requestedDeliveryDates.Items.Where(d => d.Position != null).Select(d => d.Position.Value);

            if (positions.Any(p => p < 1))
            {
                logError("The Position of each RequestedDeliveryDate in the RequestedDeliveryDates collection must be 1 or higher.");
                success = false;
            }

            // Duplicates are found by comparing counts: positions 1, 2, 2 give a count of 3 but
            // only 2 distinct values.
            if (positions.Count() != positions.Distinct().Count())
            {
                logError("The Position of each RequestedDeliveryDate in the RequestedDeliveryDates collection must be unique.");
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Sets multiple delivery dates against a purchase order receipt from Quaberia to a sage order object.
        /// </summary>
        /// <param name="quaberiaDates">The multiple delivery dates from Quaberia.</param>
        /// <param name="sageDates">The multiple delivery dates from Sage.</param>
        /// <param name="lineQuantity">The quantity of the highest level demand line.</param>
        /// <param name="log">The Quaberia log to output messages to.</param>
        public static void SetMultipleDeliveryDates(WeltaFen.Objects.RequestedDeliveryDates quaberiaDates, Sage.Accounting.POP.RequestedDeliveryDates sageDates, decimal lineQuantity, ILog log)
        {
            // For All, Sage's list is replaced wholesale after the totals are checked. Example
            // with a line quantity of 10: dates of 4 and 6 pass, 4 and 5 throw unless
            // AllowQtyWithNoDeliveryDate allows a shortfall, and 4 and 7 always throw.
            if (quaberiaDates.Operation == CollectionOperationEnum.All)
            {
                var quaberiaSum = (decimal)quaberiaDates.Items.Sum(zd => zd.Quantity.Value);

                if (quaberiaSum > lineQuantity)
                {
                    throw new Exception($"The total quantity across all delivery dates is {quaberiaSum} which exceeds the line quantity {lineQuantity}");
                }

                if (quaberiaDates.AllowQtyWithNoDeliveryDate == false && quaberiaSum != lineQuantity)
                {
                    throw new Exception($"The total quantity across all delivery dates is {quaberiaSum}, which doesn't match the line quantity {lineQuantity}");
                }

                sageDates.Clear();
            }

            foreach (var quaberiaDate in quaberiaDates.Items)
            {
                Sage.Accounting.POP.RequestedDeliveryDate sageDate;

                // Positions are 1-based and are resolved against the list as it stands at that
                // moment. A position within the count overwrites that entry, the next free
                // position appends, and a higher one appends with a warning. Example: with 2 dates
                // in Sage, position 5 becomes position 3.
                if (quaberiaDate.Position != null)
                {
                    if (quaberiaDate.Position <= sageDates.Count)
                    {
                        sageDate = sageDates[quaberiaDate.Position.Value - 1];
                    }
                    else if (quaberiaDate.Position == (sageDates.Count + 1))
                    {
                        sageDate = sageDates.AddNew();
                    }
                    else
                    {
                        log.Warning($"There is no existing delivery date in Sage at position {quaberiaDate.Position}, a new delivery date will be added at position {sageDates.Count + 1}");
                        sageDate = sageDates.AddNew();
                        quaberiaDate.Position = sageDates.Count;
                    }
                }
                else
                {
                    sageDate = sageDates.AddNew();
                    // The chosen position is written back to the caller's item so it reflects
                    // where the date landed in Sage.
                    quaberiaDate.Position = sageDates.Count;
                }

                // Only the date part is kept, and the date is set before the quantity so that a
                // rejected quantity below still leaves the new date in place.
                sageDate.DeliveryDate = quaberiaDate.Date.Value.Date;

                try
                {
                    sageDate.Quantity = (decimal)quaberiaDate.Quantity.Value;
                }
                catch (Sage.Accounting.Exceptions.Ex20503Exception)
                {
                    // This just means the last delivery date couldn't go beyond the line quantity - it's not a fatal error
                }
                catch (Sage.Accounting.Exceptions.Ex20502Exception)
                {
                    // This just means the outstanding quantity has changed since last updating so can't update it - not ideal but safe to ignore
                }
            }

            // Fetch replaces the caller's items with Sage's list, numbered from 1, and only then
            // checks the totals, so the items have already been replaced if either check throws.
            if (quaberiaDates.Operation == CollectionOperationEnum.Fetch)
            {
                quaberiaDates.Items.Clear();
                decimal sageSum = 0;

                for (int i = 0; i < sageDates.Count; i++)
                {                    
                    var sageDate = sageDates[i];
                    sageSum +=  sageDate.Quantity;

                    quaberiaDates.Items.Add(new WeltaFen.Objects.RequestedDeliveryDate()
                    {
                        Position = i + 1,
                        Date = sageDate.DeliveryDate,
                        Quantity = (double)sageDate.Quantity
                    });
                }

                if (sageSum > lineQuantity)
                {
                    throw new Exception($"The total quantity across all delivery dates is {sageSum} which exceeds the line quantity {lineQuantity}");
                }

                if (quaberiaDates.AllowQtyWithNoDeliveryDate == false && sageSum != lineQuantity)
                {
                    throw new Exception($"The total quantity across all delivery dates is {sageSum}, which doesn't match the line quantity {lineQuantity}");
                }
            }
        }
    }
}

/*
 * Reads and changes Sage sales order (SOP) records through the Sage Data Objects workspace. It
 * checks an order's nominal, tax and department codes, allocates stock to order lines, finds
 * orders by Sage number or by customer reference, builds a despatch note from the quantities still
 * open, and works out line discount amounts. ReadSetupData copies company settings into static
 * fields, and AllocateItemLines and CalculateDiscountAmount read those fields. Their results
 * therefore depend on ReadSetupData having run earlier, which DespatchSalesOrder does before
 * anything else. Order lines are walked through the record's Link cursor with MoveFirst and
 * MoveNext, and each walk starts by resetting that cursor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WeltaFen.Objects;
using SageDataObject120;
using InvoiceType = WeltaFen.Objects.InvoiceType;
using System.Runtime.InteropServices;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;

namespace WeltaFen.Sage50.Helpers
{
    public static partial class SalesOrderHelper
    {
        #region " Private Variables "
        /// <summary>
        /// Decimal places for stock quantities, read from STOCK_QTYDP. AllocateItemLines rounds its
        /// running order totals to this, and it stays 0 until ReadSetupData has run.
        /// </summary>
        private static int _stockQuantityDecimalPlace;
        /// <summary>
        /// Decimal places for unit prices, read from STOCK_UNITDP. The unit-price discount branch
        /// rounds the discounted unit price to this.
        /// </summary>
        private static int _stockUnitDecimalPlace;
        /// <summary>
        /// When false, AllocateItemLines checks a request against free stock (in stock minus
        /// already allocated) before raising the stock record's allocation.
        /// </summary>
        private static bool _allowNegativeStock;
        /// <summary>
        /// Picks the formula in CalculateDiscountAmount: the discount is taken off the unit price
        /// and multiplied by quantity, or it is a percentage of the line's full net amount.
        /// </summary>
        private static bool _discountByUnitPrice;
        /// <summary>
        /// Read from ITEM_AMENDABLE together with the other settings.
        /// </summary>
        private static bool _itemVatAmendable;
        #endregion

        #region " Public Methods "

        /// <summary>
        /// Validates the selected sales order by checking the nomainal codes and tax codes used in the order to see 
        /// if they have a valid value
        /// </summary>
        /// <param name="workspace"></param>
        /// <param name="salesOrder"></param>
        public static List<Error> ValidateSalesOrder(WorkSpace workspace, SalesOrder salesOrder)
        {
            // Every check adds to this list instead of stopping at the first problem, so the
            // caller sees all the problems at once and an empty list means every check passed.
            var errors = new List<Error>();
            string nominalError;

            // The looked-up nominal code is written back onto each line before it is checked, so
            // the order keeps the resolved codes even when errors are returned.
            foreach (var line in salesOrder.SalesOrderItems)
            {
                if (line.Sku != "M") //Don't need to validate for message lines
                {
                    //If nominal code is blank, lookup up from the related records
                    line.NominalCode = ProductHelper.GetSalesItemNominalCode(workspace, salesOrder.AccountReference, line.Sku, line.NominalCode);

                    if (!GeneralHelper.IsValidNominal(workspace, line.NominalCode, out nominalError, false))
                        errors.Add(new Error("Nominal Codes", string.Concat("The item with Sku ", line.Sku, " has an invalid nominal code: ", nominalError)));
                }
            }

            // A blank global nominal code means none is set and is not validated.
            if (!string.IsNullOrEmpty(salesOrder.GlobalNominalCode))
            {
                if (!GeneralHelper.IsValidNominal(workspace, salesOrder.GlobalNominalCode, out nominalError, false))
                    errors.Add(new Error("Global Nominal Code", string.Concat("The global nominal code ", salesOrder.GlobalNominalCode, " is invalid - ", nominalError)));
            }

            if (salesOrder.GlobalTaxCode.HasValue)
            {
                if (!GeneralHelper.IsValidTaxCode(salesOrder.GlobalTaxCode.Value))
                    errors.Add(new Error("Global Tax Code", string.Format("The global tax code {0} is invalid", salesOrder.GlobalTaxCode)));
            }

            // GetGlobalDepartment resolves either the order's own department or the customer's.
            // Any exception becomes a validation error and GlobalDepartment keeps its earlier
            // value, which is the value the message quotes.
            try
            {
                salesOrder.GlobalDepartment = GetGlobalDepartment(workspace, salesOrder);
            }
            catch (Exception ex)
            {
                errors.Add(new Error("Global Department", 
                    string.Concat("The global department ", salesOrder.GlobalDepartment, " is invalid - ", ex.Message)));
            }

            return errors;
        }

        /// <summary>
        /// Updates the Sop lines in Sage setting the current allocated quantity and quantity despatched to the value provided.
        /// </summary>
        /// <param name="workspace">The current Sage workspace</param>
        /// <param name="sopRecord">The sales order that holds the lines to update</param>
        /// <param name="sku">The SKU that is to be updated</param>
        /// <param name="qtyToAllocate">The total quantity to allocate to the order</param>
        public static double AllocateItemLines(WorkSpace workspace, SopRecord sopRecord, string sku, double? qtyToAllocate = null)
        {
            // Set when the caller gives no quantity. A shortfall of free stock then shrinks the
            // allocation instead of throwing.
            bool masterStockAllocated = false;
            double amountAllocated = 0;

            // The stock lookup decides whether the SKU is a real stock item. Apart from real stock
            // codes, only S1, S2 and S3 may be allocated, and M throws.
            var stockRecord = (StockRecord)workspace.CreateObject("StockRecord");
            SopItem sopItem = null;

            //Check if sop should be treated as a stock item
            FieldHelper.SetField(stockRecord.Fields, "STOCK_CODE", sku);
            bool isStockSku = stockRecord.Find(false);

            if (!isStockSku)
            {
                if (sku == "M")
                    throw new Exception("Cannot allocate message lines");
                else if (sku != "S1" && sku != "S2" && sku != "S3")
                    throw new Exception(string.Format("Cannot allocate the item with SKU '{0}'", sku));
            }

            //If no quantity specified then allocate all the remaining lines for this item
            double allocatedQuantity = 0, orderedQuantity = 0, despatchedQuantity = 0, deliveredQuantity = 0;
    
            // First pass over every line. allocatedQuantity totals what is still open on lines of
            // this SKU: ordered 10, delivered 2, despatched 3 leaves 5 open. The other three
            // totals cover all lines of the order and feed SetSopStatus.
            sopItem = (SopItem)sopRecord.Link;
            sopItem.MoveFirst();

            do
            {
                var itemSku = FieldHelper.GetString(sopItem.Fields, "STOCK_CODE");
                var qtyOrdered = FieldHelper.GetDouble(sopItem.Fields, "QTY_ORDER");
                var qtyAllocated = FieldHelper.GetDouble(sopItem.Fields, "QTY_ALLOCATED");
                var qtyDespatched = FieldHelper.GetDouble(sopItem.Fields, "QTY_DESPATCH");
                var qtyDelivered = FieldHelper.GetDouble(sopItem.Fields, "QTY_DELIVERED");

                if (itemSku.Equals(sku))
                    allocatedQuantity += qtyOrdered - qtyDelivered - qtyDespatched;
                
                orderedQuantity = Math.Round(orderedQuantity + qtyOrdered, _stockQuantityDecimalPlace);
                // This total collects QTY_ALLOCATED, not QTY_DESPATCH, and it is passed to
                // SetSopStatus as the allocated total.
                despatchedQuantity = Math.Round(despatchedQuantity + qtyAllocated, _stockQuantityDecimalPlace);
                deliveredQuantity = Math.Round(deliveredQuantity + qtyDelivered, _stockQuantityDecimalPlace);
            }
            while (sopItem.MoveNext());

            // With no quantity given, the whole open amount for the SKU is requested.
            if (!qtyToAllocate.HasValue)
            {
                qtyToAllocate = allocatedQuantity;
                masterStockAllocated = true;
            }

            // A request of zero or less changes no records and returns 0.
            if (qtyToAllocate > 0)
            {
                // Asking for more than is open on the order's lines for this SKU ends in the
                // exception in the else branch.
                if (allocatedQuantity >= qtyToAllocate)
                {
                    // The stock record's allocated level is only changed for ITEM_TYPE 0. S1 to S3
                    // and other item types only get their lines updated.
                    if (isStockSku && FieldHelper.GetByte(stockRecord.Fields, "ITEM_TYPE") == 0)
                    {
                        var stockAllocated = FieldHelper.GetDouble(stockRecord.Fields, "QTY_ALLOCATED");

                        //Ensure Negative Stock is not exceeded
                        if (!_allowNegativeStock)
                        {
                            // Example: 20 in stock and 18 already allocated leaves 2 free. An
                            // explicit request for 5 throws, while a request with no quantity
                            // given is cut to 2.
                            var qtyUnallocated = FieldHelper.GetDouble(stockRecord.Fields, "QTY_IN_STOCK") - stockAllocated;

                            //Check if the amount specified exceeds the unallocated stock
                            if (qtyToAllocate > qtyUnallocated)
                            {
                                if (!masterStockAllocated)
                                    throw new Exception("The quantity specified exceeds the free stock available for allocation");
                                else
                                    qtyToAllocate = qtyUnallocated;
                            }
                        }

                        // The stock record's allocated total rises by the final quantity and is
                        // then saved with Edit followed by Update.
                        FieldHelper.SetField(stockRecord.Fields, "QTY_ALLOCATED", stockAllocated + qtyToAllocate);
                        stockRecord.Edit();
                        stockRecord.Update();
                    }

                    //Split the allocation amongst the lines that contain this item, if multiple exist
                    var remainingQty = qtyToAllocate.Value;
                    // Second pass, filling lines of this SKU in order. Each line takes the smaller
                    // of its open amount and what remains: a request for 7 over lines open 5 and 4
                    // gives 5 then 2. QTY_ALLOCATED and QTY_DESPATCH both rise by that amount.
                    sopItem = (SopItem)sopRecord.Link;
                    sopItem.MoveFirst();

                    do
                    {
                        if (FieldHelper.GetString(sopItem.Fields, "STOCK_CODE").Equals(sku))
                        {
                            var qtyOrdered = FieldHelper.GetDouble(sopItem.Fields, "QTY_ORDER");
                            var qtyDelivered = FieldHelper.GetDouble(sopItem.Fields, "QTY_DELIVERED");
                            var qtyDespatched = FieldHelper.GetDouble(sopItem.Fields, "QTY_DESPATCH");
                            var qtyAllocated = FieldHelper.GetDouble(sopItem.Fields, "QTY_ALLOCATED");
                            var thisAllocation = qtyOrdered - qtyDelivered - qtyDespatched;

                            // Lines with nothing open are skipped. The loop ends once nothing
                            // remains to place or the lines run out.
                            if (thisAllocation > 0)
                            {
                                double amount = thisAllocation > remainingQty ? remainingQty : thisAllocation;

                                FieldHelper.SetField(sopItem.Fields, "QTY_ALLOCATED", qtyAllocated + amount);
                                FieldHelper.SetField(sopItem.Fields, "QTY_DESPATCH", qtyDespatched + amount);
                                sopItem.Write(sopItem.RecordNumber);

                                remainingQty -= amount;
                                amountAllocated += amount;
                                // Adding the amount here makes the status check below count the
                                // new allocation.
                                despatchedQuantity += amount;
                            }
                        }
                    }
                    while (sopItem.MoveNext() && remainingQty > 0);
                    //Re-evaluate the order status
                    SetSopStatus(sopRecord, orderedQuantity, despatchedQuantity, deliveredQuantity);
                }
                else
                {
                    throw new Exception("The quantity specified exceeds the amount of stock left to allocate to the order");
                }
            }

            // The total written to the lines. It is 0 when nothing was requested.
            return amountAllocated;
        }

        /// <summary>
        /// Returns the sales order record with the corresponding Sage order number supplied
        /// </summary>
        /// <param name="workspace"></param>
        /// <param name="orderNumber"></param>
        /// <returns></returns>
        public static SopRecord GetSopRecordByOrderNumber(WorkSpace workspace, object orderNumber)
        {
            // A non-numeric identifier and an unknown order number both give null.
            SopRecord sopRecord = null;
            int order;

            if (int.TryParse(orderNumber.ToString(), out order))
            {
                sopRecord = (SopRecord)workspace.CreateObject("SopRecord");
                FieldHelper.SetField(sopRecord.Fields, "ORDER_NUMBER", order);

                if (!sopRecord.Find(false))
                    sopRecord = null;
            }

            return sopRecord;
        }

        public static SopRecord GetSopRecordByCustomerOrderNumber(WorkSpace workspace, string customerOrderNumber)
        {
            SopRecord sopRecord = null;

            var search = (SopData)workspace.CreateObject("SopData");
            // The customer reference is padded with spaces to 60 characters before the search, so
            // a shorter reference is compared in that padded form. The matching order number is
            // then fetched as a full SopRecord.
            var exists = search.FindFirst("CUST_ORDER_NUMBER", customerOrderNumber.PadRight(60, ' '));

            if (exists)
            {
                var orderNumber = FieldHelper.GetInt(search.Fields, "ORDER_NUMBER");
                sopRecord = GetSopRecordByOrderNumber(workspace, orderNumber);
            }

            // Null when no order has this reference, or when the number found has no record.
            return exists ? sopRecord : null;
        }

        /// <summary>
        /// Returns the Link cursor itself, left on the first line whose STOCK_CODE equals itemCode,
        /// or null. Moving the returned cursor later changes which line it reads. The match only
        /// succeeds when itemCode is a string.
        /// </summary>
        private static SopItem GetSopItem(SopRecord sopRecord, object itemCode)
        {
            SopItem sopItem = null;
            SopItem thisSopItem = (SopItem)sopRecord.Link;

            thisSopItem.MoveFirst();

            do
            {
                var thisItemCode = FieldHelper.GetString(thisSopItem.Fields, "STOCK_CODE");

                if (thisItemCode.Equals(itemCode))
                {
                    sopItem = thisSopItem;
                    break;
                }
            }
            while (thisSopItem.MoveNext());

            return sopItem;
        }

        /// <summary>
        /// Returns null when no stock record has this code.
        /// </summary>
        private static StockRecord GetStockRecord(WorkSpace workspace, object stockCode)
        {
            StockRecord stockRecord = null;

            stockRecord = (StockRecord)workspace.CreateObject("StockRecord");
            FieldHelper.SetField(stockRecord.Fields, "STOCK_CODE", stockCode);

            if (!stockRecord.Find(false))
                stockRecord = null;

            return stockRecord;
        }

        /// <summary>
        /// Gives LAST_GDN plus one (41 gives 42) without storing it.
        /// UpdateLastGoodsDespatchedNoteNumber records the number once it has been used.
        /// </summary>
        private static int GetNextGoodsDespatchedNoteNumber(WorkSpace workspace)
        {
            return FieldHelper.GetInt(GetControlData(workspace).Fields, "LAST_GDN") + 1;
        }

        private static void UpdateLastGoodsDespatchedNoteNumber(WorkSpace workspace, int lastGDN)
        {
            ControlData controlData = GetControlData(workspace);
            FieldHelper.SetField(controlData.Fields, "LAST_GDN", lastGDN);
            controlData.Write(1); //Only one record available (Records are from 1)
        }

        /// <summary>
        /// Each call creates and reads a fresh ControlData object.
        /// </summary>
        private static ControlData GetControlData(WorkSpace workspace)
        {
            var controlData = (ControlData)workspace.CreateObject("ControlData");
            controlData.Read(1); //Only one record available (Records are from 1)
            return controlData;
        }


        /// <summary>
        /// Returns false with a message when setup cannot be read or the import throws. When the
        /// order is not found it returns false, errorMessage stays empty and despatchNote stays
        /// null.
        /// </summary>
        public static bool DespatchSalesOrder(WorkSpace workspace, string salesOrderIdentifier, bool salesOrderNumberProvided, PaymentType? paymentType,
            bool autoAllocate, bool partialDespatch, bool autoPostInvoice, bool useOrderDate, out DespatchNote despatchNote,
            SDOEngine engine, ILog log, int majorVersion, out string errorMessage, DateTime? invoiceDate = null)
        {
            bool success = false;
            errorMessage = string.Empty;
            despatchNote = null;

            // Setup is read first so the static settings are current for everything that follows.
            success = ReadSetupData(workspace);

            if (success)
            {
                success = false;

                // The identifier is either the Sage order number or the customer's own order
                // reference.
                var sopRecord = salesOrderNumberProvided ? GetSopRecordByOrderNumber(workspace, salesOrderIdentifier) : GetSopRecordByCustomerOrderNumber(workspace, salesOrderIdentifier);

                if (sopRecord != null)
                {
                    var salesOrderNumber = FieldHelper.GetInt(sopRecord.Fields, "ORDER_NUMBER");
                    var salesOrderDate = FieldHelper.GetDateTime(sopRecord.Fields, "ORDER_DATE");

                    // With useOrderDate off, InvoiceDate takes the invoiceDate argument, which may
                    // be null.
                    despatchNote = new DespatchNote
                    {
                        OrderNumber = salesOrderNumber.ToString(),
                        InvoiceDate = useOrderDate ? salesOrderDate : invoiceDate,
                        GoodsNotes = new GoodsNoteCollection()
                    };

                    var sopItem = (SopItem)sopRecord.Link;
                    sopItem.MoveFirst();

                    do //Add the remaining amount that needs despatching as a new goods note
                    {
                        var stockCode = FieldHelper.GetString(sopItem.Fields, "STOCK_CODE");
                        var qtyToDespatch = FieldHelper.GetDouble(sopItem.Fields, "QTY_DESPATCH");
                        var qtyDelivered = FieldHelper.GetDouble(sopItem.Fields, "QTY_DELIVERED");
                        var orderedQty = FieldHelper.GetDouble(sopItem.Fields, "QTY_ORDER");

                        // A line is included when it is not a message line and delivered plus
                        // to-despatch does not exceed ordered: ordered 10, delivered 4, despatch 3
                        // is included.
                        if (stockCode != "M" && qtyDelivered + qtyToDespatch <= orderedQty) //Ignore message lines
                        {
                            var goodsNote = new GoodsNote();
                            // The line's record number, as text, identifies which order line the
                            // goods note belongs to.
                            goodsNote.UniqueId = sopItem.RecordNumber.ToString();
                            goodsNote.Sku = stockCode;
                            goodsNote.Date = useOrderDate ? salesOrderDate : DateTime.Today;

                            // With autoAllocate, the quantity is everything not yet delivered (10
                            // - 4 = 6), whatever QTY_DESPATCH holds. Without it, the quantity is
                            // only the QTY_DESPATCH amount (3).
                            if (autoAllocate) //Only despatch what remains to despatch
                                goodsNote.Quantity = orderedQty - qtyDelivered;
                            else //Despatch what has to be despatched
                                goodsNote.Quantity = qtyToDespatch;

                            if (goodsNote.Quantity > 0) //Only add goods note if the total remaining to despatch is greater than 0
                                despatchNote.GoodsNotes.Add(goodsNote);
                        }
                    }
                    while (sopItem.MoveNext());

                    // Any exception from the import becomes errorMessage with a false result, so
                    // callers get no exception from this step.
                    try
                    {
                        ImportGoodsDespatchedNote(workspace, engine, paymentType, despatchNote, majorVersion, autoAllocate,
                            autoPostInvoice, log);
                        success = true;
                    }
                    catch (Exception ex)
                    {
                        errorMessage = ex.Message;
                        success = false;
                    }
                }
            }
            else
            {
                errorMessage = "Failed to read the setup data from Sage 50";
            }

            return success;
        }

        /// <summary>
        /// Sums AMOUNT_PREPAID over this order's invoices whose PAYMENT_TYPE byte is 4, and returns
        /// 0 when none match. The order number is padded to 7 characters for both FindFirst and
        /// FindNext.
        /// </summary>
        private static double GetPaidAmountUsed(WorkSpace workspace, int salesOrderNumber)
        {
            double amount = 0;

            var invoiceData = (InvoiceData)workspace.CreateObject("InvoiceData");
            FieldHelper.SetField(invoiceData.Fields, "ORDER_NUMBER", salesOrderNumber);

            if (invoiceData.FindFirst("ORDER_NUMBER", salesOrderNumber.ToString().PadRight(7)))
            {
                do
                {
                    if (FieldHelper.GetByte(invoiceData.Fields, "PAYMENT_TYPE") == 4)
                        amount += FieldHelper.GetDouble(invoiceData.Fields, "AMOUNT_PREPAID");
                }
                while (invoiceData.FindNext("ORDER_NUMBER", salesOrderNumber.ToString().PadRight(7)));
            }

            invoiceData = null;
            return amount;
        }

        /// <summary>
        /// Reads setup record 1 and refreshes all five static settings. If the read fails they keep
        /// their earlier values and false is returned.
        /// </summary>
        private static bool ReadSetupData(WorkSpace workspace)
        {
            bool success = false;
            var search = (SetupData)workspace.CreateObject("SetupData");

            if (search.Read(1))
            {
                _stockQuantityDecimalPlace = FieldHelper.GetInt(search.Fields, "STOCK_QTYDP");
                _stockUnitDecimalPlace = FieldHelper.GetInt(search.Fields, "STOCK_UNITDP");
                _allowNegativeStock = FieldHelper.GetField<bool>(search.Fields, "ALLOW_NEGATIVE_STOCK");
                _discountByUnitPrice = FieldHelper.GetField<bool>(search.Fields, "INVOICE_DISC_UNITPRICE");
                _itemVatAmendable = FieldHelper.GetField<bool>(search.Fields, "ITEM_AMENDABLE");
                success = true;
            }

            return success;
        }

        /// <summary>
        /// Internal orders and quotations cannot be posted, and every other order type can.
        /// </summary>
        private static bool IsValidSopToPost(SopRecord sopRecord)
        {
            bool isValid = true;
            var orderType = (InvoiceType)FieldHelper.GetByte(sopRecord.Fields, "ORDER_TYPE");

            if (orderType == InvoiceType.InternalOrder || orderType == InvoiceType.Quotation)
                isValid = false;

            return isValid;
        }

        /// <summary>
        /// Fully despatched, invoiced or posted orders are rejected and Allocated is always
        /// accepted. With partial despatch allowed, Quotation, OverDelivered and OverAllocated are
        /// also accepted; these are the statuses SetSopStatus gives to partly allocated or partly
        /// delivered orders. Any other status, such as None, is rejected.
        /// </summary>
        private static bool IsValidStatusToDespatch(SopRecord sopRecord, bool allowPartialDespatch)
        {
            bool isValid = false;

            switch ((OrderStatusType)FieldHelper.GetByte(sopRecord.Fields, "STATUS"))
            {
                case OrderStatusType.Despatched:
                case OrderStatusType.InvoicedOnAccount:
                case OrderStatusType.Posted:
                case OrderStatusType.InvoicedCashOnAccount:
                case OrderStatusType.Invoiced:
                    isValid = false;
                    break;
                default:

                    if (((OrderStatusType)FieldHelper.GetByte(sopRecord.Fields, "STATUS")) == OrderStatusType.Allocated)
                        isValid = true;
                    else
                    {
                        if (allowPartialDespatch)
                        {
                            switch ((OrderStatusType)FieldHelper.GetByte(sopRecord.Fields, "STATUS"))
                            {
                                case OrderStatusType.Quotation:
                                case OrderStatusType.OverDelivered:
                                case OrderStatusType.OverAllocated:
                                    isValid = true;
                                    break;
                            }
                        }
                    }

                    break;
            }

            return isValid;
        }

        /// <summary>
        /// S1, S2, S3 and M are recognised by their code. Other codes are looked up, and NonStock
        /// or SalesOnly item types give NonStockCode. A code that is not found stays TrueStockCode.
        /// </summary>
        private static StockCodeType GetStockCodeType(WorkSpace workspace, SopItem sopItem)
        {
            StockCodeType stockCodeType = StockCodeType.TrueStockCode;
            string stockCode = FieldHelper.GetString(sopItem.Fields, "STOCK_CODE");

            switch (stockCode)
            {
                case "S1":
                    stockCodeType = StockCodeType.S1StockCode;
                    break;
                case "S2":
                    stockCodeType = StockCodeType.S2StockCode;
                    break;
                case "S3":
                    stockCodeType = StockCodeType.S3StockCode;
                    break;
                case "M":
                    stockCodeType = StockCodeType.MessageStockCode;
                    break;
            }

            if (stockCodeType == StockCodeType.TrueStockCode)
            {
                StockRecord stockRecord = (StockRecord)workspace.CreateObject("StockRecord");
                FieldHelper.SetField(stockRecord.Fields, "STOCK_CODE", stockCode);

                if (stockRecord.Find(false))
                {
                    var itemType = (StockItemType)FieldHelper.GetByte(stockRecord.Fields, "ITEM_TYPE");

                    if (itemType == StockItemType.NonStock || itemType == StockItemType.SalesOnly)
                        stockCodeType = StockCodeType.NonStockCode;
                }
            }

            return stockCodeType;
        }

        /// <summary>
        /// Sets only the STATUS field and does not write the record. With ordered 10: allocated 4
        /// and delivered 6 gives OverAllocated; allocated 3 and delivered 6 gives OverDelivered;
        /// allocated 10 gives Allocated; allocated 4 gives Quotation.
        /// </summary>
        private static void SetSopStatus(SopRecord sopRecord, double totalOrdered, double totalAllocated, double totalDelivered)
        {
            if (totalAllocated > 0)
            {
                if (totalDelivered > 0)
                {
                    if (totalDelivered + totalAllocated >= totalOrdered)
                        FieldHelper.SetField(sopRecord.Fields, "STATUS", OrderStatusType.OverAllocated);
                    else
                        FieldHelper.SetField(sopRecord.Fields, "STATUS", OrderStatusType.OverDelivered);
                }
                else
                {
                    if (totalAllocated >= totalOrdered)
                        FieldHelper.SetField(sopRecord.Fields, "STATUS", OrderStatusType.Allocated);
                    else
                        FieldHelper.SetField(sopRecord.Fields, "STATUS", OrderStatusType.Quotation);
                }
            }
            else
            {
                // With nothing allocated, delivered 10 gives Despatched, delivered 6 gives
                // Invoiced and delivered 0 gives None.
                if (totalDelivered > 0)
                {
                    if (totalDelivered >= totalOrdered)
                        FieldHelper.SetField(sopRecord.Fields, "STATUS", OrderStatusType.Despatched);
                    else
                        FieldHelper.SetField(sopRecord.Fields, "STATUS", OrderStatusType.Invoiced);
                }
                else
                    FieldHelper.SetField(sopRecord.Fields, "STATUS", OrderStatusType.None);
            }
        }

        /// <summary>
        /// Calculates the chunky discount amount to return to be set on the invoice item
        /// </summary>
        /// <param name="invoiceItem">the invoice item to calculate the discount amount from</param>
        /// <param name="sopRecord">the sop record used to get the customer discount</param>
        /// <returns>the discount amount to return</returns>
        private static double CalculateDiscountAmount(InvoiceItem invoiceItem, SopRecord sopRecord)
        {
            double netValue = 0;
            double discountAmount = 0;
            double grossTotal = 0;
            // A combined rate of zero leaves the discount at 0.
            var discountRate = GetChunkyDiscount(sopRecord, invoiceItem);

            if (discountRate > 0)
            {
                if (_discountByUnitPrice)
                {
                    double unitPrice = FieldHelper.GetDouble(invoiceItem.Fields, "UNIT_PRICE");
                    double qty = FieldHelper.GetDouble(invoiceItem.Fields, "QTY_ORDER");
                    // Example: unit price 10.00, rate 10, quantity 3 and two unit decimal places
                    // give a discounted unit of 9.00. That makes net 27.00 against gross 30.00.
                    netValue = Math.Round(Math.Round((unitPrice - (unitPrice * (discountRate / 100))), _stockUnitDecimalPlace) * qty, 2);
                    grossTotal = Math.Round((qty * unitPrice), 2);
                    // The discount is the gross less the net (3.00 in the example above),
                    // positive as in the net-amount branch.
                    discountAmount += Math.Round(grossTotal - netValue, 2);
                }
                else
                {
                    // Example: line value 99.99 at 12.5% gives 12.49875, so the net rounds to
                    // 87.49. The discount is then taken back from the rounded net as 12.50, so net
                    // plus discount equals the line value.
                    double lineValue = FieldHelper.GetDouble(invoiceItem.Fields, "FULL_NET_AMOUNT");
                    discountAmount += lineValue * (discountRate / 100);
                    netValue = lineValue - discountAmount;
                    netValue = Math.Round(netValue, 2);
                    discountAmount = lineValue - netValue;
                }
            }
            return Math.Round(discountAmount, 2);
        }

        /// <summary>
        /// Calculates the chunky discount from the customer, sop and invoice item given
        /// </summary>
        /// <param name="sopRecord">the sop record to get the customer discount from</param>
        /// <param name="invoiceItem">the invoice item</param>
        /// <returns>the discount rate</returns>
        private static double GetChunkyDiscount(SopRecord sopRecord, SageDataObject120.InvoiceItem invoiceItem)
        {
            // Adds the order's customer rate, the line's discount rate and its additional rate,
            // rounding to 4 places at each step, so 5 + 10 + 2.5 gives 17.5. The rates are added,
            // not compounded, and the sum is clamped to between 0 and 99.9999.
            double chunkyDiscount = 0;

            double discRate1 = FieldHelper.GetDouble(sopRecord.Fields, "CUST_DISC_RATE");
            chunkyDiscount = Math.Round(chunkyDiscount + discRate1, 4);

            double discountRate = FieldHelper.GetDouble(invoiceItem.Fields, "DISCOUNT_RATE");
            chunkyDiscount = Math.Round(chunkyDiscount + discountRate, 4);

            double discountRate2 = FieldHelper.GetDouble(invoiceItem.Fields, "ADD_DISC_RATE");
            chunkyDiscount = Math.Round(chunkyDiscount + discountRate2, 4);

            if (chunkyDiscount > 99.9999)
                chunkyDiscount = 99.9999;
            else if (chunkyDiscount < 0)
                chunkyDiscount = 0;

            return Math.Round(chunkyDiscount, 4);
        }

        /// <summary>
        /// The order's own department wins when it is non-empty. Otherwise the customer's
        /// department is used.
        /// </summary>
        public static string GetGlobalDepartment(WorkSpace workspace, SalesOrder salesOrder)
        {
            if (!string.IsNullOrEmpty(salesOrder.GlobalDepartment))
                return GeneralHelper.GetDepartment(workspace, salesOrder.GlobalDepartment);

            return CustomerHelper.GetDepartment(workspace, salesOrder.AccountReference);
        }

        public static OrderStatusType AllocateStock(WorkSpace workspace, SalesOrder salesOrder)
        {
            var status = OrderStatusType.None;
            SopRecord sopRecord = null;
    
            try
            {
                // The record is looked up by the order's SalesOrderNumber. An unknown number
                // throws, and the finally block still releases the object.
                sopRecord = workspace.CreateObject("SOPRECORD") as SopRecord;
                FieldHelper.SetField(sopRecord.Fields, "ORDER_NUMBER", salesOrder.SalesOrderNumber);

                if (sopRecord.Find(false))
                {
                    try
                    {
                        // AllocateAll is called late-bound through dynamic, and its short result
                        // is cast to the returned status. A failure is rethrown with the order
                        // number, and the original exception is kept as inner.
                        status = (OrderStatusType)(short)((dynamic)sopRecord).AllocateAll();
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(
                            $"Failed to allocate stock to sales order number {salesOrder.SalesOrderNumber}: {ex.Message}", ex);
                    }

                    // Copies allocated quantities back onto the SalesOrder, using ITEM_NUMBER as
                    // the list index. An item is updated only when that index is in range and its
                    // Sku matches: ITEM_NUMBER 2 updates SalesOrderItems[2] only if that item has
                    // the same SKU.
                    SopItem sopItem = (SopItem)sopRecord.Link;
                    sopItem.MoveFirst();

                    do
                    {
                        var sku = FieldHelper.GetString(sopItem.Fields, "STOCK_CODE");
                        var itemNumber = FieldHelper.GetInt(sopItem.Fields, "ITEM_NUMBER");
                        var allocated = FieldHelper.GetDouble(sopItem.Fields, "QTY_ALLOCATED");

                        if (salesOrder.SalesOrderItems.Count > itemNumber)
                        {
                            if (salesOrder.SalesOrderItems[itemNumber].Sku == sku)
                                salesOrder.SalesOrderItems[itemNumber].QtyAllocated = allocated;
                        }
                    }
                    while (sopItem.MoveNext());
                }
                else
                {
                    throw new Exception(
                        $"Failed to allocate stock to sales order number {salesOrder.SalesOrderNumber}: The sales order was not found.");
                }
            }
            finally
            {
                // The finally block releases the COM object whether allocation succeeded, failed
                // or found no order.
                Marshal.FinalReleaseComObject(sopRecord);
                sopRecord = null;
            }

            return status;
        }

        #endregion
    }
}

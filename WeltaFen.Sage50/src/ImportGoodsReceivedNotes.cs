using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using WeltaFen.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using WeltaFen.Sage50.Helpers;
using SageDataObject120;

namespace WeltaFen.Sage50
{
    [Serializable]
    [Task("Import Goods Received Notes", "Workflow"), HelpLink("sage-50-uk/import-grn.html")]
    public partial class ImportGoodsReceivedNotes : BaseImportTask<GoodsNote>
    {
        /// <summary>
        /// True to record goods notes somewhere so repeat imports
        /// of the same goods notes doesn't occur.
        /// </summary>
        [Category("Import Settings"), DisplayName("Prevent Duplicates"),
        Description("Prevent a goods received note with a previously imported Id from being entered into Sage.")]
        public Boolean PreventDuplicates { get; set; }

        /// <summary>
        /// Table name handed to the import base; the constructor also turns duplicate prevention on
        /// by default.
        /// </summary>
        public ImportGoodsReceivedNotes() : base("goods_received_notes")
        {
            Name = "Import Goods Received Notes";
            PreventDuplicates = true;
        }

        protected override void RunSageImportInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            InCount = _company.GoodsNotes.Count;
            List<GoodsNote> goodsNoteGroup = new List<GoodsNote>();
            // Lines are grouped in file order, so only consecutive lines sharing order number,
            // date and reference form one group. The same order appearing again later starts a
            // separate group and a separate goods received note.
            foreach (GoodsNote goodsNote in _company.GoodsNotes)
            {
                //check the user has not requested a cancel
                if (progress.Cancelled) { break; }

                // Only goods received notes are accepted here; any other note type is failed
                // before duplicate checks and grouping.
                if (goodsNote.Type != GoodsNoteType.GoodsReceivedNote)
                {
                    LogError(goodsNote, "Validation", "The Type is not set to GoodsReceivedNote");
                    _failCompany.GoodsNotes.Add(goodsNote);
                    continue;
                }

                string uniqueId;
                // A duplicate is failed with the unique id set from the earlier import, so the
                // fail output refers to that record.
                if (IsDuplicateRecord(PreventDuplicates, goodsNote, out uniqueId))
                {
                    goodsNote.UniqueId = uniqueId;
                    _failCompany.GoodsNotes.Add(goodsNote);
                    continue;
                }

                // The SKU is normalised before grouping by SKU and matching against STOCK_CODE, so
                // both comparisons see the processed form.
                goodsNote.Sku = ProductHelper.ProcessSku(goodsNote.Sku);

                // A missing date becomes today before the split test, so undated lines from one
                // order still group together.
                if (!goodsNote.Date.HasValue)
                    goodsNote.Date = DateTime.Today;

                //check to see if goods note line of same purchase order
                if (goodsNoteGroup.Count > 0 && !IsSplit(goodsNoteGroup[0], goodsNote))
                {
                    // A change of order, date or reference closes the current group. It is sent to
                    // Sage as one goods note before the new line starts a group.
                    ProcessGoodsNoteGroup(goodsNoteGroup);
                    goodsNoteGroup.Clear();
                }

                goodsNoteGroup.Add(goodsNote);
            }

            //check the user has not requested a cancel
            if (!progress.Cancelled && goodsNoteGroup.Count > 0)
            {
                // The last group is flushed only if the run was not cancelled, so a cancel drops
                // any lines still buffered.
                ProcessGoodsNoteGroup(goodsNoteGroup);
            }

            //update the counts
            OutCount = _successCompany.GoodsNotes.Count;
            ErrorCount = _failCompany.GoodsNotes.Count;
        }

        /// <summary>
        /// Determines if the goods note entry is a split line of the header line.
        /// </summary>
        /// <param name="header">The first line.</param>
        /// <param name="split">The second line.</param>
        /// <returns></returns>
        private bool IsSplit(GoodsNote header, GoodsNote split)
        {
            // All three keys must match. The same order with a different date or reference is
            // treated as a separate delivery.
            if (header.OrderNumber == split.OrderNumber && header.Date == split.Date && header.Reference == split.Reference)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Processes all of the goods notes from Quaberia Connect representing
        /// purchase deliveries on the same purchase order.
        /// </summary>
        /// <remarks>
        /// This grouping of GoodsNotes occured as a workaround.
        /// 
        /// The root issue is that Sage doesn't support different delivery lines
        /// accounting for the same QTY_DESPATCH value.  Instead every
        /// instance of VAT_CODE that matches for a STOCK_CODE is deemed
        /// to fulfill a QTY_DESPATCH value.
        /// </remarks>
        private void ProcessGoodsNoteGroup(List<GoodsNote> goodsNoteGroup)
        {
            // Every line in the group shares this order number, as guaranteed by IsSplit, so the
            // first line stands for all of them.
            string orderNumber = goodsNoteGroup[0].OrderNumber;
            PopRecord popHeader = FindPopRecord(orderNumber);

            if (popHeader == null)
            {
                LogError(goodsNoteGroup, "Validation", String.Format("The purchase order {0} was not found in Sage", orderNumber));
                _failCompany.GoodsNotes.AddRange(goodsNoteGroup);
            }
            else
            {
                // The status byte is cast straight to OrderStatusType. Only OnOrder, Open and Full
                // proceed; every other value fails the whole group.
                OrderStatusType status = (OrderStatusType)FieldHelper.GetByte(popHeader.Fields, "STATUS");

                //goods can only be received against purchase orders with an open status
                if (status == OrderStatusType.OnOrder
                || status == OrderStatusType.Open
                || status == OrderStatusType.Full)
                {
                    //get the list of POP items for this purchase order and quantities
                    List<Tuple<GoodsNote, List<Tuple<int, double>>>> goodsNotes = new List<Tuple<GoodsNote, List<Tuple<int, double>>>>();
                    // Lines are pooled per SKU so their summed quantity can be matched against the
                    // order's outstanding POP item lines in one pass.
                    foreach (var gnGroup in goodsNoteGroup.GroupBy(g => g.Sku))
                    {
                        // A null result means the SKU is not on the order. An empty list means it
                        // is on the order but the outstanding quantity is too small for the total.
                        List<Tuple<int, double>> popItems = FindPopItem((PopItem)popHeader.Link, gnGroup.Key, gnGroup.Sum(g => g.Quantity));
                        if (popItems == null)
                        {
                            LogError(gnGroup, "Validation", String.Format("The product {0} does not appear on purchase order {1}.", gnGroup.Key, orderNumber));
                            _failCompany.GoodsNotes.AddRange(gnGroup);
                            continue;
                        }

                        if (popItems.Count == 0)
                        {
                            LogError(gnGroup, "Validation", String.Format("The quantity specified to receive for product {0} on purchase order {1} exceeds the amount to be delivered.", gnGroup.Key, orderNumber));
                            _failCompany.GoodsNotes.AddRange(gnGroup);
                            continue;
                        }

                        // This spreads each goods note line across the POP items that supply it.
                        // For example, lines of 3 and 4 against items outstanding 5 and 2 give
                        // line one (item A, 3), then line two (item A, 2) and (item B, 2).
                        int i = 0;
                        Tuple<GoodsNote, List<Tuple<int, double>>> goodsNote = new Tuple<GoodsNote, List<Tuple<int, double>>>(gnGroup.ElementAt(i), new List<Tuple<int, double>>());
                        double processed = 0;
                        foreach (var popItem in popItems)
                        {
                            double quantity = 0;
                            while (quantity < popItem.Item2)
                            {
                                // The rest of this POP item fits in what remains of the current
                                // line, so it is taken in full and the loop moves to the next
                                // item.
                                if ((popItem.Item2 - quantity) <= goodsNote.Item1.Quantity - processed)
                                {
                                    goodsNote.Item2.Add(new Tuple<int, double>(popItem.Item1, popItem.Item2 - quantity));
                                    quantity = popItem.Item2;
                                }
                                else
                                {
                                    // The current line is used up. Any remainder goes to this
                                    // item, then the line is closed and the next line in the SKU
                                    // group becomes current.
                                    if (goodsNote.Item1.Quantity - processed > 0)
                                    {
                                        goodsNote.Item2.Add(new Tuple<int, double>(popItem.Item1, goodsNote.Item1.Quantity - processed));
                                        quantity += goodsNote.Item1.Quantity - processed;
                                    }

                                    goodsNotes.Add(goodsNote);

                                    ++i;
                                    // ElementAt assumes another line exists; the summed total from
                                    // FindPopItem equals the lines' combined quantity, so all
                                    // items are covered before the lines run out.
                                    goodsNote = new Tuple<GoodsNote, List<Tuple<int, double>>>(gnGroup.ElementAt(i), new List<Tuple<int, double>>());
                                }

                                // Each split is recounted from the current line's allocations, so
                                // processed resets to 0 once a new line takes over.
                                processed = goodsNote.Item2.Sum(t => t.Item2);
                            }
                        }
                        // The last, partly or fully allocated line is added once every POP item
                        // for the SKU is covered.
                        goodsNotes.Add(goodsNote);
                    }

                    // CreateGoodsNote is called only when at least one SKU produced allocations;
                    // otherwise each SKU has already been failed.
                    if (goodsNotes.Count > 0)
                    {
                        CreateGoodsNote(popHeader, goodsNotes);
                    }
                }
                else
                {
                    LogError(goodsNoteGroup, "Validation", String.Format("Cannot receive goods for purchase order {0} due to it's status", orderNumber));
                    _failCompany.GoodsNotes.AddRange(goodsNoteGroup);
                }
            }

            // Progress is measured as successes plus failures over InCount, which counts every
            // note, including rejected ones.
            double processedCount = _successCompany.GoodsNotes.Count + _failCompany.GoodsNotes.Count;
            this.Parent.Progress.Update(Convert.ToInt32((processedCount / InCount) * 100));
        }


        /// <summary>
        /// Finds a POP Record with the specified OrderNumber and
        /// returns it, or nothing.
        /// </summary>
        /// <param name="orderNumber">The PurchaseOrder number to match.</param>
        private PopRecord FindPopRecord(String orderNumber)
        {
            PopRecord record = (PopRecord)this.Company.Workspace.CreateObject("PopRecord");

            //try to find the purchase order
            FieldHelper.SetField(record.Fields, "ORDER_NUMBER", orderNumber);

            // A failed Find returns null so the caller can report the order as not found.
            if (!record.Find(false))
                record = null;

            return record;
        }

        /// <summary>
        /// Finds a POP Item with the specified order number and stock code.
        /// </summary>
        private List<Tuple<int, double>> FindPopItem(PopItem popItem, String sku, double quantity)
        {
            List<Tuple<int, double>> popItems = new List<Tuple<int, double>>();

            bool found = false;

            // This walks the order's items from the first, taking from each matching item with
            // outstanding QTY_DESPATCH until the needed total is met or the items run out.
            popItem.MoveFirst();
            double needed = quantity;
            do
            {
                //check for correct item.
                if (FieldHelper.GetString(popItem.Fields, "STOCK_CODE") == sku)
                {
                    found = true;
                    double available = FieldHelper.GetDouble(popItem.Fields, "QTY_DESPATCH");
                    if (available > 0)
                    {
                        int recordNumber = popItem.RecordNumber;
                        // Take the smaller of need and availability. For example, needed 7 with
                        // available 5 uses 5 and leaves 2 for later items.
                        double use = needed > available ? available : needed;

                        popItems.Add(new Tuple<int, double>(recordNumber, use));
                        needed -= use;
                    }
                }
            } while (needed != 0 && popItem.MoveNext());

            // A partial match is never returned; not enough outstanding quantity gives an empty
            // list rather than a short one.
            if (needed > 0)
                popItems.Clear();

            // "Not found" takes precedence over "not enough", so a SKU absent from the order
            // returns null even though needed is still positive.
            if (!found)
                popItems = null;

            return popItems;
        }

        /// <summary>
        /// Gets the cost price for the specified pop item.
        /// </summary>
        /// <remarks>
        /// If a price is found on the locating POP Record, POP Item or Stock record
        /// this will be returned.
        /// </remarks>
        /// <param name="goodsNote">The goodsNote containing the required price.</param>
        /// <param name="oPopRecord">The POP Record containing default pricing.</param>
        /// <param name="oPopItem">The POP Item containing default pricing.</param>
        /// <param name="oStockRecord">The stock record containing the last purchase price.</param>
        /// <returns>The resolved price.</returns>
        private double GetLastCostPrice(GoodsNote goodsNote, PopRecord oPopRecord, PopItem oPopItem, StockRecord oStockRecord)
        {
            double price = 0;

            //use the price from the goodsnote if supplied
            if (goodsNote.CostPrice.HasValue)
            {
                price = goodsNote.CostPrice.Value;
            }
            else
            {
                //use the pop item unit price if it exists
                price = FieldHelper.GetDouble(oPopItem.Fields, "UNIT_PRICE");

                // A zero unit price on the item falls back to the stock record's last purchase
                // price, which is used as is with no currency conversion.
                if (price == 0)
                {
                    //otherwise use the last purchase price on the stock item
                    price = FieldHelper.GetDouble(oStockRecord.Fields, "LAST_PURCHASE_PRICE");
                }
                else if (FieldHelper.GetBool(oPopRecord.Fields, "CURRENCY_USED"))
                {
                    // Only an explicit item price is divided by the order's foreign rate when a
                    // currency is used. For example, 12.0 at rate 1.2 gives 10.0.
                    price /= FieldHelper.GetDouble(oPopRecord.Fields, "FOREIGN_RATE");
                }
            }

            return price;
        }

        /// <summary>
        /// An order is set Complete when nothing is left to deliver on any item, and Open when some
        /// items are delivered but others are still outstanding. It is left untouched if nothing
        /// has been delivered yet.
        /// </summary>
        private void UpdatePopStatus(PopRecord oPOPRecord)
        {
            PopItem oPopItem = (PopItem)oPOPRecord.Link;
            oPopItem.MoveFirst();

            bool bCompleted = true;
            bool bQtyDelivered = false;
            do
            {
                double qtyDelivered = FieldHelper.GetDouble(oPopItem.Fields, "QTY_DELIVERED");
                double qtyToDeliver = FieldHelper.GetDouble(oPopItem.Fields, "QTY_DESPATCH");

                if (qtyDelivered > 0)
                    bQtyDelivered = true;

                if (qtyToDeliver > 0)
                    bCompleted = false;

            } while (oPopItem.MoveNext());

            if (bQtyDelivered)
            {
                oPOPRecord.Edit();

                if (bCompleted)
                {
                    FieldHelper.SetField(oPOPRecord.Fields, "STATUS", (byte)OrderStatusType.Complete);
                }
                else
                {
                    //partially filled
                    FieldHelper.SetField(oPOPRecord.Fields, "STATUS", (byte)OrderStatusType.Open);
                }

                oPOPRecord.Update();
            }
        }

        /// <summary>
        /// Each record both logs the message and carries the error, so the fail output shows why it
        /// was rejected.
        /// </summary>
        private void LogError(IEnumerable<GoodsNote> records, String errorName, String errorMessage)
        {
            foreach (GoodsNote record in records)
            {
                Parent.Log.Error(String.Format("Error importing {0}: {1}", GetFriendlyRecordIdentifier(record), errorMessage));
                record.Errors.Add(new Error(errorName, errorMessage));
            }
        }
    }
}

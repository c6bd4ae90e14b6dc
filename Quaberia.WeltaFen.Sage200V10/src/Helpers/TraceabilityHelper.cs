/*
 * Matches import batch data to Sage traceable stock adjustments for one stock item. It either
 * applies a supplied batch list or selects and generates batches automatically. Callers queue
 * adjustments with AddTraceableAdjustmentToProcess, run ProcessTraceableItems, and then either
 * ConfirmTraceableAdjustments to commit or DiscardTraceableAdjustments to roll back.
 * ProcessTraceableItems takes the automatic path when no batches are given and the manual path
 * otherwise, and both return a Batches result describing what was used. A snapshot dictionary
 * holds the quantities the manual path selected, so that clearing and rebuilding an adjustment's
 * selections restores them.
 */
using System;
using System.Collections.Generic;
using Sage.Accounting.Stock;
using WeltaFen.Objects;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using TraceableTypeEnum = Sage.Accounting.Stock.TraceableTypeEnum;

namespace WeltaFen.Sage200V10.Helpers
{
    public class TraceabilityHelper
    {
        /// <summary>
        /// These three attribute names map onto fields of the adjustment item itself rather than
        /// onto custom batch attributes; ReadStandardTraceableItemAttributes also copies them back
        /// into import attributes.
        /// </summary>
        private const string UseByAttribute = "UseByDate";
        private const string SellByAttribute = "SellByDate";
        private const string AlternativeRefAttribute = "AlternativeReference";

        private ILog _log;
        private string _stockCode;
        private List<TraceableAdjustment> _traceableAdjustments;
        /// <summary>
        /// Holds selected quantities from manual processing, keyed by
        /// GetTraceableSnapshotUniqueIdentifier. It stays null until ProcessManualTraceableItems
        /// first runs and is reset to null by DiscardTraceableAdjustments.
        /// </summary>
        private Dictionary<string, decimal> _traceableSnapshot;

        /// <summary>
        /// Only adjustments whose stock item code equals stockCode are accepted later, and the
        /// snapshot is left null until it is needed.
        /// </summary>
        public TraceabilityHelper(ILog log, string stockCode)
        {
            _log = log;
            _stockCode = stockCode;
            _traceableAdjustments = new List<TraceableAdjustment>();
        }

        #region public methods

        /// <summary>
        /// Ignores, without error, a null adjustment, a non-traceable one, one with no stock item,
        /// one for a different stock code, and one that Contains already finds in the queue.
        /// </summary>
        public void AddTraceableAdjustmentToProcess(TraceableAdjustment traceableAdjustment)
        {
            if ((traceableAdjustment != null) && (traceableAdjustment.TraceableType != TraceableTypeEnum.NonTraceable) && (traceableAdjustment.StockItem != null)
                && (traceableAdjustment.StockItem.Code == _stockCode))
            {
                if (!_traceableAdjustments.Contains(traceableAdjustment))
                {
                    _traceableAdjustments.Add(traceableAdjustment);
                }
            }

        }

        /// <summary>
        /// Returns false when the manual path recorded errors on individual batches, and true
        /// otherwise. With nothing queued it returns true and leaves selectedBatches null. When
        /// amend is true, selections are reduced rather than added. Any exception discards all
        /// queued adjustments before it is rethrown.
        /// </summary>
        public bool ProcessTraceableItems(Batches batches, out Batches selectedBatches, bool amend = false, TraceableSortType traceableSortType = TraceableSortType.FirstExpiryOut)
        {
            var traceableProcessed = true;
            selectedBatches = null;
            try
            {
                if ((_traceableAdjustments != null) && (_traceableAdjustments.Count > 0))
                {
                    selectedBatches = new Batches();
                    IEnumerator<TraceableAdjustment> traceableAdjustmentEnumerator = _traceableAdjustments.GetEnumerator();
                    // Only the first queued adjustment is checked: if its stock item is not
                    // traceable but batches were supplied, the whole call fails.
                    traceableAdjustmentEnumerator.MoveNext();
                    if (traceableAdjustmentEnumerator.Current.StockItem.TraceableType == TraceableTypeEnum.NonTraceable && batches != null && batches.BatchCollection != null && batches.BatchCollection.Count > 0)
                    {
                        throw new Exception(string.Format("Batch information was provided for item '{0}' but the item is not set up as traceable in Sage.", traceableAdjustmentEnumerator.Current.StockItem.Code));
                    }
                    ((IEnumerator<TraceableAdjustment>)traceableAdjustmentEnumerator).Reset();
                    // With no batch list, each adjustment is handled automatically and the batches
                    // it produced are appended to the result.
                    if (batches == null || batches.BatchCollection == null || batches.BatchCollection.Count == 0)
                    {
                        while (traceableAdjustmentEnumerator.MoveNext())
                        {
                            List<Batch> zBatches;

                            // Without a Batches object auto selection is off, so
                            // ProcessAutomaticTraceableItems rejects outbound adjustments instead
                            // of choosing stock.
                            var autoSelect = batches != null && batches.AutoSelect;

                            if (batches != null)
                            {
                                batches.AutoSelect = autoSelect;
                            }
                            ProcessAutomaticTraceableItems(traceableAdjustmentEnumerator.Current, autoSelect, out zBatches, amend, traceableSortType);
                            selectedBatches.BatchCollection.AddRange(zBatches);
                        }
                    }
                    else
                    {
                        // The enumerator is passed on rewound. The supplied collection itself,
                        // with per-batch types and errors now filled in, becomes the result.
                        traceableProcessed = ProcessManualTraceableItems(traceableAdjustmentEnumerator, batches.BatchCollection, amend);
                        selectedBatches.BatchCollection = batches.BatchCollection;
                    }
                }
            }
            catch (Exception ex)
            {
                // Every queued adjustment is rolled back before the exception propagates.
                DiscardTraceableAdjustments();
                traceableProcessed = false;
                throw ex;
            }
            return traceableProcessed;
        }

        /// <summary>
        /// Confirms each queued adjustment in order and empties the queue only after all of them
        /// succeed. If any confirm throws, DiscardTraceableAdjustments runs over the whole queue. A
        /// new exception is then thrown with the original as its inner exception.
        /// </summary>
        public void ConfirmTraceableAdjustments()
        {
            IEnumerator<TraceableAdjustment> traceableAdjustmentEnumerator = _traceableAdjustments.GetEnumerator();
            try
            {
                while (traceableAdjustmentEnumerator.MoveNext())
                {
                    traceableAdjustmentEnumerator.Current.Confirm();
                }
            }
            catch (Exception ex)
            {
                string exceptiondesc = string.Empty;
                // These two Sage exception types get a fixed explanation about compulsory batch
                // attributes; any other exception contributes its own message.
                if (ex is Sage.Accounting.Exceptions.Ex21225Exception || ex is Sage.Accounting.Exceptions.Ex21228Exception)
                {
                    exceptiondesc = " The batch attribute is marked as compulsory, but no value has been entered for it. You must enter a value for all compulsory attributes if you are trying to set any custom attributes on the batch.";
                }
                else
                {
                    exceptiondesc = string.Format(" {0}", ex.Message);
                }
                DiscardTraceableAdjustments();
                throw new Exception(string.Format("An error occurred while attempting to confirm the traceable adjustment.{0}", exceptiondesc), ex);
            }
            // The queue is cleared only on success; after a failure the adjustments stay queued.
            _traceableAdjustments.Clear();
            traceableAdjustmentEnumerator = null;
        }

        /// <summary>
        /// Clears the snapshot and calls DiscardAllChanges on each queued adjustment. A failure is
        /// logged rather than propagated, so one failing adjustment does not stop the rest being
        /// discarded. The queue itself is kept.
        /// </summary>
        public void DiscardTraceableAdjustments()
        {
            _traceableSnapshot = null;

            IEnumerator<TraceableAdjustment> traceableAdjustmentEnumerator = _traceableAdjustments.GetEnumerator();
            while (traceableAdjustmentEnumerator.MoveNext())
            {
                try
                {
                    traceableAdjustmentEnumerator.Current.DiscardAllChanges();
                }
                catch (Exception e)
                {
                    _log.Error(e);
                }
            }
            traceableAdjustmentEnumerator = null;
        }

        #endregion

        #region private methods

        /// <summary>
        /// True for the transaction types that bring stock in: expected or received goods in, stock
        /// in, build, and production completed. These types take new batch items, while all others
        /// select from existing ones.
        /// </summary>
        private bool IsAdjustmentIn(TraceableTransTypeEnum traceableTransType)
        {
            return traceableTransType == TraceableTransTypeEnum.GoodsInExpected
                || traceableTransType == TraceableTransTypeEnum.GoodsInReceived
                || traceableTransType == TraceableTransTypeEnum.StockIn
                || traceableTransType == TraceableTransTypeEnum.Build
                || traceableTransType == TraceableTransTypeEnum.ProductionCompleted;
        }

        /// <summary>
        /// Applies a caller-supplied batch list to the queued adjustments. First, each adjustment
        /// gets an item list, and for issues its current selections are reset to the snapshot. Then
        /// each batch's quantity is spread over the adjustments in turn. Inbound adjustments add or
        /// extend an item with that identification number, outbound ones select matching existing
        /// items, and amendments deselect them. A failing batch gets the error recorded on it and
        /// the method returns false, while the other batches are still processed.
        /// </summary>
        private bool ProcessManualTraceableItems(IEnumerator<TraceableAdjustment> traceableAdjustmentEnumerator, BatchCollection batches, bool amend = false)
        {
            var success = true;

            if (_traceableSnapshot == null)
            {
                _traceableSnapshot = new Dictionary<string, decimal>();
            }

            while (traceableAdjustmentEnumerator.MoveNext())
            {
                // Populate loads the items from Sage. If the list is still null, an empty one is
                // created and linked back to its owning adjustment.
                if (traceableAdjustmentEnumerator.Current.AdjustmentItems == null)
                {
                    traceableAdjustmentEnumerator.Current.Populate();
                }

                if (traceableAdjustmentEnumerator.Current.AdjustmentItems == null)
                {
                    traceableAdjustmentEnumerator.Current.AdjustmentItems = new TraceableAdjustmentItems();
                    traceableAdjustmentEnumerator.Current.AdjustmentItems.Adjustment = traceableAdjustmentEnumerator.Current;
                }

                // Passing autoSelect false means the sales-issue exemption in
                // FlattenAutomaticSelections never applies here.
                FlattenAutomaticSelections(traceableAdjustmentEnumerator.Current, amend, false);
            }

            foreach (Batch batch in batches)
            {
                var batchExists = false;
                try
                {
                    // batchQuantity is the part of this batch not yet placed; each adjustment
                    // takes what it can and the remainder moves on to the next adjustment.
                    var batchQuantity = batch.Quantity;
                    // The enumerator is rewound for every batch, so each batch is offered to all
                    // adjustments starting from the first.
                    traceableAdjustmentEnumerator.Reset();
                    while (traceableAdjustmentEnumerator.MoveNext())
                    {
                        if (batchQuantity == decimal.Zero)
                        {
                            continue;
                        }

                        // Serial-numbered adjustments accept only batches of quantity one; a
                        // larger batch fails the whole batch.
                        if (traceableAdjustmentEnumerator.Current.TraceableType == TraceableTypeEnum.SerialNumber
                            && batch.Quantity > decimal.One)
                        {
                            throw new Exception("The Sage settings for this item is of traceable type serial which only supports a quantity of one. One or more of the batches provided had a quantity greater than one.");
                        }

                        batch.Type = traceableAdjustmentEnumerator.Current.TraceableType == TraceableTypeEnum.SerialNumber ? WeltaFen.Objects.TraceableTypeEnum.Serial : WeltaFen.Objects.TraceableTypeEnum.Batch;

                        // For inbound, non-amend adjustments the batch names a new or existing
                        // item on this adjustment, so the batch always counts as found.
                        if (IsAdjustmentIn(traceableAdjustmentEnumerator.Current.TraceableTransType) && !amend)
                        {
                            if (!traceableAdjustmentEnumerator.Current.StockItem.RecordNosOnGoodsReceived)
                            {
                                throw new Exception("The 'Batch & serial numbers must be recorded when goods are received' setting in the 'Batch/Serial Nos' for this item is unticked, therefore no batch information can be specified at the point of receipt and must be assigned later. You must remove the Batch information or update the item in Sage 200 so that numbers are recorded when goods are received.");
                            }

                            batchExists = true;
                            // Auto-generation is turned off for an adjustment that receives
                            // supplied numbers.
                            traceableAdjustmentEnumerator.Current.CanAutoGenerate = false;

                            if (batchQuantity > decimal.Zero)
                            {
                                var allocatingQty = batchQuantity;
                                TraceableAdjustmentItem existingAdjustmentItem = null;
                                var addedItem = false;
                                // For batch-tracked items, an existing item with exactly the same
                                // identification number is reused, so repeated batches accumulate
                                // on it; a serial item always gets a new entry.
                                if (traceableAdjustmentEnumerator.Current.TraceableType == TraceableTypeEnum.Batch)
                                {
                                    foreach (TraceableAdjustmentItem taj in traceableAdjustmentEnumerator.Current.AdjustmentItems)
                                    {
                                        if (taj.IdentificationNo == batch.IdentificationNo)
                                        {
                                            existingAdjustmentItem = taj;
                                            break;
                                        }
                                    }
                                }
                                if (existingAdjustmentItem == null)
                                {
                                    existingAdjustmentItem = (TraceableAdjustmentItem)((TraceableAdjustmentItems)traceableAdjustmentEnumerator.Current.AdjustmentItems).AddNew();
                                    existingAdjustmentItem.IdentificationNo = batch.IdentificationNo;
                                    addedItem = true;
                                }

                                if (traceableAdjustmentEnumerator.Current.TraceableType == TraceableTypeEnum.Batch)
                                {
                                    // Clamps the allocation to what the adjustment still needs.
                                    // Example: activity 10 with 6 already on items leaves 4, so a
                                    // batch of 7 adds 4 here and 3 stays in batchQuantity for the
                                    // next adjustment.
                                    var quantityRemaining = existingAdjustmentItem.TraceableAdjustment.ActivityQuantity - existingAdjustmentItem.TraceableAdjustment.TraceableItemsTotalQuantity;
                                    if (quantityRemaining < allocatingQty)
                                    {
                                        allocatingQty = quantityRemaining;
                                    }
                                    existingAdjustmentItem.Quantity += allocatingQty;
                                }
                                else
                                {
                                    // A serial item always takes exactly one.
                                    existingAdjustmentItem.Quantity = allocatingQty = decimal.One;
                                }
                                existingAdjustmentItem.AddGoodsInItem(true, !addedItem, addedItem);

                                // Custom attributes from the import are written to Sage first, and
                                // then the standard dates and reference are copied back into the
                                // import's attributes wherever they are absent.
                                ProcessTraceableItemAttributes(traceableAdjustmentEnumerator.Current.StockItem, existingAdjustmentItem, batch.Attributes, batch.IdentificationNo);
                                ReadStandardTraceableItemAttributes(existingAdjustmentItem, batch.Attributes);
                                batchQuantity -= allocatingQty;
                            }
                        }
                        else
                        {
                            // Outbound adjustments and amendments match existing items by
                            // identification number, ignoring case, and take quantity from each
                            // match until the batch is used up.
                            foreach (TraceableAdjustmentItem traceableAdjustmentItem in traceableAdjustmentEnumerator.Current.AdjustmentItems)
                            {
                                if (batchQuantity == decimal.Zero)
                                {
                                    break;
                                }

                                var allocatedQty = decimal.Zero;
                                if (batch.IdentificationNo.ToLower() == traceableAdjustmentItem.IdentificationNo.ToLower())
                                {
                                    batchExists = true;
                                    var remainingQuantity = decimal.Zero;
                                    // In amend mode only an item that is already selected counts:
                                    // a serial releases one, and a batch item releases up to its
                                    // current quantity.
                                    if (amend && traceableAdjustmentItem.IsSelected)
                                    {
                                        remainingQuantity = traceableAdjustmentEnumerator.Current.TraceableType == TraceableTypeEnum.SerialNumber ?
                                                                decimal.One : traceableAdjustmentItem.Quantity;
 
                                        allocatedQty = decimal.One;
                                    }
                                    if (!amend)
                                    {
                                        // This is what the adjustment still needs. A fully
                                        // satisfied adjustment skips the item and leaves
                                        // batchQuantity unchanged, so the remainder may later be
                                        // reported as too large.
                                        var quantityRemaining = (traceableAdjustmentItem.TraceableAdjustment.ActivityQuantity - traceableAdjustmentItem.TraceableAdjustment.TraceableItemsTotalQuantity);
                                        
                                        if (quantityRemaining == decimal.Zero)
                                        {
                                            continue;
                                        }

                                        if (traceableAdjustmentEnumerator.Current.TraceableType == TraceableTypeEnum.Batch)
                                        {
                                            // Takes the smaller of what the adjustment needs and
                                            // what the item has available, then caps that at the
                                            // batch remainder. Example: need 5, available 3 and
                                            // batch 10 allocates 3.
                                            remainingQuantity = quantityRemaining > decimal.Zero ?
                                                    (quantityRemaining > traceableAdjustmentItem.AvailableQuantity ? traceableAdjustmentItem.AvailableQuantity : quantityRemaining) : decimal.Zero;
                                            
                                            if (remainingQuantity > decimal.Zero)
                                            {
                                                allocatedQty = remainingQuantity > batchQuantity ? batchQuantity : remainingQuantity;
                                                traceableAdjustmentItem.Quantity += allocatedQty;
                                                traceableAdjustmentItem.IsSelected = true;
                                                // Records the new total so a later
                                                // FlattenAutomaticSelections can restore this
                                                // selection.
                                                UpdateTraceableSnapshot(traceableAdjustmentItem);
                                            }
                                        }
                                        else if (!traceableAdjustmentItem.IsSelected)
                                        {
                                            traceableAdjustmentItem.IsSelected = true;
                                            traceableAdjustmentItem.Quantity = allocatedQty = remainingQuantity = decimal.One;
                                        }
                                    }
                                    else
                                    {
                                        // An amendment removes up to the batch remainder from a
                                        // selected batch item and deselects it once it reaches
                                        // zero; a serial item is simply deselected.
                                        if (remainingQuantity > decimal.Zero)
                                        {
                                            if (traceableAdjustmentEnumerator.Current.TraceableType == TraceableTypeEnum.Batch)
                                            {
                                                allocatedQty = remainingQuantity > batchQuantity ? batchQuantity : remainingQuantity;
                                                traceableAdjustmentItem.Quantity -= allocatedQty;
                                                UpdateTraceableSnapshot(traceableAdjustmentItem);

                                                if (traceableAdjustmentItem.Quantity == decimal.Zero)
                                                {
                                                    traceableAdjustmentItem.IsSelected = false;
                                                }
                                            }
                                            else
                                            {
                                                traceableAdjustmentItem.IsSelected = false;
                                            }
                                        }
                                    }
                                }
                                batchQuantity -= allocatedQty;
                            }
                        }
                    }

                    // No inbound adjustment took the batch and no existing item matched its
                    // identification number.
                    if (!batchExists)
                    {
                        throw new Exception(string.Format("The batch with identification no '{0}' could not be found for stock item with code '{1}', please ensure that the identification no you are providing has not already been issued",
                                                           batch.IdentificationNo, _stockCode));
                    }

                    // A leftover quantity means the adjustments and matching items could not
                    // absorb the whole batch.
                    if (batchQuantity > decimal.Zero)
                    {
                        throw new Exception(string.Format("The quantity '{0}' provided for the batch with identification no '{1}' is greater than the quantity available for the batch in Sage",
                                                           batch.Quantity, batch.IdentificationNo));
                    }
                }
                catch (Exception ex)
                {
                    // The error is attached to the batch, the overall result becomes false, and
                    // the loop continues with the next batch.
                    if (batch.Errors == null)
                    {
                        batch.Errors = new ErrorCollection();
                    }
                    batch.Errors.Add(new Error("Import Error", ex.Message));
                    success = false;
                }
            }
            return success;
        }

        /// <summary>
        /// Applies only to outbound, non-amend adjustments. It clears every current selection by
        /// zeroing the quantity and reducing QuantityReserved by the amount that was selected. It
        /// then reselects, at the recorded quantity, each item whose key is in the snapshot.
        /// Auto-selected sales issues are left alone when the ledger allocates individual items.
        /// </summary>
        private void FlattenAutomaticSelections(TraceableAdjustment traceableAdjustment, bool amend, bool autoSelect)
        {
            if (!IsAdjustmentIn(traceableAdjustment.TraceableTransType) && !amend)
            {
                var select = true;

                if (autoSelect && traceableAdjustment.StockItem.StockLedger.Setting.AllocateIndividualItems && traceableAdjustment.TraceableTransType == TraceableTransTypeEnum.SalesIssue)
                {
                    select = false;
                }
                if (select)
                {
                    foreach (TraceableAdjustmentItem traceableAdjustmentItem in traceableAdjustment.AdjustmentItems)
                    {
                        if (traceableAdjustmentItem.IsSelected)
                        {
                            var quantityReserved = traceableAdjustmentItem.Quantity;
                            traceableAdjustmentItem.Quantity = decimal.Zero;
                            traceableAdjustmentItem.QuantityReserved -= quantityReserved;
                            traceableAdjustmentItem.IsSelected = false;
                        }

                        // The snapshot check runs for every item, whether or not it was selected
                        // before, so previously recorded choices come back even on items Sage had
                        // not preselected.
                        var uniqueIdentifier = GetTraceableSnapshotUniqueIdentifier(traceableAdjustmentItem);
                        if (_traceableSnapshot != null && _traceableSnapshot.ContainsKey(uniqueIdentifier))
                        {
                            traceableAdjustmentItem.Quantity = _traceableSnapshot[uniqueIdentifier];
                            traceableAdjustmentItem.IsSelected = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The key joins InstanceID, identification number and the underlying item's duplicate
        /// number with dashes. For example, instance 17, number LOT1 and duplicate 0 give
        /// "17-LOT1-0".
        /// </summary>
        private string GetTraceableSnapshotUniqueIdentifier(TraceableAdjustmentItem traceableAdjustmentItem)
        {
            return string.Format("{0}-{1}-{2}", traceableAdjustmentItem.InstanceID, traceableAdjustmentItem.IdentificationNo, traceableAdjustmentItem.TraceableItemObject.UniqueDuplicateNo);
        }

        /// <summary>
        /// Records only selected items with a positive quantity, storing the item's full current
        /// quantity over any earlier entry. It needs the snapshot to exist, which
        /// ProcessManualTraceableItems ensures before calling it.
        /// </summary>
        private void UpdateTraceableSnapshot(TraceableAdjustmentItem traceableAdjustmentItem)
        {
            if (traceableAdjustmentItem.IsSelected && traceableAdjustmentItem.Quantity > decimal.Zero)
            {
                string uniqueIdentifier = GetTraceableSnapshotUniqueIdentifier(traceableAdjustmentItem);
                if (!_traceableSnapshot.ContainsKey(uniqueIdentifier))
                {
                    _traceableSnapshot.Add(uniqueIdentifier, decimal.Zero);
                }
                _traceableSnapshot[uniqueIdentifier] = traceableAdjustmentItem.Quantity;
            }
        }

        /// <summary>
        /// Handles one adjustment when no batch list was supplied. An inbound, non-amend adjustment
        /// has numbers generated by Sage when the item records numbers on receipt. Other
        /// adjustments require autoSelect: existing items are chosen in traceableSortType order
        /// until the activity quantity is met. For an amendment, items are released until the
        /// excess is gone. createdBatches receives the selected items, or for amendments the
        /// released quantities.
        /// </summary>
        private void ProcessAutomaticTraceableItems(TraceableAdjustment traceableAdjustment, bool autoSelect, out List<Batch> createdBatches, bool amend = false, TraceableSortType traceableSortType = TraceableSortType.FirstExpiryOut)
        {
            createdBatches = new List<Batch>();
            if (IsAdjustmentIn(traceableAdjustment.TraceableTransType) && !amend)
            {
                // An item that does not record numbers on receipt produces no batches here.
                if (traceableAdjustment.StockItem.RecordNosOnGoodsReceived)
                {
                    if (traceableAdjustment.StockItem.AutoGenerateOptionType == AutoGenerateOptionTypeEnum.None)
                    {
                        throw new Exception(string.Format("Unable to process traceable adjustment for stock item '{0}'. The Sage settings for this item state that batch and serial numbers must be recorded when goods are received, however, automatic number generation is switched off and a batch/serial collection was not provided",
                                                           traceableAdjustment.StockItem.Code));
                    }
                    // Generation starts at the item's next number and covers the activity
                    // quantity; inbound adjustments of any other class produce no batches.
                    if (traceableAdjustment is TraceableGoodsInAdjustment)
                    {
                        ((TraceableGoodsInAdjustment)traceableAdjustment).AutoGenerateNumbers((decimal)traceableAdjustment.StockItem.AutoGenerateNextNumber, ((TraceableGoodsInAdjustment)traceableAdjustment).ActivityQuantity);
                        createdBatches.AddRange(ProcessTraceableAdjustmentItems(traceableAdjustment.AdjustmentItems));
                    }
                }
            }
            else
            {
                if (autoSelect)
                {
                    var select = true;
                    // For sales issues on a ledger that allocates individual items, no selection
                    // is made; without amend, the result then lists whatever is already selected.
                    if (traceableAdjustment.StockItem.StockLedger.Setting.AllocateIndividualItems && traceableAdjustment.TraceableTransType == TraceableTransTypeEnum.SalesIssue)
                    {
                        select = false;
                    }
                    if (select)
                    {
                        // For non-amend adjustments this clears the existing selections so that
                        // allocation starts from zero; for amendments it changes nothing.
                        FlattenAutomaticSelections(traceableAdjustment, amend, autoSelect);

                        var quantityAllocated = decimal.Zero;
                        // For an amendment, the amount to release is the excess already assigned.
                        // For example, 12 assigned against activity 10 releases 2, and 8 assigned
                        // against activity 10 releases none.
                        var quantityToAllocate = amend ? Math.Max(decimal.Zero, traceableAdjustment.TraceableItemsTotalQuantity - traceableAdjustment.ActivityQuantity) :
                                                         traceableAdjustment.ActivityQuantity;
                        // Items are ordered by SalesOrderHelper.SortTraceableItems according to
                        // traceableSortType, so the order decides which stock is taken first.
                        var sortedTraceableAdjItems = SalesOrderHelper.SortTraceableItems(traceableAdjustment.AdjustmentItems, traceableSortType);
                        
                        foreach (TraceableAdjustmentItem traceableAdjustmentItem in sortedTraceableAdjItems)
                        {
                            // The loop stops as soon as the target is met; with a target of zero
                            // it stops before any item is touched.
                            if (quantityAllocated == quantityToAllocate)
                            {
                                break;
                            }

                            var allocateQuantity = decimal.Zero;
                            var quantityRequired = quantityToAllocate - quantityAllocated;

                            if (amend && traceableAdjustmentItem.IsSelected)
                            {
                                allocateQuantity = traceableAdjustmentItem.TraceableType == TraceableTypeEnum.SerialNumber ?
                                    decimal.One : traceableAdjustmentItem.Quantity;
                            }
                            else if (!amend)
                            {
                                // Without amend, each selectable item offers everything available,
                                // capped at what is still required. Example: need 10 and available
                                // 4, 3 and 5 in sorted order allocate 4, 3 and then 3.
                                allocateQuantity = traceableAdjustmentItem.Selectable ? traceableAdjustmentItem.AvailableQuantity : decimal.Zero;
                            }

                            if (allocateQuantity > quantityRequired)
                            {
                                allocateQuantity = quantityRequired;
                            }
                            if (allocateQuantity > decimal.Zero)
                            {
                                if (!amend)
                                {
                                    traceableAdjustmentItem.IsSelected = true;
                                    traceableAdjustmentItem.Quantity += allocateQuantity;
                                }
                                else
                                {
                                    traceableAdjustmentItem.Quantity -= allocateQuantity;
                                    if (traceableAdjustmentItem.Quantity == decimal.Zero)
                                    {
                                        traceableAdjustmentItem.IsSelected = false;
                                    }
                                    // Only amendments record batches inside the loop, one per
                                    // released quantity; non-amend results are gathered from the
                                    // selected items afterwards.
                                    createdBatches.Add(GetQuaberiaBatch(traceableAdjustmentItem, allocateQuantity));
                                }
                                quantityAllocated += allocateQuantity;
                            }

                        }
                        // A shortfall or an unreleased excess fails the adjustment;
                        // ProcessTraceableItems then discards everything.
                        if (quantityAllocated != quantityToAllocate)
                        {
                            throw new Exception(string.Format("Unable to process traceable adjustment for stock item '{0}'. This product is set up to use batch and serial number tracking, auto select was specified on the import but there are not enough traceable items available in Sage.",
                                                           _stockCode));
                        }
                    }
                    if (!amend)
                    {
                        // The result lists every selected item on the adjustment with its full
                        // quantity.
                        createdBatches.AddRange(ProcessTraceableAdjustmentItems(traceableAdjustment.AdjustmentItems));
                    }
                }
                else
                {
                    // Without autoSelect, an outbound adjustment with no batch list is rejected.
                    throw new Exception(string.Format("Unable to process traceable adjustment for stock item '{0}'. This product is set up to use batch and serial number tracking but no batch information was provided on the import and the AutoSelect was not specified as true.",
                                                           traceableAdjustment.StockItem.Code));
                }
            }
        }

        /// <summary>
        /// The sequence is lazy, so items are read and converted only when the caller's AddRange
        /// enumerates it.
        /// </summary>
        private IEnumerable<Batch> ProcessTraceableAdjustmentItems(ITraceableItems traceableAdjustmentItems)
        {
            foreach (TraceableAdjustmentItem traceableAdjustmentItem in traceableAdjustmentItems)
            {
                if (traceableAdjustmentItem.IsSelected)
                {
                    yield return GetQuaberiaBatch(traceableAdjustmentItem, traceableAdjustmentItem.Quantity);
                }
            }
        }

        /// <summary>
        /// Builds an import batch from a Sage item. The type follows the adjustment's traceable
        /// type, and the standard attributes are filled in from the item.
        /// </summary>
        private Batch GetQuaberiaBatch(TraceableAdjustmentItem traceableAdjustmentItem, decimal quantity)
        {
            var batch = new Batch();
            batch.IdentificationNo = traceableAdjustmentItem.IdentificationNo;
            batch.Quantity = quantity;
            batch.Type = traceableAdjustmentItem.TraceableAdjustment.TraceableType == TraceableTypeEnum.SerialNumber ? WeltaFen.Objects.TraceableTypeEnum.Serial : WeltaFen.Objects.TraceableTypeEnum.Batch;
            ReadStandardTraceableItemAttributes(traceableAdjustmentItem, batch.Attributes);
            return batch;
        }

        /// <summary>
        /// Writes import attributes to the Sage item. Use-by and sell-by dates, with the time part
        /// dropped, and the alternative reference go onto the adjustment item. Any other name sets
        /// the matching custom batch attribute, or creates one from a product-group attribute with
        /// the same title. A failing attribute is logged and attached to that attribute as a
        /// warning instead of failing the batch. The coordinator is saved only when a custom
        /// attribute changed.
        /// </summary>
        private void ProcessTraceableItemAttributes(StockItem stockItem, TraceableAdjustmentItem traceableAdjustmentItem, AttributeCollection attributes, string identificationNo)
        {
            var attributeUpdated = false;

            STKTraceItemBatchAttributes batchAttributes = null;
            var batchAttributesCoOrdinator = new STKTraceItemBatchAttributeCoordinator(stockItem, traceableAdjustmentItem.TraceableItem, identificationNo, false);
            batchAttributes = batchAttributesCoOrdinator.STKTraceItemBatchAttributes;
            foreach (WeltaFen.Objects.Attribute batchAttribute in attributes)
            {
                try
                {
                    if (batchAttribute.Name == UseByAttribute || batchAttribute.Name == SellByAttribute)
                    {
                        DateTime attributeDate;
                        // TryParse uses the current culture, so the accepted date formats depend
                        // on it; a value that fails to parse becomes a warning on the attribute.
                        if (DateTime.TryParse(batchAttribute.Value, out attributeDate))
                        {
                            attributeDate = attributeDate.Date;
                            if (batchAttribute.Name == UseByAttribute)
                            {
                                traceableAdjustmentItem.UseByDate = attributeDate;
                            }
                            else
                            {
                                traceableAdjustmentItem.SellByDate = attributeDate;
                            }
                        }
                        else
                        {
                            throw new Exception("Value given could not be parsed as a DateTime object");
                        }
                    }
                    else if (batchAttribute.Name == AlternativeRefAttribute)
                    {
                        traceableAdjustmentItem.AdditionalReference = batchAttribute.Value;
                    }
                    else
                    {
                        var attributeFound = false;

                        if (batchAttributes != null)
                        {
                            // Custom attributes are matched by exact, case-sensitive title.
                            foreach (STKTraceItemBatchAttribute batchItemAttribute in batchAttributes)
                            {
                                _log.Debug(string.Format("Stock item '{0}' has Batch Attribute '{1}'", stockItem.Code, batchItemAttribute.Title), LogLevelEnum.Task);
                                if (batchItemAttribute.Title == batchAttribute.Name)
                                {
                                    batchItemAttribute.Value = batchAttribute.Value;
                                    attributeFound = true;
                                    attributeUpdated = true;
                                    break;
                                }
                            }
                        }

                        if (!attributeFound)
                        {
                            _log.Debug(string.Format("Batch Attribute '{0}' could not be found on stock item '{1}'. Searching product group attributes.", batchAttribute.Name, stockItem.Code), LogLevelEnum.Task);
                            foreach (ProductGroupBatchAttribute productGroupBatchAttribute in stockItem.ProductGroup.ProductGroupBatchAttributes)
                            {
                                _log.Debug(string.Format("Product group '{0}' has Batch Attribute '{1}'", batchAttributesCoOrdinator.ProductGroup.Code, productGroupBatchAttribute.Title), LogLevelEnum.Task);
                                if (productGroupBatchAttribute.Title == batchAttribute.Name)
                                {
                                    // The new attribute copies the product group definition, is
                                    // tied to this item and takes the import value.
                                    var newBatchAttribute = (STKTraceItemBatchAttribute)batchAttributes.AddNew();
                                    newBatchAttribute.Populate(productGroupBatchAttribute);
                                    newBatchAttribute.TraceableItem = traceableAdjustmentItem.TraceableItemObject;
                                    newBatchAttribute.Value = batchAttribute.Value;
                                    newBatchAttribute.Update();
                                    attributeFound = true;
                                    attributeUpdated = true;
                                    break;
                                }
                            }
                        }
                        if (!attributeFound)
                        {
                            throw new Exception("No attribute with that name could be found");
                        }
                    }
                }
                catch (Exception ex)
                {
                    var errorMessage = string.Format("Failed to set the attribute {0} with value {1} : {2}", batchAttribute.Name, batchAttribute.Value, ex.Message);
                    _log.Warning(errorMessage);
                    batchAttribute.Errors.Add(new Error("Import Warning", errorMessage));
                }
            }
            // The standard date and reference fields do not set attributeUpdated, so changing only
            // those never saves the coordinator.
            if (attributeUpdated)
            {
                batchAttributesCoOrdinator.Update();
            }
        }

        /// <summary>
        /// Fills in sell-by, use-by and alternative reference from the Sage item only where the
        /// import attributes lack them, so supplied values are kept. Dates use the sortable "s"
        /// pattern: year-month-day, a T, then hours, minutes and seconds.
        /// </summary>
        private void ReadStandardTraceableItemAttributes(TraceableAdjustmentItem traceableAdjustmentItem, AttributeCollection attributes)
        {
            if (!attributes.Contains(SellByAttribute))
            {
                attributes.Add(new WeltaFen.Objects.Attribute(SellByAttribute, traceableAdjustmentItem.SellByDate.ToString("s")));
            }
            if (!attributes.Contains(UseByAttribute))
            {
                attributes.Add(new WeltaFen.Objects.Attribute(UseByAttribute, traceableAdjustmentItem.UseByDate.ToString("s")));
            }
            if (!attributes.Contains(AlternativeRefAttribute))
            {
                attributes.Add(new WeltaFen.Objects.Attribute(AlternativeRefAttribute, traceableAdjustmentItem.AdditionalReference));
            }
        }
        #endregion
    }
}

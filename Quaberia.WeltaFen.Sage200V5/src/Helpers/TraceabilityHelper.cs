/*
 * Tracks batch and serial adjustments for one stock code and applies them either from batches the
 * caller supplies or by automatic generation and selection, returning the batches that were used.
 * Callers add adjustments first, then call ProcessTraceableItems, then finish with
 * ConfirmTraceableAdjustments or DiscardTraceableAdjustments. ProcessTraceableItems takes the
 * manual path when batches are supplied and the automatic path otherwise, and both paths share
 * FlattenAutomaticSelections to undo earlier outbound selections. The pending adjustment list and
 * a snapshot of manually allocated quantities are kept on the instance between calls. A failure
 * during processing or confirmation discards every pending change before the exception leaves the
 * helper.
 */
using System;
using System.Collections.Generic;
using WeltaFen.Sage200V5.Extensions;
using Quaberia.Core.Interfaces;
using Attribute = WeltaFen.Objects.Attribute;
using Error = Quaberia.Core.Objects.Error;

namespace WeltaFen.Sage200V5.Helpers
{
    /// <summary>
    /// One instance serves a single stock code. The adjustments it collects stay pending until
    /// ConfirmTraceableAdjustments succeeds, and the same instance can then be reused.
    /// </summary>
    public class TraceabilityHelper
    {
        /// <summary>
        /// These three names are handled as fixed properties of the traceable item rather than as
        /// custom batch attributes. The same names are written back onto outgoing batches by
        /// ReadStandardTraceableItemAttributes.
        /// </summary>
        private const string UseByAttribute = "UseByDate";
        private const string SellByAttribute = "SellByDate";
        private const string AlternativeRefAttribute = "AlternativeReference";

        /// <summary>
        /// Used to log discard failures, debug traces of attribute lookups, and attribute warnings.
        /// </summary>
        private ILog _log;
        /// <summary>
        /// Adjustments whose stock item has a different code are ignored when they are added. Error
        /// messages also use this code.
        /// </summary>
        private string _stockCode;
        /// <summary>
        /// Pending adjustments, processed in the order they were added. The list is cleared only
        /// after a successful confirm, and discarding leaves the entries in place.
        /// </summary>
        private List<Sage.Accounting.Stock.TraceableAdjustment> _traceableAdjustments;
        /// <summary>
        /// Last quantity allocated by the manual path for each selected item, keyed by
        /// GetTraceableSnapshotUniqueIdentifier. It stays null until the first manual run and is
        /// reset to null by DiscardTraceableAdjustments.
        /// </summary>
        private Dictionary<string, decimal> _traceableSnapshot;

        /// <summary>
        /// The snapshot is left null here and is created lazily by the manual path.
        /// </summary>
        public TraceabilityHelper(ILog log, string stockCode)
        {
            _log = log;
            _stockCode = stockCode;
            _traceableAdjustments = new List<Sage.Accounting.Stock.TraceableAdjustment>();
        }

        /// <summary>
        /// Adds a traceable adjustment to the collection of adjustments that will need to be processed.
        ///.
        /// </summary>
        /// <param name="traceableAdjustment"></param>
        public void AddTraceableAdjustmentToProcess(Sage.Accounting.Stock.TraceableAdjustment traceableAdjustment)
        {
            // Null adjustments, non-traceable adjustments, adjustments for another stock code and
            // adjustments already in the list are all dropped silently. Adding the same adjustment
            // twice therefore keeps a single entry.
            if (traceableAdjustment != null
                && traceableAdjustment.TraceableType != Sage.Accounting.Stock.TraceableTypeEnum.NotTraceable
                && traceableAdjustment.StockItem != null
                && traceableAdjustment.StockItem.Code == _stockCode
                && !_traceableAdjustments.Contains(traceableAdjustment))
            {
                _traceableAdjustments.Add(traceableAdjustment);
            }
        }

        /// <summary>
        /// Processes the passed batches and creates / drags down the appropriate batch, serial numbers from / to Sage.
        ///.
        /// </summary>
        /// <param name="batches"></param>.
        /// <param name="selectedBatches"></param>.
        /// <param name="amend"></param>
        /// <param name="traceableSortType"></param>
        public bool ProcessTraceableItems(Connect.Objects.Batches batches, out Connect.Objects.Batches selectedBatches, bool amend = false, Connect.Objects.TraceableSortType traceableSortType = Connect.Objects.TraceableSortType.None)
        {
            // Returns false only when the manual path records an error on at least one batch.
            // Other failures discard the pending changes and rethrow, and the automatic path
            // reports problems only by throwing.
            var success = true;
            // Stays null when there are no pending adjustments, so callers must allow a true
            // result together with a null selection.
            selectedBatches = null;
            try
            {
                if (_traceableAdjustments != null && _traceableAdjustments.Count > 0)
                {
                    selectedBatches = new Connect.Objects.Batches();
                    // The list is known to be non-empty here, so the first MoveNext always lands
                    // on a valid Current. Only that first adjustment is checked, because every
                    // entry shares the same stock code.
                    IEnumerator<Sage.Accounting.Stock.TraceableAdjustment> traceableAdjustmentEnumerator = _traceableAdjustments.GetEnumerator();
                    traceableAdjustmentEnumerator.MoveNext();

                    // Supplying batches for a stock item that is not traceable is rejected before
                    // any adjustment is changed.
                    if (traceableAdjustmentEnumerator.Current.StockItem.TraceableType == Sage.Accounting.Stock.TraceableTypeEnum.NotTraceable
                        && batches != null && batches.BatchCollection != null && batches.BatchCollection.Count > 0)
                    {
                        throw new Exception(string.Format("Batch information was provided for item '{0}' but the item is not set up as traceable in Sage.", traceableAdjustmentEnumerator.Current.StockItem.Code));
                    }
                    // Rewinds to before the first entry so the loops below, and the manual method
                    // that receives this same enumerator, start from the first adjustment.
                    traceableAdjustmentEnumerator.Reset();

                    // With no usable batches, each adjustment is handled on its own and the
                    // batches it creates or selects are appended, so the result covers every
                    // adjustment in turn.
                    if (batches == null || batches.BatchCollection == null || batches.BatchCollection.Count == 0)
                    {
                        while (traceableAdjustmentEnumerator.MoveNext())
                        {
                            List<Connect.Objects.Batch> createdBatches;
                            // Automatic selection is off unless the caller's batches object is
                            // present and asks for it.
                            var autoSelect = batches != null ? batches.AutoSelect : false;
                            if (batches != null)
                            {
                                batches.AutoSelect = autoSelect;
                            }
                            // Fills createdBatches, or throws when the adjustment cannot be
                            // satisfied.
                            ProcessAutomaticTraceableItems(traceableAdjustmentEnumerator.Current, autoSelect, out createdBatches, amend, traceableSortType);
                            selectedBatches.BatchCollection.AddRange(createdBatches);
                        }
                    }
                    else
                    {
                        //set up the items for manual allocation
                        success = ProcessManualTraceableItems(traceableAdjustmentEnumerator, batches.BatchCollection, amend);
                        // The result is the caller's own collection rather than a copy. Each batch
                        // in it now carries its resolved type and any per-batch import errors.
                        selectedBatches.BatchCollection = batches.BatchCollection;
                    }
                }
            }
            catch (Exception ex)
            {
                // Rolls back every pending adjustment and clears the snapshot before rethrowing.
                // The adjustments themselves remain in the list.
                DiscardTraceableAdjustments();
                success = false;
                throw ex;
            }

            return success;
        }

        /// <summary>
        /// Confirms each adjustment in list order and stops at the first failure. On failure every
        /// adjustment is discarded, including any already confirmed, and a wrapped exception is
        /// thrown.
        /// </summary>
        public void ConfirmTraceableAdjustments()
        {
            IEnumerator<Sage.Accounting.Stock.TraceableAdjustment> traceableAdjustmentEnumerator = _traceableAdjustments.GetEnumerator();
            try
            {
                while (traceableAdjustmentEnumerator.MoveNext())
                {
                    traceableAdjustmentEnumerator.Current.Confirm();
                }
            }
            catch (Exception ex)
            {
                string message = string.Empty;
                // These two library exceptions are reported with a message about compulsory batch
                // attributes. Every other exception keeps its own message.
                if (ex is Sage.Accounting.Exceptions.Ex21225Exception || ex is Sage.Accounting.Exceptions.Ex21228Exception)
                {
                    message = " The batch attribute is marked as compulsory, but no value has been entered for it. You must enter a value for all compulsory attributes if you are trying to set any custom attributes on the batch.";
                }
                else
                {
                    // The leading space separates this text from the sentence it is appended to in
                    // the final message.
                    message = string.Format(" {0}", ex.Message);
                }

                DiscardTraceableAdjustments();
                throw new Exception(string.Format("An error occurred while attempting to confirm the traceable adjustment.{0}", message), ex);
            }

            // Reached only when every confirm succeeded, which leaves the helper empty and ready
            // for new adjustments.
            _traceableAdjustments.Clear();
            traceableAdjustmentEnumerator = null;
        }

        /// <summary>
        /// Clears the snapshot and asks each adjustment to drop its unsaved changes. A failure on
        /// one adjustment is logged, and the loop moves on to the rest.
        /// </summary>
        public void DiscardTraceableAdjustments()
        {
            _traceableSnapshot = null;
            IEnumerator<Sage.Accounting.Stock.TraceableAdjustment> traceableAdjustmentEnumerator = _traceableAdjustments.GetEnumerator();
            while (traceableAdjustmentEnumerator.MoveNext())
            {
                try
                {
                    traceableAdjustmentEnumerator.Current.DiscardAllChanges();
                }
                catch (Exception ex)
                {
                    _log.Error(ex);
                }
            }
            traceableAdjustmentEnumerator = null;
        }

        /// <summary>
        /// Returns true for the five inbound transaction types, where numbers are created or
        /// assigned as goods arrive. Every other type, sales orders included, is treated as taking
        /// quantity from existing items.
        /// </summary>
        private bool IsAdjustmentIn(Sage.Accounting.Stock.TraceableTransTypeEnum traceableTransType)
        {
            switch (traceableTransType)
            {
                case Sage.Accounting.Stock.TraceableTransTypeEnum.GoodsIn:
                case Sage.Accounting.Stock.TraceableTransTypeEnum.GoodsInCredit:
                case Sage.Accounting.Stock.TraceableTransTypeEnum.ManufacturingIn:
                case Sage.Accounting.Stock.TraceableTransTypeEnum.ManufacturingInCredit:
                case Sage.Accounting.Stock.TraceableTransTypeEnum.TransferIn:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Process the allocation / creation of the passed manual batches for the supplied traceable adjustments
        ///.
        /// </summary>
        /// <param name="traceableAdjustmentEnumerator"></param>.
        /// <param name="batches"></param>.
        /// <param name="amend"></param>
        private bool ProcessManualTraceableItems(IEnumerator<Sage.Accounting.Stock.TraceableAdjustment> traceableAdjustmentEnumerator, Connect.Objects.BatchCollection batches, bool amend = false)
        {
            // Runs in two passes. The first pass makes sure every adjustment has an item
            // collection and undoes earlier outbound selections. The second pass spreads each
            // caller batch over the adjustments in list order until that batch's quantity is used
            // up. An error on one batch is recorded on that batch and processing moves to the
            // next, so the result is false when any batch failed.
            var success = true;
            // Created only once, so quantities recorded by an earlier manual call on this instance
            // are restored by the flatten step below.
            if (_traceableSnapshot == null)
            {
                _traceableSnapshot = new Dictionary<string, decimal>();
            }
            while (traceableAdjustmentEnumerator.MoveNext())
            {
                if (traceableAdjustmentEnumerator.Current.AdjustmentItems == null)
                {
                    // Loads the adjustment's items when it has none yet.
                    traceableAdjustmentEnumerator.Current.Populate();
                }

                // If loading still leaves no collection, an empty one linked back to its
                // adjustment is created. The AddNew and foreach steps below rely on a collection
                // being present.
                if (traceableAdjustmentEnumerator.Current.AdjustmentItems == null)
                {
                    traceableAdjustmentEnumerator.Current.AdjustmentItems = new Sage.Accounting.Stock.TraceableAdjustmentItems();
                    traceableAdjustmentEnumerator.Current.AdjustmentItems.Adjustment = (Sage.Accounting.Common.IAdjustment)traceableAdjustmentEnumerator.Current;
                }

                // Passing false for autoSelect means the sales-order exemption inside the flatten
                // step never applies on this path.
                FlattenAutomaticSelections(traceableAdjustmentEnumerator.Current, amend, false);
            }

            foreach (Connect.Objects.Batch batch in batches)
            {
                bool batchFound = false;
                try
                {
                    // Counts down as adjustments absorb this batch's quantity. Once it reaches
                    // zero, the remaining adjustments are skipped.
                    decimal quantityRemaining = batch.Quantity;
                    // Each caller batch scans the adjustments again from the first one.
                    traceableAdjustmentEnumerator.Reset();

                    while (traceableAdjustmentEnumerator.MoveNext())
                    {
                        if (quantityRemaining == 0)
                        {
                            break;
                        }

                        // For a serial item, a batch quantity of 2 or more fails the whole batch,
                        // because every serial number stands for exactly one unit.
                        if (traceableAdjustmentEnumerator.Current.TraceableType == Sage.Accounting.Stock.TraceableTypeEnum.Serial && batch.Quantity > 1)
                        {
                            throw new Exception("The Sage settings for this item is of traceable type serial which only supports a quantity of one. One or more of the batches provided had a quantity greater than one.");
                        }

                        // The batch type is overwritten for each adjustment visited, so the last
                        // adjustment reached sets it.
                        batch.Type = traceableAdjustmentEnumerator.Current.TraceableType == Sage.Accounting.Stock.TraceableTypeEnum.Serial ? Connect.Objects.TraceableTypeEnum.Serial : Connect.Objects.TraceableTypeEnum.Batch;

                        //goods in and things
                        if (IsAdjustmentIn(traceableAdjustmentEnumerator.Current.TraceableTransType) && amend == false)
                        {
                            // Refuses to record numbers at receipt when the stock item does not
                            // allow it.
                            if (traceableAdjustmentEnumerator.Current.StockItem.RecordNosOnGoodsReceived == false)
                            {
                                throw new Exception(
                                    "The 'Batch & serial numbers must be recorded when goods are received' setting in the 'Batch/Serial Nos' for this item is unticked, therefore no batch information can be specified at the point of receipt and must be assigned later. You must remove the Batch information or update the item in Sage 200 so that numbers are recorded when goods are received.");
                            }

                            // On inbound, the batch always counts as found, because a missing item
                            // is simply created.
                            batchFound = true;
                            if (quantityRemaining > decimal.Zero)
                            {
                                decimal quantityUsed = quantityRemaining;
                                Sage.Accounting.Stock.TraceableAdjustmentItem traceableItem = null;
                                bool newItem = false;
                                // Only batch items are merged: a batch number that is already
                                // present gets more quantity, and this match is case-sensitive.
                                // Serial numbers always get a new item.
                                if (traceableAdjustmentEnumerator.Current.TraceableType == Sage.Accounting.Stock.TraceableTypeEnum.Batch) //if it's a batch then we need to check for duplicates
                                {
                                    foreach (Sage.Accounting.Stock.TraceableAdjustmentItem item in traceableAdjustmentEnumerator.Current.AdjustmentItems)
                                    {
                                        if (item.IdentificationNo == batch.IdentificationNo)
                                        {
                                            traceableItem = item;
                                            break;
                                        }
                                    }
                                }

                                if (traceableItem == null)
                                {
                                    traceableItem = (Sage.Accounting.Stock.TraceableAdjustmentItem)((Sage.Accounting.Stock.TraceableAdjustmentItems)traceableAdjustmentEnumerator.Current.AdjustmentItems).AddNew();
                                    traceableItem.IdentificationNo = batch.IdentificationNo;
                                    newItem = true;
                                }
                                traceableItem.DoNotGenerateNumbers = true;
                                if (traceableAdjustmentEnumerator.Current.TraceableType == Sage.Accounting.Stock.TraceableTypeEnum.Batch)
                                {
                                    // A batch item takes the whole remaining quantity at once. For
                                    // example, a batch of 5 on top of an existing 2 leaves the
                                    // item at 7 and the remainder at 0, so later adjustments add
                                    // nothing.
                                    traceableItem.Quantity += quantityUsed;
                                }
                                else
                                {
                                    // A serial item always takes exactly one unit, whatever
                                    // quantity remains.
                                    quantityUsed = 1;
                                    traceableItem.Quantity = 1;
                                }
                                // The two trailing flags are set the opposite way round for a
                                // reused item and for a newly added one.
                                traceableItem.AddGoodsInItem(true, !newItem, newItem);
                                // The caller's attributes are written to the item first. The
                                // standard values are then read back only for names the batch does
                                // not already carry, so the caller's own values are kept.
                                ProcessTraceableItemAttributes(traceableAdjustmentEnumerator.Current.StockItem, traceableItem, batch.Attributes, batch.IdentificationNo);
                                ReadStandardTraceableItemAttributes(traceableItem, batch.Attributes);

                                quantityRemaining -= quantityUsed;
                            }
                        }
                        else
                        {
                            // Outbound and amend cases look for existing items whose
                            // identification number matches the batch, ignoring case.
                            foreach (Sage.Accounting.Stock.TraceableAdjustmentItem traceableAdjustmentItem in traceableAdjustmentEnumerator.Current.AdjustmentItems)
                            {
                                if (quantityRemaining == 0)
                                {
                                    //we have no more quantity left in the batch, but we can carry on to the next traceable item
                                    break;
                                }

                                // Stays zero for items that do not match, so those items leave the
                                // remainder unchanged.
                                decimal quantityConsumed = 0;
                                //if it's a match then add it to the selected quantity
                                if (batch.IdentificationNo.ToLower() == traceableAdjustmentItem.IdentificationNo.ToLower())
                                {
                                    batchFound = true;
                                    decimal quantityAvailable = 0;
                                    // When amending, only items that are already selected can give
                                    // quantity back: one unit for a serial item, or the item's
                                    // current quantity for a batch item. An unselected match still
                                    // counts as found but releases nothing.
                                    if (amend && traceableAdjustmentItem.IsSelected)
                                    {
                                        quantityAvailable = traceableAdjustmentEnumerator.Current.TraceableType == Sage.Accounting.Stock.TraceableTypeEnum.Serial ? 1 : traceableAdjustmentItem.Quantity;
                                        quantityConsumed = 1;
                                    }

                                    if (!amend)
                                    {
                                        //we have to do the activity quantity - traceableitemstotal because it's possible that multiple serial numbers have been selected on the stock item, but only one is being allocated
                                        //so the total will have been updated for the 1st selected serial, but the second time round the activity quantity would be one, no only marging both together gives the right result
                                        decimal availableForAllocation = traceableAdjustmentItem.TraceableAdjustment.ActivityQuantity - traceableAdjustmentItem.TraceableAdjustment.TraceableItemsTotalQuantity;

                                        //we need to check again at this point that some of the available quantity hasn't already been allocated to a different item on the same stockitem
                                        if (availableForAllocation == 0)
                                        {
                                            // Skips to the next item. Nothing is subtracted from
                                            // the remainder here, because no quantity was
                                            // consumed.
                                            continue;
                                        }

                                        if (traceableAdjustmentEnumerator.Current.TraceableType == Sage.Accounting.Stock.TraceableTypeEnum.Batch)
                                        {
                                            // Takes the smaller of what the adjustment still needs
                                            // and what the item has free, with a floor of zero.
                                            // For example, with 4 needed and 3 free the value is
                                            // 3. A batch with 5 remaining then consumes 3 and
                                            // carries 2 forward.
                                            quantityAvailable = availableForAllocation > 0 ? (availableForAllocation > traceableAdjustmentItem.AvailableQuantity ? traceableAdjustmentItem.AvailableQuantity : availableForAllocation) : decimal.Zero;
                                            if (quantityAvailable > 0)
                                            {
                                                quantityConsumed = quantityAvailable > quantityRemaining ? quantityRemaining : quantityAvailable;
                                                traceableAdjustmentItem.Quantity += quantityConsumed;

                                                //had to change this as one batch was being selected, but the allocation process will take the quantity from the next batch
                                                //didn't want to have to go back for another round to update it, plus possibly one of the batches was specified as AutoSelect = False
                                                //as in this case, it's interested to do this in/as part of traversal
                                                traceableAdjustmentItem.IsSelected = true;
                                                // Records the new quantity so that a later flatten
                                                // step restores this allocation instead of clearing
                                                // it.
                                                UpdateTraceableSnapshot(traceableAdjustmentItem);
                                            }
                                        }
                                        else
                                        {
                                            // A serial number that is already selected consumes
                                            // nothing. If no other item matches, the batch
                                            // therefore ends with quantity left over and fails.
                                            if (!traceableAdjustmentItem.IsSelected)
                                            {
                                                traceableAdjustmentItem.IsSelected = true;
                                                quantityConsumed = quantityAvailable = traceableAdjustmentItem.Quantity = 1;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Releases quantity on amend. For example, a selected item
                                        // of 5 released by a batch of 2 keeps 3 and stays
                                        // selected, while a batch of 5 takes it to 0 and deselects
                                        // it.
                                        if (quantityAvailable > 0)
                                        {
                                            if (traceableAdjustmentEnumerator.Current.TraceableType == Sage.Accounting.Stock.TraceableTypeEnum.Batch)
                                            {
                                                quantityConsumed = quantityAvailable > quantityRemaining ? quantityRemaining : quantityAvailable;
                                                traceableAdjustmentItem.Quantity -= quantityConsumed;
                                                UpdateTraceableSnapshot(traceableAdjustmentItem);
                                                if (traceableAdjustmentItem.Quantity == decimal.Zero)
                                                {
                                                    traceableAdjustmentItem.IsSelected = false;
                                                }
                                            }
                                            else
                                            {
                                                // A serial number gives back its single unit simply
                                                // by being deselected.
                                                traceableAdjustmentItem.IsSelected = false;
                                            }
                                        }
                                    }
                                }
                                // Subtracts whatever this item absorbed, which is zero for items
                                // that did not match.
                                quantityRemaining -= quantityConsumed;
                            }
                        }
                    }

                    // Reached only when no adjustment held an item with this number and the
                    // inbound path did not apply either.
                    if (!batchFound)
                    {
                        throw new Exception(string.Format("The batch with identification no '{0}' could not be found for stock item with code '{1}', please ensure that the identification no you are providing has not already been issued", batch.IdentificationNo, _stockCode));
                    }

                    // Any quantity left over means the matched items could not absorb the full
                    // batch.
                    if (quantityRemaining > decimal.Zero)
                    {
                        throw new Exception(string.Format("The quantity '{0}' provided for the batch with identification no '{1}' is greater than the quantity available for the batch in Sage", batch.Quantity, batch.IdentificationNo));
                    }
                }
                catch (Exception ex)
                {
                    // The error list is created on first use. The error is attached to the failing
                    // batch, the overall result becomes false, and the loop moves on to the next
                    // batch.
                    batch.Errors ??= new Connect.Objects.ErrorCollection();
                    batch.Errors.Add(new Connect.Objects.Error("Import Error", ex.Message));
                    success = false;
                }
            }
            return success;
        }

        /// <summary>
        /// Go back through each of the adjustment items, reset all the selected items to 0 and restore the quantities held in the snapshot collection
        /// this allows us to allocate in either the first pass through in the case of enough quantity, or the second where we will have to revert back to a defined snapshot collection
        ///.
        /// </summary>
        /// <param name="traceableAdjustment"></param>.
        /// <param name="amend"></param>
        /// <param name="autoSelect"></param>
        private void FlattenAutomaticSelections(Sage.Accounting.Stock.TraceableAdjustment traceableAdjustment, bool amend, bool autoSelect)
        {
            // Applies only to outbound adjustments that are not amendments. Every selected item is
            // cleared and its reserved quantity is reduced by the amount that was selected. Items
            // found in the snapshot are then reselected with their recorded quantity, so manual
            // allocations survive while any other selections are removed.
            if (!IsAdjustmentIn(traceableAdjustment.TraceableTransType) && !amend)
            {
                //we need to undo the allocations
                bool proceed = true;

                // Automatic sales-order selection is left alone when the ledger allocates
                // individual items. The existing selections are then reported unchanged by the
                // caller.
                if (autoSelect && traceableAdjustment.StockItem.StockLedger.Setting.AllocateIndividualItems && traceableAdjustment.TraceableTransType == Sage.Accounting.Stock.TraceableTransTypeEnum.SalesOrder)
                {
                    proceed = false;
                }

                if (proceed)
                {
                    foreach (Sage.Accounting.Stock.TraceableAdjustmentItem traceableAdjustmentItem in traceableAdjustment.AdjustmentItems)
                    {
                        //first if the item is selected then reset it
                        if (traceableAdjustmentItem.IsSelected)
                        {
                            // The original quantity is kept so the reservation can be reduced by
                            // exactly that amount after the quantity is zeroed.
                            decimal originalQty = traceableAdjustmentItem.Quantity;
                            traceableAdjustmentItem.Quantity = 0;
                            //we are no longer allocating this, so it gets freed up
                            traceableAdjustmentItem.QuantityReserved -= originalQty;
                            traceableAdjustmentItem.IsSelected = false;
                        }

                        // Restoring the quantity comes after the reset, so a snapshot item ends up
                        // selected with its recorded quantity, not its quantity from before.
                        var traceableItemUniqueIdentifier = GetTraceableSnapshotUniqueIdentifier(traceableAdjustmentItem);
                        if (_traceableSnapshot != null && _traceableSnapshot.ContainsKey(traceableItemUniqueIdentifier))
                        {
                            traceableAdjustmentItem.Quantity = _traceableSnapshot[traceableItemUniqueIdentifier];
                            traceableAdjustmentItem.IsSelected = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Joins the primary key, the identification number and the duplicate number with hyphens.
        /// For example, key 12, number B1 and duplicate 0 give "12-B1-0", which keeps repeated
        /// numbers on one item apart.
        /// </summary>
        private string GetTraceableSnapshotUniqueIdentifier(Sage.Accounting.Stock.TraceableAdjustmentItem traceableAdjustmentItem)
        {
            return string.Format("{0}-{1}-{2}", traceableAdjustmentItem.PrimaryKey, traceableAdjustmentItem.IdentificationNo, traceableAdjustmentItem.TraceableItemObject.UniqueDuplicateNo);
        }

        /// <summary>
        /// Only selected items with a positive quantity are recorded, and each write replaces the
        /// previous value. An item later released to zero keeps its last recorded quantity. The
        /// snapshot must already exist, which the manual path guarantees before it calls this.
        /// </summary>
        private void UpdateTraceableSnapshot(Sage.Accounting.Stock.TraceableAdjustmentItem traceableAdjustmentItem)
        {
            if (traceableAdjustmentItem.IsSelected && traceableAdjustmentItem.Quantity > decimal.Zero)
            {
                var traceableItemUniqueIdentifier = GetTraceableSnapshotUniqueIdentifier(traceableAdjustmentItem);
                if (!_traceableSnapshot.ContainsKey(traceableItemUniqueIdentifier))
                {
                    _traceableSnapshot.Add(traceableItemUniqueIdentifier, decimal.Zero);
                }
                _traceableSnapshot[traceableItemUniqueIdentifier] = traceableAdjustmentItem.Quantity;
            }
        }

        /// <summary>
        /// Process the allocation / creation of non specified batch allocations for a traceable adjustment
        ///.
        /// </summary>
        /// <param name="traceableAdjustment"></param>.
        private void ProcessAutomaticTraceableItems(Sage.Accounting.Stock.TraceableAdjustment traceableAdjustment, bool autoSelect, out List<Connect.Objects.Batch> createdBatches, bool amend = false, Connect.Objects.TraceableSortType traceableSortType = Connect.Objects.TraceableSortType.None)
        {
            // Handles three cases. Inbound receipts have their numbers generated when the item
            // records them at receipt. Otherwise, when automatic selection is requested, items are
            // selected or released up to a target quantity. When neither applies, the method
            // throws. An inbound item that does not record numbers at receipt yields no batches
            // and raises no error.
            createdBatches = new List<Connect.Objects.Batch>();
            if (IsAdjustmentIn(traceableAdjustment.TraceableTransType) && amend == false)
            {
                if (traceableAdjustment.StockItem.RecordNosOnGoodsReceived)
                {
                    // If the stock item is set up to generate batch numbers automatically then check for some more settings :-)
                    if (traceableAdjustment.StockItem.AutoGenerateOptionType == Sage.Accounting.Stock.AutoGenerateOptionTypeEnum.AutoGenerationIsTurnedOff)
                    {
                        // Recording numbers at receipt without automatic generation leaves no way
                        // to obtain numbers, so the import is rejected.
                        throw new Exception(string.Format("Unable to process traceable adjustment for stock item '{0}'. The Sage settings for this item state that batch and serial numbers must be recorded when goods are received, however, automatic number generation is switched off and a batch/serial collection was not provided", traceableAdjustment.StockItem.Code));
                    }

                    // Numbers are generated only for goods-in adjustments, starting from the stock
                    // item's next number and covering the full activity quantity. The items
                    // selected as a result are returned as batches.
                    if (traceableAdjustment is Sage.Accounting.Stock.TraceableGoodsInAdjustment)
                    {
                        ((Sage.Accounting.Stock.TraceableGoodsInAdjustment)traceableAdjustment).AutoGenerateNumbers(traceableAdjustment.StockItem.AutoGenerateNextNumber, ((Sage.Accounting.Stock.TraceableGoodsInAdjustment)traceableAdjustment).ActivityQuantity);
                        createdBatches.AddRange(ProcessTraceableAdjustmentItems(traceableAdjustment.AdjustmentItems));
                    }
                }
            }
            else if (autoSelect)
            {
                bool proceed = true;

                // The same exemption as in FlattenAutomaticSelections. When it applies, selection
                // is skipped, and on a non-amend run the items already selected are still returned
                // below.
                if (traceableAdjustment.StockItem.StockLedger.Setting.AllocateIndividualItems && traceableAdjustment.TraceableTransType == Sage.Accounting.Stock.TraceableTransTypeEnum.SalesOrder)
                {
                    proceed = false;
                }

                if (proceed)
                {
                    // Clears earlier outbound selections, so the loop below selects the activity
                    // quantity from scratch.
                    FlattenAutomaticSelections(traceableAdjustment, amend, autoSelect);

                    decimal quantityRemaining = 0;
                    // When amending, the target is the quantity to release: 10 selected with
                    // activity now 7 gives 3, and 4 selected with activity 7 gives none.
                    // Otherwise the target is the full activity quantity to select.
                    decimal? targetQuantity = amend ? Math.Max(decimal.Zero, traceableAdjustment.TraceableItemsTotalQuantity - traceableAdjustment.ActivityQuantity) : traceableAdjustment.ActivityQuantity;
                    // Items are taken in the order chosen by the sort type, so that order decides
                    // which batches or serial numbers are used first.
                    foreach (Sage.Accounting.Stock.TraceableAdjustmentItem traceableAdjustmentItem in SalesOrderHelper.SortTraceableItems(traceableAdjustment.AdjustmentItems, traceableSortType))
                    {
                        // With a target of zero, for example an amendment that releases nothing,
                        // the loop stops at the first item.
                        if (quantityRemaining == targetQuantity)
                        {
                            break;
                        }

                        decimal quantityAvailable = 0;
                        // The quantity still needed to reach the target. For example, a target of
                        // 10 with 7 gathered leaves 3.
                        var remainingQuantity = (decimal)(targetQuantity - quantityRemaining);
                        if (amend && traceableAdjustmentItem.IsSelected)
                        {
                            quantityAvailable = traceableAdjustmentItem.TraceableType == Sage.Accounting.Stock.TraceableTypeEnum.Serial ? 1 : traceableAdjustmentItem.Quantity;
                        }
                        else if (!amend)
                        {
                            // Items that are not selectable contribute nothing when selecting,
                            // whatever quantity they have free.
                            quantityAvailable = traceableAdjustmentItem.Selectable ? traceableAdjustmentItem.AvailableQuantity : decimal.Zero;
                        }

                        // For example, when 3 are still needed and an item offers 5, only 3 are
                        // taken from it.
                        if (quantityAvailable > remainingQuantity)
                        {
                            //this ensures that we don't select more quantity than we need when there are multiple serial numbers selected with quantity > 1
                            quantityAvailable = remainingQuantity;
                        }

                        if (quantityAvailable > 0)
                        {
                            if (!amend)
                            {
                                traceableAdjustmentItem.IsSelected = true;
                                // Adds to the item's current quantity, which the flatten step has
                                // already reset for every item that is not in the snapshot.
                                traceableAdjustmentItem.Quantity += quantityAvailable;
                            }
                            else
                            {
                                //Quantity gets updated when it's being batched,
                                traceableAdjustmentItem.Quantity -= quantityAvailable;

                                if (traceableAdjustmentItem.Quantity == decimal.Zero)
                                {
                                    traceableAdjustmentItem.IsSelected = false;
                                }

                                // When amending, each batch describes only the quantity released
                                // from that item, not the item's remaining total.
                                createdBatches.Add(GetQuaberiaBatch(traceableAdjustmentItem, quantityAvailable));
                            }
                            quantityRemaining += quantityAvailable;
                        }
                    }

                    // Fails when the items cannot reach the target, for example when the target is
                    // 10 but only 6 are free in total.
                    if (quantityRemaining != targetQuantity)
                    {
                        throw new Exception(string.Format("Unable to process traceable adjustment for stock item '{0}'. This product is set up to use batch and serial number tracking, auto select was specified on the import but there are not enough traceable items available in Sage.", _stockCode));
                    }
                }

                // On a non-amend run, batches are built afterwards from every item that is now
                // selected, with its full quantity. The amend branch has already added its release
                // batches inside the loop.
                if (!amend)
                {
                    createdBatches.AddRange(ProcessTraceableAdjustmentItems(traceableAdjustment.AdjustmentItems));
                }
            }
            else
            {
                // Traceable stock with neither batches nor automatic selection cannot be
                // allocated, so the import is rejected.
                throw new Exception(string.Format("Unable to process traceable adjustment for stock item '{0}'. This product is set up to use batch and serial number tracking but no batch information was provided on the import and the AutoSelect was not specified as true.", traceableAdjustment.StockItem.Code));
            }

        }

        /// <summary>
        /// Yields one batch for each selected item, carrying that item's whole quantity. Items that
        /// are not selected are skipped, and the sequence is evaluated only when the caller
        /// enumerates it.
        /// </summary>
        private IEnumerable<Connect.Objects.Batch> ProcessTraceableAdjustmentItems(Sage.Accounting.Stock.ITraceableItems traceableAdjustmentItems)
        {
            foreach (Sage.Accounting.Stock.TraceableAdjustmentItem traceableAdjustmentItem in traceableAdjustmentItems)
            {
                if (traceableAdjustmentItem.IsSelected)
                {
                    yield return GetQuaberiaBatch(traceableAdjustmentItem, traceableAdjustmentItem.Quantity);
                }
            }
        }

        /// <summary>
        /// The batch type is taken from the parent adjustment. Its attributes are filled with the
        /// item's standard dates and alternative reference.
        /// </summary>
        private Connect.Objects.Batch GetQuaberiaBatch(Sage.Accounting.Stock.TraceableAdjustmentItem traceableAdjustmentItem, decimal quantity)
        {
            Connect.Objects.Batch batch = new Connect.Objects.Batch();
            batch.IdentificationNo = traceableAdjustmentItem.IdentificationNo;
            batch.Quantity = quantity;
            batch.Type = traceableAdjustmentItem.TraceableAdjustment.TraceableType == Sage.Accounting.Stock.TraceableTypeEnum.Serial ? Connect.Objects.TraceableTypeEnum.Serial : Connect.Objects.TraceableTypeEnum.Batch;

            ReadStandardTraceableItemAttributes(traceableAdjustmentItem, batch.Attributes);

            return batch;
        }

        /// <summary>
        /// process the attributes for a traceable
        /// </summary>
        /// <param name="stockItem"></param>
        /// <param name="traceableAdjustmentItem"></param>
        /// <param name="attributes"></param>
        /// <param name="identificationNo"></param>
        private void ProcessTraceableItemAttributes(Sage.Accounting.Stock.StockItem stockItem, Sage.Accounting.Stock.TraceableAdjustmentItem traceableAdjustmentItem, Connect.Objects.AttributeCollection attributes, string identificationNo)
        {
            // Applies each caller attribute to the item. The two date names and the alternative
            // reference set item properties directly. Any other name updates a custom batch
            // attribute already on the item, or else is added from the product group's matching
            // definition. A failure on one attribute becomes a warning on that attribute and does
            // not stop the rest. The custom attributes are saved once at the end, and only if one
            // of them changed.
            bool saveCoordinator = false;
            Sage.Accounting.Stock.STKTraceItemBatchAttributes batchAttributes = null;
            Sage.Accounting.Stock.STKTraceItemBatchAttributeCoordinator traceCoordinator = new Sage.Accounting.Stock.STKTraceItemBatchAttributeCoordinator();
            traceCoordinator.TraceableItem = traceableAdjustmentItem.TraceableItemObject;
            batchAttributes = traceCoordinator.STKTraceItemBatchAttributes;

            foreach (Attribute attr in attributes)
            {
                try
                {
                    if (attr.Name == UseByAttribute || attr.Name == SellByAttribute)
                    {
                        DateTime outputValue;
                        // Parsing follows the current culture's date rules. Only the date part is
                        // kept, so a value that includes a time is stored at midnight.
                        if (DateTime.TryParse(attr.Value, out outputValue))
                        {
                            outputValue = outputValue.Date;
                            if (attr.Name == UseByAttribute)
                            {
                                traceableAdjustmentItem.UseByDate = outputValue;
                            }
                            else
                            {
                                traceableAdjustmentItem.SellByDate = outputValue;
                            }
                        }
                        else
                        {
                            throw new Exception("Value given could not be parsed as a DateTime object");
                        }
                    }
                    else if (attr.Name == AlternativeRefAttribute)
                    {
                        traceableAdjustmentItem.AdditionalReference = attr.Value;
                    }
                    else
                    {
                        bool attributeFound = false;
                        // Custom attributes already on the item are searched first, matching
                        // titles exactly and case-sensitively.
                        if (batchAttributes != null)
                        {
                            foreach (Sage.Accounting.Stock.STKTraceItemBatchAttribute productGroupBatch in batchAttributes)
                            {
                                _log.Debug(string.Format("Stock item '{0}' has Batch Attribute '{1}'", stockItem.Code, productGroupBatch.Title));
                                if (productGroupBatch.Title == attr.Name)
                                {
                                    productGroupBatch.Value = attr.Value;
                                    attributeFound = true;
                                    saveCoordinator = true;
                                    break;
                                }
                            }
                        }

                        if (!attributeFound)
                        {
                            _log.Debug(string.Format("Batch Attribute '{0}' could not be found on stock item '{1}'. Searching product group attributes.", attr.Name, stockItem.Code));
                            // Next, the item's product group supplies a definition with the same
                            // title. A new custom attribute is created from it, linked to the
                            // item, given the value and updated.
                            foreach (Sage.Accounting.Stock.ProductGroupBatchAttribute productGroupBatch in stockItem.ProductGroup.ProductGroupBatchAttributes)
                            {
                                _log.Debug(string.Format("Product group '{0}' has Batch Attribute '{1}'", traceCoordinator.ProductGroup.Code, productGroupBatch.Title));
                                if (productGroupBatch.Title == attr.Name)
                                {
                                    Sage.Accounting.Stock.STKTraceItemBatchAttribute newBatchAttribute = (Sage.Accounting.Stock.STKTraceItemBatchAttribute)batchAttributes.AddNew();
                                    newBatchAttribute.Populate(productGroupBatch);
                                    newBatchAttribute.TraceableItem = traceableAdjustmentItem.TraceableItemObject;
                                    newBatchAttribute.Value = attr.Value;
                                    newBatchAttribute.Update();
                                    attributeFound = true;
                                    saveCoordinator = true;
                                    break;
                                }
                            }
                        }

                        // This is caught just below, so an unknown name ends up as a warning on
                        // the attribute rather than failing the batch.
                        if (!attributeFound)
                        {
                            //can't save this attribute because there is no property
                            throw new Exception("No attribute with that name could be found");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The warning goes both to the log and to the attribute's own error list.
                    var message = string.Format("Failed to set the attribute {0} with value {1} : {2}", attr.Name, attr.Value, ex.Message);
                    _log.Warning(message);
                    attr.Errors.Add(new Connect.Objects.Error("Import Warning", message));
                }
            }

            //update the values set
            if (saveCoordinator)
            {
                // A single update saves every custom attribute value set in the loop.
                traceCoordinator.Update();
            }
        }

        /// <summary>
        /// read the required traceable item values to the provided attribute list
        /// </summary>
        /// <param name="traceableAdjustmentItem"></param>
        /// <param name="attributes"></param>
        private void ReadStandardTraceableItemAttributes(Sage.Accounting.Stock.TraceableAdjustmentItem traceableAdjustmentItem, Connect.Objects.AttributeCollection attributes)
        {
            // Adds each standard value only when the collection has no entry with that name, so
            // values supplied by the caller are never overwritten. Dates use the sortable "s"
            // pattern, for example yyyy-MM-ddTHH:mm:ss.
            if (!attributes.Contains(SellByAttribute))
            {
                attributes.Add(new Attribute(SellByAttribute, traceableAdjustmentItem.SellByDate.ToString("s")));
            }

            if (!attributes.Contains(UseByAttribute))
            {
                attributes.Add(new Attribute(UseByAttribute, traceableAdjustmentItem.UseByDate.ToString("s")));
            }

            if (!attributes.Contains(AlternativeRefAttribute))
            {
                attributes.Add(new Attribute(AlternativeRefAttribute, traceableAdjustmentItem.AdditionalReference));
            }
        }
    }
}

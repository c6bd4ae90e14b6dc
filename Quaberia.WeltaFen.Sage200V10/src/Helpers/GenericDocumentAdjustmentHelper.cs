/*
 * Applies a quantity adjustment from an incoming Quaberia document to the matching Sage document,
 * with subclasses supplying the Sage-specific adjustment objects through abstract hooks.
 * ProcessAdjustment resets per-run state, finds and locks the Sage document and checks its status.
 * It then matches each Quaberia item to Sage adjustment lines by unique id, or by SKU and an
 * optional print sequence number, and spreads the requested quantity across the matching lines. If
 * no item or batch errors were gathered, traceability entries, lines and the adjustment header are
 * posted; otherwise all are discarded. With undo tracking, a mirror document is built during the
 * run so that Undo can feed it to a second helper whose adjustment and undo roles are swapped, and
 * Cleanup clears that document, so it should follow Undo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Accounting;
using Sage.Accounting.Common;
using Sage.Accounting.OrderProcessing;
using Sage.Accounting.Stock;
using Sage.Common.Data;
using Sage.ObjectStore;
using WeltaFen.Objects;
using Quaberia.Core.Interfaces;

namespace WeltaFen.Sage200V10.Helpers
{
    public abstract class GenericDocumentAdjustmentHelper<QuaberiaDocumentType, QuaberiaDocumentTypeEnum, SageDocumentType, SageDocumentTypeEnum, SageDocumentCollectionType, SageDocumentAdjustmentType, SageDocumentAdjustmentCollectionItemType, SageDocumentAdjustmentItemType, SageDocumentUndoAdjustmentType, SageDocumentUndoAdjustmentCollectionItemType, SageDocumentUndoAdjustmentItemType> : GenericHelper
        where QuaberiaDocumentType : BaseObject, new()
        where SageDocumentType : PersistentObject, new()
        where SageDocumentCollectionType : PersistentObjectCollection, new()
        where SageDocumentAdjustmentType : new()
        where SageDocumentAdjustmentCollectionItemType : System.Collections.IEnumerable
        where SageDocumentUndoAdjustmentType : new()
        where SageDocumentUndoAdjustmentCollectionItemType : System.Collections.IEnumerable

    {
        protected GenericDocumentHelper<QuaberiaDocumentType, QuaberiaDocumentTypeEnum, SageDocumentType, SageDocumentTypeEnum, SageDocumentCollectionType> _documentHelper;
        /// <summary>
        /// Same generic class with the adjustment and undo-adjustment type arguments swapped, so
        /// this helper treats the undo document as its own adjustment; it stays null unless undo
        /// tracking was requested.
        /// </summary>
        protected GenericDocumentAdjustmentHelper<QuaberiaDocumentType, QuaberiaDocumentTypeEnum, SageDocumentType, SageDocumentTypeEnum, SageDocumentCollectionType, SageDocumentUndoAdjustmentType, SageDocumentUndoAdjustmentCollectionItemType, SageDocumentUndoAdjustmentItemType, SageDocumentAdjustmentType, SageDocumentAdjustmentCollectionItemType, SageDocumentAdjustmentItemType> _documentUndoAdjustmentHelper;
        protected ProductHelper _productHelper;
        /// <summary>
        /// Keyed by stock item code, so every adjustment line for the same stock item shares one
        /// helper during a run.
        /// </summary>
        private Dictionary<string, TraceabilityHelper> _traceabilityHelpers;
        /// <summary>
        /// Mirror document built during a run when undo tracking is on; Discard and Cleanup reset
        /// it, which makes Undo do nothing afterwards.
        /// </summary>
        private QuaberiaDocumentType _undoDocument;
        /// <summary>
        /// Each Sage adjustment line that received a quantity in the current run, held once each,
        /// and posted, discarded or cleaned up as a group.
        /// </summary>
        private List<SageDocumentAdjustmentItemType> _sageAdjustmentLines;
        private SageDocumentAdjustmentType _sageAdjustment;
        private bool _amend;
        private bool _trackUndos;

        /// <summary>
        /// Runs from this base constructor, before the derived constructor body, so overrides must
        /// not depend on state that the derived constructor sets.
        /// </summary>
        protected abstract GenericDocumentHelper<QuaberiaDocumentType, QuaberiaDocumentTypeEnum, SageDocumentType, SageDocumentTypeEnum, SageDocumentCollectionType> InstantiateDocumentHelper(ILog log, ITruth truth, string workflowId);
        protected abstract GenericDocumentAdjustmentHelper<QuaberiaDocumentType, QuaberiaDocumentTypeEnum, SageDocumentType, SageDocumentTypeEnum, SageDocumentCollectionType, SageDocumentUndoAdjustmentType, SageDocumentUndoAdjustmentCollectionItemType, SageDocumentUndoAdjustmentItemType, SageDocumentAdjustmentType, SageDocumentAdjustmentCollectionItemType, SageDocumentAdjustmentItemType> InstantiateUndoAdjustmentHelper(ILog log, ITruth truth, string workflowId);

        protected abstract DbKey GetAdjustmentDbKey(SageDocumentAdjustmentType sageDocumentAdjustment);

        protected abstract void PreprocessAdjustment(QuaberiaDocumentType quaberiaDocument, SageDocumentType sageDocument, SageDocumentAdjustmentType sageDocumentAdjustment);
        protected abstract void PopulateAdjustment(QuaberiaDocumentType quaberiaDocument, SageDocumentType sageDocument, SageDocumentAdjustmentType sageDocumentAdjustment);
        protected abstract LockingCoordinator GetLockingCoordinatorFromAdjustment(SageDocumentAdjustmentType sageDocumentAdjustment);
        protected abstract int GetAdjustmentItemCountFromAdjustment(SageDocumentAdjustmentType sageDocumentAdjustment);
        protected abstract void PostAdjustment(SageDocumentAdjustmentType sageDocumentAdjustment);
        protected abstract void DiscardAdjustment(SageDocumentAdjustmentType sageDocumentAdjustment);
        protected abstract void CleanupAdjustment(SageDocumentAdjustmentType sageDocumentAdjustment);

        protected abstract SageDocumentAdjustmentCollectionItemType GetSageDocumentAdjustmentItemsFromAdjustment(SageDocumentAdjustmentType sageDocumentAdjustment);
        protected abstract void PreprocessAdjustmentItems(SageDocumentAdjustmentCollectionItemType sageAdjustmentItemEnumerator);
        protected abstract void PostAdjustmentItem(SageDocumentAdjustmentItemType sageDocumentAdjustmentItem);
        protected abstract void DiscardAdjustmentItem(SageDocumentAdjustmentItemType sageDocumentAdjustmentItem);
        protected abstract void CleanupAdjustmentItem(SageDocumentAdjustmentItemType sageDocumentAdjustmentItem);
        protected abstract TraceableAdjustment GetTraceableAdjustmentFromAdjustmentItem(SageDocumentAdjustmentItemType sageDocumentAdjustmentItem);
        protected abstract DbKey GetSageItemLineDbKeyFromAdjustmentItem(SageDocumentAdjustmentItemType sageDocumentAdjustmentItem);
        protected abstract string GetSageItemLineSkuFromAdjustmentItem(SageDocumentAdjustmentItemType sageDocumentAdjustmentItem);
        protected abstract int GetSageItemLinePrintSequenceNumberFromAdjustmentItem(SageDocumentAdjustmentItemType sageDocumentAdjustmentItem);
        protected abstract string GetAdjustmentFriendlyName();
        /// <summary>
        /// Returns the quantity requested for this adjustment on a Quaberia item; zero means the
        /// item is skipped, and a negative value is rejected by the pre-scan.
        /// </summary>
        protected abstract decimal GetAdjustmentQuantityFromQuaberiaItem(Item quaberiaItemToProcess);
        protected abstract void SetAdjustmentQuantityOnQuaberiaItem(Item quaberiaItemToProcess, decimal qty);
        protected abstract decimal GetSageDocumentAdjustmentItemQuantityFromAdjustmentItem(SageDocumentAdjustmentItemType sageDocumentAdjustmentItem);
        /// <summary>
        /// The override may change thisAdjustment, and the changed value is what ProcessAdjustment
        /// subtracts from the item's remaining quantity.
        /// </summary>
        protected abstract void UpdateSageAdjustmentItemQuantity(Item quaberiaItemToProcess, SageDocumentAdjustmentItemType sageDocumentAdjustmentItem, ref decimal thisAdjustment);

        /// <summary>
        /// Builds the document helper and product helper straight away, while the per-run
        /// collections stay null until ProcessAdjustment calls InstantiateAdjustmentHelper.
        /// </summary>
        public GenericDocumentAdjustmentHelper(ILog log, ITruth truth, string workflowId, bool amend, bool trackUndos) : base(log, truth, workflowId)
        {
            _documentHelper = InstantiateDocumentHelper(log, truth, workflowId);
            _productHelper = new ProductHelper(log, truth, workflowId);

            //Ability to undo is super optional, as it obviously come with an impact on speed
            if (trackUndos)
            {
                // Undo helper is only created here; code that uses it is guarded by _trackUndos or
                // by a null check.
                _documentUndoAdjustmentHelper = InstantiateUndoAdjustmentHelper(log, truth, workflowId);
            }
            

            _traceabilityHelpers = null;
            _sageAdjustmentLines = null;
            _sageAdjustment = default(SageDocumentAdjustmentType);
            _amend = amend;
            _trackUndos = trackUndos;
        }

        /// <summary>
        /// Gives each ProcessAdjustment call fresh traceability helpers and an empty line list, so
        /// nothing from a previous run is posted again.
        /// </summary>
        private void InstantiateAdjustmentHelper()
        {
            _traceabilityHelpers = new Dictionary<string, Helpers.TraceabilityHelper>();
            _sageAdjustmentLines = new List<SageDocumentAdjustmentItemType>();
            _sageAdjustment = default(SageDocumentAdjustmentType);
            

        }

        /// <summary>
        /// Decides whether the document needs a Sage adjustment at all: zero quantities are skipped
        /// and the scan stops at the first positive one, so only items before it are checked for
        /// negative values. An empty item list or all-zero quantities return false.
        /// </summary>
        private bool QuaberiaDocumentContainsItemsToProcessForAdjustment(QuaberiaDocumentType quaberiaDocument)
        {
            bool itemsToProcess = false;
            ItemCollection quaberiaItems = _documentHelper.GetQuaberiaItemsFromQuaberiaDocument(quaberiaDocument);

            _log.Debug(string.Format("Found {0} items to process on {1}", quaberiaItems.Count, _documentHelper.GetFriendlyIdentifierStringFromQuaberiaDocument(quaberiaDocument)));

            foreach (Item quaberiaItemToProcess in quaberiaItems)
            {
                decimal quantity = GetAdjustmentQuantityFromQuaberiaItem(quaberiaItemToProcess);
                _log.Debug(string.Format("Quantity to process is {0}", quantity));

                if (quantity > 0m)
                {
                    itemsToProcess = true;
                    break;
                }
                else if (quantity < 0m)
                {
                    // A negative quantity here escapes to ProcessAdjustment's outer catch, which
                    // records a document-level error and discards.
                    throw new Exception("Quantity must be greater than zero");
                }
            }

            return itemsToProcess;
        }

        /// <summary>
        /// Produces the document-level summary message, for example "An error occurred while
        /// attempting to " followed by the friendly adjustment name and document identifier.
        /// </summary>
        private string BuildErrorString(QuaberiaDocumentType quaberiaDocument)
        {
            return string.Format("An error occurred while attempting to {0} {1}", GetAdjustmentFriendlyName(), _documentHelper.GetFriendlyIdentifierStringFromQuaberiaDocument(quaberiaDocument));
        }

        /// <summary>
        /// Returns null for a non-traceable line; otherwise it creates or reuses the helper for the
        /// line's stock item and queues the traceable adjustment on it for later confirm or
        /// discard.
        /// </summary>
        private TraceabilityHelper RegisterTraceabilityHelper(TraceableAdjustment traceableAdjustment)
        {
            TraceabilityHelper helper = null;
            if (traceableAdjustment != null)
            {
                if (!_traceabilityHelpers.ContainsKey(traceableAdjustment.StockItem.Code))
                {
                    helper = new TraceabilityHelper(_log, traceableAdjustment.StockItem.Code);
                    _traceabilityHelpers.Add(traceableAdjustment.StockItem.Code, helper);
                }
                else
                {
                    helper = _traceabilityHelpers[traceableAdjustment.StockItem.Code];
                }

                helper.AddTraceableAdjustmentToProcess(traceableAdjustment);
            }

            return helper;
        }

        /// <summary>
        /// Confirms traceability entries first, then posts each collected line, then the adjustment
        /// header; each step is skipped when its state was never created.
        /// </summary>
        private void Post()
        {
            if (_traceabilityHelpers != null)
            {
                foreach (TraceabilityHelper traceabilityHelper in _traceabilityHelpers.Values)
                {
                    traceabilityHelper.ConfirmTraceableAdjustments();
                }
            }

            if (_sageAdjustmentLines != null)
            {
                foreach (SageDocumentAdjustmentItemType sageDocumentAdjustmentItem in _sageAdjustmentLines)
                {
                    PostAdjustmentItem(sageDocumentAdjustmentItem);
                }
            }

            if (_sageAdjustment != null)
            {
                PostAdjustment(_sageAdjustment);
            }
        }

        /// <summary>
        /// Returns the key of the current run's adjustment, so it is only meaningful after
        /// ProcessAdjustment and before Cleanup resets the adjustment to its default.
        /// </summary>
        public DbKey GetAdjustmentDbKey()
        {
            return GetAdjustmentDbKey(_sageAdjustment);
        }

        /// <summary>
        /// Mirrors Post in the same order but discards instead, and also drops the undo document so
        /// that a failed run cannot be undone.
        /// </summary>
        private void Discard()
        {
            if (_traceabilityHelpers != null)
            {
                foreach (TraceabilityHelper traceabilityHelper in _traceabilityHelpers.Values)
                {
                    traceabilityHelper.DiscardTraceableAdjustments();
                }
            }

            if (_sageAdjustmentLines != null)
            {
                foreach (SageDocumentAdjustmentItemType sageDocumentAdjustmentItem in _sageAdjustmentLines)
                {
                    DiscardAdjustmentItem(sageDocumentAdjustmentItem);
                }
            }

            if (_sageAdjustment != null)
            {
                DiscardAdjustment(_sageAdjustment);
            }

            _undoDocument = default(QuaberiaDocumentType);
        }

        /// <summary>
        /// True only when the locking coordinator reports that every entry it holds is locked.
        /// </summary>
        private bool IsAdjustmentLocked(SageDocumentAdjustmentType sageDocumentAdjustment)
        {
            return GetLockingCoordinatorFromAdjustment(sageDocumentAdjustment).AllEntriesAreLocked;
        }

        /// <summary>
        /// Counts locked items; used with IsAdjustmentLocked so that an empty lock set, which could
        /// still report all entries locked, is rejected.
        /// </summary>
        private int GetAdjustmentLockCount(SageDocumentAdjustmentType sageDocumentAdjustment)
        {
            return GetLockingCoordinatorFromAdjustment(sageDocumentAdjustment).LockedItems.Count;
        }

        /// <summary>
        /// Default true means any quantity left unallocated after matching is an error; an override
        /// returning false lets that shortfall pass without one.
        /// </summary>
        protected virtual bool ValidateQuantity(Item quaberiaItemToProcess)
        {
            return true;
        }

        /// <summary>
        /// Returns true when there is nothing to adjust, or when every item and batch processed
        /// without error and the adjustment was posted. Any document-level failure is caught,
        /// recorded on the document's Errors and answered with a discard and false.
        /// </summary>
        public bool ProcessAdjustment(QuaberiaDocumentType quaberiaDocument, TraceableSortType traceableSortType = TraceableSortType.NoSort)
        {
            bool success = false;

            _log.Debug(string.Format("Instantiating document adjustment helper"));

            // Must run before anything else, since Post, Discard and RegisterTraceabilityHelper
            // rely on the collections it creates.
            InstantiateAdjustmentHelper();
            try
            {
                _log.Debug(string.Format("Checking for items to {0} on {1}", GetAdjustmentFriendlyName(), _documentHelper.GetFriendlyIdentifierStringFromQuaberiaDocument(quaberiaDocument)));

                if (QuaberiaDocumentContainsItemsToProcessForAdjustment(quaberiaDocument))
                {
                    _log.Debug(string.Format("Found items to {0} for {1}", GetAdjustmentFriendlyName(), _documentHelper.GetFriendlyIdentifierStringFromQuaberiaDocument(quaberiaDocument)));
                    // Errors is reset only on this branch; the outer catch adds to
                    // quaberiaDocument.Errors, which is assumed to be set already when the
                    // pre-scan throws.
                    quaberiaDocument.Errors = new ErrorCollection();

                    // Cleared before the Sage lookup so the finally block never releases a lock
                    // held by an earlier run's adjustment.
                    _sageAdjustment = default(SageDocumentAdjustmentType);

                    SageDocumentType sageDocumentToProcess = _documentHelper.GetSageDocumentFromQuaberiaDocument(quaberiaDocument);

                    if (sageDocumentToProcess == null)
                    {
                        throw new Exception(string.Format("Could not find {0}", _documentHelper.GetFriendlyIdentifierStringFromQuaberiaDocument(quaberiaDocument)));
                    }

                    _log.Debug(string.Format("Found {0}", _documentHelper.GetFriendlyIdentifierStringFromQuaberiaDocument(quaberiaDocument)));

                    _undoDocument = default(QuaberiaDocumentType);
                    ItemCollection undoItems = null;

                    // The undo document reuses the incoming document type and takes the Sage
                    // document id as its UniqueId; its item list starts empty and is filled with
                    // one item per processed Quaberia item.
                    if(_trackUndos)
                    {
                        
                        _undoDocument = new QuaberiaDocumentType();
                        _documentHelper.SetQuaberiaDocumentTypeOnQuaberiaDocument(_undoDocument, _documentHelper.GetQuaberiaDocumentTypeEnumFromQuaberiaDocument(quaberiaDocument));
                        _undoDocument.UniqueId = _documentHelper.GetSageDocumentIdFromSageDocument(sageDocumentToProcess).ToString();
                        // Virtual hook with an empty default, letting subclasses copy extra header
                        // fields onto the undo document.
                        PopulateAdjustmentFields(ref _undoDocument, quaberiaDocument);
                        undoItems = new ItemCollection();

                        _documentHelper.SetQuaberiaItemsOnQuaberiaDocument(_undoDocument, undoItems);

                    }

                    _sageAdjustment = InstantiateSageDocumentAdjustment(quaberiaDocument, sageDocumentToProcess);
                    
                    // Preprocessing runs before the lock is taken, and PopulateAdjustment only
                    // after both lock checks pass.
                    PreprocessAdjustment(quaberiaDocument, sageDocumentToProcess, _sageAdjustment);

                    // The lock is requested through the adjustment's coordinator and released in
                    // the finally block whatever the outcome.
                    _documentHelper.CreateConcurrencyLock(GetLockingCoordinatorFromAdjustment(_sageAdjustment), sageDocumentToProcess);
                    if (!IsAdjustmentLocked(_sageAdjustment))
                    {
                        throw new Exception(string.Format("Failed to lock {0}; Ensure that the document is not currently open in Sage 200", _documentHelper.GetFriendlyIdentifierStringFromQuaberiaDocument(quaberiaDocument)));
                    }

                    if (GetAdjustmentLockCount(_sageAdjustment) == 0)
                    {
                        throw new Exception(string.Format("Nothing to lock on {0}; Ensure that the document can be processed via the Sage UI", _documentHelper.GetFriendlyIdentifierStringFromQuaberiaDocument(quaberiaDocument)));
                    }

                    PopulateAdjustment(quaberiaDocument, sageDocumentToProcess, _sageAdjustment);

                    var sageDocumentStatus = _documentHelper.GetSageDocumentStatus(sageDocumentToProcess);
                    int sageDocumentLineCount = _documentHelper.GetSageDocumentLineCount(sageDocumentToProcess);

                    // A completed document with lines is reported as complete, while a cancelled
                    // document, or a completed one with no lines, is reported as cancelled.
                    if (sageDocumentStatus == DocumentStatusEnum.Completed && sageDocumentLineCount > 0)
                    {
                        throw new Exception(string.Format("Cannot {0} {1} as the document is complete in sage", GetAdjustmentFriendlyName(),
                            _documentHelper.GetFriendlyIdentifierStringFromQuaberiaDocument(quaberiaDocument)));
                    }

                    if (sageDocumentStatus == DocumentStatusEnum.Cancelled ||
                        (sageDocumentStatus == DocumentStatusEnum.Completed && sageDocumentLineCount == 0))
                    {
                        throw new Exception(string.Format("Cannot {0} {1} as the document has been cancelled in sage", GetAdjustmentFriendlyName(),
                            _documentHelper.GetFriendlyIdentifierStringFromQuaberiaDocument(quaberiaDocument)));
                    }

                    // No adjustable lines on the Sage side. When the document is not in progress,
                    // the message adds its status, so an on-hold document yields "... the document
                    // status is on hold in sage, ensure that ..."; statuses other than on hold and
                    // dispute leave the status word empty.
                    if (GetAdjustmentItemCountFromAdjustment(_sageAdjustment) == 0)
                    {
                        string exStatus = $"Nothing to {GetAdjustmentFriendlyName()} on {_documentHelper.GetFriendlyIdentifierStringFromQuaberiaDocument(quaberiaDocument)}";

                        if(sageDocumentStatus != DocumentStatusEnum.InProgress)
                        {

                            string status;
                            switch (sageDocumentStatus)
                            {
                                case DocumentStatusEnum.OnHold:
                                    status = "on hold";
                                    break;
                                case DocumentStatusEnum.Dispute:
                                    status = "in dispute";
                                    break;
                                default:
                                    status = string.Empty;
                                    break;

                            }

                            exStatus += $", the document status is {status} in sage, ensure that this is not restricting the adjustment from being made";

                        }


                        throw new Exception(exStatus);
                    }

                    // The same enumerable is walked again for every Quaberia item, so a Sage line
                    // can receive quantity from more than one item.
                    SageDocumentAdjustmentCollectionItemType sageAdjustmentItemEnumerator = GetSageDocumentAdjustmentItemsFromAdjustment(_sageAdjustment);

                    PreprocessAdjustmentItems(sageAdjustmentItemEnumerator);

                    ItemCollection quaberiaItems = _documentHelper.GetQuaberiaItemsFromQuaberiaDocument(quaberiaDocument);
                    foreach (Item quaberiaItemToProcess in quaberiaItems)
                    {
                        // Evaluated before Errors is reset and before matching, so a subclass
                        // override sees the item as it arrived.
                        var isValidQuantity = ValidateQuantity(quaberiaItemToProcess);

                        quaberiaItemToProcess.Errors = new ErrorCollection();
                        TraceabilityHelper currentTraceabilityHelper = null;
                        // Per-item failures are caught and stored on the item so the remaining
                        // items are still processed; the document-level decision is made
                        // afterwards from the collected errors.
                        try
                        {
                            decimal remainingQuantityToAdjust = GetAdjustmentQuantityFromQuaberiaItem(quaberiaItemToProcess);

                            decimal remainingQuantityUndo = 0m;
                            if(_trackUndos)
                            {

                                // _trackUndos guarantees the undo helper exists here; when
                                // tracking is off this stays 0, so the check below cannot throw.
                                remainingQuantityUndo = _documentUndoAdjustmentHelper.GetAdjustmentQuantityFromQuaberiaItem(quaberiaItemToProcess);
                            }

                            if (remainingQuantityToAdjust > 0 && remainingQuantityUndo > 0)
                            {
                                throw new Exception($"It is not valid to provide a {GetAdjustmentFriendlyName()} quantity and a {_documentUndoAdjustmentHelper.GetAdjustmentFriendlyName()} quantity on the same Quaberia item line. If you need to {GetAdjustmentFriendlyName()} and {_documentUndoAdjustmentHelper.GetAdjustmentFriendlyName()} the same item line, please provide these as two separate Quaberia items");

                            }

                            if (remainingQuantityToAdjust > 0)
                            {
                                // Both SKUs are upper-cased before comparing, which makes SKU
                                // matching case-insensitive.
                                string itemSku = !string.IsNullOrEmpty(quaberiaItemToProcess.Sku) ? quaberiaItemToProcess.Sku.ToUpper() : string.Empty;
                                int? itemPrintSequenceNumber = quaberiaItemToProcess.PrintSequenceNumber;
                                string itemUniqueId = quaberiaItemToProcess.UniqueId;
                                // An item with only an external Id is resolved to an internal id
                                // through the truth store for this workflow, and that id is then
                                // matched against Sage line keys.
                                if (string.IsNullOrWhiteSpace(itemUniqueId) && !string.IsNullOrWhiteSpace(quaberiaItemToProcess.Id))
                                {
                                    itemUniqueId = _truth.GetInternalId(quaberiaItemToProcess, quaberiaItemToProcess.Id, _workflowId);
                                }

                                bool itemFound = false;

                                foreach (SageDocumentAdjustmentItemType sageDocumentAdjustmentItem in sageAdjustmentItemEnumerator)
                                {
                                    bool isMatchingSageDocumentAdjustmentItem = false;
                                    // With a unique id, only the Sage line whose key string equals
                                    // it matches. Without one, every line with the same SKU
                                    // matches, narrowed to a single print sequence number when the
                                    // item supplies one.
                                    if (!string.IsNullOrWhiteSpace(itemUniqueId))
                                    {
                                        var tempStr = GetSageItemLineDbKeyFromAdjustmentItem(sageDocumentAdjustmentItem).ToString();
                                        if (itemUniqueId == tempStr)
                                        {
                                            itemFound = true;
                                            isMatchingSageDocumentAdjustmentItem = true;
                                        }
                                    }
                                    else
                                    {
                                        string sdaiSku = GetSageItemLineSkuFromAdjustmentItem(sageDocumentAdjustmentItem).ToUpper();
                                        if (sdaiSku == itemSku && (!itemPrintSequenceNumber.HasValue || (itemPrintSequenceNumber.HasValue && GetSageItemLinePrintSequenceNumberFromAdjustmentItem(sageDocumentAdjustmentItem) == itemPrintSequenceNumber.Value)))
                                        {
                                            itemFound = true;
                                            isMatchingSageDocumentAdjustmentItem = true;
                                        }
                                    }

                                    if (isMatchingSageDocumentAdjustmentItem)
                                    {
                                        decimal availableAdjustmentQuantity = GetSageDocumentAdjustmentItemQuantityFromAdjustmentItem(sageDocumentAdjustmentItem);

                                        decimal thisAdjustment = 0m;
                                        TraceableAdjustment traceableAdjustment = null;

                                        if (availableAdjustmentQuantity > 0)
                                        {
                                            #pragma warning disable S1854 // thisAdjustment is updated in this.Populate functions
                                            // Takes the smaller of what the line can take and what
                                            // is still requested. For example, a request of 10
                                            // against lines offering 6 and then 8 allocates 6 and
                                            // leaves 4, then allocates 4 and leaves 0.
                                            thisAdjustment = (availableAdjustmentQuantity > remainingQuantityToAdjust) ? remainingQuantityToAdjust : availableAdjustmentQuantity;

                                            _log.Debug(string.Format("Calculated adjustment quantity as {0}", thisAdjustment));
                                            // The item's Sku is overwritten with the Sage line's
                                            // upper-cased SKU, so the undo item built below
                                            // carries the Sage SKU.
                                            quaberiaItemToProcess.Sku = GetSageItemLineSkuFromAdjustmentItem(sageDocumentAdjustmentItem).ToUpper();
                                            PopulateAdjustmentItem(quaberiaItemToProcess, sageDocumentAdjustmentItem);
                                            UpdateSageAdjustmentItemQuantity(quaberiaItemToProcess, sageDocumentAdjustmentItem, ref thisAdjustment);

                                            // Guards against adding the same Sage line twice when
                                            // several Quaberia items match it, which would post it
                                            // twice.
                                            if (!_sageAdjustmentLines.Contains(sageDocumentAdjustmentItem))
                                            {
                                                _sageAdjustmentLines.Add(sageDocumentAdjustmentItem);
                                            }

                                            traceableAdjustment = GetTraceableAdjustmentFromAdjustmentItem(sageDocumentAdjustmentItem);
                                            currentTraceabilityHelper = RegisterTraceabilityHelper(traceableAdjustment);
                                            #pragma warning restore S1854 // Restore warning

                                            remainingQuantityToAdjust -= thisAdjustment;
                                        }

                                    }

                                    // Once the request is fully allocated, the item's batches go
                                    // through the traceability helper of the last matched
                                    // traceable line, and the search over Sage lines ends.
                                    if (remainingQuantityToAdjust == 0)
                                    {
                                        if(currentTraceabilityHelper != null)
                                        {
                                            success = currentTraceabilityHelper.ProcessTraceableItems(quaberiaItemToProcess.Batches, out Batches remainingBatches, _amend, traceableSortType);
                                        }

                                        break;
                                    }
                                }

                                // Builds the identifier used in the messages below, for example
                                // "UniqueId 'x'", or "Sku 'ABC' and PrintSequenceNumber '3'" when
                                // matching went by SKU.
                                string friendlyItemIdentifier = !string.IsNullOrWhiteSpace(itemUniqueId) ? $"UniqueId '{itemUniqueId}'" : $"Sku '{itemSku}'{(!itemPrintSequenceNumber.HasValue ? string.Empty : $" and PrintSequenceNumber '{itemPrintSequenceNumber.Value}'")}";
                                if (!itemFound)
                                {
                                    throw new Exception(string.Format("Failed to {2} item with {1} on {0}; The item was not available for processing on the specified document", _documentHelper.GetFriendlyIdentifierStringFromQuaberiaDocument(quaberiaDocument), friendlyItemIdentifier, GetAdjustmentFriendlyName()));
                                }

                                // Any quantity left after all matching lines were used means the
                                // request exceeded what Sage can adjust, unless ValidateQuantity
                                // waived the check.
                                if (isValidQuantity && remainingQuantityToAdjust > 0)
                                {
                                    throw new Exception(string.Format("The quantity to {2} is greater than the quantity ready to {2} for item with {1} on {0}", _documentHelper.GetFriendlyIdentifierStringFromQuaberiaDocument(quaberiaDocument), friendlyItemIdentifier, GetAdjustmentFriendlyName()));
                                }

                                if(_trackUndos)
                                {
                                    // The undo item's own adjustment quantity is set to the full
                                    // amount requested on the original item, not the amount left
                                    // over, so the undo reverses exactly what was applied.
                                    Item undoItem = new Item();
                                    undoItem.Id = quaberiaItemToProcess.Id;
                                    undoItem.UniqueId = quaberiaItemToProcess.UniqueId;
                                    undoItem.Sku = quaberiaItemToProcess.Sku;
                                    _documentUndoAdjustmentHelper.SetAdjustmentQuantityOnQuaberiaItem(undoItem, GetAdjustmentQuantityFromQuaberiaItem(quaberiaItemToProcess));
                                    undoItem.Batches = quaberiaItemToProcess.Batches;

                                    undoItems.Add(undoItem);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            quaberiaItemToProcess.Errors.Add(new Error("Import Error", ex.Message));
                        }


                    }






                    // Checks item errors and then each item's batch errors; the first one found
                    // adds the summary message to the document once, and every individual error is
                    // logged.
                    bool errorsOccurred = false;
                    string errorString = BuildErrorString(quaberiaDocument);
                    foreach (var quaberiaItem in quaberiaItems)
                    {
                        if (quaberiaItem.Errors.Count > 0)
                        {
                            if (!errorsOccurred)
                            {
                                quaberiaDocument.Errors.Add(new Error("Import Error", errorString));
                                _log.Error(errorString);
                                errorsOccurred = true;
                            }
                            foreach (var itemError in quaberiaItem.Errors)
                            {
                                _log.Error(itemError.Description);
                            }
                            errorsOccurred = true;
                        }

                        // Batch errors can come from ProcessTraceableItems, and they count as
                        // failures just like item errors.
                        if(quaberiaItem.Batches != null)
                            { 
                            foreach (var quaberiaBatch in quaberiaItem.Batches.BatchCollection)
                            {
                                if (quaberiaBatch.Errors.Count > 0)
                                {
                                    if (!errorsOccurred)
                                    {
                                        quaberiaDocument.Errors.Add(new Error("Import Error", errorString));
                                        _log.Error(errorString);
                                        errorsOccurred = true;
                                    }
                                    foreach (var itemError in quaberiaBatch.Errors)
                                    {
                                        _log.Error(itemError.Description);
                                    }
                                    errorsOccurred = true;
                                }
                            }


                        }


                    }


                    // Writes the items back so that updated SKUs and per-item errors reach the
                    // caller.
                    _documentHelper.SetQuaberiaItemsOnQuaberiaDocument(quaberiaDocument, quaberiaItems);


                    // All-or-nothing per document: a single item or batch error discards every
                    // line already populated in this run.
                    if (!errorsOccurred)
                    {
                        success = true;
                        Post();
                    }
                    else
                    {
                        Discard();
                    }
                }
                else
                {
                    _log.Debug(string.Format("Couldn't find any items on {0} to {1}", _documentHelper.GetFriendlyIdentifierStringFromQuaberiaDocument(quaberiaDocument), GetAdjustmentFriendlyName()));

                    success = true;
                }
            }
            catch (Exception ex)
            {
                success = false;
                string errorString = BuildErrorString(quaberiaDocument);
                quaberiaDocument.Errors.Add(new Error("Import Error", errorString));
                quaberiaDocument.Errors.Add(new Error("Import Error", ex.Message));
                _log.Error(errorString);
                _log.Error(ex);

                Discard();
            }
            finally
            {
                // Releases the concurrency lock on every path, including success, so the Sage
                // document is not left locked.
                if(_sageAdjustment != null)
                {
                    GetLockingCoordinatorFromAdjustment(_sageAdjustment).Clear();
                }
            }

            return success;
        }

        /// <summary>
        /// Default creates the adjustment with its parameterless constructor; subclasses can
        /// override to build it from the Sage document.
        /// </summary>
        protected virtual SageDocumentAdjustmentType InstantiateSageDocumentAdjustment(QuaberiaDocumentType quaberiaDocument, SageDocumentType sageDocument)
        {
            return new SageDocumentAdjustmentType();
        }

        /// <summary>
        /// Empty hook called before the quantity is updated on each matched line, for subclasses
        /// that set extra line fields.
        /// </summary>
        protected virtual void PopulateAdjustmentItem(Item quaberiaItem, SageDocumentAdjustmentItemType sageDocumentAdjustmentItem)
        {

        }

        protected virtual void PopulateAdjustmentFields(ref QuaberiaDocumentType undoDocument, QuaberiaDocumentType quaberiaDocument)
        {

        }

        /// <summary>
        /// Calls each subclass cleanup hook for collected lines and the header, then resets every
        /// per-run field; an Undo called after this finds no undo document and returns true.
        /// </summary>
        public void Cleanup()
        {
            if (_traceabilityHelpers != null)
            {
                _traceabilityHelpers.Clear();
            }
            _traceabilityHelpers = null;

            if (_sageAdjustmentLines != null)
            {
                foreach(var sageAdjustmentLine in _sageAdjustmentLines)
                {
                    CleanupAdjustmentItem(sageAdjustmentLine);
                }
                _sageAdjustmentLines.Clear();
            }

            _sageAdjustmentLines = null;

            if (_sageAdjustment != null)
            {
                CleanupAdjustment(_sageAdjustment);
            }

            _sageAdjustment = default(SageDocumentAdjustmentType);
            _undoDocument = default(QuaberiaDocumentType);
        }

        /// <summary>
        /// Returns the result of the undo run, or true when there is nothing to undo. It does nothing unless the
        /// last run recorded an undo document and undo tracking was enabled.
        /// </summary>
        public bool Undo()
        {
            bool success = true;

            // Runs the undo helper's ProcessAdjustment with its default sort type, and its result
            // becomes the return value.
            if(_undoDocument != null && _documentUndoAdjustmentHelper != null)
            {
                success = _documentUndoAdjustmentHelper.ProcessAdjustment(_undoDocument);
                
            }

            return success;
        }
    }
}

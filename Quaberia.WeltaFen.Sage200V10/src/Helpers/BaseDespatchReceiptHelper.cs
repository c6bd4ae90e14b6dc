/*
 * Builds a despatch or receipt on a single Sage sales order. It passes false for the base's amend
 * flag and takes its undo adjustment types from the derived class. The adjustment is narrowed to
 * one order number and populated. PreprocessAdjustmentItems sets every item's quantity to zero,
 * and UpdateSageAdjustmentItemQuantity then adds requested amounts. The amount an item can still
 * take is QuantityValidToDespatch minus what is already set. Posting happens once on the whole
 * adjustment, so the per-item post hook is empty, while discard and dispose act at both levels.
 * Derived classes choose despatch or receipt mode and which quantity field of the Quaberia item is
 * read.
 */
namespace WeltaFen.Sage200V10.Helpers {
    using Sage.Accounting.Common;
    using Sage.Accounting.Stock;
    using Sage.Accounting.SOP;
    using Sage.Accounting.SOP.Views;
    using Sage.Common.Data;
    using WeltaFen.Objects;
    using Quaberia.Core;
    using Quaberia.Core.Interfaces;

    /// <summary>
    /// Base helper for despatches and receipts.
    /// </summary>    
    public abstract class BaseDespatchReceiptHelper<SageDocumentUndoAdjustmentType, SageDocumentUndoAdjustmentCollectionItemType, SageDocumentUndoAdjustmentItemType> 
        : GenericSalesDocumentAdjustmentHelper<SOPDespatchReceiptAdjustment, SOPDespatchReceiptItems, SOPDespatchReceiptItem,
        SageDocumentUndoAdjustmentType, SageDocumentUndoAdjustmentCollectionItemType, SageDocumentUndoAdjustmentItemType> 
        where SageDocumentUndoAdjustmentType : new()
        where SageDocumentUndoAdjustmentCollectionItemType : System.Collections.IEnumerable {

        /// <summary>
        /// Initialises a new instance of the <see cref="BaseDespatchReceiptHelper{SageDocumentUndoAdjustmentType, SageDocumentUndoAdjustmentCollectionItemType, SageDocumentUndoAdjustmentItemType}" /> class.
        /// </summary>
        /// <param name="log">An <see cref="ILog" /> implementation to use to log messages.</param>
        /// <param name="truth">An <see cref="ITruth" /> implementation to use to read central system data.</param>
        /// <param name="workflowId">The workflow id.</param>
        /// <param name="trackUndos">A value indicating whether this helper is to track undo operations.</param>
        public BaseDespatchReceiptHelper(ILog log, ITruth truth, string workflowId, bool trackUndos)
            : base(log, truth, workflowId, false, trackUndos) { }

        /// <inheritdoc />
        protected override void PreprocessAdjustment(SalesOrder quaberiaDocument, SOPOrderReturn sageDocument, SOPDespatchReceiptAdjustment sageDocumentAdjustment) {
            // Setting both ends to the same document number limits the adjustment to this one
            // order.
            sageDocumentAdjustment.OrderReturnNoFrom = sageDocument.DocumentNo;
            sageDocumentAdjustment.OrderReturnNoTo = sageDocument.DocumentNo;
            // Despatch receipts are already loaded here with the range in place, and
            // PopulateAdjustment calls the same method again.
            sageDocumentAdjustment.PopulateDespatchReceipts();
        }

        /// <inheritdoc />
        protected override void PopulateAdjustment(SalesOrder quaberiaDocument, SOPOrderReturn sageDocument, SOPDespatchReceiptAdjustment sageDocumentAdjustment) {
            sageDocumentAdjustment.PopulateDespatchReceipts();
        }

        /// <inheritdoc />
        protected override LockingCoordinator GetLockingCoordinatorFromAdjustment(SOPDespatchReceiptAdjustment sageDocumentAdjustment) {
            return sageDocumentAdjustment.LockingCoordinator;
        }

        /// <inheritdoc />
        protected override int GetAdjustmentItemCountFromAdjustment(SOPDespatchReceiptAdjustment sageDocumentAdjustment) {
            // Counts the same DespatchReceiptItems collection that
            // GetSageDocumentAdjustmentItemsFromAdjustment returns, so the count and the items
            // agree.
            return sageDocumentAdjustment.DespatchReceiptItems.Count;
        }

        /// <inheritdoc />
        protected override void PostAdjustment(SOPDespatchReceiptAdjustment sageDocumentAdjustment) {
            // Commits the whole adjustment in one call. Because PostAdjustmentItem is empty here,
            // items reach Sage only through this post.
            sageDocumentAdjustment.Post();
        }

        /// <inheritdoc />
        protected override void DiscardAdjustment(SOPDespatchReceiptAdjustment sageDocumentAdjustment) {
            // Discards pending changes on the whole adjustment, alongside the per-item discard in
            // DiscardAdjustmentItem.
            sageDocumentAdjustment.DiscardChanges();
        }

        /// <inheritdoc />
        protected override void CleanupAdjustment(SOPDespatchReceiptAdjustment sageDocumentAdjustment) {
            sageDocumentAdjustment.Dispose();
        }

        /// <inheritdoc />
        protected override SOPDespatchReceiptItems GetSageDocumentAdjustmentItemsFromAdjustment(SOPDespatchReceiptAdjustment sageDocumentAdjustment) {
            return sageDocumentAdjustment.DespatchReceiptItems;
        }

        /// <inheritdoc />
        protected override void PreprocessAdjustmentItems(SOPDespatchReceiptItems sageAdjustmentItems) {
            // Every item starts at zero, so only amounts added through
            // UpdateSageAdjustmentItemQuantity end up on the adjustment, and items never touched
            // stay at zero.
            foreach (SOPDespatchReceiptItem item in sageAdjustmentItems) {
                item.Quantity = 0.0M;
            }
        }

        /// <inheritdoc />
        protected override void PostAdjustmentItem(SOPDespatchReceiptItem sageDocumentAdjustmentItem) {
        }

        /// <inheritdoc />
        protected override void DiscardAdjustmentItem(SOPDespatchReceiptItem sageDocumentAdjustmentItem) {
            sageDocumentAdjustmentItem.DiscardChanges();
        }

        /// <inheritdoc />
        protected override void CleanupAdjustmentItem(SOPDespatchReceiptItem sageDocumentAdjustmentItem) {
            sageDocumentAdjustmentItem.Dispose();
        }

        /// <inheritdoc />
        protected override TraceableAdjustment GetTraceableAdjustmentFromAdjustmentItem(SOPDespatchReceiptItem sageDocumentAdjustmentItem) {
            return sageDocumentAdjustmentItem.TraceableAdjustment;
        }

        /// <inheritdoc />
        protected override DbKey GetSageItemLineDbKeyFromAdjustmentItem(SOPDespatchReceiptItem sageDocumentAdjustmentItem) {
            // The order line key is read straight from the item, whereas amend items reach it
            // through SOPTradeLine.
            return sageDocumentAdjustmentItem.SOPOrderReturnLineDbKey;
        }

        /// <inheritdoc />
        protected override string GetSageItemLineSkuFromAdjustmentItem(SOPDespatchReceiptItem sageDocumentAdjustmentItem) {
            return sageDocumentAdjustmentItem.ItemCode;
        }

        /// <inheritdoc />
        protected override int GetSageItemLinePrintSequenceNumberFromAdjustmentItem(SOPDespatchReceiptItem sageDocumentAdjustmentItem) {
            return sageDocumentAdjustmentItem.SOPTradeLine.PrintSequenceNumber;
        }

        /// <inheritdoc />
        protected override decimal GetSageDocumentAdjustmentItemQuantityFromAdjustmentItem(SOPDespatchReceiptItem sageDocumentAdjustmentItem) {
            // Gives the quantity still available to add. For example, QuantityValidToDespatch 10
            // with Quantity already at 4 gives 6, and right after zeroing it equals
            // QuantityValidToDespatch.
            decimal quantity = sageDocumentAdjustmentItem.QuantityValidToDespatch - sageDocumentAdjustmentItem.Quantity;

            return quantity;
        }

        /// <inheritdoc />
        protected override void UpdateSageAdjustmentItemQuantity(WeltaFen.Objects.Item quaberiaItemToProcess, SOPDespatchReceiptItem sageDocumentAdjustmentItem, ref decimal thisAdjustment) {
            // Adds rather than overwrites, so repeated adjustments on one item add up. With
            // Quantity 4 and thisAdjustment 2 the item ends at 6, and a valid quantity of 10
            // leaves 4 remaining. thisAdjustment itself is left unchanged.
            sageDocumentAdjustmentItem.Quantity += thisAdjustment;
        }

        /// <inheritdoc />
        protected override DbKey GetAdjustmentDbKey(SOPDespatchReceiptAdjustment sageDocumentAdjustment) {
            // Despatch/receipt adjustments report no key of their own.
            return DbKey.Null;
        }
    }
}

/*
 * Base for helpers that work on despatch and receipt amend adjustments. It always passes true for
 * the base's amend flag, and its undo types are the plain despatch/receipt adjustment types, the
 * reverse of BaseDespatchReceiptHelper. It supplies disposal, the traceable adjustment and the
 * identity of the order line behind each item (key, item code, print sequence), all read through
 * the item's SOPTradeLine. A quantity change subtracts the requested amount from the item's
 * quantity and asks for allocations to be adjusted too. Derived classes supply the remaining hooks
 * for their amend adjustment type.
 */
using Sage.Accounting.Common;
using Sage.Accounting.Exceptions;
using Sage.Accounting.Exceptions.Common;
using Sage.Accounting.Exceptions.Financials;
using Sage.Accounting.Stock;
using Sage.Accounting.SOP;
using Sage.Accounting.SOP.Views;
using Sage.Common.Data;
using Quaberia.Core;
using Quaberia.Core.Interfaces;

namespace WeltaFen.Sage200V10.Helpers
{
    /// <summary>
    /// Base helper for despatches and receipts.
    /// </summary>    
    public abstract class BaseAmendDespatchReceiptHelper<SageDocumentAdjustmentType, SageDocumentAdjustmentCollectionItemType, SageDocumentAdjustmentItemType> 
        : GenericSalesDocumentAdjustmentHelper<SageDocumentAdjustmentType, SageDocumentAdjustmentCollectionItemType, SageDocumentAdjustmentItemType,
        SOPDespatchReceiptAdjustment, SOPDespatchReceiptItems, SOPDespatchReceiptItem> 
        where SageDocumentAdjustmentType : SOPAmendDespatchReceiptAdjustment, new()
        where SageDocumentAdjustmentCollectionItemType : System.Collections.IEnumerable
        where SageDocumentAdjustmentItemType : SOPAmendDespatchReceiptItem {

        /// <summary>
        /// Initialises a new instance of the <see cref="BaseAmendDespatchReceiptHelper{SageDocumentAdjustmentType, SageDocumentAdjustmentCollectionItemType, SageDocumentAdjustmentItemType}" /> class.
        /// </summary>
        /// <param name="log">An <see cref="ILog" /> implementation to use to log messages.</param>
        /// <param name="truth">An <see cref="ITruth" /> implementation to use to read central system data.</param>
        /// <param name="workflowId">The workflow id.</param>
        /// <param name="trackUndos">A value indicating whether this helper is to track undo operations.</param>
        public BaseAmendDespatchReceiptHelper(ILog log, ITruth truth, string workflowId, bool trackUndos)
            : base(log, truth, workflowId, true, trackUndos) { }

        /// <inheritdoc />
        protected override void CleanupAdjustment(SageDocumentAdjustmentType sageDocumentAdjustment) {
            // Disposes the amend adjustment at cleanup.
            sageDocumentAdjustment.Dispose();
        }

        /// <inheritdoc />
        protected override void CleanupAdjustmentItem(SageDocumentAdjustmentItemType sageDocumentAdjustmentItem) {
            // Disposes each amend item separately from its adjustment.
            sageDocumentAdjustmentItem.Dispose();
        }

        /// <inheritdoc />
        protected override TraceableAdjustment GetTraceableAdjustmentFromAdjustmentItem(SageDocumentAdjustmentItemType sageDocumentAdjustmentItem) {
            return sageDocumentAdjustmentItem.TraceableAdjustment;
        }

        /// <inheritdoc />
        protected override DbKey GetSageItemLineDbKeyFromAdjustmentItem(SageDocumentAdjustmentItemType sageDocumentAdjustmentItem) {
            // The key comes from SOPTradeLine.SOPOrderReturnLine, linking the amend item back to
            // its sales order line.
            return sageDocumentAdjustmentItem.SOPTradeLine.SOPOrderReturnLine;
        }

        /// <inheritdoc />
        protected override string GetSageItemLineSkuFromAdjustmentItem(SageDocumentAdjustmentItemType sageDocumentAdjustmentItem) {
            return sageDocumentAdjustmentItem.SOPTradeLine.ItemCode;
        }

        /// <inheritdoc />
        protected override int GetSageItemLinePrintSequenceNumberFromAdjustmentItem(SageDocumentAdjustmentItemType sageDocumentAdjustmentItem) {
            // Print sequence, like the key and item code, is read from SOPTradeLine, so that trade
            // line must be present on the item.
            return sageDocumentAdjustmentItem.SOPTradeLine.PrintSequenceNumber;
        }

        /// <inheritdoc />
        protected override void UpdateSageAdjustmentItemQuantity(WeltaFen.Objects.Item quaberiaItemToProcess, SageDocumentAdjustmentItemType sageDocumentAdjustmentItem, ref decimal thisAdjustment) {
            // Both exception types are registered as allowable warnings for this item before
            // DoAdjustAllocations and Quantity are set, so they are in place when the quantity
            // change runs.
            Sage.Accounting.Application.AllowableWarnings.Add(sageDocumentAdjustmentItem, typeof(Ex20285Exception));
            Sage.Accounting.Application.AllowableWarnings.Add(sageDocumentAdjustmentItem, typeof(Ex20885Exception));
            // Set before the quantity changes so the change carries allocations with it.
            sageDocumentAdjustmentItem.DoAdjustAllocations = true;
            // Subtracts the adjustment, for example a quantity of 10 with thisAdjustment 3 becomes
            // 7. thisAdjustment itself is passed by ref but left unchanged.
            sageDocumentAdjustmentItem.Quantity -= thisAdjustment;
        }

        /// <inheritdoc />
        protected override DbKey GetAdjustmentDbKey(SageDocumentAdjustmentType sageDocumentAdjustment) {
            // Amend adjustments report no key of their own.
            return DbKey.Null;
        }
    }
}

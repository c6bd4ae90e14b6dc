/*
 * Shared base for helpers that amend existing despatches or receipts. It always passes amend as
 * true to the base and fixes the undo side to the SOP despatch/receipt adjustment, items
 * collection and item types. Subclasses choose the amend adjustment and item types through the
 * type parameters. This layer only disposes them, maps each item to its order line key and reports
 * a null adjustment key.
 */
using Sage.Accounting.Common;
using Sage.Accounting.SOP;
using Sage.Accounting.SOP.Views;
using Sage.Common.Data;
using System.Collections.Generic;
using WeltaFen.Objects;
using Quaberia.Core.Interfaces;

namespace WeltaFen.Sage200V5.Helpers
{
    public abstract class BaseAmendDespatchReceiptHelper<SageDocumentAdjustmentType, SageDocumentAdjustmentCollectionItemType, SageDocumentAdjustmentItemType> : GenericSalesDocumentAdjustmentHelper<SageDocumentAdjustmentType, SageDocumentAdjustmentCollectionItemType, SageDocumentAdjustmentItemType, SOPDespatchReceiptAdjustment, SOPDespatchReceiptItems, SOPDespatchReceiptItem>
        where SageDocumentAdjustmentType : SOPAmendDespatchReceiptAdjustment, new()
        where SageDocumentAdjustmentCollectionItemType : System.Collections.IEnumerable
        where SageDocumentAdjustmentItemType : SOPAmendDespatchReceiptItem
    {
        public BaseAmendDespatchReceiptHelper(ILog log, ITruth truth, string workflowId, bool trackUndos)
            : base(log, truth, workflowId, true, trackUndos)
        {
        }

        /// <summary>
        /// The adjustment is disposed as a System.ComponentModel.Component, reached by a cast
        /// through object. If the runtime type is not a Component, the cast throws
        /// InvalidCastException.
        /// </summary>
        protected override void CleanupAdjustment(SageDocumentAdjustmentType sageDocumentAdjustment)
        {
            ((System.ComponentModel.Component)(object)sageDocumentAdjustment).Dispose();
        }

        protected override void CleanupAdjustmentItem(SageDocumentAdjustmentItemType sageDocumentAdjustmentItem)
        {
            sageDocumentAdjustmentItem.Dispose();
        }

        /// <summary>
        /// Ties the amend item to its sales order line through SOPOrderReturnLineID.
        /// </summary>
        protected override DbKey GetSageItemLineDbKeyFromAdjustmentItem(SageDocumentAdjustmentItemType sageDocumentAdjustmentItem)
        {
            return sageDocumentAdjustmentItem.SOPOrderReturnLineID;
        }

        /// <summary>
        /// Always reports DbKey.Null as the adjustment's key.
        /// </summary>
        protected override Sage.Common.Data.DbKey GetAdjustmentDbKey(SageDocumentAdjustmentType sageDocumentAdjustment)
        {
            return DbKey.Null;
        }
    }
}

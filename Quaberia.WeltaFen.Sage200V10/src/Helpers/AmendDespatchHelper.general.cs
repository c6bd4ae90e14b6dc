/*
 * Amends despatches already recorded against one sales order through Sage's
 * SOPAmendDespatchAdjustment. The adjustment is limited to the Sage document's number and its
 * despatch items are populated. Those items, grouped under order lines, are flattened into one
 * list for processing. Each amended item is posted or discarded on its own, and the
 * adjustment-level post and discard do nothing. The requested quantity comes from
 * QtyToAmendDespatch, and each item's Quantity is the amount that can be amended. DespatchHelper
 * acts as the undo.
 */
using System.Collections.Generic;
using Sage.Accounting.SOP;
using Quaberia.Core.Interfaces;
using WeltaFen.Objects;
using Sage.Accounting.Common;

namespace WeltaFen.Sage200V10.Helpers
{
    public class AmendDespatchHelper : BaseAmendDespatchReceiptHelper<SOPAmendDespatchAdjustment, List<SOPAmendDespatchItem>, SOPAmendDespatchItem>
    {
        public AmendDespatchHelper(ILog log, ITruth truth, string workflowId, bool trackUndos)
            : base(log, truth, workflowId, trackUndos)
        {
        }

        protected override GenericDocumentAdjustmentHelper<SalesOrder, SalesOrderType, SOPOrderReturn, SOPDocumentTypeEnum, SOPOrderReturns, SOPDespatchReceiptAdjustment, SOPDespatchReceiptItems, SOPDespatchReceiptItem, SOPAmendDespatchAdjustment, List<SOPAmendDespatchItem>, SOPAmendDespatchItem> InstantiateUndoAdjustmentHelper(ILog log, ITruth truth, string workflowId)
        {
            // Undoing an amended despatch means despatching again, with undo tracking off.
            return new DespatchHelper(log, truth, workflowId, false);
        }

        protected override string GetAdjustmentFriendlyName()
        {
            return "amend despatch";
        }
        
        protected override void PreprocessAdjustment(SalesOrder quaberiaDocument, SOPOrderReturn sageDocument, SOPAmendDespatchAdjustment sageDocumentAdjustment)
        {
            // The order number is set before PopulateDespatchItems so that population runs with it
            // in place. DoConfirmationOnly is cleared first as well.
            sageDocumentAdjustment.DoConfirmationOnly = false;

            sageDocumentAdjustment.SingleOrderNumber = sageDocument.DocumentNo; 
            sageDocumentAdjustment.PopulateDespatchItems();
        }

        protected override void PopulateAdjustment(SalesOrder quaberiaDocument, SOPOrderReturn sageDocument, SOPAmendDespatchAdjustment sageDocumentAdjustment)
        {
            // Repopulates using the settings already on the adjustment, such as the order number
            // set in PreprocessAdjustment.
            sageDocumentAdjustment.PopulateDespatchItems();
        }

        protected override LockingCoordinator GetLockingCoordinatorFromAdjustment(SOPAmendDespatchAdjustment sageDocumentAdjustment)
        {
            // The adjustment owns its locking coordinator, and the helper hands back that same
            // instance.
            return sageDocumentAdjustment.LockingCoordinator;
        }

        protected override int GetAdjustmentItemCountFromAdjustment(SOPAmendDespatchAdjustment sageDocumentAdjustment)
        {
            // Sums the despatch items under every order line. For example, lines holding 2 and 3
            // items give 5, the same length as the flattened list below.
            int total = 0;

            foreach (SOPAmendDespatchOrderLineItem orderLineItem in sageDocumentAdjustment.DespatchOrderLineItems)
            {
                total += orderLineItem.DespatchItems.Count;
            }

            return total;
        }

        /// <summary>
        /// Nothing is posted at this level because PostAdjustmentItem posts each item.
        /// </summary>
        protected override void PostAdjustment(SOPAmendDespatchAdjustment sageDocumentAdjustment)
        {
            //  nothing to do here...
        }

        /// <summary>
        /// Nothing is discarded at this level because DiscardAdjustmentItem discards each item's
        /// changes.
        /// </summary>
        protected override void DiscardAdjustment(SOPAmendDespatchAdjustment sageDocumentAdjustment)
        {
            //  nothing to do here...
        }

        protected override List<SOPAmendDespatchItem> GetSageDocumentAdjustmentItemsFromAdjustment(SOPAmendDespatchAdjustment sageDocumentAdjustment)
        {
            // Builds a new list on each call, ordered by order line and then by item within each
            // line. An adjustment with no order lines gives an empty list.
            List<SOPAmendDespatchItem> newList = new List<SOPAmendDespatchItem>();

            foreach (SOPAmendDespatchOrderLineItem orderLineItem in sageDocumentAdjustment.DespatchOrderLineItems)
            {
                foreach (SOPAmendDespatchItem adjustmentItem in orderLineItem.DespatchItems)
                {
                    newList.Add(adjustmentItem);
                }
            }

            return newList;
        }

        protected override void PreprocessAdjustmentItems(List<SOPAmendDespatchItem> sageAdjustmentItemEnumerator)
        {
            //  nothing to do here...
        }

        protected override void PostAdjustmentItem(SOPAmendDespatchItem sageDocumentAdjustmentItem)
        {
            // Each amended despatch item commits its own change.
            sageDocumentAdjustmentItem.Post();
        }

        protected override void DiscardAdjustmentItem(SOPAmendDespatchItem sageDocumentAdjustmentItem)
        {
            sageDocumentAdjustmentItem.DiscardChanges();
        }
        
        protected override decimal GetAdjustmentQuantityFromQuaberiaItem(Item quaberiaItemToProcess)
        {
            // A null QtyToAmendDespatch counts as zero.
            return quaberiaItemToProcess.QtyToAmendDespatch.GetValueOrDefault();
        }

        protected override void SetAdjustmentQuantityOnQuaberiaItem(Item quaberiaItemToProcess, decimal qty)
        {
            quaberiaItemToProcess.QtyToAmendDespatch = qty;
        }  
        
        protected override decimal GetSageDocumentAdjustmentItemQuantityFromAdjustmentItem(SOPAmendDespatchItem sageDocumentAdjustmentItem)
        {
            // The quantity already despatched on the item is the most that can be amended.
            return sageDocumentAdjustmentItem.Quantity;
        }
    }
}

/*
 * Supplies the steps a generic purchase adjustment helper calls to record new goods receipts or
 * returns against a Sage purchase order. It creates a direct delivery receipt adjustment when the
 * order has direct delivery lines and the standard one otherwise, then loads the order's receipt
 * and return lines. It copies the goods note date, reference and narrative from the Quaberia
 * document and sets each line's warehouse bin from the item's location. Each line's remaining
 * quantity is its outstanding quantity less what is already entered, and amounts are added to the
 * line before the adjustment is posted.
 */
using Sage.Accounting.Common;
using Sage.Accounting.Exceptions;
using Sage.Accounting.Exceptions.Common;
using Sage.Accounting.Exceptions.Financials;
using Sage.Accounting.POP;
using Sage.Accounting.Stock;
using Sage.Accounting.Stock.Views;
using Sage.Common.Collections.Generic;
using Sage.Common.Data;
using Sage.Common.Utilities;
using Sage.ObjectStore;
using System;
using WeltaFen.Objects;

namespace WeltaFen.Sage200V10.Helpers
{
    public abstract class BaseReceiptReturnHelper : GenericPurchaseDocumentAdjustmentHelper<POPReceiptReturnAdjustment, POPReceiptReturnItems, POPReceiptReturnItem, POPAmendReceiptReturnAdjustment, POPAmendReceiptReturnItems, POPAmendReceiptReturnItem>
    {
        public BaseReceiptReturnHelper(Quaberia.Core.Interfaces.ILog log, Quaberia.Core.Interfaces.ITruth truth, string workflowId, bool trackUndos) : base(log, truth, workflowId, false, trackUndos)
        {
        }

        /// <summary>
        /// Wraps the order's HasDirectDeliveryLines flag; it is checked both when choosing the
        /// adjustment type and when filling a blank supplier GRN number.
        /// </summary>
        private bool ContainsDirectDeliveryLines(POPOrderReturn sageDocument)
        {
            bool containsDirectDeliveryLines = false;

            containsDirectDeliveryLines = sageDocument.HasDirectDeliveryLines;

            return containsDirectDeliveryLines;
        }

        protected override POPReceiptReturnAdjustment InstantiateSageDocumentAdjustment(PurchaseOrder quaberiaDocument, POPOrderReturn sageDocument)
        {
            POPReceiptReturnAdjustment retVal;

            // Orders with direct delivery lines get a POPDirectDeliveryReceiptAdjustment; any
            // other order gets whatever the base helper builds.
            if (ContainsDirectDeliveryLines(sageDocument))
                retVal = new POPDirectDeliveryReceiptAdjustment();
            else
                retVal = base.InstantiateSageDocumentAdjustment(quaberiaDocument, sageDocument);

            return retVal;
        }

        protected override void PreprocessAdjustment(PurchaseOrder quaberiaDocument, POPOrderReturn sageDocument, POPReceiptReturnAdjustment sageDocumentAdjustment)
        {
            // Points the adjustment at this order by its key, then loads its receipt and return
            // lines; PopulateAdjustment loads them again after the header fields are set.
            sageDocumentAdjustment.OrderReturnDbKey = sageDocument.POPOrderReturn;
            sageDocumentAdjustment.PopulateReceiptReturns();
        }

        protected override void PopulateAdjustment(PurchaseOrder quaberiaDocument, POPOrderReturn sageDocument, POPReceiptReturnAdjustment sageDocumentAdjustment)
        {
            // Only the date part of the goods note date is used, and without one the adjustment
            // keeps its existing date.
            sageDocumentAdjustment.AdjustmentDate = quaberiaDocument.GoodsNoteDate.HasValue ? quaberiaDocument.GoodsNoteDate.Value.Date : sageDocumentAdjustment.AdjustmentDate;
            sageDocumentAdjustment.SupplierGRNNo = quaberiaDocument.GoodsNoteReference;
            // A blank or whitespace goods note reference on an order with direct delivery lines
            // becomes the fixed text Direct Delivery; on other orders it stays blank.
            if (string.IsNullOrWhiteSpace(sageDocumentAdjustment.SupplierGRNNo))
            {
                if (ContainsDirectDeliveryLines(sageDocument))
                {
                    sageDocumentAdjustment.SupplierGRNNo = "Direct Delivery";
                }
            }
            sageDocumentAdjustment.AdjustmentNarrative = quaberiaDocument.GoodsNoteNarrative;
            sageDocumentAdjustment.PopulateReceiptReturns();
        }

        protected override void PopulateAdjustmentItem(Item quaberiaItem, POPReceiptReturnItem sageDocumentAdjustmentItem)
        {
            // If we have populated location in Quaberia, then look this up in Sage and assign it in instead
            if (!string.IsNullOrEmpty(quaberiaItem.Location))
            {
                // An empty bin is passed as null, so the lookup then matches the location alone.
                BinItemWarehouseView warehouse = _productHelper.GetWarehouseBin(sageDocumentAdjustmentItem.ItemCode, quaberiaItem.Location, !string.IsNullOrEmpty(quaberiaItem.Bin) ? quaberiaItem.Bin : null);
                // When nothing matches, the line fails with a message naming the location, the bin
                // if given and the item code, e.g. The warehouse 'Main' and bin 'A1' was not found
                // on product 'X'.
                if (warehouse != null)
                {
                    // Adds Ex20416Exception to the warnings allowed for this line before the bin
                    // is assigned.
                    Sage.Accounting.Application.AllowableWarnings.Add(sageDocumentAdjustmentItem, typeof(Ex20416Exception));
                    sageDocumentAdjustmentItem.BinItem = warehouse.BinItem;
                }
                else
                    throw new Exception(String.Format("The warehouse '{0}'{1} was not found on product '{2}'", quaberiaItem.Location, (!String.IsNullOrEmpty(quaberiaItem.Bin) ? String.Format(" and bin '{0}'", quaberiaItem.Bin) : String.Empty), sageDocumentAdjustmentItem.ItemCode));
            }
        }

        protected override LockingCoordinator GetLockingCoordinatorFromAdjustment(POPReceiptReturnAdjustment sageDocumentAdjustment)
        {
            return sageDocumentAdjustment.LockingCoordinator;
        }

        protected override int GetAdjustmentItemCountFromAdjustment(POPReceiptReturnAdjustment sageDocumentAdjustment)
        {
            // Counts the lines loaded by PopulateReceiptReturns.
            return sageDocumentAdjustment.ReceiptReturnItems.Count;
        }

        protected override void PostAdjustment(POPReceiptReturnAdjustment sageDocumentAdjustment)
        {
            sageDocumentAdjustment.Post();
        }

        protected override void DiscardAdjustment(POPReceiptReturnAdjustment sageDocumentAdjustment)
        {

        }

        protected override void CleanupAdjustment(POPReceiptReturnAdjustment sageDocumentAdjustment)
        {
            sageDocumentAdjustment.Dispose();
        }

        protected override POPReceiptReturnItems GetSageDocumentAdjustmentItemsFromAdjustment(POPReceiptReturnAdjustment sageDocumentAdjustment)
        {
            return sageDocumentAdjustment.ReceiptReturnItems;
        }

        protected override void PreprocessAdjustmentItems(POPReceiptReturnItems sageAdjustmentItems)
        {
            foreach (POPReceiptReturnItem item in sageAdjustmentItems)
            {
                if (item.StockItemType != StockItemTypeEnum.Serial)
                {
                }
            }
        }

        protected override void PostAdjustmentItem(POPReceiptReturnItem sageDocumentAdjustmentItem)
        {

        }

        protected override void DiscardAdjustmentItem(POPReceiptReturnItem sageDocumentAdjustmentItem)
        {
            // Discards pending changes on one line; CleanupAdjustmentItem disposes it separately.
            sageDocumentAdjustmentItem.DiscardChanges();
        }

        protected override void CleanupAdjustmentItem(POPReceiptReturnItem sageDocumentAdjustmentItem)
        {
            sageDocumentAdjustmentItem.Dispose();
        }

        protected override TraceableAdjustment GetTraceableAdjustmentFromAdjustmentItem(POPReceiptReturnItem sageDocumentAdjustmentItem)
        {
            return sageDocumentAdjustmentItem.TraceableAdjustment;
        }

        protected override DbKey GetSageItemLineDbKeyFromAdjustmentItem(POPReceiptReturnItem sageDocumentAdjustmentItem)
        {
            return sageDocumentAdjustmentItem.POPOrderReturnLineID;
        }

        protected override string GetSageItemLineSkuFromAdjustmentItem(POPReceiptReturnItem sageDocumentAdjustmentItem)
        {
            return sageDocumentAdjustmentItem.ItemCode;
        }

        protected override int GetSageItemLinePrintSequenceNumberFromAdjustmentItem(POPReceiptReturnItem sageDocumentAdjustmentItem)
        {
            return sageDocumentAdjustmentItem.POPTradeLine.PrintSequenceNumber;
        }

        protected override decimal GetSageDocumentAdjustmentItemQuantityFromAdjustmentItem(POPReceiptReturnItem sageDocumentAdjustmentItem)
        {
            // Remaining quantity is outstanding less what is already entered on this line, e.g. 10
            // outstanding with 4 entered leaves 6.
            decimal outstandingQty = sageDocumentAdjustmentItem.LineUnitOutstandingQuantity - sageDocumentAdjustmentItem.LineUnitQuantity;
            return outstandingQty;
        }

        protected override void UpdateSageAdjustmentItemQuantity(WeltaFen.Objects.Item quaberiaItemToProcess, POPReceiptReturnItem sageDocumentAdjustmentItem, ref decimal thisAdjustment)
        {
            // Adds the amount to the line's entered quantity, e.g. 4 entered plus 3 gives 7,
            // cutting the remaining quantity from 6 to 3.
            sageDocumentAdjustmentItem.LineUnitQuantity += thisAdjustment;
        }

        protected override DbKey GetAdjustmentDbKey(POPReceiptReturnAdjustment sageDocumentAdjustment)
        {
            DbKey dbKey = DbKey.Null;
            if (sageDocumentAdjustment != null)
            {
                // With no adjustment the key stays DbKey.Null; otherwise it is the receipt or
                // return record of the adjustment's goods received note.
                dbKey = sageDocumentAdjustment.GRN.POPReceiptReturn;
            }

            return dbKey;
        }
    }
}

using System;
using SageDataObject120;
using WeltaFen.Objects;

namespace WeltaFen.Sage50.Helpers
{
    public static partial class ProductHelper
    {
        /// <summary>
        /// Validates a stock transaction and posts it as a stock movement of its product. A cost
        /// price left empty is taken from the product. On success the transaction holds the number
        /// Sage gave it; on failure its Errors, or the data objects' last error, say why.
        /// </summary>
        public static bool ProcessStockTransaction(WorkSpace workspace, StockTransaction stockTransaction, int majorVersion)
        {
            if (!ValidateStockTransaction(workspace, stockTransaction, majorVersion))
            {
                return false;
            }

            if (!stockTransaction.CostPrice.HasValue)
            {
                stockTransaction.CostPrice = FieldHelper.GetDouble(FindStockRecord(workspace, stockTransaction.StockCode).Fields, "COST_PRICE");
            }

            var post = (StockPost)workspace.CreateObject("StockPost");
            var line = (StockTran)post.Items.Add();
            line.Fields.SetField("STOCK_CODE", stockTransaction.StockCode);
            line.Fields.SetField("TYPE", stockTransaction.StockTransactionType);
            line.Fields.SetField("DATE", stockTransaction.StockTransactionDate);
            line.Fields.SetField("REFERENCE", stockTransaction.Reference);
            line.Fields.SetField("DETAILS", stockTransaction.Details);
            line.Fields.SetField("QUANTITY", stockTransaction.Qty);
            line.Fields.SetField("COST_PRICE", stockTransaction.CostPrice);
            line.Fields.SetField("SALES_PRICE", stockTransaction.SalesPrice);

            if (!post.Update())
            {
                return false;
            }

            stockTransaction.StockTransactionNumber = FieldHelper.GetInt(line.Fields, "TRAN_NUMBER");
            return true;
        }

        private static StockRecord FindStockRecord(WorkSpace workspace, string stockCode)
        {
            var stockRecord = (StockRecord)workspace.CreateObject("StockRecord");
            FieldHelper.SetField(stockRecord.Fields, "STOCK_CODE", stockCode);
            stockRecord.Find(false);
            return stockRecord;
        }
    }
}

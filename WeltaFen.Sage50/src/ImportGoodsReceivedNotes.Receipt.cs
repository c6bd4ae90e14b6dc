using System;
using System.Collections.Generic;
using SageDataObject120;
using WeltaFen.Objects;
using WeltaFen.Sage50.Helpers;

namespace WeltaFen.Sage50
{
    public partial class ImportGoodsReceivedNotes
    {
        /// <summary>
        /// Receives the goods of a purchase order: each goods note line delivers its quantity on the
        /// POP items it was spread over, brings the goods into stock at their cost price, and the
        /// order's status is updated. A line whose goods Sage refuses is failed with the reason.
        /// </summary>
        private void CreateGoodsNote(PopRecord popHeader, List<Tuple<GoodsNote, List<Tuple<int, double>>>> goodsNotes)
        {
            PopItem popItem = (PopItem)popHeader.Link;
            foreach (var goodsNote in goodsNotes)
            {
                try
                {
                    foreach (var allocation in goodsNote.Item2)
                    {
                        popItem.Read(allocation.Item1);
                        string sku = FieldHelper.GetString(popItem.Fields, "STOCK_CODE");
                        var stockRecord = (StockRecord)Company.Workspace.CreateObject("StockRecord");
                        FieldHelper.SetField(stockRecord.Fields, "STOCK_CODE", sku);
                        bool isStock = stockRecord.Find(false);
                        double costPrice = GetLastCostPrice(goodsNote.Item1, popHeader, popItem, stockRecord);

                        if (isStock)
                        {
                            var post = (StockPost)Company.Workspace.CreateObject("StockPost");
                            var line = (StockTran)post.Items.Add();
                            FieldHelper.SetField(line.Fields, "STOCK_CODE", sku);
                            FieldHelper.SetField(line.Fields, "TYPE", StockTransactionType.GoodsIn);
                            FieldHelper.SetField(line.Fields, "DATE", (goodsNote.Item1.Date ?? DateTime.Today).ToString("dd/MM/yyyy"));
                            FieldHelper.SetField(line.Fields, "REFERENCE", goodsNote.Item1.Reference ?? goodsNote.Item1.OrderNumber);
                            FieldHelper.SetField(line.Fields, "DETAILS", goodsNote.Item1.Details);
                            FieldHelper.SetField(line.Fields, "QUANTITY", allocation.Item2);
                            FieldHelper.SetField(line.Fields, "COST_PRICE", costPrice);
                            if (!post.Update())
                            {
                                throw new Exception(SdoError.Text);
                            }
                            stockRecord.Find(false);
                            stockRecord.Edit();
                            FieldHelper.SetField(stockRecord.Fields, "LAST_PURCHASE_PRICE", costPrice);
                            stockRecord.Update();
                        }

                        FieldHelper.SetField(popItem.Fields, "QTY_DELIVERED", FieldHelper.GetDouble(popItem.Fields, "QTY_DELIVERED") + allocation.Item2);
                        FieldHelper.SetField(popItem.Fields, "QTY_DESPATCH", FieldHelper.GetDouble(popItem.Fields, "QTY_DESPATCH") - allocation.Item2);
                        if (!popItem.Write(popItem.RecordNumber))
                        {
                            throw new Exception(SdoError.Text);
                        }
                    }

                    _successCompany.GoodsNotes.Add(goodsNote.Item1);
                    OutCount++;
                }
                catch (Exception ex)
                {
                    LogError(goodsNote.Item1, "Import Error", ex.Message);
                    _failCompany.GoodsNotes.Add(goodsNote.Item1);
                    ErrorCount++;
                }
            }

            UpdatePopStatus(popHeader);
        }
    }
}

using System;
using System.Linq;
using SageDataObject120;
using WeltaFen.Objects;
using Quaberia.Core.Interfaces;

namespace WeltaFen.Sage50.Helpers
{
    public static partial class SalesOrderHelper
    {
        private static readonly string[] InvoiceHeaderFields =
        {
            "ACCOUNT_REF", "NAME", "ADDRESS_1", "ADDRESS_2", "ADDRESS_3", "ADDRESS_4", "ADDRESS_5",
            "DEL_NAME", "DEL_ADDRESS_1", "DEL_ADDRESS_2", "DEL_ADDRESS_3", "DEL_ADDRESS_4", "DEL_ADDRESS_5",
            "CUST_ORDER_NUMBER", "CONTACT_NAME", "CURRENCY", "FOREIGN_RATE", "TAKEN_BY"
        };

        private static readonly string[] InvoiceItemFields =
        {
            "STOCK_CODE", "DESCRIPTION", "UNIT_PRICE", "DISCOUNT_RATE", "TAX_CODE", "TAX_RATE", "NOMINAL_CODE", "DEPT_NUMBER", "UNIT_OF_SALE"
        };

        /// <summary>
        /// Despatches the goods notes of a sales order: each line's quantity is delivered (and, for
        /// stock items, taken out of stock and the allocation), the despatched goods are invoiced,
        /// the order's status is set to complete or part despatched, and the note gets the next
        /// goods despatched note number. With autoPostInvoice the invoice is also posted to the
        /// customer's account. Throws when the note has nothing to despatch or Sage refuses a step.
        /// </summary>
        private static void ImportGoodsDespatchedNote(WorkSpace workspace, SDOEngine engine, PaymentType? paymentType, DespatchNote despatchNote, int majorVersion,
            bool autoAllocate, bool autoPostInvoice, ILog log)
        {
            if (despatchNote.GoodsNotes.Count == 0)
            {
                throw new Exception(string.Format("Sales order {0} has nothing left to despatch.", despatchNote.OrderNumber));
            }

            var sopRecord = GetSopRecordByOrderNumber(workspace, despatchNote.OrderNumber);
            var post = (InvoicePost)workspace.CreateObject("InvoicePost");
            post.Type = LedgerType.sdoLedgerInvoice;
            var header = (InvoiceData)post.Header;
            foreach (string field in InvoiceHeaderFields)
            {
                FieldHelper.SetField(header.Fields, field, sopRecord.Fields.LookupField(field)?.Value);
            }
            FieldHelper.SetField(header.Fields, "ORDER_NUMBER", despatchNote.OrderNumber);
            FieldHelper.SetField(header.Fields, "INVOICE_DATE", (despatchNote.InvoiceDate ?? DateTime.Today).ToString("dd/MM/yyyy"));
            if (paymentType.HasValue)
            {
                FieldHelper.SetField(header.Fields, "PAYMENT_TYPE", paymentType.Value);
            }

            var sopItems = (SopItem)sopRecord.Link;
            double netTotal = 0, taxTotal = 0;
            foreach (GoodsNote goodsNote in despatchNote.GoodsNotes)
            {
                sopItems.Read(int.Parse(goodsNote.UniqueId));
                var item = (InvoiceItem)post.Items.Add();
                foreach (string field in InvoiceItemFields)
                {
                    FieldHelper.SetField(item.Fields, field, sopItems.Fields.LookupField(field)?.Value);
                }
                double net = Math.Round(goodsNote.Quantity * FieldHelper.GetDouble(sopItems.Fields, "UNIT_PRICE") * (1 - FieldHelper.GetDouble(sopItems.Fields, "DISCOUNT_RATE") / 100), 2);
                double tax = Math.Round(net * FieldHelper.GetDouble(sopItems.Fields, "TAX_RATE") / 100, 2);
                FieldHelper.SetField(item.Fields, "QTY_ORDER", goodsNote.Quantity);
                FieldHelper.SetField(item.Fields, "NET_AMOUNT", net);
                FieldHelper.SetField(item.Fields, "TAX_AMOUNT", tax);
                netTotal += net;
                taxTotal += tax;
            }
            FieldHelper.SetField(header.Fields, "ITEMS_NET", netTotal);
            FieldHelper.SetField(header.Fields, "ITEMS_TAX", taxTotal);

            if (!post.Update())
            {
                throw new Exception(string.Format("Failed to invoice sales order {0}: {1}", despatchNote.OrderNumber, engine.LastError.Text));
            }
            despatchNote.InvoiceNumber = FieldHelper.GetString(header.Fields, "INVOICE_NUMBER");

            // The order's lines: delivered quantities, and stock out of the warehouse.
            foreach (GoodsNote goodsNote in despatchNote.GoodsNotes)
            {
                sopItems.Read(int.Parse(goodsNote.UniqueId));
                var qtyAllocated = FieldHelper.GetDouble(sopItems.Fields, "QTY_ALLOCATED");
                FieldHelper.SetField(sopItems.Fields, "QTY_DELIVERED", FieldHelper.GetDouble(sopItems.Fields, "QTY_DELIVERED") + goodsNote.Quantity);
                FieldHelper.SetField(sopItems.Fields, "QTY_DESPATCH", Math.Max(0, FieldHelper.GetDouble(sopItems.Fields, "QTY_DESPATCH") - goodsNote.Quantity));
                FieldHelper.SetField(sopItems.Fields, "QTY_ALLOCATED", Math.Max(0, qtyAllocated - goodsNote.Quantity));
                sopItems.Write(sopItems.RecordNumber);

                var stockRecord = GetStockRecord(workspace, goodsNote.Sku);
                if (stockRecord != null && FieldHelper.GetByte(stockRecord.Fields, "ITEM_TYPE") == (byte)StockItemType.StockItem)
                {
                    var stockPost = (StockPost)workspace.CreateObject("StockPost");
                    var line = (StockTran)stockPost.Items.Add();
                    FieldHelper.SetField(line.Fields, "STOCK_CODE", goodsNote.Sku);
                    FieldHelper.SetField(line.Fields, "TYPE", StockTransactionType.GoodsOut);
                    FieldHelper.SetField(line.Fields, "DATE", (goodsNote.Date ?? DateTime.Today).ToString("dd/MM/yyyy"));
                    FieldHelper.SetField(line.Fields, "REFERENCE", despatchNote.OrderNumber);
                    FieldHelper.SetField(line.Fields, "QUANTITY", goodsNote.Quantity);
                    if (!stockPost.Update())
                    {
                        throw new Exception(string.Format("Failed to take {0} out of stock: {1}", goodsNote.Sku, engine.LastError.Text));
                    }
                    stockRecord.Find(false);
                    stockRecord.Edit();
                    FieldHelper.SetField(stockRecord.Fields, "QTY_ALLOCATED", Math.Max(0, FieldHelper.GetDouble(stockRecord.Fields, "QTY_ALLOCATED") - Math.Min(qtyAllocated, goodsNote.Quantity)));
                    stockRecord.Update();
                }
            }

            bool complete = true;
            sopItems.MoveFirst();
            do
            {
                if (FieldHelper.GetString(sopItems.Fields, "STOCK_CODE") != "M" && FieldHelper.GetDouble(sopItems.Fields, "QTY_DELIVERED") < FieldHelper.GetDouble(sopItems.Fields, "QTY_ORDER"))
                {
                    complete = false;
                }
            }
            while (sopItems.MoveNext());
            sopRecord.Edit();
            // Despatch status: 1 part despatched, 2 complete.
            FieldHelper.SetField(sopRecord.Fields, "DESPATCH_STATUS", complete ? (byte)2 : (byte)1);
            sopRecord.Update();

            if (autoPostInvoice)
            {
                var transaction = (TransactionPost)workspace.CreateObject("TransactionPost");
                var transactionHeader = (HeaderData)transaction.Header;
                FieldHelper.SetField(transactionHeader.Fields, "ACCOUNT_REF", sopRecord.Fields.GetString("ACCOUNT_REF"));
                FieldHelper.SetField(transactionHeader.Fields, "TYPE", TransType.sdoSI);
                FieldHelper.SetField(transactionHeader.Fields, "DATE", (despatchNote.InvoiceDate ?? DateTime.Today).ToString("dd/MM/yyyy"));
                FieldHelper.SetField(transactionHeader.Fields, "INV_REF", despatchNote.InvoiceNumber);
                FieldHelper.SetField(transactionHeader.Fields, "NET_AMOUNT", netTotal);
                FieldHelper.SetField(transactionHeader.Fields, "TAX_AMOUNT", taxTotal);
                var split = (SplitData)transaction.Items.Add();
                FieldHelper.SetField(split.Fields, "NET_AMOUNT", netTotal);
                FieldHelper.SetField(split.Fields, "TAX_AMOUNT", taxTotal);
                if (!transaction.Update())
                {
                    throw new Exception(string.Format("Failed to post invoice {0}: {1}", despatchNote.InvoiceNumber, engine.LastError.Text));
                }
                var invoice = (InvoiceRecord)workspace.CreateObject("InvoiceRecord");
                FieldHelper.SetField(invoice.Fields, "INVOICE_NUMBER", despatchNote.InvoiceNumber);
                if (invoice.Find(false) && invoice.Edit())
                {
                    FieldHelper.SetField(invoice.Fields, "POSTED_CODE", 1);
                    invoice.Update();
                }
            }

            int goodsDespatchedNoteNumber = GetNextGoodsDespatchedNoteNumber(workspace);
            despatchNote.GoodsDespatchNumber = goodsDespatchedNoteNumber.ToString();
            despatchNote.DespatchDate = DateTime.Today;
            UpdateLastGoodsDespatchedNoteNumber(workspace, goodsDespatchedNoteNumber);
            log.Debug(string.Format("Despatched sales order {0} on invoice {1}", despatchNote.OrderNumber, despatchNote.InvoiceNumber));
        }
    }
}

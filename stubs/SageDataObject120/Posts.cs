// Stands in for the posting objects of the Sage 50 (UK) Data Objects COM library (SageDataObject120):
// a header and its item lines, saved together by Update under the next free number, as Sage numbers
// invoices, orders and audit trail transactions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SageDataObject120
{
    /// <summary>The item lines of a posting object.</summary>
    public class SDOCollection : IEnumerable
    {
        private readonly Func<SDOObject> _create;
        private readonly List<SDOObject> _items = new List<SDOObject>();

        internal SDOCollection(Func<SDOObject> create)
        {
            _create = create;
        }

        public object Add()
        {
            var item = _create();
            item.AddNew();
            _items.Add(item);
            return item;
        }

        public object Add(ref object index)
        {
            return Add();
        }

        public void Clear()
        {
            _items.Clear();
        }

        public object Item(ref object index)
        {
            return _items[Convert.ToInt32(index) - 1];
        }

        public int Count
        {
            get { return _items.Count; }
        }

        internal List<SDOObject> Items
        {
            get { return _items; }
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    public abstract class PostBase<THeader, TItem> : SDOObject where THeader : SDOObject, new() where TItem : SDOObject, new()
    {
        private THeader _header;
        private SDOCollection _items;

        internal override void Bind(WorkSpace workspace)
        {
            base.Bind(workspace);
            _header = new THeader();
            _header.Bind(workspace);
            _header.AddNew();
            _items = new SDOCollection(() => { var item = new TItem(); item.Bind(workspace); return item; });
        }

        public object Header
        {
            get { return _header; }
        }

        public SDOCollection Items
        {
            get { return _items; }
        }

        /// <summary>The number Update gives a header that has none.</summary>
        public int GetNextNumber()
        {
            return (int)Store.Max(_header.Table, _header.Key) + 1;
        }

        /// <summary>Why the posting cannot be saved, or null.</summary>
        protected virtual string ValidatePost(THeader header, List<SDOObject> items)
        {
            return null;
        }

        /// <summary>Numbers the header when it has no number yet, then saves it and its items under that number.</summary>
        public override bool Update()
        {
            string message = ValidatePost(_header, _items.Items);
            if (message != null)
            {
                Error(message);
                return false;
            }
            string key = _header.Key;
            long number;
            if (!long.TryParse(Convert.ToString(_header.Values.ContainsKey(key) ? _header.Values[key] : null), out number) || number <= 0)
            {
                number = GetNextNumber();
            }
            else if (Store.Select(_header.Table, key + " = @p0", number).Count > 0)
            {
                Error(string.Format("The number {0} is already in use.", number));
                return false;
            }
            _header.Values[key] = number;
            long itemNumber = _items.Items.Count > 0 ? Store.Max(_items.Items[0].Table, _items.Items[0].Key) : 0;
            foreach (var item in _items.Items)
            {
                item.Values[key] = number;
                item.Values[item.Key] = ++itemNumber;
                if (!item.Update())
                {
                    return false;
                }
            }
            return _header.Update();
        }
    }

    public class InvoicePost : PostBase<InvoiceData, InvoiceItem>
    {
        /// <summary>Invoice or credit note; kept on the invoice as its INVOICE_TYPE_CODE when none is set.</summary>
        public LedgerType Type { get; set; }

        protected override string ValidatePost(InvoiceData header, List<SDOObject> items)
        {
            if (!header.Values.ContainsKey("INVOICE_TYPE_CODE"))
            {
                header.Values["INVOICE_TYPE_CODE"] = (int)Type;
            }
            return items.Count == 0 ? "An invoice needs at least one item." : null;
        }
    }

    public class SopPost : PostBase<SopData, SopItem>
    {
        protected override string ValidatePost(SopData header, List<SDOObject> items)
        {
            return items.Count == 0 ? "A sales order needs at least one item." : null;
        }
    }

    public class PopPost : PostBase<PopData, PopItem>
    {
        protected override string ValidatePost(PopData header, List<SDOObject> items)
        {
            return items.Count == 0 ? "A purchase order needs at least one item." : null;
        }
    }

    public interface ITransactionPost
    {
        object Header { get; }
        SDOCollection Items { get; }
        bool Update();
    }

    /// <summary>
    /// Posts a transaction to the audit trail. The account of a customer or supplier transaction must
    /// exist, and its balance moves by the transaction's gross amount.
    /// </summary>
    public class TransactionPost : PostBase<HeaderData, SplitData>, ITransactionPost
    {
        /// <summary>The header number the last Update gave the transaction.</summary>
        public int PostingNumber { get; private set; }

        public override bool Update()
        {
            if (!base.Update())
            {
                return false;
            }
            PostingNumber = ((HeaderData)Header).RecordNumber > 0 ? Convert.ToInt32(((HeaderData)Header).Values["HEADER_NUMBER"]) : 0;
            return true;
        }

        /// <summary>
        /// Allocates an amount of a credit split (payment or credit note) against a debit split
        /// (invoice): both are marked paid by that amount, and fully paid when nothing is left.
        /// </summary>
        public bool AllocatePayment(int debitSplitNumber, int creditSplitNumber, double amount, DateTime date)
        {
            foreach (int number in new[] { debitSplitNumber, creditSplitNumber })
            {
                var row = Store.Select("AUDIT_SPLIT", "TRAN_NUMBER = @p0", number).FirstOrDefault();
                if (row == null)
                {
                    Error(string.Format("Transaction {0} not found.", number));
                    return false;
                }
                // The split's transaction header is paid by the same amount.
                var header = Store.Select("AUDIT_HEADER", "HEADER_NUMBER = @p0", row["HEADER_NUMBER"]).First();
                foreach (var (table, record) in new[] { ("AUDIT_SPLIT", row), ("AUDIT_HEADER", header) })
                {
                    double gross = Convert.ToDouble(record.ContainsKey("NET_AMOUNT") ? record["NET_AMOUNT"] ?? 0.0 : 0.0) + Convert.ToDouble(record.ContainsKey("TAX_AMOUNT") ? record["TAX_AMOUNT"] ?? 0.0 : 0.0);
                    double paid = Convert.ToDouble(record.ContainsKey("AMOUNT_PAID") ? record["AMOUNT_PAID"] ?? 0.0 : 0.0) + amount;
                    if (Math.Round(paid, 2) > Math.Round(Math.Abs(gross), 2))
                    {
                        Error(string.Format("The amount {0} is more than transaction {1} has outstanding.", amount, number));
                        return false;
                    }
                    Store.Write(table, Convert.ToInt64(record["RECORD_NUMBER"]), new Dictionary<string, object> { { "AMOUNT_PAID", paid }, { "PAID_FLAG", Math.Round(paid, 2) == Math.Round(Math.Abs(gross), 2) ? "Y" : "N" }, { "DATE_PAID", date } });
                }
            }
            return true;
        }

        // Audit trail types (TYPE): 1 SI, 2 SC, 3 SR, 4 SA, 5 SD, 24 SP; 6 PI, 7 PC, 8 PP, 9 PA, 10 PD, 25 PR.
        private static readonly int[] SalesTypes = { 1, 2, 3, 4, 5, 24 };
        private static readonly int[] PurchaseTypes = { 6, 7, 8, 9, 10, 25 };

        protected override string ValidatePost(HeaderData header, List<SDOObject> items)
        {
            if (items.Count == 0)
            {
                return "A transaction needs at least one split.";
            }
            // A new transaction is unpaid: its whole gross amount is outstanding. The header totals its splits, at rate 1 unless set.
            Func<SDOObject, string, double> sum = (record, field) => items.Where(i => i == record || record == header).Sum(i => Convert.ToDouble(i.Values.ContainsKey(field) ? i.Values[field] ?? 0.0 : 0.0));
            foreach (var record in items.Concat(new SDOObject[] { header }))
            {
                double gross = sum(record, "NET_AMOUNT") + sum(record, "TAX_AMOUNT");
                foreach (var value in new Dictionary<string, object> { { "PAID_FLAG", "N" }, { "AMOUNT_PAID", 0.0 }, { "OUTSTANDING", gross }, { "DELETED_FLAG", 0 },
                    { "NET_AMOUNT", sum(record, "NET_AMOUNT") }, { "TAX_AMOUNT", sum(record, "TAX_AMOUNT") }, { "GROSS_AMOUNT", gross }, { "FOREIGN_RATE", 1.0 } })
                {
                    if (!record.Values.ContainsKey(value.Key))
                    {
                        record.Values[value.Key] = value.Value;
                    }
                }
            }
            // Each split carries the header's account, reference, type and date, as in the audit trail.
            foreach (var item in items)
            {
                foreach (string field in new[] { "ACCOUNT_REF", "INV_REF", "TYPE", "DATE" })
                {
                    if (!item.Values.ContainsKey(field) && header.Values.ContainsKey(field))
                    {
                        item.Values[field] = header.Values[field];
                    }
                }
            }
            // The splits take the next transaction numbers (as PostBase gives them), chained from the header's FIRST_SPLIT by NEXT_SPLIT;
            // the header's TRAN_NUMBER is that of its first split.
            long first = Store.Max("AUDIT_SPLIT", "TRAN_NUMBER") + 1;
            header.Values["FIRST_SPLIT"] = header.Values["TRAN_NUMBER"] = first;
            for (int i = 0; i < items.Count; i++)
            {
                items[i].Values["NEXT_SPLIT"] = i + 1 < items.Count ? first + i + 1 : 0;
            }
            int type = Convert.ToInt32(header.Values.ContainsKey("TYPE") ? header.Values["TYPE"] : 0);
            string table = SalesTypes.Contains(type) ? "SALES_LEDGER" : PurchaseTypes.Contains(type) ? "PURCHASE_LEDGER" : null;
            if (table != null)
            {
                string account = Convert.ToString(header.Values.ContainsKey("ACCOUNT_REF") ? header.Values["ACCOUNT_REF"] : null)?.Trim();
                var row = Store.Select(table, "TRIM(ACCOUNT_REF) = @p0", account).FirstOrDefault();
                if (row == null)
                {
                    return string.Format("Account reference '{0}' not found.", account);
                }
                double gross = items.Sum(i => Convert.ToDouble(i.Values.ContainsKey("NET_AMOUNT") ? i.Values["NET_AMOUNT"] : 0) + Convert.ToDouble(i.Values.ContainsKey("TAX_AMOUNT") ? i.Values["TAX_AMOUNT"] : 0));
                // Invoices and refunds raise what the account owes; credits, payments and discounts lower it.
                int sign = type == 1 || type == 24 || type == 6 || type == 25 ? 1 : -1;
                object balance;
                row.TryGetValue("BALANCE", out balance);
                Store.Write(table, Convert.ToInt64(row["RECORD_NUMBER"]), new Dictionary<string, object> { { "BALANCE", Convert.ToDouble(balance ?? 0.0) + sign * gross } });
            }
            return null;
        }
    }
}

namespace SageDataObject120
{
    /// <summary>A stock movement line of a StockPost.</summary>
    [Table("STOCK_TRAN", "TRAN_NUMBER")]
    public class StockTran : SDOObject { }

    /// <summary>
    /// Posts stock movements: each line is kept in the stock transactions and moves the product's
    /// QTY_IN_STOCK, in for the inward TYPEs (adjustment in 1, goods in 3, movement in 5, goods
    /// returned 7, damages in 8) and out for the others. A product must exist and, unless the company
    /// allows negative stock, an outward movement may not take more than is in stock.
    /// </summary>
    public class StockPost : SDOObject
    {
        private static readonly int[] Inward = { 1, 3, 5, 7, 8 };
        private SDOCollection _items;

        internal override void Bind(WorkSpace workspace)
        {
            base.Bind(workspace);
            _items = new SDOCollection(() => { var item = new StockTran(); item.Bind(workspace); return item; });
        }

        public SDOCollection Items
        {
            get { return _items; }
        }

        public override bool Update()
        {
            foreach (var item in _items.Items)
            {
                string code = System.Convert.ToString(item.Get("STOCK_CODE"))?.Trim();
                var stock = Store.Select("STOCK", "TRIM(STOCK_CODE) = @p0", code).FirstOrDefault();
                if (stock == null)
                {
                    Error(string.Format("Stock code '{0}' not found.", code));
                    return false;
                }
                double quantity = System.Convert.ToDouble(item.Get("QUANTITY") ?? 0.0);
                int type = System.Convert.ToInt32(item.Get("TYPE") ?? 0);
                object inStock;
                stock.TryGetValue("QTY_IN_STOCK", out inStock);
                double level = System.Convert.ToDouble(inStock ?? 0.0) + (Inward.Contains(type) ? quantity : -quantity);
                var company = Store.Select("COMPANY").FirstOrDefault();
                object negative = null;
                company?.TryGetValue("ALLOW_NEGATIVE_STOCK", out negative);
                if (level < 0 && System.Convert.ToInt32(negative ?? 0) == 0)
                {
                    Error(string.Format("There is not enough stock of '{0}'.", code));
                    return false;
                }
                item.Values["TRAN_NUMBER"] = Store.Max("STOCK_TRAN", "TRAN_NUMBER") + 1;
                if (!item.Update())
                {
                    return false;
                }
                Store.Write("STOCK", System.Convert.ToInt64(stock["RECORD_NUMBER"]), new Dictionary<string, object> { { "QTY_IN_STOCK", level } });
            }
            return true;
        }
    }
}

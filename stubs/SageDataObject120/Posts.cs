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

        public object Items
        {
            get { return _items; }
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
                number = Store.Max(_header.Table, key) + 1;
                _header.Values[key] = number;
            }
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

    public class InvoicePost : PostBase<InvoiceData, InvoiceItem> { }

    public class SopPost : PostBase<SopData, SopItem> { }

    public class PopPost : PostBase<PopData, PopItem> { }

    public interface ITransactionPost
    {
        object Header { get; }
        object Items { get; }
        bool Update();
    }

    /// <summary>
    /// Posts a transaction to the audit trail. The account of a customer or supplier transaction must
    /// exist, and its balance moves by the transaction's gross amount.
    /// </summary>
    public class TransactionPost : PostBase<HeaderData, SplitData>, ITransactionPost
    {
        // Audit trail types (TYPE): 1 SI, 2 SC, 3 SR, 4 SA, 5 SD, 24 SP; 6 PI, 7 PC, 8 PP, 9 PA, 10 PD, 25 PR.
        private static readonly int[] SalesTypes = { 1, 2, 3, 4, 5, 24 };
        private static readonly int[] PurchaseTypes = { 6, 7, 8, 9, 10, 25 };

        protected override string ValidatePost(HeaderData header, List<SDOObject> items)
        {
            if (items.Count == 0)
            {
                return "A transaction needs at least one split.";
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

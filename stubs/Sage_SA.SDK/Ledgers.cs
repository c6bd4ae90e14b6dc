// Stand-in for the Sage 50 Canada SDK (SimplySDK): the customer, vendor and inventory ledgers, each loading one record
// of the company by its name or part code, or starting a new one, and saving it back with the program's checks.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SimplySDK.Support;

namespace SimplySDK.Support
{
    /// <summary>
    /// A customer or vendor record of the company.
    /// </summary>
    public abstract class TraderLedger
    {
        private readonly string _table;
        private readonly string _what;
        protected readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        private long? _id;
        private bool _ready;

        protected TraderLedger(string table, string what)
        {
            _table = table;
            _what = what;
        }

        private string Text(string column) => Values.TryGetValue(column, out var value) && !(value is DBNull) ? (string)value : null;

        protected void Ready()
        {
            if (!_ready)
                throw new InvalidOperationException("No " + _what + " is loaded or initialized");
        }

        private void Set(string column, string value, int length)
        {
            Ready();
            if (value.Length > length)
                throw new ArgumentException("The value is longer than " + length + " characters");
            Values[column] = value;
        }

        public string Name { get => Text("sName"); set => Set("sName", value, 52); }
        public string Contact { get => Text("sCntcName"); set => Set("sCntcName", value, 52); }
        public string Street1 { get => Text("sStreet1"); set => Set("sStreet1", value, 52); }
        public string Street2 { get => Text("sStreet2"); set => Set("sStreet2", value, 52); }
        public string City { get => Text("sCity"); set => Set("sCity", value, 35); }
        public string Province { get => Text("sProvState"); set => Set("sProvState", value, 20); }
        public string PostalCode { get => Text("sPostalZip"); set => Set("sPostalZip", value, 9); }
        public string Country { get => Text("sCountry"); set => Set("sCountry", value, 30); }
        public string Phone1 { get => Text("sPhone1"); set => Set("sPhone1", value, 20); }
        public string Phone2 { get => Text("sPhone2"); set => Set("sPhone2", value, 20); }
        public string Fax { get => Text("sFax"); set => Set("sFax", value, 20); }
        public string Email { get => Text("sEmail"); set => Set("sEmail", value, 100); }
        public string WebSite { get => Text("sWebSite"); set => Set("sWebSite", value, 100); }

        public string CurrencyCode
        {
            get => Store.Row("select sCurrCode from tCurrncy where lId = @p0", Values["lCurrncyId"])?[0] as string;
            set { Ready(); Values["lCurrncyId"] = Store.IdOf("tCurrncy", "sCurrCode", value, "currency"); }
        }

        public bool LoadByName(string name)
        {
            var row = Store.Row("select * from " + _table + " where sName = @p0", name);
            Values.Clear();
            _id = null;
            _ready = row != null;
            if (row == null)
                return false;
            foreach (DataColumn column in row.Table.Columns)
                Values[column.ColumnName] = row[column];
            _id = Convert.ToInt64(row["lId"]);
            Values.Remove("lId");
            Values.Remove("dtASDate");
            Values.Remove("tmASTime");
            return true;
        }

        public void InitializeNew()
        {
            Values.Clear();
            _id = null;
            _ready = true;
            Values["lCurrncyId"] = 1L;
            if (_table == "tCustomr")
                Values["lPrcListId"] = 1L;
        }

        /// <summary>
        /// Saves the record; a name is required and used by one record only.
        /// </summary>
        public bool Save()
        {
            Ready();
            if (string.IsNullOrWhiteSpace(Name))
                throw new InvalidOperationException("A " + _what + " name is required");
            var other = Store.Row("select lId from " + _table + " where sName = @p0", Name);
            if (other != null && Convert.ToInt64(other[0]) != _id)
                throw new InvalidOperationException("The " + _what + " name '" + Name + "' is already used");
            var columns = Values.Keys.Concat(new[] { "dtASDate", "tmASTime" }).ToList();
            var args = Values.Values.Concat(Store.Stamp()).ToList();
            if (_id == null)
                _id = Store.Insert("insert into " + _table + " (" + string.Join(", ", columns) + ") values (" + string.Join(", ", columns.Select((c, i) => "@p" + i)) + ")", args.ToArray());
            else
            {
                args.Add(_id);
                Store.Execute("update " + _table + " set " + string.Join(", ", columns.Select((c, i) => c + " = @p" + i)) + " where lId = @p" + columns.Count, args.ToArray());
            }
            return true;
        }
    }
}

namespace SimplySDK.ReceivableModule
{
    public class CustomerLedger : TraderLedger
    {
        internal CustomerLedger() : base("tCustomr", "customer") { }

        public string PriceList
        {
            get => Store.Row("select sDesc from tPrcList where lId = @p0", Values["lPrcListId"])?[0] as string;
            set { Ready(); Values["lPrcListId"] = Store.IdOf("tPrcList", "sDesc", value, "price list"); }
        }
    }
}

namespace SimplySDK.PayableModule
{
    public class VendorLedger : TraderLedger
    {
        internal VendorLedger() : base("tVendor", "vendor") { }
    }
}

namespace SimplySDK.InventoryModule
{
    /// <summary>
    /// An inventory or service item of the company, with its accounts, units and Regular and Preferred prices.
    /// </summary>
    public class InventoryLedger
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        private readonly Dictionary<long, double> _prices = new Dictionary<long, double>();
        private long? _id;
        private bool _ready;

        private object Get(string column) => _values.TryGetValue(column, out var value) && !(value is DBNull) ? value : null;

        private void Ready()
        {
            if (!_ready)
                throw new InvalidOperationException("No item is loaded or initialized");
        }

        private void Set(string column, object value)
        {
            Ready();
            if (value is string text && text.Length > (column == "sPartCode" ? 52 : 80))
                throw new ArgumentException("The value is too long");
            _values[column] = value;
        }

        private void SetAccount(string column, string account) => Set(column, Store.AccountId(account));

        public string Number { get => (string)Get("sPartCode"); set => Set("sPartCode", value); }
        public string Name { get => (string)Get("sName"); set => Set("sName", value); }
        public string NameAlt { get => (string)Get("sNameF"); set => Set("sNameF", value); }
        public string StockingUnit { get => (string)Get("sStockUnit"); set { Set("sStockUnit", value); Set("sSellUnit", value); Set("sBuyUnit", value); } }
        public string StockingUnitAlt { get => (string)Get("sStockUntF"); set { Set("sStockUntF", value); Set("sSellUnitF", value); Set("sBuyUnitF", value); } }
        public bool IsServiceType { get => Convert.ToInt32(Get("bService") ?? 0) == 1; set => Set("bService", value ? 1 : 0); }
        public string AssetAccount { get => Store.AccountNumber(Get("lAcNAsset")); set => SetAccount("lAcNAsset", value); }
        public string RevenueAccount { get => Store.AccountNumber(Get("lAcNRev")); set => SetAccount("lAcNRev", value); }
        public string ExpenseAccount { get => Store.AccountNumber(Get("lAcNExp")); set => SetAccount("lAcNExp", value); }
        public string VarianceAccount { get => Store.AccountNumber(Get("lAcNVar")); set => SetAccount("lAcNVar", value); }

        public double RegularPrice { get => _prices.TryGetValue(1, out var p) ? p : 0; set { Ready(); _prices[1] = Price(value); } }
        public double PreferredPrice { get => _prices.TryGetValue(2, out var p) ? p : 0; set { Ready(); _prices[2] = Price(value); } }

        private static double Price(double value)
        {
            if (value < 0)
                throw new ArgumentException("A price can't be negative");
            return value;
        }

        public bool LoadByPartCode(string partCode)
        {
            var row = Store.Row("select * from tInvent where sPartCode = @p0", partCode);
            _values.Clear();
            _prices.Clear();
            _id = null;
            _ready = row != null;
            if (row == null)
                return false;
            foreach (DataColumn column in row.Table.Columns)
                if (column.ColumnName != "lId" && column.ColumnName != "dtASDate" && column.ColumnName != "tmASTime")
                    _values[column.ColumnName] = row[column];
            _id = Convert.ToInt64(row["lId"]);
            using (var connection = Store.Open())
            using (var command = new System.Data.SQLite.SQLiteCommand("select lPrcListId, dPrice from tInvPrc where lInventId = " + _id + " and lCurrncyId = 1", connection))
            using (var reader = command.ExecuteReader())
                while (reader.Read())
                    _prices[reader.GetInt64(0)] = reader.GetDouble(1);
            return true;
        }

        public bool InitializeNew()
        {
            _values.Clear();
            _prices.Clear();
            _id = null;
            _ready = true;
            foreach (var column in new[] { "bService", "bInactive" })
                _values[column] = 0;
            foreach (var column in new[] { "dSellRel", "dBuyRel", "dDutyPer" })
                _values[column] = column == "dDutyPer" ? 0.0 : 1.0;
            return true;
        }

        /// <summary>
        /// Saves the item: a part code used by no other item, and for an inventory item its asset and expense accounts,
        /// as the program requires. A new inventory item gets its quantities at every location.
        /// </summary>
        public bool Save()
        {
            Ready();
            if (string.IsNullOrWhiteSpace(Number))
                throw new InvalidOperationException("An item number is required");
            var other = Store.Row("select lId from tInvent where sPartCode = @p0", Number);
            if (other != null && Convert.ToInt64(other[0]) != _id)
                throw new InvalidOperationException("The item number '" + Number + "' is already used");
            if (!IsServiceType && (Get("lAcNAsset") == null || Get("lAcNExp") == null))
                throw new InvalidOperationException("An asset account and an expense account are required for the inventory item '" + Number + "'");
            var stamp = Store.Stamp();
            var columns = _values.Keys.Concat(new[] { "dtASDate", "tmASTime" }).ToList();
            var args = _values.Values.Concat(stamp).ToList();
            bool isNew = _id == null;
            if (isNew)
                _id = Store.Insert("insert into tInvent (" + string.Join(", ", columns) + ") values (" + string.Join(", ", columns.Select((c, i) => "@p" + i)) + ")", args.ToArray());
            else
            {
                args.Add(_id);
                Store.Execute("update tInvent set " + string.Join(", ", columns.Select((c, i) => c + " = @p" + i)) + " where lId = @p" + columns.Count, args.ToArray());
            }
            foreach (var price in _prices)
            {
                if (Store.Execute("update tInvPrc set dPrice = @p0, dtASDate = @p1, tmASTime = @p2 where lInventId = @p3 and lPrcListId = @p4 and lCurrncyId = 1", price.Value, stamp[0], stamp[1], _id, price.Key) == 0)
                    Store.Insert("insert into tInvPrc values (@p0, @p1, 1, 0, @p2, @p3, @p4)", _id, price.Key, price.Value, stamp[0], stamp[1]);
            }
            if (isNew && !IsServiceType)
                Store.Execute("insert into tInvByLn select @p0, lId, 0, 0, 0, 0, 0, 0, 0, @p1, @p2 from tInvLoc", _id, stamp[0], stamp[1]);
            return true;
        }
    }
}

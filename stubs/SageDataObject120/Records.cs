using System;
using System.Linq;

// Stands in for the record and data object classes of the Sage 50 (UK) Data Objects COM library
// (SageDataObject120), each on the company store table that Sage's ODBC driver gives the same records.
namespace SageDataObject120
{
    [Table("SALES_LEDGER", "ACCOUNT_REF")]
    public class SalesRecord : SDOObject
    {
        public string Memo { get { return Get("MEMO") as string; } set { Set("MEMO", value); } }
        public string CreditMemo { get { return Get("CREDIT_MEMO") as string; } set { Set("CREDIT_MEMO", value); } }
    }
    [Table("SALES_LEDGER", "ACCOUNT_REF")] public class SalesData : SDOObject { }
    [Table("SALES_DEL_ADDR", "ACCOUNT_REF")] public class SalesDeliveryRecord : SDOObject { }
    [Table("SALES_DEL_ADDR", "ACCOUNT_REF")] public class CustomerAddress : SDOObject { }
    [Table("PURCHASE_LEDGER", "ACCOUNT_REF")]
    public class PurchaseRecord : SDOObject
    {
        public string Memo { get { return Get("MEMO") as string; } set { Set("MEMO", value); } }
    }
    [Table("PURCHASE_LEDGER", "ACCOUNT_REF")] public class PurchaseData : SDOObject { }
    [Table("PURCHASE_DEL_ADDR", "ACCOUNT_REF")] public class SupplierAddress : SDOObject { }
    [Table("STOCK", "STOCK_CODE")] public class StockRecord : SDOObject { }
    [Table("NOMINAL_LEDGER", "ACCOUNT_REF")]
    public class NominalRecord : SDOObject
    {
        public new int RecordNumber() { return base.RecordNumber; }

        /// <summary>Moves to the nominal account set in the company's CONTROL record as this control account.</summary>
        public bool FindControlAccount(ControlTypes type)
        {
            var control = Store.Select("CONTROL").FirstOrDefault();
            object reference;
            if (control == null || !control.TryGetValue(type.ToString().Substring(3).ToUpperInvariant(), out reference) || reference == null)
            {
                return false;
            }
            Set("ACCOUNT_REF", reference);
            return Find(false);
        }
    }
    [Table("BANK", "ACCOUNT_REF")] public class BankRecord : SDOObject { }
    /// <summary>The company's setup: a single record, read when the object is made.</summary>
    [Table("COMPANY", "NAME")]
    public class SetupData : SDOObject
    {
        internal override void Bind(WorkSpace workspace) { base.Bind(workspace); Read(1); }

        /// <summary>0 when the date may be posted to; 2 when it is on or before the company's LOCK_DATE.</summary>
        public int IsDateValidForLockDate(DateTime date)
        {
            DateTime lockDate;
            return DateTime.TryParse(Convert.ToString(Get("LOCK_DATE")), out lockDate) && date.Date <= lockDate.Date ? 2 : 0;
        }
    }
    /// <summary>The company's control record (last numbers, control accounts, tax rates): a single record, read when the object is made.</summary>
    [Table("CONTROL", "RECORD_NUMBER")]
    public class ControlData : SDOObject
    {
        internal override void Bind(WorkSpace workspace) { base.Bind(workspace); Read(1); }
    }
    [Table("CURRENCY", "NUMBER")] public class CurrencyData : SDOObject { public new int Count() { return base.Count; } }
    [Table("COUNTRY_CODE", "CODE")] public class CountryCodeData : SDOObject { }
    [Table("COUNTRY_CODE", "CODE")] public class CountryCodeRecord : SDOObject { }
    [Table("DEPARTMENT", "NUMBER")] public class DepartmentData : SDOObject { public new int Count() { return base.Count; } }
    [Table("COURIER", "NUMBER")] public class CourierWWWData : SDOObject { public new int Count() { return base.Count; } }
    [Table("CHARITY_FUND", "REFERENCE")] public class CharityFund : SDOObject { }
    /// <summary>
    /// Price lists and prices: the data objects' field names of a few columns differ from the names
    /// Sage's ODBC driver gives them, and the price's TYPE is kept as its letter (P, S, U).
    /// </summary>
    public abstract class PricingRecord : SDOObject
    {
        protected abstract System.Collections.Generic.Dictionary<string, string> Columns { get; }

        internal override string ColumnOf(string field)
        {
            string column;
            return Columns.TryGetValue(field, out column) ? column : field;
        }

        internal override string FieldOf(string column)
        {
            return Columns.Where(c => string.Equals(c.Value, column, StringComparison.OrdinalIgnoreCase)).Select(c => c.Key).FirstOrDefault() ?? column;
        }

        internal override object ToStore(string field, object value)
        {
            int type;
            return field == "TYPE" && value != null && !(value is string) && int.TryParse(Convert.ToString(value), out type) ? ((char)type).ToString() : value;
        }

        internal override object FromStore(string field, object value)
        {
            string type = value as string;
            return field == "TYPE" && type != null && type.Length == 1 ? (object)(int)type[0] : value;
        }
    }

    [Table("PRICE_LIST", "REFERENCE")]
    public class PriceListRecord : PricingRecord
    {
        private static readonly System.Collections.Generic.Dictionary<string, string> Map = new System.Collections.Generic.Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { { "REFERENCE", "PRICING_REF" } };
        protected override System.Collections.Generic.Dictionary<string, string> Columns { get { return Map; } }
    }

    [Table("PRICE", "REFERENCE")]
    public class PriceRecord : PricingRecord
    {
        private static readonly System.Collections.Generic.Dictionary<string, string> Map = new System.Collections.Generic.Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "EXT_REF", "PRICING_REF" }, { "DISCOUNT_TYPE", "CALC_METHOD" }, { "VALUE", "CALC_VALUE" }
        };
        protected override System.Collections.Generic.Dictionary<string, string> Columns { get { return Map; } }
    }
    [Table("DOCUMENT_LINK", "RECORD_NUMBER")] public class DocumentLink : SDOObject { }

    /// <summary>An item line: its text, and the project and cost code it is charged to.</summary>
    public abstract class ItemLine : SDOObject
    {
        public string Text { get { return Get("TEXT") as string; } set { Set("TEXT", value); } }
        public object Project { get { return null; } set { Set("PROJECT_ID", (value as Project)?.ProjectID); } }
        public object CostCode { get { return null; } set { Set("COST_CODE_ID", (value as ProjectCostCode)?.CostCodeID); } }
    }

    /// <summary>A header whose item lines are the rows of another table that carry its number.</summary>
    public abstract class LinkedRecord<TItem> : SDOObject where TItem : SDOObject, new()
    {
        /// <summary>The items of the current header.</summary>
        public object Link
        {
            get
            {
                var items = new TItem { ParentField = Key, ParentValue = Values.ContainsKey(Key) ? Values[Key] : null };
                items.Bind(Workspace);
                return items;
            }
        }
    }

    [Table("INVOICE", "INVOICE_NUMBER")] public class InvoiceRecord : LinkedRecord<InvoiceItem> { }
    [Table("INVOICE", "INVOICE_NUMBER")] public class InvoiceData : LinkedRecord<InvoiceItem> { }
    [Table("INVOICE_ITEM", "ITEM_NUMBER")] public class InvoiceItem : ItemLine { }
    /// <summary>
    /// A sales order; its allocation STATUS and DESPATCH_STATUS are also kept as the
    /// ALLOCATED_STATUS_CODE and DESPATCH_STATUS_CODE that Sage's ODBC driver shows.
    /// </summary>
    public abstract class SalesOrderRecord : LinkedRecord<SopItem>
    {
        public override bool Update()
        {
            Values["ALLOCATED_STATUS_CODE"] = Values.ContainsKey("STATUS") ? Values["STATUS"] : 0;
            Values["DESPATCH_STATUS_CODE"] = Values.ContainsKey("DESPATCH_STATUS") ? Values["DESPATCH_STATUS"] : 0;
            return base.Update();
        }
    }

    [Table("SALES_ORDER", "ORDER_NUMBER")] public class SopRecord : SalesOrderRecord { }
    [Table("SALES_ORDER", "ORDER_NUMBER")] public class SopData : SalesOrderRecord { }
    [Table("SOP_ITEM", "ITEM_NUMBER")] public class SopItem : ItemLine { }
    [Table("PURCHASE_ORDER", "ORDER_NUMBER")] public class PopRecord : LinkedRecord<PopItem> { }
    [Table("PURCHASE_ORDER", "ORDER_NUMBER")] public class PopData : LinkedRecord<PopItem> { }
    [Table("POP_ITEM", "ITEM_NUMBER")] public class PopItem : ItemLine { }
    /// <summary>
    /// The audit trail keeps a transaction's TYPE as its two-letter code (SI, SC, ...), as Sage's
    /// ODBC driver shows it; the data objects give and take its number (TransType).
    /// </summary>
    internal static class AuditType
    {
        private static readonly string[] Codes = { "", "SI", "SC", "SR", "SA", "SD", "PI", "PC", "PP", "PA", "PD", "BP", "BR", "CP", "CR", "JD", "JC", "VP", "VR", "", "", "", "", "", "SP", "PR" };

        public static object ToStore(string field, object value)
        {
            if (field == "PAID_FLAG" && value != null && !(value is string))
            {
                return Convert.ToInt32(value) != 0 ? "Y" : "N";
            }
            int type;
            return field == "TYPE" && value != null && int.TryParse(Convert.ToString(value), out type) && type > 0 && type < Codes.Length ? Codes[type] : value;
        }

        public static object FromStore(string field, object value)
        {
            int type = field == "TYPE" ? Array.IndexOf(Codes, Convert.ToString(value)) : -1;
            return type > 0 ? (object)type : value;
        }
    }

    [Table("AUDIT_HEADER", "HEADER_NUMBER")]
    public class HeaderData : LinkedRecord<SplitData>
    {
        internal override object ToStore(string field, object value) { return AuditType.ToStore(field, value); }
        internal override object FromStore(string field, object value) { return AuditType.FromStore(field, value); }
    }

    [Table("AUDIT_SPLIT", "TRAN_NUMBER")]
    public class SplitData : ItemLine
    {
        internal override object ToStore(string field, object value) { return AuditType.ToStore(field, value); }
        internal override object FromStore(string field, object value) { return AuditType.FromStore(field, value); }
    }
}

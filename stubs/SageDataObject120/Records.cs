// Stands in for the record and data object classes of the Sage 50 (UK) Data Objects COM library
// (SageDataObject120), each on the company store table that Sage's ODBC driver gives the same records.
namespace SageDataObject120
{
    [Table("SALES_LEDGER", "ACCOUNT_REF")] public class SalesRecord : SDOObject { }
    [Table("SALES_LEDGER", "ACCOUNT_REF")] public class SalesData : SDOObject { }
    [Table("SALES_DEL_ADDR", "ACCOUNT_REF")] public class SalesDeliveryRecord : SDOObject { }
    [Table("SALES_DEL_ADDR", "ACCOUNT_REF")] public class CustomerAddress : SDOObject { }
    [Table("PURCHASE_LEDGER", "ACCOUNT_REF")] public class PurchaseRecord : SDOObject { }
    [Table("PURCHASE_LEDGER", "ACCOUNT_REF")] public class PurchaseData : SDOObject { }
    [Table("PURCHASE_DEL_ADDR", "ACCOUNT_REF")] public class SupplierAddress : SDOObject { }
    [Table("STOCK", "STOCK_CODE")] public class StockRecord : SDOObject { }
    [Table("NOMINAL_LEDGER", "ACCOUNT_REF")] public class NominalRecord : SDOObject { }
    [Table("BANK", "ACCOUNT_REF")] public class BankRecord : SDOObject { }
    [Table("COMPANY", "NAME")] public class SetupData : SDOObject { }
    [Table("CONTROL", "RECORD_NUMBER")] public class ControlData : SDOObject { }
    [Table("CURRENCY", "NUMBER")] public class CurrencyData : SDOObject { }
    [Table("COUNTRY_CODE", "CODE")] public class CountryCodeData : SDOObject { }
    [Table("COUNTRY_CODE", "CODE")] public class CountryCodeRecord : SDOObject { }
    [Table("DEPARTMENT", "NUMBER")] public class DepartmentData : SDOObject { }
    [Table("COURIER", "NUMBER")] public class CourierWWWData : SDOObject { }
    [Table("CHARITY_FUND", "REFERENCE")] public class CharityFund : SDOObject { }
    [Table("PRICE_LIST", "REFERENCE")] public class PriceListRecord : SDOObject { }
    [Table("PRICE", "STOCK_CODE")] public class PriceRecord : SDOObject { }
    [Table("DOCUMENT_LINK", "RECORD_NUMBER")] public class DocumentLink : SDOObject { }
    [Table("PROJECT", "REFERENCE")] public class Project : SDOObject { }
    [Table("PROJECT_COST_CODE", "REFERENCE")] public class ProjectCostCode : SDOObject { }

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
    [Table("INVOICE_ITEM", "ITEM_NUMBER")] public class InvoiceItem : SDOObject { }
    [Table("SALES_ORDER", "ORDER_NUMBER")] public class SopRecord : LinkedRecord<SopItem> { }
    [Table("SALES_ORDER", "ORDER_NUMBER")] public class SopData : LinkedRecord<SopItem> { }
    [Table("SOP_ITEM", "ITEM_NUMBER")] public class SopItem : SDOObject { }
    [Table("PURCHASE_ORDER", "ORDER_NUMBER")] public class PopRecord : LinkedRecord<PopItem> { }
    [Table("PURCHASE_ORDER", "ORDER_NUMBER")] public class PopData : LinkedRecord<PopItem> { }
    [Table("POP_ITEM", "ITEM_NUMBER")] public class PopItem : SDOObject { }
    [Table("AUDIT_HEADER", "HEADER_NUMBER")] public class HeaderData : LinkedRecord<SplitData> { }
    [Table("AUDIT_SPLIT", "TRAN_NUMBER")] public class SplitData : SDOObject { }
}

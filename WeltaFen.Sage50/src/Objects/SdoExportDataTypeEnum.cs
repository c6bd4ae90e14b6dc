/*
 * Each export data type carries a record name in Description and a key field name in UniqueId.
 */
using System.ComponentModel;
using WeltaFen.Sage50.Objects.Attributes;

namespace WeltaFen.Sage50.Objects {
    public enum SdoExportDataTypeEnum {
        [UniqueId("ACCOUNT_REF")]
        [Description("SalesRecord")]
        Customer,
        [UniqueId("INVOICE_NUMBER")]
        [Description("InvoiceRecord")]
        Invoice,
        [UniqueId("STOCK_CODE")]
        [Description("StockRecord")]
        Product,
        [UniqueId("ORDER_NUMBER")]
        [Description("POPRecord")]
        PurchaseOrder,
        /// <summary>
        /// Purchase and sales orders share ORDER_NUMBER, so only Description tells them apart.
        /// </summary>
        [UniqueId("ORDER_NUMBER")]
        [Description("SOPRecord")]
        SalesOrder
    }
}

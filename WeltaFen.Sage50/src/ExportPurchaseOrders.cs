/*
 * Exports Sage 50 purchase orders by running one joined ODBC query over order headers, their line
 * items, the supplier ledger and the currency table, then folding the resulting rows back into one
 * PurchaseOrder per order number. Configure builds the modified-date filter and the column list;
 * which amount columns are selected depends on UseBaseCurrency, and the analysis columns depend on
 * the company's major version. ProcessRow is called for each row in order-number then item-number
 * order. It calls SerializeRecord and reads a new header whenever the order number changes, and
 * appends each new line item to the current record. The _record field and CachedItemID carry state
 * from one row to the next, so rows of one order must arrive together.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Odbc;
using System.Linq;
using System.Xml.Serialization;
using WeltaFen.Objects;
using WeltaFen.Sage50.Helpers;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using static Quaberia.Core.RunTime;
using Quaberia.Database.SqlBuilder;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;
using Quaberia.Sage.Sage50;

namespace WeltaFen.Sage50
{
    [Serializable, Task("Export Purchase Orders", "Workflow"), HelpLink("sage-50-uk/export-purchase-orders.html")]
    public class ExportPurchaseOrders : BaseExportTask<PurchaseOrder>
    {
        /// <summary>
        /// If all values should be exported in the Sage base currency or if they should use the account currency.
        /// </summary>
        [Category("Export Settings"), DisplayName("Use Base Currency"), Description("If all values should be exported in the Sage base currency or if they should use the account currency.")]
        public bool UseBaseCurrency { get; set; }

        /// <summary>
        /// The cached ID of the record.
        /// </summary>
        [XmlIgnore]
        private string CachedItemID { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportPurchaseOrders" /> class.
        /// </summary>
        public ExportPurchaseOrders() : base("PurchaseOrders", "purchase_orders", "PURCHASE_ORDER.ORDER_NUMBER")
        {
            Name = "Export Purchase Orders";
            // Configure selects only one set of item price, net and tax columns based on this
            // flag, and ReadPurchaseOrderItem reads by the same flag, so it must not change
            // between Configure and row processing.
            UseBaseCurrency = true;
        }

        /// <summary>
        /// Configures this instance.
        /// </summary>
        protected override void Configure()
        {
            // Cleared so that an item key left over from an earlier run cannot match the first row
            // of this run and cause its item to be skipped.
            CachedItemID = null;
            // An order counts as modified when either its header or any of its items has a modify
            // date on or after ExportSettings.DateTimeModified; the item test is an OR sub-clause
            // of the header test.
            _modifiedWhere = new List<WhereClause>
            {
                new WhereClause
                {
                    Where =
                    {
                        new Where { FieldName = "PURCHASE_ORDER.RECORD_MODIFY_DATE", Comparison = ComparisonEnum.GreaterOrEquals, LiteralValue = false, Value = ExportSettings.DateTimeModified, SubClauses = { 
                            new SubWhere { LogicOperator = Quaberia.Database.SqlBuilder.Enums.LogicOperatorEnum.Or, FieldName =  "POP_ITEM.RECORD_MODIFY_DATE", Comparison = ComparisonEnum.GreaterOrEquals, LiteralValue = false, Value = ExportSettings.DateTimeModified}
                        }},
                    }
                }
            };

            // Column names here must match the unqualified names the read methods use, for example
            // CURRENCY.CODE is read back as "CODE" and PURCHASE_ORDER.ORDER_NUMBER as
            // "ORDER_NUMBER".
            _selectQuery = new SelectQuery();
            _selectQuery.Columns.Add("PURCHASE_ORDER.ORDER_NUMBER");
            _selectQuery.Columns.Add("PURCHASE_ORDER.RECORD_MODIFY_DATE");
            _selectQuery.Columns.Add("PURCHASE_ORDER.CURRENCY");
            _selectQuery.Columns.Add("PURCHASE_ORDER.SUPP_ORDER_NUMBER");
            _selectQuery.Columns.Add("PURCHASE_ORDER.ORDER_DATE");
            _selectQuery.Columns.Add("PURCHASE_ORDER.FOREIGN_RATE");
            _selectQuery.Columns.Add("PURCHASE_ORDER.NOTES_1");
            _selectQuery.Columns.Add("PURCHASE_ORDER.NOTES_2");
            _selectQuery.Columns.Add("PURCHASE_ORDER.NOTES_3");

            _selectQuery.Columns.Add("PURCHASE_ORDER.DELIVERY_DATE");
            _selectQuery.Columns.Add("PURCHASE_ORDER.REFERENCE");
            _selectQuery.Columns.Add("PURCHASE_ORDER.NAME");
            _selectQuery.Columns.Add("PURCHASE_ORDER.CONTACT_NAME");
            _selectQuery.Columns.Add("PURCHASE_ORDER.ADDRESS_1");
            _selectQuery.Columns.Add("PURCHASE_ORDER.ADDRESS_2");
            _selectQuery.Columns.Add("PURCHASE_ORDER.ADDRESS_3");
            _selectQuery.Columns.Add("PURCHASE_ORDER.ADDRESS_4");
            _selectQuery.Columns.Add("PURCHASE_ORDER.ADDRESS_5");
            _selectQuery.Columns.Add("PURCHASE_ORDER.SUPP_TEL_NUMBER");
            _selectQuery.Columns.Add("PURCHASE_ORDER.DEL_NAME");
            _selectQuery.Columns.Add("PURCHASE_ORDER.DEL_ADDRESS_1");
            _selectQuery.Columns.Add("PURCHASE_ORDER.DEL_ADDRESS_2");
            _selectQuery.Columns.Add("PURCHASE_ORDER.DEL_ADDRESS_3");
            _selectQuery.Columns.Add("PURCHASE_ORDER.DEL_ADDRESS_4");
            _selectQuery.Columns.Add("PURCHASE_ORDER.DEL_ADDRESS_5");
            _selectQuery.Columns.Add("PURCHASE_ORDER.CARR_DEPT_NUMBER");
            _selectQuery.Columns.Add("PURCHASE_ORDER.CARR_NOM_CODE");
            _selectQuery.Columns.Add("PURCHASE_ORDER.CARR_TAX_CODE");

            // Carriage amounts are selected in both base and foreign form; ReadPurchaseOrder picks
            // one pair per row from UseBaseCurrency.
            _selectQuery.Columns.Add("PURCHASE_ORDER.CARR_NET");
            _selectQuery.Columns.Add("PURCHASE_ORDER.FOREIGN_CARR_NET");
            _selectQuery.Columns.Add("PURCHASE_ORDER.CARR_TAX");
            _selectQuery.Columns.Add("PURCHASE_ORDER.FOREIGN_CARR_TAX");

            _selectQuery.Columns.Add("PURCHASE_ORDER.COURIER_NUMBER");
            _selectQuery.Columns.Add("PURCHASE_ORDER.COURIER_NAME");
            _selectQuery.Columns.Add("PURCHASE_ORDER.CONSIGNMENT");
            _selectQuery.Columns.Add("PURCHASE_ORDER.TAKEN_BY");
            // Invoice totals are likewise selected in both currencies and chosen when each header
            // is read.
            _selectQuery.Columns.Add("PURCHASE_ORDER.INVOICE_NET");
            _selectQuery.Columns.Add("PURCHASE_ORDER.FOREIGN_INVOICE_NET");
            _selectQuery.Columns.Add("PURCHASE_ORDER.INVOICE_TAX");
            _selectQuery.Columns.Add("PURCHASE_ORDER.FOREIGN_INVOICE_TAX");
            _selectQuery.Columns.Add("PURCHASE_ORDER.INVOICE_GROSS");
            _selectQuery.Columns.Add("PURCHASE_ORDER.FOREIGN_INVOICE_GROSS");
            // The analysis columns are only selected from major version 22; ReadPurchaseOrder
            // tests the same condition before reading them, so the two checks must stay in step.
            if (Company.MajorVersion >= 22)
            {
                _selectQuery.Columns.Add("PURCHASE_ORDER.ANALYSIS_1");
                _selectQuery.Columns.Add("PURCHASE_ORDER.ANALYSIS_2");
                _selectQuery.Columns.Add("PURCHASE_ORDER.ANALYSIS_3");
            }
            // Because POP_ITEM is left-joined, these item columns are null on the row of an order
            // that has no items.
            _selectQuery.Columns.Add("POP_ITEM.STOCK_CODE");
            _selectQuery.Columns.Add("POP_ITEM.ITEM_NUMBER");
            _selectQuery.Columns.Add("POP_ITEM.DESCRIPTION");
            _selectQuery.Columns.Add("POP_ITEM.COMMENT_1");
            _selectQuery.Columns.Add("POP_ITEM.COMMENT_2");
            _selectQuery.Columns.Add("POP_ITEM.NOMINAL_CODE");
            _selectQuery.Columns.Add("POP_ITEM.DEPT_NUMBER");
            _selectQuery.Columns.Add("POP_ITEM.QTY_ORDER");
            _selectQuery.Columns.Add("POP_ITEM.JOB_NUMBER");
            _selectQuery.Columns.Add("POP_ITEM.TAX_CODE_ID");
            _selectQuery.Columns.Add("POP_ITEM.TAX_RATE");
            _selectQuery.Columns.Add("POP_ITEM.DISCOUNT_AMOUNT");
            _selectQuery.Columns.Add("POP_ITEM.DISCOUNT_RATE");
            _selectQuery.Columns.Add("POP_ITEM.UNIT_OF_SALE");
            // Unlike the header amounts, item amounts are selected in only one currency, matching
            // the choice made in ReadPurchaseOrderItem.
            if (UseBaseCurrency)
            {
                _selectQuery.Columns.Add("POP_ITEM.UNIT_PRICE");
                _selectQuery.Columns.Add("POP_ITEM.NET_AMOUNT");
                _selectQuery.Columns.Add("POP_ITEM.TAX_AMOUNT");
            }
            else
            {
                _selectQuery.Columns.Add("POP_ITEM.FOREIGN_UNIT_PRICE");
                _selectQuery.Columns.Add("POP_ITEM.FOREIGN_NET_AMOUNT");
                _selectQuery.Columns.Add("POP_ITEM.FOREIGN_TAX_AMOUNT");
            }
            _selectQuery.Columns.Add("POP_ITEM.TEXT");
            _selectQuery.Columns.Add("POP_ITEM.SERVICE_FLAG");
            _selectQuery.Columns.Add("POP_ITEM.QTY_ALLOCATED");
            _selectQuery.Columns.Add("POP_ITEM.QTY_DELIVERED");
            _selectQuery.Columns.Add("POP_ITEM.DUE_DATE");
            // Aliased so it does not share the name RECORD_MODIFY_DATE with the header column;
            // GetModifiedDate reads both under their distinct names.
            _selectQuery.Columns.Add("POP_ITEM.RECORD_MODIFY_DATE AS ITEM_RECORD_MODIFY_DATE");


            _selectQuery.Columns.Add("PURCHASE_LEDGER.ACCOUNT_REF");
            _selectQuery.Columns.Add("PURCHASE_LEDGER.E_MAIL");
            // The currency code comes from the CURRENCY table, looked up by the numeric
            // PURCHASE_ORDER.CURRENCY.
            _selectQuery.Columns.Add("CURRENCY.CODE");

            _selectQuery.Tables.Add("PURCHASE_ORDER");
            // Left joins keep orders that have no items, no matching supplier or no currency row;
            // the item join repeats the header columns once per item.
            _selectQuery.Joins.Add(new Join { JoinType = JoinTypeEnum.LeftJoin, ToTable = "POP_ITEM", ToColumn = "ORDER_NUMBER", Comparison = ComparisonEnum.Equals, FromTable = "PURCHASE_ORDER", FromColumn = "ORDER_NUMBER" });
            _selectQuery.Joins.Add(new Join { JoinType = JoinTypeEnum.LeftJoin, ToTable = "PURCHASE_LEDGER", ToColumn = "ACCOUNT_REF", Comparison = ComparisonEnum.Equals, FromTable = "PURCHASE_ORDER", FromColumn = "ACCOUNT_REF" });
            _selectQuery.Joins.Add(new Join { JoinType = JoinTypeEnum.LeftJoin, ToTable = "CURRENCY", ToColumn = "NUMBER", Comparison = ComparisonEnum.Equals, FromTable = "PURCHASE_ORDER", FromColumn = "CURRENCY" });

            // ProcessRow depends on this ordering: all rows of one order are consecutive, so a
            // change of order number marks the end of the previous order, and items are added in
            // item-number order.
            _selectQuery.OrderBy.Add(new OrderBy { FieldName = "PURCHASE_ORDER.ORDER_NUMBER", SortOrder = SortingEnum.Ascending });
            _selectQuery.OrderBy.Add(new OrderBy { FieldName = "POP_ITEM.ITEM_NUMBER", SortOrder = SortingEnum.Ascending });

            // Registers which tables hold custom fields for PurchaseOrder and for Item;
            // ReadPurchaseOrder and ReadPurchaseOrderItem later ask for the custom field
            // collection of each type.
            this.RegisterConnectObjectCustomFieldTables<PurchaseOrder>(new string[] { "PURCHASE_ORDER", "PURCHASE_LEDGER" });
            this.RegisterConnectObjectCustomFieldTables<Item>(new string[] { "POP_ITEM" });
        }

        /// <summary>
        /// Processes the row.
        /// </summary>
        /// <param name="row">The row.</param>
        protected override void ProcessRow(OdbcDataReader row)
        {
            var purchaseOrderNumber = row.GetString("ORDER_NUMBER");
            // Composite key for the current item, for example order "1001" with item number "3"
            // gives "1001-3", so equal item numbers in different orders do not collide.
            var purchaseOrderItemNumber = purchaseOrderNumber + "-" + row.GetString("ITEM_NUMBER");

            // Starts a new record on the first row or when the order number changes;
            // SerializeRecord is called before the header is replaced, including on the first row
            // when _record is still null.
            if (_record == null || (_record != null && !_record.PurchaseOrderNumber.Equals(purchaseOrderNumber)))
            {
                // We should probably save here as the record has changed.
                SerializeRecord();
                // Header fields are read from the first row of each order only; later rows of the
                // same order repeat them and are used only for their item columns.
                _record = ReadPurchaseOrder(row);
            }

            // Adds an item only when its key differs from the last one added, so consecutive rows
            // with the same order and item number produce one item.
            if (purchaseOrderItemNumber != CachedItemID)
            {
                _record.PurchaseOrderItems.Add(ReadPurchaseOrderItem(row));
                CachedItemID = purchaseOrderItemNumber;
            }
        }

        /// <summary>
        /// Reads the purchase order from an ODBC row.
        /// </summary>
        /// <param name="row">The row.</param>
        private PurchaseOrder ReadPurchaseOrder(OdbcDataReader row)
        {
            var record = new PurchaseOrder();
            // Any failure while reading the header is logged and rethrown, so a partly filled
            // order is not exported.
            try
            {
                // The order number serves as both unique ID and purchase order number; Id comes
                // from Truth.GetExternalId given that number and Parent.Id, and SupplierId is
                // looked up the same way from the account reference with a Supplier instance.
                record.UniqueId = GetUniqueId(row);
                record.PurchaseOrderNumber = record.UniqueId;
                record.Id = Truth.GetExternalId(record, record.PurchaseOrderNumber, Parent.Id);
                record.AccountReference = row.GetString("ACCOUNT_REF");
                record.SupplierId = Truth.GetExternalId(new Supplier(), record.AccountReference, Parent.Id);
                record.Currency = row.GetString("CODE");
                record.SupplierOrderNumber = row.GetString("SUPP_ORDER_NUMBER");
                record.PurchaseOrderDate = row.GetNullableDateTime("ORDER_DATE");
                record.ForeignRate = row.GetDouble("FOREIGN_RATE");
                record.Notes1 = row.GetString("NOTES_1");
                record.Notes2 = row.GetString("NOTES_2");
                record.Notes3 = row.GetString("NOTES_3");
                record.PurchaseOrderRequestedDate = row.GetNullableDateTime("DELIVERY_DATE");
                record.Reference = row.GetString("REFERENCE");
                record.Courier = row.GetSByte("COURIER_NUMBER");
                record.CourierName = row.GetString("COURIER_NAME");
                if (Company.MajorVersion >= 22)
                {
                    record.Custom1 = row.GetString("ANALYSIS_1");
                    record.Custom2 = row.GetString("ANALYSIS_2");
                    record.Custom3 = row.GetString("ANALYSIS_3");
                }

                // Create the address.
                var address = new Contact();
                // The five Sage address lines map to line one, line two, town, county and
                // postcode; Address3, Country, Email, Fax and Mobile have no source column and are
                // set to empty strings.
                address.Address1 = row.GetString("ADDRESS_1");
                address.Address2 = row.GetString("ADDRESS_2");
                address.Address3 = "";
                address.Town = row.GetString("ADDRESS_3");
                address.County = row.GetString("ADDRESS_4");
                address.Country = "";
                address.Postcode= row.GetString("ADDRESS_5");
                address.Company = row.GetString("NAME");
                address.Email = "";
                address.Fax = "";
                address.Mobile = "";
                address.Telephone = row.GetString("SUPP_TEL_NUMBER");
                address.FullName = row.GetString("CONTACT_NAME");
                address.SetCompany(address.Company, address.FullName);

                record.PurchaseOrderAddress = address;

                // The delivery contact reuses the supplier telephone and has no FullName assigned
                // before it is passed to SetCompany.
                var deliveryAddress = new Contact();
                deliveryAddress.Address1 = row.GetString("DEL_ADDRESS_1");
                deliveryAddress.Address2 = row.GetString("DEL_ADDRESS_2");
                deliveryAddress.Address3 = "";
                deliveryAddress.Town = row.GetString("DEL_ADDRESS_3");
                deliveryAddress.County = row.GetString("DEL_ADDRESS_4");
                deliveryAddress.Country = "";
                deliveryAddress.Postcode = row.GetString("DEL_ADDRESS_5");
                deliveryAddress.Company = row.GetString("DEL_NAME");
                deliveryAddress.Email = "";
                deliveryAddress.Fax = "";
                deliveryAddress.Mobile = "";
                deliveryAddress.Telephone = row.GetString("SUPP_TEL_NUMBER");
                deliveryAddress.SetCompany(deliveryAddress.Company, deliveryAddress.FullName);

                record.PurchaseOrderDeliveryAddress = deliveryAddress;

                // Create the carriage;
                record.Carriage.Department = row.GetString("CARR_DEPT_NUMBER");
                record.Carriage.NominalCode = row.GetString("CARR_NOM_CODE");
                int carTaxCode = 0;
                // The first character of the tax code is dropped before parsing, so a code such as
                // "T1" gives 1. If the code is empty or the remaining text is not a number, TryParse
                // leaves the tax code at 0 rather than throwing.
                var carrTaxCode = row.GetString("CARR_TAX_CODE");
                Int32.TryParse(string.IsNullOrEmpty(carrTaxCode) ? string.Empty : carrTaxCode.Remove(0, 1), out carTaxCode);
                record.Carriage.TaxCode = carTaxCode;
                // Carriage is treated as a single line, so unit price and total net get the same
                // value, taken from base or foreign columns by UseBaseCurrency.
                record.Carriage.UnitPrice = record.Carriage.TotalNet = (UseBaseCurrency ? row.GetDouble("CARR_NET") : row.GetDouble("FOREIGN_CARR_NET"));
                record.Carriage.TotalTax = (UseBaseCurrency ? row.GetDouble("CARR_TAX") : row.GetDouble("FOREIGN_CARR_TAX"));

                record.ConsignmentNo = row.GetString("CONSIGNMENT");
                record.TakenBy = row.GetString("TAKEN_BY");
                // With UseBaseCurrency false, the FOREIGN_INVOICE columns are used for net, tax
                // and gross instead of the base ones.
                record.TotalNet = (UseBaseCurrency ? row.GetDouble("INVOICE_NET") : row.GetDouble("FOREIGN_INVOICE_NET"));
                record.TotalTax = (UseBaseCurrency ? row.GetDouble("INVOICE_TAX") : row.GetDouble("FOREIGN_INVOICE_TAX"));
                record.TotalGross = (UseBaseCurrency ? row.GetDouble("INVOICE_GROSS") : row.GetDouble("FOREIGN_INVOICE_GROSS"));

                record.CustomFields = GetCustomFieldCollectionForConnectObject(record);
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                throw;
            }


            return record;
        }

        /// <summary>
        /// Reads the Purchase Order item from an ODBC row.
        /// </summary>
        /// <param name="row">The row.</param>
        private Item ReadPurchaseOrderItem(OdbcDataReader row)
        {
            var item = new Item();
            // COMMENT_1 feeds Description and the Sage DESCRIPTION column feeds Name.
            item.Description = row.GetString("COMMENT_1");
            item.Comments = row.GetString("COMMENT_2");
            item.Name = row.GetString("DESCRIPTION");
            item.NominalCode = row.GetString("NOMINAL_CODE");
            item.Department = row.GetString("DEPT_NUMBER");
            item.UnitPrice = (UseBaseCurrency ? row.GetDouble("UNIT_PRICE") : row.GetDouble("FOREIGN_UNIT_PRICE"));
            item.QtyOrdered = row.GetDouble("QTY_ORDER");
            item.Reference = row.GetString("JOB_NUMBER");
            item.Sku = row.GetString("STOCK_CODE");
            // An item with stock code "M" always gets tax code 0; every other item takes
            // TAX_CODE_ID.
            item.TaxCode = (item.Sku == "M") ? 0 : row.GetInt("TAX_CODE_ID");
            item.TaxRate = row.GetDouble("TAX_RATE");
            item.TotalNet = (UseBaseCurrency ? row.GetDouble("NET_AMOUNT") : row.GetDouble("FOREIGN_NET_AMOUNT"));
            item.TotalTax = (UseBaseCurrency ? row.GetDouble("TAX_AMOUNT") : row.GetDouble("FOREIGN_TAX_AMOUNT"));
            item.UnitDiscountPercentage = row.GetDouble("DISCOUNT_RATE");
            // Turns the line discount into a per-unit amount by dividing by quantity ordered,
            // using 1 when the quantity is zero, negative or null. For example a discount of 12.00
            // on 4 units gives 3.00, and on 0 units stays 12.00. The division is done in decimal
            // and converted back to double.
            item.UnitDiscountAmount = (double)((decimal)(row.GetDecimal("DISCOUNT_AMOUNT"))/(decimal)((item.QtyOrdered > 0) ? item.QtyOrdered.Value : 1));
            item.UnitOfSale = row.GetString("UNIT_OF_SALE");
            item.Text = row.GetString("TEXT");
            // The item type is looked up from the stock code through ProductHelper against
            // Company.Workspace.
            item.Type = ProductHelper.GetStockItemType(Company.Workspace, item.Sku);
            // Allocated and delivered quantities are read as integers, while QtyOrdered is a
            // double.
            item.QtyAllocated = row.GetInt("QTY_ALLOCATED");
            item.QtyDespatched = row.GetInt("QTY_DELIVERED");
            item.RequestedDeliveryDate = row.GetNullableDateTime("DUE_DATE");
            // "Complete" only when the delivered quantity equals the ordered quantity exactly; for
            // example 10 ordered and 10 delivered is Complete, 7 delivered is Live, and
            // over-delivery also gives Live.
            item.Status = (item.QtyDespatched == item.QtyOrdered ? "Complete" : "Live");
            item.CustomFields = GetCustomFieldCollectionForConnectObject(item);
            return item;
        }
        /// <summary>
        /// Gets the unique identifier.
        /// </summary>
        /// <param name="row">The row.</param>
        protected override string GetUniqueId(OdbcDataReader row)
        {
            // The order number alone is the unique ID, so every item row of an order yields the
            // same ID.
            return row.GetString("ORDER_NUMBER");
        }

        /// <summary>
        /// Gets the modified date of the record.
        /// Because we are joining each order will come through multiple times and we only need the latest modified date from either
        /// the order header or order items.
        /// </summary>
        /// <param name="row">The row.</param>
        protected override DateTime GetModifiedDate(OdbcDataReader row)
        {
            // A null date becomes DateTime.MinValue, so an order with no items, whose item date is
            // null, reports its header date.
            var orderDate = row.GetNullableDateTime("RECORD_MODIFY_DATE").GetValueOrDefault();
            var itemDate = row.GetNullableDateTime("ITEM_RECORD_MODIFY_DATE").GetValueOrDefault();
            // Returns the later of the two dates, and the header date on a tie, so an order whose
            // item was changed after its header reports the item's time.
            return orderDate >= itemDate ? orderDate : itemDate;
        }
    }
}

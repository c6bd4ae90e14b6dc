/*
 * Exports sales orders from a Sage 50 company over ODBC, one SalesOrder object per order with its
 * item lines and, when ExportDespatches is on, its despatch notes. Configure builds one flat query
 * that joins orders to their items, customer ledger, currency and optional despatch lines,
 * filtered on order or item modification time and sorted so rows for one order arrive together.
 * ProcessRow is then called once per row and folds consecutive rows into the current order held in
 * the inherited _record, calling SerializeRecord before it starts a new order. _cachedItem and
 * _cachedItemID carry the last item across rows, so Configure must run before the first ProcessRow
 * call to clear them.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using WeltaFen.Objects;
using WeltaFen.Sage50.Helpers;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using static Quaberia.Core.RunTime;
using Quaberia.Database.SqlBuilder;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;

namespace WeltaFen.Sage50
{
    [Serializable]
	[Task("Export Sales Orders", "Workflow")]
	[HelpLink("sage-50-uk/export-sales-orders.html")]
	public class ExportSalesOrders : BaseExportTask<SalesOrder>
	{
		/// <summary>
		/// The item created for the most recent distinct item key. Later rows for the same item
		/// reuse it, and its custom fields grow on every row that belongs to it.
		/// </summary>
		private Item _cachedItem;

		/// <summary>
		/// Chooses between the base-currency columns and the FOREIGN_ columns for prices, line
		/// totals, carriage, net value discount and order totals. The constructor sets it to true.
		/// </summary>
		[System.ComponentModel.Category("Export Settings")]
		[System.ComponentModel.DisplayName("Use Base Currency")]
		[System.ComponentModel.Description("If all values should be exported in the Sage base currency or if they should use the account currency.")]
		public bool UseBaseCurrency { get; set; }

        /// <summary>
        /// Adds the GDN_ITEM join, its columns and its sort keys in Configure, and turns on the
        /// despatch-note handling in ProcessRow.
        /// </summary>
        [System.ComponentModel.Category("Export Settings")]
        [System.ComponentModel.DisplayName("Export Despatches")]
        [System.ComponentModel.Description("Export all related despatch notes for each sales order.")]
        public bool ExportDespatches { get; set; }

		/// <summary>
		/// The query text is built later, in Configure, not here.
		/// </summary>
		public ExportSalesOrders()
			: base("SalesOrders", "sales_orders", "SALES_ORDER.ORDER_NUMBER")
		{
			this.Name = "Export Sales Orders";
			UseBaseCurrency = true;
		}

		// Cache Item ID to know when it is a new Item
		private string _cachedItemID = string.Empty;
		/// <summary>
		/// Rebuilds the filter and the query on each call, so later changes to ExportDespatches or
		/// to the company version apply on the next run. It also clears the row-to-row item cache.
		/// </summary>
		protected override void Configure()
		{
			// Reset cache
			_cachedItemID = null;

			// Selects an order when either the order header or any of its item rows was modified
			// at or after ExportSettings.DateTimeModified. A change to a single line therefore
			// exports the whole order.
			_modifiedWhere = new List<WhereClause>
			{
				new WhereClause
				{
					Where =
					{
						new Where
						{
							FieldName = "SALES_ORDER.RECORD_MODIFY_DATE",
							Comparison = ComparisonEnum.GreaterOrEquals,
							LiteralValue = false,
							Value = ExportSettings.DateTimeModified,
							SubClauses =
							{
								new SubWhere
								{
								    LogicOperator = LogicOperatorEnum.Or,
									FieldName = "SOP_ITEM.RECORD_MODIFY_DATE",
									Comparison = ComparisonEnum.GreaterOrEquals,
									LiteralValue = false,
									Value = ExportSettings.DateTimeModified
								}
							}
						}
					}
				}
			};

            // Columns that are read by name in ReadSalesOrder must be selected here. Each
            // version-gated read below needs the matching gated column.
            _selectQuery = new SelectQuery
            {
                Columns = new List<string>
                {
                    "SALES_ORDER.ORDER_NUMBER", "SALES_ORDER.RECORD_MODIFY_DATE", "SALES_ORDER.ACCOUNT_REF", "SALES_ORDER.CURRENCY",
                    "SALES_ORDER.CUST_ORDER_NUMBER", "SALES_ORDER.DESPATCH_DATE", "SALES_ORDER.DESPATCH_STATUS", "SALES_ORDER.FOREIGN_RATE",
                    "SALES_ORDER.NOTES_1", "SALES_ORDER.NOTES_2", "SALES_ORDER.NOTES_3", "SALES_ORDER.ORDER_DATE", "SALES_ORDER.ALLOCATED_STATUS",
                    "SALES_ORDER.ORDER_TYPE_CODE", "SALES_ORDER.ADDRESS_1", "SALES_ORDER.ADDRESS_2", "SALES_ORDER.ADDRESS_3", "SALES_ORDER.ADDRESS_4",
                    "SALES_ORDER.ADDRESS_5", "SALES_ORDER.NAME", "SALES_ORDER.CONTACT_NAME", "SALES_ORDER.CUST_TEL_NUMBER", "SALES_ORDER.DEL_ADDRESS_1",
                    "SALES_ORDER.DEL_ADDRESS_2", "SALES_ORDER.DEL_ADDRESS_3", "SALES_ORDER.DEL_ADDRESS_4", "SALES_ORDER.DEL_ADDRESS_5", "SALES_ORDER.DEL_NAME",
                    "SALES_ORDER.NET_VALUE_DISCOUNT_NET_BASE", "SALES_ORDER.NET_VALUE_DISCOUNT_NET", "SALES_ORDER.NET_VALUE_DISCOUNT_RATE", "SALES_ORDER.NET_VALUE_DISCOUNT_DESC",
                    "SALES_ORDER.NET_VALUE_DISCOUNT_COMMENT_1", "SALES_ORDER.NET_VALUE_DISCOUNT_COMMENT_2", "SALES_ORDER.SETTLEMENT_TOTAL", "SALES_ORDER.FOREIGN_SETTLEMENT_TOTAL",
                    "SALES_ORDER.SETTLEMENT_DISC_RATE", "SALES_ORDER.CARR_DEPT_NUMBER", "SALES_ORDER.CARR_NOM_CODE", "SALES_ORDER.CARR_TAX_CODE", "SALES_ORDER.CARR_NET",
                    "SALES_ORDER.FOREIGN_CARR_NET", "SALES_ORDER.CARR_TAX", "SALES_ORDER.FOREIGN_CARR_TAX", "SALES_ORDER.COURIER_NUMBER", "SALES_ORDER.COURIER_NAME",
                    "SALES_ORDER.GLOBAL_NOM_CODE", "SALES_ORDER.GLOBAL_TAX_CODE", "SALES_ORDER.GLOBAL_DETAILS", "SALES_ORDER.GLOBAL_DEPT_NUMBER",
                    "SALES_ORDER.PAYMENT_REF", "SALES_ORDER.BANK_REF", "SALES_ORDER.FOREIGN_AMOUNT_PREPAID", "SALES_ORDER.PAYMENT_TYPE", "SALES_ORDER.CONSIGNMENT",
                    "SALES_ORDER.TAKEN_BY", "SALES_ORDER.INVOICE_NET", "SALES_ORDER.FOREIGN_INVOICE_NET", "SALES_ORDER.INVOICE_TAX",
                    "SALES_ORDER.FOREIGN_INVOICE_TAX", "SALES_ORDER.INVOICE_GROSS", "SALES_ORDER.FOREIGN_INVOICE_GROSS"
                }
            };

            // Must match the same version check in ReadSalesOrder. Otherwise the reader asks for
            // ANALYSIS_ columns that the query did not select.
            if (this.Company.MajorVersion >= 22)
            {
                _selectQuery.Columns.Add("SALES_ORDER.ANALYSIS_1");
                _selectQuery.Columns.Add("SALES_ORDER.ANALYSIS_2");
                _selectQuery.Columns.Add("SALES_ORDER.ANALYSIS_3");
            }

            // The OSS columns are read under the same version check in ReadSalesOrder.
            if (this.Company.MajorVersion >= 28)
            {
                _selectQuery.Columns.Add("SALES_ORDER.OSS_COUNTRY_OF_VAT");
                _selectQuery.Columns.Add("SALES_ORDER.OSS_REPORTING_TYPE");
            }

            // The item modify date is aliased to ITEM_RECORD_MODIFY_DATE so that GetModifiedDate
            // can read it apart from the order's RECORD_MODIFY_DATE.
            _selectQuery.Columns = _selectQuery.Columns.Concat(new List<string>
            {
                "CURRENCY.CODE", "SOP_ITEM.ORDER_NUMBER", "SOP_ITEM.ITEM_NUMBER", "SOP_ITEM.RECORD_MODIFY_DATE AS ITEM_RECORD_MODIFY_DATE", "SOP_ITEM.COMMENT_1", "SOP_ITEM.COMMENT_2",
                "EXT_ORDER_REF", "SOP_ITEM.DESCRIPTION", "SOP_ITEM.NOMINAL_CODE", "SOP_ITEM.DEPT_NUMBER", "SOP_ITEM.QTY_ORDER", "SOP_ITEM.JOB_NUMBER", "SOP_ITEM.STOCK_CODE",
                "SOP_ITEM.TAX_CODE_ID", "SOP_ITEM.TAX_RATE", "SOP_ITEM.NET_AMOUNT", "SOP_ITEM.FOREIGN_NET_AMOUNT", "SOP_ITEM.TAX_AMOUNT", "SOP_ITEM.FOREIGN_TAX_AMOUNT", "SOP_ITEM.DISCOUNT_AMOUNT",
                "SOP_ITEM.FOREIGN_DISCOUNT_AMOUNT", "SOP_ITEM.DISCOUNT_RATE", "SOP_ITEM.UNIT_OF_SALE", "SOP_ITEM.FOREIGN_UNIT_PRICE",
                "SOP_ITEM.UNIT_PRICE", "SOP_ITEM.SERVICE_FLAG", "SOP_ITEM.QTY_ALLOCATED", "SOP_ITEM.QTY_DELIVERED", "SALES_LEDGER.ACCOUNT_REF",
                "SALES_LEDGER.E_MAIL", "SOP_ITEM.SERVICE_FLAG", "SOP_ITEM.QTY_ALLOCATED", "SOP_ITEM.QTY_DELIVERED"
            }).ToList();

			_selectQuery.Tables.Add("SALES_ORDER");

			// A left join keeps orders that have no item rows. Each item adds one row per order.
			_selectQuery.Joins.Add(new Join
			{
				JoinType = JoinTypeEnum.LeftJoin,
				ToTable = "SOP_ITEM",
				ToColumn = "ORDER_NUMBER",
				Comparison = ComparisonEnum.Equals,
				FromTable = "SALES_ORDER",
				FromColumn = "ORDER_NUMBER"
			});

			// Inner joins to the ledger and currency tables drop any order that has no matching
			// account or currency row.
			_selectQuery.Joins.Add(new Join
			{
				JoinType = JoinTypeEnum.InnerJoin,
				ToTable = "SALES_LEDGER",
				ToColumn = "ACCOUNT_REF",
				Comparison = ComparisonEnum.Equals,
				FromTable = "SALES_ORDER",
				FromColumn = "ACCOUNT_REF"
			});

			_selectQuery.Joins.Add(new Join
			{
				JoinType = JoinTypeEnum.InnerJoin,
				ToTable = "CURRENCY",
				ToColumn = "NUMBER",
				Comparison = ComparisonEnum.Equals,
				FromTable = "SALES_ORDER",
				FromColumn = "CURRENCY"
			});

			// ProcessRow only compares each row with the one before it, so this ordering is what
			// keeps all rows of an order, and of each item within it, next to each other.
			_selectQuery.OrderBy.Add(new OrderBy
			{
				FieldName = "SALES_ORDER.ORDER_NUMBER",
				SortOrder = SortingEnum.Ascending
			});

			_selectQuery.OrderBy.Add(new OrderBy
			{
				FieldName = "SOP_ITEM.ITEM_NUMBER",
				SortOrder = SortingEnum.Ascending
			});

            // The despatch join is on order number only, so each item row is repeated once per
            // despatch line of the order. For example, 3 items and 2 despatch lines give 6 rows.
            // The item cache and the duplicate checks in ProcessRow absorb this repetition.
            if (ExportDespatches)
            {
                _selectQuery.Columns.Add("GDN_ITEM.GDN_NUMBER");
                _selectQuery.Columns.Add("GDN_ITEM.ITEM_NUMBER AS GDN_ITEM_NUMBER");
                _selectQuery.Columns.Add("GDN_ITEM.STOCK_CODE AS GDN_STOCK_CODE");
                _selectQuery.Columns.Add("GDN_ITEM.QTY_DESPATCHED AS GDN_QTY_DESPATCHED");
                _selectQuery.Columns.Add("GDN_ITEM.DATE AS GDN_DESPATCH_DATE");
                _selectQuery.Columns.Add("GDN_ITEM.CUSTOMER_GDN_NUMBER");

                _selectQuery.Joins.Add(new Join
                {
                    JoinType = JoinTypeEnum.LeftJoin,
                    ToTable = "GDN_ITEM",
                    ToColumn = "ORDER_NUMBER",
                    Comparison = ComparisonEnum.Equals,
                    FromTable = "SALES_ORDER",
                    FromColumn = "ORDER_NUMBER"
                });

                // These sort keys come after the item keys, so rows for one item stay next to each
                // other and the last-item cache still works.
                _selectQuery.OrderBy.Add(new OrderBy
                {
                    FieldName = "GDN_ITEM.GDN_NUMBER",
                    SortOrder = SortingEnum.Ascending
                });

                _selectQuery.OrderBy.Add(new OrderBy
                {
                    FieldName = "GDN_ITEM.ITEM_NUMBER",
                    SortOrder = SortingEnum.Ascending
                });
            }

			// Links SalesOrder to the order, ledger and currency tables and Item to SOP_ITEM.
			// These are the two object types passed to GetCustomFieldCollectionForConnectObject
			// later.
			RegisterConnectObjectCustomFieldTables<SalesOrder>("SALES_ORDER", "SALES_LEDGER", "CURRENCY");
			RegisterConnectObjectCustomFieldTables<Item>("SOP_ITEM");

			_cachedItem = null;
			_cachedItemID = null;
		}

		/// <summary>
		/// Handles one joined row. It may start a new order, add a new item, add a despatch note or
		/// goods line, and always merges the item's custom fields.
		/// </summary>
		protected override void ProcessRow(OdbcDataReader row)
		{
			var salesOrderNumber = row.GetString("ORDER_NUMBER");
			// The key joins order and item numbers, for example "1001-3". An item number that
			// repeats in the next order therefore still counts as a new item.
			var itemNumber = salesOrderNumber + "-" + row.GetString("ITEM_NUMBER");

			// Also true on the very first row, when _record is still null, so SerializeRecord is
			// called before any order has been read.
			if (_record == null || (_record != null && !_record.SalesOrderNumber.Equals(salesOrderNumber)))
			{
				SerializeRecord();
                _record = ReadSalesOrder(row);
			}

			// This only compares with the previous row's key. It relies on the ORDER BY to keep
			// each item's repeated rows consecutive.
			if (itemNumber != _cachedItemID)
			{
                _cachedItem = ReadSalesOrderItem(row);
				_record.SalesOrderItems.Add(_cachedItem);
				_cachedItemID = itemNumber;
			}

            if (ExportDespatches)
            {
                var currentDespatchId = row.GetString("GDN_NUMBER");
                // An empty GDN_NUMBER marks a row where the left join found no despatch line for
                // the order.
                if (!string.IsNullOrEmpty(currentDespatchId))
                {
                    // Despatch notes are matched by number within the current order. The first row
                    // for a note creates it together with its first goods line.
                    var despatchNote = _record.DespatchNotes?.FirstOrDefault(item => item.GoodsDespatchNumber == currentDespatchId);
                    if (despatchNote == null)
                    {
                        despatchNote = ReadDespatchNote(row);
                        despatchNote.GoodsNotes.Add(ReadDespatchNoteItem(row));

                        _record.DespatchNotes.Add(despatchNote);
                    }

                    else
                    {
                        // The same despatch line comes back once for every item row of the order,
                        // so it is added only if its GDN_ITEM_NUMBER is not already on the note.
                        if (despatchNote.GoodsNotes?.FirstOrDefault(item => item.UniqueId == row.GetString("GDN_ITEM_NUMBER")) == null)
                        {
                            despatchNote.GoodsNotes.Add(ReadDespatchNoteItem(row));
                        }
                    }
                }
            }

            // This runs for every row, including repeated rows of an item already cached. On the
            // first row the collection is assigned, and on later rows it is appended to.
            if (_cachedItem.CustomFields == null)
            {
                _cachedItem.CustomFields = GetCustomFieldCollectionForConnectObject(_cachedItem);
            }

            else
            {
                _cachedItem.CustomFields.AddRange(GetCustomFieldCollectionForConnectObject(_cachedItem));
            }
		}

        /// <summary>
        /// Builds the note header from the aliased GDN columns. Its goods lines are added by
        /// ProcessRow.
        /// </summary>
        private DespatchNote ReadDespatchNote(OdbcDataReader row)
        {
            return new DespatchNote
            {
                GoodsDespatchNumber = row.GetString("GDN_NUMBER"),
                DespatchDate = row.GetNullableDateTime("GDN_DESPATCH_DATE"),
                CustomerRef = row.GetString("CUSTOMER_GDN_NUMBER")
            };
        }

        /// <summary>
        /// Reads one despatch line through the GDN_ aliases, which avoid clashing with the SOP_ITEM
        /// columns of the same names.
        /// </summary>
        private GoodsNote ReadDespatchNoteItem(OdbcDataReader row)
        {
            return new GoodsNote
            {
                UniqueId = row.GetString("GDN_ITEM_NUMBER"),
                Quantity = row.GetDouble("GDN_QTY_DESPATCHED"),
                Sku = row.GetString("GDN_STOCK_CODE")
            };
        }

        private Item ReadSalesOrderItem(OdbcDataReader row)
        {
            var item = new Item();
            // The two comments are always joined with a newline, even when one or both are empty.
            item.Comments = row.GetString("COMMENT_1") + Environment.NewLine + row.GetString("COMMENT_2");
            item.Description = "";
            item.Name = row.GetString("DESCRIPTION");
            item.NominalCode = row.GetString("NOMINAL_CODE");
            item.Department = row.GetString("DEPT_NUMBER");
            // UseBaseCurrency chooses the base or FOREIGN_ column, and the same choice applies to
            // the net and tax totals below.
            item.UnitPrice = (UseBaseCurrency ? row.GetDouble("UNIT_PRICE") : row.GetDouble("FOREIGN_UNIT_PRICE"));
            item.QtyOrdered = row.GetDouble("QTY_ORDER");
            item.Reference = row.GetString("JOB_NUMBER");
            item.SecondReference = row.GetString("EXT_ORDER_REF");
            item.Sku = row.GetString("STOCK_CODE");
            // A stock code of exactly "M" gets tax code 0 instead of the row's TAX_CODE_ID.
            item.TaxCode = (item.Sku != "M" ? row.GetInt("TAX_CODE_ID") : 0);
            item.TaxRate = row.GetDouble("TAX_RATE");
            item.TotalNet = (UseBaseCurrency ? row.GetDouble("NET_AMOUNT") : row.GetDouble("FOREIGN_NET_AMOUNT"));
            item.TotalTax = (UseBaseCurrency ? row.GetDouble("TAX_AMOUNT") : row.GetDouble("FOREIGN_TAX_AMOUNT"));
            item.UnitDiscountPercentage = row.GetDouble("DISCOUNT_RATE");
            // Converts the line discount into a per-unit amount. For example, 12.00 over 4 units
            // gives 3.00. A zero or negative quantity divides by 1, so the whole 12.00 is kept and
            // there is no division by zero.
            item.UnitDiscountAmount = (double)(row.GetDecimal("DISCOUNT_AMOUNT") / (decimal)(item.QtyOrdered > 0 ? item.QtyOrdered : 1));
            item.UnitOfSale = row.GetString("UNIT_OF_SALE");
            // The item type comes from a lookup against the company workspace by stock code, not
            // from this row.
            item.Type = ProductHelper.GetStockItemType(this.Company.Workspace, item.Sku);
            item.QtyAllocated = row.GetInt("QTY_ALLOCATED");
            item.QtyDespatched = row.GetInt("QTY_DELIVERED");
            // Uses an exact equality between the integer delivered quantity and the double ordered
            // quantity. For example, 5 ordered and 5 delivered gives "Complete", while 2.5 ordered
            // and 2 delivered stays "Live".
            item.Status = (item.QtyDespatched == item.QtyOrdered) ? "Complete" : "Live";

            return item;
		}

        /// <summary>
        /// Maps the order-level columns of the first row of an order. Later rows of the same order
        /// do not change these values.
        /// </summary>
        private SalesOrder ReadSalesOrder(OdbcDataReader row)
        {
            var record = new SalesOrder()
            {
                SalesOrderNumber = row.GetString("ORDER_NUMBER"),
                SalesOrderType = (SalesOrderType)row.GetInt("ORDER_TYPE_CODE"),
                UniqueId = row.GetString("ORDER_NUMBER"),
                AccountReference = row.GetString("ACCOUNT_REF")
            };

            // Both ids come from Truth.GetExternalId under the parent's id. The customer id is
            // looked up by account reference through a new, empty Customer.
            record.Id = Truth.GetExternalId(record, record.SalesOrderNumber, this.Parent.Id);
            record.CustomerId = Truth.GetExternalId(new Customer(), record.AccountReference, this.Parent.Id);
            record.Currency = row.GetString("CODE");
            record.CustomerOrderNumber = row.GetString("CUST_ORDER_NUMBER");
            record.DespatchDate = row.GetNullableDateTime("DESPATCH_DATE");
            record.DespatchStatus = row.GetString("DESPATCH_STATUS");
            record.ForeignRate = row.GetDouble("FOREIGN_RATE");
            record.Notes1 = row.GetString("NOTES_1");
            record.Notes2 = row.GetString("NOTES_2");
            record.Notes3 = row.GetString("NOTES_3");
            record.SalesOrderDate = row.GetNullableDateTime("ORDER_DATE");
            record.Courier = row.GetSByte("COURIER_NUMBER");
            record.CourierName = row.GetString("COURIER_NAME");

			var allocatedStatus = row.GetString("ALLOCATED_STATUS");
			// A despatch status of "Complete" wins. If it is not complete, an allocation status of
			// "Cancelled" gives "Cancelled", and anything else gives "Live".
			record.Status = record.DespatchStatus == "Complete" ? record.DespatchStatus : allocatedStatus != "Cancelled" ? "Live" : "Cancelled";

			#region Sales Order Address

			record.SalesOrderAddress.Address1 = row.GetString("ADDRESS_1");
			record.SalesOrderAddress.Address2 = row.GetString("ADDRESS_2");
			record.SalesOrderAddress.Address3 = "";
			record.SalesOrderAddress.Town = row.GetString("ADDRESS_3");
			record.SalesOrderAddress.County = row.GetString("ADDRESS_4");
			record.SalesOrderAddress.Country = "";
			record.SalesOrderAddress.Postcode = row.GetString("ADDRESS_5");

			record.SalesOrderAddress.Company = row.GetString("NAME");
			record.SalesOrderAddress.FullName = row.GetString("CONTACT_NAME");
			// The e-mail comes from the customer's ledger record and is used for both the invoice
			// and delivery addresses.
			record.SalesOrderAddress.Email = row.GetString("E_MAIL");
			record.SalesOrderAddress.Telephone = row.GetString("CUST_TEL_NUMBER");

			#endregion

			#region Sales Order Delivery Address

			record.SalesOrderDeliveryAddress.Address1 = row.GetString("DEL_ADDRESS_1");
			record.SalesOrderDeliveryAddress.Address2 = row.GetString("DEL_ADDRESS_2");
			record.SalesOrderDeliveryAddress.Address3 = "";
			record.SalesOrderDeliveryAddress.Town = row.GetString("DEL_ADDRESS_3");
			record.SalesOrderDeliveryAddress.County = row.GetString("DEL_ADDRESS_4");
			record.SalesOrderDeliveryAddress.Country = "";
			record.SalesOrderDeliveryAddress.Postcode = row.GetString("DEL_ADDRESS_5");

			record.SalesOrderDeliveryAddress.Company = row.GetString("DEL_NAME");
			record.SalesOrderDeliveryAddress.Email = row.GetString("E_MAIL");
			record.SalesOrderDeliveryAddress.Telephone = row.GetString("CUST_TEL_NUMBER");

			#endregion

            // Reads the columns added under the same version check in Configure.
            if (this.Company.MajorVersion >= 22)
            {
                record.Custom1 = row.GetString("ANALYSIS_1");
                record.Custom2 = row.GetString("ANALYSIS_2");
                record.Custom3 = row.GetString("ANALYSIS_3");
            }

            // The integer from the row is cast straight to the OSS enum.
            if (this.Company.MajorVersion >= 28)
		    {
		        record.OssReportType = (OssReportTypeEnum?)row.GetInt("OSS_REPORTING_TYPE");
		        record.OssCountryOfVat = row.GetString("OSS_COUNTRY_OF_VAT");
		    }

            // Only the discount amount depends on UseBaseCurrency. The rate and text fields below
            // have a single column each.
            record.NetValueDiscount = (UseBaseCurrency ? row.GetDouble("NET_VALUE_DISCOUNT_NET_BASE") : row.GetDouble("NET_VALUE_DISCOUNT_NET"));
            record.NetValueDiscountPercent = row.GetDouble("NET_VALUE_DISCOUNT_RATE");
            record.NetValueDiscountDescription = row.GetString("NET_VALUE_DISCOUNT_DESC");
            record.NetValueDiscountComment1 = row.GetString("NET_VALUE_DISCOUNT_COMMENT_1");
            record.NetValueDiscountComment2 = row.GetString("NET_VALUE_DISCOUNT_COMMENT_2");
			record.SettlementDiscount = row.GetDouble("SETTLEMENT_DISC_RATE");
			record.Carriage.Department = row.GetString("CARR_DEPT_NUMBER");
			record.Carriage.NominalCode = row.GetString("CARR_NOM_CODE");

			int taxrateint;
			var carrTaxCode = row.GetString("CARR_TAX_CODE");
			// Drops the first character of the carriage tax code and parses the rest. For example,
			// "T9" gives 9. An empty or one-character code, or text that does not parse, leaves
			// taxrateint at 0.
			int.TryParse(string.IsNullOrEmpty(carrTaxCode) ? string.Empty : carrTaxCode.Remove(0, 1), out taxrateint);
			record.Carriage.TaxCode = taxrateint;
			// The carriage net amount is used as both the unit price and the line total.
			record.Carriage.UnitPrice = record.Carriage.TotalNet = (UseBaseCurrency ? row.GetDouble("CARR_NET") : row.GetDouble("FOREIGN_CARR_NET"));
			record.Carriage.TotalTax = (UseBaseCurrency ? row.GetDouble("CARR_TAX") : row.GetDouble("FOREIGN_CARR_TAX"));
			record.GlobalNominalCode = row.GetString("GLOBAL_NOM_CODE");
			short globaltax;
			// Removes every "T" before parsing. If the parse fails, GlobalTaxCode is left at
			// whatever value the new SalesOrder started with.
			if (short.TryParse(row.GetString("GLOBAL_TAX_CODE").Replace("T", ""), out globaltax))
			{
				record.GlobalTaxCode = globaltax;
			}
			record.GlobalDetails = row.GetString("GLOBAL_DETAILS");
			record.GlobalDepartment = row.GetString("GLOBAL_DEPT_NUMBER");

			record.PaymentRef = row.GetString("PAYMENT_REF");
			record.BankAccount = row.GetString("BANK_REF");
			record.PaymentAmount = row.GetDouble("FOREIGN_AMOUNT_PREPAID");
			record.PaymentType = (TransactionType)row.GetInt("PAYMENT_TYPE");
			record.ConsignmentNo = row.GetString("CONSIGNMENT");
			record.TakenBy = row.GetString("TAKEN_BY");

			// The order totals follow the same base or foreign choice as the item lines.
			record.TotalNet = (UseBaseCurrency ? row.GetDouble("INVOICE_NET") : row.GetDouble("FOREIGN_INVOICE_NET"));
			record.TotalTax = (UseBaseCurrency ? row.GetDouble("INVOICE_TAX") : row.GetDouble("FOREIGN_INVOICE_TAX"));
			record.TotalGross = (UseBaseCurrency ? row.GetDouble("INVOICE_GROSS") : row.GetDouble("FOREIGN_INVOICE_GROSS"));

            // Order-level custom fields are read once per order. Item custom fields are merged
            // separately, row by row, in ProcessRow.
            record.CustomFields = GetCustomFieldCollectionForConnectObject(record);

            return record;
        }

		/// <summary>
		/// Returns the same value used for SalesOrderNumber and UniqueId.
		/// </summary>
		protected override string GetUniqueId(OdbcDataReader row)
		{
			return row.GetString("ORDER_NUMBER");
		}

		/// <summary>
		/// Returns the later of the order and item modify dates. A null date counts as
		/// DateTime.MinValue, so if only the item date is present, that date is returned.
		/// </summary>
		protected override DateTime GetModifiedDate(OdbcDataReader row)
		{
			var soDate = row.GetNullableDateTime("RECORD_MODIFY_DATE") ?? default(DateTime);
			var itemDate = row.GetNullableDateTime("ITEM_RECORD_MODIFY_DATE") ?? default(DateTime);
			return soDate >= itemDate ? soDate : itemDate;
		}
	}
}

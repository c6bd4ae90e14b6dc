/*
 * Exports Sage 50 invoices with their line items, using one ODBC select over INVOICE left joined
 * to INVOICE_ITEM, SALES_LEDGER and PROJECT and sorted by invoice number. Configure has to run
 * first. It builds the modified-since filter and the column list, which depends on
 * Company.MajorVersion, and it loads the currency table. ProcessRow then receives one row per
 * invoice line. When the invoice number changes, it hands the current invoice to SerializeRecord
 * and starts a new one with ReadInvoice; it adds each line read by ReadInvoiceItem.
 * UseBaseCurrency decides, for every money value, whether the base column or its FOREIGN_
 * counterpart is read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Odbc;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Serialization;
using WeltaFen.Objects;
using WeltaFen.Sage50.Helpers;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using static Quaberia.Core.RunTime;
using Quaberia.Database.SqlBuilder;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;

namespace WeltaFen.Sage50
{
    /// <summary>
    /// Builds each Invoice from a run of consecutive rows that share an invoice number, one row per
    /// INVOICE_ITEM line.
    /// </summary>
    [Serializable]
    [Task("Export Invoices", "Workflow")]
    [HelpLink("sage-50-uk/export-invoices.html")]
    public class ExportInvoices : BaseExportTask<Invoice>
    {
        /// <summary>
        /// Filled in Configure and passed to ReadInvoice for every new invoice, so the currency
        /// list is loaded once per run rather than once per row.
        /// </summary>
        [XmlIgnore] private CurrencyCollection _currencies;

        /// <summary>
        /// When true, amounts come from the base columns such as ITEMS_NET and CARR_NET; when
        /// false, they come from the FOREIGN_ columns such as FOREIGN_ITEMS_NET. The net value
        /// discount is the one exception: base reads NET_VALUE_DISCOUNT_NET_BASE and foreign reads
        /// NET_VALUE_DISCOUNT_NET.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Use Base Currency")]
        [Description("If all values should be exported in the Sage base currency or if they should use the account currency.")]
        public bool UseBaseCurrency { get; set; }

        /// <summary>
        /// Holds the "invoiceNumber-itemNumber" key of the last line added. ProcessRow uses it to
        /// skip a row whose key matches the row just before it. It is marked XmlIgnore, so it is
        /// not saved with the task settings.
        /// </summary>
        [XmlIgnore]
        private string CachedItemID { get; set; }

        public ExportInvoices()
            : base("Invoices", "invoices", "INVOICE.INVOICE_NUMBER")
        {
            Name = "Export Invoices";
            // Defaults to base-currency amounts for a newly created task.
            UseBaseCurrency = true;
        }

        protected override void Configure()
        {
            // Cleared on every run. Otherwise a key left over from the previous run could match
            // the first line of this run, and that line would be dropped.
            CachedItemID = null;

            //Get modified
            _modifiedWhere =
                new List<WhereClause>
                {
                    new WhereClause
                    {
                        Where = new List<Where>
                        {
                            new Where
                            {
                                // An invoice is picked up if its header was modified on or after
                                // ExportSettings.DateTimeModified, or if any of its items was (the
                                // OR sub-clause). A change to a single line therefore re-exports
                                // the whole invoice.
                                FieldName = "INVOICE.RECORD_MODIFY_DATE",
                                Comparison = ComparisonEnum.GreaterOrEquals,
                                LiteralValue = false,
                                Value = ExportSettings.DateTimeModified,
                                SubClauses = new List<SubWhere>
                                {
                                    new SubWhere
                                    {
                                        LogicOperator = LogicOperatorEnum.Or,
                                        FieldName = "INVOICE_ITEM.RECORD_MODIFY_DATE",
                                        Comparison = ComparisonEnum.GreaterOrEquals,
                                        LiteralValue = false,
                                        Value = ExportSettings.DateTimeModified
                                    }
                                }
                            }
                        }
                    }
                };

            //Select query
            _selectQuery = new SelectQuery();
            _selectQuery.Columns.Add("INVOICE.INVOICE_NUMBER");
            _selectQuery.Columns.Add("INVOICE.RECORD_MODIFY_DATE");
            _selectQuery.Columns.Add("INVOICE.INVOICE_TYPE_CODE");
            _selectQuery.Columns.Add("INVOICE.INVOICE_TYPE");
            _selectQuery.Columns.Add("INVOICE.INVOICE_OR_CREDIT");
            _selectQuery.Columns.Add("INVOICE.INVOICE_DATE");

            // The column list depends on the Sage major version: PAYMENT_DUE_DATE from 23,
            // ANALYSIS_1-3 from 22, and the OSS columns from 28. ReadInvoice reads these columns
            // under the same version checks, so the two sets of checks must be changed together.
            if (Company.MajorVersion >= 23)
            {
                _selectQuery.Columns.Add("INVOICE.PAYMENT_DUE_DATE");
            }

            _selectQuery.Columns.Add("INVOICE.ACCOUNT_REF");
            _selectQuery.Columns.Add("INVOICE.ORDER_NUMBER");
            _selectQuery.Columns.Add("INVOICE.ORDER_NUMBER_NUMERIC");
            _selectQuery.Columns.Add("INVOICE.NOTES_1");
            _selectQuery.Columns.Add("INVOICE.NOTES_2");
            _selectQuery.Columns.Add("INVOICE.NOTES_3");
            _selectQuery.Columns.Add("INVOICE.TAKEN_BY");
            _selectQuery.Columns.Add("INVOICE.CUST_ORDER_NUMBER");
            _selectQuery.Columns.Add("INVOICE.CUST_TEL_NUMBER");
            _selectQuery.Columns.Add("INVOICE.CUST_DISC_RATE");
            _selectQuery.Columns.Add("INVOICE.CURRENCY");
            _selectQuery.Columns.Add("INVOICE.CURRENCY_TYPE");
            _selectQuery.Columns.Add("INVOICE.FOREIGN_RATE");
            _selectQuery.Columns.Add("INVOICE.ITEMS_NET");
            _selectQuery.Columns.Add("INVOICE.FOREIGN_ITEMS_NET");
            _selectQuery.Columns.Add("INVOICE.ITEMS_TAX");
            _selectQuery.Columns.Add("INVOICE.FOREIGN_ITEMS_TAX");
            _selectQuery.Columns.Add("INVOICE.ITEMS_GROSS");
            _selectQuery.Columns.Add("INVOICE.INVOICE_NET");
            _selectQuery.Columns.Add("INVOICE.FOREIGN_INVOICE_NET");
            _selectQuery.Columns.Add("INVOICE.INVOICE_TAX");
            _selectQuery.Columns.Add("INVOICE.FOREIGN_INVOICE_TAX");
            _selectQuery.Columns.Add("INVOICE.INVOICE_GROSS");
            _selectQuery.Columns.Add("INVOICE.FOREIGN_INVOICE_GROSS");
            _selectQuery.Columns.Add("INVOICE.NET_VALUE_DISCOUNT_NET");
            _selectQuery.Columns.Add("INVOICE.NET_VALUE_DISCOUNT_NET_BASE");
            _selectQuery.Columns.Add("INVOICE.NET_VALUE_DISCOUNT_RATE");
            _selectQuery.Columns.Add("INVOICE.NET_VALUE_DISCOUNT_DESC");
            _selectQuery.Columns.Add("INVOICE.NET_VALUE_DISCOUNT_COMMENT_1");
            _selectQuery.Columns.Add("INVOICE.NET_VALUE_DISCOUNT_COMMENT_2");
            _selectQuery.Columns.Add("INVOICE.SETTLEMENT_DUE_DAYS");
            _selectQuery.Columns.Add("INVOICE.SETTLEMENT_DISC_RATE");
            _selectQuery.Columns.Add("INVOICE.SETTLEMENT_DISC_AMOUNT");
            _selectQuery.Columns.Add("INVOICE.SETTLEMENT_TOTAL");
            _selectQuery.Columns.Add("INVOICE.NAME");
            _selectQuery.Columns.Add("INVOICE.ADDRESS_1");
            _selectQuery.Columns.Add("INVOICE.ADDRESS_2");
            _selectQuery.Columns.Add("INVOICE.ADDRESS_3");
            _selectQuery.Columns.Add("INVOICE.ADDRESS_4");
            _selectQuery.Columns.Add("INVOICE.ADDRESS_5");
            _selectQuery.Columns.Add("INVOICE.CONTACT_NAME");
            _selectQuery.Columns.Add("INVOICE.C_ADDRESS_1");
            _selectQuery.Columns.Add("INVOICE.C_ADDRESS_2");
            _selectQuery.Columns.Add("INVOICE.C_ADDRESS_3");
            _selectQuery.Columns.Add("INVOICE.C_ADDRESS_4");
            _selectQuery.Columns.Add("INVOICE.C_ADDRESS_5");
            _selectQuery.Columns.Add("INVOICE.DEL_NAME");
            _selectQuery.Columns.Add("INVOICE.DEL_ADDRESS_1");
            _selectQuery.Columns.Add("INVOICE.DEL_ADDRESS_2");
            _selectQuery.Columns.Add("INVOICE.DEL_ADDRESS_3");
            _selectQuery.Columns.Add("INVOICE.DEL_ADDRESS_4");
            _selectQuery.Columns.Add("INVOICE.DEL_ADDRESS_5");
            _selectQuery.Columns.Add("INVOICE.GLOBAL_NOM_CODE");
            _selectQuery.Columns.Add("INVOICE.GLOBAL_DETAILS");
            _selectQuery.Columns.Add("INVOICE.GLOBAL_TAX_CODE");
            _selectQuery.Columns.Add("INVOICE.GLOBAL_DEPT_NUMBER");
            _selectQuery.Columns.Add("INVOICE.GLOBAL_DEPT_NAME");
            _selectQuery.Columns.Add("INVOICE.CARR_DEPT_NUMBER");
            _selectQuery.Columns.Add("INVOICE.CARR_DEPT_NAME");
            _selectQuery.Columns.Add("INVOICE.FOREIGN_CARR_GROSS");
            _selectQuery.Columns.Add("INVOICE.CARR_GROSS");
            _selectQuery.Columns.Add("INVOICE.CARR_NOM_CODE");
            _selectQuery.Columns.Add("INVOICE.CARR_TAX_CODE");
            _selectQuery.Columns.Add("INVOICE.CARR_NET");
            _selectQuery.Columns.Add("INVOICE.FOREIGN_CARR_NET");
            _selectQuery.Columns.Add("INVOICE.CARR_TAX");
            _selectQuery.Columns.Add("INVOICE.FOREIGN_CARR_TAX");
            _selectQuery.Columns.Add("INVOICE.COURIER_NUMBER");
            _selectQuery.Columns.Add("INVOICE.COURIER_NAME");
            _selectQuery.Columns.Add("INVOICE.PRINTED");
            _selectQuery.Columns.Add("INVOICE.PRINTED_CODE");
            _selectQuery.Columns.Add("INVOICE.POSTED");
            _selectQuery.Columns.Add("INVOICE.POSTED_CODE");
            _selectQuery.Columns.Add("INVOICE.DUNS_NUMBER");
            _selectQuery.Columns.Add("INVOICE.FOREIGN_AMOUNT_PREPAID");
            _selectQuery.Columns.Add("INVOICE.AMOUNT_PREPAID");
            _selectQuery.Columns.Add("INVOICE.PAYMENT_REF");
            _selectQuery.Columns.Add("INVOICE.PAYMENT_TYPE");
            _selectQuery.Columns.Add("INVOICE.BANK_REF");
            _selectQuery.Columns.Add("INVOICE.CONSIGNMENT");
            _selectQuery.Columns.Add("INVOICE.INVOICE_NET");
            _selectQuery.Columns.Add("INVOICE.FOREIGN_INVOICE_NET");
            _selectQuery.Columns.Add("INVOICE.INVOICE_TAX");
            _selectQuery.Columns.Add("INVOICE.FOREIGN_INVOICE_TAX");
            _selectQuery.Columns.Add("INVOICE.INVOICE_GROSS");
            _selectQuery.Columns.Add("INVOICE.FOREIGN_INVOICE_GROSS");

            if (Company.MajorVersion >= 22)
            {
                _selectQuery.Columns.Add("INVOICE.ANALYSIS_1");
                _selectQuery.Columns.Add("INVOICE.ANALYSIS_2");
                _selectQuery.Columns.Add("INVOICE.ANALYSIS_3");
            }

            if (Company.MajorVersion >= 28)
            {
                _selectQuery.Columns.Add("INVOICE.OSS_COUNTRY_OF_VAT");
                _selectQuery.Columns.Add("INVOICE.OSS_REPORTING_TYPE");
            }
            
            // The item columns are read by their bare names in ReadInvoiceItem, such as
            // ITEM_NUMBER and NET_AMOUNT.
            _selectQuery.Columns.Add("INVOICE_ITEM.ITEMID");
            _selectQuery.Columns.Add("INVOICE_ITEM.ITEM_NUMBER");
            _selectQuery.Columns.Add("INVOICE_ITEM.STOCK_CODE");
            _selectQuery.Columns.Add("INVOICE_ITEM.COMMENT_1");
            _selectQuery.Columns.Add("INVOICE_ITEM.COMMENT_2");
            _selectQuery.Columns.Add("INVOICE_ITEM.EXT_ORDER_REF");
            _selectQuery.Columns.Add("INVOICE_ITEM.DESCRIPTION");
            _selectQuery.Columns.Add("INVOICE_ITEM.TEXT");
            _selectQuery.Columns.Add("INVOICE_ITEM.UNIT_PRICE");
            _selectQuery.Columns.Add("INVOICE_ITEM.QUANTITY");
            _selectQuery.Columns.Add("INVOICE_ITEM.NOMINAL_CODE");
            _selectQuery.Columns.Add("INVOICE_ITEM.DEPT_NUMBER");
            _selectQuery.Columns.Add("INVOICE_ITEM.DEPT_NAME");
            _selectQuery.Columns.Add("INVOICE_ITEM.JOB_NUMBER");
            _selectQuery.Columns.Add("INVOICE_ITEM.TAX_CODE_ID");
            _selectQuery.Columns.Add("INVOICE_ITEM.TAX_CODE");
            _selectQuery.Columns.Add("INVOICE_ITEM.TAX_RATE");
            _selectQuery.Columns.Add("INVOICE_ITEM.NET_AMOUNT");
            _selectQuery.Columns.Add("INVOICE_ITEM.FULL_NET_AMOUNT");
            _selectQuery.Columns.Add("INVOICE_ITEM.FOREIGN_NET_AMOUNT");
            _selectQuery.Columns.Add("INVOICE_ITEM.TAX_AMOUNT");
            _selectQuery.Columns.Add("INVOICE_ITEM.FOREIGN_TAX_AMOUNT");
            _selectQuery.Columns.Add("INVOICE_ITEM.GROSS_AMOUNT");
            _selectQuery.Columns.Add("INVOICE_ITEM.DISCOUNT_AMOUNT");
            _selectQuery.Columns.Add("INVOICE_ITEM.FOREIGN_DISCOUNT_AMOUNT");
            _selectQuery.Columns.Add("INVOICE_ITEM.DISCOUNT_RATE");
            _selectQuery.Columns.Add("INVOICE_ITEM.UNIT_OF_SALE");
            _selectQuery.Columns.Add("INVOICE_ITEM.FOREIGN_UNIT_PRICE");
            _selectQuery.Columns.Add("INVOICE_ITEM.SERVICE_FLAG");
            // Aliased so it does not clash with INVOICE.RECORD_MODIFY_DATE. GetModifiedDate reads
            // both dates by these names.
            _selectQuery.Columns.Add("INVOICE_ITEM.RECORD_MODIFY_DATE AS ITEM_RECORD_MODIFY_DATE");
            // PROJECT.REFERENCE becomes the item's ProjectRef.
            _selectQuery.Columns.Add("PROJECT.REFERENCE");

            // Both the invoice address and the delivery address take their email from the
            // customer's SALES_LEDGER record.
            _selectQuery.Columns.Add("SALES_LEDGER.E_MAIL");
            _selectQuery.Columns.Add("SALES_LEDGER.VAT_REG_NUMBER");

            _selectQuery.Tables.Add("INVOICE");
            // The left join returns one row per invoice item, and all rows of an invoice repeat
            // its header columns. An invoice with no items still gives one row, with empty item
            // columns.
            _selectQuery.Joins.Add(new Join
            {
                JoinType = JoinTypeEnum.LeftJoin,
                ToTable = "INVOICE_ITEM",
                ToColumn = "INVOICE_NUMBER",
                Comparison = ComparisonEnum.Equals,
                FromTable = "INVOICE",
                FromColumn = "INVOICE_NUMBER"
            });

            _selectQuery.Joins.Add(new Join
            {
                JoinType = JoinTypeEnum.LeftJoin,
                ToTable = "SALES_LEDGER",
                ToColumn = "ACCOUNT_REF",
                Comparison = ComparisonEnum.Equals,
                FromTable = "INVOICE",
                FromColumn = "ACCOUNT_REF"
            });

            // A left join like the two above, so items with no project are exported too.
            _selectQuery.Joins.Add(new Join
            {
                JoinType = JoinTypeEnum.LeftJoin,
                ToTable = "PROJECT",
                ToColumn = "PROJECT_ID",
                Comparison = ComparisonEnum.Equals,
                FromTable = "INVOICE_ITEM",
                FromColumn = "PROJECT_ID"
            });

            // ProcessRow only groups rows that sit next to each other. This sort is what keeps all
            // lines of one invoice together. Without it, one invoice would be split into several
            // records.
            _selectQuery.OrderBy.Add(new OrderBy
            {
                FieldName = "INVOICE.INVOICE_NUMBER",
                SortOrder = SortingEnum.Ascending
            });

            // Ties invoice custom fields to the INVOICE and SALES_LEDGER tables and item custom
            // fields to INVOICE_ITEM and PROJECT. These are the tables that ReadInvoice and
            // ReadInvoiceItem draw from.
            RegisterConnectObjectCustomFieldTables<Invoice>(new[] { "INVOICE", "SALES_LEDGER" });
            RegisterConnectObjectCustomFieldTables<Item>(new[] { "INVOICE_ITEM", "PROJECT" });

            // Loaded after the query is built. ReadInvoice needs it to turn the stored currency
            // number into a code.
            _currencies = CurrencyHelper.GetCurrencies(Company.Workspace, Company.MajorVersion);
        }

        protected override void ProcessRow(OdbcDataReader row)
        {
            var uniqueId = row.GetString("INVOICE_NUMBER");
            // Identifies one invoice line. For example, invoice 1001 item 3 gives "1001-3".
            var cacheItemId = uniqueId + "-" + row.GetString("ITEM_NUMBER");

            // The item is read before we know whether it will be kept, so this runs on every row,
            // including the ProductHelper lookup it makes.
            var item = ReadInvoiceItem(row);

            // True on the first row and whenever the invoice number changes. The current invoice
            // goes to SerializeRecord before _record is replaced by the invoice from this row.
            if (_record == null || (_record != null && !_record.InvoiceNumber.Equals(uniqueId)))
            {
                SerializeRecord();

                _record = ReadInvoice(row, _currencies);
            }
            
            // Only the key of the immediately preceding row is compared. A row repeating the
            // previous row's key, as the joins can produce, adds no second item. Matching rows
            // that are not next to each other would each be added.
            if (cacheItemId != CachedItemID)
            {
                _record.InvoiceItems.Add(item);

                CachedItemID = cacheItemId;
            }
        }

        /// <summary>
        /// Fills the header fields from one row. The try block means an exception part way through
        /// is logged and the half-filled invoice is still returned. All fields after the failing
        /// read keep their defaults.
        /// </summary>
        private Invoice ReadInvoice(OdbcDataReader record, CurrencyCollection currencies)
        {
            var invoice = new Invoice();
            try
            {
                // The invoice number serves as both UniqueId and InvoiceNumber. ProcessRow
                // compares InvoiceNumber against each new row.
                invoice.UniqueId = GetUniqueId(record);
                invoice.InvoiceNumber = invoice.UniqueId;
                // Id and CustomerId are both resolved with Truth.GetExternalId, keyed by the Sage
                // reference (invoice number or account ref) and Parent.Id.
                invoice.Id = Truth.GetExternalId(invoice, invoice.InvoiceNumber, Parent.Id);

                invoice.AccountReference = record.GetString("ACCOUNT_REF");
                invoice.CustomerId = Truth.GetExternalId(new Customer(), invoice.AccountReference, Parent.Id);

                string code;
                // The stored currency number is one higher than the number FindCodeByNumber takes,
                // so a stored 1 is looked up as 0. The method's bool result is ignored, and
                // Currency gets whatever the out parameter holds.
                currencies.FindCodeByNumber(record.GetInt("CURRENCY") - 1, out code);

                invoice.Currency = code;
                invoice.CustomerOrderNumber = record.GetString("CUST_ORDER_NUMBER");
                invoice.ForeignRate = record.GetDouble("FOREIGN_RATE");
                invoice.Notes1 = record.GetString("NOTES_1");
                invoice.Notes2 = record.GetString("NOTES_2");
                invoice.Notes3 = record.GetString("NOTES_3");
                invoice.OrderNumber = record.GetString("ORDER_NUMBER");
                invoice.InvoiceDate = record.GetNullableDateTime("INVOICE_DATE");
                invoice.PostedFlag = record.GetBool("POSTED_CODE");
                invoice.PrintedFlag = record.GetBool("PRINTED_CODE");
                invoice.PaymentRef = record.GetString("PAYMENT_REF");
                // Like the other money fields, this follows UseBaseCurrency, choosing between
                // AMOUNT_PREPAID and FOREIGN_AMOUNT_PREPAID.
                invoice.AmountPaid = UseBaseCurrency ? record.GetDouble("AMOUNT_PREPAID") : record.GetDouble("FOREIGN_AMOUNT_PREPAID");
                invoice.BankAccount = record.GetString("BANK_REF");
                invoice.ConsignmentNo = record.GetString("CONSIGNMENT");
                invoice.SettlementDays = record.GetSByte("SETTLEMENT_DUE_DAYS");
                invoice.SettlementDiscount = record.GetDouble("SETTLEMENT_DISC_RATE");
                invoice.TakenBy = record.GetString("TAKEN_BY");
                invoice.NetValueDiscount = UseBaseCurrency ? record.GetDouble("NET_VALUE_DISCOUNT_NET_BASE") : record.GetDouble("NET_VALUE_DISCOUNT_NET");
                invoice.NetValueDiscountPercent = record.GetDouble("NET_VALUE_DISCOUNT_RATE");
                invoice.NetValueDiscountDescription = record.GetString("NET_VALUE_DISCOUNT_DESC");
                invoice.NetValueDiscountComment1 = record.GetString("NET_VALUE_DISCOUNT_COMMENT_1");
                invoice.NetValueDiscountComment2 = record.GetString("NET_VALUE_DISCOUNT_COMMENT_2");
                invoice.GlobalTaxCode = record.GetSByte("GLOBAL_TAX_CODE");
                invoice.GlobalNominalCode = record.GetString("GLOBAL_NOM_CODE");
                invoice.GlobalDepartment = record.GetString("GLOBAL_DEPT_NUMBER");
                invoice.GlobalDetails = record.GetString("GLOBAL_DETAILS");
                invoice.Courier = record.GetSByte("COURIER_NUMBER");
                invoice.CourierName = record.GetString("COURIER_NAME");
                // Math.Abs makes totals positive, so a negative stored value is exported as its
                // size alone. The same applies to the tax, carriage and invoice totals below.
                invoice.ItemsNet = Math.Abs(UseBaseCurrency ? record.GetDouble("ITEMS_NET") : record.GetDouble("FOREIGN_ITEMS_NET"));
                invoice.ItemsTax = Math.Abs(UseBaseCurrency ? record.GetDouble("ITEMS_TAX") : record.GetDouble("FOREIGN_ITEMS_TAX"));
                // Rounded to two places, with halves going away from zero. For example, ItemsNet
                // 10.125 plus ItemsTax 2 gives 12.125, which becomes 12.13.
                invoice.ItemsTotal = Math.Round(ValueHelper.ToDouble(invoice.ItemsNet + invoice.ItemsTax), 2, MidpointRounding.AwayFromZero);
                // int.Parse throws when the type code is not numeric. The catch below takes that
                // exception, and every field after this line is left unset.
                invoice.InvoiceType = (InvoiceType)int.Parse(record.GetString("INVOICE_TYPE_CODE"));

                if(Company.MajorVersion >= 22)
                {
                    invoice.Custom1 = record.GetString("ANALYSIS_1");
                    invoice.Custom2 = record.GetString("ANALYSIS_2");
                    invoice.Custom3 = record.GetString("ANALYSIS_3");
                }

                if (Company.MajorVersion >= 23)
                {
                    // A null due date becomes DateTime.MinValue, so a missing date and a MinValue
                    // date both end up as a null DueDate. Any later date is kept.
                    var dueDate = record.GetNullableDateTime("PAYMENT_DUE_DATE") ?? DateTime.MinValue;

                    if (dueDate > DateTime.MinValue)
                    {
                        invoice.DueDate = dueDate;
                    }
                    else
                    {
                        invoice.DueDate = null;
                    }
                }

                if (Company.MajorVersion >= 28)
                {
                    // The stored integer is cast straight to OssReportTypeEnum, with no range
                    // check.
                    invoice.OssReportType = (OssReportTypeEnum)record.GetInt("OSS_REPORTING_TYPE");
                    invoice.OssCountryOfVat = record.GetString("OSS_COUNTRY_OF_VAT");
                }

                invoice.InvoiceAddress.Address1 = record.GetString("ADDRESS_1");
                invoice.InvoiceAddress.Address2 = record.GetString("ADDRESS_2");
                invoice.InvoiceAddress.Address3 = String.Empty;
                invoice.InvoiceAddress.Town = record.GetString("ADDRESS_3");
                invoice.InvoiceAddress.County = record.GetString("ADDRESS_4");
                invoice.InvoiceAddress.Country = String.Empty;
                invoice.InvoiceAddress.Postcode = record.GetString("ADDRESS_5");
                invoice.InvoiceAddress.Company = record.GetString("NAME");
                invoice.InvoiceAddress.FullName = record.GetString("CONTACT_NAME");
                // CONTACT_NAME fills both FullName and ContactName.
                invoice.InvoiceAddress.ContactName = invoice.InvoiceAddress.FullName;
                invoice.InvoiceAddress.Email = record.GetString("E_MAIL");
                invoice.InvoiceAddress.Telephone = record.GetString("CUST_TEL_NUMBER");
                // SetCompany runs after Company and FullName are set, because it takes both
                // values.
                invoice.InvoiceAddress.SetCompany(invoice.InvoiceAddress.Company, invoice.InvoiceAddress.FullName);

                invoice.InvoiceDeliveryAddress.Address1 = record.GetString("DEL_ADDRESS_1");
                invoice.InvoiceDeliveryAddress.Address2 = record.GetString("DEL_ADDRESS_2");
                invoice.InvoiceDeliveryAddress.Address3 = String.Empty;
                invoice.InvoiceDeliveryAddress.Town = record.GetString("DEL_ADDRESS_3");
                invoice.InvoiceDeliveryAddress.County = record.GetString("DEL_ADDRESS_4");
                invoice.InvoiceDeliveryAddress.Country = String.Empty;
                invoice.InvoiceDeliveryAddress.Postcode = record.GetString("DEL_ADDRESS_5");
                // The delivery address takes its name from DEL_NAME only. No company column is
                // read for it, so SetCompany receives whatever Company the new Invoice already
                // holds.
                invoice.InvoiceDeliveryAddress.FullName = record.GetString("DEL_NAME");
                invoice.InvoiceDeliveryAddress.Email = record.GetString("E_MAIL");
                invoice.InvoiceDeliveryAddress.SetCompany(invoice.InvoiceDeliveryAddress.Company, invoice.InvoiceDeliveryAddress.FullName);

                invoice.Carriage.Department = record.GetString("CARR_DEPT_NUMBER");
                invoice.Carriage.NominalCode = record.GetString("CARR_NOM_CODE");
                int taxCode;
                // The first character of the carriage tax code is dropped and the rest is parsed,
                // so "T1" gives 1. An empty code or a remainder that is not a number leaves the tax
                // code at 0.
                var carrTaxCode = record.GetString("CARR_TAX_CODE");
                int.TryParse(string.IsNullOrEmpty(carrTaxCode) ? string.Empty : carrTaxCode.Remove(0, 1), out taxCode);
                invoice.Carriage.TaxCode = taxCode;
                // Carriage counts as a single unit, so the unit price equals the total net. For
                // example, CARR_NET of -5 gives UnitPrice and TotalNet of 5.
                invoice.Carriage.UnitPrice = invoice.Carriage.TotalNet = Math.Abs(UseBaseCurrency ? record.GetDouble("CARR_NET") : record.GetDouble("FOREIGN_CARR_NET"));
                invoice.Carriage.TotalTax = Math.Abs(UseBaseCurrency ? record.GetDouble("CARR_TAX") : record.GetDouble("FOREIGN_CARR_TAX"));
                
                invoice.CustomFields = GetCustomFieldCollectionForConnectObject(invoice);
                // The invoice totals come straight from the header columns. They are not summed
                // from the items, so they can differ from the items and carriage added together.
                invoice.TotalNet =  Math.Abs(UseBaseCurrency ? record.GetDouble("INVOICE_NET") : record.GetDouble("FOREIGN_INVOICE_NET"));
                invoice.TotalTax = Math.Abs(UseBaseCurrency ? record.GetDouble("INVOICE_TAX") : record.GetDouble("FOREIGN_INVOICE_TAX"));
                invoice.TotalGross = Math.Abs(UseBaseCurrency ? record.GetDouble("INVOICE_GROSS") : record.GetDouble("FOREIGN_INVOICE_GROSS"));
            }
            catch (Exception ex)
            {
                // The error is logged and the export carries on. The partly read invoice is still
                // returned and used.
                _log.Error(ex);
            }
            return invoice;
        }

        /// <summary>
        /// Reads one line from the current row. Its values, apart from the stock-code type lookup,
        /// come only from INVOICE_ITEM and PROJECT columns.
        /// </summary>
        private Item ReadInvoiceItem(OdbcDataReader record)
        {
            var item = new Item();

            // The two comments are always joined with a line break, so two empty comments still
            // give a newline.
            item.Comments = record.GetString("COMMENT_1") + Environment.NewLine + record.GetString("COMMENT_2");
            item.Description = String.Empty;
            item.Department = record.GetString("DEPT_NUMBER");
            // The line's DESCRIPTION becomes the item Name. Description itself is left blank.
            item.Name = record.GetString("DESCRIPTION");
            item.SecondReference = record.GetString("EXT_ORDER_REF");
            item.NominalCode = record.GetString("NOMINAL_CODE");
            // The unit price is not passed through Math.Abs, unlike the quantity and totals. A
            // negative unit price keeps its sign.
            item.UnitPrice = UseBaseCurrency ? record.GetDouble("UNIT_PRICE") : record.GetDouble("FOREIGN_UNIT_PRICE");
            item.QtyOrdered = Math.Abs(record.GetDouble("QUANTITY"));
            item.Reference = record.GetString("JOB_NUMBER");
            item.Sku = record.GetString("STOCK_CODE");
            // Stock code "M" always gets tax code 0; any other code uses TAX_CODE_ID.
            item.TaxCode = item.Sku != "M" ? record.GetInt("TAX_CODE_ID") : 0;
            item.TaxRate = record.GetDouble("TAX_RATE");
            item.TotalNet = Math.Abs(UseBaseCurrency ? record.GetDouble("NET_AMOUNT") : record.GetDouble("FOREIGN_NET_AMOUNT"));
            item.TotalTax = Math.Abs(UseBaseCurrency ? record.GetDouble("TAX_AMOUNT") : record.GetDouble("FOREIGN_TAX_AMOUNT"));
            item.UnitDiscountPercentage = record.GetDouble("DISCOUNT_RATE");
            // The line's total discount is spread per unit. For example, a discount of 6 over
            // quantity 3 gives 2. QtyOrdered is already non-negative from Math.Abs, so a zero
            // quantity divides by 1 and gives the whole discount, 6.
            item.UnitDiscountAmount = Math.Abs((double)(record.GetDecimal("DISCOUNT_AMOUNT") / (decimal)(item.QtyOrdered > 0 ? item.QtyOrdered.Value : 1)));
            item.UnitOfSale = record.GetString("UNIT_OF_SALE");
            item.Text = record.GetString("TEXT");
            // Looks up the item type from the SKU in the company workspace for each row. Empty
            // item columns from an invoice with no lines go through this too.
            item.Type = ProductHelper.GetStockItemType(Company.Workspace, item.Sku);
            item.ProjectRef = record.GetString("REFERENCE");
            item.CustomFields = GetCustomFieldCollectionForConnectObject(item);

            return item;
        }

        /// <summary>
        /// The invoice number is the key of the exported record. Rows for the same invoice all
        /// return the same value.
        /// </summary>
        protected override string GetUniqueId(OdbcDataReader row)
        {
            return row.GetString("INVOICE_NUMBER");
        }

        /// <summary>
        /// Returns the later of the header and item modification dates. A missing date becomes
        /// DateTime.MinValue, so the other date wins; if both are missing, the result is MinValue.
        /// </summary>
        protected override DateTime GetModifiedDate(OdbcDataReader row)
        {
            var lastModified = row.GetNullableDateTime("RECORD_MODIFY_DATE").GetValueOrDefault();
            var lastModifiedItem = row.GetNullableDateTime("ITEM_RECORD_MODIFY_DATE").GetValueOrDefault();

            // On a tie the header date is returned, which is the same value anyway.
            return lastModified >= lastModifiedItem ? lastModified : lastModifiedItem;
        }
    }
}

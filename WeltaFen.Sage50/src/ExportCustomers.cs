/*
 * Exports Sage 50 sales ledger customers over ODBC, turning query rows into Customer objects.
 * Configure must run first: it resets the cached address key, builds the modified-date filter and
 * the select query (currency join, plus an optional delivery-address join ordered by account), and
 * derives the attachment folder. ProcessRow receives one row at a time and groups consecutive rows
 * by account reference. When the reference changes, it serializes the current record and builds a
 * new one with ReadCustomer, then appends any delivery address returned by ReadDeliveryAddress.
 * CachedAddressIdentifier, shared by Configure and ProcessRow, stops the same address being added
 * twice in a row.
 */
namespace WeltaFen.Sage50
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.Odbc;
    using System.IO;
    using System.Xml.Serialization;
    using WeltaFen.Objects;
    using WeltaFen.Sage50.Helpers;
    using Quaberia.Core.Attributes;
    using Quaberia.Core.Extensions;
    using Quaberia.Core.Helpers;
    using Quaberia.Core.Objects;
    using static Quaberia.Core.RunTime;
    using Quaberia.Database.SqlBuilder;
    using Quaberia.Database.SqlBuilder.Enums;
    using Quaberia.Database.SqlBuilder.Objects;

    [Serializable]
    [Task("Export Customers", "Workflow")]
    [HelpLink("sage-50-uk/export-customers.html")]
    public class ExportCustomers : BaseExportTask<Customer>
    {
        /// <summary>
        /// Derived in Configure from the company data path and not serialized with the task, so
        /// Configure must run before ReadCustomer combines it with an account reference.
        /// </summary>
        [NonSerialized]
        private string _attachmentDirectory;

        [Category("Export Settings")]
        [DisplayName("Export Attachments")]
        [Description("Set this option to true if you want to export attachments for each customer.")]
        public bool ExportAttachments { get; set; }

        /// <summary>
        /// Cast to string in ReadCustomer and passed to GeneralHelper.GetAttachments, but only when
        /// ExportAttachments is true.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Attachment Search Pattern")]
        [Description("Search pattern for attachments.")]
        public QuaberiaObject AttachmentSearchPattern { get; set; }

        /// <summary>
        /// When true, Configure adds the SALES_DEL_ADDR join and ordering, so one customer can span
        /// several rows that ProcessRow merges into a single record.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export Delivery Addresses")]
        [Description("Set this option to true to export all delivery addresses for each customer, instead of only the default.")]
        public bool ExportDeliveryAddresses { get; set; }
        
        /// <summary>
        /// When true, ReadCustomer makes an extra lookup per customer through the Sage data objects
        /// workspace rather than the ODBC row.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export Credit Control Memos")]
        [Description("Set this option to true to export the content of the memo field on the credit control tab for each customer.")]
        public bool ExportCreditControlMemos { get; set; }

        public ExportCustomers()
            : base("Customers", "customers", null)
        {
            this.Name = "Export Customers";
            // Starts as an empty static value; ReadCustomer casts it to string as the attachment
            // file pattern.
            this.AttachmentSearchPattern = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            this.ExportDeliveryAddresses = false;
        }

        /// <summary>
        /// Holds "accountRef-deliveryRef" for the last delivery address added to the current
        /// record; it is not XML-serialized and Configure clears it.
        /// </summary>
        [XmlIgnore]
        private string CachedAddressIdentifier { get; set; }

        protected override void Configure()
        {
            // Cleared so the last key from an earlier run cannot make ProcessRow skip the first
            // matching address of a new run.
            this.CachedAddressIdentifier = null;

            // modified where
            this._modifiedWhere = new List<WhereClause>();
            WhereClause _whereClauseModifyDate = new WhereClause();
            // Limits the export to sales ledger rows modified on or after
            // ExportSettings.DateTimeModified.
            _whereClauseModifyDate.Where.Add(new Where() { FieldName = "SALES_LEDGER.RECORD_MODIFY_DATE", Comparison = ComparisonEnum.GreaterOrEquals, LiteralValue = false, Value = this.ExportSettings.DateTimeModified });
            this._modifiedWhere.Add(_whereClauseModifyDate);

            // select query
            this._selectQuery = new SelectQuery();

            // columns
            this._selectQuery.Columns.Add("SALES_LEDGER.*");
            // Read by ReadCustomer under the bare name "CODE" for record.Currency; the left join
            // at the CURRENCY step keeps customers whose currency number has no match.
            this._selectQuery.Columns.Add("CURRENCY.CODE");

            // columns - only add for new delivery types, others must wait until all rows have been processed
            if (this.ExportDeliveryAddresses)
            {
                // The DEL_ADDR_ aliases keep these columns apart from SALES_LEDGER.* names such as
                // NAME, ADDRESS_1 and TELEPHONE, which ReadCustomer reads unaliased for the
                // invoice address.
                this._selectQuery.Columns.Add("SALES_DEL_ADDR.REFERENCE AS DEL_ADDR_REFERENCE");
                this._selectQuery.Columns.Add("SALES_DEL_ADDR.NAME AS DEL_ADDR_NAME");
                this._selectQuery.Columns.Add("SALES_DEL_ADDR.DESCRIPTION AS DEL_ADDR_DESCRIPTION");
                this._selectQuery.Columns.Add("SALES_DEL_ADDR.ADDRESS_1 AS DEL_ADDR_ADDRESS_1");
                this._selectQuery.Columns.Add("SALES_DEL_ADDR.ADDRESS_2 AS DEL_ADDR_ADDRESS_2");
                this._selectQuery.Columns.Add("SALES_DEL_ADDR.ADDRESS_3 AS DEL_ADDR_ADDRESS_3");
                this._selectQuery.Columns.Add("SALES_DEL_ADDR.ADDRESS_4 AS DEL_ADDR_ADDRESS_4");
                this._selectQuery.Columns.Add("SALES_DEL_ADDR.ADDRESS_5 AS DEL_ADDR_ADDRESS_5");
                this._selectQuery.Columns.Add("SALES_DEL_ADDR.TELEPHONE AS DEL_ADDR_TELEPHONE");
                this._selectQuery.Columns.Add("SALES_DEL_ADDR.FAX AS DEL_ADDR_FAX");
                this._selectQuery.Columns.Add("SALES_DEL_ADDR.E_MAIL AS DEL_ADDR_E_MAIL");
                this._selectQuery.Columns.Add("SALES_DEL_ADDR.CONTACT_NAME AS DEL_ADDR_CONTACT_NAME");
                this._selectQuery.Columns.Add("SALES_DEL_ADDR.TAX_CODE AS DEL_ADDR_TAX_CODE");
                this._selectQuery.Columns.Add("SALES_DEL_ADDR.COUNTRY_CODE AS DEL_ADDR_COUNTRY_CODE");
                this._selectQuery.Columns.Add("SALES_DEL_ADDR.VAT_REG_NUMBER AS DEL_ADDR_VAT_REG_NUMBER");
                this._selectQuery.Columns.Add("SALES_DEL_ADDR.ADDRESS_TYPE AS DEL_ADDR_ADDRESS_TYPE");
            }

            // tables, joins & where clauses
            this._selectQuery.Tables.Add("SALES_LEDGER");
            // Matches SALES_LEDGER.CURRENCY against CURRENCY.NUMBER to bring in the currency code.
            this._selectQuery.Joins.Add(new Join() { JoinType = JoinTypeEnum.LeftJoin, ToTable = "CURRENCY", ToColumn = "NUMBER", Comparison = ComparisonEnum.Equals, FromTable = "SALES_LEDGER", FromColumn = "CURRENCY" });

            // tables, joins & where clauses - only add for new delivery types, others must wait until all rows have been processed
            if (this.ExportDeliveryAddresses)
            {
                // The left join gives one row per delivery address, or one row with empty
                // DEL_ADDR_ columns for a customer without any. The ACCOUNT_REF ordering set below
                // matters because ProcessRow starts a new customer whenever the reference differs
                // from the current record, so unordered rows would split one customer into several
                // records.
                this._selectQuery.Joins.Add(new Join() { JoinType = JoinTypeEnum.LeftJoin, ToTable = "SALES_DEL_ADDR", ToColumn = "ACCOUNT_REF", Comparison = ComparisonEnum.Equals, FromTable = "SALES_LEDGER", FromColumn = "ACCOUNT_REF" });
                // Only addresses of type 0 are kept. This is checked in ReadDeliveryAddress rather
                // than in the query, so customers without such an address still return a row.
                this._selectQuery.OrderBy = new List<OrderBy>() { new OrderBy() { FieldName = "SALES_LEDGER.ACCOUNT_REF" } };
            }

            // Registers the tables behind the custom fields that
            // GetCustomFieldCollectionForConnectObject later fills for customers and
            // delivery-address contacts.
            this.RegisterConnectObjectCustomFieldTables<Customer>("SALES_LEDGER");
            this.RegisterConnectObjectCustomFieldTables<Contact>("SALES_DEL_ADDR");

            // Lower-cases the whole path so the case-sensitive Replace can find "accdata". For
            // example, "C:\Sage\Co\ACCDATA" becomes "c:\sage\co\attachments\customer\", and
            // ReadCustomer then appends the account reference.
            this._attachmentDirectory = this.Company.DataPath.ToLower().Replace("accdata", @"attachments\customer\");
        }

        protected override void ProcessRow(OdbcDataReader row)
        {
            // The account reference is the grouping key used below to decide whether this row
            // starts a new customer.
            string accountReference = row.GetString("ACCOUNT_REF");

            // attempt to read delivery address
            Contact deliveryAddress = null;

            if (this.ExportDeliveryAddresses)
            {
                // Read before the new-record check so the address from the first row of a customer
                // is kept; it is null when the row has no address or the address type is not 0.
                deliveryAddress = this.ReadDeliveryAddress(row);
            }

            // validate row belongs to new record
            if (this._record == null || (this._record != null && !this._record.AccountReference.Equals(accountReference)))
            {
                // Writes out the record built from earlier rows before _record is replaced; on the
                // very first row _record is still null.
                this.SerializeRecord();
                this._record = this.ReadCustomer(row);
            }

            // add in read delivery address
            if (this.ExportDeliveryAddresses && deliveryAddress != null)
            {
                // For example, account "ABC001" with delivery reference "2" gives "ABC001-2".
                string deliveryAddressIdentifier = accountReference + "-" + row.GetString("DEL_ADDR_REFERENCE");

                // check we haven't just processed this address
                if (deliveryAddressIdentifier != this.CachedAddressIdentifier)
                {
                    this._record.DeliveryAddresses.Add(deliveryAddress);
                    this.CachedAddressIdentifier = deliveryAddressIdentifier;
                }

                deliveryAddress = null;
            }
        }

        /// <summary>
        /// Builds a complete Customer from the SALES_LEDGER columns of one row. Columns added in
        /// later Sage versions are read only behind MajorVersion checks, and the delivery-address
        /// join plays no part here.
        /// </summary>
        private Customer ReadCustomer(OdbcDataReader row)
        {
            Customer record = new Customer();
            record.AccountReference = row.GetString("ACCOUNT_REF");
            // The external Id is resolved from the account reference and the parent task's Id,
            // while UniqueId is taken straight from the account reference by GetUniqueId.
            record.Id = Quaberia.Core.RunTime.Truth.GetExternalId(record, record.AccountReference, this.Parent.Id);
            record.UniqueId = this.GetUniqueId(row);

            record.CompanyName = row.GetString("NAME");
            record.Balance = row.GetDouble("BALANCE");
            record.VatNumber = row.GetString("VAT_REG_NUMBER");

            // address
            record.CustomerInvoiceAddress.Address1 = row.GetString("ADDRESS_1");
            record.CustomerInvoiceAddress.Address2 = row.GetString("ADDRESS_2");
            record.CustomerInvoiceAddress.Town = row.GetString("ADDRESS_3");
            record.CustomerInvoiceAddress.County = row.GetString("ADDRESS_4");
            record.CustomerInvoiceAddress.Postcode = row.GetString("ADDRESS_5");
            record.CustomerInvoiceAddress.Company = row.GetString("NAME");
            record.CustomerInvoiceAddress.Email = row.GetString("E_MAIL");

            // make sure version supports email fields
            if (this.Company.MajorVersion > 18)
            {
                // E_MAIL2 and E_MAIL3 are read only when the major version is above 18, and
                // E_MAIL4 to E_MAIL6 below only when it is above 28.
                record.CustomerInvoiceAddress.Email2 = row.GetString("E_MAIL2");
                record.CustomerInvoiceAddress.Email3 = row.GetString("E_MAIL3");
            }

            // make sure version supports email fields
            if (this.Company.MajorVersion > 28)
            {
                record.CustomerInvoiceAddress.Email4 = row.GetString("E_MAIL4");
                record.CustomerInvoiceAddress.Email5 = row.GetString("E_MAIL5");
                record.CustomerInvoiceAddress.Email6 = row.GetString("E_MAIL6");
            }
            record.CustomerInvoiceAddress.Fax = row.GetString("FAX");
            record.CustomerInvoiceAddress.Mobile = row.GetString("TELEPHONE_2");
            record.CustomerInvoiceAddress.Telephone = row.GetString("TELEPHONE");
            record.CustomerInvoiceAddress.FullName = row.GetString("CONTACT_NAME");
            record.CustomerInvoiceAddress.Website = row.GetString("WEB_ADDRESS");
            record.CustomerInvoiceAddress.TradeContact = row.GetString("TRADE_CONTACT");
            record.CustomerInvoiceAddress.SetCompany(record.CustomerInvoiceAddress.Company, record.CustomerInvoiceAddress.FullName);
            // The null check cannot fail here because CustomerInvoiceAddress has already been
            // written to.
            record.SetCompanyName(record.CompanyName, record.CustomerInvoiceAddress != null ? record.CustomerInvoiceAddress.FullName : string.Empty);

            // delivery address
            record.CustomerDeliveryAddress = new Contact();
            // The single default delivery address stored on SALES_LEDGER itself (DEL_ columns). It
            // is separate from the DeliveryAddresses list that ProcessRow fills from
            // SALES_DEL_ADDR.
            record.CustomerDeliveryAddress.Address1 = row.GetString("DEL_ADDRESS_1");
            record.CustomerDeliveryAddress.Address2 = row.GetString("DEL_ADDRESS_2");
            record.CustomerDeliveryAddress.Town = row.GetString("DEL_ADDRESS_3");
            record.CustomerDeliveryAddress.County = row.GetString("DEL_ADDRESS_4");
            record.CustomerDeliveryAddress.Postcode = row.GetString("DEL_ADDRESS_5");
            record.CustomerDeliveryAddress.Fax = row.GetString("DEL_FAX");
            record.CustomerDeliveryAddress.Telephone = row.GetString("DEL_TELEPHONE");
            // The delivery contact name comes from the same CONTACT_NAME column as the invoice
            // address.
            record.CustomerDeliveryAddress.FullName = row.GetString("CONTACT_NAME");
            // Company is still unset on this new Contact. It is filled from DEL_NAME only for
            // versions above 8, and SetCompany runs again further down.
            record.CustomerDeliveryAddress.SetCompany(record.CustomerDeliveryAddress.Company, record.CustomerDeliveryAddress.FullName);

            // analysis
            record.Analysis1 = row.GetString("ANALYSIS_1");
            record.Analysis2 = row.GetString("ANALYSIS_2");
            record.Analysis3 = row.GetString("ANALYSIS_3");

            // make sure version supports new analysis fields
            if (this.Company.MajorVersion > 28)
            {
                record.Analysis4 = row.GetString("ANALYSIS_4");
                record.Analysis5 = row.GetString("ANALYSIS_5");
                record.Analysis6 = row.GetString("ANALYSIS_6");
            }

            // accounting
            record.NominalCode = row.GetString("DEF_NOM_CODE");
            // Removes every "T" before converting, so "T1" becomes 1 and "T20" becomes 20.
            record.TaxCode = ValueHelper.ToInt(row.GetString("DEF_TAX_CODE").Replace("T", ""));
            record.OverrideTaxCode = row.GetBool("OVERRIDE_TAX_CODE");
            record.Currency = row.GetString("CODE");
            // DEPT_NUMBER is passed as both the first and the third constructor argument.
            record.DepartmentInfo = new Department(row.GetInt("DEPT_NUMBER"), row.GetString("DEPT_NAME"), row.GetInt("DEPT_NUMBER"));
            record.FixedDiscount = row.GetDouble("DISCOUNT_RATE");
            record.PriceListReference = row.GetString("PRICING_REF");

            // credit control
            record.CreditLimit = row.GetDouble("CREDIT_LIMIT");
            record.SettlementDays = row.GetShort("SETTLEMENT_DUE_DAYS");
            record.SettlementDiscount = row.GetDouble("SETTLEMENT_DISC_RATE");
            record.PaymentDays = row.GetShort("PAYMENT_DUE_DAYS");
            record.Terms = row.GetString("TERMS");
            record.CreditPosition = row.GetString("CREDIT_POSITION");
            record.AccountStatus = row.GetShort("STATUS_NUMBER");
            record.AccountStatusText = row.GetString("STATUS_TEXT");
            record.DUNSNumber = row.GetString("DUNS_NUMBER");
            record.TermsAgreed = row.GetBool("TERMS_AGREED");
            record.AccountOnHold = row.GetBool("ACCOUNT_ON_HOLD");
            record.AccountOpened = row.GetNullableDateTime("DATE_ACCOUNT_OPENED");
            record.LastCreditReview = row.GetNullableDateTime("DATE_LAST_CREDIT");
            record.NextCreditReview = row.GetNullableDateTime("DATE_NEXT_CREDIT");
            record.ApplicationDate = row.GetNullableDateTime("DATE_CREDIT_APPLIED");
            record.DateReceived = row.GetNullableDateTime("DATE_CREDIT_RECEIVED");
            record.LastInvoiceDate = row.GetNullableDateTime("LAST_INV_DATE");
            record.LastPaymentDate = row.GetNullableDateTime("LAST_PAYMENT_DATE");
            record.TurnoverMTD = row.GetDouble("TURNOVER_MTD");
            record.TurnoverYTD = row.GetDouble("TURNOVER_YTD");
            record.PriorYear = row.GetDouble("PRIOR_YEAR");

            // bank
            var bank = new Bank();
            bank.BankName = row.GetString("BANK_NAME");
            bank.Address1 = row.GetString("BANK_ADDRESS_1");
            bank.Address2 = row.GetString("BANK_ADDRESS_2");
            bank.Town = row.GetString("BANK_ADDRESS_3");
            bank.County = row.GetString("BANK_ADDRESS_4");
            bank.Postcode = row.GetString("BANK_ADDRESS_5");
            bank.AccountName = row.GetString("BANK_ACCOUNT_NAME");
            bank.SortCode = row.GetString("BANK_SORT_CODE");
            bank.AccountNumber = row.GetString("BANK_ACCOUNT_NUMBER");
            bank.BACSRef = row.GetString("BACS_REF");
            bank.IBAN = row.GetString("BANK_IBAN");
            bank.BICSwift = row.GetString("BANK_BIC");
            bank.RollNumber = row.GetString("BANK_ADDRESS_2");
            bank.AdditionalRef1 = row.GetString("BANK_ADDITIONALREF1");
            bank.AdditionalRef2 = row.GetString("BANK_ADDITIONALREF2");
            bank.AdditionalRef3 = row.GetString("BANK_ADDITIONALREF3");
            bank.OnlineReceipts = row.GetBool("USE_BACS");
            record.Banks.Add(bank);

            // memo
            record.Memo = GeneralHelper.GetMemo(this.Company.DataPath, record.AccountReference, ".slm");

            // attachments
            if (this.ExportAttachments)
            {
                string attachmentDirectory = Path.Combine(this._attachmentDirectory, record.AccountReference);
                // Looks in the per-customer folder, such as
                // "c:\sage\co\attachments\customer\ABC001", using the configured search pattern.
                record.Attachments = GeneralHelper.GetAttachments(attachmentDirectory, (string)this.AttachmentSearchPattern);
            }

            // credit control memos
            if (this.ExportCreditControlMemos)
            {
                // Creates a Sage data object sales record, sets its ACCOUNT_REF field and calls
                // Find. CreditMemo is assigned only when Find returns true; otherwise it keeps its
                // default.
                SageDataObject120.SalesRecord salesRecord = (SageDataObject120.SalesRecord)this.Company.Workspace.CreateObject("SalesRecord");
                object account_ref = "ACCOUNT_REF"; salesRecord.Fields.Item(ref account_ref).Value = record.AccountReference;

                if (salesRecord.Find(false))
                {
                    record.CreditMemo = salesRecord.CreditMemo;
                }
            }

            // additional code (country / delivery company)
            if (this.Company.MajorVersion > 8)
            {
                // The one COUNTRY_CODE column supplies the country for both the invoice and the
                // default delivery address.
                record.CustomerInvoiceAddress.Country = row.GetString("COUNTRY_CODE");
                record.CustomerDeliveryAddress.Country = row.GetString("COUNTRY_CODE");
                record.CustomerDeliveryAddress.Company = row.GetString("DEL_NAME");
            }

            // make sure Sage supports priority flag
            if (this.Company.MajorVersion > 19)
            {
                record.Priority = row.GetBool("PRIORITY");
                record.ChargeCredit = row.GetBool("CAN_CHARGE");
                record.RestrictMailing = row.GetBool("RESTRICT_MAIL");
            }

            // make sure version supports active record
            if (this.Company.MajorVersion >= 21)
            {
                // Inverted, so a set INACTIVE_FLAG gives IsActive false; below version 21 IsActive
                // is left unset.
                record.IsActive = !row.GetBool("INACTIVE_FLAG");
            }

            // payment due from
            if (this.Company.MajorVersion > 25)
            {
                // The stored short is cast straight to PaymentDueFromEnum, so its numeric values
                // must match the enum.
                record.PaymentDueFrom = (PaymentDueFromEnum)row.GetShort("PAYMENT_DUE_FROM");
            }

            // eori and incom terms
            if (this.Company.MajorVersion > 27 || (this.Company.MajorVersion == 27 && row.FieldExists("EORI_NUMBER")))
            {
                record.EoriNumber = row.GetString("EORI_NUMBER");
                record.Incoterms = (IncotermsEnum)row.GetInt("INCOTERMS");
            }

            // recalculate full name
            record.CustomerInvoiceAddress.SetCompany(record.CustomerInvoiceAddress.Company, record.CustomerInvoiceAddress.FullName);
            // Recomputed because Company and Country may have changed after the first SetCompany
            // calls, for example when DEL_NAME was read for versions above 8.
            record.CustomerDeliveryAddress.SetCompany(record.CustomerDeliveryAddress.Company, record.CustomerDeliveryAddress.FullName);

            // make sure Sage supports letters via email option
            if (this.Company.MajorVersion > 14)
            {
                record.SendElectronicLetter = row.GetBool("LETTERS_VIA_EMAIL");
            }

            // discount
            switch (row.GetInt("DISCOUNT_TYPE"))
            {
                // DISCOUNT_TYPE 0 is plain, 1 is customer, and 2 to 6 select tables A to E (for
                // example, 4 gives Table "C"). Any other value leaves both properties at their
                // defaults.
                case 0:
                    record.DiscountType = DiscountType.Plain;
                    record.DiscountTable = string.Empty;
                    break;
                case 1:
                    record.DiscountType = DiscountType.Customer;
                    record.DiscountTable = string.Empty;
                    break;
                case 2:
                    record.DiscountType = DiscountType.Table;
                    record.DiscountTable = "A";
                    break;
                case 3:
                    record.DiscountType = DiscountType.Table;
                    record.DiscountTable = "B";
                    break;
                case 4:
                    record.DiscountType = DiscountType.Table;
                    record.DiscountTable = "C";
                    break;
                case 5:
                    record.DiscountType = DiscountType.Table;
                    record.DiscountTable = "D";
                    break;
                case 6:
                    record.DiscountType = DiscountType.Table;
                    record.DiscountTable = "E";
                    break;
            }

            // retrieve custom information
            record.CustomFields = this.GetCustomFieldCollectionForConnectObject(record);

            // The caller in ProcessRow keeps this as _record and appends delivery addresses to it
            // from later rows with the same account reference.
            return record;
        }

        /// <summary>
        /// Returns a Contact only for a joined SALES_DEL_ADDR row of address type 0. It returns
        /// null when the reference is null or empty, which happens when the left join found no
        /// address for the customer.
        /// </summary>
        private Contact ReadDeliveryAddress(OdbcDataReader row)
        {
            string reference = row.GetString("DEL_ADDR_REFERENCE");

            // check reference (won't exist if no delivery address found)
            if (string.IsNullOrEmpty(reference))
            {
                return null;
            }

            // only addresses of type 0 are exported
            if (row.GetInt("DEL_ADDR_ADDRESS_TYPE") != 0)
            {
                return null;
            }

            Contact deliveryAddress = new Contact();
            // The SALES_DEL_ADDR reference becomes the contact's UniqueId and, in ProcessRow, part
            // of the duplicate key.
            deliveryAddress.UniqueId = reference;
            deliveryAddress.Address1 = row.GetString("DEL_ADDR_ADDRESS_1");
            deliveryAddress.Address2 = row.GetString("DEL_ADDR_ADDRESS_2");
            deliveryAddress.Town = row.GetString("DEL_ADDR_ADDRESS_3");
            deliveryAddress.County = row.GetString("DEL_ADDR_ADDRESS_4");
            deliveryAddress.Postcode = row.GetString("DEL_ADDR_ADDRESS_5");
            deliveryAddress.Telephone = row.GetString("DEL_ADDR_TELEPHONE");
            deliveryAddress.Fax = row.GetString("DEL_ADDR_FAX");
            deliveryAddress.Email = row.GetString("DEL_ADDR_E_MAIL");
            deliveryAddress.FullName = row.GetString("DEL_ADDR_CONTACT_NAME");
            deliveryAddress.Description = row.GetString("DEL_ADDR_DESCRIPTION");
            deliveryAddress.Telephone = row.GetString("DEL_ADDR_TELEPHONE");
            // Read directly as an integer, unlike the customer's DEF_TAX_CODE, which has its "T"
            // stripped first.
            deliveryAddress.TaxCode = row.GetInt("DEL_ADDR_TAX_CODE");
            deliveryAddress.Country = row.GetString("DEL_ADDR_COUNTRY_CODE");
            deliveryAddress.VatNumber = row.GetString("DEL_ADDR_VAT_REG_NUMBER");
            // Uses the SALES_DEL_ADDR custom-field tables registered for Contact in Configure.
            deliveryAddress.CustomFields = this.GetCustomFieldCollectionForConnectObject(deliveryAddress);
            // The company comes from the delivery address's own name column, not from the customer
            // name.
            deliveryAddress.SetCompany(row.GetString("DEL_ADDR_NAME"), deliveryAddress.FullName);

            return deliveryAddress;
        }

        /// <summary>
        /// Returns a unique identifier for the current record.
        /// </summary>
        /// <param name="row">Can be used to override the retrieval of the unique identifier based on the current row.</param>
        protected override string GetUniqueId(OdbcDataReader row)
        {
            // The same ACCOUNT_REF that ProcessRow groups on and ReadCustomer stores as
            // AccountReference, so UniqueId and AccountReference always match.
            return row.GetString("ACCOUNT_REF");
        }
    }
}

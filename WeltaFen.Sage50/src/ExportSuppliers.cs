/*
 * Exports supplier accounts from the company's ledger over ODBC, turning each returned row into a
 * Supplier. Configure builds the select query, a modified-since filter and the list of tables
 * whose custom fields are attached; ProcessRow then builds one Supplier per row in the shared
 * _record field. Many columns are read only when Company.MajorVersion passes a threshold, so below
 * it the matching properties keep whatever the new Supplier holds. ACCOUNT_REF serves as the
 * unique id and account reference and also keys the external id and memo lookups.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using static Quaberia.Core.RunTime;
using Quaberia.Database.SqlBuilder;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;
using WeltaFen.Objects;
using WeltaFen.Sage50.Helpers;

namespace WeltaFen.Sage50
{
    [Serializable]
    [Task("Export Suppliers", "Workflow")]
    [HelpLink("sage-50-uk/export-suppliers.html")]
    public class ExportSuppliers : BaseExportTask<Supplier>
    {
        public ExportSuppliers() : base("Suppliers", "suppliers")
        {
            Name = "Export Suppliers";
        }

        protected override void Configure()
        {
            // Keeps suppliers whose RECORD_MODIFY_DATE is on or after
            // ExportSettings.DateTimeModified; the filter is rebuilt on each Configure call, so it
            // takes the setting's value at that time.
            _modifiedWhere = new List<WhereClause>();
            WhereClause w = new WhereClause();
            w.Where.Add(new Where { FieldName = "PURCHASE_LEDGER.RECORD_MODIFY_DATE", Comparison = ComparisonEnum.GreaterOrEquals, LiteralValue = false, Value = ExportSettings.DateTimeModified });
            _modifiedWhere.Add(w);

            _selectQuery = new SelectQuery();
            _selectQuery.Columns.Add("PURCHASE_LEDGER.*");
            _selectQuery.Columns.Add("CURRENCY.CODE");
            _selectQuery.Tables.Add("PURCHASE_LEDGER");
            // A left join keeps suppliers whose CURRENCY number has no matching CURRENCY row;
            // CURRENCY.CODE, read later as CODE, is the only column taken from that table.
            _selectQuery.Joins.Add(new Join { JoinType = JoinTypeEnum.LeftJoin, ToTable = "CURRENCY", ToColumn = "NUMBER", Comparison = ComparisonEnum.Equals, FromTable = "PURCHASE_LEDGER", FromColumn = "CURRENCY" });
            // Rows come back ordered by ACCOUNT_REF, the same column GetUniqueId returns.
            _selectQuery.OrderBy.Add(new OrderBy { FieldName = "PURCHASE_LEDGER.ACCOUNT_REF", SortOrder = SortingEnum.Ascending });

            // Custom fields from both queried tables can then be attached by
            // GetCustomFieldCollectionForConnectObject at the end of ProcessRow.
            RegisterConnectObjectCustomFieldTables<Supplier>(new string[] { "PURCHASE_LEDGER", "CURRENCY"});
        }

        protected override void ProcessRow(OdbcDataReader row)
        {
            // Runs before _record is replaced, so it still sees the Supplier built from the
            // previous row.
            SerializeRecord();
            
            _record = new Supplier();
            _record.UniqueId = GetUniqueId(row);
            _record.AccountReference = _record.UniqueId;
            // The external id is looked up from the account reference and Parent.Id, so
            // AccountReference must be set first.
            _record.Id = Truth.GetExternalId(_record, _record.AccountReference, Parent.Id);

            _record.CompanyName = row.GetString("NAME");
            _record.Balance = row.GetDouble("BALANCE");
            // IsActive is the inverse of INACTIVE_FLAG and is set only from major version 21
            // onward.
            if (Company.MajorVersion >= 21)
            {
                if (!row.GetBool("INACTIVE_FLAG"))
                    _record.IsActive = true;
                else
                    _record.IsActive = false;
            }
            _record.SupplierInvoiceAddress.Address1 = row.GetString("ADDRESS_1");
            _record.SupplierInvoiceAddress.Address2 = row.GetString("ADDRESS_2");
            _record.SupplierInvoiceAddress.Town = row.GetString("ADDRESS_3");
            _record.SupplierInvoiceAddress.County = row.GetString("ADDRESS_4");
            _record.SupplierInvoiceAddress.Postcode = row.GetString("ADDRESS_5");
            _record.SupplierInvoiceAddress.Company = row.GetString("NAME");
            _record.SupplierInvoiceAddress.Email = row.GetString("E_MAIL");
            // Extra e-mail columns are read in two steps: E_MAIL2 and E_MAIL3 above version 18,
            // E_MAIL4 to E_MAIL6 above version 28.
            if (Company.MajorVersion > 18)
            {
                _record.SupplierInvoiceAddress.Email2 = row.GetString("E_MAIL2");
                _record.SupplierInvoiceAddress.Email3 = row.GetString("E_MAIL3");
            }
            if (Company.MajorVersion > 28)
            {
                _record.SupplierInvoiceAddress.Email4 = row.GetString("E_MAIL4");
                _record.SupplierInvoiceAddress.Email5 = row.GetString("E_MAIL5");
                _record.SupplierInvoiceAddress.Email6 = row.GetString("E_MAIL6");
            }
            _record.SupplierInvoiceAddress.Fax = row.GetString("FAX");
            _record.SupplierInvoiceAddress.Mobile = row.GetString("TELEPHONE_2");
            _record.SupplierInvoiceAddress.Telephone = row.GetString("TELEPHONE");
            _record.SupplierInvoiceAddress.FullName = row.GetString("CONTACT_NAME");
            _record.SupplierInvoiceAddress.Website = row.GetString("WEB_ADDRESS");
            _record.SupplierInvoiceAddress.TradeContact = row.GetString("TRADE_CONTACT");
            _record.VatNumber = row.GetString("VAT_REG_NUMBER");
            // Called after Company and FullName are both filled from NAME and CONTACT_NAME, so it
            // receives their final values.
            _record.SupplierInvoiceAddress.SetCompany(_record.SupplierInvoiceAddress.Company, _record.SupplierInvoiceAddress.FullName);

            _record.SupplierDeliveryAddress.Address1 = row.GetString("DEL_ADDRESS_1");
            _record.SupplierDeliveryAddress.Address2 = row.GetString("DEL_ADDRESS_2");
            _record.SupplierDeliveryAddress.Town = row.GetString("DEL_ADDRESS_3");
            _record.SupplierDeliveryAddress.County = row.GetString("DEL_ADDRESS_4");
            _record.SupplierDeliveryAddress.Postcode = row.GetString("DEL_ADDRESS_5");
            _record.SupplierDeliveryAddress.Fax = row.GetString("DEL_FAX");
            _record.SupplierDeliveryAddress.Telephone = row.GetString("DEL_TELEPHONE");
            _record.SupplierDeliveryAddress.Company = row.GetString("DEL_NAME");
            // The delivery contact reuses CONTACT_NAME, the same column the invoice address uses.
            _record.SupplierDeliveryAddress.FullName = row.GetString("CONTACT_NAME");
            _record.SupplierDeliveryAddress.SetCompany(_record.SupplierDeliveryAddress.Company, _record.SupplierDeliveryAddress.FullName);

            _record.SendElectronicLetter = row.GetBool("LETTERS_VIA_EMAIL");

            _record.Analysis1 = row.GetString("ANALYSIS_1");
            _record.Analysis2 = row.GetString("ANALYSIS_2");
            _record.Analysis3 = row.GetString("ANALYSIS_3");
            // Analysis fields 4 to 6 share the version 28 threshold with the extra e-mail columns.
            if (Company.MajorVersion > 28)
            {
                _record.Analysis4 = row.GetString("ANALYSIS_4");
                _record.Analysis5 = row.GetString("ANALYSIS_5");
                _record.Analysis6 = row.GetString("ANALYSIS_6");
            }

            _record.FixedDiscount = row.GetDouble("DISCOUNT_RATE");
            _record.NominalCode = row.GetString("DEF_NOM_CODE");
            // Every "T" is removed before conversion; for example "T1" becomes "1" and gives a
            // TaxCode of 1.
            _record.TaxCode = ValueHelper.ToInt(row.GetString("DEF_TAX_CODE").Replace("T", ""));
            _record.OverrideTaxCode = row.GetBool("OVERRIDE_TAX_CODE");
            _record.Currency = row.GetString("CODE");
            _record.DepartmentInfo = new Department(row.GetInt("DEPT_NUMBER"), row.GetString("DEPT_NAME"), row.GetInt("DEPT_NUMBER"));
            _record.CreditLimit = row.GetDouble("CREDIT_LIMIT");
            _record.SettlementDays = row.GetShort("SETTLEMENT_DUE_DAYS");
            _record.SettlementDiscount = row.GetDouble("SETTLEMENT_DISC_RATE");
            _record.PaymentDays = row.GetShort("PAYMENT_DUE_DAYS");
            if (Company.MajorVersion > 25)
            {
                // The stored short is cast straight to PaymentDueFromEnum, so its values must line
                // up with that enum's members.
                _record.PaymentDueFrom = (PaymentDueFromEnum)row.GetShort("PAYMENT_DUE_FROM");
            }
            _record.Terms = row.GetString("TERMS");
            if (Company.MajorVersion > 17)
            {
                _record.Priority = row.GetBool("PRIORITY");
            }
            _record.AccountStatus = row.GetShort("STATUS_NUMBER");

            _record.TermsAgreed = row.GetBool("TERMS_AGREED");
            _record.AccountOpened = row.GetNullableDateTime("DATE_ACCOUNT_OPENED");
            // The memo comes from the company data folder, keyed by account reference with the
            // .slm extension, not from the ODBC row.
            _record.Memo = GeneralHelper.GetMemo(Company.DataPath, _record.AccountReference, ".slm");

            // Each supplier gets exactly one Bank, built from the bank columns of the same row.
            Bank bank = new Bank();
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
            _record.Banks.Add(bank);

            // Above version 8 the single COUNTRY_CODE column is copied to both the invoice and
            // delivery addresses.
            if (Company.MajorVersion > 8)
            {
                _record.SupplierInvoiceAddress.Country = row.GetString("COUNTRY_CODE");
                _record.SupplierDeliveryAddress.Country = row.GetString("COUNTRY_CODE");
            }

            // Above version 27 both columns are read; in version 27 they are read only when the
            // row has an EORI_NUMBER column, and INCOTERMS is read under that same check.
            if (Company.MajorVersion > 27 || (Company.MajorVersion == 27 && row.FieldExists("EORI_NUMBER")))
            {
                _record.EoriNumber = row.GetString("EORI_NUMBER");
                _record.Incoterms = (IncotermsEnum)row.GetInt("INCOTERMS");
            }

            // Custom fields are collected last, after every standard property is set, from the
            // tables registered in Configure.
            _record.CustomFields = GetCustomFieldCollectionForConnectObject(_record);
        }

        protected override string GetUniqueId(OdbcDataReader row)
        {
            // This value also becomes AccountReference in ProcessRow and feeds the external id
            // lookup.
            return row.GetString("ACCOUNT_REF");
        }
    }
}

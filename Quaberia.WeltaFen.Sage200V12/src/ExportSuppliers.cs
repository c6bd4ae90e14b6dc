/*
 * Exports supplier accounts from the accounting database as Supplier records. Configure builds the
 * select query with its joins and two filters. One filter matches rows whose converted OpLock is
 * above a stored value; the other matches rows created on or after a stored time. It also
 * registers the tables whose custom fields apply. ProcessRow turns each result row into a Supplier
 * with one contact, used for both addresses, and at most one bank, hands the row's OpLock and
 * creation time to the base task, and serializes the record. CustomProcessSerializeError logs the
 * account reference of the current record when that fails.
 */
using System;
using System.Collections.Generic;
using WeltaFen.Objects;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core;
using Quaberia.Database.SqlBuilder;

namespace WeltaFen.Sage200V12
{
    /// <summary>
    /// Overrides Configure, ProcessRow and CustomProcessSerializeError of
    /// BaseExportTask&lt;Supplier&gt;; the column aliases set in Configure are the exact names
    /// ProcessRow reads back from each row.
    /// </summary>
    [Serializable]
    [Quaberia.Core.Attributes.HelpLink("sage-200/export-suppliers.html")]
    public class ExportSuppliers : BaseExportTask<Supplier>
    {
        /// <summary>
        /// Name is assigned after the base constructor has run, so this value replaces anything the
        /// base constructor set.
        /// </summary>
        public ExportSuppliers() : base("Suppliers", "suppliers")
        {
            // Name of export task
            Name = "Export Suppliers";
        }

        /// <summary>
        /// Fills _modifiedWhere, _newWhere and _selectQuery and registers custom field tables; both
        /// filter values are read from ExportSettings at the moment this method runs and stored in
        /// the Where objects.
        /// </summary>
        protected override void Configure()
        {
            // OpLock is converted to bigint here and in the select list, so the stored
            // OpLockQueryValue is compared with the same numeric form that ProcessRow reads back
            // through GetLong; unlike the date filter, this value is marked LiteralValue = true.
            _modifiedWhere = new List<Database.SqlBuilder.Objects.WhereClause>
            {
                {
                    new Quaberia.Database.SqlBuilder.Objects.WhereClause
                    {
                        Where = new List<Database.SqlBuilder.Objects.Where>
                        {
                            new Database.SqlBuilder.Objects.Where
                            {
                                FieldName = "CONVERT(bigint, [PLSupplierAccount].[OpLock])",
                                Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.GreaterThan,
                                LiteralValue = true,
                                Value = ExportSettings.OpLockQueryValue
                            },
                        }
                    }
                },
            };

            // GreaterThanOrEqual means a supplier created exactly at the stored
            // ExportSettings.DateTimeCreated is matched, not only later ones.
            _newWhere = new List<Quaberia.Database.SqlBuilder.Objects.WhereClause>
            {
                {
                    new Quaberia.Database.SqlBuilder.Objects.WhereClause
                    {
                        Where = new List<Database.SqlBuilder.Objects.Where>
                        {
                            new Database.SqlBuilder.Objects.Where
                            {
                                FieldName = "[PLSupplierAccount].[DateTimeCreated]",
                                Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.GreaterThanOrEqual,
                                LiteralValue = false,
                                Value = ExportSettings.DateTimeCreated
                            }
                        }
                    }
                }
            };

            // Aliases matter here: the OpLock conversion is renamed back to [OpLock] for GetLong,
            // and the account's own country code becomes [SupplierCountryCode] so it stays apart
            // from the location's [CountryCode].
            _selectQuery = new SelectQuery();
            _selectQuery.Columns.Add("CONVERT(bigint, [PLSupplierAccount].[OpLock]) AS [OpLock]");
            _selectQuery.Columns.Add("[PLSupplierAccount].[DateTimeCreated]");
            _selectQuery.Columns.Add("[PLSupplierAccount].[PLSupplierAccountID]");
            _selectQuery.Columns.Add("[SupplierAccountNumber]");
            _selectQuery.Columns.Add("[SupplierAccountName]");
            _selectQuery.Columns.Add("[SupplierAccountShortName]");
            _selectQuery.Columns.Add("[AccountBalance]");
            _selectQuery.Columns.Add("[CreditLimit]");
            _selectQuery.Columns.Add("[TaxRegistrationNumber]");
            _selectQuery.Columns.Add("[MonthsToKeepTransactionsFor]");
            _selectQuery.Columns.Add("[TermsAgreed]");
            _selectQuery.Columns.Add("[SYSCurrencyISOCode].[Code] AS [CurrencyCode]");
            _selectQuery.Columns.Add("[SYSTaxRate].[Code] AS [TaxCode]");
            _selectQuery.Columns.Add("[SupplierCountryCode].[Code] AS [SupplierCountryCode]");
            _selectQuery.Columns.Add("[PLSupplierLocation].[AddressLine1]");
            _selectQuery.Columns.Add("[PLSupplierLocation].[AddressLine2]");
            _selectQuery.Columns.Add("[PLSupplierLocation].[AddressLine3]");
            _selectQuery.Columns.Add("[PLSupplierLocation].[AddressLine4]");
            _selectQuery.Columns.Add("[PLSupplierLocation].[PostCode]");
            _selectQuery.Columns.Add("[SYSCountryCode].[Code] AS [CountryCode]");
            _selectQuery.Columns.Add("[PLSupplierContact].[ContactName]");
            _selectQuery.Columns.Add("[PLPaymentGroup].[PaymentGroupNumber] AS [PaymentGroup]");
            _selectQuery.Columns.Add("[PLPaymentGroup].[Description] AS [PaymentGroupDescription]");
            _selectQuery.Columns.Add("[PLSupplierBank].[PLSupplierBankID]");
            _selectQuery.Columns.Add("[PLSupplierBank].[SortCode]");
            _selectQuery.Columns.Add("[PLSupplierBank].[AccountNumber]");
            _selectQuery.Columns.Add("[PLSupplierBank].[AccountName]");
            _selectQuery.Columns.Add("[PLSupplierBank].[BankPaymentReference]");
            _selectQuery.Columns.Add("[PLSupplierBank].[IBANNumber]");
            _selectQuery.Columns.Add("[PLSupplierBank].[BICNumber]");
            _selectQuery.Columns.Add("[PLSupplierBank].[RollNumber]");
            _selectQuery.Columns.Add("[PLSupplierBank].[BACSReference]");
            _selectQuery.Columns.Add("[PLSupplierBank].[AdditionalReference]");
            _selectQuery.Columns.Add("[PLSupplierBank].[NonUKSortCode]");
            // Each of these correlated subqueries takes one ContactValue for the row's
            // PLSupplierContactID and a single SYSContactTypeID, under the alias ProcessRow reads;
            // with no value of that type, or no contact on the row, the subquery yields NULL.
            _selectQuery.Columns.Add("(SELECT TOP 1 ContactValue FROM PLSupplierContactValue PLSCV"
                            + " WHERE PLSCV.PLSupplierContactID = PLSupplierContact.PLSupplierContactID"
                            + " AND PLSCV.SYSContactTypeID = 0) AS [Telephone]");
            _selectQuery.Columns.Add("(SELECT TOP 1 ContactValue FROM PLSupplierContactValue PLSCV"
                            + " WHERE PLSCV.PLSupplierContactID = PLSupplierContact.PLSupplierContactID"
                            + " AND PLSCV.SYSContactTypeID = 1) AS [Fax]");
            _selectQuery.Columns.Add("(SELECT TOP 1 ContactValue FROM PLSupplierContactValue PLSCV"
                            + " WHERE PLSCV.PLSupplierContactID = PLSupplierContact.PLSupplierContactID"
                            + " AND PLSCV.SYSContactTypeID = 2) AS [Email]");
            _selectQuery.Columns.Add("(SELECT TOP 1 ContactValue FROM PLSupplierContactValue PLSCV"
                            + " WHERE PLSCV.PLSupplierContactID = PLSupplierContact.PLSupplierContactID"
                            + " AND PLSCV.SYSContactTypeID = 3) AS [Website]");
            _selectQuery.Columns.Add("(SELECT TOP 1 ContactValue FROM PLSupplierContactValue PLSCV"
                            + " WHERE PLSCV.PLSupplierContactID = PLSupplierContact.PLSupplierContactID"
                            + " AND PLSCV.SYSContactTypeID = 5) AS [Mobile]");
            // The inner joins below drop any supplier lacking a matching bank, payment group,
            // currency, ISO code or default tax rate row; the full outer joins keep suppliers
            // whose country, location or contact is missing, leaving those columns NULL.
            _selectQuery.Tables.Add("[PLSupplierAccount]");
            // SYSCountryCode is joined twice, here under the alias SupplierCountryCode for the
            // account's country and again below for the location's country; the alias lets both
            // Code columns be selected separately.
            _selectQuery.Joins.Add(new Database.SqlBuilder.Objects.Join { JoinType = Quaberia.Database.SqlBuilder.Enums.JoinTypeEnum.FullOuterJoin, ToTable = "[SYSCountryCode]", ToColumn = "[SYSCountryCodeID]", Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.EqualTo, FromTable = "[PLSupplierAccount]", FromColumn = "[SYSCountryCodeID]", ToTableAlias = "SupplierCountryCode" });
            // A supplier with several PLSupplierBank rows, or several locations or contacts, comes
            // back once per combination, and ProcessRow builds a record from each such row.
            _selectQuery.Joins.Add(new Database.SqlBuilder.Objects.Join { JoinType = Quaberia.Database.SqlBuilder.Enums.JoinTypeEnum.InnerJoin, ToTable = "[PLSupplierBank]", ToColumn = "[PLSupplierAccountID]", Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.EqualTo, FromTable = "[PLSupplierAccount]", FromColumn = "[PLSupplierAccountID]" });
            _selectQuery.Joins.Add(new Database.SqlBuilder.Objects.Join { JoinType = Quaberia.Database.SqlBuilder.Enums.JoinTypeEnum.InnerJoin, ToTable = "[PLPaymentGroup]", ToColumn = "[PLPaymentGroupID]", Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.EqualTo, FromTable = "[PLSupplierAccount]", FromColumn = "[PLPaymentGroupID]" });
            _selectQuery.Joins.Add(new Database.SqlBuilder.Objects.Join { JoinType = Quaberia.Database.SqlBuilder.Enums.JoinTypeEnum.InnerJoin, ToTable = "[SYSCurrency]", ToColumn = "[SYSCurrencyID]", Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.EqualTo, FromTable = "[PLSupplierAccount]", FromColumn = "[SYSCurrencyID]" });
            _selectQuery.Joins.Add(new Database.SqlBuilder.Objects.Join { JoinType = Quaberia.Database.SqlBuilder.Enums.JoinTypeEnum.InnerJoin, ToTable = "[SYSCurrencyISOCode]", ToColumn = "[SYSCurrencyISOCodeID]", Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.EqualTo, FromTable = "[SYSCurrency]", FromColumn = "[SYSCurrencyISOCodeID]" });
            _selectQuery.Joins.Add(new Database.SqlBuilder.Objects.Join { JoinType = Quaberia.Database.SqlBuilder.Enums.JoinTypeEnum.InnerJoin, ToTable = "[SYSTaxRate]", ToColumn = "[SYSTaxRateID]", Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.EqualTo, FromTable = "[PLSupplierAccount]", FromColumn = "[DefaultSYSTaxRateID]" });
            _selectQuery.Joins.Add(new Database.SqlBuilder.Objects.Join { JoinType = Database.SqlBuilder.Enums.JoinTypeEnum.FullOuterJoin, ToTable = "[PLSupplierLocation]", ToColumn = "[PLSupplierAccountID]", Comparison = Database.SqlBuilder.Enums.ComparisonEnum.EqualTo, FromTable = "[PLSupplierAccount]", FromColumn = "[PLSupplierAccountID]" });
            _selectQuery.Joins.Add(new Database.SqlBuilder.Objects.Join { JoinType = Database.SqlBuilder.Enums.JoinTypeEnum.FullOuterJoin, ToTable = "[SYSCountryCode]", ToColumn = "[SYSCountryCodeID]", Comparison = Database.SqlBuilder.Enums.ComparisonEnum.EqualTo, FromTable = "[PLSupplierLocation]", FromColumn = "[SYSCountryCodeID]" });
            _selectQuery.Joins.Add(new Database.SqlBuilder.Objects.Join { JoinType = Database.SqlBuilder.Enums.JoinTypeEnum.FullOuterJoin, ToTable = "[PLSupplierContact]", ToColumn = "[PLSupplierLocationID]", Comparison = Database.SqlBuilder.Enums.ComparisonEnum.EqualTo, FromTable = "[PLSupplierLocation]", FromColumn = "[PLSupplierLocationID]" });

            // Registers the tables of this query for Supplier custom fields;
            // GetCustomFieldCollectionForConnectObject in ProcessRow depends on this registration
            // having been made.
            RegisterConnectObjectCustomFieldTables<Supplier>("PLSupplierAccount", "PLSupplierContact", "PLSupplierLocation", "SYSCurrency", "SYSCurrencyISOCode", "SYSTaxRate", "SYSCountryCode");
        }

		/// <summary>
		/// Builds one Supplier per result row, serializes it and clears _record; the order matters
		/// because the external Id needs AccountReference and the contact takes its company from
		/// the record.
		/// </summary>
		protected override void ProcessRow(System.Data.SqlClient.SqlDataReader row)
		{
			// The row's OpLock and creation time go to the base task before anything else, so they
			// are handed over even if building or serializing the record throws later.
			UpdateWorkingOpLock(row.GetLong("OpLock"));
			UpdateWorkingDateTimeCreated(row.GetDateTime("DateTimeCreated"));

			_record = new Supplier
			{
				UniqueId = row.GetString("PLSupplierAccountID"),                
				AccountReference = row.GetString("SupplierAccountNumber"),
				Balance = row.GetDouble("AccountBalance"),
				CompanyName = row.GetString("SupplierAccountName"),
				ShortName = row.GetString("SupplierAccountShortName"),
				CreditLimit = row.GetDouble("CreditLimit"),
				Currency = row.GetString("CurrencyCode"),
				TaxCode = row.GetInt("TaxCode"),
				CountryCode = row.GetString("SupplierCountryCode"),
				TermsAgreed = row.GetBool("TermsAgreed"),
				VatNumber = row.GetString("TaxRegistrationNumber"),
				KeepTransactionsFor = row.GetInt("MonthsToKeepTransactionsFor"),
				PaymentGroup = row.GetShort("PaymentGroup"),
				PaymentGroupDescription = row.GetString("PaymentGroupDescription")
			};
			// Must follow the initializer: the Id is obtained from Truth using the account
			// reference just read and the parent task's Id.
			_record.Id = Truth.GetExternalId(_record, _record.AccountReference, Parent.Id);
			// AddressLine4 is mapped to Town, and Company is copied from the supplier's name
			// rather than read again from the row.
			var contact = new Contact
			{
				Address1 = row.GetString("AddressLine1"),
				Address2 = row.GetString("AddressLine2"),
				Address3 = row.GetString("AddressLine3"),
				Town = row.GetString("AddressLine4"),
				Company = _record.CompanyName,
				ContactName = row.GetString("ContactName"),
				Country = row.GetString("CountryCode"),
				Email = row.GetString("Email"),
				Fax = row.GetString("Fax"),
				Mobile = row.GetString("Mobile"),
				Postcode = row.GetString("PostCode"),
				Telephone = row.GetString("Telephone"),
				Website = row.GetString("Website")
			};
			// FullName is filled from ContactName here so that the SetCompany call further down
			// receives it.
			contact.FullName = contact.ContactName;

            // A bank is attached only when the sort code is neither NULL nor empty; otherwise the
            // supplier is exported with no bank added here, even though the inner join required a
            // PLSupplierBank row.
            var sortCode = row.GetString("SortCode");
            if (!string.IsNullOrEmpty(sortCode))
            {
                // Every field except OnlineReceipts comes from this row's PLSupplierBank columns;
                // OnlineReceipts is explicitly set to null.
                var bank = new WeltaFen.Objects.Bank
                {
                    AccountName = row.GetString("AccountName"),
                    AccountNumber = row.GetString("AccountNumber"),
                    SortCode = sortCode,
                    BankPaymentReference = row.GetString("BankPaymentReference"),
                    IBAN = row.GetString("IBANNumber"),
                    BICSwift = row.GetString("BICNumber"),
                    RollNumber = row.GetString("RollNumber"),
                    BACSRef = row.GetString("BACSReference"),
                    AdditionalReference = row.GetString("AdditionalReference"),
                    NonUKSortCode = row.GetString("NonUKSortCode"),
                    OnlineReceipts = null
                };

                _record.Banks.Add(bank);
            }

            _selectQuery.Columns.Add("[PLSupplierBank].[BankPaymentReference]");
            _selectQuery.Columns.Add("[PLSupplierBank].[IBANNumber]");
            _selectQuery.Columns.Add("[PLSupplierBank].[BICNumber]");
            _selectQuery.Columns.Add("[PLSupplierBank].[RollNumber]");
            _selectQuery.Columns.Add("[PLSupplierBank].[BACSReference]");
            _selectQuery.Columns.Add("[PLSupplierBank].[AdditionalReference]");
            _selectQuery.Columns.Add("[PLSupplierBank].[NonUKSortCode]");

            // Custom fields are computed only once the record is fully populated, using the tables
            // registered in Configure.
            _record.CustomFields = GetCustomFieldCollectionForConnectObject(_record);

			// Runs after FullName has been set, passing the company and full name held on the
			// contact.
			contact.SetCompany(contact.Company, contact.FullName);

			// The same contact object is assigned as both the delivery and the invoice address.
			_record.SupplierDeliveryAddress = _record.SupplierInvoiceAddress = contact;

			// _record is still set while this runs, which is the condition
			// CustomProcessSerializeError checks before it logs.
			SerializeCurrentRecord();

            // Once the record is cleared, CustomProcessSerializeError logs nothing until the next
            // row sets _record again.
            _record = null;
		}

        /// <summary>
        /// Logs a message naming the account reference of the supplier being exported; it writes
        /// nothing when there is no log or no current record, and the exception is not rethrown
        /// here.
        /// </summary>
        protected override void CustomProcessSerializeError(Exception exception)
        {
            if (_log != null && _record != null)
            {
                string errorText = string.Format("Supplier with A/C Ref {0} could not be exported because it contains an invalid character", _record.AccountReference);
                _log.Error(errorText);
            }
        }
    }
}

/*
 * Exports Sage 200 currencies as Currency objects, following the same shape as the allocation and
 * country runtimes. It uses a currency collection, the SYSCurrency key table, a new-record filter
 * on creation time (>=) and a modified filter on OpLock (>). ProcessRecord maps each currency and
 * looks up its external Id from the primary key text and the parent task Id. It then attaches
 * custom fields registered in Initialise and reports the currency's OpLock and creation time to
 * the base runtime.
 */
using System;
using System.Collections.Generic;
using Sage.Accounting;
using Sage.ObjectStore;
using WeltaFen.Objects;
using Quaberia.Core;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;

namespace WeltaFen.Sage200V12
{
    public class ExportCurrenciesV2Runtime : BaseSdkExportTaskRuntime<PersistentFinancialCurrency, Currency>
    {
        protected override void Initialise()
        {
            RegisterConnectObjectCustomFieldTables<Currency>(new string[] { "SYSCurrency" });
        }

        internal override PersistentObjectCollection GetCollection()
        {
            return new PersistentFinancialCurrencies();
        }

        internal override string GetKeyFilterProperty()
        {
            return "SYSCurrency";
        }

        internal override List<WhereClause> GetNewFilters(PersistentObjectCollection collection)
        {
            List<WhereClause> wheres = new List<WhereClause>();

            WhereClause singleWhereClause = new WhereClause();

            singleWhereClause.Where.Add(new Where
            {
                FieldName = "SYSCurrency.DateTimeCreated",
                Comparison = ComparisonEnum.GreaterThanOrEqual,
                LiteralValue = false,
                Value = ExportSettings.DateTimeCreated
            });

            wheres.Add(singleWhereClause);

            return wheres;
        }

        internal override List<WhereClause> GetModifiedFilters(PersistentObjectCollection collection)
        {
            List<WhereClause> wheres = new List<WhereClause>();

            WhereClause singleWhereClause = new WhereClause();

            // The stored OpLock value is marked literal, unlike the creation date in the
            // new-record filter, and only strictly greater OpLocks match.
            singleWhereClause.Where.Add(new Where
            {
                FieldName = "SYSCurrency.OpLock",
                Comparison = ComparisonEnum.GreaterThan,
                LiteralValue = true,
                Value = GetTaskOpLockValueForQuery()
            });

            wheres.Add(singleWhereClause);

            return wheres;
        }

        internal override string GetElementName()
        {
            return "Currencies";
        }

        internal override Currency ProcessRecord(PersistentFinancialCurrency financialCurrency)
        {
            // uniqueId feeds UniqueId, the external Id lookup and Number; int.Parse turns the key
            // text back into an integer, so key 3 gives UniqueId "3" and Number 3, and it throws
            // if the text is not a valid Int32.
            var uniqueId = financialCurrency.PrimaryKey.Value.ToString();

            // ExchangeRate is OneUnitBaseEquals cast to double, and Code comes from the linked ISO
            // code record rather than from the currency row itself.
            var currency = new Currency
            {
                Id = Truth.GetExternalId(new Currency(), uniqueId, Parent.Id),
                UniqueId = uniqueId,
                Name = financialCurrency.Name,
                Number = int.Parse(uniqueId),
                Code = financialCurrency.SYSCurrencyISOCode.Code,
                EmuMember = financialCurrency.ThisIsEuroCurrency,
                ExchangeRate = (double)financialCurrency.OneUnitBaseEquals,
                Symbol = financialCurrency.Symbol,
                BaseCurrency = financialCurrency.ThisIsBaseCurrency
            };

            AddCustomFieldCollectionToConnectObject(financialCurrency, currency);

            // Reached only when mapping succeeded, so a failing int.Parse leaves the working
            // OpLock and creation time unchanged.
            UpdateWorkingOpLock(financialCurrency.OpLock);
            UpdateWorkingCreatedDate(financialCurrency.DateTimeCreated);

            return currency;
        }

        /// <summary>
        /// Log an error when a serialize error occurs.
        /// </summary>
        /// <param name="record">The currency containing invalid data.</param>
        /// <param name="exception">The exception details.</param>
        protected override void CustomProcessSerializeError(Currency record, Exception exception)
        {
            // The logged message names the currency only by its ISO code.
            var message = $"Currency with code {record.Code} could not be exported because it contains an invalid character";

            Parent.Log.Error(message);
        }
    }
}

using System;
using System.Collections.Generic;
using Sage.Accounting;
using Sage.ObjectStore;
using WeltaFen.Objects;
using static Quaberia.Core.RunTime;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;

namespace WeltaFen.Sage200V10
{
    /// <summary>
    /// Exports currencies with exchange rate, ISO code and base-currency flag, picking up those
    /// created since the stored creation date or changed since the stored OpLock.
    /// </summary>
    public class ExportCurrenciesV2Runtime : BaseSdkExportTaskRuntime<PersistentFinancialCurrency, Currency>
    {
        protected override void Initialise()
        {
            RegisterConnectObjectCustomFieldTables<Currency>(new[] { "SYSCurrency" });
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
            List<WhereClause> whereClauses = new List<WhereClause>();
            WhereClause whereClause = new WhereClause();
            List<Where> clauses = whereClause.Where;

            clauses.Add(new Where
            {
                FieldName = "SYSCurrency.DateTimeCreated",
                Comparison = ComparisonEnum.GreaterOrEquals,
                LiteralValue = false,
                Value = ExportSettings.DateTimeCreated
            });

            whereClauses.Add(whereClause);

            return whereClauses;
        }

        internal override List<WhereClause> GetModifiedFilters(PersistentObjectCollection collection)
        {
            List<WhereClause> whereClauses = new List<WhereClause>();
            WhereClause whereClause = new WhereClause();
            List<Where> clauses = whereClause.Where;

            clauses.Add(new Where
            {
                FieldName = "SYSCurrency.OpLock",
                Comparison = ComparisonEnum.GreaterThan,
                LiteralValue = true,
                Value = GetTaskOpLockValueForQuery()
            });

            whereClauses.Add(whereClause);

            return whereClauses;
        }

        internal override string GetElementName()
        {
            return "Currencies";
        }

        internal override Currency ProcessRecord(PersistentFinancialCurrency financialCurrency)
        {
            var uniqueId = financialCurrency.PrimaryKey.Value.ToString();

            Currency currency = new Currency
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
            UpdateWorkingOpLock(financialCurrency.OpLock);
            UpdateWorkingCreatedDate(financialCurrency.DateTimeCreated);

            return currency;
        }

        protected override void CustomProcessSerializeError(Currency record, Exception exception)
        {
            var errorMessage = String.Format("Currency with code {0} could not be exported because it contains an invalid character", record.Code);
            Parent.Log.Error(errorMessage);
        }
    }
}

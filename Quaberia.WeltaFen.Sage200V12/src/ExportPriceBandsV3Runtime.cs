/*
 * Exports Sage 200 price bands as PriceList records, each holding a Price for the stock item
 * prices linked to the band. The base runtime selects bands through the new or modified filters.
 * Both filters left-join StockItemPrice, so a change to a price in a band also brings the band
 * back. ProcessRecord converts each band, caching currency and stock item lookups by database key,
 * and in oplock mode limits the band's prices to those whose OpLock is at least _oplockBytes. The
 * band and each exported price all feed the working oplock and created-date values.
 */
using System;
using System.Collections.Generic;
using Sage.Accounting;
using WeltaFen.Objects;
using Core = Quaberia.Core;

namespace WeltaFen.Sage200V12
{
    public class ExportPriceBandsV3Runtime : BaseSdkExportTaskRuntime<PersistentPriceBand, PriceList>
    {
        /// <summary>
        /// Decimal places kept when a price is converted by the band's exchange rate.
        /// </summary>
        private const int DecimalPrecision = 5;
        /// <summary>
        /// Passed by ref to GetRecord with the currency database key, as a string, as its key.
        /// </summary>
        private Dictionary<string, object> _currencyCache;
        /// <summary>
        /// Same pattern as the currency cache, keyed by the stock item database key.
        /// </summary>
        private Dictionary<string, object> _stockItemCache;

        protected override void Initialise()
        {
            // Price custom fields map to the StockItemPrice table and PriceList custom fields to
            // PriceBand, matching the pairs later passed to
            // AddCustomFieldCollectionToConnectObject.
            RegisterConnectObjectCustomFieldTables<Price>(new string[] { "StockItemPrice" });
            RegisterConnectObjectCustomFieldTables<PriceList>(new string[] { "PriceBand" });
        }

        internal override Sage.ObjectStore.PersistentObjectCollection GetCollection()
        {
            return new PersistentPriceBands();
        }

        internal override string GetKeyFilterProperty()
        {
            return "PriceBand";
        }

        internal override List<Quaberia.Database.SqlBuilder.Objects.WhereClause> GetNewFilters(Sage.ObjectStore.PersistentObjectCollection collection)
        {
            List<Quaberia.Database.SqlBuilder.Objects.WhereClause> whereClauses = new List<Quaberia.Database.SqlBuilder.Objects.WhereClause>();

            // A left join keeps bands that have no prices; on those rows the StockItemPrice
            // columns are null, so only the band's own date can match.
            Sage.ObjectStore.Join join = new Sage.ObjectStore.Join(
                "PriceBand",
                "StockItemPrice",
                "PriceBandID",
                "PriceBandID");

            join.Type = Sage.Common.Data.JoinType.Left;
            collection.Query.Joins.Add(join);

            // A band matches when it or a joined price was created after
            // ExportSettings.DateTimeCreated; the OR sub-clause lets a new price in an older band
            // qualify.
            Quaberia.Database.SqlBuilder.Objects.WhereClause whereClause = new Quaberia.Database.SqlBuilder.Objects.WhereClause
            {
                Where =
                {
                    new Quaberia.Database.SqlBuilder.Objects.Where
                    {
                        FieldName = "PriceBand.DateTimeCreated",
                        Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.GreaterThan,
                        LiteralValue = false,
                        Value = ExportSettings.DateTimeCreated,
                        SubClauses =
                        {
                            new Quaberia.Database.SqlBuilder.Objects.SubWhere
                            {
                                LogicOperator = Quaberia.Database.SqlBuilder.Enums.LogicOperatorEnum.Or,
                                FieldName = "StockItemPrice.DateTimeCreated",
                                Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.GreaterThan,
                                LiteralValue = false,
                                Value = ExportSettings.DateTimeCreated
                            }
                        }
                    }
                }
            };

            whereClauses.Add(whereClause);

            return whereClauses;
        }

        internal override List<Quaberia.Database.SqlBuilder.Objects.WhereClause> GetModifiedFilters(Sage.ObjectStore.PersistentObjectCollection collection)
        {
            List<Quaberia.Database.SqlBuilder.Objects.WhereClause> whereClauses = new List<Quaberia.Database.SqlBuilder.Objects.WhereClause>();

            string opLock = GetTaskOpLockValueForQuery();

            Sage.ObjectStore.Join join = new Sage.ObjectStore.Join(
                "PriceBand",
                "StockItemPrice",
                "PriceBandID",
                "PriceBandID");

            join.Type = Sage.Common.Data.JoinType.Left;
            collection.Query.Joins.Add(join);

            // Same join and OR shape as GetNewFilters, but it tests OpLock >= the task's oplock
            // value, with LiteralValue set to true, unlike the date filters.
            Quaberia.Database.SqlBuilder.Objects.WhereClause whereClause = new Quaberia.Database.SqlBuilder.Objects.WhereClause
            {
                Where =
                {
                    new Quaberia.Database.SqlBuilder.Objects.Where
                    {
                        FieldName = "PriceBand.OpLock",
                        Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.GreaterThanEquals,
                        LiteralValue = true,
                        Value = opLock,
                        SubClauses =
                        {
                            new Quaberia.Database.SqlBuilder.Objects.SubWhere
                            {
                                LogicOperator = Quaberia.Database.SqlBuilder.Enums.LogicOperatorEnum.Or,
                                FieldName = "StockItemPrice.OpLock",
                                Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.GreaterThanEquals,
                                LiteralValue = true,
                                Value = opLock
                            }
                        }
                    }
                }
            };

            whereClauses.Add(whereClause);

            return whereClauses;
        }

        internal override string GetElementName()
        {
            return "PriceLists";
        }
        private object GetCurrency(PersistentPriceBand persistentPriceBand)
        {
            // The cached object keeps only the ISO code and OneUnitBaseEquals, which ProcessRecord
            // reads dynamically.
            return GetRecord(ref _currencyCache, persistentPriceBand.CurrencyDbKey.ToString(), () =>
            {
                var currency = persistentPriceBand.Currency;
                return new
                {
                    Code = currency.SYSCurrencyISOCode.Code,
                    OneUnitBaseEquals = currency.OneUnitBaseEquals
                };
            });
        }


        internal override PriceList ProcessRecord(PersistentPriceBand priceBand)
        {
            // The band's primary key becomes UniqueId and is the key used, with the parent task's
            // Id, to look up the external Id.
            string priceBandKey = priceBand.PrimaryKey.Value.ToString();
            dynamic currency = GetCurrency(priceBand);
            var result = new PriceList
            {
                Id = Core.RunTime.Truth.GetExternalId(new PriceList(), priceBandKey, Parent.Id),
                UniqueId = priceBandKey,
                Name = priceBand.Name,
                Reference = priceBand.Name,
                Currency = currency.Code,
                ExchangeRate = currency.OneUnitBaseEquals,
                Type = PriceListType.Standard
            };

            // In oplock mode the price collection is filtered and reloaded, so only prices with
            // OpLock at or above _oplockBytes are exported. Other modes export every price of the
            // band.
            if (ExportSettings.ExportType == Core.Objects.ExportTypeEnum.OpLocks)
            {
                priceBand.StockItemPrices.Query.Filters.Add(new Sage.ObjectStore.Filter("OpLock", Sage.Common.Data.FilterOperator.GreaterThanEquals, _oplockBytes));
                priceBand.StockItemPrices.Find();
            }

            foreach (PersistentStockItemPrice stockItemPrice in priceBand.StockItemPrices)
            {
                result.Prices.Add(ProcessStockItemPrice(stockItemPrice, currency.OneUnitBaseEquals));
            }

            if (ExportSettings.ExportType == Core.Objects.ExportTypeEnum.OpLocks)
            {
                //Removing the oplock filter, so that it doesn't mess up any future queries
                priceBand.StockItemPrices.Query.Filters.RemoveAt(priceBand.StockItemPrices.Query.Filters.Count - 1);
            }

            AddCustomFieldCollectionToConnectObject(priceBand, result);

            // Each price also reports its values in ProcessStockItemPrice, so the working values
            // take item prices into account.
            UpdateWorkingOpLock(priceBand.OpLock);
            UpdateWorkingCreatedDate(priceBand.DateTimeCreated);

            return result;
        }
        private object GetStockItem(PersistentStockItemPrice persistentStockItemPrice)
        {
            return GetRecord(ref _stockItemCache, persistentStockItemPrice.ItemDbKey.ToString(), () =>
            {
                return new
                {
                    StockCode = persistentStockItemPrice.Item.Code
                };
            });
        }

        private Price ProcessStockItemPrice(PersistentStockItemPrice stockItemPrice, decimal exchangeRate)
        {
            dynamic stockItem = GetStockItem(stockItemPrice);
            var result = new Price
            {
                UniqueId = stockItemPrice.PrimaryKey.Value.ToString(),
                ExternalReference = stockItem.StockCode,
                StockCode = stockItem.StockCode,
                StoredPrice = (double)(stockItemPrice.UseStandard ? Math.Round(stockItemPrice.Price * exchangeRate, DecimalPrecision) : stockItemPrice.Price),
                BaseStoredPrice = (double)(stockItemPrice.UseStandard ? stockItemPrice.Price : Math.Round(stockItemPrice.Price / exchangeRate, DecimalPrecision)),
                Value = 0,
                UseStandard = stockItemPrice.UseStandard
            };

            // result is passed by ref, after every field is set, so the call can update or replace
            // it.
            ReadExternalIdFromTruth(ref result);

            AddCustomFieldCollectionToConnectObject(stockItemPrice, result);

            UpdateWorkingOpLock(stockItemPrice.OpLock);
            UpdateWorkingCreatedDate(stockItemPrice.DateTimeCreated);

            return result;
        }

        protected override void CustomProcessSerializeError(PriceList record, Exception exception)
        {
            // Reference and Name both hold priceBand.Name, so the message shows the band name
            // twice. The error is only logged here.
            string errorMessage = $"Price list with reference {record.Reference} and name {record.Name} could not be exported because it contains an invalid character";
            Parent.Log.Error(errorMessage);

        }
    }
}

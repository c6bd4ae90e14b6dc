/*
 * Exports price bands, with their stock item prices, as PriceList records that each hold a list of
 * Price entries. Configure builds a select query that joins PriceBand to StockItemPrice, StockItem
 * and the currency tables, and orders rows by band ID and then stock code. It also builds filter
 * clauses for modified rows (OpLock above a stored value) and for new rows (created on or after a
 * stored time). ProcessRow runs once per row and gets a Price from ProcessPrice, which also moves
 * the working OpLock and creation time forward. Consecutive rows that share a band ID are gathered
 * into one PriceList.
 */
namespace WeltaFen.Sage200V10
{
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    
    using WeltaFen.Objects;
    using Quaberia.Core.Attributes;
    using Quaberia.Core.Extensions;
    using Quaberia.Database.SqlBuilder;
    using Quaberia.Database.SqlBuilder.Objects;
    using Quaberia.Database.SqlBuilder.Enums;

    [HelpLinkAttribute("sage-200/export-price-bands.html")]
    [Serializable]
    public class ExportPriceBandsV2 : BaseExportTask<PriceList>
    { 
        /// <summary>
        /// Holds the Price built for the current row. ProcessPrice sets it and ProcessRow then adds
        /// it, so those two calls must stay in that order. It is left out of serialization of the
        /// task.
        /// </summary>
        [NonSerialized]
        private Price _price = null;

        public ExportPriceBandsV2() : base("PriceLists", "price_bands", null)
        {
            Name = "Export Price Bands";
        }

        protected override void Configure()
        {
            // Each table's OpLock gets its own clause, so a change to either the band or one of
            // its prices can be tested.
            _modifiedWhere = new List<WhereClause>();
            _modifiedWhere.Add(new WhereClause
            {
                Where = new List<Where>
                {
                    new Where
                    {
                        // OpLock is converted to bigint so it compares as a number. This matches
                        // the columns that ProcessPrice reads with GetLong.
                        FieldName = "CONVERT(bigint, [PriceBand].[OpLock])",
                        Comparison = ComparisonEnum.GreaterThan,
                        LiteralValue = true,
                        Value = ExportSettings.OpLockQueryValue
                    }
                }
            });

            _modifiedWhere.Add(new WhereClause
            {
                Where = new List<Where>
                {
                    new Where
                    {
                        FieldName = "CONVERT(bigint, [StockItemPrice].[OpLock])",
                        Comparison = ComparisonEnum.GreaterThan,
                        LiteralValue = true,
                        Value = ExportSettings.OpLockQueryValue
                    }
                }
            });

            // The comparison is inclusive, so a row created at exactly the stored time is not
            // skipped.
            _newWhere = new List<WhereClause>();
            _newWhere.Add(new WhereClause
            {
                Where = new List<Where>
                {
                    new Where
                    {
                        FieldName = "[PriceBand].[DateTimeCreated]",
                        Comparison = ComparisonEnum.GreaterOrEquals,
                        LiteralValue = false,
                        Value = ExportSettings.DateTimeCreated
                    }
                }
            });

            _newWhere.Add(new WhereClause
            {
                Where = new List<Where>
                {
                    new Where
                    {
                        FieldName = "[StockItemPrice].[DateTimeCreated]",
                        Comparison = ComparisonEnum.GreaterOrEquals,
                        LiteralValue = false,
                        Value = ExportSettings.DateTimeCreated
                    }
                }
            });

            // Every join is an inner join, so a band with no prices, or whose currency has no ISO
            // code row, yields no rows at all.
            _selectQuery = new SelectQuery();
            _selectQuery.Columns.Add("[PriceBand].[PriceBandID]");
            _selectQuery.Columns.Add("[PriceBand].[Name]");
            _selectQuery.Columns.Add("[SYSCurrencyISOCode].[Code] AS CurrencyCode");
            _selectQuery.Columns.Add("CONVERT(bigint, [PriceBand].[OpLock]) AS [PriceBandOplock]");
            _selectQuery.Columns.Add("[StockItemPrice].[StockItemPriceID]");
            _selectQuery.Columns.Add("[StockItemPrice].[Price]");
            _selectQuery.Columns.Add("CONVERT(bigint, [StockItemPrice].[OpLock]) AS [PriceOplock]");
            _selectQuery.Columns.Add("[StockItem].[Code]");
            _selectQuery.Columns.Add("[PriceBand].[DateTimeCreated] AS [PriceBandDateTimeCreated]");
            _selectQuery.Columns.Add("[StockItemPrice].[DateTimeCreated] AS [StockItemPriceDateTimeCreated]");
            _selectQuery.Tables.Add("[PriceBand]");
            _selectQuery.Joins.Add(new Join
            {
                JoinType = JoinTypeEnum.InnerJoin,
                ToTable = "[StockItemPrice]",
                ToColumn = "[PriceBandID]",
                Comparison = ComparisonEnum.Equals,
                FromTable = "[PriceBand]",
                FromColumn = "[PriceBandID]"
            });

            _selectQuery.Joins.Add(new Join
            {
                JoinType = JoinTypeEnum.InnerJoin,
                ToTable = "[StockItem]",
                ToColumn = "[ItemID]",
                Comparison = ComparisonEnum.Equals,
                FromTable = "[StockItemPrice]",
                FromColumn = "[ItemID]"
            });

            _selectQuery.Joins.Add(new Join
            {
                JoinType = JoinTypeEnum.InnerJoin,
                ToTable = "[SYSCurrency]",
                ToColumn = "[SYSCurrencyID]",
                Comparison = ComparisonEnum.Equals,
                FromTable = "[PriceBand]",
                FromColumn = "[CurrencyID]"
            });

            _selectQuery.Joins.Add(new Join
            {
                JoinType = JoinTypeEnum.InnerJoin,
                ToTable = "[SYSCurrencyISOCode]",
                ToColumn = "[SYSCurrencyISOCodeID]",
                Comparison = ComparisonEnum.Equals,
                FromTable = "[SYSCurrency]",
                FromColumn = "[SYSCurrencyISOCodeID]"
            });

            // Ordering by band ID keeps all rows of one band together, which the grouping in
            // ProcessRow depends on. Ordering by stock code then fixes the order of prices within
            // a band.
            _selectQuery.OrderBy.Add(new OrderBy
            {
                FieldName = "[PriceBand].[PriceBandID]",
                SortOrder = SortingEnum.Ascending
            });
            
            _selectQuery.OrderBy.Add(new OrderBy
            {
                FieldName = "[StockItem].[Code]",
                SortOrder = SortingEnum.Ascending
            });
            
            // Registers StockItemPrice and PriceBand as the custom field tables for Price and
            // PriceList. The GetCustomFieldCollectionForConnectObject calls below rely on this
            // registration.
            RegisterConnectObjectCustomFieldTables<Price>("StockItemPrice");
            RegisterConnectObjectCustomFieldTables<PriceList>("PriceBand");
        }

        protected override void ProcessRow(SqlDataReader row)
        {
            var priceBandId = row.GetString("PriceBandID");
            
            // The price is built first, so the working OpLock and creation time advance on every
            // row, whether or not a new list starts.
            ProcessPrice(row);

            // A new list starts when there is no current list or the band ID changes. For example,
            // with rows B1, B1, B2, the first row creates B1, the second adds to it, and the third
            // serializes B1 and starts B2.
            if (_record == null || _record.UniqueId != priceBandId || _record == null)
            {
                if (_record != null)
                {
                    SerializeCurrentRecord();
                }

                // The band's Name fills both Name and Reference.
                _record = new PriceList()
                {
                    UniqueId = priceBandId,
                    Name = row.GetString("Name"),
                    Reference = row.GetString("Name"),
                    Currency = row.GetString("CurrencyCode"),
                    Type = PriceListType.Both
                };

                _record.CustomFields = GetCustomFieldCollectionForConnectObject(_record);
                // The external Id is looked up from the band ID together with the parent's Id.
                _record.Id = Quaberia.Core.RunTime.Truth.GetExternalId(_record, _record.UniqueId, Parent.Id);
            }

            // Each row adds exactly one price to the current list.
            _record.Prices.Add(_price);
        }
        
        private void ProcessPrice(SqlDataReader row)
        {
            var priceBandOplock = row.GetLong("PriceBandOplock");
            var priceOplock = row.GetLong("PriceOplock");
            // Keeps the higher of the two OpLocks. For example, band 500 and price 720 pass 720.
            UpdateWorkingOpLock(Math.Max(priceBandOplock, priceOplock));
            var priceBandDateTimeCreated = row.GetDateTime("PriceBandDateTimeCreated");
            var stockItemPriceDateTimeCreated = row.GetDateTime("StockItemPriceDateTimeCreated");
            // Passes the later of the two creation times, so a newer price row moves the marker
            // even when its band is older.
            UpdateWorkingDateTimeCreated(priceBandDateTimeCreated > stockItemPriceDateTimeCreated ? priceBandDateTimeCreated : stockItemPriceDateTimeCreated);

            // The stock code fills both ExternalReference and StockCode. The database price goes
            // into StoredPrice, while Value is set to 0.
            _price = new Price
            {
                UniqueId = row.GetString("StockItemPriceID"),
                ExternalReference = row.GetString("Code"),
                StockCode = row.GetString("Code"),
                StoredPrice = row.GetDouble("Price"),
                Value = 0
            };

            _price.CustomFields = GetCustomFieldCollectionForConnectObject(_price);
        }

        protected override void CustomProcessSerializeError(Exception exception)
        {
            // Logs only when both a log and a current list exist. The message names the current
            // list's Reference and Name.
            if (_log != null && _record != null)
            {
                var error = string.Format("Price list with reference {0} and name {1} could not be exported because it contains an invalid character", _record.Reference, _record.Name);
                _log.Error(error);
            }
        }
    }
}

/*
 * Builds an incremental export of Sage 200 customer discount groups as DiscountGroup objects by
 * filling in the hooks of BaseSdkExportTaskRuntime: the source collection, the key property, the
 * output element name and the filters that pick rows. Initialise registers the fourteen tables
 * whose custom fields belong to a DiscountGroup. GetNewFilters and GetModifiedFilters each append
 * the same thirteen left joins to the collection they are given and return one WhereClause. That
 * clause selects a group when its own row, or any linked discount, product, unit or price row, is
 * past the marks held in ExportSettings: creation time for new records, OpLock for modified ones.
 */
using System;
using System.Collections.Generic;
using Sage.ObjectStore;
using Quaberia.Common;
using WeltaFen.Objects;
using Quaberia.Core.Objects;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;
using Sage.Accounting;
using Join = Sage.ObjectStore.Join;

namespace WeltaFen.Sage200V12
{
    /// <summary>Custom export runtime for discount groups.</summary>
    public partial class ExportDiscountGroupsV2Runtime : BaseSdkExportTaskRuntime<PersistentCustomerDiscountGroup, DiscountGroup>
    {
        /// <summary>
        /// Untyped caches keyed by string, so a reader must cast each value. As fields they start
        /// as null until something assigns them, so any code that reads one must create it or check
        /// it first.
        /// </summary>
        private Dictionary<string, object> _productGroupDiscountCache;
        private Dictionary<string, object> _productGroupCache;
        private Dictionary<string, object> _stockItemDiscountCache;
        private Dictionary<string, object> _stockItemCache;
        private Dictionary<string, object> _unitCache;
        private Dictionary<string, object> _priceBandCache;
        private Dictionary<string, object> _currencyCache;

        /// <inheritdoc />
        protected override void Initialise()
        {
            // The fourteen names are the root CustomerDiscountGroup table plus the thirteen tables
            // joined in the filter methods, so custom fields from any table a row can come from
            // are attached to DiscountGroup.
            RegisterConnectObjectCustomFieldTables<DiscountGroup>(
                new[]
                {
                    "CustomerDiscountGroup",
                    "CustProdGroupDiscount",
                    "ProductGroupDiscount",
                    "ProductGroup",
                    "ProdGroupQtyDiscBreak",
                    "CustStockItemDiscount",
                    "StockItemDiscount",
                    "DiscountType",
                    "StockItem",
                    "StockItemQtyDiscBreak",
                    "StockItemUnit",
                    "Unit",
                    "StockItemPrice",
                    "PriceBand"
                });
        }

        /// <inheritdoc />
        internal override PersistentObjectCollection GetCollection()
        {
            // A new, empty collection on each call. The filter methods append joins to the
            // collection they receive, so a fresh one here means no joins are carried over from an
            // earlier query.
            return new PersistentCustomerDiscountGroups();
        }

        /// <inheritdoc />
        internal override string GetKeyFilterProperty()
        {
            // Names the root table, the same table the joins start from and the one that holds the
            // first condition in both filters.
            return "CustomerDiscountGroup";
        }

        /// <inheritdoc />
        internal override List<WhereClause> GetNewFilters(PersistentObjectCollection collection)
        {
            // Appends the joins to collection.Query and then returns the creation-time filter. The
            // joins have to be on the query because every condition names a joined table. They are
            // added without checking what is already there, so a second call on the same
            // collection adds them again.
            var newFilters = new List<WhereClause>();

            // Add Joins
            // CustomerDiscountGroup to CustProdGroupDiscount
            var custProdGroupDiscJoin = new Join("CustomerDiscountGroup", "CustProdGroupDiscount", "CustomerDiscountGroupID", "CustomerDiscountGroupID");
            // A left join keeps a discount group that has no product-group discounts; an inner
            // join here would drop it from the export. The same holds for each join below.
            custProdGroupDiscJoin.Type = Sage.Common.Data.JoinType.Left;
            // The join goes straight onto the caller's query, so this method changes its argument
            // as well as returning filters.
            collection.Query.Joins.Add(custProdGroupDiscJoin);

            // CustProdGroupDiscount to ProductGroupDiscount
            var productGroupDiscJoin = new Join("CustProdGroupDiscount", "ProductGroupDiscount", "ProductGroupDiscountID", "ProductGroupDiscountID");
            productGroupDiscJoin.Type = Sage.Common.Data.JoinType.Left;
            collection.Query.Joins.Add(productGroupDiscJoin);

            // ProductGroupDiscount to ProductGroup
            var productGroupJoin = new Join("ProductGroupDiscount", "ProductGroup", "ProductGroupID", "ProductGroupID");
            productGroupJoin.Type = Sage.Common.Data.JoinType.Left;
            collection.Query.Joins.Add(productGroupJoin);

            // ProductGroupDiscount to ProdGroupQtyDiscBreak
            var prodGroupQtyDiscBreakJoin = new Join("ProductGroupDiscount", "ProdGroupQtyDiscBreak", "ProductGroupDiscountID", "ProductGroupDiscountID");
            // A product-group discount can have several quantity breaks, so under SQL join rules
            // each break gives its own result row for the group.
            prodGroupQtyDiscBreakJoin.Type = Sage.Common.Data.JoinType.Left;
            collection.Query.Joins.Add(prodGroupQtyDiscBreakJoin);

            // CustomerDiscountGroup to CustStockItemDiscount
            var custStockItemDiscJoin = new Join("CustomerDiscountGroup", "CustStockItemDiscount", "CustomerDiscountGroupID", "CustomerDiscountGroupID");
            // A second branch from the root, running beside the product-group branch. With both
            // branches left joined, a group with two product-group rows and three stock-item rows
            // can give six result rows.
            custStockItemDiscJoin.Type = Sage.Common.Data.JoinType.Left;
            collection.Query.Joins.Add(custStockItemDiscJoin);

            // CustStockItemDiscount to StockItemDiscount
            var stockItemDiscJoin = new Join("CustStockItemDiscount", "StockItemDiscount", "StockItemDiscountID", "StockItemDiscountID");
            stockItemDiscJoin.Type = Sage.Common.Data.JoinType.Left;
            collection.Query.Joins.Add(stockItemDiscJoin);

            // StockItemDiscount to DiscountType
            var discountTypeJoin = new Join("StockItemDiscount", "DiscountType", "DiscountTypeID", "DiscountTypeID");
            discountTypeJoin.Type = Sage.Common.Data.JoinType.Left;
            collection.Query.Joins.Add(discountTypeJoin);

            // StockItemDiscount to StockItem
            var stockItemJoin = new Join("StockItemDiscount", "StockItem", "StockItemID", "ItemID");
            // The key names differ on the two sides: StockItemDiscount.StockItemID is matched to
            // StockItem.ItemID.
            stockItemJoin.Type = Sage.Common.Data.JoinType.Left;
            collection.Query.Joins.Add(stockItemJoin);

            // StockItemDiscount to StockItemQtyDiscBreak
            var stockItemQtyDiscBreakJoin = new Join("StockItemDiscount", "StockItemQtyDiscBreak", "StockItemDiscountID", "StockItemDiscountID");
            stockItemQtyDiscBreakJoin.Type = Sage.Common.Data.JoinType.Left;
            collection.Query.Joins.Add(stockItemQtyDiscBreakJoin);

            // StockItemDiscount to StockItemUnit
            var stockItemUnitJoin = new Join("StockItemDiscount", "StockItemUnit", "StockItemUnitID", "StockItemUnitID");
            stockItemUnitJoin.Type = Sage.Common.Data.JoinType.Left;
            collection.Query.Joins.Add(stockItemUnitJoin);

            // StockItemUnit to Unit
            var unitJoin = new Join("StockItemUnit", "Unit", "UnitID", "UnitID");
            unitJoin.Type = Sage.Common.Data.JoinType.Left;
            collection.Query.Joins.Add(unitJoin);

            // StockItem to StockItemPrice
            var stockItemPriceJoin = new Join("StockItem", "StockItemPrice", "ItemID", "ItemID");
            // Prices hang off StockItem and not off the discount, so only items reached through a
            // stock-item discount bring in their price rows and price bands.
            stockItemPriceJoin.Type = Sage.Common.Data.JoinType.Left;
            collection.Query.Joins.Add(stockItemPriceJoin);

            // StockItemPrice to PriceBand
            var priceBandJoin = new Join("StockItemPrice", "PriceBand", "PriceBandID", "PriceBandID");
            priceBandJoin.Type = Sage.Common.Data.JoinType.Left;
            collection.Query.Joins.Add(priceBandJoin);

            // Add Where claus
            var clause = new WhereClause();

            // One root condition with OR subclauses, all in one WhereClause. A group matches when
            // the root test or any one subclause holds.
            var where =
            new Where
            {
                // The root row is compared strictly against ExportSettings.DateTimeCreated. When a
                // left join finds no child row, that table's DateTimeCreated is NULL, and under
                // SQL rules NULL > value is not true, so a missing branch cannot make a group
                // match.
                FieldName = "CustomerDiscountGroup.DateTimeCreated",
                Comparison = ComparisonEnum.GreaterThan,
                LiteralValue = false,
                Value = ExportSettings.DateTimeCreated
            };

            where.SubClauses.Add(new SubWhere
            {
                LogicOperator = LogicOperatorEnum.Or,
                FieldName = "CustProdGroupDiscount.DateTimeCreated",
                Comparison = ComparisonEnum.GreaterThan,
                LiteralValue = false,
                Value = ExportSettings.DateTimeCreated
            });

            where.SubClauses.Add(new SubWhere
            {
                LogicOperator = LogicOperatorEnum.Or,
                FieldName = "ProductGroupDiscount.DateTimeCreated",
                Comparison = ComparisonEnum.GreaterThan,
                LiteralValue = false,
                Value = ExportSettings.DateTimeCreated
            });

            where.SubClauses.Add(new SubWhere
            {
                LogicOperator = LogicOperatorEnum.Or,
                FieldName = "ProductGroup.DateTimeCreated",
                Comparison = ComparisonEnum.GreaterThan,
                LiteralValue = false,
                Value = ExportSettings.DateTimeCreated
            });

            where.SubClauses.Add(new SubWhere
            {
                LogicOperator = LogicOperatorEnum.Or,
                FieldName = "ProdGroupQtyDiscBreak.DateTimeCreated",
                Comparison = ComparisonEnum.GreaterThan,
                LiteralValue = false,
                Value = ExportSettings.DateTimeCreated
            });

            where.SubClauses.Add(new SubWhere
            {
                LogicOperator = LogicOperatorEnum.Or,
                FieldName = "CustStockItemDiscount.DateTimeCreated",
                Comparison = ComparisonEnum.GreaterThan,
                LiteralValue = false,
                Value = ExportSettings.DateTimeCreated
            });

            where.SubClauses.Add(new SubWhere
            {
                LogicOperator = LogicOperatorEnum.Or,
                FieldName = "StockItemDiscount.DateTimeCreated",
                Comparison = ComparisonEnum.GreaterThan,
                LiteralValue = false,
                Value = ExportSettings.DateTimeCreated
            });

            where.SubClauses.Add(new SubWhere
            {
                LogicOperator = LogicOperatorEnum.Or,
                FieldName = "StockItemQtyDiscBreak.DateTimeCreated",
                Comparison = ComparisonEnum.GreaterThan,
                LiteralValue = false,
                Value = ExportSettings.DateTimeCreated
            });

            where.SubClauses.Add(new SubWhere
            {
                LogicOperator = LogicOperatorEnum.Or,
                FieldName = "StockItemUnit.DateTimeCreated",
                Comparison = ComparisonEnum.GreaterThan,
                LiteralValue = false,
                Value = ExportSettings.DateTimeCreated
            });

            where.SubClauses.Add(new SubWhere
            {
                LogicOperator = LogicOperatorEnum.Or,
                FieldName = "Unit.DateTimeCreated",
                Comparison = ComparisonEnum.GreaterThan,
                LiteralValue = false,
                Value = ExportSettings.DateTimeCreated
            });

            where.SubClauses.Add(new SubWhere
            {
                LogicOperator = LogicOperatorEnum.Or,
                FieldName = "StockItemPrice.DateTimeCreated",
                Comparison = ComparisonEnum.GreaterThan,
                LiteralValue = false,
                Value = ExportSettings.DateTimeCreated
            });

            where.SubClauses.Add(new SubWhere
            {
                LogicOperator = LogicOperatorEnum.Or,
                FieldName = "PriceBand.DateTimeCreated",
                Comparison = ComparisonEnum.GreaterThan,
                LiteralValue = false,
                Value = ExportSettings.DateTimeCreated
            });

            // The subclauses are already inside `where`, so the single Where added here carries
            // the whole OR chain.
            clause.Where.Add(where);

            // The list holds exactly one clause. The OR logic lives inside it, not across list
            // items.
            newFilters.Add(clause);

            // Returned after the joins are in place, so the clause and the joined tables it names
            // reach the caller together.
            return newFilters;
        }

        /// <inheritdoc />
        internal override List<WhereClause> GetModifiedFilters(PersistentObjectCollection collection)
        {
            // Follows the same steps as GetNewFilters, with the same thirteen joins in the same
            // order, but tests OpLock values against ExportSettings.OpLock in place of creation
            // times. Because the joins are appended again, this method also expects a collection
            // that does not have them yet.
            var modifiedFilters = new List<WhereClause>();

            // Add joins
            // CustomerDiscountGroup to CustProdGroupDiscount
            var custProdGroupDiscJoin = new Join("CustomerDiscountGroup", "CustProdGroupDiscount", "CustomerDiscountGroupID", "CustomerDiscountGroupID");
            // Identical to the first join in GetNewFilters. If a join changes in one method, it
            // has to change in the other too, or the two filters will read different row sets.
            custProdGroupDiscJoin.Type = Sage.Common.Data.JoinType.Left;
            collection.Query.Joins.Add(custProdGroupDiscJoin);

            // CustProdGroupDiscount to ProductGroupDiscount
            var productGroupDiscJoin = new Join("CustProdGroupDiscount", "ProductGroupDiscount", "ProductGroupDiscountID", "ProductGroupDiscountID");
            productGroupDiscJoin.Type = Sage.Common.Data.JoinType.Left;
            collection.Query.Joins.Add(productGroupDiscJoin);

            // ProductGroupDiscount to ProductGroup
            var productGroupJoin = new Join("ProductGroupDiscount", "ProductGroup", "ProductGroupID", "ProductGroupID");
            productGroupJoin.Type = Sage.Common.Data.JoinType.Left;
            collection.Query.Joins.Add(productGroupJoin);

            // ProductGroupDiscount to ProdGroupQtyDiscBreak
            var prodGroupQtyDiscBreakJoin = new Join("ProductGroupDiscount", "ProdGroupQtyDiscBreak", "ProductGroupDiscountID", "ProductGroupDiscountID");
            prodGroupQtyDiscBreakJoin.Type = Sage.Common.Data.JoinType.Left;
            collection.Query.Joins.Add(prodGroupQtyDiscBreakJoin);

            // CustomerDiscountGroup to CustStockItemDiscount
            var custStockItemDiscJoin = new Join("CustomerDiscountGroup", "CustStockItemDiscount", "CustomerDiscountGroupID", "CustomerDiscountGroupID");
            custStockItemDiscJoin.Type = Sage.Common.Data.JoinType.Left;
            collection.Query.Joins.Add(custStockItemDiscJoin);

            // CustStockItemDiscount to StockItemDiscount
            var stockItemDiscJoin = new Join("CustStockItemDiscount", "StockItemDiscount", "StockItemDiscountID", "StockItemDiscountID");
            stockItemDiscJoin.Type = Sage.Common.Data.JoinType.Left;
            collection.Query.Joins.Add(stockItemDiscJoin);

            // StockItemDiscount to DiscountType
            var discountTypeJoin = new Join("StockItemDiscount", "DiscountType", "DiscountTypeID", "DiscountTypeID");
            discountTypeJoin.Type = Sage.Common.Data.JoinType.Left;
            collection.Query.Joins.Add(discountTypeJoin);

            // StockItemDiscount to StockItem
            var stockItemJoin = new Join("StockItemDiscount", "StockItem", "StockItemID", "ItemID");
            stockItemJoin.Type = Sage.Common.Data.JoinType.Left;
            collection.Query.Joins.Add(stockItemJoin);

            // StockItemDiscount to StockItemQtyDiscBreak
            var stockItemQtyDiscBreakJoin = new Join("StockItemDiscount", "StockItemQtyDiscBreak", "StockItemDiscountID", "StockItemDiscountID");
            stockItemQtyDiscBreakJoin.Type = Sage.Common.Data.JoinType.Left;
            collection.Query.Joins.Add(stockItemQtyDiscBreakJoin);

            // StockItemDiscount to StockItemUnit
            var stockItemUnitJoin = new Join("StockItemDiscount", "StockItemUnit", "StockItemUnitID", "StockItemUnitID");
            stockItemUnitJoin.Type = Sage.Common.Data.JoinType.Left;
            collection.Query.Joins.Add(stockItemUnitJoin);

            // StockItemUnit to Unit
            var unitJoin = new Join("StockItemUnit", "Unit", "UnitID", "UnitID");
            unitJoin.Type = Sage.Common.Data.JoinType.Left;
            collection.Query.Joins.Add(unitJoin);

            // StockItem to StockItemPrice
            var stockItemPriceJoin = new Join("StockItem", "StockItemPrice", "ItemID", "ItemID");
            stockItemPriceJoin.Type = Sage.Common.Data.JoinType.Left;
            collection.Query.Joins.Add(stockItemPriceJoin);

            // StockItemPrice to PriceBand
            var priceBandJoin = new Join("StockItemPrice", "PriceBand", "PriceBandID", "PriceBandID");
            priceBandJoin.Type = Sage.Common.Data.JoinType.Left;
            collection.Query.Joins.Add(priceBandJoin);

            // Add where clause
            var clause = new WhereClause();

            // The root table's OpLock must be strictly greater than the stored value. In the
            // subclauses below, equal values also match. For example, with a stored OpLock of 5, a
            // root row at 5 is not selected, but a child row at 5 is.
            var where = new Where
            {
                // LiteralValue is true here but false in the DateTimeCreated filter, so the two
                // filters pass their ExportSettings value to the query builder in different ways.
                FieldName = "CustomerDiscountGroup.OpLock",
                Comparison = ComparisonEnum.GreaterThan,
                LiteralValue = true,
                Value = ExportSettings.OpLock
            };

            where.SubClauses.Add(new SubWhere
            {
                LogicOperator = LogicOperatorEnum.Or,
                FieldName = "CustProdGroupDiscount.OpLock",
                Comparison = ComparisonEnum.GreaterThanOrEqual,
                LiteralValue = true,
                Value = ExportSettings.OpLock
            });

            where.SubClauses.Add(new SubWhere
            {
                LogicOperator = LogicOperatorEnum.Or,
                FieldName = "ProductGroupDiscount.OpLock",
                Comparison = ComparisonEnum.GreaterThanOrEqual,
                LiteralValue = true,
                Value = ExportSettings.OpLock
            });

            where.SubClauses.Add(new SubWhere
            {
                LogicOperator = LogicOperatorEnum.Or,
                FieldName = "ProductGroup.OpLock",
                Comparison = ComparisonEnum.GreaterThanOrEqual,
                LiteralValue = true,
                Value = ExportSettings.OpLock
            });

            where.SubClauses.Add(new SubWhere
            {
                LogicOperator = LogicOperatorEnum.Or,
                FieldName = "ProdGroupQtyDiscBreak.OpLock",
                Comparison = ComparisonEnum.GreaterThanOrEqual,
                LiteralValue = true,
                Value = ExportSettings.OpLock
            });

            where.SubClauses.Add(new SubWhere
            {
                LogicOperator = LogicOperatorEnum.Or,
                FieldName = "CustStockItemDiscount.OpLock",
                Comparison = ComparisonEnum.GreaterThanOrEqual,
                LiteralValue = true,
                Value = ExportSettings.OpLock
            });

            where.SubClauses.Add(new SubWhere
            {
                LogicOperator = LogicOperatorEnum.Or,
                FieldName = "StockItemDiscount.OpLock",
                Comparison = ComparisonEnum.GreaterThanOrEqual,
                LiteralValue = true,
                Value = ExportSettings.OpLock
            });

            where.SubClauses.Add(new SubWhere
            {
                LogicOperator = LogicOperatorEnum.Or,
                FieldName = "StockItemQtyDiscBreak.OpLock",
                Comparison = ComparisonEnum.GreaterThanOrEqual,
                LiteralValue = true,
                Value = ExportSettings.OpLock
            });

            where.SubClauses.Add(new SubWhere
            {
                LogicOperator = LogicOperatorEnum.Or,
                FieldName = "StockItem.OpLock",
                Comparison = ComparisonEnum.GreaterThanOrEqual,
                LiteralValue = true,
                Value = ExportSettings.OpLock
            });

            where.SubClauses.Add(new SubWhere
            {
                LogicOperator = LogicOperatorEnum.Or,
                FieldName = "StockItemUnit.OpLock",
                Comparison = ComparisonEnum.GreaterThanOrEqual,
                LiteralValue = true,
                Value = ExportSettings.OpLock
            });

            where.SubClauses.Add(new SubWhere
            {
                LogicOperator = LogicOperatorEnum.Or,
                FieldName = "Unit.OpLock",
                Comparison = ComparisonEnum.GreaterThanOrEqual,
                LiteralValue = true,
                Value = ExportSettings.OpLock
            });

            where.SubClauses.Add(new SubWhere
            {
                LogicOperator = LogicOperatorEnum.Or,
                FieldName = "StockItemPrice.OpLock",
                Comparison = ComparisonEnum.GreaterThanOrEqual,
                LiteralValue = true,
                Value = ExportSettings.OpLock
            });

            where.SubClauses.Add(new SubWhere
            {
                LogicOperator = LogicOperatorEnum.Or,
                FieldName = "PriceBand.OpLock",
                Comparison = ComparisonEnum.GreaterThanOrEqual,
                LiteralValue = true,
                Value = ExportSettings.OpLock
            });

            // As in the new-record filter, the whole OR chain goes in as a single Where.
            clause.Where.Add(where);

            // One clause in the list, matching the shape returned by GetNewFilters.
            modifiedFilters.Add(clause);

            // The caller gets the OpLock filter and a collection whose query now holds the joins
            // it refers to.
            return modifiedFilters;
        }

        /// <summary>Whether to export all discounts.</summary>
        public bool ExportAllDiscounts { get; set; }

        /// <inheritdoc />
        internal override string GetElementName()
        {
            // The fixed element name the base runtime uses for this export's output. It is plural,
            // while each record is a DiscountGroup.
            return "DiscountGroups";
        }
    }
}

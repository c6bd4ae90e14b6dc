/*
 * Holds the column aliases, SQL text and display strings that the connector uses to read accounts,
 * stock, prices, discounts, transactions and contacts from the accounting database. Each nested
 * class pairs name constants with a Query property, and the constants match the column aliases in
 * that query so result rows can be read by name. Incremental exports work through OpLock: each
 * query converts row versions to bigint, and a separate Where fragment with a {0} placeholder is
 * appended and formatted with the last exported value. Only Stock.Query takes parameters and
 * branches. Every other member is a constant or a getter that rebuilds the same string on each
 * call, so no state is shared.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Quaberia.Database.SqlBuilder;

namespace WeltaFen.Sage200V10
{
    /// <summary>
    /// The attribute removes the class from code-coverage measurement. Only Stock.Query contains
    /// branching.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Consts
    {
        /// <summary>
        /// Display text for the system and its connection. None of the three strings holds a format
        /// placeholder.
        /// </summary>
        public const string SystemName = "Sage 200";
        public const string VersionName = "Version 10 (2015)";
        public const string ConnectionName = "Sage 200 v10 (2015)";

        /// <summary>
        /// Format strings for a customer whose match was skipped. {0} takes the customer Id and {1}
        /// the missing match field, or a joined list of field names in the plural form. Both
        /// strings use exactly two placeholders, so string.Format must be given at least two
        /// arguments or it throws FormatException.
        /// </summary>
        public const string CUSTOMER_MATCH_ERROR_SINGULAR = "Matching skipped for customer with Id {0} as the match field {1} was not provided in the XML for this customer record.";
        public const string CUSTOMER_MATCH_ERROR_PLURAL =   "Matching skipped for customer with Id {0} as the match fields {1} were not provided in the XML for this customer record.";

        /// <summary>
        /// As a const, the value 100 is compiled into every caller that reads it, so changing it
        /// takes effect only after those callers are rebuilt.
        /// </summary>
        public const int DefaultPageSize = 100;

        /// <summary>
        /// The fixed length of 8 is a property rather than a const, so callers read it at run time
        /// instead of compiling the number into their own code.
        /// </summary>
        public static int AccountReferenceLength
        {
            get
            {
                return 8;
            }
        }

        /// <summary>
        /// Column aliases shared by ProductGroupQuery and StockIemQuery, plus the ordering clause
        /// used with them. Both SELECT lists produce these aliases in the same order, so one reader
        /// can handle rows from either query.
        /// </summary>
        public class DiscountGroups
        {
            public const string Id = "Id";
            public const string CustomerGroupReference = "CustomerGroupReference";
            public const string CustomerGroupDescription = "CustomerGroupDescription";
            /// <summary>
            /// Type holds the literal 'ProductGroup' or 'StockItem' that each query writes into
            /// every row. OrderBy sorts on it, so within one customer group the product-group rows
            /// come first, because 'ProductGroup' sorts before 'StockItem'.
            /// </summary>
            public const string Type = "Type";
            public const string ProductGroupCode = "ProductGroupCode";
            public const string StockCode = "StockCode";
            public const string Description = "Description";
            public const string UnitName = "UnitName";
            public const string StandardPrice = "StandardPrice";
            public const string DiscountName = "DiscountName";
            public const string DiscountModifier = "DiscountModifier";
            /// <summary>
            /// DiscountType is 'FlatRate' when the discount has no quantity-break rows at all, or
            /// when the break starts at quantity 0 and its value is not negative. Every other row
            /// is 'QtyBreak'. For example, a break with QuantityMoreThan 0 and value 5 is FlatRate.
            /// The same break with value -5 counts as a surcharge and is QtyBreak. A break with
            /// QuantityMoreThan 10 is always QtyBreak.
            /// </summary>
            public const string DiscountType = "DiscountType";
            /// <summary>
            /// QuantityMoreThan comes straight from the quantity-break row. It is NULL when the
            /// discount has no breaks, which is the case where the count of breaks is 0.
            /// </summary>
            public const string QuantityMoreThan = "QuantityMoreThan";
            /// <summary>
            /// In the product-group query, Value is always the percentage. In the stock-item query,
            /// Value is the percentage when the discount type name is 'Percentage', and the fixed
            /// amount otherwise.
            /// </summary>
            public const string Value = "Value";
            /// <summary>
            /// OpLock is the largest row version among all tables joined into the row. A change to
            /// any of them therefore raises the row's OpLock above a previous export threshold. The
            /// CASE tests one table at a time with strict greater-than against every later table.
            /// For example, group 500, customer link 700, discount 300, product group 200 and break
            /// 650 fail the first WHEN, because 500 is not greater than 700, and then pick 700.
            /// With a tie, such as group 700 and link 700, the first WHEN fails and the second WHEN
            /// still yields 700.
            /// </summary>
            public const string OpLock = "OpLock";

            /// <summary>
            /// Returns one row per customer discount group, per product-group discount linked to
            /// it, and per quantity break of that discount. The LEFT joins keep a group that has no
            /// linked discount or no breaks, with NULLs in the joined columns. StockCode and
            /// UnitName are empty strings and StandardPrice is 0, so this query has the same
            /// columns in the same order as StockIemQuery.
            /// </summary>
            public static string ProductGroupQuery
            {
                get
                {

                    // string.Format is called with no arguments, so the text comes back unchanged
                    // only while it contains no braces. A literal { or } added to this SQL would
                    // make the call throw FormatException. The OUTER APPLY count always yields a
                    // row, giving 0 for a discount with no breaks, which is what sends such rows
                    // to 'FlatRate'. A WHEN that compares against a NULL OpLock is not taken, so
                    // missing joined rows move the choice to a later branch or to the ELSE table.
                    return string.Format(@"SELECT 
	CustomerDiscountGroup.CustomerDiscountGroupID AS Id, 
	CustomerDiscountGroup.Name AS CustomerGroupReference,
	CustomerDiscountGroup.Description AS CustomerGroupDescription,
	'ProductGroup' AS Type,
	ProductGroup.Code AS ProductGroupCode,
	'' AS StockCode,
	ProductGroup.Description AS Description,
	'' AS UnitName,
	0 AS StandardPrice,
	ProductGroupDiscount.Name COLLATE DATABASE_DEFAULT As DiscountName,
	'Percentage' AS DiscountModifier,
	CASE WHEN QtyBreakCount.Value = 0 OR (QuantityMoreThan = 0 AND (CASE WHEN ProdGroupQtyDiscBreak.DiscountPercentValue < 0 THEN 'Surcharge' ELSE 'Discount' END) = 'Discount') THEN 'FlatRate' ELSE 'QtyBreak' END AS DiscountType,
	ProdGroupQtyDiscBreak.QuantityMoreThan,
	ProdGroupQtyDiscBreak.DiscountPercentValue AS Value,
	
	CASE
		WHEN CONVERT(bigint, CustomerDiscountGroup.OpLock)> CONVERT(bigint, CustProdGroupDiscount.OpLock)
			AND CONVERT(bigint, CustomerDiscountGroup.OpLock)> CONVERT(bigint, ProductGroupDiscount.OpLock)
			AND CONVERT(bigint, CustomerDiscountGroup.OpLock)> CONVERT(bigint, ProductGroup.OpLock) 
			AND CONVERT(bigint, CustomerDiscountGroup.OpLock)> CONVERT(bigint, ProdGroupQtyDiscBreak.OpLock) 
			THEN CONVERT(bigint, CustomerDiscountGroup.OpLock)

		WHEN CONVERT(bigint, CustProdGroupDiscount.OpLock)> CONVERT(bigint, ProductGroupDiscount.OpLock)
			AND CONVERT(bigint, CustProdGroupDiscount.OpLock)> CONVERT(bigint, ProductGroup.OpLock) 
			AND CONVERT(bigint, CustProdGroupDiscount.OpLock)> CONVERT(bigint, ProdGroupQtyDiscBreak.OpLock) 
			THEN CONVERT(bigint, CustProdGroupDiscount.OpLock)

		WHEN CONVERT(bigint, ProductGroupDiscount.OpLock)> CONVERT(bigint, ProductGroup.OpLock) 
			AND CONVERT(bigint, ProductGroupDiscount.OpLock)> CONVERT(bigint, ProdGroupQtyDiscBreak.OpLock) 
			THEN CONVERT(bigint, ProductGroupDiscount.OpLock)

		WHEN CONVERT(bigint, ProductGroup.OpLock)> CONVERT(bigint, ProdGroupQtyDiscBreak.OpLock) 
			THEN CONVERT(bigint, ProductGroup.OpLock)
	
		ELSE CONVERT(bigint, ProdGroupQtyDiscBreak.OpLock)		
	END AS OpLock

FROM CustomerDiscountGroup
LEFT OUTER JOIN CustProdGroupDiscount ON CustomerDiscountGroup.CustomerDiscountGroupID = CustProdGroupDiscount.CustomerDiscountGroupID
LEFT OUTER JOIN ProductGroupDiscount ON CustProdGroupDiscount.ProductGroupDiscountID = ProductGroupDiscount.ProductGroupDiscountID
LEFT OUTER JOIN ProductGroup ON ProductGroupDiscount.ProductGroupID = ProductGroup.ProductGroupID
LEFT OUTER JOIN ProdGroupQtyDiscBreak ON ProductGroupDiscount.ProductGroupDiscountID = ProdGroupQtyDiscBreak.ProductGroupDiscountID

OUTER APPLY 
(
	SELECT COUNT(ProdGroupQtyDiscBreakID) AS Value FROM ProdGroupQtyDiscBreak WHERE ProdGroupQtyDiscBreak.ProductGroupDiscountID = ProductGroupDiscount.ProductGroupDiscountID
) AS QtyBreakCount");
                }
            }

            /// <summary>
            /// Returns one row per customer discount group, per stock-item discount linked to it,
            /// and per quantity break. Each row carries the item, its product group, its unit and
            /// its price. DiscountModifier is the discount type's own name, unlike the fixed
            /// 'Percentage' in the product-group query. The WHERE on
            /// PriceBand.ThisIsTheStandardBand filters a LEFT-joined table, so only rows that reach
            /// a price in the standard band survive. StandardPrice is therefore always the
            /// standard-band price.
            /// </summary>
            public static string StockIemQuery
            {
                get
                {
                    // The same no-argument string.Format applies here, so literal braces must not
                    // be added to this SQL. The OpLock CASE extends the greatest-value pattern to
                    // nine tables, including unit, price and price band. A price change in the
                    // standard band therefore raises the row's OpLock. Each WHEN compares its
                    // table with every table after it, and the ELSE falls back to PriceBand.OpLock
                    // when no earlier WHEN is taken.
                    return string.Format(@"SELECT 

	CustomerDiscountGroup.CustomerDiscountGroupID AS Id, 
	CustomerDiscountGroup.Name AS CustomerGroupReference,
	CustomerDiscountGroup.Description AS CustomerGroupDescription,
	'StockItem' AS Type,
	ProductGroup.Code AS ProductGroupCode,
	StockItem.Code AS StockCode,
	StockItem.Name AS Description,
	Unit.Name AS UnitName,
	StockItemPrice.Price AS StandardPrice,
	StockItemDiscount.Name COLLATE DATABASE_DEFAULT As DiscountName,
	DiscountType.Name AS DiscountModifier,
	CASE WHEN QtyBreakCount.Count = 0 OR (QuantityMoreThan = 0 AND (CASE WHEN DiscountPercentValue < 0 THEN 'Surcharge' ELSE 'Discount' END) = 'Discount') THEN 'FlatRate' ELSE 'QtyBreak' END AS DiscountType,
	StockItemQtyDiscBreak.QuantityMoreThan,
	CASE WHEN DiscountType.Name = 'Percentage' THEN StockItemQtyDiscBreak.DiscountPercentValue ELSE DiscountAmountValue END AS Value,
	
	CASE
		WHEN CONVERT(bigint, CustomerDiscountGroup.OpLock)> CONVERT(bigint, CustStockItemDiscount.OpLock)
			AND CONVERT(bigint, CustomerDiscountGroup.OpLock)> CONVERT(bigint, StockItemDiscount.OpLock)
			AND CONVERT(bigint, CustomerDiscountGroup.OpLock)> CONVERT(bigint, ProductGroup.OpLock) 
			AND CONVERT(bigint, CustomerDiscountGroup.OpLock)> CONVERT(bigint, StockItemQtyDiscBreak.OpLock) 
			AND CONVERT(bigint, CustomerDiscountGroup.OpLock)> CONVERT(bigint, StockItemUnit.OpLock) 
			AND CONVERT(bigint, CustomerDiscountGroup.OpLock)> CONVERT(bigint, Unit.OpLock) 
			AND CONVERT(bigint, CustomerDiscountGroup.OpLock)> CONVERT(bigint, StockItemPrice.OpLock) 
			AND CONVERT(bigint, CustomerDiscountGroup.OpLock)> CONVERT(bigint, PriceBand.OpLock) 
			THEN CONVERT(bigint, CustomerDiscountGroup.OpLock)
			
		WHEN CONVERT(bigint, CustStockItemDiscount.OpLock)> CONVERT(bigint, StockItemDiscount.OpLock)
			AND CONVERT(bigint, CustStockItemDiscount.OpLock)> CONVERT(bigint, ProductGroup.OpLock) 
			AND CONVERT(bigint, CustStockItemDiscount.OpLock)> CONVERT(bigint, StockItemQtyDiscBreak.OpLock) 
			AND CONVERT(bigint, CustStockItemDiscount.OpLock)> CONVERT(bigint, StockItemUnit.OpLock) 
			AND CONVERT(bigint, CustStockItemDiscount.OpLock)> CONVERT(bigint, Unit.OpLock) 
			AND CONVERT(bigint, CustStockItemDiscount.OpLock)> CONVERT(bigint, StockItemPrice.OpLock) 
			AND CONVERT(bigint, CustStockItemDiscount.OpLock)> CONVERT(bigint, PriceBand.OpLock) 
			THEN CONVERT(bigint, CustStockItemDiscount.OpLock)
			
		WHEN CONVERT(bigint, StockItemDiscount.OpLock)> CONVERT(bigint, ProductGroup.OpLock) 
			AND CONVERT(bigint, StockItemDiscount.OpLock)> CONVERT(bigint, StockItemQtyDiscBreak.OpLock) 
			AND CONVERT(bigint, StockItemDiscount.OpLock)> CONVERT(bigint, StockItemUnit.OpLock) 
			AND CONVERT(bigint, StockItemDiscount.OpLock)> CONVERT(bigint, Unit.OpLock) 
			AND CONVERT(bigint, StockItemDiscount.OpLock)> CONVERT(bigint, StockItemPrice.OpLock) 
			AND CONVERT(bigint, StockItemDiscount.OpLock)> CONVERT(bigint, PriceBand.OpLock) 
			THEN CONVERT(bigint, StockItemDiscount.OpLock)
			
		WHEN CONVERT(bigint, ProductGroup.OpLock)> CONVERT(bigint, StockItemQtyDiscBreak.OpLock) 
			AND CONVERT(bigint, ProductGroup.OpLock)> CONVERT(bigint, StockItemUnit.OpLock) 
			AND CONVERT(bigint, ProductGroup.OpLock)> CONVERT(bigint, Unit.OpLock) 
			AND CONVERT(bigint, ProductGroup.OpLock)> CONVERT(bigint, StockItemPrice.OpLock) 
			AND CONVERT(bigint, ProductGroup.OpLock)> CONVERT(bigint, PriceBand.OpLock) 
			THEN CONVERT(bigint, ProductGroup.OpLock)
			
		WHEN CONVERT(bigint, StockItemQtyDiscBreak.OpLock)> CONVERT(bigint, StockItemUnit.OpLock) 
			AND CONVERT(bigint, StockItemQtyDiscBreak.OpLock)> CONVERT(bigint, Unit.OpLock) 
			AND CONVERT(bigint, StockItemQtyDiscBreak.OpLock)> CONVERT(bigint, StockItemPrice.OpLock) 
			AND CONVERT(bigint, StockItemQtyDiscBreak.OpLock)> CONVERT(bigint, PriceBand.OpLock) 
			THEN CONVERT(bigint, StockItemQtyDiscBreak.OpLock)
			
		WHEN CONVERT(bigint, StockItemUnit.OpLock)> CONVERT(bigint, Unit.OpLock) 
			AND CONVERT(bigint, StockItemUnit.OpLock)> CONVERT(bigint, StockItemPrice.OpLock) 
			AND CONVERT(bigint, StockItemUnit.OpLock)> CONVERT(bigint, PriceBand.OpLock) 
			THEN CONVERT(bigint, StockItemUnit.OpLock)
			
		WHEN CONVERT(bigint, Unit.OpLock)> CONVERT(bigint, StockItemPrice.OpLock) 
			AND CONVERT(bigint, Unit.OpLock)> CONVERT(bigint, PriceBand.OpLock) 
			THEN CONVERT(bigint, Unit.OpLock)
			
		WHEN CONVERT(bigint, StockItemPrice.OpLock)> CONVERT(bigint, PriceBand.OpLock) 
			THEN CONVERT(bigint, StockItemPrice.OpLock)
		
		ELSE CONVERT(bigint, PriceBand.OpLock)		
	END AS OpLock
	
FROM CustomerDiscountGroup
LEFT OUTER JOIN CustStockItemDiscount ON CustomerDiscountGroup.CustomerDiscountGroupID = CustStockItemDiscount.CustomerDiscountGroupID
LEFT OUTER JOIN StockItemDiscount ON CustStockItemDiscount.StockItemDiscountID = StockItemDiscount.StockItemDiscountID
LEFT OUTER JOIN DiscountType ON StockItemDiscount.DiscountTypeID = DiscountType.DiscountTypeID
LEFT OUTER JOIN StockItem ON StockItemDiscount.StockItemID = StockItem.ItemID
LEFT OUTER JOIN ProductGroup ON StockItem.ProductGroupID = ProductGroup.ProductGroupID
LEFT OUTER JOIN StockItemQtyDiscBreak ON StockItemDiscount.StockItemDiscountID = StockItemQtyDiscBreak.StockItemDiscountID
LEFT OUTER JOIN StockItemUnit ON StockItemDiscount.StockItemUnitID = StockItemUnit.StockItemUnitID
LEFT OUTER JOIN Unit ON StockItemUnit.UnitID = Unit.UnitID
LEFT OUTER JOIN StockItemPrice ON StockItem.ItemID = StockItemPrice.ItemID
LEFT OUTER JOIN PriceBand ON StockItemPrice.PriceBandID = PriceBand.PriceBandID

OUTER APPLY 
(
	SELECT COUNT(StockItemQtyDiscBreakID) AS Count FROM StockItemQtyDiscBreak WHERE StockItemQtyDiscBreak.StockItemDiscountID = StockItemDiscount.StockItemDiscountID
) AS QtyBreakCount

WHERE PriceBand.ThisIsTheStandardBand = 1");
                }
            }

            /// <summary>
            /// Sorts on aliases that both discount queries produce, so the clause can follow either
            /// SELECT. Rows come out grouped by customer group reference, then by Type, then by
            /// product group code and stock code. For one group, the product-group rows with an
            /// empty StockCode come first, followed by the stock-item rows ordered by product group
            /// and then by code.
            /// </summary>
            public static string OrderBy
            {
                get
                {
                    return "ORDER BY CustomerGroupReference, Type, ProductGroupCode, StockCode";
                }
            }
        }

        /// <summary>
        /// Column names for price-band rows. CODE is the currency ISO code of the band, not a code
        /// of the band itself.
        /// </summary>
        public class PriceBands
        {
            public const string ID = "PriceBandID";
            public const string NAME = "Name";
            public const string CODE = "Code";
            public const string OPLOCK = "OpLock";

            /// <summary>
            /// Returns every price band, because there is no WHERE, with its name, its currency ISO
            /// code and its OpLock as bigint. The INNER JOINs drop any band whose currency or ISO
            /// code row cannot be found.
            /// </summary>
            public static string Query
            {
                get
                {
                    string query = "SELECT PriceBand.PriceBandID, PriceBand.Name, SYSCurrencyISOCode.Code";
                    query += ", CONVERT(bigint, PriceBand.OpLock) AS OpLock FROM PriceBand INNER JOIN";
                    query += " SYSCurrency ON SYSCurrency.SYSCurrencyID = PriceBand.CurrencyID INNER JOIN";
                    query += " SYSCurrencyISOCode ON SYSCurrencyISOCode.SYSCurrencyISOCodeID = SYSCurrency.SYSCurrencyISOCodeID";
                    return query;
                }
            }
        }

        /// <summary>
        /// Column names for stock item price rows. CODE is the stock item code that the query joins
        /// in.
        /// </summary>
        public class Prices
        {
            public const string ID = "StockItemPriceID";
            public const string PRICE = "Price";
            public const string OPLOCK = "OpLock";
            public const string CODE = "Code";

            /// <summary>
            /// Returns one row per stock item price in every band, with the item code from an INNER
            /// JOIN on ItemID. PriceBandID is selected as well, so callers can tell the bands apart
            /// even though this class has no constant for it.
            /// </summary>
            public static string Query
            {
                get
                {
                    string query = "SELECT StockItemPrice.StockItemPriceID, StockItemPrice.PriceBandID, StockItemPrice.Price";
                    query += ", CONVERT(bigint, StockItemPrice.OpLock) AS OpLock, StockItem.Code";
                    query += " FROM StockItemPrice INNER JOIN";
                    query += " StockItem ON StockItem.ItemID = StockItemPrice.ItemID";
                    return query;
                }
            }
        }

        /// <summary>
        /// Column names for stock item rows read by Stock.Query. Several names, such as
        /// QuantityInStockConfirmed, ReorderLvl and Department, are aliases computed in that query
        /// rather than table columns.
        /// </summary>
        public class Stock
        {
            public const string ALLOW_SALES_ORDER = "AllowSalesOrder";
            public const string AVERAGE_BUYING_PRICE = "AverageBuyingPrice";
            public const string STANDARD_COST = "StandardCost";
            public const string BARCODE = "Barcode";
            public const string COMMODITY_CODE = "CommodityCode";
            public const string DESCRIPTION = "Description";
            public const string PRODUCT_GROUP_ID = "ProductGroupID";
            public const string PRODUCT_GROUP_CODE = "ProductGroupCode";
            public const string PRODUCT_GROUP_NAME = "ProductGroupName";
            public const string ID = "ItemID";
            public const string MANUFACTURER = "Manufacturer";
            public const string PART_NUMBER = "PartNumber";
            public const string NAME = "Name";
            public const string NOMINAL_CODE = "NominalCode";
            /// <summary>
            /// The Department alias holds a BinItemID: that of the item's bin with the lowest
            /// AllocationPriority, taken by TOP (1) with an ascending ORDER BY.
            /// </summary>
            public const string DEPARTMENT = "Department";
            public const string COST_CENTRE = "CostCentre";
            /// <summary>
            /// QuantityInStockConfirmed and QuantityUnConfirmed are sums over every bin item of the
            /// stock item. They are NULL when the item has no bin items, because the join is a LEFT
            /// join.
            /// </summary>
            public const string QUANTITY_IN_STOCK = "QuantityInStockConfirmed";
            public const string QUANTITY_IN_STOCK_UNCONFIRMED = "QuantityUnConfirmed";
            /// <summary>
            /// ReorderLvl and QtyOnOrder come from a TOP (1) WarehouseItem row with no ORDER BY, so
            /// for an item in several warehouses the query does not fix which warehouse supplies
            /// them.
            /// </summary>
            public const string REORDER_LEVEL = "ReorderLvl";
            public const string QUANTITY_ON_ORDER = "QtyOnOrder";
            /// <summary>
            /// QuantityAllocated is the per-item sum of the SOP, stock and BOM allocations across
            /// all bins. The separate QtyAllocated alias reads only the stock allocation of one
            /// warehouse row.
            /// </summary>
            public const string QUANTITY_ALLOCATED = "QuantityAllocated";
            public const string STOCK_STATUS_ID = "StockItemStatusID";
            public const string INACTIVE_DATE = "InactiveDate";
            public const string DESPATCH_NOTE_COMMENT = "DefaultDespatchNoteComment";
            public const string PICKING_LIST_COMMENT = "DefaultPickingListComment";
            public const string USE_DESCRIPTION = "UseDescriptionOnDocs";
            public const string CODE = "Code";
            public const string WEIGHT = "Weight";
            public const string STOCK_UNIT_NAME = "StockUnitName";
            public const string TAX_CODE = "TaxCode";
            /// <summary>
            /// These OpLock names are the bigint aliases the query gives to StockItem, StockItemX
            /// and the named-band price rows.
            /// </summary>
            public const string STOCK_OPLOCK = "StockItemOpLock";
            public const string STOCK_X_OPLOCK = "StockItemXOpLock";
            public const string PRICE_OPLOCK = "PriceOpLock";
            public const string SEARCH_CATEGORY_VALUE_OPLOCK = "StockItemSearchCatValOpLock";
            public const string SEARCH_CATEGORY_OPLOCK = "SearchCategoryOpLock";
            public const string SEARCH_VALUE_OPLOCK = "SearchValueOpLock";
            public const string STOCK_ITEM_UNIT_OPLOCK = "StockItemUnitOpLock";
            public const string UNIT_OPLOCK = "UnitOpLock";
            public const string BOM_ITEM_TYPE = "BOMItemType";
            public const string SOP_FULFILMENT_METHOD_ID = "SOPOrderFulfilmentMethodId";
            public const string WAREHOUSE_OPLOCK = "LocationWarehouseOpLock";
            public const string WAREHOUSE_ITEM_OPLOCK = "LocationWarehouseItemOpLock";
            public const string BIN_ITEM_OPLOCK = "LocationBinItemOpLock";
            public const string TRACEABLE_ITEM_OPLOCK = "LocationTraceableItemOpLock";
            public const string TRACEABLE_BIN_ITEM_OPLOCK = "LocationTraceableBinItemOpLock";
            public const string BOM_BUILD_PRODUCT_OPLOCK = "BomBuildProductOplock";
            public const string BOM_RECORD_OPLOCK = "BomRecordOplock";
            public const string BOM_COMPONENT_LINE_OPLOCK = "BomComponentLineOplock";

            /// <summary>
            /// Builds the stock item SELECT. When exportWebTab is true, StockItemX is joined as
            /// well, and its OpLock is returned and used in the change filter. When exportAll is
            /// true, no filter is added. Otherwise, only items whose own OpLock, or a joined
            /// OpLock, exceeds opLock are returned. The result still contains a {0} placeholder for
            /// the price band name, so callers must format it before running it.
            /// </summary>
            public static string Query(bool exportAll, long opLock, bool exportWebTab)
            {
                // A StringBuilder avoids creating a new string for every appended fragment. The
                // SQL is assembled in strict order, so the SELECT columns, the FROM, the joins and
                // then the optional WHERE must stay in that sequence.
                var query = new System.Text.StringBuilder();
                // The two branches differ only by the StockItemX join, the StockItemXOpLock column
                // and the third filter term. A column added to one branch must be added to the
                // other if both result shapes are to match.
                if (exportWebTab)
                {
                    query.Append("SELECT StockItem.ItemID, StockItem.AllowSalesOrder, StockItem.AverageBuyingPrice, StockItem.Barcode");
                    query.Append(", StockItem.CommodityCode, StockItem.Description, StockItem.Manufacturer, StockItem.PartNumber");
                    query.Append(", StockItem.ProductGroupID, StockItem.Name, StockItem.FreeStockQuantity, StockItem.InactiveDate");
                    query.Append(", StockItem.DefaultDespatchNoteComment, StockItem.DefaultPickingListComment, StockItem.UseDescriptionOnDocs");
                    query.Append(", StockItem.Code, StockItem.TaxCodeID, StockItem.StockItemStatusID, StockItem.StockUnitName");
                    // StockItemOpLock is StockItem.OpLock converted to bigint, so it can be
                    // compared numerically with the long opLock and read back as a number.
                    query.Append(", StockItem.Weight, CONVERT(bigint, StockItem.OpLock) AS StockItemOpLock, NominalCode.StockItemNominalCodeID AS NominalCode");
                    query.Append(", Tax.Code AS TaxCode, Tax.TaxRate, WarehouseQuantities.QuantityInStockConfirmed");
                    query.Append(", WarehouseQuantities.QuantityUnConfirmed, WarehouseQuantities.QuantityAllocated, WarehouseQuantities.QuantityReserved");
                    // The BOM item type name comes from a scalar subquery, so it is NULL when the
                    // item's BOMItemTypeID has no row. The item row is still returned.
                    query.Append(", (SELECT Name FROM BOMItemType WHERE (BOMItemTypeID = StockItem.BOMItemTypeID)) AS BOMItemType");
                    // These TOP (1) subqueries each read one WarehouseItem row independently. With
                    // several warehouses and no ORDER BY, the WarehouseID, reorder level and
                    // on-order values need not come from the same row.
                    query.Append(", (SELECT TOP (1) WarehouseID FROM WarehouseItem WHERE (ItemID = StockItem.ItemID)) AS WarehouseID");
                    query.Append(", (SELECT TOP (1) ItemID FROM WarehouseItem AS WarehouseItem_1 WHERE (ItemID = StockItem.ItemID)) AS WHItemID");
                    query.Append(", (SELECT TOP (1) ReorderLevel FROM WarehouseItem AS WarehouseItem_2 WHERE (ItemID = StockItem.ItemID)) AS ReorderLvl");
                    query.Append(", (SELECT TOP (1) QuantityOnPOPOrder FROM WarehouseItem AS WarehouseItem_3 WHERE (ItemID = StockItem.ItemID)) AS QtyOnOrder");
                    query.Append(", (SELECT TOP (1) QuantityAllocatedStock FROM WarehouseItem AS WarehouseItem_4 WHERE (ItemID = StockItem.ItemID)) AS QtyAllocated");
                    // Ordering by AllocationPriority ascending picks the highest-priority bin. Its
                    // BinItemID is returned under the Department alias.
                    query.Append(", (SELECT TOP (1) BinItemID FROM BinItem AS BinItem_1 WHERE (ItemID = StockItem.ItemID) ORDER BY AllocationPriority) AS Department");
                    query.Append(", CONVERT(bigint, StockItemX.OpLock) AS StockItemXOpLock");
                    query.Append(", CONVERT(bigint, StockItemPrice.OpLock) AS PriceOpLock");
                    query.Append(", StockItem.SOPOrderFulfilmentMethodID, StockItem.StandardCost");
                    query.Append(" FROM StockItem");
                    // Append is not interpolated here, so '{0}' stays literal in the SQL and must
                    // be filled with a price band name by a later string.Format. Only prices in
                    // that one band are joined. An item with no price there keeps a NULL
                    // PriceOpLock.
                    query.Append(" LEFT OUTER JOIN (SELECT ItemID, StockItemPrice.OpLock FROM StockItemPrice INNER JOIN PriceBand ON PriceBand.PriceBandID = StockItemPrice.PriceBandID WHERE PriceBand.Name = '{0}') AS StockItemPrice ON StockItemPrice.ItemID = StockItem.ItemID");
                    // The INNER JOIN means an item with no StockItemX row whose StockItemXID
                    // equals its ItemId is left out of the web-tab export entirely.
                    query.Append(" INNER JOIN StockItemX ON StockItemX.StockItemXID = StockItem.ItemId");
                    query.Append(" LEFT OUTER JOIN (SELECT StockItemNominalCodeID, ItemID FROM StockItemNominalCode");
                    // Only nominal code rows with NominalUsageID 0 are joined. The NominalCode
                    // column holds the StockItemNominalCodeID of such a row, not an account
                    // number.
                    query.Append(" WHERE (NominalUsageID = 0)) AS NominalCode ON NominalCode.ItemID = StockItem.ItemID");
                    query.Append(" LEFT OUTER JOIN (SELECT SYSTaxRateID, Code, TaxRate FROM SYSTaxRate) AS Tax");
                    query.Append(" ON Tax.SYSTaxRateID = StockItem.TaxCodeID");
                    // The derived table groups BinItem by ItemID, so each item joins to at most
                    // one quantity row. For example, bins with confirmed stock 10 and 5 give
                    // QuantityInStockConfirmed 15. Allocations of SOP 2, stock 1, BOM 0 in one bin
                    // and SOP 3 in another give QuantityAllocated 6.
                    query.Append(" LEFT OUTER JOIN (SELECT ItemID, SUM(ConfirmedQtyInStock) AS QuantityInStockConfirmed");
                    query.Append(", SUM(UnconfirmedQtyInStock) AS QuantityUnConfirmed, SUM(QuantityAllocatedSOP + QuantityAllocatedStock + QuantityAllocatedBOM) AS QuantityAllocated");
                    query.Append(", SUM(QuantityReserved) AS QuantityReserved FROM BinItem AS BinItem_2");
                    query.Append(" GROUP BY ItemID) AS WarehouseQuantities ON WarehouseQuantities.ItemID = StockItem.ItemID");
                    // The filter is added only for incremental exports. exportAll skips it, and
                    // every stock item that survives the joins is returned.
                    if (!exportAll)
                    {
                        // These lines are interpolated, so opLock is written into the SQL as
                        // digits. For opLock 1500 the clause reads WHERE (CONVERT(bigint,
                        // StockItem.OpLock) > 1500) OR .... A NULL price OpLock makes that term
                        // unknown, so such an item qualifies only through its other OpLocks. The
                        // digits carry no braces, so the later format of {0} is unaffected.
                        query.Append($" WHERE (CONVERT(bigint, StockItem.OpLock) > {opLock})");
                        query.Append($" OR (CONVERT(bigint, StockItemPrice.OpLock) > {opLock})");
                        query.Append($" OR (CONVERT(bigint, StockItemX.OpLock) > {opLock})");
                    }
                }
                else
                {
                    // Builds the same SELECT as the web-tab branch but without the StockItemX join
                    // and its OpLock column. Items lacking a StockItemX row are therefore still
                    // returned here.
                    query.Append("SELECT StockItem.ItemID, StockItem.AllowSalesOrder, StockItem.AverageBuyingPrice, StockItem.Barcode");
                    query.Append(", StockItem.CommodityCode, StockItem.Description, StockItem.Manufacturer, StockItem.PartNumber");
                    query.Append(", StockItem.ProductGroupID, StockItem.Name, StockItem.FreeStockQuantity, StockItem.InactiveDate");
                    query.Append(", StockItem.DefaultDespatchNoteComment, StockItem.DefaultPickingListComment, StockItem.UseDescriptionOnDocs");
                    query.Append(", StockItem.Code, StockItem.TaxCodeID, StockItem.StockItemStatusID, StockItem.StockUnitName");
                    query.Append(", StockItem.Weight, CONVERT(bigint, StockItem.OpLock) AS StockItemOpLock, NominalCode.StockItemNominalCodeID AS NominalCode");
                    query.Append(", Tax.Code AS TaxCode, Tax.TaxRate, WarehouseQuantities.QuantityInStockConfirmed");
                    query.Append(", WarehouseQuantities.QuantityUnConfirmed, WarehouseQuantities.QuantityAllocated, WarehouseQuantities.QuantityReserved");
                    query.Append(", (SELECT Name FROM BOMItemType WHERE (BOMItemTypeID = StockItem.BOMItemTypeID)) AS BOMItemType");
                    query.Append(", (SELECT TOP (1) WarehouseID FROM WarehouseItem WHERE (ItemID = StockItem.ItemID)) AS WarehouseID");
                    query.Append(", (SELECT TOP (1) ItemID FROM WarehouseItem AS WarehouseItem_1 WHERE (ItemID = StockItem.ItemID)) AS WHItemID");
                    query.Append(", (SELECT TOP (1) ReorderLevel FROM WarehouseItem AS WarehouseItem_2 WHERE (ItemID = StockItem.ItemID)) AS ReorderLvl");
                    query.Append(", (SELECT TOP (1) QuantityOnPOPOrder FROM WarehouseItem AS WarehouseItem_3 WHERE (ItemID = StockItem.ItemID)) AS QtyOnOrder");
                    query.Append(", (SELECT TOP (1) QuantityAllocatedStock FROM WarehouseItem AS WarehouseItem_4 WHERE (ItemID = StockItem.ItemID)) AS QtyAllocated");
                    query.Append(", (SELECT TOP (1) BinItemID FROM BinItem AS BinItem_1 WHERE (ItemID = StockItem.ItemID) ORDER BY AllocationPriority) AS Department");
                    query.Append(", CONVERT(bigint, StockItemPrice.OpLock) AS PriceOpLock");
                    query.Append(", StockItem.SOPOrderFulfilmentMethodID, StockItem.StandardCost");
                    query.Append(" FROM StockItem");
                    // The same literal {0} band-name placeholder as the web-tab branch, so callers
                    // format both results the same way.
                    query.Append(" LEFT OUTER JOIN (SELECT ItemID, StockItemPrice.OpLock FROM StockItemPrice INNER JOIN PriceBand ON PriceBand.PriceBandID = StockItemPrice.PriceBandID WHERE PriceBand.Name = '{0}') AS StockItemPrice ON StockItemPrice.ItemID = StockItem.ItemID");
                    query.Append(" LEFT OUTER JOIN (SELECT StockItemNominalCodeID, ItemID FROM StockItemNominalCode");
                    query.Append(" WHERE (NominalUsageID = 0)) AS NominalCode ON NominalCode.ItemID = StockItem.ItemID");
                    query.Append(" LEFT OUTER JOIN (SELECT SYSTaxRateID, Code, TaxRate FROM SYSTaxRate) AS Tax");
                    query.Append(" ON Tax.SYSTaxRateID = StockItem.TaxCodeID");
                    query.Append(" LEFT OUTER JOIN (SELECT ItemID, SUM(ConfirmedQtyInStock) AS QuantityInStockConfirmed");
                    query.Append(", SUM(UnconfirmedQtyInStock) AS QuantityUnConfirmed, SUM(QuantityAllocatedSOP + QuantityAllocatedStock + QuantityAllocatedBOM) AS QuantityAllocated");
                    query.Append(", SUM(QuantityReserved) AS QuantityReserved FROM BinItem AS BinItem_2");
                    query.Append(" GROUP BY ItemID) AS WarehouseQuantities ON WarehouseQuantities.ItemID = StockItem.ItemID");
                    // Only the item and price OpLocks drive the incremental filter here, because
                    // StockItemX is not joined in this branch.
                    if (!exportAll)
                    {
                        query.Append($" WHERE (CONVERT(bigint, StockItem.OpLock) > {opLock})");
                        query.Append($" OR (CONVERT(bigint, StockItemPrice.OpLock) > {opLock})");
                    }
                }

                // The returned text always contains the {0} price-band placeholder, whatever the
                // flags.
                return query.ToString();
            }
        }

        /// <summary>
        /// Column aliases for posted customer transactions read by Transaction.Query.
        /// </summary>
        public class Transaction
        {
            public const string OPLOCK = "OpLock";
            public const string ID = "Id";
            public const string ACCOUNT_REFERENCE = "AccountReference";
            public const string BANK_REFERENCE = "BankReference";
            public const string NET_AMOUNT = "NetAmount";
            public const string OUTSTANDING_AMOUNT = "OutstandingAmount";
            public const string REFERENCE = "Reference";
            public const string PAYMENT_REFERENCE = "PaymentReference";
            public const string TAX_AMOUNT = "TaxAmount";
            public const string TRANSACTION_DATE = "TransactionDate";
            public const string URN = "URN";
            public const string TRANSACTION_TYPE = "TransactionType";

            /// <summary>
            /// Returns every posted customer transaction, because there is no WHERE, with its
            /// account number, transaction type name and bigint OpLock. The amounts are made
            /// positive with ABS, so the sign does not tell an invoice from a credit.
            /// TransactionType carries that distinction instead.
            /// </summary>
            public static string Query
            {
                get
                {
                    string query = "SELECT SLPostedCustomerTran.SLPostedCustomerTranID AS Id, SLCustomerAccount.CustomerAccountNumber AS AccountReference";
                    // NetAmount is |goods value - tax|. For goods 120 and tax 20 it is 100. For a
                    // credit with goods -120 and tax -20 it is also 100.
                    query += ",  CBAccount.AccountCode AS BankReference, ABS(SLPostedCustomerTran.GoodsValueInAccountCurrency - SLPostedCustomerTran.TaxValue) AS NetAmount, SLPostedCustomerTran.UniqueReferenceNumber AS URN";
                    query += ", SLPostedCustomerTran.SecondReference AS PaymentReference, SLPostedCustomerTran.TransactionReference AS Reference";
                    // TaxAmount is |tax|, and OutstandingAmount is |goods value - allocated
                    // value|. For goods 120 already allocated 50, OutstandingAmount is 70. For
                    // goods 120 allocated 120, it is 0.
                    query += ", ABS(SLPostedCustomerTran.TaxValue) AS TaxAmount,  ABS(SLPostedCustomerTran.GoodsValueInAccountCurrency - SLPostedCustomerTran.AllocatedValue) AS OutstandingAmount ,SLPostedCustomerTran.TransactionDate, SYSTraderTranType.Name as TransactionType, CONVERT(bigint, SLPostedCustomerTran.OpLock) AS OpLock";
                    query += " FROM SLPostedCustomerTran INNER JOIN";
                    query += " SLCustomerAccount ON SLCustomerAccount.SLCustomerAccountID = SLPostedCustomerTran.SLCustomerAccountID INNER JOIN";
                    // The transaction type join is INNER, so a transaction without a type row is
                    // dropped. The bank account join is LEFT, so BankReference is NULL for
                    // transactions with no bank account.
                    query += " SYSTraderTranType ON SYSTraderTranType.SYSTraderTranTypeID = SLPostedCustomerTran.SYSTraderTranTypeID LEFT OUTER JOIN";
                    query += " CBAccount ON CBAccount.CBAccountID = SLPostedCustomerTran.CBAccountID";
                    return query;
                }
            }
        }
        /// <summary>
        /// Holds column names for stock transaction rows only. This class builds no SQL.
        /// </summary>
        public class StockTransaction
        {
            public const string TRANSACTION_HISTORY_OPLOCK = "TransactionHistoryOpLock";
            public const string TRANSACTION_HISTORY_DATE_TIME_CREATED = "TransactionHistoryDateTimeCreated";
            public const string TRANSACTION_HISTORY_ID = "TransactionHistoryID";
            public const string STOCK_ITEM_CODE = "StockItemCode";
            public const string WAREHOUSE_NAME = "WarehouseName";
            public const string BIN_NAME = "BinName";
            public const string QUANTITY = "Quantity";
            public const string TRANSACTION_DATE = "TransactionDate";
            public const string REFERENCE = "Reference";
            public const string SECOND_REFERENCE = "SecondReference";
            public const string UNIT_COST_PRICE = "UnitCostPrice";
            public const string UNIT_ISSUE_PRICE = "UnitIssuePrice";
            public const string SOURCE_AREA_REFERENCE = "SourceAreaReference";
            public const string MEMO = "Memo";
            public const string ANALYSIS_CODE_1 = "AnalysisCode1";
            public const string ANALYSIS_CODE_2 = "AnalysisCode2";
            public const string ANALYSIS_CODE_3 = "AnalysisCode3";
            public const string TRANSACTION_GROUP_NAME = "TransactionGroupName";
            public const string TRANSACTION_TYPE_NAME = "TransactionTypeName";
        }
        /// <summary>
        /// Column names for the inventory rows of Inventory.Query. ID, BIN_ID, WAREHOUSE_ID and
        /// TRACEABLE_ID identify the item, the bin item, the warehouse and the traceable item in
        /// each row.
        /// </summary>
        public class Inventory
        {
            public const string ID = "ItemID";
            public const string BIN_ID = "BinItemID";
            public const string WAREHOUSE_ID = "WarehouseID";
            public const string TRACEABLE_ID = "TraceableItemID";

            /// <summary>
            /// SKU reads the stock item Code column.
            /// </summary>
            public const string SKU = "Code";
            public const string BARCODE = "Barcode";
            public const string NAME = "Name";
            public const string BIN_NAME = "BinName";
            public const string SALES_TRADING = "UseForSalesTrading";

            /// <summary>
            /// The warehouse quantities come from WarehouseItem and repeat on every bin row of that
            /// warehouse. They must not be summed across bin rows.
            /// </summary>
            public const string WAREHOUSE_QTY_ALLOCATED = "WarehouseQtyAllocated";
            public const string WAREHOUSE_QTY_IN_STOCK = "WarehouseQtyInStock";
            public const string WAREHOUSE_QTY_ON_ORDER = "WarehouseQtyOnOrder";

            public const string BIN_QTY_ALLOCATED = "BinQtyAllocated";
            public const string BIN_QTY_IN_STOCK = "BinQtyInStock";

            /// <summary>
            /// The traceable quantities are NULL on bins that hold no traceable items, because that
            /// join is a LEFT join.
            /// </summary>
            public const string TRACEABLE_QTY_IN_STOCK = "TraceableQtyInStock";
            public const string TRACEABLE_QTY_ALLOCATED = "TraceableQtyAllocated";
            public const string TRACEABLE_QTY_DESPATCHED = "TraceableQtyDespatched";
            public const string TRACEABLE_QTY_RESERVED = "TraceableQtyReserved";

            public const string STOCK_OPLOCK = "StockOpLock";
            public const string WAREHOUSE_OPLOCK = "WarehouseOpLock";

            /// <summary>
            /// NO reads the traceable identification number. TYPE reads TraceableTypeID, which the
            /// query aliases as Type.
            /// </summary>
            public const string NO = "IdentificationNo";
            public const string TYPE = "Type";


            /// <summary>
            /// Returns one row per stock item, per warehouse holding it, per bin in that warehouse,
            /// and per traceable bin item in that bin. The INNER JOINs drop items without a
            /// warehouse or bin record. A bin with two traceable batches yields two rows, and a
            /// non-traceable bin yields one row with NULL traceable columns.
            /// </summary>
            public static string Query
            {
                get
                {
                    // The text must be passed through string.Format. {0} follows WHERE 1 = 1, so
                    // the caller supplies zero or more clauses each starting with AND, or an empty
                    // string for no filter. In-stock values add confirmed and unconfirmed stock,
                    // and allocated values add BOM, SOP and stock allocations. The traceable
                    // in-stock value is goods in minus goods out, so 10 in and 4 out gives 6. Rows
                    // are ordered by item code, warehouse name and bin name.
                    string query = @"SELECT 
	                                    StockItem.Code, TraceableBinItem.TraceableBinItemID,
	                                    StockItem.Barcode, StockItem.ItemID,
                                        CONVERT(bigint, StockItem.OpLock) AS StockOpLock,

                                        CONVERT(bigint, WarehouseItem.OpLock) AS WarehouseOpLock,
	                                    Warehouse.Name, (WarehouseItem.ConfirmedQtyInStock + WarehouseItem.UnconfirmedQtyInStock) AS WarehouseQtyInStock,
                                        (WarehouseItem.QuantityOnPOPOrder) AS WarehouseQtyOnOrder, (WarehouseItem.QuantityAllocatedBOM + WarehouseItem.QuantityAllocatedSOP + WarehouseItem.QuantityAllocatedStock) AS WarehouseQtyAllocated,
                                        Warehouse.UseForSalesTrading, Warehouse.WarehouseID,

                                        BinItem.BinName, BinItem.BinItemID,
	                                    (BinItem.ConfirmedQtyInStock + BinItem.UnconfirmedQtyInStock) AS BinQtyInStock,
	                                    (BinItem.QuantityAllocatedBOM + BinItem.QuantityAllocatedSOP + BinItem.QuantityAllocatedStock) AS BinQtyAllocated,
	                                    	
	
	                                    TraceableItem.TraceableTypeID AS Type, TraceableItem.TraceableItemID,
	                                    TraceableItem.IdentificationNo,
	                                    (TraceableBinItem.GoodsInQuantity - TraceableBinItem.GoodsOutQuantity) AS TraceableQtyInStock,
	                                    TraceableBinItem.AllocatedQuantity AS TraceableQtyAllocated, TraceableBinItem.QuantityReserved AS TraceableQtyReserved

                                    FROM StockItem

                                    INNER JOIN WarehouseItem ON WarehouseItem.ItemID = StockItem.ItemID
                                    INNER JOIN Warehouse ON Warehouse.WarehouseID = WarehouseItem.WarehouseID
									INNER JOIN BinItem ON BinItem.WarehouseItemID = WarehouseItem.WarehouseItemID

                                    LEFT OUTER JOIN TraceableBinItem ON TraceableBinItem.BinItemID = BinItem.BinItemID
                                    LEFT OUTER JOIN TraceableItem ON TraceableItem.TraceableItemID = TraceableBinItem.TraceableItemID

                                    WHERE 1 = 1 {0}

                                    ORDER BY StockItem.Code, Warehouse.Name, BinItem.BinName";
                    return query;
                }
            }
        }

        /// <summary>
        /// Column names for sales allocation headers. ACCOUNT_REFERENCE reads the customer account
        /// number that the query joins in.
        /// </summary>
        public class AllocationSession
        {
            public const string ID = "SLAllocationHeaderID";
            public const string ACCOUNT_REFERENCE = "CustomerAccountNumber";
            public const string ALLOCATION_TYPE = "SLAllocationTypeID";
            public const string ALLOCATION_DATE = "AllocationDate";

            /// <summary>
            /// Returns every allocation header with its date, type and customer. The INNER JOIN
            /// drops headers whose customer account is missing. OpLock is returned as bigint, but
            /// no Where fragment is defined for this class.
            /// </summary>
            public static string Query
            {
                get
                {
                    string query = "SELECT SLAllocationHeader.SLAllocationHeaderID, SLAllocationHeader.AllocationDate";
                    query += ", SLAllocationHeader.SLCustomerAccountID, SLAllocationHeader.SLAllocationTypeID, SLCustomerAccount.CustomerAccountNumber";
                    query += ", CONVERT(bigint, SLAllocationHeader.OpLock) AS OpLock FROM SLAllocationHeader INNER JOIN";
                    query += " SLCustomerAccount ON SLCustomerAccount.SLCustomerAccountID = SLAllocationHeader.SLCustomerAccountID";
                    return query;
                }
            }
        }

        /// <summary>
        /// Column names for the transactions inside an allocation session. VALUE is the
        /// transaction's full goods value, while ALLOCATED_VALUE is the amount allocated to it in
        /// that session.
        /// </summary>
        public class AllocationTransaction
        {
            public const string ID = "SLPostedCustomerTranID";
            public const string TRANSACTION_NUMBER = "UniqueReferenceNumber";
            public const string REFERENCE = "TransactionReference";
            public const string SECOND_REFERENCE = "SecondReference";
            public const string TRANSACTION_TYPE = "TransactionType";
            public const string VALUE = "GoodsValueInAccountCurrency";
            public const string ALLOCATED_VALUE = "AllocationValue";

            /// <summary>
            /// Returns one row per allocated transaction. SLAllocationHeaderID is selected so rows
            /// can be grouped under the matching AllocationSession row. Both joins are INNER, so a
            /// row needs its posted transaction and its transaction type to appear.
            /// </summary>
            public static string Query
            {
                get
                {
                    string query = "SELECT SLAllocationTran.SLAllocationHeaderID, SLAllocationTran.SLPostedCustomerTranID";
                    query += ", SLAllocationTran.AllocationValue, SLPostedCustomerTran.GoodsValueInAccountCurrency";
                    query += ", SLPostedCustomerTran.TransactionReference, SLPostedCustomerTran.SecondReference";
                    query += ", SYSTraderTranType.Name AS TransactionType, SLPostedCustomerTran.UniqueReferenceNumber";
                    query += ", SLPostedCustomerTran.SYSTraderTranTypeId FROM SLAllocationTran INNER JOIN";
                    query += " SLPostedCustomerTran ON SLPostedCustomerTran.SLPostedCustomerTranID = SLAllocationTran.SLPostedCustomerTranID INNER JOIN";
                    query += " SYSTraderTranType ON SYSTraderTranType.SYSTraderTranTypeID = SLPostedCustomerTran.SYSTraderTranTypeID";
                    return query;
                }
            }
        }

        /// <summary>
        /// Column names for currency rows. EMU_MEMBER reads ThisIsEuroCurrency, and EXCHANGE_RATE
        /// reads OneUnitBaseEquals, the value of one unit of the base currency in this currency.
        /// </summary>
        public class Currency
        {
            public const string NAME = "Name";
            public const string NUMBER = "SYSCurrencyID";
            public const string CODE = "Code";
            public const string EMU_MEMBER = "ThisIsEuroCurrency";
            public const string EXCHANGE_RATE = "OneUnitBaseEquals";
            public const string SYMBOL = "Symbol";
            public const string BASE_CURRENCY = "ThisIsBaseCurrency";
            public const string OPLOCK = "OpLock";

            /// <summary>
            /// Returns every currency with its ISO code, flags, rate, symbol and bigint OpLock. The
            /// INNER JOIN drops a currency whose ISO code row is missing.
            /// </summary>
            public static string Query
            {
                get
                {
                    string query = "SELECT SYSCurrency.SYSCurrencyID, SYSCurrency.Name, SYSCurrencyISOCode.Code, CONVERT(bigint, SYSCurrency.OpLock) AS OpLock";
                    query += ", SYSCurrency.ThisIsEuroCurrency, SYSCurrency.ThisIsBaseCurrency, SYSCurrency.OneUnitBaseEquals, SYSCurrency.Symbol";
                    query += " FROM SYSCurrency INNER JOIN SYSCurrencyISOCode ON SYSCurrency.SYSCurrencyISOCodeID = SYSCurrencyISOCode.SYSCurrencyISOCodeID";
                    return query;
                }
            }
        }

        /// <summary>
        /// Column names, query texts and filter templates for customer accounts. The match queries
        /// use the table and column names at the top of the class to build their filters.
        /// </summary>
        public class Customer
        {
            public const string SL_CUSTOMER_ACCOUNT_TABLE = "SLCustomerAccount";
            public const string SL_CUSTOMER_ACCOUNT_TABLE_CUSTOMER_ACCOUNT_NAME = "CustomerAccountName";
            public const string SL_CUSTOMER_ACCOUNT_TABLE_CUSTOMER_ACCOUNT_NUMBER = "CustomerAccountNumber";
            public const string SL_CUSTOMER_CONTACT_TABLE = "SLCustomerContact";
            public const string SL_CUSTOMER_CONTACT_TABLE_CONTACT_NAME = "ContactName";
            public const string SL_CUSTOMER_CONTACT_TABLE_CONTACT_ID = "SLCustomerContactID";

            /// <summary>
            /// NumberOfRowsMatched is a name only. No query in this class produces it.
            /// </summary>
            public const string NUMBER_OF_ROWS_MATCHED = "NumberOfRowsMatched";

            public const string OPLOCK = "OpLock";
            public const string ID = "SLCustomerAccountID";
            public const string ADDRESS_ID = "SLCustomerLocationID";
            public const string ACCOUNT_REFERENCE = "CustomerAccountNumber";
            public const string BALANCE = "AccountBalance";
            public const string COMPANY_NAME = "CustomerAccountName";
            public const string CREDIT_LIMIT = "CreditLimit";
            public const string CREDIT_REFERENCE = "CreditReference";
            public const string NOMINAL_CODE = "DefaultNominalAccountNumber";
            public const string COST_CENTRE = "DefaultNominalCostCentre";
            public const string DEPARTMENT = "DefaultNominalDepartment";
            public const string VAT_NUMBER = "TaxRegistrationNumber";
            /// <summary>
            /// TAX_CODE reads the Code alias of the default tax rate subquery, and CURRENCY reads
            /// the CurrencyCode alias of the currency subquery.
            /// </summary>
            public const string TAX_CODE = "Code";
            public const string CURRENCY = "CurrencyCode";
            public const string SHORT_NAME = "CustomerAccountShortName";
            public const string TERMS_AGREED = "TermsAgreed";
            public const string TERMS = "TradingTerms";
            /// <summary>
            /// ACCOUNT_ON_HOLD and ON_HOLD hold the same column name, so either constant reads the
            /// same value.
            /// </summary>
            public const string ACCOUNT_ON_HOLD = "AccountIsOnHold";
            public const string ON_HOLD = "AccountIsOnHold";
            /// <summary>
            /// The three analysis fields map to the SpareText columns. Their labels come from
            /// AnalysisCodeLabelQuery.
            /// </summary>
            public const string ANALYSIS_1 = "SpareText1";
            public const string ANALYSIS_2 = "SpareText2";
            public const string ANALYSIS_3 = "SpareText3";
            public const string SYS_ACCOUNT_TYPE_ID = "SYSAccountTypeID";
            public const string SETTLEMENT_DISCOUNT = "EarlySettlementDiscountPercent";
            public const string SETTLEMENT_DAYS = "DaysEarlySettlementDiscApplies";
            public const string INVOICE_LINE_DISCOUNT = "InvoiceLineDiscountPercent";
            public const string PAYMENT_DAYS = "PaymentTermsInDays";
            public const string PRICE_LIST_REFERENCE = "PriceBandName";
            public const string CUSTOMER_DISCOUNT_GROUP = "DiscountGroupName";
            public const string ORDER_VALUE_DISCOUNT_REFERENCE = "OrderValueDiscountName";
            public const string MEMO = "MemoText";
            public const string INVOICE_LAYOUT = "InvoiceLayoutName";

            public const string CONTACT_NAME = "ContactName";
            public const string ADDRESS_1 = "AddressLine1";
            public const string ADDRESS_2 = "AddressLine2";
            public const string ADDRESS_3 = "AddressLine3";
            /// <summary>
            /// TOWN reads AddressLine4, while CITY reads the separate City column.
            /// </summary>
            public const string TOWN = "AddressLine4";
            public const string COUNTRY = "CountryCode";
            public const string POST_CODE = "PostCode";
            public const string TELEPHONE = "Telephone";
            public const string FAX = "Fax";
            public const string EMAIL = "Email";
            public const string WEB = "Web";
            public const string MOBILE = "Mobile";
            public const string SALUTATION = "Salutation";
            public const string FIRSTNAME = "FirstName";
            public const string MIDDLENAME = "MiddleName";
            public const string LASTNAME = "LastName";
            public const string CITY = "City";
            public const string COUNTY = "County";

            public const string MAIN_WEBSITE = "MainWebsite";

            /// <summary>
            /// The split telephone, fax and mobile parts come from the country, area and subscriber
            /// columns of the preferred contact value of each type.
            /// </summary>
            public const string TELEPHONE_SUBSCRIBER_NUMBER = "TelephoneNumber";
            public const string TELEPHONE_AREA_CODE = "TelephoneAreaCode";
            public const string TELEPHONE_COUNTRY_CODE = "TelephoneCountryCode";

            public const string FAX_SUBSCRIBER_NUMBER = "FaxNumber";
            public const string FAX_AREA_CODE = "FaxAreaCode";
            public const string FAX_COUNTRY_CODE = "FaxCountryCode";

            public const string MOBILE_NUMBER = "MobileNumber";
            public const string MOBILE_AREA_CODE = "MobileAreaCode";
            public const string MOBILE_COUNTRY_CODE = "MobileCountryCode";

            public const string USE_TAX_CODE_AS_DEFAULT = "UseTaxCodeAsDefault";
            public const string ACCOUNT_OPENED = "AccountOpened";
            public const string LAST_CREDIT_REVIEW = "LastCreditReview";
            public const string NEXT_CREDIT_REVIEW = "NextCreditReview";
            public const string APPLICATION_DATE = "ApplicationDate";
            public const string DATE_RECEIVED = "DateReceived";
            public const string DUNSCODE = "DUNSCode";

            /// <summary>
            /// Builds one row per customer account with its price band, discount group and
            /// order-value discount through LEFT joins. The first OUTER APPLY picks the contact
            /// whose role is the default role and who is preferred for it. It yields
            /// PrimaryContactId and PrimaryLocationId, which every later subquery and OUTER APPLY
            /// depends on. If several contacts match, the account appears once per contact. If none
            /// matches, it appears once with NULL contact fields.
            /// </summary>
            public static string Query
            {
                get
                {
                    string query = string.Empty;

                    // The contact-type numbers follow the aliases in this query: 0 Telephone, 1
                    // Fax, 2 Email, 3 Web and 5 Mobile. Each lookup takes only the preferred
                    // value. The memo is the newest by DateTimeCreated. The tax code and currency
                    // code come from scalar subqueries on the account's own IDs. The address comes
                    // from the primary location, and the INNER JOIN to the country code means a
                    // location without a country yields NULL address fields.
                    query = @"
                    SELECT CONVERT(bigint, SLCustomerAccount.OpLock) AS OpLock,
	                SLCustomerAccount.SLCustomerAccountID, AccountBalance,CustomerAccountNumber, CustomerAccountName,
	                CreditLimit, DefaultNominalAccountNumber, DefaultNominalCostCentre, DefaultNominalDepartment,
	                TaxRegistrationNumber, CustomerAccountShortName, TermsAgreed, AccountIsOnHold, SpareText1,
	                SpareText2, SpareText3, EarlySettlementDiscountPercent, DaysEarlySettlementDiscApplies,
	                InvoiceLineDiscountPercent, PaymentTermsInDays,. PriceBand.Name AS PriceBandName,
	                AddressLine1, AddressLine2, AddressLine3, AddressLine4, City, PostCode, County, CountryCode, ContactName,
	                FirstName, MiddleName, LastName, Salutation,
	                CustomerDiscountGroup.Name AS DiscountGroupname, 
					OrderValueDiscount.Name AS OrderValueDiscountName, TradingTerms,
	                Telephone, TelephoneCountryCode, TelephoneAreaCode, TelephoneNumber,
	                Fax, FaxCountryCode, FaxAreaCode, FaxNumber,
	                Mobile, MobileCountryCode, MobileAreaCode,	MobileNumber, SLCustomerLocationID,
	
	                (
		                SELECT TOP 1 ContactValue FROM SLCustomerContactValue 
		                WHERE SLCustomerContactValue.SLCustomerContactID = PrimaryContactId
		                AND IsPreferredValue = 1 AND SLCustomerContactValue.SYSContactTypeID = 2
	                ) AS Email,

	                (
		                SELECT TOP 1 ContactValue FROM SLCustomerContactValue 
		                WHERE SLCustomerContactValue.SLCustomerContactID = PrimaryContactId
		                AND IsPreferredValue = 1 AND SLCustomerContactValue.SYSContactTypeID = 3
	                ) AS Web,
	
	                (
		                SELECT Code FROM SYSTaxRate
		                WHERE SYSTaxRate.SYSTaxRateID = SLCustomerAccount.DefaultSYSTaxRateID
	                ) AS Code,
	
	                (
		                SELECT Code FROM SYSCurrencyISOCode
		                INNER JOIN SYSCurrency ON SYSCurrency.SYSCurrencyISOCodeID = SYSCurrencyISOCode.SYSCurrencyISOCodeID
		                WHERE SYSCurrency.SYSCurrencyID = SLCustomerAccount.SYSCurrencyID
	                ) AS CurrencyCode,
	
	                (
		                SELECT TOP 1 MemoText FROM SLAccountMemo
		                WHERE SLAccountMemo.SLCustomerAccountID = SLCustomerAccount.SLCustomerAccountID
		                ORDER BY SLAccountMemo.DateTimeCreated DESC
	                ) AS MemoText

                FROM SLCustomerAccount

                LEFT OUTER JOIN PriceBand ON PriceBand.PriceBandID = SLCustomerAccount.PriceBandID
                LEFT OUTER JOIN CustomerDiscountGroup ON CustomerDiscountGroup.CustomerDiscountGroupID = SLCustomerAccount.CustomerDiscountGroupID
				LEFT OUTER JOIN OrderValueDiscount ON OrderValueDiscount.OrderValueDiscountID = SLCustomerAccount.OrderValueDiscountID

                OUTER APPLY
	                (
		                SELECT 
			                SLCustomerContact.SLCustomerContactID AS PrimaryContactId,
			                SLCustomerLocationID AS PrimaryLocationId,
			                ContactName, FirstName, LastName, MiddleName, Salutation.Description AS Salutation
		                FROM SLCustomerContact
		                INNER JOIN SLCustomerContactRole ON SLCustomerContactRole.SLCustomerContactID = SLCustomerContact.SLCustomerContactID
		                INNER JOIN SYSTraderContactRole ON SYSTraderContactRole.SYSTraderContactRoleID = SLCustomerContactRole.SYSTraderContactRoleID
		                INNER JOIN Salutation ON Salutation.SalutationID = SLCustomerContact.SalutationID
		                WHERE SYSTraderContactRole.IsDefaultRole = 1 AND SLCustomerContactRole.IsPreferredContactForRole = 1
		                AND SLCustomerContact.SLCustomerAccountID = SLCustomerAccount.SLCustomerAccountID	
	                ) AS OASLCustomerContact
	
                OUTER APPLY
	                (
		                SELECT
			                ContactValue AS Telephone, ContactValueCountryCode AS TelephoneCountryCode,
			                ContactValueAreaCode AS TelephoneAreaCode, ContactValueSubscriberNumber AS TelephoneNumber
		                FROM SLCustomerContactValue
		                WHERE SLCustomerContactValue.SLCustomerContactID = PrimaryContactId
		                AND SYSContactTypeID = 0 AND IsPreferredValue = 1
	                ) AS OASLCustomerContactValueTelephone
	
                OUTER APPLY
	                (
		                SELECT
			                ContactValue AS Fax, ContactValueCountryCode AS FaxCountryCode,
			                ContactValueAreaCode AS FaxAreaCode, ContactValueSubscriberNumber AS FaxNumber
		                FROM SLCustomerContactValue
		                WHERE SLCustomerContactValue.SLCustomerContactID = PrimaryContactId
		                AND SYSContactTypeID = 1 AND IsPreferredValue = 1
	                ) AS OASLCustomerContactValueFax
	
                OUTER APPLY
	                (
		                SELECT
			                ContactValue AS Mobile, ContactValueCountryCode AS MobileCountryCode,
			                ContactValueAreaCode AS MobileAreaCode, ContactValueSubscriberNumber AS MobileNumber
		                FROM SLCustomerContactValue
		                WHERE SLCustomerContactValue.SLCustomerContactID = PrimaryContactId
		                AND SYSContactTypeID = 5 AND IsPreferredValue = 1
	                ) AS OASLCustomerContactValueMobile
	
                OUTER APPLY
	                (
		                SELECT
			                AddressLine1, AddressLine2, AddressLine3, AddressLine4, PostCode, City, County, Code AS CountryCode, SLCustomerLocationID
		                FROM SLCustomerLocation
		                INNER JOIN SYSCountryCode ON SYSCountryCode.SYSCountryCodeID = SLCustomerLocation.SYSCountryCodeID
		                WHERE SLCustomerLocation.SLCustomerLocationID = PrimaryLocationId
	                ) OASLCustomerLocation";
                    // The text ends after the last OUTER APPLY without a WHERE, so Where can be
                    // appended directly. It contains no braces, so the combined text can be
                    // formatted safely.
                    return query;
                }
            }

            /// <summary>
            /// Fragment to append after Query. {0} takes the last exported OpLock. For example,
            /// string.Format(Query + Where, 2000) returns only accounts whose OpLock converted to
            /// bigint is above 2000. Only the account's own OpLock is tested, so contact or address
            /// changes alone do not select the account.
            /// </summary>
            public static string Where
            {
                get
                {
                    return " WHERE CONVERT(bigint, SLCustomerAccount.OpLock) > {0}";
                }
            }

            /// <summary>
            /// Finds the contact owning the first contact value equal to {0}, with its name,
            /// location, salutation and account number. The caller fills {0} through string.Format.
            /// Because of TOP 1 without ORDER BY, when several contacts share the value the query
            /// does not fix which one is returned.
            /// </summary>
            public static string QueryContactDetailMatch
            {
                get
                {
                    string query = string.Empty;

                    query += "SELECT [SLCustomerContactID]";
                    query += ",[ContactName]";
                    query += ",[Description]";
                    query += ",[SLCustomerLocationID]";
                    query += ",[SalutationID]";
                    query += ",[FirstName]";
                    query += ",[MiddleName]";
                    query += ",[LastName]";
                    query += ",[SLCustomerAccount].[CustomerAccountNumber]";
                    query += "FROM [SLCustomerContact], [SLCustomerAccount]";
                    query += "WHERE [SLCustomerContact].[SLCustomerAccountID] = [SLCustomerAccount].[SLCustomerAccountID]";
                    query += "AND [SLCustomerContactID] = (SELECT TOP 1 [SLCustomerContactID] FROM [SLCustomerContactValue] WHERE ContactValue = '{0}')";

                    return query;
                }
            }

            /// <summary>
            /// Filter template with four parts: {0} is the connector word, {1} the contact value
            /// and {2} the contact type. For example, ("AND", "12345", 0) gives AND (ContactValue =
            /// '12345' AND SYSContactTypeID = '0') with a trailing space, so further filters can be
            /// appended.
            /// </summary>
            public static string QueryContactDetailMatchFilter
            {
                get
                {
                    string filter = "{0} (ContactValue = '{1}' AND SYSContactTypeID = '{2}') ";
                    return filter;
                }
            }

            /// <summary>
            /// Returns contact ID, contact name and the account number and name for contacts joined
            /// to their accounts. {0} receives the filter text built from
            /// QueryCustomerContactIDMatchFilter, or an empty string for all contacts.
            /// </summary>
            public static string QueryCustomerContactIDMatch
            {
                get
                {
                    string query = string.Empty;
                    query += "SELECT SLCustomerContactID";
                    query += " ,SLCustomerContact.ContactName";
                    query += " ,SLCustomerAccount.CustomerAccountNumber";
                    query += " ,SLCustomerAccount.CustomerAccountName";
                    query += " FROM SLCustomerContact ";
                    query += " INNER JOIN SLCustomerAccount ON SLCustomerContact.SLCustomerAccountID = SLCustomerAccount.SLCustomerAccountID ";
                    query += " {0}";
                    return query;
                }
            }

            /// <summary>
            /// Filter template: {0} is the connector, {1} the table, {2} the column and {3} the
            /// value. For example, ("WHERE", "SLCustomerAccount", "CustomerAccountNumber",
            /// "ABC001") gives WHERE SLCustomerAccount.CustomerAccountNumber = 'ABC001' with a
            /// trailing space. The table and column constants at the top of the class fit {1} and
            /// {2}.
            /// </summary>
            public static string QueryCustomerContactIDMatchFilter
            {
                get
                {
                    string filter = "{0} {1}.{2} = '{3}' ";
                    return filter;
                }
            }

            /// <summary>
            /// Returns the slot index and display name of each analysis code defined for customers,
            /// which label the SpareText fields.
            /// </summary>
            public static string AnalysisCodeLabelQuery
            {
				get
				{
					return "SELECT SlotIndex AS Id, FriendlyPropertyName AS Name FROM AnalysisCodeMapping WHERE FriendlyClassName='Customer'";
				}
			}
        }

        /// <summary>
        /// Column names for supplier rows. VAT_CODE reads the tax registration number, while
        /// TAX_CODE reads the code of the supplier's default tax rate.
        /// </summary>
        public class Supplier
        {
            public const string OPLOCK = "OpLock";
            public const string ID = "PLSupplierAccountID";
            public const string ACCOUNT_REFERENCE = "SupplierAccountNumber";
            public const string NAME = "SupplierAccountName";
            public const string SHORT_NAME = "SupplierAccountShortName";
            public const string BALANCE = "AccountBalance";
            public const string CREDIT_LIMIT = "CreditLimit";
            public const string CURRENCY = "CurrencyCode";
            public const string VAT_CODE = "TaxRegistrationNumber";
            public const string TERMS_AGREED = "TermsAgreed";
            public const string TAX_CODE = "TaxCode";
            public const string PAYMENT_GROUP = "PaymentGroup";
            public const string PAYMENT_GROUP_DESCRIPTION = "PaymentGroupDescription";
            public const string CONTACT_NAME = "ContactName";
            public const string ADDRESS_1 = "AddressLine1";
            public const string ADDRESS_2 = "AddressLine2";
            public const string ADDRESS_3 = "AddressLine3";
            public const string ADDRESS_4 = "AddressLine4";
            public const string POST_CODE = "PostCode";
            public const string COUNTRY = "CountryCode";
            public const string MOBILE = "Mobile";
            public const string TELEPHONE = "Telephone";
            public const string FAX = "Fax";
            public const string EMAIL = "Email";
            public const string WEBSITE = "Website";
            public const string SORT_CODE = "SortCode";
            public const string ACCOUNT_NUMBER = "AccountNumber";
            public const string ACCOUNT_NAME = "AccountName";

            /// <summary>
            /// Builds the supplier SELECT from a column list and a join list, with PLSA as the
            /// account alias used by Where. The currency, ISO code and tax rate joins are INNER, so
            /// a supplier missing any of them is not returned. Location, country and contact are
            /// LEFT joins. A supplier therefore appears once per location and contact pair, or once
            /// with NULLs when it has none.
            /// </summary>
            public static string Query
            {
                get
                {
                    string columns = "CONVERT(bigint, PLSA.OpLock) AS OpLock";
                    columns += ", PLSA.PLSupplierAccountID, SupplierAccountNumber, SupplierAccountName, SupplierAccountShortName";
                    columns += ", AccountBalance, CreditLimit, TaxRegistrationNumber, TermsAgreed";
                    columns += ", SYSCurrencyISOCode.Code AS CurrencyCode";
                    columns += ", SYSTaxRate.Code AS TaxCode";
                    columns += ", PLSL.AddressLine1, PLSL.AddressLine2, PLSL.AddressLine3, PLSL.AddressLine4, PLSL.PostCode";
                    columns += ", SYSCountryCode.Code AS CountryCode";
                    columns += ", PLSC.ContactName";
                    // Each contact value lookup takes the first value of its type for the joined
                    // contact with TOP 1 and no preferred-value check. The type numbers match
                    // those in Customer.Query: 0 telephone, 1 fax, 2 email, 3 website and 5
                    // mobile.
                    columns += ", (SELECT TOP 1 ContactValue FROM PLSupplierContactValue PLSCV WHERE PLSCV.PLSupplierContactID = PLSC.PLSupplierContactID AND PLSCV.SYSContactTypeID = 0) AS Telephone";
                    columns += ", (SELECT TOP 1 ContactValue FROM PLSupplierContactValue PLSCV WHERE PLSCV.PLSupplierContactID = PLSC.PLSupplierContactID AND PLSCV.SYSContactTypeID = 1) AS Fax";
                    columns += ", (SELECT TOP 1 ContactValue FROM PLSupplierContactValue PLSCV WHERE PLSCV.PLSupplierContactID = PLSC.PLSupplierContactID AND PLSCV.SYSContactTypeID = 2) AS Email";
                    columns += ", (SELECT TOP 1 ContactValue FROM PLSupplierContactValue PLSCV WHERE PLSCV.PLSupplierContactID = PLSC.PLSupplierContactID AND PLSCV.SYSContactTypeID = 3) AS Website";
                    columns += ", (SELECT TOP 1 ContactValue FROM PLSupplierContactValue PLSCV WHERE PLSCV.PLSupplierContactID = PLSC.PLSupplierContactID AND PLSCV.SYSContactTypeID = 5) AS Mobile";
                    string joins = " INNER JOIN SYSCurrency ON SYSCurrency.SYSCurrencyID = PLSA.SYSCurrencyID";
                    joins += " INNER JOIN SYSCurrencyISOCode ON SYSCurrency.SYSCurrencyISOCodeID = SYSCurrencyISOCode.SYSCurrencyISOCodeID";
                    joins += " INNER JOIN SYSTaxRate ON SYSTaxRate.SYSTaxRateID = PLSA.DefaultSYSTaxRateID";

                    joins += " LEFT OUTER JOIN PLSupplierLocation PLSL ON PLSL.PLSupplierAccountID = PLSA.PLSupplierAccountID";
                    joins += " LEFT OUTER JOIN SYSCountryCode ON SYSCountryCode.SYSCountryCodeID = PLSL.SYSCountryCodeID";
                    joins += " LEFT OUTER JOIN PLSupplierContact PLSC ON PLSL.PLSupplierLocationID = PLSC.PLSupplierLocationID";

                    // Neither part contains braces, so the formatted SELECT has no placeholders
                    // left. Where is appended afterwards and formatted with the OpLock threshold,
                    // for example WHERE CONVERT(bigint, PLSA.OpLock) > 750.
                    return string.Format("SELECT {0} FROM PLSupplierAccount PLSA {1}", columns, joins);
                }
            }

            /// <summary>
            /// {0} takes the last exported OpLock. Only the supplier account's own OpLock is
            /// tested.
            /// </summary>
            public static string Where
            {
                get
                {
                    return " WHERE CONVERT(bigint, PLSA.OpLock) > {0}";
                }
            }
        }

        /// <summary>
        /// Column names for customer contact rows. The OpLock names are the bigint aliases the
        /// query gives to the contact and to each preferred contact value.
        /// </summary>
        public class Contact
        {
            public const string OPLOCK = "ContactOpLock";
            public const string OPLOCK_TELEPHONE = "TelephoneOpLock";
            public const string OPLOCK_FAX = "FaxOpLock";
            public const string OPLOCK_MOBILE = "MobileOpLock";
            public const string OPLOCK_EMAIL = "EmailOpLock";
            public const string OPLOCK_WEB = "WebOpLock";
            public const string ID = "SLCustomerContactID";
            public const string CUSTOMER_ID = "SLCustomerAccountID";
            /// <summary>
            /// ACCOUNT_REFERENCE and COMPANY_NAME are aliases of the joined account's number and
            /// name.
            /// </summary>
            public const string ACCOUNT_REFERENCE = "AccountReference";
            public const string SALUTATION = "Salutation";
            public const string FORENAME = "FirstName";
            public const string MIDDLENAME = "MiddleName";
            public const string SURNAME = "LastName";
            public const string COMPANY_NAME = "CompanyName";
            public const string CONTACT_NAME = "ContactName";
            public const string ADDRESS_1 = "AddressLine1";
            public const string ADDRESS_2 = "AddressLine2";
            public const string ADDRESS_3 = "AddressLine3";
            public const string ADDRESS_4 = "AddressLine4";
            public const string POST_CODE = "PostCode";
            public const string CITY = "City";
            public const string COUNTY = "County";
            public const string COUNTRY = "CountryCode";
            public const string TELEPHONE = "Telephone";
            public const string TELEPHONE_COUNTRY_CODE = "TelephoneCountryCode";
            public const string TELEPHONE_AREA_CODE = "TelephoneAreaCode";
            public const string TELEPHONE_SUBSCRIBER_NUMBER = "TelephoneSubscriberNumber";
            public const string FAX = "Fax";
            public const string FAX_COUNTRY_CODE = "FaxCountryCode";
            public const string FAX_AREA_CODE = "FaxAreaCode";
            public const string FAX_SUBSCRIBER_NUMBER = "FaxSubscriberNumber";
            public const string MOBILE = "Mobile";
            public const string MOBILE_COUNTRY_CODE = "MobileCountryCode";
            public const string MOBILE_AREA_CODE = "MobileAreaCode";
            public const string MOBILE_SUBSCRIBER_NUMBER = "MobileSubscriberNumber";
            public const string EMAIL = "Email";
            public const string WEBSITE = "Web";

            /// <summary>
            /// Returns one row per customer contact with its account, location address and country
            /// code. It also returns the OpLock of its preferred telephone, fax, mobile, email and
            /// web values. Only the email and web values themselves are selected. The other three
            /// joins feed their OpLock columns so Where can detect changes to them.
            /// </summary>
            public static string Query
            {
                get
                {
                    string columns = " [SLCustomerContact].[SLCustomerContactID]";
                    columns += " ,[SLCustomerContact].[SLCustomerAccountID]";
                    columns += " ,[SLCustomerAccount].[CustomerAccountNumber] As AccountReference";
                    columns += " ,[SLCustomerAccount].[CustomerAccountName] As CompanyName";
                    columns += " ,CONVERT(bigint, [SLCustomerContact].[OpLock]) As ContactOpLock";
                    columns += " ,[SLCustomerContact].[DateTimeCreated]";
                    columns += " ,[SLCustomerContact].[ContactName]";
                    columns += " ,[SLCustomerContact].[Description]";
                    columns += " ,SLCustomerLocation.AddressLine1";
                    columns += " ,SLCustomerLocation.AddressLine2";
                    columns += " ,SLCustomerLocation.AddressLine3";
                    columns += " ,SLCustomerLocation.AddressLine4";
                    columns += " ,SLCustomerLocation.PostCode";
                    // The country code comes from a scalar subquery, so a location without a
                    // matching country yields NULL rather than dropping the contact.
                    columns += " ,(SELECT SYSCountryCode.Code FROM SYSCountryCode WHERE SYSCountryCode.SYSCountryCodeID = SLCustomerLocation.SYSCountryCodeID) AS CountryCode";

                    columns += " ,CONVERT(bigint, [TelephoneInformation].[OpLock]) As TelephoneOpLock";
                    columns += " ,CONVERT(bigint, [FaxInformation].[OpLock]) As FaxOpLock";
                    columns += " ,CONVERT(bigint, [MobileInformation].[OpLock]) As MobileOpLock";
                    columns += " ,CONVERT(bigint, [EmailInformation].[OpLock]) As EmailOpLock";
                    columns += " ,CONVERT(bigint, [WebInformation].[OpLock]) As WebOpLock";

                    columns += " ,EmailInformation.ContactValue AS Email";
                    columns += " ,WebInformation.ContactValue AS Web";

                    // The location and account joins are LEFT joins, so a contact with no location
                    // or account still appears with NULLs in those columns.
                    string joins = " LEFT OUTER JOIN SLCustomerLocation ON SLCustomerLocation.SLCustomerLocationID = [SLCustomerContact].SLCustomerLocationID";
                    joins += " LEFT JOIN [SLCustomerAccount] ON [SLCustomerAccount].[SLCustomerAccountID] = [SLCustomerContact].[SLCustomerAccountID]";

                    // Each derived table keeps only preferred values of one contact type. A
                    // contact with two preferred values of the same type appears once per
                    // combination.
                    joins += " LEFT OUTER JOIN (SELECT * FROM SLCustomerContactValue ";
                    joins += " WHERE SLCustomerContactValue.SYSContactTypeID = 0";
                    joins += " AND SLCustomerContactValue.IsPreferredValue = 1) ";
                    joins += " AS TelephoneInformation ON TelephoneInformation.SLCustomerContactID = SLCustomerContact.SLCustomerContactID";

                    joins += " LEFT OUTER JOIN (SELECT * FROM SLCustomerContactValue ";
                    joins += " WHERE SLCustomerContactValue.SYSContactTypeID = 1";
                    joins += " AND SLCustomerContactValue.IsPreferredValue = 1) ";
                    joins += " AS FaxInformation ON FaxInformation.SLCustomerContactID = SLCustomerContact.SLCustomerContactID";

                    joins += " LEFT OUTER JOIN (SELECT * FROM SLCustomerContactValue ";
                    joins += " WHERE SLCustomerContactValue.SYSContactTypeID = 5";
                    joins += " AND SLCustomerContactValue.IsPreferredValue = 1) ";
                    joins += " AS MobileInformation ON MobileInformation.SLCustomerContactID = SLCustomerContact.SLCustomerContactID";

                    joins += " LEFT OUTER JOIN (SELECT * FROM SLCustomerContactValue ";
                    joins += " WHERE SLCustomerContactValue.SYSContactTypeID = 2";
                    joins += " AND SLCustomerContactValue.IsPreferredValue = 1) ";
                    joins += " AS EmailInformation ON EmailInformation.SLCustomerContactID = SLCustomerContact.SLCustomerContactID";

                    joins += " LEFT OUTER JOIN (SELECT * FROM SLCustomerContactValue ";
                    joins += " WHERE SLCustomerContactValue.SYSContactTypeID = 3";
                    joins += " AND SLCustomerContactValue.IsPreferredValue = 1) ";
                    joins += " AS WebInformation ON WebInformation.SLCustomerContactID = SLCustomerContact.SLCustomerContactID";

                    // The trailing space lets Where and OrderBy be appended directly. Neither the
                    // columns nor the joins contain braces, so the later format fills only their
                    // placeholders.
                    return string.Format("SELECT {0} FROM SLCustomerContact {1} ", columns, joins);
                }
            }

            /// <summary>
            /// A contact is selected when its own OpLock, or the OpLock of any of its preferred
            /// values, exceeds the threshold. One string.Format argument fills every {0}. For
            /// example, with 3000, a contact whose only change is a new preferred email with OpLock
            /// 3100 is returned. A missing value type gives a NULL OpLock and that term is not met.
            /// </summary>
            public static string Where
            {
                get
                {
                    string query = string.Empty;
                    query = " WHERE CONVERT(bigint, [SLCustomerContact].[OpLock]) > {0}";
                    query += " OR (CONVERT(bigint, [TelephoneInformation].[OpLock]) > '{0}')";
                    query += " OR (CONVERT(bigint, [FaxInformation].[OpLock]) > '{0}')";
                    query += " OR (CONVERT(bigint, [MobileInformation].[OpLock]) > '{0}')";
                    query += " OR (CONVERT(bigint, [WebInformation].[OpLock]) > '{0}')";
                    query += " OR (CONVERT(bigint, [EmailInformation].[OpLock]) > '{0}')";
                    return query;
                }
            }

            /// <summary>
            /// {0} takes the column list to sort by. For example, string.Format(OrderBy,
            /// "ContactName") gives " ORDER BY ContactName". It must be appended after Where.
            /// </summary>
            public static string OrderBy
            {
                get
                {
                    return " ORDER BY {0}";
                }
            }
        }

        /// <summary>
        /// Column names for customer delivery addresses. OPLOCK is the bigint alias DeliveryOpLock
        /// that the query produces.
        /// </summary>
        public class DeliveryAddress
        {
            public const string ID = "CustDeliveryAddressID";
            public const string CUSTOMER_ID = "CustomerID";
            public const string ACCOUNT_REFERENCE = "CustomerAccountNumber";
            public const string DESCRIPTION = "Description";
            public const string COMPANY = "DeliveryPostalName";
            public const string NAME = "DeliveryContact";
            public const string ADDRESS_1 = "DeliveryAddress1";
            public const string ADDRESS_2 = "DeliveryAddress2";
            public const string ADDRESS_3 = "DeliveryAddress3";
            public const string ADDRESS_4 = "DeliveryAddress4";
            public const string CITY = "DeliveryCity";
            public const string COUNTY = "DeliveryCounty";
            public const string COUNTRY = "DeliveryCountryCode";
            public const string POST_CODE = "DeliveryPostCode";
            public const string TELEPHONE = "DeliveryTelephone";
            public const string FAX = "DeliveryFax";
            public const string EMAIL_ADDRESS = "DeliveryEmail";
            public const string TAX_NUMBER = "TaxNo";
            public const string TAX_CODE = "DeliveryTaxCode";

            public const string DEFAULT_ADDRESS = "ThisIsDefaultAddress";

            public const string OPLOCK = "DeliveryOpLock";

            /// <summary>
            /// Returns every delivery address with its customer account number, country code, tax
            /// code and bigint OpLock. The account and tax rate joins are INNER, so an address
            /// missing either is not returned, while a missing country only leaves the code NULL.
            /// The text ends with a space so Where can be appended.
            /// </summary>
            public static string Query
            {
                get
                {
                    string query = string.Empty;
                    query += "SELECT CustDeliveryAddressID, CustomerID, CustomerAccountNumber, Description, PostalName, Contact, AddressLine1, AddressLine2, ";
                    query += "AddressLine3, AddressLine4, City, County, SYSCountryCode.Code, PostCode, TelephoneNo, FaxNo, EmailAddress, TaxNo, ";
                    query += "SYSTaxRate.Code AS TaxCode, ThisIsDefaultAddress, CONVERT(bigint, CustDeliveryAddress.OpLock) AS DeliveryOpLock ";
                    query += "FROM CustDeliveryAddress ";
                    query += "INNER JOIN SLCustomerAccount ON SLCustomerAccount.SLCustomerAccountID = CustDeliveryAddress.CustomerID ";
                    query += "LEFT OUTER JOIN SYSCountryCode ON SYSCountryCode.SYSCountryCodeID = CustDeliveryAddress.CountryCodeID ";
                    query += "INNER JOIN SYSTaxRate ON SYSTaxRate.SYSTaxRateID = CustDeliveryAddress.TaxCodeID ";
                    return query;
                }
            }

            /// <summary>
            /// {0} takes the last exported OpLock. Only the delivery address row's own OpLock is
            /// tested.
            /// </summary>
            public static string Where
            {
                get
                {
                    return " WHERE CONVERT(bigint, CustDeliveryAddress.OpLock) > {0}";
                }
            }
        }

        /// <summary>
        /// Settings for purchase order documents: the analysis code labels and the number of
        /// analysis code slots.
        /// </summary>
        public class PurchaseOrder
        {
            /// <summary>
            /// Returns the slot index and display name of each analysis code defined for purchase
            /// order documents.
            /// </summary>
            public static string AnalysisCodeLabelQuery
            {
                get
                {
                    string query = string.Empty;
                    query = "SELECT SlotIndex AS Id, FriendlyPropertyName AS Name FROM AnalysisCodeMapping WHERE FriendlyClassName='POP Document'";
                    return query;
                }
            }

            /// <summary>
            /// Always returns 20, the number of analysis code slots callers iterate over.
            /// </summary>
            public static int AnalysisCodeCount
            {
                get
                {
                    int count = 0;
                    count = 20;
                    return count;
                }
            }
        }

        /// <summary>
        /// Settings and query fragments for sales order documents.
        /// </summary>
        public class SalesOrder
        {
            /// <summary>
            /// Returns the slot index and display name of each analysis code defined for sales
            /// order documents.
            /// </summary>
            public static string AnalysisCodeLabelQuery
            {
                get
                {
                    string query = string.Empty;
                    query = "SELECT SlotIndex AS Id, FriendlyPropertyName AS Name FROM AnalysisCodeMapping WHERE FriendlyClassName='SOP Document'";
                    return query;
                }
            }

            /// <summary>
            /// Always returns 20, the number of sales order analysis code slots.
            /// </summary>
            public static int AnalysisCodeCount
            {
                get
                {
                    int count = 0;
                    count = 20;
                    return count;
                }
            }

            public static string Query
            {
                get
                {
                    string query = string.Empty;
                    return query;
                }
            }

            /// <summary>
            /// Tests the OpLock of the SOPOrderReturn table, so the SELECT it is appended to must
            /// use that table name unaliased. {0} takes the last exported OpLock.
            /// </summary>
            public static string Where
            {
                get
                {
                    string query = string.Empty;
                    query = " WHERE CONVERT(bigint, [SOPOrderReturn].[OpLock]) > {0}";
                    return query;
                }
            }

            /// <summary>
            /// {0} takes the sort column list. It goes after Where, as with Contact.OrderBy.
            /// </summary>
            public static string OrderBy
            {
                get
                {
                    return " ORDER BY {0}";
                }
            }
        }

        /// <summary>
        /// Group names under which task settings are shown. Each value is display text, not a key
        /// tied to other constants.
        /// </summary>
        public static class Category
        {
            public const string AllocationSettings = "Allocation Settings";
            public const string DiscountSettings = "Discount Settings";
            public const string FileSettings = "File Settings";
            public const string QuerySettings = "Query Settings";
            public const string ReportSettings = "Report Settings";
            public const string SalesOrderSettings = "Sales Order Settings";
        }

        /// <summary>
        /// Output file name formats and data-type keys. Each file format has a single {0}
        /// placeholder, so string.Format needs one argument.
        /// </summary>
        public static class Default
        {
            public const string BaseImportSuccessFileFormat = "sage_200_import_{0}_success.xml";
            public const string BaseImportFailFileFormat = "sage_200_import_{0}_fail.xml";
            public const string BaseExportFileFormat = "sage_200_export_{0}.xml";

            /// <summary>
            /// Keys naming each kind of exported or imported data. They are plain lowercase words
            /// joined by underscores, which keeps them usable in file names built from the formats
            /// above.
            /// </summary>
            public const string AllocationSessionsDataType = "allocation_sessions";
            public const string CountriesDataType = "countries";
            public const string CurrenciesDataType = "currencies";
            public const string CustomersDataType = "customers";
            public const string DiscountGroupsDataType = "discount_groups";
            public const string GoodsDespatchNotesDataType = "goods_despatch_notes";
            public const string GoodsReceivedNotesDataType = "goods_received_notes";
            public const string GoodsReturnedNotesDataType = "goods_returned_notes";
            public const string LocationsDataType = "locations";
            public const string NominalAccountsDataType = "nominal_accounts";
            public const string PriceBandsDataType = "price_bands";
            public const string PrintInvoicesDataType = "print_invoices";
            public const string PurchaseAllocationSessionsDataType = "purchase_allocation_sessions";
            public const string PurchaseInvoicesDataType = "purchase_invoices";
            public const string PurchaseOrdersDataType = "purchase_orders";
            public const string PurchaseTransactionsDataType = "purchase_transactions";
            public const string SalesAllocationSessionsDataType = "saes_allocation_sessions";
            public const string SalesOrdersDataType = "sales_orders";
            public const string SalesTransactionsDataType = "sales_transactions";
            public const string StockCategoriesDataType = "stock_categories";
            public const string StockInventoryDataType = "stock_inventory";
            public const string StockRecordsDataType = "stock_records";
            public const string StockTransactionsDataType = "stock_transactions";
            public const string SuppliersDataType = "suppliers";
            public const string TaxCodesDataType = "tax_codes";
            public const string TransactionsDataType = "transactions";
        }

        /// <summary>
        /// Relative help page paths for each task, one per import, export or document action. They
        /// name pages only and carry no placeholders.
        /// </summary>
        public static class HelpLink
        {
            public const string Connection = "sage-200/connection.html";
            public const string AllocateSalesOrders = "sage-200/allocate-sales-orders.html";
            public const string ConvertProformasToSalesOrders = "sage-200/proformas-to-sales-orders.html";
            public const string ExportCountries = "sage-200/export-countries.html";
            public const string ExportCurrencies = "sage-200/export-currencies.html";
            public const string ExportCustomers = "sage-200/export-customers.html";
            public const string ExportDiscountGroups = "sage-200/export-discount-groups.html";
            public const string ExportGoodsDespatchedNotes = "sage-200/export-despatch-notes.html";
            public const string ExportGoodsReturnedNotes = "sage-200/export-purchase-return-notes.html";
            public const string ExportLocations = "sage-200/export-locations.html";
            public const string ExportNominalAccounts = "sage-200/export-nominal-accounts.html";
            public const string ExportPriceBands = "sage-200/export-price-bands.html";
            public const string ExportPurchaseAllocationSessions = "sage-200/export-purchase-allocation-sessions.html";
            public const string ExportPurchaseOrders = "sage-200/export-purchase-orders.html";
            public const string ExportPurchaseTransactions = "sage-200/export-purchase-transactions.html";
            public const string ExportQuery = "sage-200/export-custom-data.html";
            public const string ExportQueryV2 = "sage-200/export-custom-data-v2.html";
            public const string ExportReport = "sage-200/run-reports.html";
            public const string ExportSalesAllocationSessions = "sage-200/export-allocations.html";
            public const string ExportSalesOrders = "sage-200/export-sales-orders.html";
            public const string ExportSalesTransactions = "sage-200/export-transactions.html";
            public const string ExportStockCategories = "sage-200/export-stock-categories.html";
            public const string ExportStockInventory = "sage-200/export-stock-inventory.html";
            public const string ExportStockRecords = "sage-200/export-stock-records.html";
            public const string ExportStockTransactions = "sage-200/export-stock-transactions.html";
            public const string ExportSuppliers = "sage-200/export-suppliers.html";
            public const string ExportTaxCodes = "sage-200/export-tax-codes.html";
            public const string ImportAllocationSessions = "sage-200/import-allocations.html";
            public const string ImportCurrencies = "sage-200/import-currencies.html";
            public const string ImportCustomers = "sage-200/import-customers.html";
            public const string ImportGoodsDespatchedNotes = "sage-200/import-gdn.html";
            public const string ImportGoodsReceivedNotes = "sage-200/import-grn.html";
            public const string ImportLocations = "sage-200/import-locations.html";
            public const string ImportPriceBands = "sage-200/import-price-bands.html";
            public const string ImportPurchaseInvoices = "sage-200/import-purchase-invoices.html";
            public const string ImportPurchaseOrders = "sage-200/import-purchase-orders.html";
            public const string ImportSalesOrderAcknowledgements = "sage-200/import-sales-order-acknowledgements.html";
            public const string ImportSalesOrders = "sage-200/import-sales-orders.html";
            public const string ImportStockRecords = "sage-200/import-stock-records.html";
            public const string ImportStockTransactions = "sage-200/import-stock-transactions.html";
            public const string ImportSuppliers = "sage-200/import-suppliers.html";
            public const string ImportTransactions = "sage-200/import-transactions.html";
            public const string PostInvoice = "sage-200/post-invoices.html";
            public const string PrintInvoice = "sage-200/print-invoice.html";
            public const string PrintInvoices = "sage-200/print-invoices.html";
            public const string UpdatePurchaseOrders = "sage-200/update-purchase-orders.html";
            public const string UpdateSalesOrders = "sage-200/update-sales-orders.html";
        }

        /// <summary>
        /// Display names of task settings, each paired with a matching Description constant shown
        /// next to it.
        /// </summary>
        public static class Setting
        {
            public const string AllocateAsCurrentUser = "Allocate as Current User";
            public const string AllocateAsCurrentUserDescription = "Restrict the allocation routine to only allocate sales orders created by the current user.";
            public const string AllocateSalesOrderType = "Sales Order Type";
            public const string AllocateSalesOrderTypeDescription = "Choose to allocate either sales orders, sales returns or both.";
            public const string AllocationSort = "Sort";
            public const string AllocationSortDescription = "Sort the sales orders returned by the criteria so you can apply allocations based on priority. For example, you may choose to allocate oldest orders first. ";
            public const string AllocationType = "Allocation Type";
            public const string AllocationTypeDescription = "Choose to either support partially allocating orders or support only allocating orders that can be fully allocated.";

            /// <summary>
            /// The description states that this setting only takes effect when negative stock is
            /// also enabled in the accounting system.
            /// </summary>
            public const string AllowNegativeStock = "Allow Negative Stock";
            public const string AllowNegativeStockDescription = "Only takes effect when negative stock is enabled in Sage.";

            public const string AutoAcknowledge = "Auto Acknowledge Order";
            public const string AutoAcknowledgeDescription = "Auto acknowledge the order during import.";

            public const string AutoDespatch = "Auto Despatch Orders";
            public const string AutoDespatchDescription = "Despatch the sales order after the allocation process.";
            public const string AutoPost = "Auto Post Orders";
            public const string AutoPostDescription = "Post the sales order after the print process.";
            public const string AutoPrint = "Auto Print";
            public const string AutoPrintDescription = " Print the sales order after the despatch process.";

            /// <summary>
            /// One setting name has two descriptions: one for imports, where it applies only when
            /// the input gives no batch or serial number, and one for the sales order allocation
            /// task.
            /// </summary>
            public const string TraceableSortType = "Traceable Sort Type";
            public const string TraceableSortTypeImportDescription = "Sort type to use when allocating/despatching traceable items, when a batch/serial number is not specified in the input file.";
            public const string TraceableSortTypeAllocateSalesOrdersDescription = "Sort type to use when allocating/despatching traceable items.";

            /// <summary>
            /// Names and descriptions for the input, success and fail files of an import.
            /// </summary>
            public const string InputFile = "Input File";
            public const string InputFileDescription = "The XML file containing the records to import into Sage 200.";
            public const string SuccessFile = "Success File";
            public const string SuccessFileDescription = "The XML file to save successfully imported records to.";
            public const string FailFile = "Fail File";
            public const string FailFileDescription = "The XML file to save records which failed to import into Sage.";

            public const string ExportAllDiscounts = "Export All Discounts";
            public const string ExportAllDiscountsDescription = "Export either all discounts related to the discount group, or only discounts that have been created or updated.";

            /// <summary>
            /// Names and descriptions for the report task's file, output, criteria and printing
            /// options. An empty printer name means the default printer.
            /// </summary>
            public const string ExportReportReportFile = "Report File";
            public const string ExportReportReportFileDescription = "The Sage report file to use to generate the report.";
            public const string ExportReportOutputFile = "Output File";
            public const string ExportReportOutputFileDescription = "The file to write the generated report to.";
            public const string ExportReportOutputType = "Output Type";
            public const string ExportReportOutputTypeDescription = "The output type of the report.";
            public const string ExportReportCriteria = "Criteria";
            public const string ExportReportCriteriaDescription = "Criteria to use for the report.";
            public const string ExportReportPrinter = "Printer";
            public const string ExportReportPrinterDescription = "Printer to send the report to if printing is enabled. Leave empty to use the default printer.";
            public const string ExportReportShouldPrint = "Should Print";
            public const string ExportReportShouldPrintDescription = "Set to true if you would like the exported report to be printed.";
        }

        /// <summary>
        /// Display names of the import, export, update and document tasks, one constant per task.
        /// </summary>
        public static class Task
        {
            public const string ExportCountries = "Export Countries";
            public const string ExportCurrencies = "Export Currencies";
            public const string ExportCustomers = "Export Customers";
            public const string ExportDiscountGroups = "Export Discount Groups";
            public const string ExportGoodsDespatchedNotes = "Export Despatch Notes";
            public const string ExportGoodsReceivedNotes = "Export Received Notes";
            public const string ExportGoodsReturnedNotes = "Export Return Notes";
            public const string ExportLocations = "Export Locations";
            public const string ExportNominalAccounts = "Export Nominal Accounts";
            public const string ExportPriceBands = "Export Price Bands";
            public const string ExportPurchaseAllocationSessions = "Export Purchase Allocation Sessions";
            public const string ExportPurchaseOrders = "Export Purchase Orders";
            public const string ExportPurchaseTransactions = "Export Purchase Transactions";
            public const string ExportQuery = "Export Query";
            public const string ExportReport = "Export Report";
            public const string ExportSalesAllocationSessions = "Export Sales Allocation Sessions";
            public const string ExportSalesOrders = "Export Sales Orders";
            public const string ExportSalesTransactions = "Export Sales Transactions";
            public const string ExportStockCategories = "Export Stock Categories";
            public const string ExportStockInventory = "Export Stock Inventory";
            public const string ExportStockRecords = "Export Stock Records";
            public const string ExportStockTransactions = "Export Stock Transactions";
            public const string ExportSuppliers = "Export Suppliers";
            public const string ExportTaxCodes = "Export Tax Codes";
            public const string ImportAllocationSessions = "Import Allocation Sessions";
            public const string ImportCurrencies = "Import Currencies";
            public const string ImportCustomers = "Import Customers";
            public const string ImportGoodsDespatchedNotes = "Import Goods Despatched Notes";
            public const string ImportGoodsReceivedNotes = "Import Goods Received Notes";
            public const string ImportLocations = "Import Locations";
            public const string ImportPurchaseInvoices = "Import Purchase Invoices";
            public const string ImportPriceBands = "Import Price Bands";
            public const string ImportPurchaseOrders = "Import Purchase Orders";
            public const string ImportSalesOrders = "Import Sales Orders";
            public const string ImportStockRecords = "Import Stock Records";
            public const string ImportStockTransactions = "Import Stock Transactions";
            public const string ImportSuppliers = "Import Suppliers";
            public const string ImportTransactions = "Import Transactions";
            public const string UpdatePurchaseOrders = "Update Purchase Orders";
            public const string UpdateSalesOrders = "Update Sales Orders";
            public const string ImportSalesOrderAcknowledgements = "Import Sales Order Acknowledgements";
            public const string ConvertProformasToSalesOrders = "Convert Proformas To Sales Orders";
            public const string PostInvoice = "Post Invoice";
            public const string PrintInvoice = "Print Invoice";
            public const string PrintInvoices = "Print Invoices";
        }

        /// <summary>
        /// Display name of the sales order allocation task, kept apart from the other task names.
        /// </summary>
        public static class Tasks
        {
            public const string AllocateSalesOrders = "Allocate Sales Orders";
        }

    }
}

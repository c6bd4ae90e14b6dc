/*
 * Exports Sage 50 CA inventory items, optionally with per-location quantities, prices and tax
 * authorities. Three task settings choose these extras, and the task copies them into a fresh
 * ExportItemsRuntime on each run. Each enabled setting adds a left join from tInvent to a child
 * table in both the id query and the record query, so one item can return many rows, one per
 * combination of child rows. Both queries sort by sPartCode to keep an item's rows together.
 * ProcessRow starts a new Item when the part code changes and otherwise only appends children,
 * skipping the repeats the joins produce.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using SimplySDK.Support;
using Quaberia.Database.SqlBuilder;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;
using Quaberia.ERP.Sage50CAV2024_1.Helpers;
using Quaberia.ERP.Sage50CAV2024_1.Model;
using Quaberia.ERP.Sage50CAV2024_1.Objects;


namespace Quaberia.ERP.Sage50CAV2024_1.Tasks
{
    [Task("Export Items", "Workflow")]
    [HelpLink("sage-50-caexport-items.html")]
    public class ExportItems : BaseExportTask<Item>
    {
        [Category("Export Settings")]
        [DisplayName("Export Prices")]
        [Description("Set to true to export price information for each item.")]
        public bool ExportPrices { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Quantities")]
        [Description("Set to true to export quantity information for each item.")]
        public bool ExportQuantities { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Taxes")]
        [Description("Set to true to export tax information for each item.")]
        public bool ExportTaxes { get; set; }

        public ExportItems()
            : base("items")
        {
            Name = "Export Items";
            // All three settings default to false, so a plain run exports only the base item
            // fields.
            ExportPrices = false;
            ExportQuantities = false;
            ExportTaxes = false;
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            return new ExportItemsRuntime
            {
                OutputFile = OutputFile,
                ExportSettings = ExportSettings,
                Filters = Filters,
                PageSize = PageSize,
                ExportPrices = ExportPrices,
                ExportQuantities = ExportQuantities,
                ExportTaxes = ExportTaxes
            }.Run(this, progress, log, input);
        }
    }

    public class ExportItemsRuntime : BaseExportTaskRuntime<Item>
    {
        /// <summary>
        /// Filled by RunAdditionalQueriesBeforeExport from the nActNumLen value in tCompOth.
        /// </summary>
        private short _accountNumberLength;

        public bool ExportPrices { get; set; }

        public bool ExportQuantities { get; set; }

        public bool ExportTaxes { get; set; }

        /// <summary>
        /// Selects each item id once. DISTINCT removes the repeats produced by the left joins, and
        /// every enabled child table also gets its own date-filter clauses, built the same way as
        /// those for tInvent.
        /// </summary>
        protected override SelectQuery BuildIdQuery()
        {
            var query = new SelectQuery();
            
            query.Columns.Add("DISTINCT tInvent.lId");
            query.Tables.Add("tInvent");

            query.WhereClause.AddRange(BuildDateFilterWhereClause("tInvent"));

            if (ExportQuantities)
            {
                // A left join keeps items that have no tInvByLn rows; the same holds for the price
                // and tax joins below.
                query.Joins.Add(new Join { JoinType = JoinTypeEnum.LeftJoin, FromTable = "tInvent", FromColumn = "lId", ToTable = "tInvByLn", ToColumn = "lInventId" });
                query.WhereClause.AddRange(BuildDateFilterWhereClause("tInvByLn"));
            }

            if (ExportPrices)
            {
                query.Joins.Add(new Join { JoinType = JoinTypeEnum.LeftJoin, FromTable = "tInvent", FromColumn = "lId", ToTable = "tInvPrc", ToColumn = "lInventId" });
                query.WhereClause.AddRange(BuildDateFilterWhereClause("tInvPrc"));
            }

            if (ExportTaxes)
            {
                query.Joins.Add(new Join { JoinType = JoinTypeEnum.LeftJoin, FromTable = "tInvent", FromColumn = "lId", ToTable = "tInvTxDt", ToColumn = "lInvId" });
                query.WhereClause.AddRange(BuildDateFilterWhereClause("tInvTxDt"));
            }

            // Uses the same ordering as the record query.
            query.OrderBy.Add(new OrderBy { FieldName = "tInvent.sPartCode", SortOrder = SortingEnum.Ascending});

            return query;
        }

        /// <summary>
        /// Builds the per-batch query with the same optional child joins as the id query, plus
        /// lookup joins for location, price list, currency and tax authority names. Child date and
        /// time columns are aliased (qtyDtASDate, prcDtASDate, taxDtASDate and the matching time
        /// aliases) because each child table has its own dtASDate and tmASTime, and ProcessRow
        /// reads columns by name.
        /// </summary>
        protected override SelectQuery BuildRecordQuery(System.Collections.Generic.IEnumerable<string> recordIds)
        {
            var query = new SelectQuery();
            
            query.Columns.Add("tInvent.sPartCode");
            query.Columns.Add("tInvent.sName");
            query.Columns.Add("tInvent.sNameF");
            query.Columns.Add("tInvCate.sCatName");
            query.Columns.Add("tInvent.bService");
            query.Columns.Add("tInvent.bInactive");
            query.Columns.Add("tInvent.sStockUnit");
            query.Columns.Add("tInvent.sStockUntF");
            query.Columns.Add("tInvent.sSellUnit");
            query.Columns.Add("tInvent.sSellUnitF");
            query.Columns.Add("tInvent.dSellRel");
            query.Columns.Add("tInvent.sBuyUnit");
            query.Columns.Add("tInvent.sBuyUnitF");
            query.Columns.Add("tInvent.dBuyRel");
            query.Columns.Add("tInvent.lAcNAsset");
            query.Columns.Add("tInvent.lAcNRev");
            query.Columns.Add("tInvent.lAcNExp");
            query.Columns.Add("tInvent.lAcNVar");
            query.Columns.Add("tInvent.dDutyPer");
            query.Columns.Add("tInvent.dtASDate");
            query.Columns.Add("tInvent.tmASTime");

            if (ExportQuantities)
            {
                // NOTE: DO NOT ADD COLUMN HERE UNLESS YOU'VE HANDLED PROCESSROW(ROW) IMPLEMENTATION
                query.Columns.Add("tInvLoc.sGrpCode");
                query.Columns.Add("tInvLoc.sGrpDesc");
                query.Columns.Add("tInvByLn.dInStock");
                query.Columns.Add("tInvByLn.dCostStk");
                query.Columns.Add("tInvByLn.dQtyOnOrd");
                query.Columns.Add("tInvByLn.dQOnSalOrd");
                query.Columns.Add("tInvByLn.dOrderPt");
                query.Columns.Add("tInvByLn.dLastCost");
                query.Columns.Add("tInvByLn.dLastPPrce");
                query.Columns.Add("tInvByLn.dtASDate AS qtyDtASDate");
                query.Columns.Add("tInvByLn.tmASTime AS qtyTmASTime");
            }

            if (ExportPrices)
            {
                query.Columns.Add("tPrcList.sDesc AS sPriceList");
                query.Columns.Add("tCurrncy.sCurrCode");
                query.Columns.Add("tInvPrc.bSpecified");
                query.Columns.Add("tInvPrc.dPrice");
                query.Columns.Add("tInvPrc.dtASDate AS prcDtASDate");
                query.Columns.Add("tInvPrc.tmASTime AS prcTmASTime");
            }

            if (ExportTaxes)
            {
                query.Columns.Add("tTaxAuth.sName AS sTaxAuthName");
                query.Columns.Add("tInvTxDt.bExempt AS bTaxAuthExempt");
                query.Columns.Add("tInvTxDt.dtASDate AS taxDtASDate");
                query.Columns.Add("tInvTxDt.tmASTime AS taxTmASTime");
            }

            query.Tables.Add("tInvent");

            // tInvCate is left joined, so an item with no category still appears and its sCatName
            // reads as an empty string.
            query.Joins.Add(new Join { JoinType = JoinTypeEnum.LeftJoin, FromTable = "tInvent", FromColumn = "lInvCatId", ToTable = "tInvCate", ToColumn = "lId" });

            if (ExportQuantities)
            {
                query.Joins.Add(new Join { JoinType = JoinTypeEnum.LeftJoin, FromTable = "tInvent", FromColumn = "lId", ToTable = "tInvByLn", ToColumn = "lInventId" });
                // This join reads tInvByLn.lInvLocId, so it has to follow the tInvByLn join. The
                // same ordering holds for the price list, currency and tax authority joins after
                // their child tables.
                query.Joins.Add(new Join { JoinType = JoinTypeEnum.LeftJoin, FromTable = "tInvByLn", FromColumn = "lInvLocId", ToTable = "tInvLoc", ToColumn = "lId" });
            }

            if (ExportPrices)
            {
                query.Joins.Add(new Join { JoinType = JoinTypeEnum.LeftJoin, FromTable = "tInvent", FromColumn = "lId", ToTable = "tInvPrc", ToColumn = "lInventId" });
                query.Joins.Add(new Join { JoinType = JoinTypeEnum.LeftJoin, FromTable = "tInvPrc", FromColumn = "lPrcListId", ToTable = "tPrcList", ToColumn = "lId" });
                query.Joins.Add(new Join { JoinType = JoinTypeEnum.LeftJoin, FromTable = "tInvPrc", FromColumn = "lCurrncyId", ToTable = "tCurrncy", ToColumn = "lId" });
            }

            if (ExportTaxes)
            {
                query.Joins.Add(new Join { JoinType = JoinTypeEnum.LeftJoin, FromTable = "tInvent", FromColumn = "lId", ToTable = "tInvTxDt", ToColumn = "lInvId" });
                query.Joins.Add(new Join { JoinType = JoinTypeEnum.LeftJoin, FromTable = "tInvTxDt", FromColumn = "lTaxAuth", ToTable = "tTaxAuth", ToColumn = "lId" });
            }

            query.WhereClause.Add(BuildRecordIdFilter("tInvent.lId", recordIds));
            // Sorting by part code keeps all rows of one item adjacent, which ProcessRow relies
            // on; unsorted rows would split one item into several records.
            query.OrderBy.Add(new OrderBy { FieldName = "tInvent.sPartCode", SortOrder = SortingEnum.Ascending });

            return query;
        }

        protected override void RunAdditionalQueriesBeforeExport(SDKDatabaseUtility dbUtils)
        {
            // The scalar is unboxed straight to short, so nActNumLen must come back as a short
            // value or the cast throws.
            _accountNumberLength = (short)dbUtils.RunScalerQuery("SELECT nActNumLen FROM tCompOth");
        }

        /// <summary>
        /// Rows arrive grouped by sPartCode. For an item with two locations and three price lists
        /// and taxes off, the join returns 2 × 3 = 6 rows. The first row sets up the item; each
        /// location then appears three times and each price list twice, but only the first sighting
        /// adds an entry. An empty location code, price list or tax authority means the left join
        /// found no child row, so that part is skipped.
        /// </summary>
        protected override void ProcessRow(DataRow row)
        {
            // A part code that differs from the current record's InternalId starts a new item, and
            // the record built so far is output before its fields are overwritten.
            if (CurrentRecord.InternalId != row["sPartCode"].ToString())
            {
                OutputCurrentRecord();

                CurrentRecord.Number = row["sPartCode"].ToString();
                CurrentRecord.Description = row["sName"].ToString();
                CurrentRecord.DescriptionAlt = row["sNameF"].ToString();
                CurrentRecord.Category = row["sCatName"].ToString();
                // These byte casts unbox directly, so bService, bInactive and the later flag
                // columns must arrive as bytes. A value of 0 means inventory and active
                // respectively.
                CurrentRecord.Type = ((byte)row["bService"] == 0 ? ItemTypeEnum.Inventory : ItemTypeEnum.Service);
                CurrentRecord.IsActive = ((byte)row["bInactive"] == 0);
                // The relationship values go through ToString and decimal.Parse, which uses the
                // current culture; a DBNull would become an empty string and make Parse throw.
                CurrentRecord.Units = new ItemUnits
                {
                    StockingUnitOfMeasure = row["sStockUnit"].ToString(),
                    StockingUnitOfMeasureAlt = row["sStockUntF"].ToString(),
                    SellingUnitOfMeasure = row["sSellUnit"].ToString(),
                    SellingUnitOfMeasureAlt = row["sSellUnitF"].ToString(),
                    SellingRelationship = decimal.Parse(row["dSellRel"].ToString()),
                    BuyingUnitOfMeasure = row["sBuyUnit"].ToString(), 
                    BuyingUnitOfMeasureAlt = row["sBuyUnitF"].ToString(),
                    BuyingRelationship = decimal.Parse(row["dBuyRel"].ToString())
                };
                CurrentRecord.Accounts = new ItemAccounts
                {
                    Asset = GeneralHelper.ParseAccountNumber(row["lAcNAsset"]),
                    Revenue = GeneralHelper.ParseAccountNumber(row["lAcNRev"]),
                    Cogs = GeneralHelper.ParseAccountNumber(row["lAcNExp"]),
                    Variance = GeneralHelper.ParseAccountNumber(row["lAcNVar"])
                };
                // Taxes is created for every item to carry the duty percentage, while its Taxes
                // list below exists only when ExportTaxes is on.
                CurrentRecord.Taxes = new ItemTaxes { ImportDutyPercentage = decimal.Parse(row["dDutyPer"].ToString()) };

                // These lists are created only when the matching flag is set. The blocks further
                // down use them under the same flags, so the guards must stay matched or they
                // reach a null list.
                if (ExportPrices)
                {
                    CurrentRecord.Prices = new System.Collections.Generic.List<ItemPrice>();
                }

                if (ExportQuantities)
                {
                    CurrentRecord.Locations = new System.Collections.Generic.List<ItemLocation>();
                }

                if (ExportTaxes)
                {
                    CurrentRecord.Taxes.Taxes = new System.Collections.Generic.List<ItemTax>();
                }

                // The item's own date and time are passed once, on its first row; each child
                // passes its aliased date and time only when it is first added.
                UpdateWorkingModifiedDate(row, "dtASDate", "tmASTime");
            }

            if (ExportQuantities)
            {
                var locationCode = row["sGrpCode"].ToString();
                // The Any check stops location rows repeated by the price and tax joins from being
                // added again. Because parsing runs only after a non-empty code, an item with no
                // tInvByLn row never reaches decimal.Parse on null values.
                if (!string.IsNullOrEmpty(locationCode) && !CurrentRecord.Locations.Any(l => l.LocationCode == locationCode))
                {
                    CurrentRecord.Locations.Add(new ItemLocation
                    {
                        LocationCode = locationCode,
                        LocationDescription = row["sGrpDesc"].ToString(),
                        QuantityOnHand = decimal.Parse(row["dInStock"].ToString()),
                        ValueOnHand = decimal.Parse(row["dCostStk"].ToString()),
                        QuantityOnPurchaseOrder = decimal.Parse(row["dQtyOnOrd"].ToString()),
                        QuantityOnSalesOrder = decimal.Parse(row["dQOnSalOrd"].ToString()),
                        MinimumLevel = decimal.Parse(row["dOrderPt"].ToString()),
                        LastUnitPurchasePrice = decimal.Parse(row["dLastPPrce"].ToString()),
                        LastUnitSellingPrice = decimal.Parse(row["dLastCost"].ToString())
                    });

                    UpdateWorkingModifiedDate(row, "qtyDtASDate", "qtyTmASTime");
                }
            }

            if (ExportPrices)
            { 
                var priceList = row["sPriceList"].ToString();
                var currency = row["sCurrCode"].ToString();
                // Prices are keyed by price list and currency together, so the same list in two
                // currencies gives two entries.
                if (!string.IsNullOrEmpty(priceList) && 
                    !CurrentRecord.Prices.Any(p => p.PriceList == priceList && p.CurrencyCode == currency))
                {
                    // The bSpecified byte is used as the PricingMethodEnum value as it stands.
                    CurrentRecord.Prices.Add(new ItemPrice {
                        PriceList = row["sPriceList"].ToString(),
                        CurrencyCode = row["sCurrCode"].ToString(),
                        PricingMethod = (PricingMethodEnum)((byte)row["bSpecified"]),
                        Price = decimal.Parse(row["dPrice"].ToString()) });

                    UpdateWorkingModifiedDate(row, "prcDtASDate", "prcTmASTime");
                }
            }

            if (ExportTaxes)
            {
                var taxAuth = row["sTaxAuthName"].ToString();
                // Tax authorities are deduplicated by name alone. A bTaxAuthExempt value of 1
                // marks the item exempt, and any other value means not exempt.
                if (!string.IsNullOrEmpty(taxAuth) &&
                    !CurrentRecord.Taxes.Taxes.Any(t => t.TaxAuthority == taxAuth))
                {
                    CurrentRecord.Taxes.Taxes.Add(new ItemTax { TaxAuthority = row["sTaxAuthName"].ToString(), TaxExempt = ((byte)row["bTaxAuthExempt"] == 1) });

                    UpdateWorkingModifiedDate(row, "taxDtASDate", "taxTmASTime");
                }
            }
        }
    }
}

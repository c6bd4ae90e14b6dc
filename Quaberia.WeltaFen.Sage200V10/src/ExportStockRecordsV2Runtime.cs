#pragma warning disable 1591

namespace WeltaFen.Sage200V10
{
    using System;
    using System.Collections.Generic;
    using Quaberia.Core.Objects;
    using Quaberia.Core.Attributes;
    using WeltaFen.Objects;
    using Quaberia.Database.SqlBuilder.Objects;
    using Quaberia.Database.SqlBuilder.Enums;
    using System.Linq;
    using WeltaFen.Sage200V10.Helpers;
    using Attribute = WeltaFen.Objects.Attribute;
    using StaticHelper = WeltaFen.Sage200V10.Helpers.GeneralHelper;
    using System.ComponentModel;
    using System.Reflection;
    using Sage.Common.Data;
    using Sage.ObjectStore;
    using Sage.Accounting.Stock;
    using Sage.Manufacturing.BusinessObjects.BillOfMaterials;
    using Sage.Manufacturing.BusinessObjects.BillOfMaterials.Factories;
    using Sage.Accounting.PriceBook;
    using Sage.Accounting.TradeLedger;
    using Join = Sage.ObjectStore.Join;
    using SearchCategory = WeltaFen.Objects.SearchCategory;
    
    /// <summary>
    /// The <see cref="ExportStockRecordsV2Runtime" /> class is responsible for exporting <see cref="Product" /> 
    /// records from the Sage system into the Quaberia system.
    /// </summary>
    public class ExportStockRecordsV2Runtime : BaseSdkExportTaskRuntime<StockItem, Product>
    {
        #region Private members
        // Cached price band keys used when calculating the product prices
        private DbKey m_StandardPriceBand = null;
        private DbKey m_RRPPriceBand = null;
        /// <summary>
        /// Used to hold the bom query under maximum build coordinator
        /// </summary>
        Sage.Manufacturing.BusinessObjects.BillOfMaterials.BomRecord _bomRecord = null;

        #endregion

        #region Public properties
        /// <summary>
        /// Gets or sets the price book band to export as the standard sales price.
        /// </summary>
        /// <remarks>
        /// This property is available for users to map in the Quaberia Connect UI. If this property is left 
        /// unmapped or no value is provided the runtime will default to use the Standard Price Band.
        /// </remarks>
        public QuaberiaObject StandardPrice { get; set; }

        /// <summary>
        /// Gets or sets the price book band to export as the RRP sales price.
        /// </summary>
        /// <remarks>
        /// This property is available for users to map in the Quaberia Connect UI.
        /// </remarks>
        public QuaberiaObject RRPPrice { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether locations should be exported or not.
        /// </summary>
        /// <remarks>
        /// This property is available for users to map in the Quaberia Connect UI. If this property is left 
        /// unmapped or no value is provided the runtime will default to not include locations.
        /// </remarks>
        public bool ExportLocations { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether BOM maximum build quantity should be exported or not.
        /// </summary>
        /// <remarks>
        /// This property is available for users to map in the Quaberia Connect UI.
        /// </remarks>
        public bool ExportMaximumBuildQty { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether traceable items should bve exported or not.
        /// </summary>
        /// <remarks>
        /// This property is available for users to map in the Quaberia Connect UI. If this property is left 
        /// unmapped or no value is provided the runtime will default to not include traceable items.
        /// </remarks>
        public bool ExportTracableItems { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether web tab should be exported or not.
        /// </summary>
        /// <remarks>
        /// This property is available for users to map in the Quaberia Connect UI.
        /// </remarks>
        [Browsable(false)]
        public bool ExportWebTab { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether bill of materials should be exported or not.
        /// </summary>
        /// <remarks>
        /// This property is available for users to map in the Quaberia Connect UI. If this property is left 
        /// unmapped or no value is provided the runtime will default to not include bill of materials.
        /// </remarks>
        public bool ExportBOMs { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether units of sale should be exported or not.
        /// </summary>
        /// <remarks>
        /// This property is available for users to map in the Quaberia Connect UI. If this property is left 
        /// unmapped or no value is provided the runtime will default to not include units of sale.
        /// </remarks>
        public bool ExportUnitsOfSale { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether search categories should be exported or not.
        /// </summary>
        /// <remarks>
        /// This property is available for users to map in the Quaberia Connect UI. If this property is left 
        /// unmapped or no value is provided the runtime will default to not include search categories.
        /// </remarks>
        public bool ExportSearchCategories { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether suppliers should be exported or not.
        /// </summary>
        /// <remarks>
        /// This property is available for users to map in the Quaberia Connect UI. If this property is left 
        /// unmapped or no value is provided the runtime will default to not include suppliers.
        /// </remarks>
        public bool ExportSuppliers { get; set; }
        #endregion

        #region Protected methods
        /// <summary>
        /// Method invoked before the runtime has commenced.
        /// </summary>
        protected override void Initialise()
        {
            // Register the custom fields attached to this entity to ensure that the task runtime 
            // is triggered whenever one of the custom fields is altered for one of the exported records.
            RegisterConnectObjectCustomFieldTables<Product>("StockItem", "ProductGroup", "StockItemNominalCode",
                "StockItemPrice", "SYSTaxRate", "BomBuildProduct", "BomRecord", "BomBuildPackage");
        }

        /// <summary>
        /// Method invoked to work out which records should be exported in the Sage system.
        /// </summary>
        /// <remarks>
        /// In the below implementation all stock records are considered for export to Quaberia.
        /// </remarks>
        /// <returns>A <see cref="PersistentObjectCollection"/> containing all the records that should be exported in the Sage system.</returns>
        internal override PersistentObjectCollection GetCollection()
        {
            // Every stock item is a candidate here. The new and modified filters are what narrow
            // each run down.
            StockItems stockItems = new StockItems();

            return stockItems;
        }

        /// <summary>
        /// Method invoked to determine the field name that uniquely identifies an absent entity.
        /// This is then used once the entity has been deleted from the Sage system to reference the 
        /// field from the PersistentObject.
        /// </summary>
        /// <remarks>
        /// When triggering an absent record a <see cref="DeletedRecord"/> is stored containing various
        /// information that is required down the line. The <see cref="DeletedRecord.KeyValue"/> property stores the 
        /// value for the absent record which could relate to the ID field or a unique field such a Reference.
        /// The task runtime makes use of this property to reference the object and interrogate it. The <see cref="GetKeyFilterProperty"/>
        /// method is the method that allows mappings of alternative absent record identifying properties to be used.
        /// </remarks>
        internal override string GetKeyFilterProperty()
        {
            // The value returned here must name a StockItem property, because a deleted record
            // stores that property's value as its KeyValue.
            return "Item";
        }

        /// <summary>
        /// Method invoked to retrieve a collection of new filters to be applied when exporting records, in the below
        /// example we retrieve all new records.
        /// </summary>
        /// <param name="collection">The collection that the runtime is applying filters to.</param>
        /// <returns>A list containing filter criteria that will be added to the collection. These filters are then used when interrogating the 
        /// Sage data for stock of type product.</returns>
        internal override List<WhereClause> GetNewFilters(PersistentObjectCollection collection)
        {
            List<WhereClause> rtnVal = new List<WhereClause>();

            WhereClause whereClause = new WhereClause();
            // LiteralValue is false here, unlike the OpLock filters, so the created date is passed
            // as a parameter value and not as a literal string.
            whereClause.Where.Add(new Where
            {
                FieldName = "StockItem.DateTimeCreated",
                Comparison = ComparisonEnum.GreaterThanOrEqual,
                LiteralValue = false,
                Value = ExportSettings.DateTimeCreated
            });
            rtnVal.Add(whereClause);

            return rtnVal;
        }

        /// <summary>
        /// Method invoked to retrieve a collection of modified filters to be applied when exporting records, in the below
        /// example we retrieve all modified records.
        /// </summary>
        /// <param name="collection">The collection that the runtime is applying filters to.</param>
        /// <returns>A list containing filter criteria that will be added to the collection. These filters are then used when interrogating the 
        /// Sage data for stock of type product.</returns>
        internal override List<WhereClause> GetModifiedFilters(PersistentObjectCollection collection)
        {
            List<WhereClause> rtnVal = new List<WhereClause>();

            // One OpLock threshold is shared by the main condition and every sub clause below. The
            // item and all of its joined child tables are therefore compared against the same last
            // exported value.
            string opLockValue = GetTaskOpLockValueForQuery();

            WhereClause whereClause = new WhereClause();
            Where where = new Where
            {
                // The sub clauses added below are all joined with OR to this condition, so the
                // item qualifies as modified when its own row or any joined child row has an
                // OpLock above the threshold.
                FieldName = "StockItem.OpLock",
                Comparison = ComparisonEnum.GreaterThan,
                LiteralValue = true,
                Value = opLockValue
            };

            //** Product Prices
            Join join = new Join("StockItem", "StockItemPrice", "ItemID", "ItemID");
            // Every join is a left join so that items without a row in the child table still
            // appear in the results. On those rows the child OpLock is null, and only the
            // StockItem condition can match.
            join.Type = JoinType.Left;
            collection.Query.Joins.Add(join);

            #region ExportSearchCategories --Search Categories--

            // Search category tables are joined only when they will be exported. Otherwise a
            // change to a category would re-export items whose output does not change.
            if (this.ExportSearchCategories)
            {
                //** Product -- Search Category Values
                Join join2 = new Join("StockItem", "StockItemSearchCatVal", "ItemID", "ItemID");
                join2.Type = JoinType.Left;
                collection.Query.Joins.Add(join2);

                //** Search Categories
                Join join3 = new Join("StockItemSearchCatVal", "SearchCategory", "SearchCategoryID", "SearchCategoryID");
                join3.Type = JoinType.Left;
                collection.Query.Joins.Add(join3);

                //** Search Values
                Join join4 = new Join("StockItemSearchCatVal", "SearchValue", "SearchValueID", "SearchValueID");
                join4.Type = JoinType.Left;
                collection.Query.Joins.Add(join4);

                where.SubClauses.Add(new SubWhere
                {
                    LogicOperator = LogicOperatorEnum.Or,
                    FieldName = "StockItemSearchCatVal.OpLock",
                    Comparison = ComparisonEnum.GreaterThan,
                    LiteralValue = true,
                    Value = opLockValue
                });

                where.SubClauses.Add(new SubWhere
                {
                    LogicOperator = LogicOperatorEnum.Or,
                    FieldName = "SearchCategory.OpLock",
                    Comparison = ComparisonEnum.GreaterThan,
                    LiteralValue = true,
                    Value = opLockValue
                });

                where.SubClauses.Add(new SubWhere
                {
                    LogicOperator = LogicOperatorEnum.Or,
                    FieldName = "SearchValue.OpLock",
                    Comparison = ComparisonEnum.GreaterThan,
                    LiteralValue = true,
                    Value = opLockValue
                });

            }
            #endregion

            #region ExportUoS --Units of Sale--

            //** Product -- Unit
            Join join5 = new Join("StockItem", "StockItemUnit", "ItemID", "ItemID");
            // The unit join and its OpLock condition are added even when ExportUnitsOfSale is
            // false, unlike the other optional sections.
            join5.Type = JoinType.Left;
            collection.Query.Joins.Add(join5);

            where.SubClauses.Add(new SubWhere
            {
                LogicOperator = LogicOperatorEnum.Or,
                FieldName = "StockItemPrice.OpLock",
                Comparison = ComparisonEnum.GreaterThan,
                LiteralValue = true,
                Value = opLockValue
            });

            where.SubClauses.Add(new SubWhere
            {
                LogicOperator = LogicOperatorEnum.Or,
                FieldName = "StockItemUnit.OpLock",
                Comparison = ComparisonEnum.GreaterThan,
                LiteralValue = true,
                Value = opLockValue
            });
            #endregion ExportUoS

            #region ExportLocations --Locations--
            // Warehouse, bin and traceable joins are nested in this order because each one
            // references the table added before it. The traceable joins use BinItem, so they can
            // only exist inside this block.
            if (this.ExportLocations)
            {
                //** Product -- Warehouse
                Join join6 = new Join("StockItem", "WarehouseItem", "ItemID", "ItemID");
                join6.Type = JoinType.Left;
                collection.Query.Joins.Add(join6);

                //** Product -- Warehouse
                Join join7 = new Join("WarehouseItem", "Warehouse", "WarehouseID", "WarehouseID");
                join7.Type = JoinType.Left;
                collection.Query.Joins.Add(join7);

                //** Warehouse -- Bin
                Join join8 = new Join("WarehouseItem", "BinItem", "WarehouseItemID", "WarehouseItemID");
                join8.Type = JoinType.Left;
                collection.Query.Joins.Add(join8);

                where.SubClauses.Add(new SubWhere
                {
                    LogicOperator = LogicOperatorEnum.Or,
                    FieldName = "Warehouse.OpLock",
                    Comparison = ComparisonEnum.GreaterThan,
                    LiteralValue = true,
                    Value = opLockValue
                });

                where.SubClauses.Add(new SubWhere
                {
                    LogicOperator = LogicOperatorEnum.Or,
                    FieldName = "WarehouseItem.OpLock",
                    Comparison = ComparisonEnum.GreaterThan,
                    LiteralValue = true,
                    Value = opLockValue
                });

                where.SubClauses.Add(new SubWhere
                {
                    LogicOperator = LogicOperatorEnum.Or,
                    FieldName = "BinItem.OpLock",
                    Comparison = ComparisonEnum.GreaterThan,
                    LiteralValue = true,
                    Value = opLockValue
                });
                #region ExportTraceable --Traceable Items--

                // The traceable tables are joined only when locations are also exported, since
                // batches are only output inside bins.
                if (ExportTracableItems)
                {
                    Join join9 = new Join("BinItem", "TraceableBinItem", "BinItemID", "BinItemID");
                    join9.Type = JoinType.Left;
                    collection.Query.Joins.Add(join9);

                    Join join10 = new Join("TraceableBinItem", "TraceableItem", "TraceableItemID", "TraceableItemID");
                    join10.Type = JoinType.Left;
                    collection.Query.Joins.Add(join10);

                    where.SubClauses.Add(new SubWhere
                    {
                        LogicOperator = LogicOperatorEnum.Or,
                        FieldName = "TraceableItem.OpLock",
                        Comparison = ComparisonEnum.GreaterThan,
                        LiteralValue = true,
                        Value = opLockValue
                    });

                    where.SubClauses.Add(new SubWhere
                    {
                        LogicOperator = LogicOperatorEnum.Or,
                        FieldName = "TraceableBinItem.OpLock",
                        Comparison = ComparisonEnum.GreaterThan,
                        LiteralValue = true,
                        Value = opLockValue
                    });
                }
                #endregion ExportTraceable
            }
            #endregion ExportLocations

            #region ExportBOMs --BOM--
            // The BOM tables are needed for either BOM lines or maximum build quantities, because
            // both read from the same BomRecord data.
            if (this.ExportBOMs || this.ExportMaximumBuildQty)
            {
                // Product to MSE code
                Join join9 = new Join("StockItem", "MseStockItem", "Code", "StockCode");
                join9.Type = JoinType.Left;
                collection.Query.Joins.Add(join9);

                // Mse stock code to BomBuildProduct
                Join join10 = new Join("MseStockItem", "BomBuildProduct", "MseStockItemID", "MseStockItemID");
                join10.Type = JoinType.Left;
                collection.Query.Joins.Add(join10);

                // BomBuildProduct to Bom record
                Join join11 = new Join("BomBuildProduct", "BomRecord", "BomRecordID", "BomRecordID");
                join11.Type = JoinType.Left;
                collection.Query.Joins.Add(join11);

                // Bom Record to BomBuildProductID
                Join join12 = new Join("BomRecord", "BomBuildPackage", "BomRecordID", "BomRecordID");
                join12.Type = JoinType.Left;
                collection.Query.Joins.Add(join12);

                //Build Package to componant
                Join join13 = new Join("BomBuildPackage", "BomComponentLine", "BomBuildPackageID", "BomBuildPackageID");
                join13.Type = JoinType.Left;
                collection.Query.Joins.Add(join13);

                where.SubClauses.Add(new SubWhere
                {
                    LogicOperator = LogicOperatorEnum.Or,
                    FieldName = "[BomBuildProduct].[OpLock]",
                    Comparison = ComparisonEnum.GreaterThan,
                    LiteralValue = true,
                    Value = opLockValue
                });

                where.SubClauses.Add(new SubWhere
                {
                    LogicOperator = LogicOperatorEnum.Or,
                    FieldName = "[BomRecord].[OpLock]",
                    Comparison = ComparisonEnum.GreaterThan,
                    LiteralValue = true,
                    Value = opLockValue
                });

                where.SubClauses.Add(new SubWhere
                {
                    LogicOperator = LogicOperatorEnum.Or,
                    FieldName = "[BomComponentLine].[OpLock]",
                    Comparison = ComparisonEnum.GreaterThan,
                    LiteralValue = true,
                    Value = opLockValue
                });
            }
            #endregion ExportBOMs

            #region ExportSuppliers --Suppliers--
            if (this.ExportSuppliers)
            {
                // Product to StockItemSupplier
                Join join14 = new Join("StockItem", "StockItemSupplier", "ItemID", "ItemID");
                join14.Type = JoinType.Left;
                collection.Query.Joins.Add(join14);

                where.SubClauses.Add(new SubWhere
                {
                    LogicOperator = LogicOperatorEnum.Or,
                    FieldName = "[StockItemSupplier].[OpLock]",
                    Comparison = ComparisonEnum.GreaterThan,
                    LiteralValue = true,
                    Value = opLockValue
                });
            }
            #endregion ExportSuppliers

            // The where, with all of its OR sub clauses, is added as one clause. Its sub clauses
            // must therefore all be attached before this point.
            whereClause.Where.Add(where);
            rtnVal.Add(whereClause);

            return rtnVal;
        }
        
        /// <summary>
        /// Method invoked to determine the element name to declare in each serialized file.
        /// </summary>
        /// <returns>The string "Products" should be returned.</returns>
        internal override string GetElementName()
        {
            return "Products";
        }

        /// <summary>
        /// Method invoked to process each individual record from that returned in the populated collection.
        /// </summary>
        /// <param name="item">The <see cref="StockItem"/> being processed record and mapped to a 
        /// target <see cref="Product"/>.</param>
        /// <returns>An instance of a <see cref="Product"/> containing the values to be serialized.</returns>
        internal override Product ProcessRecord(StockItem item)
        {
            // A BOM record fetched for the previous item is released here so the warehouse loop
            // below never reuses another item's build data. When IsBomProduct returns false or the
            // maximum build export is off, the field stays null for this item.
            if (_bomRecord != null)
            {
                _bomRecord.Dispose();
                _bomRecord = null;
            }

            #region Default Attribute population
            Product rtnVal = new Product
                {
                    UniqueId = item.Item.ToString(),
                    AllowSalesOrder = item.AllowSalesOrder,
                    AverageCostPrice = (double)item.AverageBuyingPrice,
                    StandardCostPrice = (double)item.StandardCost,
                    Barcode = item.Barcode,
                    CommodityCode = item.CommodityCode,
                    Description = item.Description,
                    GroupCode = item.ProductGroup.Code,
                    GroupName = item.ProductGroup.Description,
                    ItemType = WeltaFen.Objects.ItemType.Stock,
                    BOMItemType = GetDescription(item.BOMItemType),
                    Manufacturer = item.Manufacturer,
                    ManufacturerPartNo = item.PartNumber,
                    Name = item.Name,
                    QtyInStock = (double)item.Holding.QuantityInStock,
                    QtyOnOrder = (double)item.Holding.QuantityOnPOPOrder,
                    QtyAllocated = (double)item.Holding.QuantityAllocated,
                    Status = item.StockItemStatus == 0 ? "1" : "0",
                    DefaultDespatchNoteComment = item.DefaultDespatchNoteComment,
                    DefaultPickingListComment = item.DefaultPickingListComment,
                    UseDescriptionOnDocs =  item.UseDescriptionOnDocs,
                    RRPPrice = GetRRPPrice(item),
                    SalePrice = GetStandardPrice(item),
                    Sku = item.Code,
                    TaxCode = (int)item.TaxCode.Code,
                    UnitOfSale = item.StockUnitName,
                    UnitWeight = (double)item.Weight,
                    FulfilmentMethod = StockHelper.GetQuaberiaFulfilmentType((int)item.SOPOrderFulfilmentMethod)
                };

            #endregion
            #region maximum build
            // IsBomProduct fills _bomRecord through its out parameter, and GetLocations later
            // relies on that value for per-warehouse build quantities. So this block must run
            // before GetLocations, and the record stays alive until the next item is processed.
            if (this.ExportMaximumBuildQty && StockHelper.IsBomProduct(item.Code, item.BOMItemType, out _bomRecord))
            {
                rtnVal.MaximumBuildQty = StockHelper.GetMaximumBuildQtyFromMaximumBuildCoordinator(StockHelper.GetMaximumBuild(_bomRecord));
            }
            #endregion

            // The external id is looked up from the Sku, so it can only be set after the
            // initializer above has assigned Sku from item.Code.
            rtnVal.Id = Quaberia.Core.RunTime.Truth.GetExternalId(rtnVal, rtnVal.Sku, Parent.Id);

            // Both checks are made because an unset inactive date can come back either as
            // DateTime.MinValue or as another value in year 1. Either one leaves InactiveDate
            // unassigned on the product.
            if (item.InactiveDate != DateTime.MinValue && !item.InactiveDate.Year.Equals(1))
            {
                rtnVal.InactiveDate = item.InactiveDate;
            }

            // Populate the reporting categories
            PopulateQuaberiaProductReportingCategories(item, rtnVal);

            // Get locations
            GetLocations(item, rtnVal);

            // Get search category values
            GetSearchCategories(item, rtnVal);

            // Get analysis codes
            rtnVal.AnalysisCodes = GetAnalysisCodes(item);
            
            // Get units of sale
            GetUnitsOfSale(item, rtnVal);

            // Get BOMs
            GetBOMs(item, rtnVal);

            // Get suppliers
            GetSuppliers(item, rtnVal);

            // Add any custom fields that might be attached to the entity
            AddCustomFieldCollectionToConnectObject(item, rtnVal);

            // The working OpLock is raised from the item and from every child row read during this
            // call. Each child table was added as an OR condition in GetModifiedFilters, so a
            // later change to any of them makes its OpLock exceed the stored value and the item is
            // picked up again.
            UpdateWorkingOpLock(item.OpLock);
            // Loop over each stock price and capture its id in the working opLock value
            foreach (StockItemPrice stockItemPrice in item.StockItemPrices)
            {
                // Prices are always read through GetPrice, whatever the export flags say. That is
                // why StockItemPrice is joined and filtered without any flag check in
                // GetModifiedFilters.
                UpdateWorkingOpLock(stockItemPrice.OpLock);
            }

            // The created date is tracked separately from the OpLock because GetNewFilters
            // compares DateTimeCreated against ExportSettings.DateTimeCreated.
            UpdateWorkingCreatedDate(item.DateTimeCreated);

            return rtnVal;
        }

        /// <summary>
        /// Method invoked when attempting to assemble the populated <see cref="Product"/> entity and have
        /// it appended to the underlying file which in turn throws a parsing exception.
        /// </summary>
        /// <param name="record">The failed <see cref="Product"/> entity being rendered</param>
        /// <param name="exception">A <see cref="Exception"/> detailing why the file could not be populated</param>
        protected override void CustomProcessSerializeError(Product record, Exception exception)
        {
            // Create a common error message to be logged up for the user to email to support teams
            string msg = string.Format("Stock record with code {0} could not be exported because it contains an invalid character", record.Sku);

            // Log the error out to the activity.log file in the C:\ProgramData\Quaberia\Quaberia.Server folder
            // This logging is written out against each entity being exported that causes the error rather than the whole task
            // allowing other entities to continue processing as expected
            Parent.Log.Error(msg);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Method used to update the passed in product with the reporting categories held against the current record
        /// </summary>
        /// <param name="item">The current <see cref="StockItem"/> being exported</param>
        /// <param name="rtnVal">The <see cref="Product"/> being constructed to be serialized out</param>
        private void PopulateQuaberiaProductReportingCategories(StockItem item, Product rtnVal)
        {
            // Loop through the nominal codes
            foreach (StockItemNominalCode stockItemNominalCode in item.NominalCodes)
            {
                // Create an instance of the reporting category
                ReportingCategory rc = new ReportingCategory(stockItemNominalCode.NominalCode.Reference,
                    stockItemNominalCode.NominalCode.CostCentreCode, stockItemNominalCode.NominalCode.DepartmentCode);

                // Evaluate the nominal code and assign it to the correct field on the Product  in the Quaberia connect system
                switch (stockItemNominalCode.NominalUsageType)
                {
                    // Only the stock nominal also fills the flat NominalCode, CostCentre and
                    // Department fields. The other usage types set just their own reporting
                    // category, and any unknown usage type is skipped.
                    case NominalUsageTypeEnum.NominalUsageTypeStock:
                        rtnVal.StockNominal = rc;
                        rtnVal.NominalCode = rc.Code;
                        rtnVal.CostCentre = rc.CostCentre;
                        rtnVal.Department = rc.Department;
                        break;
                    case NominalUsageTypeEnum.NominalUsageTypeRevenue:
                        rtnVal.RevenueNominal = rc;
                        break;
                    case NominalUsageTypeEnum.NominalUsageTypeAccruedReceipts:
                        rtnVal.AccruedReceiptsNominal = rc;
                        break;
                    case NominalUsageTypeEnum.NominalUsageTypeIssues:
                        rtnVal.IssuesNominal = rc;
                        break;
                    default:
                        break;
                }
                // The OpLock is captured even for skipped usage types, so a change to any nominal
                // row raises the working value.
                UpdateWorkingOpLock(stockItemNominalCode.OpLock);
            }
        }

        /// <summary>
        /// Method that is called when trying to export back the holding for each location, together with 
        /// its bins and traceable items.
        /// </summary>
        /// <param name="item">The current <see cref="StockItem"/> being exported</param>
        /// <param name="rtnVal">The <see cref="Product"/> being constructed to be serialized out</param>
        private void GetLocations(StockItem item, Product rtnVal)
        {
            if (this.ExportLocations)
            {
                // Loop over each warehouse item
                foreach (WarehouseItem component in item.Warehouses)
                {
                    // Create a new instance of the target Quaberia object
                    Location location = new Location
                    {
                        Name = component.Warehouse.Name,
                        AllowSalesTrading = component.Warehouse.UseForSalesTrading,
                        QtyAllocated = (double)component.Holding.QuantityAllocated,
                        QtyInStock = (double)component.Holding.QuantityInStock,
                        QtyOnOrder = (double)component.QuantityOnPOPOrder,
                        MinimumLevel = component.MinimumLevel,
                        MaximumLevel = component.MaximumLevel,
                        ReorderLevel = component.ReorderLevel,
                    };

                    // _bomRecord is set only when ProcessRecord ran IsBomProduct for this item
                    // with the maximum build export on. Otherwise the location keeps its default
                    // build quantity.
                    if(ExportMaximumBuildQty && _bomRecord !=null)
                    {
                        location.MaximumBuildQty = StockHelper.GetMaximumBuildQtyFromMaximumBuildCoordinator(StockHelper.GetMaximumBuild(_bomRecord, component.Warehouse.Name));
                    }

                    // Loop over each bin item
                    foreach (BinItem bin in component.Bins)
                    {
                        // Create a new instance of the target Quaberia object
                        Bin quaberiaBin = new Bin
                        {
                            Name = bin.BinName,
                            QtyInStock = (double)bin.Holding.QuantityInStock,
                            QtyAllocated = (double)bin.Holding.QuantityAllocated,
                            AllocationPriority = bin.AllocationPriority,
                            AllocationPriorityText = bin.AllocationPriorityText
                        };

                        // Loop over each traceable bin item
                        if (ExportTracableItems)
                        foreach (TraceableBinItem traceableItem in bin.TraceableBinItems)
                        {
                            // Create a batch instance
                            Batch batch = new Batch();
                            batch.IdentificationNo = traceableItem.TraceableItem.IdentificationNo;
                            batch.QuantityAllocated = traceableItem.AllocatedQuantity;
                            batch.QuantityDespatched = traceableItem.GoodsOutQuantity;
                            // Any traceable type other than SerialNo is exported as a batch.
                            batch.Type = traceableItem.TraceableItem.TraceableType == Sage.Accounting.Stock.TraceableTypeEnum.SerialNo ?
                                WeltaFen.Objects.TraceableTypeEnum.Serial : WeltaFen.Objects.TraceableTypeEnum.Batch;

                            // Loop over each traceable bin item attribute
                            foreach (STKTraceItemBatchAttribute attribute in traceableItem.TraceableItem.STKTraceItemBatchAttributes)
                            {
                                // Add the attribute
                                batch.Attributes.Add(new Attribute
                                {
                                    Name = attribute.Title, Value = attribute.Value
                                });

                                // Capture the opLock
                                UpdateWorkingOpLock(attribute.OpLock);
                            }

                            // Add the batch to the collection
                            quaberiaBin.Batches.BatchCollection.Add(batch);

                            // Capture the opLock
                            UpdateWorkingOpLock(traceableItem.OpLock);
                        }

                        // Add the bin to the collection
                        location.Bins.Add(quaberiaBin);

                        // Capture the opLock
                        UpdateWorkingOpLock(bin.OpLock);
                    }

                    // Add the location to the collection
                    rtnVal.Locations.Add(location);

                    // Capture the opLock
                    UpdateWorkingOpLock(component.Warehouse.OpLock);
                    // Both the warehouse and the warehouse item OpLocks are captured, matching the
                    // Warehouse and WarehouseItem conditions in GetModifiedFilters.
                    UpdateWorkingOpLock(component.OpLock);
                }
            }
        }

        /// <summary>
        /// Method that is called when trying to export back the search category values against the item being exported
        /// </summary>
        /// <param name="item">The current <see cref="StockItem"/> being exported</param>
        /// <param name="rtnVal">The <see cref="Product"/> being constructed to be serialized out</param>
        private void GetSearchCategories(StockItem item, Product rtnVal)
        {
            if (ExportSearchCategories)
            {
                // loop over the search categories value assigned to the product item
                foreach (StockItemSearchCatVal searchValue in item.StockItemSearchCatVals)
                {
                    // create an instance of the target quaberia object
                    SearchCategory sc = new SearchCategory
                    {
                        Name = searchValue.SearchCategory.Name,
                        Value = searchValue.ValueName
                    };

                    // add the search category to the collection
                    rtnVal.SearchCategories.Add(sc);

                    // capture the opLock for each entity under full consideration, StockItemSearchCatVal, SearchCategory and SearchValue
                    UpdateWorkingOpLock(searchValue.OpLock);
                    // The category and value OpLocks are captured as well as the link row's own,
                    // so a rename of either one makes the item count as modified.
                    UpdateWorkingOpLock(searchValue.SearchCategory.OpLock);
                    UpdateWorkingOpLock(searchValue.SearchValue.OpLock);
                }
            }
        }

        /// <summary>
        /// Method that is called when trying to export back the analysis codes against the item being exported
        /// </summary>
        /// <param name="item">The current <see cref="StockItem"/> being exported</param>
        /// <returns>A <see cref="AnalysisCodeCollection"/> containing all the analysis codes assigned to the current record</returns>
        private AnalysisCodeCollection GetAnalysisCodes(StockItem item)
        {
            // create an analysis collection that will store all of the analysis codes associated with the given stock item being processed
            AnalysisCodeCollection rtnVal = new AnalysisCodeCollection();

            // return the analysis code collection
            return rtnVal;
        }

        /// <summary>
        /// Method that is called when trying to export back the units of sale for each item being exported
        /// </summary>
        /// <param name="item">The current <see cref="StockItem"/> being exported</param>
        /// <param name="rtnVal">The <see cref="Product"/> being constructed to be serialized out</param>
        private void GetUnitsOfSale(StockItem item, Product rtnVal)
        {
            if (ExportUnitsOfSale)
            {
                // loop over the units of measure assigned to the product item
                foreach (StockItemUnit uom in item.Units)
                {
                    // create an instance of the target quaberia object
                    UnitOfMeasure targetUnit = new UnitOfMeasure
                    {
                        Name = uom.UnitName,
                        Quantity = (double)uom.MultipleOfStockUnit
                    };

                    // add the unit of measure to the collection
                    rtnVal.UnitsOfMeasure.Add(targetUnit);

                    // capture the opLock
                    UpdateWorkingOpLock(uom.OpLock);
                }
            }
        }

        /// <summary>
        /// Method that is called when trying to export back the BOMs for each item being exported
        /// </summary>
        /// <param name="item">The current <see cref="StockItem"/> being exported</param>
        /// <param name="rtnVal">The <see cref="Product"/> being constructed to be serialized out</param>
        private void GetBOMs(StockItem item, Product rtnVal)
        {
            // Only the default build package of each BOM record is exported. No OpLocks are
            // captured here, so BOM changes are found only through the BOM conditions in
            // GetModifiedFilters.
            if (ExportBOMs)
            {
                // Create an instance of bomRecordCollection
                BomRecordCollection bomRecordCollection = BomRecordCollectionFactory.Factory.Fetch(item.Code);
                // Loop over each bomRecord
                foreach (BomRecord bomRecord in bomRecordCollection)
                {
                    //Get Component Line collection
                    BomComponentLineCollection linecol =
                        bomRecord.BuildPackageSelector.DefaultBuildPackage.BomComponentLineCollection;
                    //Loop over each line
                    foreach (BomComponentLine line in linecol)
                    {
                        rtnVal.ProductBoms.Add(new WeltaFen.Objects.ProductBom()
                        {
                             UniqueId = line.BomComponentLineID.ToString(),
                             Sku = line.StockCode,
                             Quantity = (double)line.Quantity,
                             SequenceNumber = (double)line.SequenceNumber,
                             UnitOfMeasure = line.UnitOfMeasure
                        });
                    }
                }                
            }
        }

        /// <summary>
        /// Method used to trigger the Standard Price Band to be returned and calculate the product
        /// standard (List) price.
        /// </summary>
        /// <returns>The <see cref="DbKey"/> of the price band that should be used to obtain the standard price.</returns>
        private DbKey GetStandardPriceBand()
        {
            // The mapped StandardPrice is converted to a string and used as the band name. When no
            // band matches that name, the standard band is used.
            return GetPriceBand(ref this.m_StandardPriceBand, (string)StandardPrice);
        }

        private DbKey GetRRPPriceBand()
        {
            return GetPriceBand(ref this.m_RRPPriceBand, (string)RRPPrice, false);
        }

        /// <summary>
        /// The band key is looked up once and then cached in the field passed by ref, so later
        /// items reuse it without another query. The cache is written only when a band is found, so
        /// a null result is looked up again for the next item.
        /// </summary>
        private DbKey GetPriceBand(ref DbKey dbKey, string name, bool useStandard = true)
        {
            if (dbKey == null)
            {
                PriceBand priceBand = null;

                // If the name is null or empty, no lookup is made by name. The first band whose
                // Name matches is used.
                if (!string.IsNullOrEmpty(name))
                {
                    using (var priceBands = new PriceBands())
                    {
                        var priceQuery = new Query();
                        priceQuery.Filters.Add(new Filter("Name", name));
                        priceBands.Find(priceQuery);

                        priceBand = priceBands.First;
                    }
                }

                // Only the standard price request falls back to the standard band. RRP has
                // useStandard set to false, so an RRP band that is unmapped or not found leaves
                // the key null.
                if (priceBand == null && useStandard)
                {
                    // fall back on the standard price band
                    priceBand = PriceBands.ReturnStandardBand();
                }

                if (priceBand != null)
                {
                    dbKey = priceBand.PriceBand;
                }
            }

            return dbKey;
        }

        /// <summary>
        /// Method used to trigger the PriceBand with the mapped name to be returned and calculate the product
        /// price.
        /// </summary>
        /// <param name="item">The current <see cref="StockItem"/> being exported</param>
        /// <param name="priceBand">the PriceBand <see cref="DbKey"/> value</param>
        /// <returns></returns>
        private double GetPrice(StockItem item, DbKey priceBand)
        {
            // The price is 0.0 when the item has no price in the requested band.
            double rtnVal = 0.0;

            // Return all available prices
            StockItemPrices prices = StaticHelper.ApplyFilters(() => new StockItemPrices(), item.StockItemPrices,
                new List<Filter> { new Filter("PriceBandDbKey", priceBand) });

            // Verify the intended price band exists 
            if (prices.First != null)
            {
                rtnVal = (double)prices.First.Price;
            }

            prices = null;

            return rtnVal;
        }

        /// <summary>
        /// This returns the enum member's Description attribute if it has one, and the member name
        /// otherwise. A value that matches no named member would make GetField return null.
        /// </summary>
        private string GetDescription(Enum value)
        {
            string rtnVal = value.ToString();

            Type type = value.GetType();
            FieldInfo field = type.GetField(value.ToString());
            // Only the first Description attribute is used.
            DescriptionAttribute[] attribs = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (attribs != null && attribs.Length > 0)
                rtnVal = attribs[0].Description;

            return rtnVal;
        }

        /// <summary>
        /// Method used to pull the standard price provided specifically during the path export
        /// </summary>
        /// <param name="item">The current <see cref="StockItem"/> being exported</param>
        /// <returns></returns>
        private double GetStandardPrice(StockItem item)
        {
            return GetPrice(item, GetStandardPriceBand());
        }

        /// <summary>
        /// Method used to pull the rrp price provided specifically during the path export
        /// </summary>
        /// <param name="item">The current <see cref="StockItem"/> being exported</param>
        /// <returns></returns>
        private double GetRRPPrice(StockItem item)
        {
            return GetPrice(item, GetRRPPriceBand());
        }

        /// <summary>
        /// Method that is called when trying to export back the suppliers for each product item exported
        /// </summary>
        /// <param name="item">The current <see cref="StockItem"/> being exported</param>
        /// <param name="rtnVal">The <see cref="Product"/> being constructed to be serialized out</param>
        private void GetSuppliers(StockItem item, Product rtnVal)
        {
            if (this.ExportSuppliers)
            {
                foreach (StockItemSupplier supp in item.Suppliers)
                {
                    ProductSupplier newProductSupplier = new ProductSupplier()
                    {
                        AccountReference = supp.Supplier.Reference,
                        DateListPriceChanged = supp.DateListPriceChanged == DateTime.MinValue ? (Nullable<DateTime>)null : supp.DateListPriceChanged,
                        LeadTime = supp.LeadTime,
                        LeadTimeUnit = (TimeUnitEnum)supp.LeadTimeUnit,
                        ListPrice = supp.ListPrice,
                        ListPriceExpiryDate = supp.ListPriceExpiryDate == DateTime.MinValue ? (Nullable<DateTime>)null : supp.ListPriceExpiryDate,
                        MinimumOrderQuantity = supp.MinimumOrderQuantity,
                        PostCode = supp.Supplier.MainAddress.PostCode,
                        Preferred = supp.Preferred,
                        PricingSource = (PricingSourceEnum)supp.PricingSource,
                        ShortName = supp.Supplier.ShortName,
                        SupplierStockCode = supp.SupplierStockCode,
                        UsualOrderQuantity = supp.UsualOrderQuantity,
                    };
                    // The supplier's external id is looked up by the account reference, using a
                    // Supplier object to select the entity type. It must run after
                    // AccountReference has been assigned in the initializer.
                    newProductSupplier.Id = Quaberia.Core.RunTime.Truth.GetExternalId(new Supplier(), newProductSupplier.AccountReference, Parent.Id);
                    rtnVal.ProductSuppliers.Add(newProductSupplier);

                    // capture the opLock
                    UpdateWorkingOpLock(supp.OpLock);
                }
            }
        }

        #endregion
    }
}

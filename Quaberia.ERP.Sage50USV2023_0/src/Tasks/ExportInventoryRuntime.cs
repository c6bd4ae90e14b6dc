/*
 * Reads Sage inventory items through the SDK and maps each one into an Objects.Inventory record,
 * tracking the newest LastSavedAt as a watermark for Modified exports. Connect must succeed first,
 * because it creates the employee, account and vendor lookups the per-type helpers use to turn SDK
 * references into IDs. ProcessRecord fills the fields every item has, then switches on the
 * classification to a helper for that concrete item type. RunSageInternal seeds the watermark from
 * DateTimeCreated and writes it back only after a successful run, and GetFilters bounds Modified
 * exports by DateTimeCreated.
 */
using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;
using System;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50USV2023_0.Extensions;
using Quaberia.ERP.Sage50USV2023_0.Lookups;
using Quaberia.ERP.Sage50USV2023_0.Objects;
using ExportTypeEnum = Quaberia.Core.Objects.ExportTypeEnum;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    public class ExportInventoryRuntime : BaseSdkExportRuntime<InventoryItem, Objects.Inventory>
    {
        /// <summary>
        /// Created in Connect only when the base connection succeeds; the Process helpers call them
        /// directly, so records must not be processed before a successful Connect.
        /// </summary>
        EmployeeLookup m_EmployeeLookup;
        AccountLookup m_AccountLookup;
        VendorLookup m_VendorLookup;

        /// <summary>
        /// Running maximum of LastSavedAt over the records processed in the current run, starting
        /// from DateTimeCreated; kept apart so the filter built from DateTimeCreated stays fixed
        /// during the run and a failed run leaves DateTimeCreated unchanged.
        /// </summary>
        private DateTime WorkingDateTimeCreated;

        /// <summary>
        /// Start of the Modified window and, after each successful run, the newest LastSavedAt that
        /// run saw.
        /// </summary>
        public DateTime DateTimeCreated { get; set; }

        ~ExportInventoryRuntime()
        {
            m_EmployeeLookup = null;
            m_AccountLookup = null;
            m_VendorLookup = null;
        }

        /// <summary>
        /// Wraps the base run with the watermark bookkeeping. Example: DateTimeCreated is T0 and
        /// the run processes items saved at T1 and T2, with T0 &lt; T1 &lt; T2;
        /// WorkingDateTimeCreated climbs to T2 and, if LastResult reports success, DateTimeCreated
        /// becomes T2. If no record is newer than T0, or the run fails, DateTimeCreated stays T0.
        /// </summary>
        protected override QuaberiaObject RunSageInternal<T>(T task, IProgress progress, ILog log, QuaberiaObject input)
        {
            // Reset at the start of every run, so a watermark left from an earlier run on this
            // instance is replaced by the current start value.
            WorkingDateTimeCreated = DateTimeCreated;

            var output =  base.RunSageInternal(task, progress, log, input);

            // Success is judged from LastResult after the base run returns; on failure the start
            // value is kept, so the next run covers the same window again.
            if (Core.Extensions.ResultCodeExtensions.Success(LastResult))
            {
                DateTimeCreated = WorkingDateTimeCreated;
            }

            return output;
        }

        /// <summary>
        /// On failure the lookups keep whatever they held before (null on a new instance) and false
        /// is passed back to the caller.
        /// </summary>
        public override bool Connect()
        {
            var rtnVal = base.Connect();

            if (rtnVal)
            {
                // Built once per successful connect and reused for every record that follows.
                m_EmployeeLookup = Connection.Company.EmployeeLookup();
                m_AccountLookup = Connection.Company.AccountLookup();
                m_VendorLookup = Connection.Company.VendorLookup();
            }

            return rtnVal;
        }

        /// <summary>
        /// Lists inventory items through the company's InventoryItemFactory; this method applies no
        /// filter of its own.
        /// </summary>
        public override EntityList<InventoryItem> GetList()
        {
            return Connection.Company.Factories.InventoryItemFactory.List();
        }

        /// <summary>
        /// Builds one export record in three steps: common fields, the helper chosen from the
        /// classification, then the watermark update.
        /// </summary>
        public override Objects.Inventory ProcessRecord(InventoryItem record)
        {
            // Key is the SDK key's GUID as text. Both quantities are taken as of the current clock
            // time and, like the other amounts here, rounded to two decimals, so 3.14159 becomes
            // 3.14. Type is a plain cast of Classification, so its numeric values must line up
            // with InventoryTypeEnum for the switch below to pick the right helper.
            var rtnVal = new Objects.Inventory
            {
                Key = record.Key.Guid.ToString(),
                Id = record.ID,
                PartNumber = record.PartNumber,
                Type = (InventoryTypeEnum)record.Classification,
                Description = record.Description,
                Category = record.Category,
                Note = record.Note,
                IsInactive = record.IsInactive,
                IsTaxable = record.IsTaxable,
                SalesTaxType = record.SalesTaxType,
                QtyAvailable = Math.Round(record.QuantityAvailable(DateTime.Now), 2),
                QtyOnHand = Math.Round(record.QuantityOnHand(DateTime.Now), 2),
                CustomFields = GetCustomFields(record.CustomFieldValues),
                LastSavedAt = record.LastSavedAt
            };

            // Only the first price level sets SalePrice; with a null or empty list, SalePrice is
            // left as the new object had it.
            if (record.PriceLevels != null && record.PriceLevels.Count > 0)
            {
                rtnVal.SalePrice = Math.Round(record.PriceLevels[0].UnitPrice, 2);
            }

            // Each case casts the record through object to its concrete SDK class, which throws
            // InvalidCastException if the record is not of that class. A classification with no
            // case here gets only the common fields above.
            switch (rtnVal.Type)
            {
                case InventoryTypeEnum.NonStockItem:
                    {
                        ProcessNonStockItem(rtnVal, (NonStockItem)((object)record));
                        break;
                    }
                case InventoryTypeEnum.StockItem:
                    {
                        ProcessStockItem(rtnVal, (StockItem)((object)record));
                        break;
                    }
                case InventoryTypeEnum.DescriptionOnly:
                    {
                        ProcessDescriptionOnlyItem(rtnVal, (DescriptionOnlyItem)((object)record));
                        break;
                    }
                case InventoryTypeEnum.AssemblyItem:
                    {
                        ProcessAssemblyItem(rtnVal, (AssemblyItem)((object)record));
                        break;
                    }
                case InventoryTypeEnum.ServiceItem:
                    {
                        ProcessServiceItem(rtnVal, (ServiceItem)((object)record));
                        break;
                    }
                case InventoryTypeEnum.LaborItem:
                    {
                        ProcessLaborItem(rtnVal, (LaborItem)((object)record));
                        break;
                    }
                case InventoryTypeEnum.ActivityItem:
                    {
                        ProcessActivityItem(rtnVal, (ActivityItem)((object)record));
                        break;
                    }
                case InventoryTypeEnum.ChargeItem:
                    {
                        ProcessChargeItem(rtnVal, (ChargeItem)((object)record));
                        break;
                    }
                case InventoryTypeEnum.MasterStockItem:
                    {
                        ProcessMasterStockItem(rtnVal, (MasterStockItem)((object)record));
                        break;
                    }
                case InventoryTypeEnum.SubStockItem:
                    {
                        ProcessSubStockItem(rtnVal, (SubStockItem)((object)record));
                        break;
                    }
                case InventoryTypeEnum.SerializedStockItem:
                    {
                        ProcessSerializedStockItem(rtnVal, (SerializedStockItem)((object)record));
                        break;
                    }
                case InventoryTypeEnum.SerializedAssemblyItem:
                    {
                        ProcessSerializedAssemblyItem(rtnVal, (SerializedAssemblyItem)((object)record));
                        break;
                    }
            }

            // Strictly greater, so an equal timestamp leaves the watermark as it is; the record is
            // exported either way.
            if (record.LastSavedAt > WorkingDateTimeCreated)
            {
                WorkingDateTimeCreated = record.LastSavedAt;
            }

            return rtnVal;
        }

        #region Process Record
        /// <summary>
        /// Non-stock items get purchasing and sales data, their cost, salary and sales accounts,
        /// buyer and vendor, but no stock-keeping fields.
        /// </summary>
        private void ProcessNonStockItem(Objects.Inventory rtnVal, NonStockItem record)
        {
            rtnVal.DescriptionForSales = record.DescriptionForSales;
            rtnVal.DescriptionForPurchases = record.DescriptionForPurchases;
            // The ?? turns a null Id from a lookup into an empty string, so reference fields set
            // this way are never null.
            rtnVal.BuyerReference = m_EmployeeLookup.FromReference(record.BuyerReference).Id ?? string.Empty;
            rtnVal.COGSAccountReference = m_AccountLookup.FromReference(record.COGSAccountReference).Id ?? string.Empty;
            rtnVal.Location = record.Location;
            rtnVal.SalaryAccountReference = m_AccountLookup.FromReference(record.SalaryAccountReference).Id ?? string.Empty;
            rtnVal.SalesAccountReference = m_AccountLookup.FromReference(record.SalesAccountReference).Id ?? string.Empty;
            rtnVal.SubjectToCommission = record.SubjectToCommission;
            rtnVal.UPC = record.UPC;
            rtnVal.VendorReference = m_VendorLookup.FromReference(record.VendorReference).Id ?? string.Empty;
            rtnVal.Weight = Math.Round(record.Weight, 2);
        }

        /// <summary>
        /// Adds the stock-keeping fields on top of the purchasing and sales data: costing method,
        /// inventory account, minimum stock and reorder quantity; no salary account is set for this
        /// type.
        /// </summary>
        private void ProcessStockItem(Objects.Inventory rtnVal, StockItem record)
        {
            rtnVal.DescriptionForSales = record.DescriptionForSales;
            rtnVal.DescriptionForPurchases = record.DescriptionForPurchases;
            rtnVal.BuyerReference = m_EmployeeLookup.FromReference(record.BuyerReference).Id ?? string.Empty;
            rtnVal.COGSAccountReference = m_AccountLookup.FromReference(record.COGSAccountReference).Id ?? string.Empty;
            rtnVal.Location = record.Location;
            rtnVal.SalesAccountReference = m_AccountLookup.FromReference(record.SalesAccountReference).Id ?? string.Empty;
            rtnVal.SubjectToCommission = record.SubjectToCommission;
            rtnVal.UPC = record.UPC;
            rtnVal.VendorReference = m_VendorLookup.FromReference(record.VendorReference).Id ?? string.Empty;
            rtnVal.Weight = Math.Round(record.Weight, 2);
            // A plain enum cast, so the SDK's numeric costing values must match
            // InventoryCostingMethodEnum.
            rtnVal.CostingMethod = (InventoryCostingMethodEnum)record.CostingMethod;
            rtnVal.InventoryAccountReference = m_AccountLookup.FromReference(record.InventoryAccountReference).Id ?? string.Empty;
            rtnVal.MinimumStock = Math.Round(record.MinimumStock, 2);
            rtnVal.ReorderQuantity = Math.Round(record.ReorderQuantity, 2);
        }

        /// <summary>
        /// Only the two descriptions are copied; every other type-specific field stays unset.
        /// </summary>
        private void ProcessDescriptionOnlyItem(Objects.Inventory rtnVal, DescriptionOnlyItem record)
        {
            rtnVal.DescriptionForSales = record.DescriptionForSales;
            rtnVal.DescriptionForPurchases = record.DescriptionForPurchases;
        }

        /// <summary>
        /// Assembly items receive the same fields as stock items.
        /// </summary>
        private void ProcessAssemblyItem(Objects.Inventory rtnVal, AssemblyItem record)
        {
            rtnVal.DescriptionForSales = record.DescriptionForSales;
            rtnVal.DescriptionForPurchases = record.DescriptionForPurchases;
            rtnVal.BuyerReference = m_EmployeeLookup.FromReference(record.BuyerReference).Id ?? string.Empty;
            rtnVal.COGSAccountReference = m_AccountLookup.FromReference(record.COGSAccountReference).Id ?? string.Empty;
            rtnVal.Location = record.Location;
            rtnVal.SalesAccountReference = m_AccountLookup.FromReference(record.SalesAccountReference).Id ?? string.Empty;
            rtnVal.SubjectToCommission = record.SubjectToCommission;
            rtnVal.UPC = record.UPC;
            rtnVal.VendorReference = m_VendorLookup.FromReference(record.VendorReference).Id ?? string.Empty;
            rtnVal.Weight = Math.Round(record.Weight, 2);
            rtnVal.CostingMethod = (InventoryCostingMethodEnum)record.CostingMethod;
            rtnVal.InventoryAccountReference = m_AccountLookup.FromReference(record.InventoryAccountReference).Id ?? string.Empty;
            rtnVal.MinimumStock = Math.Round(record.MinimumStock, 2);
            rtnVal.ReorderQuantity = Math.Round(record.ReorderQuantity, 2);
        }

        /// <summary>
        /// Service items take the salary account, as non-stock items do, but no buyer, weight or
        /// stock-keeping fields.
        /// </summary>
        private void ProcessServiceItem(Objects.Inventory rtnVal, ServiceItem record)
        {
            rtnVal.DescriptionForSales = record.DescriptionForSales;
            rtnVal.DescriptionForPurchases = record.DescriptionForPurchases;
            rtnVal.COGSAccountReference = m_AccountLookup.FromReference(record.COGSAccountReference).Id ?? string.Empty;
            rtnVal.Location = record.Location;
            rtnVal.SalaryAccountReference = m_AccountLookup.FromReference(record.SalaryAccountReference).Id ?? string.Empty;
            rtnVal.SalesAccountReference = m_AccountLookup.FromReference(record.SalesAccountReference).Id ?? string.Empty;
            rtnVal.SubjectToCommission = record.SubjectToCommission;
            rtnVal.UPC = record.UPC;
            rtnVal.VendorReference = m_VendorLookup.FromReference(record.VendorReference).Id ?? string.Empty;
        }

        /// <summary>
        /// Labor items are mapped field for field like service items.
        /// </summary>
        private void ProcessLaborItem(Objects.Inventory rtnVal, LaborItem record)
        {
            rtnVal.DescriptionForSales = record.DescriptionForSales;
            rtnVal.DescriptionForPurchases = record.DescriptionForPurchases;
            rtnVal.COGSAccountReference = m_AccountLookup.FromReference(record.COGSAccountReference).Id ?? string.Empty;
            rtnVal.Location = record.Location;
            rtnVal.SalaryAccountReference = m_AccountLookup.FromReference(record.SalaryAccountReference).Id ?? string.Empty;
            rtnVal.SalesAccountReference = m_AccountLookup.FromReference(record.SalesAccountReference).Id ?? string.Empty;
            rtnVal.SubjectToCommission = record.SubjectToCommission;
            rtnVal.UPC = record.UPC;
            rtnVal.VendorReference = m_VendorLookup.FromReference(record.VendorReference).Id ?? string.Empty;
        }

        /// <summary>
        /// Activity items carry a sales description only, with no purchases description, vendor,
        /// buyer or cost accounts.
        /// </summary>
        private void ProcessActivityItem(Objects.Inventory rtnVal, ActivityItem record)
        {
            rtnVal.DescriptionForSales = record.DescriptionForSales;
            rtnVal.Location = record.Location;
            rtnVal.SalesAccountReference = m_AccountLookup.FromReference(record.SalesAccountReference).Id ?? string.Empty;
            rtnVal.SubjectToCommission = record.SubjectToCommission;
            rtnVal.UPC = record.UPC;
        }

        /// <summary>
        /// Charge items get the same fields as activity items.
        /// </summary>
        private void ProcessChargeItem(Objects.Inventory rtnVal, ChargeItem record)
        {
            rtnVal.DescriptionForSales = record.DescriptionForSales;
            rtnVal.Location = record.Location;
            rtnVal.SalesAccountReference = m_AccountLookup.FromReference(record.SalesAccountReference).Id ?? string.Empty;
            rtnVal.SubjectToCommission = record.SubjectToCommission;
            rtnVal.UPC = record.UPC;
        }

        /// <summary>
        /// Master stock items get costing method and inventory account but no UPC, minimum stock or
        /// reorder quantity.
        /// </summary>
        private void ProcessMasterStockItem(Objects.Inventory rtnVal, MasterStockItem record)
        {
            rtnVal.DescriptionForSales = record.DescriptionForSales;
            rtnVal.DescriptionForPurchases = record.DescriptionForPurchases;
            rtnVal.BuyerReference = m_EmployeeLookup.FromReference(record.BuyerReference).Id ?? string.Empty;
            rtnVal.COGSAccountReference = m_AccountLookup.FromReference(record.COGSAccountReference).Id ?? string.Empty;
            rtnVal.Location = record.Location;
            rtnVal.SalesAccountReference = m_AccountLookup.FromReference(record.SalesAccountReference).Id ?? string.Empty;
            rtnVal.SubjectToCommission = record.SubjectToCommission;
            rtnVal.VendorReference = m_VendorLookup.FromReference(record.VendorReference).Id ?? string.Empty;
            rtnVal.Weight = Math.Round(record.Weight, 2);
            rtnVal.CostingMethod = (InventoryCostingMethodEnum)record.CostingMethod;
            rtnVal.InventoryAccountReference = m_AccountLookup.FromReference(record.InventoryAccountReference).Id ?? string.Empty;
        }

        /// <summary>
        /// Sub-stock items take the full stock set, plus MasterItemID copied as it is.
        /// </summary>
        private void ProcessSubStockItem(Objects.Inventory rtnVal, SubStockItem record)
        {
            rtnVal.DescriptionForSales = record.DescriptionForSales;
            rtnVal.DescriptionForPurchases = record.DescriptionForPurchases;
            rtnVal.BuyerReference = m_EmployeeLookup.FromReference(record.BuyerReference).Id ?? string.Empty;
            rtnVal.COGSAccountReference = m_AccountLookup.FromReference(record.COGSAccountReference).Id ?? string.Empty;
            rtnVal.Location = record.Location;
            rtnVal.SalesAccountReference = m_AccountLookup.FromReference(record.SalesAccountReference).Id ?? string.Empty;
            rtnVal.SubjectToCommission = record.SubjectToCommission;
            rtnVal.UPC = record.UPC;
            rtnVal.VendorReference = m_VendorLookup.FromReference(record.VendorReference).Id ?? string.Empty;
            rtnVal.Weight = Math.Round(record.Weight, 2);
            rtnVal.CostingMethod = (InventoryCostingMethodEnum)record.CostingMethod;
            rtnVal.InventoryAccountReference = m_AccountLookup.FromReference(record.InventoryAccountReference).Id ?? string.Empty;
            rtnVal.MinimumStock = Math.Round(record.MinimumStock, 2);
            rtnVal.ReorderQuantity = Math.Round(record.ReorderQuantity, 2);
            rtnVal.MasterItemID = record.MasterItemID;
        }

        /// <summary>
        /// Serialized stock items are mapped like stock items.
        /// </summary>
        private void ProcessSerializedStockItem(Objects.Inventory rtnVal, SerializedStockItem record)
        {
            rtnVal.DescriptionForSales = record.DescriptionForSales;
            rtnVal.DescriptionForPurchases = record.DescriptionForPurchases;
            rtnVal.BuyerReference = m_EmployeeLookup.FromReference(record.BuyerReference).Id ?? string.Empty;
            rtnVal.COGSAccountReference = m_AccountLookup.FromReference(record.COGSAccountReference).Id ?? string.Empty;
            rtnVal.Location = record.Location;
            rtnVal.SalesAccountReference = m_AccountLookup.FromReference(record.SalesAccountReference).Id ?? string.Empty;
            rtnVal.SubjectToCommission = record.SubjectToCommission;
            rtnVal.UPC = record.UPC;
            rtnVal.VendorReference = m_VendorLookup.FromReference(record.VendorReference).Id ?? string.Empty;
            rtnVal.Weight = Math.Round(record.Weight, 2);
            rtnVal.CostingMethod = (InventoryCostingMethodEnum)record.CostingMethod;
            rtnVal.InventoryAccountReference = m_AccountLookup.FromReference(record.InventoryAccountReference).Id ?? string.Empty;
            rtnVal.MinimumStock = Math.Round(record.MinimumStock, 2);
            rtnVal.ReorderQuantity = Math.Round(record.ReorderQuantity, 2);
        }

        /// <summary>
        /// Serialized assembly items are also mapped like stock items.
        /// </summary>
        private void ProcessSerializedAssemblyItem(Objects.Inventory rtnVal, SerializedAssemblyItem record)
        {
            rtnVal.DescriptionForSales = record.DescriptionForSales;
            rtnVal.DescriptionForPurchases = record.DescriptionForPurchases;
            rtnVal.BuyerReference = m_EmployeeLookup.FromReference(record.BuyerReference).Id ?? string.Empty;
            rtnVal.COGSAccountReference = m_AccountLookup.FromReference(record.COGSAccountReference).Id ?? string.Empty;
            rtnVal.Location = record.Location;
            rtnVal.SalesAccountReference = m_AccountLookup.FromReference(record.SalesAccountReference).Id ?? string.Empty;
            rtnVal.SubjectToCommission = record.SubjectToCommission;
            rtnVal.UPC = record.UPC;
            rtnVal.VendorReference = m_VendorLookup.FromReference(record.VendorReference).Id ?? string.Empty;
            rtnVal.Weight = Math.Round(record.Weight, 2);
            rtnVal.CostingMethod = (InventoryCostingMethodEnum)record.CostingMethod;
            rtnVal.InventoryAccountReference = m_AccountLookup.FromReference(record.InventoryAccountReference).Id ?? string.Empty;
            rtnVal.MinimumStock = Math.Round(record.MinimumStock, 2);
            rtnVal.ReorderQuantity = Math.Round(record.ReorderQuantity, 2);
        }
        #endregion

        /// <summary>
        /// Only Modified exports add a LastSavedAt lower bound; every other export type gets the
        /// base filters unchanged.
        /// </summary>
        protected override FilterExpression GetFilters()
        {
            if (ExportType == ExportTypeEnum.Modified)
            {
                // The property path joins the SDK class name and property name with a dot, giving
                // InventoryItem.LastSavedAt. The bound is DateTimeCreated, not the working
                // watermark, and it is inclusive, so an item saved exactly at the stored watermark
                // appears again in the next Modified export.
                var filters = FilterExpression.GreaterThanOrEqual(FilterExpression.Property($"{typeof(Sage.Peachtree.API.InventoryItem).Name}.{nameof(InventoryItem.LastSavedAt)}"), FilterExpression.Constant(typeof(DateTime), DateTimeCreated));

                var eFilters = base.GetFilters();

                // When base filters exist, both must hold; with none, the date filter stands
                // alone.
                return eFilters != null ? FilterExpression.AndAlso(eFilters, filters) : filters;
            }

            return base.GetFilters();
        }
    }
}

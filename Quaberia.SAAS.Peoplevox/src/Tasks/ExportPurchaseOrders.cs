/*
 * Exports purchase orders from Peoplevox and attaches their related data to each order before the
 * shared export pipeline in the base class processes them. GetSubClasses fetches the line items
 * for every order in the batch with one helper call. It can then fetch item types for the distinct
 * item codes and goods-in summary rows for the batch's order numbers. It matches each result back
 * to its parent order by comparing codes or order numbers. The two boolean settings decide whether
 * those extra lookups run. The three identity and template overrides tell the base export how to
 * label each order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Peoplevox.Enums;
using Quaberia.SAAS.Peoplevox.Helpers;
using Quaberia.SAAS.Peoplevox.Objects;

namespace Quaberia.SAAS.Peoplevox.Tasks
{
    [Serializable]
    [HelpLink("peoplevox/export-purchase-orders.html")]
    [Task("Export Purchase Orders", "Workflow")]
    public class ExportPurchaseOrders : PeoplevoxBaseExportRequest<PurchaseOrder, PurchaseOrders>
    {
        [Category("Data Settings")]
        [DisplayName("Export Goods In Summary")]
        [Description("Optionally export the related goods in summary for each purchase order.")]
        public bool ExportGoodsInSummary { get; set; }

        [Category("Data Settings")]
        [DisplayName("Export Item Types")]
        [Description("Optionally export the item type data associated with each inventory item.")]
        public bool ExportItemTypes { get; set; }

        /// <summary>
        /// Both extra lookups are off by default, so a new task exports orders with their line
        /// items only.
        /// </summary>
        public ExportPurchaseOrders() : base("purchase_orders")
        {
            Name = "Export Purchase Orders";
            ExportGoodsInSummary = false;
            ExportItemTypes = false;
        }

        /// <summary>
        /// The order's Reference is reported as the external id, so it is the value that links the
        /// record to other systems.
        /// </summary>
        protected override string GetExternalId(PurchaseOrder record)
        {
            return record.Reference;
        }

        /// <summary>
        /// The Peoplevox purchase order number is the internal id, and GetSubClasses below uses the
        /// same value to match line items and goods-in rows to their order.
        /// </summary>
        protected override string GetInternalId(PurchaseOrder record)
        {
            return record.PurchaseOrderNumber;
        }

        protected override void GetSubClasses(List<PurchaseOrder> records)
        {
            // With an empty batch nothing is fetched, and the records[0] lookup in the goods-in
            // branch is never reached.
            if (records.Count > 0)
            {
                // A single helper call fetches the line items for every order number in the batch,
                // rather than one call per order.
                List<PurchaseOrderItem> items = PeoplevoxApiHelper.GetPeoplevoxOrderData<PurchaseOrderItem, List<PurchaseOrderItem>>(PeoplevoxConnection, records.Select(po => po.PurchaseOrderNumber).ToList(), false, true, ApiCallDelay, Progress, Log);

                // The item count check stops itemCodes[0] below from being read on an empty list.
                if (ExportItemTypes && items.Count > 0)
                {
                    // Grouping by ItemCode and keeping the first of each group removes duplicates.
                    // For example, items with codes A, B, A give the list A, B.
                    List<string> itemCodes = items.GroupBy(i => i.ItemCode).Select(group => group.First()).Select(i => i.ItemCode).ToList();

                    // The first code forms the main clause and each further code is added as an OR
                    // sub-clause. For example, codes A, B, C give ItemCode = A OR ItemCode = B OR
                    // ItemCode = C, all in one query.
                    SearchClause searchClause = new SearchClause("ItemCode", false, OperatorEnum.AND, ComparisonEnum.Equals2, itemCodes[0]);
                    for (int i = 1; i < itemCodes.Count; i++)
                    {
                        searchClause.SubSearchClauses.Add(new SubSearchClause("ItemCode", false, OperatorEnum.OR, ComparisonEnum.Equals2, itemCodes[i]));
                    }

                    ItemTypes itemTypes = PeoplevoxApiHelper.GetPeoplevoxSubClassData<ItemType, ItemTypes>(
                        PeoplevoxConnection,
                        null,
                        100,
                        PeoplevoxApiHelper.ConvertSearchClausesToExportSettingString(new List<SearchClause>() { searchClause }, null, null, null, null, false),
                        "Item types",
                        ApiCallDelay,
                        Progress,
                        Log,
                        false
                    );

                    foreach (PurchaseOrderItem item in items)
                    {
                        // Every item gets all returned item types whose ItemCode matches its own.
                        // Two items with the same code each receive the same matches.
                        item.ItemTypes.AddRange(itemTypes.Where(it => it.ItemCode.Equals(item.ItemCode)));
                    }
                }

                foreach (PurchaseOrder purchaseOrder in records)
                {
                    // Items are attached by exact match on purchase order number. An order with no
                    // matching items keeps its list as it was.
                    if (items != null && items.Any(i => i.PurchaseOrderNumber.Equals(purchaseOrder.PurchaseOrderNumber)))
                    {
                        purchaseOrder.PurchaseOrderItems.AddRange(items.Where(i => i.PurchaseOrderNumber.Equals(purchaseOrder.PurchaseOrderNumber)));
                    }
                }

                if (ExportGoodsInSummary)
                {
                    // The order-number clause is built the same way as the item-code clause: the
                    // first order in the batch forms the main clause and the rest are OR
                    // sub-clauses.
                    SearchClause searchClause = new SearchClause("[Purchase order number]", false, OperatorEnum.AND, ComparisonEnum.Equals2, records[0].PurchaseOrderNumber);
                    for (int i = 1; i < records.Count; i++)
                    {
                        searchClause.SubSearchClauses.Add(new SubSearchClause("[Purchase order number]", false, OperatorEnum.OR, ComparisonEnum.Equals2, records[i].PurchaseOrderNumber));
                    }

                    GoodsInSummary goodsInSummary = PeoplevoxApiHelper.GetPeoplevoxSubClassData<GoodsIn, GoodsInSummary>(
                        PeoplevoxConnection,
                        null,
                        100,
                        PeoplevoxApiHelper.ConvertSearchClausesToExportSettingString(new List<SearchClause>() { searchClause }, null, null, null, null, false),
                        "Goods in summary",
                        ApiCallDelay,
                        Progress,
                        Log,
                        true
                    );

                    foreach (PurchaseOrder order in records)
                    {
                        // Goods-in rows are matched on Purchase_order_number, the same key used
                        // for line items above.
                        if (goodsInSummary != null && goodsInSummary.Any(d => d.Purchase_order_number.Equals(order.PurchaseOrderNumber)))
                        {
                            order.GoodsInSummary.AddRange(goodsInSummary.Where(d => d.Purchase_order_number.Equals(order.PurchaseOrderNumber)));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The template name is the Peoplevox report name for this export.
        /// </summary>
        protected override string Template()
        {
            return "Purchase orders";
        }
    }
}

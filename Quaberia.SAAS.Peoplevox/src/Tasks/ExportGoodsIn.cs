/*
 * Exports the Peoplevox Goods in summary report, using the goods-in reference number as the
 * internal id and the purchase order number as the external id. Dates come from the Reconciled
 * date column. With ExportPurchaseOrders on, GetSubClasses fetches the purchase orders and their
 * items for the batch's distinct order numbers. It joins the items to their orders and the orders
 * to the goods-in records. Filtering and search clauses are left to the base class.
 */
using System;
using System.Collections.Generic;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Peoplevox.Objects;
using System.Linq;
using Quaberia.SAAS.Peoplevox.Enums;
using System.ComponentModel;
using Quaberia.SAAS.Peoplevox.PVXService;
using Quaberia.SAAS.Peoplevox.Helpers;
using Quaberia.SAAS.Peoplevox.Attributes;

namespace Quaberia.SAAS.Peoplevox.Tasks
{
    [Serializable]
    [Task("Export Goods Ins", "Workflow"), Template("Goods in summary"), HelpLink("peoplevox/export-goods-in.html")]
    public class ExportGoodsIn : PeoplevoxBaseExportReportRequest<GoodsIn, GoodsInSummary>
    {
        public ExportGoodsIn() : base("goods_in_summary")
        {
            Name = $"Export Goods Ins";
            // Related purchase orders are fetched only once the user turns this setting on.
            ExportPurchaseOrders = false;
        }

        protected override string DateField()
        {
            return "Reconciled date";
        }

        protected override string DateValue(GoodsIn record)
        {
            return record.Reconciled_date;
        }

        [Category("Data Settings"), DisplayName("Export Purchase Orders"), Description("Optionally export the purchase order related to each goods in record.")]
        public bool ExportPurchaseOrders { get; set; }

        protected override string GetExternalId(GoodsIn record)
        {
            return record.Purchase_order_number;
        }

        protected override string GetInternalId(GoodsIn record)
        {
            return record.Goods_in_reference_number;
        }

        //Template has a limited number of columns available, so bringing this back in manually
        protected override void GetSubClasses(List<GoodsIn> records)
        {
            if (this.ExportPurchaseOrders == true && records.Count > 0)
            {
                // Only the first record is inspected. An empty purchase order number there is read
                // as the column being absent from the column list, so nothing is fetched.
                if (string.IsNullOrEmpty(records[0].Purchase_order_number))
                {
                    Log.Warning("You have set the Export Purchase Orders setting to true, however, you have not included the [Purchase order number] column in your column list. You will need to add this field to the column list in order to export Purchase Orders with your Goods In Summary.");
                    return;
                }

                // Duplicate purchase order numbers are collapsed so each order is requested once,
                // for example P1, P1 and P2 become [P1, P2].
                var uniquePurchaseOrderNos = records
                                                .GroupBy(gi => gi.Purchase_order_number)
                                                .Select(group => group.First())
                                                .Select(gi => gi.Purchase_order_number)
                                                .ToList();

                // Headers and items come from two helper calls that differ only in the fourth
                // argument, which is true for the items call. The third argument is false here,
                // where the sales order export passes true.
                var purchaseOrders = PeoplevoxApiHelper.GetPeoplevoxOrderData<PurchaseOrder, PurchaseOrders>(
                    PeoplevoxConnection,
                    uniquePurchaseOrderNos,
                    false,
                    false,
                    ApiCallDelay,
                    Progress,
                    Log
                );

                var purchaseOrderItems = PeoplevoxApiHelper.GetPeoplevoxOrderData<PurchaseOrderItem, List<PurchaseOrderItem>>(
                    PeoplevoxConnection,
                    uniquePurchaseOrderNos,
                    false,
                    true,
                    ApiCallDelay,
                    Progress,
                    Log
                );

                foreach (var purchaseOrder in purchaseOrders)
                {
                    // Items are joined to their order by exact purchase order number. An order
                    // with no matching items is left as it is.
                    if (purchaseOrderItems != null && purchaseOrderItems.Any(i => i.PurchaseOrderNumber.Equals(purchaseOrder.PurchaseOrderNumber)))
                    {
                        purchaseOrder.PurchaseOrderItems.AddRange(purchaseOrderItems.Where(i => i.PurchaseOrderNumber.Equals(purchaseOrder.PurchaseOrderNumber)));
                    }
                }

                foreach (var despatch in records)
                {
                    // Each goods-in record takes the first fetched order carrying its number. When
                    // none was returned, only a warning naming the goods-in reference is logged
                    // and no order is attached.
                    if (purchaseOrders != null && purchaseOrders.Any(po => po.PurchaseOrderNumber.Equals(despatch.Purchase_order_number)))
                    {
                        despatch.PurchaseOrder = purchaseOrders.Where(po => po.PurchaseOrderNumber.Equals(despatch.Purchase_order_number)).First();
                    }
                    else
                    {
                        Log.Warning($"Could not find purchase order, '{despatch.Purchase_order_number}', from despatch '{despatch.Goods_in_reference_number}'.");
                    }
                }
            }
        }

        protected override string Template()
        {
            return "Goods in summary";
        }
    }
}

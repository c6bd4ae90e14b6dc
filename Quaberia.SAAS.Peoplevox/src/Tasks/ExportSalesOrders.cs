/*
 * Exports sales orders from Peoplevox through the shared export base. Records are keyed internally
 * by sales order number and externally by the customer's purchase order reference. After the base
 * loads a page of orders, GetSubClasses fetches their line items in one order-data call and hangs
 * each item on its order by matching SalesOrderNumber. Two optional flags add further lookups:
 * item types matched onto each line by item code, and despatch records matched onto each order by
 * sales order number.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.Peoplevox.Enums;
using Quaberia.SAAS.Peoplevox.Helpers;
using Quaberia.SAAS.Peoplevox.Objects;
namespace Quaberia.SAAS.Peoplevox.Tasks
{
  [Serializable]
  [HelpLink("peoplevox/export-sales-orders.html")]
  [Task("Export Sales Orders", "Workflow")]
  public class ExportSalesOrders
    : PeoplevoxBaseExportRequest<SalesOrder, SalesOrders>
  {
    /// <summary>
    /// Both optional lookups start switched off, so by default only orders and their line items are
    /// fetched.
    /// </summary>
    public ExportSalesOrders()
      : base("sales_orders")
    {
      Name = "Export Sales Orders";
      ExportDespatchSummary = false;
      ExportItemTypes = false;
    }
    [Category("Data Settings")]
    [DisplayName("Export Despatch Summary")]
    [Description("Optionally export the related despatch summary for each sales order.")]
    public bool ExportDespatchSummary { get; set; }
    [Category("Data Settings")]
    [DisplayName("Export Item Types")]
    [Description("Optionally export the item type data associated with each inventory item.")]
    public bool ExportItemTypes { get; set; }
    protected override string GetExternalId(SalesOrder record)
    {
      return record.CustomerPurchaseOrderReferenceNumber;
    }
    protected override string GetInternalId(SalesOrder record)
    {
      return record.SalesOrderNumber;
    }
    /// <summary>
    /// Runs with the page's orders already loaded and fills their child lists in place, returning
    /// nothing. With an empty list every step is skipped, which also keeps records[0] further down
    /// from being read on an empty list.
    /// </summary>
    protected override void GetSubClasses(List<SalesOrder> records)
    {
      if (records.Count > 0) {
        // One call covers every order in the page: all sales order numbers are passed together, so
        // the items for all orders come back in a single collection.
        List<SalesOrderItem> salesOrderItems =
          PeoplevoxApiHelper.GetPeoplevoxOrderData<SalesOrderItem,
            List<SalesOrderItem>>(PeoplevoxConnection,
              records.Select(so => so.SalesOrderNumber).ToList<string>(), true, true,
              ApiCallDelay, Progress, Log);
        if (ExportItemTypes && salesOrderItems.Count > 0) {
          // Reduces the lines to distinct item codes, keeping the first line for each code; lines
          // with codes A, A, B give [A, B], so each item type is requested only once.
          List<string> list = (from i in salesOrderItems
                               group i by i.ItemCode
            into @group
                               select @group.First<SalesOrderItem>()).Select(i => i.ItemCode).ToList<string>();
          // The first code becomes the main clause and each further code an OR sub-clause, giving
          // ItemCode = A OR B. Reading list[0] is valid because the item list was checked
          // non-empty above.
          SearchClause searchClause = new SearchClause("ItemCode", false, OperatorEnum.AND,
            ComparisonEnum.Equals2, list[0]);
          for (int index = 1; index < list.Count; ++index) {
            SubSearchClause subSearchClause = new SubSearchClause("ItemCode", false,
              OperatorEnum.OR, ComparisonEnum.Equals2, list[index]);
            searchClause.SubSearchClauses.Add(subSearchClause);
          }
          ItemTypes peoplevoxSubClassData =
            PeoplevoxApiHelper.GetPeoplevoxSubClassData<ItemType, ItemTypes>(
              PeoplevoxConnection, null, 100,
              PeoplevoxApiHelper.ConvertSearchClausesToExportSettingString(
                new List<SearchClause>() {
                  searchClause
                }, null, new DateTime?(), null, null, false),
              "Item types", ApiCallDelay, Progress, Log, false);
          // Each line receives every returned item type with the same code, so several lines with
          // one code each get the matching item types.
          foreach (SalesOrderItem salesOrderItem in salesOrderItems)
            salesOrderItem.ItemTypes.AddRange(
              peoplevoxSubClassData
              .Where(it => it.ItemCode.Equals(salesOrderItem.ItemCode)));
        }
        using (List<SalesOrder>.Enumerator enumerator = records.GetEnumerator()) {
          while (enumerator.MoveNext()) {
            SalesOrder so = enumerator.Current;
            // An order with no matching line keeps its SalesOrderItems list unchanged; the Any
            // check only avoids an empty AddRange.
            if (salesOrderItems != null && salesOrderItems.Any<SalesOrderItem>(i =>
                  i.SalesOrderNumber.Equals(so.SalesOrderNumber)))
              so.SalesOrderItems.AddRange(salesOrderItems
                .Where(i => i.SalesOrderNumber.Equals(so.SalesOrderNumber)));
          }
        }
        if (ExportDespatchSummary) {
          // Built the same way as the item code clause, with one equality test per order number
          // joined by OR; three orders give SO1 OR SO2 OR SO3.
          SearchClause searchClause = new SearchClause("[Salesorder number]", false,
            OperatorEnum.AND, ComparisonEnum.Equals2, records[0].SalesOrderNumber);
          for (int index = 1; index < records.Count; ++index) {
            SubSearchClause subSearchClause = new SubSearchClause("[Salesorder number]",
              false, OperatorEnum.OR, ComparisonEnum.Equals2,
              records[index].SalesOrderNumber);
            searchClause.SubSearchClauses.Add(subSearchClause);
          }
          DespatchSummary peoplevoxSubClassData =
            PeoplevoxApiHelper.GetPeoplevoxSubClassData<Despatch, DespatchSummary>(
              PeoplevoxConnection, null, 100,
              PeoplevoxApiHelper.ConvertSearchClausesToExportSettingString(
                new List<SearchClause>() {
                  searchClause
                }, null, new DateTime?(), null, null, false),
              "Despatch summary", ApiCallDelay, Progress, Log, true);
          using (List<SalesOrder>.Enumerator enumerator = records.GetEnumerator()) {
            while (enumerator.MoveNext()) {
              SalesOrder order = enumerator.Current;
              // When no despatch result comes back, every order's DespatchSummary is left
              // untouched.
              if (peoplevoxSubClassData != null && peoplevoxSubClassData.Any<Despatch>(
                    d => d.Salesorder_number.Equals(order.SalesOrderNumber)))
                order.DespatchSummary.AddRange(
                  peoplevoxSubClassData
                  .Where(d => d.Salesorder_number.Equals(order.SalesOrderNumber)));
            }
          }
        }
      }
    }
    /// <summary>
    /// Names the Peoplevox template the base exports from.
    /// </summary>
    protected override string Template()
    {
      return "Sales orders";
    }
  }
}

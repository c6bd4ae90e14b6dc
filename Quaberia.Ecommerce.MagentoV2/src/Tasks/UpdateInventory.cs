/*
 * Sends stock item inventory updates to Magento through the shared upload task, which calls back
 * into these overrides for resources, the HTTP method and search criteria. A record with a SKU is
 * PUT to that product's stockItems resource. A record without one gets no update resource, so the
 * product search by SKU is left to locate it. The reply body is read as an id, which becomes the
 * record's unique_id and is stored in Truth with its external_id against the parent workflow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using RestSharp;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using static Quaberia.Core.RunTime;
using Quaberia.Ecommerce.MagentoV2.ApiClient;
using Quaberia.Ecommerce.MagentoV2.Objects;

namespace Quaberia.Ecommerce.MagentoV2.Tasks
{
  [Task("Update Inventory", "Workflow")]
  [HelpLink("magento-v2/import-inventory-updates.html")]
  public class UpdateInventory : BaseMagentoV2UploadTask<StockItem>
  {
    public UpdateInventory() : base("magento_update_inventory_success.xml", "magento_update_inventory_fail.xml")
    {
      Name = "Update Inventory";
    }

    protected override string RecordTypeName => "stock_item";

    protected override string GetFindResource(StockItem record)
    {
      return $"products/{record.product_id}";
    }

    protected override string GetUpdateResource(StockItem record)
    {
      //  If the SKU is not set on the StockItem, check the CustomValues for it
      string sku = record?.ProductSku;
      if (string.IsNullOrEmpty(sku))
      {
        // Falls back to the first custom value named exactly "sku"; a missing list or no match
        // leaves sku null.
        sku = record?.CustomValues?.OfType<CustomValue>().Where(t => t.Name == "sku")?.FirstOrDefault()?.Value;
        if (string.IsNullOrEmpty(sku))
        {
          //  We don't have a SKU to send this too. Fall through to the Search to try and find it
          //  using the Product ID.
          return null;
        }
      }

      // The SKU is escaped so characters such as '/' or spaces stay inside one path segment, e.g.
      // "A/B" becomes "A%2FB".
      return "products/" + Uri.EscapeDataString(sku) + "/stockItems/1";
    }

    protected override string GetSearchResource()
    {
      return "products";
    }

    protected override Method GetUpdateMethod()
    {
      return Method.Put;
    }

    protected internal override SearchCriteria GetSearchCriteria(StockItem record)
    {
      // The search matches on QuaberiaSku, not on ProductSku or the custom value used for the
      // update path.
      Filter skuCriteria = new Filter()
      {
        Field = new QuaberiaObject(QuaberiaObjectType.StaticValue, "sku"),
        Value = new QuaberiaObject(QuaberiaObjectType.StaticValue, record.QuaberiaSku),
        condition_type_enum = ConditionTypeEnum.Equal
      };

      return new SearchCriteria()
      {
        filter_groups = {
          new FilterGroup() {
            filters = new List<Filter>() { skuCriteria }
          }
        }
      };
    }

    protected override StockItem ProcessResponse(ref StockItem record, RestResponse<StockItem> response, ref bool rtnVal, string externalId)
    {
      string valString = "";
      // A quoted string body such as "\"42\"" has its quotes stripped to give 42; the length check
      // above 2 rejects an empty quoted string.
      if (response.Content != null && response.Content.Length > 2 && response.Content.StartsWith("\"") && response.Content.EndsWith("\""))
      {
        valString = response.Content.Substring(1, response.Content.Length - 2);
      }
      else
      {
        // Otherwise only a bare integer body is accepted; anything else, null included, leaves
        // valString empty and counts as a failure.
        if (int.TryParse(response.Content, out int val))
        {
          valString = $"{val}";
        }
      }

      if (!string.IsNullOrEmpty(valString))
      {
        record.unique_id = valString;

        Core.RunTime.Truth.InsertRecord(typeof(StockItem).FullName, valString, record.external_id, Parent.Id);

        rtnVal = true;
      }
      else
      {
        LogError(record, ApiClient.ParseErrorResponse(response), "Error");
        rtnVal = false;
      }

      return record;
    }
  }
}

/*
 * Posts status history comments onto Magento orders through the shared upload task.
 * PreValidateRecord first requires a parent order reference. When Prevent Reprocessing is on, it
 * also rejects an external_id already recorded against this workflow. GetFindResource addresses
 * the order by parent_id and GetSearchCriteria searches by increment_id. PreValidateUpdateRecord
 * then copies the found order's entity_id, and its status if needed, onto the record before the
 * comment is POSTed to that order's comments resource. Only a body of true counts as success, and
 * a successful record is stored in Truth.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using RestSharp;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using static Quaberia.Core.RunTime;
using Quaberia.Ecommerce.MagentoV2.ApiClient;
using Quaberia.Ecommerce.MagentoV2.Objects;

namespace Quaberia.Ecommerce.MagentoV2.Tasks
{
  [Task("Update Order Statuses", "Workflow")]
  [HelpLink("magento-v2/import-order-status-update.html")]
  public class UpdateOrderStatuses : BaseMagentoV2UploadTask<OrderStatusHistory>
  {
    #region Import Settings

    [Category("Import Settings")]
    [DisplayName("Prevent Reprocessing")]
    [Description("Prevent the same record being processed more than once.")]
    public bool PreventReprocessing { get; set; }

    #endregion

    protected override string RecordTypeName { get => "order"; }

    public UpdateOrderStatuses() : base("magento_update_order_statuses_success.xml", "magento_update_order_statuses_fail.xml")
    {
      Name = "Update Order Statuses";

      // Reprocessing protection is on unless it is switched off in the settings.
      PreventReprocessing = true;
    }

    protected override bool PreValidateRecord(OrderStatusHistory record)
    {
      bool valid = true;

      //  If the Parent_Id and Parent_Increment_Id values on the record are both null, it is unable to identify the parent order,
      //  so we need to log an error about it.
      if (!record.parent_id.HasValue && string.IsNullOrEmpty(record.parent_increment_id))
      {
        LogError(record, "A parent_id or parent_increment_id must be provided in the status history", "Pre-Validation");
        valid = false;
      }

      // Both checks run even when the first has failed, so each problem with the record is logged.
      if (PreventReprocessing)
      {
        // A record without an external_id can't be matched to an earlier run, so it skips this
        // check.
        if (!string.IsNullOrEmpty(record.external_id) && RunTime.Truth.RecordExistsWithExternalId(record, record.external_id, Parent.Id))
        {
          LogError(record, $"The record with external_id {record.external_id} has already been processed.", "Prevent Reprocessing");
          valid = false;
        }
      }

      return valid;
    }

    protected override OrderStatusHistory ProcessResponse(ref OrderStatusHistory record, RestResponse<OrderStatusHistory> response, ref bool rtnVal, string externalId)
    {
      // Only a body that parses as the boolean "true" counts as success.
      if (response.Content != null && bool.TryParse(response.Content, out bool val) && val)
      {
        rtnVal = true;

        // Stored with the same external_id and workflow id that PreValidateRecord passes to
        // RecordExistsWithExternalId, keyed by the parent_id that PreValidateUpdateRecord took
        // from the found order.
        RunTime.Truth.InsertRecord(record, record.parent_id.ToString(), record.external_id, Parent.Id);
      }
      else
      {
        LogError(record, ApiClient.ParseErrorResponse(response), "Error");
        rtnVal = false;
      }

      return record;
    }

    protected override bool? HasId(OrderStatusHistory record)
    {
      // Returns true or false by whether parent_id is set; never null.
      return record.parent_id.HasValue;
    }

    protected override string GetFindResource(OrderStatusHistory record)
    {
      return $"orders/{record.parent_id}";
    }

    protected override string GetUpdateResource(OrderStatusHistory record)
    {
      // Called with the order that was found, whose own entity_id is the id the endpoint expects.
      return $"orders/{record.parent_increment_id ?? record.entity_id?.ToString()}/comments";
    }

    protected override Method GetUpdateMethod()
    {
      return Method.Post;
    }

    protected internal override SearchCriteria GetSearchCriteria(OrderStatusHistory record)
    {
      Filter incrementIdFilter = new Filter()
      {
        Field = new QuaberiaObject(QuaberiaObjectType.StaticValue, "increment_id"),
        Value = new QuaberiaObject(QuaberiaObjectType.StaticValue, record.parent_increment_id),
        condition_type_enum = ConditionTypeEnum.Equal
      };

      return new SearchCriteria()
      {
        page_size = 1,
        filter_groups = {
          new FilterGroup() {
            filters = new List<Filter>() { incrementIdFilter }
          }
        }
      };
    }

    protected override string GetSearchResource()
    {
      return "orders";
    }

    protected override bool PreValidateUpdateRecord(OrderStatusHistory record, OrderStatusHistory existingRecord)
    {
      //  This is the searchable data, so use it
      record.entity_id = null;
      // Pointing parent_id and parent_increment_id at the found order's entity_id makes
      // GetUpdateResource build, for entity_id 123, "orders/123/comments".
      record.parent_id = existingRecord.entity_id;
      record.parent_increment_id = existingRecord.entity_id?.ToString();

      // A blank status takes the order's current status, so a status is still sent with the
      // comment.
      if (string.IsNullOrWhiteSpace(record.status))
      {
        record.status = existingRecord.status;

        if (RunTime.CanLog)
        {
          RunTime.ActiveWorkflow.Log.Debug("Using status '" + record.status + "' for order " + record.parent_increment_id + " as a status was not provided in the XML.");
        }
      }

      // Fails the update when the found order has no entity_id, since no comments resource could
      // then be addressed.
      return record.parent_id != null;
    }
  }
}

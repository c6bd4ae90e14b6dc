/*
 * Uploads items through the plain upload base class, sending the batch in one Items.Update call
 * and returning Xero's response without a post-upload step. GetFriendlyRecordId labels an item by
 * code, description or ID for messages.
 */
using System;
using System.Collections.Generic;
using Xero.Api.Core.Model.Types;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.Xero.Objects;

namespace Quaberia.SAAS.Xero
{
    /// <summary>
    /// Uploads list of items into Xero.
    /// </summary>
    [Serializable]
    [Task("Import Items", "Workflow")]
    [HelpLink("xero/import-items.html")]
    public class UpsertItems : BaseXeroUpload<XeroItem, global::Xero.Api.Core.Model.Item>
    {
        /// <inheritdoc />
        public UpsertItems()
            : base("items")
        {
            Name = "Import Items";
            PreventReprocessing = false;
        }

        /// <inheritdoc />
        protected override IEnumerable<global::Xero.Api.Core.Model.Item> UploadRecords(IEnumerable<global::Xero.Api.Core.Model.Item> items)
        {
            // Error summarising is off, so Xero returns per-item validation errors.
            XeroApi.Items.SummarizeErrors(false);

            return XeroApi.Items.Update(items);
        }

        /// <inheritdoc />
        protected override string GetFriendlyRecordId(XeroItem item)
        {
            // Tries code first, then description, then ID. For example, an item with no code and
            // description "Widget" gives "item with description Widget".
            return string.Format
            (
                "item with {0} {1}",
                !string.IsNullOrEmpty(item.Code) ? "code" : (!string.IsNullOrEmpty(item.Description) ? "description" : "ID"),
                !string.IsNullOrEmpty(item.Code) ? item.Code : (!string.IsNullOrEmpty(item.Description) ? item.Description : item.Id.ToString())
            );
        }
    }
}

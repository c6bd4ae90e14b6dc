/*
 * Task that exports Xero items as XeroItem objects. It derives straight from the generic download
 * base, so it has the Filter setting but no date options, and it writes to xero_export_items.xml
 * by default.
 */
using AutoMapper;
using System;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Xero.Extensions;
using Xero.Api.Common;
using Xero.Api.Core.Endpoints;
using Xero.Api.Core.Model;
using Xero.Api.Core.Response;
using XItem = Quaberia.SAAS.Xero.Objects.XeroItem;

namespace Quaberia.SAAS.Xero
{
    [Serializable]
    [Task("Export Items", "Workflow")]
    [HelpLink("xero/export-items.html")]
    public class DownloadItems : BaseXeroDownload<XItem, IItemsEndpoint, ItemsEndpoint, Item, ItemsResponse>
    {
        #region Constructors

        public DownloadItems() : base("items")
        {
            Name = "Export Items";
        }

        #endregion Constructors

        #region GetEndpoint

        /// <summary>
        /// Supplies the items endpoint, which the base passes to XeroApiHelper.GetData as a
        /// delegate.
        /// </summary>
        public override IXeroReadEndpoint<ItemsEndpoint, Item, ItemsResponse> GetEndpoint()
        {
            return XeroApi.Items;
        }

        #endregion GetEndpoint
    }
}

/*
 * Exports all items by requesting items/all with the items root and writing the result to
 * my_mobile_workers_export_items.xml; the item count becomes OutCount.
 */
using System;
using Quaberia.Core.Attributes;

namespace Quaberia.SAAS.MyMobileWorkers.Tasks
{
    [Serializable]
    [Task("Export Items", "Workflow")]
    [HelpLink("mymobileworkers/export-items.html")]
    public class DownloadItems : MyMobileWorkersDownloadBase
    {
        public DownloadItems() : base("items")
        {
            Name = "Export Items";
        }

        protected override int Count()
        {
            return MyMobileWorkersData.Items.Count;
        }

        protected override string Resource()
        {
            return "items/all";
        }

        protected override string Root()
        {
            return "items";
        }
    }
}

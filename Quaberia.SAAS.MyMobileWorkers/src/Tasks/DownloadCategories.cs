/*
 * Exports all categories by requesting categories/all with the categories root. It writes them to
 * my_mobile_workers_export_categories.xml and reports their count as OutCount.
 */
using System;
using Quaberia.Core.Attributes;

namespace Quaberia.SAAS.MyMobileWorkers.Tasks
{
    [Serializable]
    [Task("Export Categories", "Workflow")]
    [HelpLink("mymobileworkers/export-categories.html")]
    public class DownloadCategories : MyMobileWorkersDownloadBase
    {
        public DownloadCategories() : base("categories")
        {
            Name = "Export Categories";
        }

        protected override int Count()
        {
            return MyMobileWorkersData.Categories.Count;
        }

        protected override string Resource()
        {
            return "categories/all";
        }

        protected override string Root()
        {
            return "categories";
        }
    }
}

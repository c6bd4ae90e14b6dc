/*
 * Exports all routes from routes/route/all into my_mobile_workers_export_routes.xml; with no Root
 * override, the base empty root is passed.
 */
using System;
using Quaberia.Core.Attributes;

namespace Quaberia.SAAS.MyMobileWorkers.Tasks
{
    [Serializable]
    [Task("Export Routes", "Workflow")]
    [HelpLink("mymobileworkers/export-routes.html")]
    public class DownloadRoutes : MyMobileWorkersDownloadBase
    {
        public DownloadRoutes() : base("routes")
        {
            Name = "Export Routes";
        }

        protected override int Count()
        {
            return MyMobileWorkersData.Routes.Count;
        }

        protected override string Resource()
        {
            return "routes/route/all";
        }
    }
}

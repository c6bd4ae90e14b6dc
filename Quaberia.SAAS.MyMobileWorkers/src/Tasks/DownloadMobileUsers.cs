/*
 * Exports mobile users from the mobile_users resource into
 * my_mobile_workers_export_mobile_users.xml, counting them as OutCount.
 */
using System;
using Quaberia.Core.Attributes;

namespace Quaberia.SAAS.MyMobileWorkers.Tasks
{
    [Serializable]
    [Task("Export Mobile Users", "Workflow")]
    [HelpLink("mymobileworkers/export-mobile-users.html")]
    public class DownloadMobileUsers : MyMobileWorkersDownloadBase
    {
        public DownloadMobileUsers() : base("mobile_users")
        {
            Name = "Export Mobile Users";
        }

        protected override int Count()
        {
            return MyMobileWorkersData.MobileUsers.Count;
        }

        protected override string Resource()
        {
            return "mobile_users";
        }

        protected override string Root()
        {
            // The root drops the underscore, giving mobileusers, while the resource path and file
            // name keep it.
            return "mobile_users".Replace("_", "");
        }
    }
}

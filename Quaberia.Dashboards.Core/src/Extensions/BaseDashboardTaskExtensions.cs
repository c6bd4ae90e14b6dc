/*
 * Builds a page URL from two ids: the loop container in the active workflow whose children include
 * a task with this page's id, and the page itself. Returns null when there is no active workflow,
 * no task list or no such container.
 */
using System;
using System.Linq;
using Quaberia.Core;
using Quaberia.Dashboards.Core.Objects;

namespace Quaberia.Dashboards.Core.Extensions
{
    public static class BaseDashboardTaskExtensions
    {
        public static Uri GetUrl(this BaseDashboardTask page)
        {
            var dashboard = RunTime.ActiveWorkflow?.Tasks?.FirstOrDefault(t => t is DashboardLoopContainerTask container && container.Tasks.Any(p => p.Id == page.Id));
            if (dashboard != null)
            {
                return new Uri($"https://dashboard-tv.example/{dashboard.Id}/{page.Id}");
            }

            return null;
        }
    }
}

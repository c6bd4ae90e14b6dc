/*
 * Wraps a workflow that represents a dashboard: a single loop container task whose child tasks are
 * the pages. The constructor fills an empty workflow with a new container. Every read of Workflow
 * and every edit first checks that shape and throws NotSupportedException otherwise. The check
 * also sets the container to server HTML rendering. Pages are added, removed and reordered in the
 * container's task list, page-wide settings are pushed to all pages, and URLs for the dashboard
 * and for page navigation are built from task ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Core;
using Quaberia.Dashboards.Common.Models;
using Quaberia.Dashboards.Core.Extensions;

namespace Quaberia.Dashboards.Core.Objects
{
    public class DashboardWorkflowBuilder
    {
        private Workflow _workflow;
        /// <summary>
        /// Both get and set validate. If the workflow is later changed into another shape, every
        /// member that goes through this property throws.
        /// </summary>
        public Workflow Workflow
        {
            get
            {
                EnsureValidTasks(_workflow);
                return _workflow;
            }
            private set
            {
                EnsureValidTasks(value);
                _workflow = value;
            }
        }

        public List<BaseDashboardTask> Pages
        {
            // The getter returns a new list, so adding to it does not change the workflow; the
            // setter replaces the container's list. Non-page children would come out as null, but
            // the Workflow getter rejects them first.
            get { return ((DashboardLoopContainerTask) Workflow.Tasks[0]).Tasks.Select(t => t as BaseDashboardTask).ToList(); }
            set { ((DashboardLoopContainerTask) Workflow.Tasks[0]).Tasks = value.Select(t => t as Task).ToList(); }
        }

        public DashboardWorkflowBuilder(Workflow workflow)
        {
            if (workflow == null)
            {
                throw new ArgumentException("Workflow cannot be null");
            }

            // A null or empty task list gets a fresh server-rendered container, so a new dashboard
            // passes validation. A non-empty list is kept as is and must already have the
            // dashboard shape, or the Workflow setter throws.
            if (workflow.Tasks == null || workflow.Tasks.Count == 0)
            {
                workflow.Tasks = new List<Task>
                {
                    new DashboardLoopContainerTask
                    {
                        HtmlRendering = HtmlRenderingEnum.Server
                    }
                };
            }

            Workflow = workflow;
        }

        public void AddPage(Task page)
        {
            if (page is not BaseDashboardTask dashboardTask)
            {
                throw new NotSupportedException($"Can't add a {page.GetType().FullName} task to a dashboard workflow");
            }

            EnsureValidTasks(_workflow);
            // Each added page is set to server rendering, like the container.
            dashboardTask.HtmlRendering = HtmlRenderingEnum.Server;
            ((DashboardLoopContainerTask) Workflow.Tasks[0]).Tasks.Add(dashboardTask);
        }

        public void RemovePage(BaseDashboardTask page)
        {
            EnsureValidTasks(_workflow);
            ((DashboardLoopContainerTask) Workflow.Tasks[0]).Tasks.Remove(page);
        }

        /// <summary>
        /// Both indexes must be valid, and newIndex counts positions after the removal. For
        /// example, moving 0 to 2 in [A,B,C] gives [B,C,A].
        /// </summary>
        public void MovePage(int oldIndex, int newIndex)
        {
            EnsureValidTasks(_workflow);

            var items = ((DashboardLoopContainerTask) Workflow.Tasks[0]).Tasks;
            Task item = items[oldIndex];
            items.RemoveAt(oldIndex);
            items.Insert(newIndex, item);
        }

        public string GetDashboardId()
        {
            return ((DashboardLoopContainerTask) Workflow.Tasks[0]).Id;
        }

        public Uri GetDashboardUrl()
        {
            // Uses only the container id; page URLs come from GetUrl instead.
            return new Uri("https://dashboard-tv.example/" + GetDashboardId());
        }

        public Uri GetLinkToDeviceUrl()
        {
            return new Uri("https://dashboard-tv.example/link/" + GetDashboardId());
        }

        public Uri GetFirstPageUrl()
        {
            // Disabled pages are skipped. GetUrl looks the page up in the active workflow, not
            // this builder's, and yields null if it is not found there.
            if (Pages.Count > 0)
            {
                BaseDashboardTask firstEnabledPage = Pages.FirstOrDefault(p => p.Enabled);

                if (firstEnabledPage != null)
                {
                    return firstEnabledPage.GetUrl();
                }
            }

            return null;
        }

        public Uri GetPreviousPageUrl(Uri currentPageUrl)
        {
            return GetNextPage(currentPageUrl, forwardDirection: false);
        }

        public Uri GetNextPageUrl(Uri currentPageUrl)
        {
            return GetNextPage(currentPageUrl, forwardDirection: true);
        }

        private Uri GetNextPage(Uri currentPageUrl, bool forwardDirection)
        {
            List<BaseDashboardTask> pages = Pages;
            if (pages.Count > 0)
            {
                // The page id is the last path segment, e.g. /d/p7 gives p7. A trailing slash
                // gives an empty id, which matches no page and so leads to the first page.
                string currentPageId = currentPageUrl.AbsolutePath.Split('/').Last();

                BaseDashboardTask currentPage = pages.FirstOrDefault(p => p.Id == currentPageId);
                if (currentPage != null)
                {
                    int index = pages.IndexOf(currentPage);

                    // At most pages.Count steps, wrapping at either end, so the current page is
                    // reached last and is returned if it is the only enabled one. For example,
                    // with [A,B,C], C current and moving forward, the index goes 3, wraps to 0,
                    // and returns A.
                    for (int i = 0; i < pages.Count; i++)
                    {
                        if (forwardDirection)
                        {
                            index++;
                        }
                        else
                        {
                            index--;
                        }

                        if (index >= pages.Count)
                        {
                            index = 0;
                        }
                        else if (index < 0)
                        {
                            index = Pages.Count - 1;
                        }

                        if (pages[index].Enabled)
                        {
                            return pages[index].GetUrl();
                        }
                    }

                    // Reached when no page, including the current one, is enabled.
                    return null;
                }
                else
                {
                    // An unknown current page restarts at the first enabled page.
                    return GetFirstPageUrl();
                }
            }

            return null;
        }

        /// <summary>
        /// This and the two setters below apply one value to every page's settings. They return
        /// true only if at least one page had a different value.
        /// </summary>
        public bool SetStyle(StyleEnum style)
        {
            EnsureValidTasks(_workflow);

            bool modified = false;

            foreach (var page in Pages)
            {
                if (page.DashboardSettings.Style != style)
                {
                    page.DashboardSettings.Style = style;
                    modified = true;
                }
            }

            return modified;
        }

        public bool SetYearStartMonth(MonthEnum month)
        {
            EnsureValidTasks(_workflow);

            bool modified = false;

            foreach (var page in Pages)
            {
                if (page.DashboardSettings.YearStartMonth != month)
                {
                    page.DashboardSettings.YearStartMonth = month;
                    modified = true;
                }
            }

            return modified;
        }

        public bool SetDisplayMode(DisplayEnum display)
        {
            EnsureValidTasks(_workflow);

            bool modified = false;

            foreach (var page in Pages)
            {
                if (page.DashboardSettings.Display != display)
                {
                    page.DashboardSettings.Display = display;
                    modified = true;
                }
            }

            return modified;
        }

        public bool Validate()
        {
            // Returns false instead of throwing. When the shape is valid, it still sets server
            // rendering on the container.
            return ValidateTasks(_workflow);
        }

        private bool ValidateTasks(Workflow workflow)
        {
            bool valid = false;

            // Valid means exactly one task, a loop container whose children are all dashboard
            // pages. A container with no pages is valid.
            if (workflow.Tasks != null &&
                workflow.Tasks.Count() == 1 &&
                workflow.Tasks[0] is DashboardLoopContainerTask &&
                ((workflow.Tasks[0] as DashboardLoopContainerTask).Tasks.All(t => t is BaseDashboardTask)))
            {   // Workflow only contains 1 loop container task.
                // Loop container task only contains dashboard page tasks.
                valid = true;
            }

            // The check is not read-only: every successful validation sets the container to server
            // rendering.
            if (valid)
            {
                (workflow.Tasks[0] as DashboardLoopContainerTask).HtmlRendering = HtmlRenderingEnum.Server;
            }

            return valid;
        }

        private void EnsureValidTasks(Workflow workflow)
        {
            if (!ValidateTasks(workflow))
            {
                throw new NotSupportedException("The workflow does not consist of the expected tasks for a dashboard.");
            }
        }
    }
}

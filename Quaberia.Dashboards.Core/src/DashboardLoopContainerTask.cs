/*
 * A container task that runs its child tasks as a multi-page dashboard. Before the run it copies
 * its HtmlRendering mode into every BaseDashboardTask child. Under local rendering it also links
 * the enabled dashboard pages in a cycle through NextPage. After a successful run under server
 * rendering, it collects each enabled child's DashboardPage into a numbered Dashboard and uploads
 * it through the API client, along with the license serial number. An exception or a failed upload
 * sets LastResult to Fail.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Serializers;
using Quaberia.Dashboards.Common.Models;
using Quaberia.Dashboards.Core.Objects;

namespace Quaberia.Dashboards.Core
{
    [Serializable]
    [SystemAttribute("Other", "Quaberia")]
    [Task("Dashboard Loop", "Workflow")]
    public class DashboardLoopContainerTask : Task, IRepeater
    {
        /// <summary>
        /// Child tasks are serialized as "Task" items through TaskSerializer.
        /// </summary>
        [Browsable(false)]
        [XmlArrayItem("Task", typeof(TaskSerializer))]
        public List<Task> Tasks { get; set; }

        [Browsable(false)]
        public HtmlRenderingEnum HtmlRendering { get; set; }

        public DashboardLoopContainerTask()
        {
            Name = "Dashboard Loop";

            this.Tasks = new List<Task>();

            this.HtmlRendering = HtmlRenderingEnum.Local;
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            QuaberiaObject output = new QuaberiaObject();

            try
            {
                // This has to happen before Tasks.Run, because each child checks HtmlRendering in
                // GenerateDashboard to decide whether to render.
                this.Tasks.ForEach(t =>
                {
                    if (t is BaseDashboardTask)
                    {
                        (t as BaseDashboardTask).HtmlRendering = this.HtmlRendering;
                    }
                });

                // Pages are linked only for local rendering; under server rendering no NextPage
                // values are set here.
                if (this.HtmlRendering == HtmlRenderingEnum.Local)
                {
                    this.SetNextPageProperties();
                }

                this.LastResult = this.Tasks.Run(this.Parent, progress, log, input, this.ChildTasksCanResume());

                // If nothing went wrong but the result was 'Unknown', change this to a success
                if (this.LastResult == ResultCode.Unknown)
                {
                    this.LastResult = ResultCode.Success;
                }

                // Server-side rendering means that we need to upload the Dashboard object
                if (this.LastResult.Success()
                    && this.HtmlRendering == HtmlRenderingEnum.Server)
                {
                    // The upload is attempted only after a successful run; a failed upload turns
                    // the result into Fail, but the output is still returned.
                    if (!this.UploadDashboard())
                    {
                        this.LastResult = ResultCode.Fail;
                    }
                }

                // If an exception is thrown, this line is skipped and the empty object created
                // above is returned.
                output = this.Parent.LastOutput;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                this.LastResult = ResultCode.Fail;
            }

            // Completes progress on both the success path and the exception path.
            progress.Complete();

            return output;
        }

        /// <summary>
        /// Walks the enabled dashboard tasks in list order and points each one at the next one's
        /// output file, wrapping the last back to the first. For example, enabled A, B and C give
        /// A→B, B→C and C→A, and a single enabled task links to itself. Disabled tasks and tasks
        /// that are not dashboard tasks are skipped.
        /// </summary>
        private void SetNextPageProperties()
        {
            BaseDashboardTask firstEnabledTask = null;
            BaseDashboardTask lastEnabledTask = null;

            // Find the first and last enabled tasks
            foreach (Task task in this.Tasks)
            {
                if (task.Enabled)
                {
                    BaseDashboardTask dashboardTask = task as BaseDashboardTask;
                    if (dashboardTask != null)
                    {
                        if (firstEnabledTask == null)
                        {
                            firstEnabledTask = dashboardTask;
                        }

                        if (lastEnabledTask != null)
                        {
                            // Only the file name is kept, so the link is relative to the page's
                            // own folder.
                            lastEnabledTask.NextPage = Path.GetFileName(dashboardTask.OutputFile);
                        }

                        lastEnabledTask = dashboardTask;
                    }
                }
            }

            if (lastEnabledTask != null
                && firstEnabledTask != null)
            {
                lastEnabledTask.NextPage = Path.GetFileName(firstEnabledTask.OutputFile);
            }
        }

        private bool UploadDashboard()
        {
            // The serial number of the license read from the license file is sent as the
            // dashboard's LicenseKey.
            Belrezo.Licensing.Objects.License license = Belrezo.Licensing.Helpers.LicenseHelper.ReadLicense(Belrezo.Licensing.Manager.LicenseFile);

            Dashboard dashboard = new Dashboard()
            {
                Id = this.Id,
                LicenseKey = license.SerialNumber,
                Pages = new List<DashboardPage>()
            };
            // Page numbers start at 1 and count only enabled dashboard tasks, in the same order as
            // Tasks.
            int index = 1;
            foreach (Task task in this.Tasks)
            {
                if (task.Enabled)
                {
                    BaseDashboardTask dashboardTask = task as BaseDashboardTask;
                    if (dashboardTask != null)
                    {
                        // Uses the DashboardPage that PopulateDashboardPage built during the
                        // child's run.
                        dashboardTask.DashboardPage.PageNumber = index;
                        dashboard.Pages.Add(dashboardTask.DashboardPage);

                        ++index;
                    }
                }
            }

            // Upload the dashboard object
            try
            {
                // Any exception from the upload is logged and reported as false rather than
                // thrown.
                Api.DashboardApiClient.UploadDashboard(dashboard);
                return true;
            }
            catch (Exception ex)
            {
                this.Parent.Log.Error("Failed to upload the dashboard", ex);
                return false;
            }
        }
    }
}

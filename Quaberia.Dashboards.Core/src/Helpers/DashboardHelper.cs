/*
 * Deletes a dashboard from the web server given a workflow file path, and builds a user agent
 * string. The delete loads the workflow, logging to the active workflow's log when possible and to
 * a null log otherwise. It reads the dashboard id through DashboardWorkflowBuilder and calls the
 * API client. Each stage returns false with its own message instead of throwing.
 */
using System;
using System.Reflection;
using Quaberia.Core;
using Quaberia.Dashboards.Core.Api;

namespace Quaberia.Dashboards.Core.Helpers
{
    public static class DashboardHelper
    {
        public static (bool success, string error) DeleteDashboardFromServer(string path)
        {
            var load = RunTime.LoadWorkflow(path, RunTime.CanLog ? RunTime.ActiveWorkflow.Log : new Quaberia.Core.Log.NullLog());

            if (load.Success)
            {
                string dashboardId;

                try
                {
                    // The builder throws if the loaded workflow is not shaped as a dashboard,
                    // which is reported as a load error.
                    var builder = new Objects.DashboardWorkflowBuilder(load.Workflow);
                    dashboardId = builder.GetDashboardId();
                }
                catch (Exception ex)
                {
                    return (success: false, error: $"Unable to load the dashboard: {ex.Message}");
                }

                try
                {
                    DashboardApiClient.DeleteDashboard(dashboardId);

                    return (success: true, error: string.Empty);
                }
                catch (Exception ex)
                {
                    return (success: false, error: $"Failed to remove the dashboard from the web server: {ex.Message}");
                }
            }
            else
            {
                return (success: false, error: $"Unable to read the dashboard file: {load.Error}");
            }
        }

        public static string GetUserAgentString()
        {
            // The version is taken from the executing assembly, that is, the one holding this
            // code.
            Version appVersion = Assembly.GetExecutingAssembly().GetName().Version;

            return $"{"QuaberiaAutomate"} v{appVersion}";
        }
    }
}

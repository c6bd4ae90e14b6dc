using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Quaberia.Core;
using Quaberia.Core.Log;

namespace Quaberia.UI.Panels
{
    /// <summary>
    /// The run history of a workflow or dashboard: one row per run, newest first, with its result.
    /// </summary>
    public class JobPanel : UserControl
    {
        private readonly DataGridView _dgvJobs = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };

        public JobPanel(IContainer container)
        {
            container?.Add(this);
            _dgvJobs.Columns.Add("Job", "Job");
            _dgvJobs.Columns.Add("Started", "Started");
            _dgvJobs.Columns.Add("Finished", "Finished");
            _dgvJobs.Columns.Add("Result", "Result");
            Controls.Add(_dgvJobs);
        }

        public LogService Log { get; set; }

        public ReportingService Reporting { get; set; }

        /// <summary>
        /// What the history is of, e.g. "Dashboard"; shown when it has no runs.
        /// </summary>
        public string WorkflowTypeName { get; set; }

        public void RefreshReportData(Workflow workflow)
        {
            _dgvJobs.Rows.Clear();
            var jobs = Reporting == null || workflow == null ? Enumerable.Empty<Quaberia.Core.Database.Job>() : Reporting.GetJobPageForWorkflow(workflow.Id, 1, -1).OrderByDescending(j => j.StartDate);
            foreach (var job in jobs)
            {
                _dgvJobs.Rows.Add(job.Id, job.StartDate, job.EndDate, job.Result);
            }
            if (_dgvJobs.Rows.Count == 0)
            {
                _dgvJobs.Rows.Add(string.Empty, string.Format("The {0} has not run yet", (WorkflowTypeName ?? "workflow").ToLower()), string.Empty, string.Empty);
            }
        }
    }
}

/*
 * Edits a dashboard workflow in a tabbed user control: the Dashboard tab arranges page tiles, the
 * Page tab edits one page's elements and data connection, the Preview tab shows the rendered
 * dashboard in an embedded WebView2 browser, and the History tab lists past runs. Assigning
 * Workflow wraps it in a DashboardWorkflowBuilder and rebuilds the UI through LoadDashboard. The
 * builder's Pages list is the model that the page tiles, the cmbPage dropdown and
 * _currentPageIndex all follow by position. Element edits live in the editor controls on the Page
 * tab and are copied back into the open page by StoreCurrentPageChanges whenever CurrentPage
 * changes or Workflow is read. GetTaskLibraryControl must have been called before a tab switch or
 * page load, because both call into _dashboardLibrary.
 */
#region

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Quaberia.Authentication.Core;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Log;
using Quaberia.Core.Objects;
using Quaberia.Dashboards.Common.Models;
using Quaberia.Dashboards.Core;
using Quaberia.Dashboards.Core.Extensions;
using Quaberia.Dashboards.Core.Helpers;
using Quaberia.Dashboards.Core.Objects;
using Quaberia.Dashboards.Core.UI;
using Quaberia.UI.Interface;
using Quaberia.UI.Properties;

#endregion

namespace Quaberia.UI.Panels
{
    public partial class DashboardEditor : UserControl, IWorkflowEditor
    {
        /// <summary>
        /// The page open on the Page tab, looked up from _currentPageIndex on every read rather
        /// than cached, so moving or deleting pages only needs the index kept correct.
        /// </summary>
        private BaseDashboardTask CurrentPage
        {
            get
            {
                var pages = _dashboardBuilder.Pages;
                // Any index outside 0..Count-1 gives null; with 3 pages, both -1 and 3 give null.
                return _currentPageIndex >= 0 && _currentPageIndex <= pages.Count - 1
                    ? pages[_currentPageIndex]
                    : null;
            }
            set
            {
                // Has to run while the index still points at the old page; changing the index
                // first would write the old page's editors into the new page.
                StoreCurrentPageChanges();

                // A page that is not in the builder gets IndexOf -1, which reads back as null.
                _currentPageIndex = value != null
                    ? _dashboardBuilder.Pages.IndexOf(value)
                    : -1;

                // Rebuilds the Page tab from the newly selected page.
                LoadPage();
            }
        }

        /// <summary>
        /// -1 means no page is open on the Page tab.
        /// </summary>
        private int _currentPageIndex = -1;
        private DashboardWorkflowBuilder _dashboardBuilder;
        private DashboardLibrary _dashboardLibrary;

        /// <summary>
        /// Upper bound on elements per page; only used as the second number in the element count
        /// label.
        /// </summary>
        private readonly int MaxElements = LayoutHelper.GetMaxElements();
        private bool _runtimeMode;
        /// <summary>
        /// Grid shape currently applied to dashboardElementPanel. It is compared with the layout
        /// wanted for an element count, so SetLayout runs only when the rows or columns have to
        /// change.
        /// </summary>
        private LayoutEnum _currentPageUiLayout;
        /// <summary>
        /// Set by ShowPreview to the path of the requested preview URL and cleared to null by
        /// btnLinkToDevice_Click.
        /// </summary>
        private string _expectedPreviewPath;
        /// <summary>
        /// Element counter text; for example, arguments 3 and 6 give "3 / 6 Elements".
        /// </summary>
        private const string ElementCountFormat = "{0} / {1} Elements";

        /// <summary>
        /// InitializeComponent creates the history panel with Log and Reporting set to null, so
        /// they are filled in here straight after it.
        /// </summary>
        public DashboardEditor(LogService log, ReportingService reporting)
        {
            InitializeComponent();
            historyPanel.Log = log;
            historyPanel.Reporting = reporting;
        }

        #region Public Properties

        /// <summary>
        /// Reading flushes the open page's editors into its settings first, so a caller that saves
        /// the workflow gets the latest element order and content.
        /// </summary>
        public Workflow Workflow
        {
            get
            {
                StoreCurrentPageChanges();
                return _dashboardBuilder.Workflow;
            }
            set
            {
                // A new builder replaces the old one, so every index and tile from the previous
                // workflow is stale until LoadDashboard rebuilds them.
                _dashboardBuilder = new DashboardWorkflowBuilder(value);
                LoadDashboard();
                // Reset after LoadDashboard because setting the style, display mode and year start
                // combo boxes there fires their change handlers, which can set IsModified even
                // though the user has edited nothing.
                IsModified = false;
            }
        }

        public bool IsModified { get; set; }
        public string TypeName => "dashboard";
        public string RunOperationName => "Refresh";
        public Bitmap NewIcon => Resources.dashboard_new;
        public Bitmap RunIcon => Resources.dashboard_control_refresh;
        public Bitmap StopIcon => Resources.dashboard_control_stop;
        public bool AllowSaveAsTemplate => false;

        #endregion

        /// <summary>
        /// CoreWebView2 stays null until EnsureCoreWebView2Async completes, so the user agent can
        /// only be set after both awaits. The environment uses the application's WebView2 cache
        /// directory.
        /// </summary>
        private async void DashboardEditor_Load(object sender, EventArgs e)
        {
            var env = await CoreWebView2Environment.CreateAsync(null, RunTime.WebView2CacheDirectory);
            await previewBrowser.EnsureCoreWebView2Async(env);

            // Use a normal User Agent string to avoid the browser being identified as a bot.
            previewBrowser.CoreWebView2.Settings.UserAgent = DashboardHelper.GetUserAgentString();
        }

        #region Public Methods

        /// <summary>
        /// Rebuilds the Dashboard tab from the current builder. The index is reset directly instead
        /// of through the CurrentPage setter, because the setter would first copy the old page's
        /// editors into whatever page sits at that index in the new builder.
        /// </summary>
        public void LoadDashboard()
        {
            dashboardPagesPanel.Controls.Clear();
            cmbPage.Items.Clear();
            _currentPageIndex = -1;

            // Only Manage access to the Dashboards area enables the editing controls; other users
            // can browse pages but cannot change them.
            var enabled = RunTime.UserManager.AreaAccess("Dashboards") == AccessLevel.Manage;

            dashboardPagesPanel.Enabled = enabled;
            dashboardToolStrip.Enabled = enabled;
            btnContextMovePageUp.Enabled = enabled;
            btnContextMovePageDown.Enabled = enabled;
            btnContextCopyPage.Enabled = enabled;
            btnContextDeletePage.Enabled = enabled;

            dashboardElementPanel.Enabled = enabled;
            lblConnection.Enabled = enabled;
            cmbConnection.Enabled = enabled;

            // DisplayPage appends a tile and a dropdown entry for each page in builder order, so
            // tile index, dropdown index and builder index line up.
            var pages = _dashboardBuilder.Pages;
            foreach (var page in pages) DisplayPage(page);

            // Style, display mode and year start are dashboard-wide, so they are read from the
            // first page. An empty dashboard falls back to Dark, Grid and January. Setting
            // SelectedItem fires the combo handlers, which push these values back into the
            // builder.
            if (pages.Count > 0)
            {
                cmbStyle.SelectedItem = pages[0].DashboardSettings.Style.ToString();
                cmbDisplayMode.SelectedItem = pages[0].DashboardSettings.Display.ToString();
                cmbYearStartMonth.SelectedItem = pages[0].DashboardSettings.YearStartMonth.ToString();
                lblDashboardPanelInstruction.Visible = false;
            }
            else
            {
                cmbStyle.SelectedItem = StyleEnum.Dark.ToString();
                cmbDisplayMode.SelectedItem = DisplayEnum.Grid.ToString();
                cmbYearStartMonth.SelectedItem = MonthEnum.January.ToString();
                lblDashboardPanelInstruction.Visible = true;
            }
            
            // Clearing CurrentPage empties the element panel and connection list; with the index
            // already at -1, nothing is stored.
            tabControl.SelectTab("dashboardTab");
            CurrentPage = null;

            // Reading Workflow here also calls StoreCurrentPageChanges, which does nothing because
            // no page is open.
            historyPanel.RefreshReportData(Workflow);
        }

        /// <summary>
        /// Locks page editing while the workflow runs and unlocks it afterwards. Controls tied to
        /// editing also need Manage access. The connection box additionally needs the open page to
        /// have a ConnectionPointer property.
        /// </summary>
        public void SetWorkflowRunningState(bool running)
        {
            var enabled = RunTime.UserManager.AreaAccess("Dashboards") == AccessLevel.Manage;

            dashboardPagesPanel.Enabled = !running && enabled;

            // These buttons depend only on the running state; dashboardToolStrip, which holds
            // them, is disabled by LoadDashboard for users without Manage access.
            btnMovePageUp.Enabled = !running;
            btnMovePageDown.Enabled = !running;
            btnCopyPage.Enabled = !running;
            btnDeletePage.Enabled = !running;

            cmbStyle.Enabled = !running;
            var connectionProperty = CurrentPage != null ? GetConnectionPointerProperty(CurrentPage.GetType()) : null;
            cmbConnection.Enabled = !running && enabled && connectionProperty != null;

            dashboardElementPanel.Enabled = !running && enabled;

            foreach (DashboardPageControl pageControl in dashboardPagesPanel.Controls)
            {
                pageControl.StatusIconVisible = running;
                if (!running)
                {
                    // Don't refresh thumbnails with every notification, for best performance only refresh them
                    // when running is complete
                    pageControl.RefreshThumbnail();
                }
            }

            if (!running)
            {
                // When the workflow has finished running, refresh the history panel so the
                // success / failure for the latest run is displayed
                historyPanel.RefreshReportData(Workflow);
            }
        }

        /// <summary>
        /// Runtime mode blocks copying and deleting pages here, and blocks page drag and drop
        /// through the _runtimeMode checks in the drag handlers and in CopyPage and DeletePage.
        /// SetWorkflowRunningState writes the same two buttons, so whichever of the two runs last
        /// decides their state.
        /// </summary>
        public void SetRuntimeMode(bool runtimeMode)
        {
            _runtimeMode = runtimeMode;

            btnCopyPage.Enabled = !runtimeMode;
            btnDeletePage.Enabled = !runtimeMode;
        }

        #endregion

        #region Action Handlers

        /// <summary>
        /// A new library is created on every call and kept, and the tab switch and page load code
        /// talks to the most recent instance.
        /// </summary>
        public ITaskLibrary GetTaskLibraryControl()
        {
            _dashboardLibrary = new DashboardLibrary();
            return _dashboardLibrary;
        }

        /// <summary>
        /// Adds pages to the dashboard. The license check counts existing tasks plus all incoming
        /// ones, so a batch that would pass the limit is refused as a whole before anything is
        /// added.
        /// </summary>
        public void AddTasks(List<Task> tasks)
        {
            if (_dashboardBuilder.Workflow.Tasks.CountTasks() + tasks.CountTasks() > RunTime.MaximumTasks)
            {
                MessageBox.Show(ParentForm,
                    "You have reached the maximum number of Tasks that you can add to a Workflow with your current license.\r\n\r\nPlease contact your vendor to obtain an upgrade.",
                    @"Quaberia Workflow", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            try
            {
                // Pages are added one at a time, so if an exception is thrown partway through, the
                // pages added before it remain in the builder and on screen.
                foreach (var task in tasks)
                {
                    _dashboardBuilder.AddPage(task);
                    DisplayPage(task);
                    IsModified = true;
                }

                // Reapplies the dashboard-wide style and year start so the new pages pick up the
                // current settings. Enum.Parse depends on the combo text matching the enum names
                // exactly, for example "Dark" becomes StyleEnum.Dark.
                _dashboardBuilder.SetStyle((StyleEnum)Enum.Parse(typeof(StyleEnum), cmbStyle.SelectedItem.ToString()));
                _dashboardBuilder.SetYearStartMonth((MonthEnum)Enum.Parse(typeof(MonthEnum), cmbYearStartMonth.SelectedItem.ToString()));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ParentForm, ex.Message, @"Quaberia Workflow", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Acts on the library node's Tag. A TaskInfo creates a new page task by reflection from
        /// its assembly and type names and names it after the node text. A DashboardElementInfo
        /// adds an element to the open page. Any other Tag is ignored.
        /// </summary>
        public void AddItemFromTaskLibrary(TreeNode selectedNode, object additionalData)
        {
            if (selectedNode.Tag is TaskInfo ti)
            {
                // Create the Task based on the Task Info data
                Task task = (Task)Activator.CreateInstance(ti.AssemblyName, ti.TypeName).Unwrap();
                task.Name = selectedNode.Text;
                AddTasks(new List<Task> { task });
            }
            else if (selectedNode.Tag is DashboardElementInfo dashboardElement)
            {
                AddNewElement(dashboardElement);
            }
        }

        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // When switching between the different tabs on the editor, update
            // the Task Library to display the appropriate items
            if (tabControl.SelectedTab.Name == "dashboardTab")
            {
                // The Dashboard tab shows pages in the library; the Page tab shows the elements
                // allowed for the open page.
                _dashboardLibrary.Enabled = true;
                _dashboardLibrary.ShowPages();
            }
            else if (tabControl.SelectedTab.Name == "pageTab")
            {
                _dashboardLibrary.Enabled = true;

                // Opening the Page tab with no page open selects the first page. The CurrentPage
                // setter reaches ShowElementsForPage through LoadPage, which is why the library is
                // refreshed only in the else branch. With no pages at all, ShowElementsForPage
                // receives null.
                if (CurrentPage == null && _dashboardBuilder.Pages.Count > 0)
                {
                    CurrentPage = _dashboardBuilder.Pages[0];
                }
                else
                {
                    _dashboardLibrary.ShowElementsForPage(CurrentPage);
                }
            }
            else if (tabControl.SelectedTab.Name == "previewTab")
            {
                // The library is disabled on the Preview and History tabs. Every visit to the
                // Preview tab reloads the preview from the first page.
                _dashboardLibrary.Enabled = false;
                RefreshPreview();
            }
            else if (tabControl.SelectedTab.Name == "historyTab")
            {
                _dashboardLibrary.Enabled = false;
            }
        }

        /// <summary>
        /// The toolbar buttons and the context menu items share the same helpers, and these act
        /// only on the tile that GetSelectedPageControl finds.
        /// </summary>
        private void btnMovePageUp_Click(object sender, EventArgs e)
        {
            MoveSelectedPageUp();
        }

        private void btnMovePageDown_Click(object sender, EventArgs e)
        {
            MoveSelectedPageDown();
        }

        private void btnCopyPage_Click(object sender, EventArgs e)
        {
            CopyPage();
        }

        private void btnDeletePage_Click(object sender, EventArgs e)
        {
            DeletePage();
        }

        /// <summary>
        /// Help opens only when a tile is selected and focused; ShowPageHelp does nothing if the
        /// page type has no help link.
        /// </summary>
        private void btnSelectedPageHelp_Click(object sender, EventArgs e)
        {
            var page = GetSelectedPageControl();
            if (page != null)
                ShowPageHelp(page.Page);
        }

        /// <summary>
        /// The builder's setter reports whether the value changed, so choosing the style that is
        /// already set does not mark the dashboard modified. The null check covers selections made
        /// before any Workflow has been assigned.
        /// </summary>
        private void cmbStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_dashboardBuilder != null && _dashboardBuilder.SetStyle((StyleEnum)Enum.Parse(typeof(StyleEnum), cmbStyle.SelectedItem.ToString())))
            {
                IsModified = true;
            }
        }

        /// <summary>
        /// Same pattern as the style box, for the month that yearly figures start from.
        /// </summary>
        private void cmbYearStartMonth_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_dashboardBuilder != null && _dashboardBuilder.SetYearStartMonth((MonthEnum)Enum.Parse(typeof(MonthEnum), cmbYearStartMonth.SelectedItem.ToString())))
            {
                IsModified = true;
            }
        }

        /// <summary>
        /// Same pattern for the card display mode.
        /// </summary>
        private void cmbDisplayMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_dashboardBuilder != null && _dashboardBuilder.SetDisplayMode((DisplayEnum)Enum.Parse(typeof(DisplayEnum), cmbDisplayMode.SelectedItem.ToString())))
            {
                IsModified = true;
            }
        }

        /// <summary>
        /// Scheduling needs a saved file path, so a temporary workflow is refused with a message.
        /// Reading Workflow here also flushes any open page edits.
        /// </summary>
        private void btnSchedule_Click(object sender, EventArgs e)
        {
            if (!Workflow.IsTemporary)
            {
                using (var scheduleForm = new Core.UI.ScheduleForm(Workflow.FilePath))
                {
                    scheduleForm.ShowDialog(this);
                }
            }
            else
            {
                MessageBox.Show(this, "The dashboard must be saved before it can be scheduled", @"Quaberia Workflow", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        #endregion

        #region Pages

        /// <summary>
        /// Handles two kinds of drop: a tile being reordered, handled by DragPage, or a
        /// DragTreeTransport from a task library. From this process the transport holds either a
        /// ready Task or a TaskInfo to build one from. From another process the Task is cloned
        /// before it is added.
        /// </summary>
        private void dashboardPagesPanel_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(DashboardPageControl)))
                DragPage(e);
            else
            {
                // The transport is stored under its type's full name, so it is read back with that
                // same string key.
                var transport = (DragTreeTransport)e.Data.GetData(typeof(DragTreeTransport).FullName);
                if (transport != null)
                {
                    if (Process.GetCurrentProcess().Id == transport.ProcessId)
                    {
                        if (transport.Task != null && transport.Task is Task)
                        {
                            // In the same process so we can just add the task that was provided
                            var tasks = new List<Task>
                            {
                                (Task) transport.Task
                            };
                            AddTasks(tasks);
                        }
                        else if (transport.Task != null && transport.Task is TaskInfo)
                        {
                            // This is a refreshed instance of the Task library, so create the Task based on the Task Info data
                            var ti = (TaskInfo)transport.Task;
                            Task task = (Task)Activator.CreateInstance(ti.AssemblyName, ti.TypeName).Unwrap();
                            if (transport.DraggedTreeNode != null)
                            {
                                task.Name = transport.DraggedTreeNode.Text;
                            }
                            var tasks = new List<Task>
                            {
                                task
                            };
                            AddTasks(tasks);
                        }
                    }
                    else
                    {
                        // The task has been dragged from another Quaberia Task Builder instance so it's
                        // very important we clone it
                        var tasks = new List<Task>
                        {
                            ((Task) transport.Task).Clone()
                        };
                        AddTasks(tasks);
                    }
                }
            }
        }

        /// <summary>
        /// Starts from None, so anything not matched below is refused. Runtime mode refuses every
        /// drag.
        /// </summary>
        private void dashboardPagesPanel_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;

            // Pages can't be moved around when the dashboard is running
            if (!_runtimeMode)
            {
                if (e.Data.GetDataPresent(typeof(DashboardPageControl)))
                {
                    // Can only reorder pages when they're being dragged on the Dashboard tab
                    e.Effect = DragDropEffects.Move;
                }
                else
                {
                    var transport = (DragTreeTransport)e.Data.GetData(typeof(DragTreeTransport).FullName);
                    if (transport == null)
                        return;

                    var id = Process.GetCurrentProcess().Id;
                    // A TaskInfo node from this process is always a copy, because a new task is
                    // created from it on drop.
                    if (transport.DraggedTreeNode.Tag.GetType() == typeof(TaskInfo) && transport.ProcessId == id)
                    {
                        // Always allow adding new task from a node because this data will be used to create the task being dragged
                        e.Effect = DragDropEffects.Copy;
                    }
                    else if (transport.Task.GetType().IsSubclassOf(typeof(Task)))
                    {
                        if (id != transport.ProcessId)
                        {
                            // The task has been dragged from another Quaberia Task Builder instance
                            e.Effect = DragDropEffects.Copy;
                        }
                        else
                        {
                            // We can only move the task if the task library has had its nodes
                            // kept when it was refreshed. Copy could be forced anyway with the Ctrl key.
                            e.Effect = DragDropEffects.Move;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Repeats the DragEnter rules because the effect is set again on every DragOver. For
        /// tiles, DragPage reorders them while the mouse moves, so the tile follows the cursor
        /// before the drop.
        /// </summary>
        private void dashboardPagesPanel_DragOver(object sender, DragEventArgs e)
        {
            // Pages can't be moved around when the dashboard is running
            if (_runtimeMode)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            if (e.Data.GetDataPresent(typeof(DashboardPageControl)))
            {
                DragPage(e);
            }
            else
            {
                var id = Process.GetCurrentProcess().Id;
                var transport = (DragTreeTransport)e.Data.GetData(typeof(DragTreeTransport).FullName);
                if (transport != null)
                {
                    if (transport.DraggedTreeNode.Tag.GetType() == typeof(TaskInfo) && transport.ProcessId == id)
                    {
                        // Always allow adding new task from a node because this data will be used to create the task being dragged
                        e.Effect = DragDropEffects.Copy;
                        return;
                    }

                    if (transport.Task.GetType().IsSubclassOf(typeof(Task)))
                    {
                        if (id != transport.ProcessId)
                        {
                            // The task has been dragged from another Quaberia Task Builder instance
                            e.Effect = DragDropEffects.Copy;
                        }
                        else
                        {
                            // We can only move the task if the task library has had its nodes
                            // kept when it was refreshed. Copy could be forced anyway with the Ctrl key.
                            e.Effect = DragDropEffects.Move;
                        }
                    }
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
        }

        /// <summary>
        /// Called from both DragOver and DragDrop. Moves the dragged tile to the index of the tile
        /// under the cursor. For example, dragging tile 0 over tile 2 moves it to index 2; later
        /// calls find the dragged tile itself under the cursor, and MovePage ignores equal indices.
        /// </summary>
        private void DragPage(DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(DashboardPageControl)))
            {
                var droppedPageControl = (DashboardPageControl)e.Data.GetData(typeof(DashboardPageControl));
                var initialIndex = dashboardPagesPanel.Controls.GetChildIndex(droppedPageControl);

                // Determine where the page being dragged needs to go
                var mouse = dashboardPagesPanel.PointToClient(new Point(e.X, e.Y));
                var droppedOver = dashboardPagesPanel.GetChildAtPoint(mouse);

                if (droppedOver != null)
                {
                    e.Effect = DragDropEffects.Move;

                    var finalIndex = dashboardPagesPanel.Controls.GetChildIndex(droppedOver);
                    MovePage(initialIndex, finalIndex);
                }
                else
                {
                    // Mouse isn't over a page, so don't let the drop happen
                    e.Effect = DragDropEffects.None;
                }
            }
            else
            {
                // Don't allow anything else to be dragged onto here
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Enables the toolbar Help button only when the selected page's type has a help link.
        /// </summary>
        private void dashboardPageControl_PageSelected(object sender, EventArgs e)
        {
            if (sender is DashboardPageControl dpc)
            {
                btnSelectedPageHelp.Enabled = !string.IsNullOrEmpty(dpc.Page.GetType().GetHelpLink());
            }
        }

        /// <summary>
        /// CurrentPage is set before the tab switch, so the Page tab handler finds a page already
        /// open and only refreshes the library.
        /// </summary>
        private void dashboardPageControl_PageDoubleClick(object sender, EventArgs e)
        {
            var dpc = sender as DashboardPageControl;
            if (dpc != null)
            {
                CurrentPage = dpc.Page;
                tabControl.SelectTab("pageTab");
            }
        }

        /// <summary>
        /// Removing and re-inserting the entry makes the dropdown read the page's display text
        /// again after a rename. Removal drops the selection, so the old index is saved and
        /// restored; restoring fires cmbPage_SelectedIndexChanged, which does nothing because the
        /// item is already CurrentPage.
        /// </summary>
        private void dashboardPageControl_PageModified(object sender, EventArgs e)
        {
            IsModified = true;

            // Refresh the display name of the page in the dropdown
            var page = ((DashboardPageControl)sender).Page;
            var selectedIndex = cmbPage.SelectedIndex;
            var index = cmbPage.Items.IndexOf(page);
            cmbPage.Items.RemoveAt(index);
            cmbPage.Items.Insert(index, page);
            cmbPage.SelectedIndex = selectedIndex;
        }

        /// <summary>
        /// Cancels the menu when right-clicking empty space inside the panel, so it only opens over
        /// a tile. A position outside the client rectangle, for example when the menu is opened
        /// from the keyboard, is not cancelled.
        /// </summary>
        private void pageContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Work out whether the right click was on a page or on the panel itself
            var mouse = dashboardPagesPanel.PointToClient(MousePosition);
            if (dashboardPagesPanel.ClientRectangle.Contains(mouse) && dashboardPagesPanel.GetChildAtPoint(mouse) == null)
            {
                e.Cancel = true;
                return;
            }

            if (dashboardPagesPanel.GetChildAtPoint(mouse) is DashboardPageControl dpc)
            {
                btnContextPageHelp.Enabled = !string.IsNullOrEmpty(dpc.Page.GetType().GetHelpLink());
            }
        }

        /// <summary>
        /// Opens the focused tile's page on the Page tab, in the same order as a double-click.
        /// </summary>
        private void btnContextConfigurePage_Click(object sender, EventArgs e)
        {
            var page = GetSelectedPageControl();
            if (page != null)
            {
                CurrentPage = page.Page;
                tabControl.SelectTab("pageTab");
            }
        }

        /// <summary>
        /// Only enabled tiles can be previewed. Selecting the Preview tab first loads the first
        /// page through the tab handler, and the ShowPreview call that follows replaces it with
        /// this page's URL, so this order has to stay.
        /// </summary>
        private void btnContextPreviewPage_Click(object sender, EventArgs e)
        {
            var page = GetSelectedPageControl();
            if (page != null && page.Enabled)
            {
                tabControl.SelectTab("previewTab");
                ShowPreview(page.Page.GetUrl());
            }
        }

        private void btnContextCopyPage_Click(object sender, EventArgs e)
        {
            CopyPage();
        }

        private void btnContextDeletePage_Click(object sender, EventArgs e)
        {
            DeletePage();
        }

        private void btnContextMovePageUp_Click(object sender, EventArgs e)
        {
            MoveSelectedPageUp();
        }

        private void btnContextMovePageDown_Click(object sender, EventArgs e)
        {
            MoveSelectedPageDown();
        }

        private void btnContextPageHelp_Click(object sender, EventArgs e)
        {
            var page = GetSelectedPageControl();
            if (page != null)
                ShowPageHelp(page.Page);
        }

        /// <summary>
        /// Creates a tile for a page and appends it to both the panel and the dropdown. The cast
        /// needs every page to be a BaseDashboardTask. Because both lists are appended at the end,
        /// tile index and dropdown index stay equal.
        /// </summary>
        private void DisplayPage(Task page)
        {
            var pageControl = new DashboardPageControl
            {
                Page = (BaseDashboardTask) page
            };
            dashboardPagesPanel.Controls.Add(pageControl);

            pageControl.PageSelected += dashboardPageControl_PageSelected;
            pageControl.PageDoubleClick += dashboardPageControl_PageDoubleClick;
            pageControl.PageModified += dashboardPageControl_PageModified;

            cmbPage.Items.Add(page);
            lblDashboardPanelInstruction.Visible = false;
        }

        /// <summary>
        /// With no tile selected, IndexOf gives -1 and the oldIndex &gt; 0 test skips the move.
        /// </summary>
        private void MoveSelectedPageUp()
        {
            var page = GetSelectedPageControl();
            var oldIndex = dashboardPagesPanel.Controls.IndexOf(page);
            if (oldIndex > 0)
                MovePage(oldIndex, oldIndex - 1);
        }

        /// <summary>
        /// With no tile selected, oldIndex is -1 and the test passes, but MovePage(-1, 0) is then
        /// rejected by its range check.
        /// </summary>
        private void MoveSelectedPageDown()
        {
            var page = GetSelectedPageControl();
            var oldIndex = dashboardPagesPanel.Controls.IndexOf(page);
            if (oldIndex < dashboardPagesPanel.Controls.Count - 1)
                MovePage(oldIndex, oldIndex + 1);
        }

        /// <summary>
        /// Applies one move to the tiles, the dropdown and the builder, which all share the same
        /// index. Both indices must be valid panel positions and differ, otherwise nothing happens
        /// and IsModified is left alone.
        /// </summary>
        private void MovePage(int fromIndex, int toIndex)
        {
            if (fromIndex != toIndex
                && fromIndex >= 0 && fromIndex < dashboardPagesPanel.Controls.Count
                && toIndex >= 0 && toIndex < dashboardPagesPanel.Controls.Count)
            {
                // The tile is read before SetChildIndex changes what is at fromIndex.
                var pageControl = (DashboardPageControl)dashboardPagesPanel.Controls[fromIndex];

                try
                {
                    dashboardPagesPanel.SuspendLayout();

                    // Save the page that was current in the builder
                    var currentPage = CurrentPage;
                    var wasSelected = currentPage == pageControl.Page;

                    // Reflect the movement in the dashboard pages display area
                    dashboardPagesPanel.Controls.SetChildIndex(pageControl, toIndex);

                    // Reflect the movement in the page selection dropdown
                    cmbPage.Items.RemoveAt(fromIndex);
                    // RemoveAt then Insert at toIndex gives the same order as SetChildIndex; for
                    // example, [A,B,C] moved 0→2 becomes [B,C,A] in both lists.
                    cmbPage.Items.Insert(toIndex, pageControl.Page);

                    // Reflect the movement in the builder, which can contain additional pages not in the UI
                    _dashboardBuilder.MovePage(fromIndex, toIndex);

                    // Reset the current page reference so that it is kept up to date if that page was moved
                    if (currentPage != null)
                    {
                        // The open page is found again by reference because its position can shift
                        // even when another page moved. With A,B,C and C open at 2, moving A from
                        // 0 to 2 leaves C at 1.
                        var newIndex = _dashboardBuilder.Pages.IndexOf(currentPage);
                        if (_currentPageIndex != newIndex)
                            _currentPageIndex = newIndex;
                    }

                    // Replace the currently selected page in the combo box if it was the one that was moved
                    if (wasSelected)
                        cmbPage.SelectedItem = currentPage;

                    // The index is already correct before SelectedItem is set, so the dropdown
                    // handler sees the item equal CurrentPage and does not reload the page.
                    IsModified = true;
                }
                finally
                {
                    dashboardPagesPanel.ResumeLayout();
                }
            }
        }

        /// <summary>
        /// Clones the selected page and appends the copy as the last page, both in the builder and
        /// on screen.
        /// </summary>
        private void CopyPage()
        {
            var page = GetSelectedPageControl();

            if (!_runtimeMode && page != null)
            {
                // Duplicate the selected page
                var task = ((Task)page.Page).Clone();
                _dashboardBuilder.AddPage(task);
                DisplayPage(task);
                IsModified = true;
            }
        }

        /// <summary>
        /// Deleting needs a focused tile, Manage access checked at the moment of deletion, and a
        /// Yes in the confirmation box.
        /// </summary>
        private void DeletePage()
        {
            var page = GetSelectedPageControl();

            if (!_runtimeMode && page != null)
            {
                var (isValid, accessLevel, errorMessage) = RunTime.CheckUserAccess("Dashboards", AccessLevel.Manage, "delete a page");
                if (isValid)
                {
                    // Remove the selected page
                    var result = MessageBox.Show(this, @"Are you sure you want to remove the selected page?", @"Quaberia Workflow", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                    if (result == DialogResult.Yes)
                    {
                        var dashboardTask = page.Page;
                        // The open page is remembered so its index can be found again once the
                        // list has shrunk.
                        var openPage = CurrentPage;

                        // If the page being deleted is open in the element view then remove it from there
                        if (CurrentPage == dashboardTask)
                        {
                            // Closing the deleted page first stores its editors and clears the
                            // Page tab before the page leaves the builder.
                            CurrentPage = null;
                        }
                        _dashboardBuilder.RemovePage(dashboardTask);
                        // Recomputed after removal because positions shift. With A,B,C and C open
                        // at 2, deleting A leaves C at 1; if the deleted page was the open one,
                        // IndexOf gives -1.
                        _currentPageIndex = _dashboardBuilder.Pages.IndexOf(openPage);
                        dashboardPagesPanel.Controls.Remove(page);
                        cmbPage.Items.Remove(dashboardTask);

                        // Stop listening for events from the removed page
                        page.PageSelected -= dashboardPageControl_PageSelected;
                        page.PageDoubleClick -= dashboardPageControl_PageDoubleClick;
                        page.PageModified -= dashboardPageControl_PageModified;

                        IsModified = true;

                        if (_dashboardBuilder.Pages.Count == 0)
                        {
                            lblDashboardPanelInstruction.Visible = true;
                        }
                    }
                }
                else
                {
                    MessageBox.Show(this, errorMessage, "No Access", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
        }

        /// <summary>
        /// Returns a tile only while focus is inside the pages panel, and then only the first one,
        /// in display order, that reports IsSelected; otherwise null, and callers do nothing.
        /// </summary>
        private DashboardPageControl GetSelectedPageControl()
        {
            if (dashboardPagesPanel.ContainsFocus)
            {
                foreach (DashboardPageControl control in dashboardPagesPanel.Controls)
                {
                    if (control.IsSelected)
                        return control;
                }
            }
            return null;
        }

        /// <summary>
        /// Opens the page type's help link through the shell; a null page or an empty link does
        /// nothing.
        /// </summary>
        private void ShowPageHelp(BaseDashboardTask page)
        {
            if (page != null)
            {
                var helpLink = page.GetType().GetHelpLink();
                if (!string.IsNullOrEmpty(helpLink))
                {
                    Process.Start(helpLink);
                }
            }
        }

        #endregion

        #region Page Content

        /// <summary>
        /// Rebuilds the Page tab from CurrentPage. The element panel is emptied on every call, and
        /// a null page leaves the tab showing only the instruction text.
        /// </summary>
        private void LoadPage()
        {
            var pageTask = CurrentPage;

            dashboardElementPanel.Controls.Clear();
            if (pageTask != null)
            {
                _dashboardLibrary.ShowElementsForPage(pageTask);

                // The check avoids setting the same item again; when it is set,
                // cmbPage_SelectedIndexChanged sees it equal CurrentPage and does not reload.
                if (cmbPage.SelectedItem != pageTask)
                    cmbPage.SelectedItem = pageTask;

                // See if the page needs a connection
                cmbConnection.Items.Clear();

                var connectionProperty = GetConnectionPointerProperty(pageTask.GetType());
                if (connectionProperty != null)
                {
                    // Add the existing connection to the list if possible
                    dynamic connectionPointer = connectionProperty.GetValue(pageTask);
                    if (connectionPointer.IsConnectionSet)
                    {
                        using (var connectionService = new ConnectionService())
                        {
                            var con = (Connection) connectionPointer.GetConnection(connectionService);

                            if (con != null)
                            {
                                cmbConnection.Items.Add(con);
                                cmbConnection.SelectedIndex = 0;
                            }
                        }
                    }

                    // A page with a connection property lets only Manage users change it; a page
                    // without one keeps the box disabled.
                    cmbConnection.Enabled = RunTime.UserManager.AreaAccess("Dashboards") == AccessLevel.Manage;
                }
                else
                {
                    cmbConnection.Enabled = false;
                }

                // Make sure the element panel is set to the appropriate layout for the number of elements
                // on the current dashboard page
                var expectedLayout = LayoutHelper.GetLayoutForElements(pageTask.DashboardSettings.Elements.Count);
                if (expectedLayout.Value != _currentPageUiLayout)
                {
                    SetLayout(expectedLayout.Value);
                }

                if (pageTask.DashboardSettings.Elements.Count == 0)
                {
                    lblPagePanelInstruction.Text = @"Drag elements from the Element Library to add them to the page";
                    lblPagePanelInstruction.Visible = true;
                    lblElementCount.Text = string.Format(ElementCountFormat, 0, MaxElements);
                }
                else
                {
                    // DisplayElement updates the count label as each editor is added, so no
                    // separate label update is needed in this branch.
                    foreach (var element in pageTask.DashboardSettings.Elements)
                    {
                        DisplayElement(element);
                    }
                }

                btnCurrentPageHelp.Enabled = !string.IsNullOrEmpty(pageTask.GetType().GetHelpLink());
            }
            else
            {
                cmbConnection.Items.Clear();
                lblPagePanelInstruction.Text = @"There are no pages in the dashboard, use the Dashboard tab to create them";
                lblPagePanelInstruction.Visible = true;
                lblElementCount.Text = string.Format(ElementCountFormat, 0, MaxElements);
            }
        }

        /// <summary>
        /// Returns the first public property whose type is a closed ConnectionPointer&lt;T&gt;, or
        /// null when the page type has none. A property of type ConnectionPointer&lt;X&gt; matches;
        /// a generic property of another generic type does not.
        /// </summary>
        private PropertyInfo GetConnectionPointerProperty(Type dashboardPageType)
        {
            var connectionPointerGenericType = typeof(ConnectionPointer<>);

            return dashboardPageType
                .GetProperties()
                .FirstOrDefault(x =>
                    x.PropertyType.IsGenericType &&
                    x.PropertyType.GetGenericTypeDefinition() == connectionPointerGenericType);
        }

        #endregion

        #region Elements

        /// <summary>
        /// Creates an editor with extra parameters from the open page, so CurrentPage must not be
        /// null. Each editor goes into the next free cell, and its CloseClicked event leads to
        /// RemoveElement. The count label uses the number of controls in the panel.
        /// </summary>
        private void DisplayElement(BaseDashboardElement element, bool scrollToNewElement = false)
        {
            var control = new BaseDashboardElementEditorV2(CurrentPage.GetAdditionalElementEditorParameters())
            {
                Dock = DockStyle.Fill,
                Element = element,
                BackColor = SystemColors.Control
            };
            control.CloseClicked += RemoveElement;
            dashboardElementPanel.Controls.Add(control);
            lblPagePanelInstruction.Visible = false;
            lblElementCount.Text = string.Format(ElementCountFormat, dashboardElementPanel.Controls.Count, MaxElements);

            if (scrollToNewElement)
            {
                // Only newly added elements are scrolled into view, so loading a page does not
                // jump to its last element.
                dashboardElementScrollPanel.ScrollControlIntoView(control);
            }
        }

        /// <summary>
        /// Asks for a layout that fits one more element; a null result means the count would pass
        /// the maximum, and the user is warned with nothing added.
        /// </summary>
        private void AddNewElement(DashboardElementInfo elementType)
        {
            var newLayout = LayoutHelper.GetLayoutForElements(dashboardElementPanel.Controls.Count + 1);
            if (newLayout != null)
            {
                var element = (BaseDashboardElement)Activator.CreateInstance(elementType.Type);
                CurrentPage.DashboardSettings.Elements.Add(element);
                IsModified = true;

                // The grid grows before the editor is added, because the panel's fixed-size grow
                // style does not accept a control beyond its existing cells.
                if (newLayout.Value != _currentPageUiLayout)
                {
                    SetLayout(newLayout.Value);
                }

                DisplayElement(element, true);
            }
            else
            {
                MessageBox.Show(this,
                    @"You have reached the maximum number of elements that can be added to the page.",
                    @"Quaberia Workflow", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Removes an element after confirmation: first from the page model, then from the panel.
        /// The editor is unhooked and disposed because it is not reused.
        /// </summary>
        private void RemoveElement(object sender, EventArgs e)
        {
            var elementControl = (BaseDashboardElementEditorV2)sender;
            var result = MessageBox.Show(this,
                $"Are you sure you want to remove the '{elementControl.Element.Title}' element from the page?",
                @"Quaberia Workflow", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

            if (result == DialogResult.Yes)
            {
                CurrentPage.DashboardSettings.Elements.Remove(elementControl.Element);
                dashboardElementPanel.Controls.Remove(elementControl);

                // Detach from the event and dispose
                elementControl.CloseClicked -= RemoveElement;
                elementControl.Dispose();

                IsModified = true;

                // Make sure the element panel is set to the appropriate layout for the number of elements in the page
                var newLayout = LayoutHelper.GetLayoutForElements(dashboardElementPanel.Controls.Count);
                if (newLayout != null && newLayout.Value != _currentPageUiLayout)
                {
                    SetLayout(newLayout.Value);
                }

                if (dashboardElementPanel.Controls.Count == 0)
                {
                    lblPagePanelInstruction.Text = @"Drag elements from the Element Library to add them to the page";
                    lblPagePanelInstruction.Visible = true;
                }
                lblElementCount.Text = string.Format(ElementCountFormat, dashboardElementPanel.Controls.Count, MaxElements);
            }
        }

        /// <summary>
        /// Reshapes the element grid and records the layout on the open page, so CurrentPage must
        /// not be null. TableLayoutPanel keeps its row and column style lists apart from RowCount
        /// and ColumnCount, so the lists are trimmed or padded until they match.
        /// </summary>
        private void SetLayout(LayoutEnum newLayout)
        {
            try
            {
                dashboardElementPanel.SuspendLayout();

                dashboardElementPanel.RowCount = newLayout.GetRows();
                dashboardElementPanel.ColumnCount = newLayout.GetColumns();

                // Make sure the row / column styles are the same as the row / column count
                while (dashboardElementPanel.ColumnStyles.Count != dashboardElementPanel.ColumnCount)
                {
                    if (dashboardElementPanel.ColumnStyles.Count > dashboardElementPanel.ColumnCount)
                    {
                        dashboardElementPanel.ColumnStyles.RemoveAt(dashboardElementPanel.ColumnStyles.Count - 1);
                    }
                    else
                    {
                        // New styles start Absolute with no size; ResizeElementRowsAndColumns sets
                        // their sizes straight after.
                        dashboardElementPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute));
                    }
                }

                while (dashboardElementPanel.RowStyles.Count != dashboardElementPanel.RowCount)
                {
                    if (dashboardElementPanel.RowStyles.Count > dashboardElementPanel.RowCount)
                    {
                        dashboardElementPanel.RowStyles.RemoveAt(dashboardElementPanel.RowStyles.Count - 1);
                    }
                    else
                    {
                        dashboardElementPanel.RowStyles.Add(new RowStyle(SizeType.Absolute));
                    }
                }

                ResizeElementRowsAndColumns();

                // Stores the layout in both the page settings and the UI tracking field, so the
                // next comparison in LoadPage or AddNewElement matches what was saved.
                CurrentPage.DashboardSettings.Layout = _currentPageUiLayout = newLayout;

            }
            finally
            {
                dashboardElementPanel.ResumeLayout();
            }
        }

        /// <summary>
        /// Splits the scroll panel's client area evenly into the grid cells using integer division.
        /// With a 668x404 client area and a 2x2 grid, rows get 404/2 = 202 and columns get
        /// (668-3)/2 = 332.
        /// </summary>
        private void ResizeElementRowsAndColumns()
        {
            var height = dashboardElementScrollPanel.ClientSize.Height / dashboardElementPanel.RowCount;
            foreach (RowStyle rowStyle in dashboardElementPanel.RowStyles)
            {
                rowStyle.Height = height;
            }

            var width = (dashboardElementScrollPanel.ClientSize.Width - 3) / dashboardElementPanel.ColumnCount;
            foreach (ColumnStyle columnStyle in dashboardElementPanel.ColumnStyles)
            {
                columnStyle.Width = width;
            }
        }

        /// <summary>
        /// Rewrites the open page's element list from the editors in panel order, so the panel
        /// order is what gets saved. Every control in the panel must be an element editor, or the
        /// foreach cast throws.
        /// </summary>
        private void StoreCurrentPageChanges()
        {
            var pages = _dashboardBuilder.Pages;
            if (_currentPageIndex >= 0 && _currentPageIndex <= pages.Count - 1)
            {
                // Swap in the new elements
                var settings = pages[_currentPageIndex].DashboardSettings;
                settings.Elements.Clear();
                foreach (BaseDashboardElementEditorV2 element in dashboardElementPanel.Controls)
                    settings.Elements.Add(element.Element);
            }
        }

        #endregion

        #region Element Drag Drop

        /// <summary>
        /// An editor being rearranged is a move; an element node from this process's library is a
        /// copy, because a new element is created on drop.
        /// </summary>
        private void dashboardElementPanel_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(BaseDashboardElementEditorV2)))
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                var transport = (DragTreeTransport)e.Data.GetData(typeof(DragTreeTransport).FullName);
                if (transport != null)
                {
                    var id = Process.GetCurrentProcess().Id;
                    if (transport.DraggedTreeNode.Tag.GetType() == typeof(DashboardElementInfo) &&
                        transport.ProcessId == id)
                    {
                        // Always allow adding new task from a node because this data will be used to create the task being dragged
                        e.Effect = DragDropEffects.Copy;
                    }
                }
            }
        }

        /// <summary>
        /// Reordering happens live while the mouse moves; new elements are added only on the drop.
        /// </summary>
        private void dashboardElementPanel_DragOver(object sender, DragEventArgs e)
        {
            DragElement(e, false);
        }

        private void dashboardElementPanel_DragDrop(object sender, DragEventArgs e)
        {
            DragElement(e, true);
        }

        /// <summary>
        /// Reorders editors by moving the dragged one to the index of the control under the cursor,
        /// and makes the same change in the page model.
        /// </summary>
        private void DragElement(DragEventArgs e, bool drop)
        {
            if (e.Data.GetDataPresent(typeof(BaseDashboardElementEditorV2)))
            {
                var droppedControl = (BaseDashboardElementEditorV2) e.Data.GetData(typeof(BaseDashboardElementEditorV2));
                var initialIndex = dashboardElementPanel.Controls.GetChildIndex(droppedControl);

                // Determine where the element being dragged needs to go
                var mouse = dashboardElementPanel.PointToClient(new Point(e.X, e.Y));
                var droppedOver = dashboardElementPanel.GetChildAtPoint(mouse);

                if (droppedOver != null)
                {
                    var finalIndex = dashboardElementPanel.Controls.GetChildIndex(droppedOver);
                    if (initialIndex != finalIndex)
                    {
                        dashboardElementPanel.Controls.SetChildIndex(droppedControl, finalIndex);
                        // Removing and then inserting at finalIndex matches SetChildIndex. For
                        // [A,B,C], dragging A over C gives panel [B,C,A], and the model goes [B,C]
                        // and then [B,C,A].
                        CurrentPage.DashboardSettings.Elements.Remove(droppedControl.Element);
                        CurrentPage.DashboardSettings.Elements.Insert(finalIndex, droppedControl.Element);
                        IsModified = true;
                    }
                }
            }
            else if (drop)
            {
                // On a drop from the library, transport.Task holds a DashboardElementInfo; any
                // other type is ignored.
                var transport = (DragTreeTransport)e.Data.GetData(typeof(DragTreeTransport).FullName);

                // Add an element to the page
                if (transport != null && Process.GetCurrentProcess().Id == transport.ProcessId && transport.Task != null)
                {
                    // This is a refreshed instance of the Task library, so create the Element based on the Info data
                    var elementInfo = transport.Task as DashboardElementInfo;
                    if (elementInfo != null)
                    {
                        AddNewElement(elementInfo);
                    }
                }
            }
        }

        #endregion

        #region Panel Resizing

        /// <summary>
        /// Resizes the grid cells whenever the visible area changes. Layout on both panels is
        /// suspended so the new sizes apply in one pass, and PerformLayout afterwards lays out the
        /// result.
        /// </summary>
        private void dashboardElementScrollPanel_ClientSizeChanged(object sender, EventArgs e)
        {
            try
            {
                dashboardElementScrollPanel.SuspendLayout();
                dashboardElementPanel.SuspendLayout();

                ResizeElementRowsAndColumns();
            }
            finally
            {
                dashboardElementPanel.ResumeLayout();
                dashboardElementScrollPanel.ResumeLayout();
            }

            dashboardElementScrollPanel.PerformLayout();
        }

        #endregion

        #region Page Selection

        /// <summary>
        /// Wraps around: with 4 pages and the first selected, index -1 becomes 3. With nothing
        /// selected, -2 also wraps to the last page.
        /// </summary>
        private void btnPreviousPage_Click(object sender, EventArgs e)
        {
            if (cmbPage.Items.Count > 0)
            {
                var index = cmbPage.SelectedIndex - 1;
                if (index < 0)
                    index = cmbPage.Items.Count - 1;

                cmbPage.SelectedIndex = index;
            }
        }

        /// <summary>
        /// Wraps from the last page back to 0; with nothing selected, -1 + 1 opens the first page.
        /// </summary>
        private void btnNextPage_Click(object sender, EventArgs e)
        {
            if (cmbPage.Items.Count > 0)
            {
                var index = cmbPage.SelectedIndex + 1;
                if (index >= cmbPage.Items.Count)
                    index = 0;

                cmbPage.SelectedIndex = index;
            }
        }

        /// <summary>
        /// Changing the dropdown opens that page. The equality check stops a reload when code sets
        /// the dropdown to the page that is already open.
        /// </summary>
        private void cmbPage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Make sure the dialog is also changed when this is changed (when used by buttons etc)
            if (cmbPage.SelectedItem != CurrentPage)
                CurrentPage = (BaseDashboardTask) cmbPage.SelectedItem;
        }

        private void btnCurrentPageHelp_Click(object sender, EventArgs e)
        {
            ShowPageHelp(CurrentPage);
        }

        #endregion

        #region Connection Selection

        /// <summary>
        /// Fills the list when it opens: connections of the pointer's type argument, sorted by
        /// title. A property of type ConnectionPointer&lt;X&gt; gives X as the type to query.
        /// </summary>
        private void cmbConnection_DropDown(object sender, EventArgs e)
        {
            var connectionProperty = CurrentPage != null ? GetConnectionPointerProperty(CurrentPage.GetType()) : null;

            if (connectionProperty != null)
            {
                var connectionType = connectionProperty.PropertyType.GetGenericArguments()[0];

                List<Connection> cons;
                using (var connectionService = new ConnectionService())
                {
                    cons = connectionService.GetConnectionsByType(connectionType, true);
                }

                cons = cons.OrderBy(c => c.Title).ToList();

                cmbConnection.Items.Clear();
                cmbConnection.Items.AddRange(cons.ToArray());

                // Ensure the correct connection is selected
                dynamic connectionPointer = connectionProperty.GetValue(CurrentPage);
                if (connectionPointer != null && connectionPointer.IsConnectionSet)
                {
                    var con = (Connection) cons.FirstOrDefault(c => c.Id == connectionPointer.Id);
                    if (con != null)
                    {
                        cmbConnection.SelectedIndex = cons.IndexOfByReference(con);
                    }
                }
            }
        }

        /// <summary>
        /// Writes a new ConnectionPointer built from the chosen connection's Id, which needs the
        /// pointer type to have a constructor taking that Id. The Id check stops a reselection of
        /// the same connection from marking the dashboard modified.
        /// </summary>
        private void cmbConnection_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbConnection.SelectedItem != null)
            {
                var page = CurrentPage;
                var connectionProperty = GetConnectionPointerProperty(page.GetType());

                dynamic existingValue = connectionProperty.GetValue(page);

                // Only update the connection pointer where it's empty or different
                if (existingValue == null || !existingValue.IsConnectionSet || existingValue.Id != ((Connection) cmbConnection.SelectedItem).Id)
                {
                    // Update the connection in the current page, assuming one is selected
                    var value = Activator.CreateInstance(
                        connectionProperty.PropertyType,
                        ((Connection) cmbConnection.SelectedItem).Id);

                    connectionProperty.SetValue(page, value, null);
                    IsModified = true;
                }
            }
        }

        #endregion

        #region Dashboard Preview

        /// <summary>
        /// The preview always starts at the dashboard's first page.
        /// </summary>
        public void RefreshPreview()
        {
            ShowPreview(_dashboardBuilder.GetFirstPageUrl());
        }

        /// <summary>
        /// The builder works out the neighbouring page from the URL the browser is showing; a null
        /// result shows the placeholder page.
        /// </summary>
        private void btnPreviewPreviousPage_Click(object sender, EventArgs e)
        {
            ShowPreview(_dashboardBuilder.GetPreviousPageUrl(previewBrowser.Source));
        }

        private void btnPreviewNextPage_Click(object sender, EventArgs e)
        {
            ShowPreview(_dashboardBuilder.GetNextPageUrl(previewBrowser.Source));
        }

        /// <summary>
        /// Reload runs before Source is set, so the new URL is loaded even when it matches the
        /// current one. Open, Copy Link and Link To Device are enabled only while a real preview
        /// URL is loaded.
        /// </summary>
        private void ShowPreview(Uri url)
        {
            if (url != null)
            {
                _expectedPreviewPath = url.AbsolutePath;
                previewBrowser.Reload();
                previewBrowser.Source = url;
                btnOpenInBrowser.Enabled = btnCopyLink.Enabled = btnLinkToDevice.Enabled = true;
            }
            else
            {
                // A null URL shows the bundled placeholder HTML and disables the three link
                // buttons.
                previewBrowser.NavigateToString(Resources.NoDashboardPreview);
                btnOpenInBrowser.Enabled = btnCopyLink.Enabled = btnLinkToDevice.Enabled = false;
            }
        }

        private void previewBrowser_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            // Show the placeholder page when the preview fails to load, unless the connection was aborted
            if (!e.IsSuccess && e.WebErrorStatus != CoreWebView2WebErrorStatus.ConnectionAborted)
            {
                // Disables the link buttons too, since no dashboard page is loaded.
                previewBrowser.NavigateToString(Resources.NoDashboardPreview);
                btnOpenInBrowser.Enabled = btnCopyLink.Enabled = btnLinkToDevice.Enabled = false;
            }
        }

        /// <summary>
        /// Opens the dashboard's own URL in the default browser through the shell, not the page
        /// currently shown in the preview.
        /// </summary>
        private void btnOpenInBrowser_Click(object sender, EventArgs e)
        {
            var url = _dashboardBuilder.GetDashboardUrl();
            if (url != null)
            {
                Process.Start(url.ToString());
            }
        }

        /// <summary>
        /// Copies the same dashboard URL that Open in Browser uses.
        /// </summary>
        private void btnCopyLink_Click(object sender, EventArgs e)
        {
            var url = _dashboardBuilder.GetDashboardUrl();
            if (url != null)
            {
                Clipboard.SetText(url.ToString());
            }
        }

        /// <summary>
        /// Shows the link-to-device page in the preview; the path is cleared because this page is
        /// not a dashboard page. The link buttons are left as they are.
        /// </summary>
        private void btnLinkToDevice_Click(object sender, EventArgs e)
        {
            var url = _dashboardBuilder.GetLinkToDeviceUrl();
            if (url != null)
            {
                _expectedPreviewPath = null;
                previewBrowser.Source = url;
            }
        }

        #endregion

        #region Keyboard handler

        /// <summary>
        /// Arrow keys move focus between page tiles and Delete removes the selected page, but only
        /// while a tile is selected and not being renamed, so typing in the rename box keeps these
        /// keys. Returning true consumes the key.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            var selectedPage = GetSelectedPageControl();
            
            switch (keyData)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                {
                    if (selectedPage != null && !selectedPage.IsRenaming)
                    {
                        var selectedIndex = dashboardPagesPanel.Controls.IndexOf(selectedPage);
                        int newIndex;

                        if (keyData == Keys.Right)
                        {
                            newIndex = selectedIndex + 1;
                        }
                        else if (keyData == Keys.Left)
                        {
                            newIndex = selectedIndex - 1;
                        }
                        else
                        {
                            // Columns are counted as the distinct Left positions of the tiles.
                            // With 7 tiles in rows of 3 there are 3 columns, so Up from index 4
                            // goes to 1 and Down from 5 goes to 8.
                            var columns = dashboardPagesPanel.Controls.Cast<Control>().GroupBy(c => c.Left).Count();
                            if (keyData == Keys.Up)
                            {
                                newIndex = selectedIndex - columns;
                            }
                            else
                            {
                                newIndex = selectedIndex + columns;
                            }
                        }
                        // Targets past either end are clamped, so Down from 5 in the 7-tile
                        // example lands on 6.
                        if (newIndex >= dashboardPagesPanel.Controls.Count)
                            newIndex = dashboardPagesPanel.Controls.Count - 1;
                        else if (newIndex < 0)
                            newIndex = 0;

                        dashboardPagesPanel.Controls[newIndex].Focus();
                        return true;
                    }
                    break;
                }
                case Keys.Delete:
                {
                    if (selectedPage != null && !selectedPage.IsRenaming)
                    {
                        DeletePage();
                        return true;
                    }
                    break;
                }
            }

            // Any other key, and arrows or Delete when no tile qualifies, go to the default
            // handling.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion
    }
}

/*
 * A WinForms user control that shows a tree of dashboard pages or, for one chosen page, a tree of
 * the dashboard element types it can hold, and lets the user search it, pick an item or drag it
 * out. Setting TaskList keeps only tasks whose type derives from BaseDashboardTask and calls
 * ShowPages, while ShowElementsForPage finds element types by reflection. Each view rebuilds its
 * named root folder, removes the other root, and stores a clone of the result. The search handler
 * reads _isDisplayingPages to choose which list to search and which clone to restore. Choosing an
 * item raises ItemSelected with the selected node, and dragging puts the node's Tag in a
 * DragTreeTransport.
 */
namespace Quaberia.UI.Panels
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using Quaberia.Core;
    using Quaberia.Core.Interfaces;
    using Quaberia.Core.Objects;
    using Panels;
    using UI;
    using Dashboards.Core;
    using Dashboards.Core.Objects;

    public partial class DashboardLibrary : UserControl, ITaskLibrary
    {
        #region Private Members
        /// <summary>
        /// Clone of the page root taken at the end of ShowPages; the search handler puts it back in
        /// the tree when the search text is shorter than two characters.
        /// </summary>
        private TreeNode _pageLibraryRoot;
        /// <summary>
        /// Clone of the element root taken at the end of ShowElementsForPage, restored by the
        /// search handler in the same way as the page root.
        /// </summary>
        private TreeNode _elementLibraryRoot;
        /// <summary>
        /// Holds only the tasks the TaskList setter accepted; it stays null until the setter runs,
        /// and both ShowPages and page search check for that.
        /// </summary>
        private List<TaskInfo> _taskList;
        /// <summary>
        /// Element types found for the current page; an empty list when the page is null, so an
        /// element search then finds nothing.
        /// </summary>
        private List<DashboardElementInfo> _elementList;
        /// <summary>
        /// The page last passed to ShowElementsForPage, reused when the element context menu's
        /// Refresh item is clicked.
        /// </summary>
        private Task _currentPage;
        /// <summary>
        /// Backing field for IsSearchingEnabled; only EnableSearch and DisableSearch change it.
        /// </summary>
        private bool _isSearchingEnabled;
        #endregion
 
        #region Constants
        /// <summary>
        /// The root names are also used as node keys (Name), which is how GetFolderNode finds an
        /// existing root again.
        /// </summary>
        private const string PageLibraryRootName = "Page Library";
        private const string ElementLibraryRootName = "Element Library";
        /// <summary>
        /// The image indexes follow the order of the keys set on dashboardIconList: closed folder,
        /// open folder, page, element.
        /// </summary>
        private const int FolderClosedImageIndex = 0;
        private const int FolderOpenImageIndex = 1;
        private const int PageImageIndex = 2;
        private const int ElementImageIndex = 3;
        #endregion

        #region Public Methods

        public DashboardLibrary()
        {
            // The tree stays empty until TaskList is set or ShowElementsForPage is called.
            InitializeComponent();
        }

        /// <summary>
        /// Displays a list of all available pages in the library.
        /// </summary>
        public void ShowPages()
        {
            // The term is saved and then cleared because an empty search box makes the search
            // handler show the saved root, which the code below rebuilds.
            string searchTerm = txtSearch.Text;
            ClearSearch();

            // GetFolderNode creates a missing root and adds it to the tree, so both roots exist
            // after these two calls; the element root is then removed.
            TreeNode libraryRootNode = GetFolderNode(tvDashboardLibrary.Nodes, PageLibraryRootName, contextPageLibrary);
            TreeNode elementFolderNode = GetFolderNode(tvDashboardLibrary.Nodes, ElementLibraryRootName, contextElementLibrary);

            try
            {
                tvDashboardLibrary.BeginUpdate();

                // Remove the element folder when displaying pages
                tvDashboardLibrary.Nodes.Remove(elementFolderNode);

                // Clearing the old children first keeps repeated calls from adding the same pages
                // twice.
                libraryRootNode.Nodes.Clear();
                if (_taskList != null)
                {
                    foreach (TaskInfo task in _taskList)
                    {
                        // Tasks with no Name are skipped; the search handler applies the same rule
                        // to its results.
                        if (!string.IsNullOrEmpty(task.Name))
                        {
                            AddPageNode(libraryRootNode, task);
                        }
                    }
                }

                // Sort orders every level of the tree alphabetically by node text, so folders and
                // the pages inside them come out sorted.
                tvDashboardLibrary.Sort();
                libraryRootNode.Expand();

                // Tells the search handler to search _taskList and to restore _pageLibraryRoot.
                _isDisplayingPages = true;
            }
            finally
            {
                // EndUpdate sits in finally so the tree starts repainting again even if building
                // it throws.
                tvDashboardLibrary.EndUpdate();
            }

            // Save the page library root node to a local variable
            _pageLibraryRoot = (TreeNode)libraryRootNode.Clone();

            // Putting the old term back fires TextChanged again. A term of two or more characters
            // then re-runs the search against the newly loaded list, and a shorter one shows the
            // new clone.
            txtSearch.Text = searchTerm;
        }

        /// <summary>
        /// Displays a list of elements for the selected page.
        /// </summary>
        public void ShowElementsForPage(Task page)
        {
            // Unlike ShowPages, the search term is not restored afterwards, so the element view
            // always opens with an empty search box.
            ClearSearch();

            TreeNode pageRootNode = GetFolderNode(tvDashboardLibrary.Nodes, PageLibraryRootName, contextPageLibrary);
            TreeNode elementLibraryRoot = GetFolderNode(tvDashboardLibrary.Nodes, ElementLibraryRootName, contextElementLibrary);

            try
            {
                tvDashboardLibrary.BeginUpdate();

                // Remove the page folder when displaying elements
                tvDashboardLibrary.Nodes.Remove(pageRootNode);

                elementLibraryRoot.Nodes.Clear();

                _currentPage = page;

                // If the current page is null, don't show any elements
                if (_currentPage != null)
                {
                    // Element types are looked for in the assembly that defines
                    // BaseDashboardElement and in the assembly of the page's runtime type.
                    _elementList = LoadElementTypes(_currentPage.GetType().Assembly);
                    AddElementNodes(elementLibraryRoot, _elementList);
                }
                else
                {
                    // An empty list takes the place of the previous page's elements, so a search
                    // cannot return them.
                    _elementList = new List<DashboardElementInfo>();
                }

                tvDashboardLibrary.Sort();
                elementLibraryRoot.Expand();

                _isDisplayingPages = false;
            }
            finally
            {
                tvDashboardLibrary.EndUpdate();
            }

            // Save the element library root node to a local variable
            _elementLibraryRoot = (TreeNode)elementLibraryRoot.Clone();
        }

        /// <summary>
        /// Loads all dashboard element types from the dashboard element assemblies and the loaded page assembly.
        /// </summary>
        private List<DashboardElementInfo> LoadElementTypes(Assembly pageAssembly)
        {
            List<DashboardElementInfo> elementList = new List<DashboardElementInfo>();

            Type baseType = typeof(BaseDashboardElement);
            // Exactly two assemblies are scanned, in this order.
            Assembly[] assemblies = new Assembly[] { baseType.Assembly, pageAssembly };

            foreach (Assembly assembly in assemblies)
            {
                // An exception from GetTypes or from building a DashboardElementInfo is swallowed.
                // That assembly then adds only the entries created before the failure, and the
                // next assembly is still scanned.
                try
                {
                    // IsSubclassOf excludes BaseDashboardElement itself, and the other checks
                    // leave only concrete classes, whether they derive from it directly or further
                    // down.
                    foreach (Type type in assembly.GetTypes().Where(t => t.IsClass && t.IsSubclassOf(baseType) && !t.IsAbstract))
                    {
                        elementList.Add(new DashboardElementInfo(type));
                    }
                }
                catch { }
            }

            return elementList;
        }

        /// <summary>
        /// Populates the provided root node with all elements provided.
        /// </summary>
        private void AddElementNodes(TreeNode rootNode, List<DashboardElementInfo> elements)
        {
            // Elements are grouped into folders named by ModuleName; the first element of a module
            // creates its folder and later ones reuse it.
            foreach (DashboardElementInfo element in elements)
            {
                // The Tag set below carries the DashboardElementInfo that dragging and
                // ItemSelected pass on.
                TreeNode folder = GetFolderNode(rootNode.Nodes, element.ModuleName, contextElementLibrary);
                folder.Nodes.Add(new TreeNode(element.TypeName)
                {
                    Text = element.TypeName,
                    Tag = element,
                    ImageIndex = ElementImageIndex,
                    SelectedImageIndex = ElementImageIndex,
                    ContextMenuStrip = contextElementLibrary
                });
            }
        }
        
        /// <summary>
        /// Adds a node for the page to its system folder under the provided root node.
        /// </summary>
        private void AddPageNode(TreeNode root, TaskInfo task)
        {
            // Pages are grouped into folders by their system's Type, with the folder created the
            // first time it is needed.
            TreeNode folder = GetFolderNode(root.Nodes, task.System.Type, contextPageLibrary);
            
            // Set the task text to the task's "display" name
            string text = GetPageName(task.System.Name, task.System.SubCategory);
            folder.Nodes.Add(new TreeNode(string.Format("{0}", text))
            {
                Text = text,
                Tag = task,
                ImageIndex = PageImageIndex,
                SelectedImageIndex = PageImageIndex,
                ContextMenuStrip = contextPageLibrary
            });
        }

        /// <summary>
        /// For example, system "Sales Dashboards" with subcategory "Weekly" becomes "Sales -
        /// Weekly". "Dashboards" is tested first so that the plural is removed whole and no
        /// trailing "s" is left. Replace removes every occurrence, but Trim only cleans the ends of
        /// the text.
        /// </summary>
        private string GetPageName(string systemName, string subcategory)
        {
            string pageName = systemName;
            
            if (pageName.Contains("Dashboards"))
            {
                pageName = pageName.Replace("Dashboards", string.Empty).Trim();
            }
            else if (pageName.Contains("Dashboard"))
            {
                pageName = pageName.Replace("Dashboard", string.Empty).Trim();
            }
            
            if (!string.IsNullOrEmpty(subcategory))
            {
                pageName = pageName + " - " + subcategory;
            }

            return pageName;
        }
        
        /// <summary>
        /// Gets or set the list of pages and page templates available
        /// </summary>
        public List<TaskInfo> TaskList
        {
            // Returns the filtered list, which can hold fewer entries than the list that was
            // assigned.
            get { return _taskList; }
            set
            {
                // Each entry's type is resolved from "TypeName, AssemblyName". A type that can't
                // be resolved gives null, the ?. comparison is then not true, and the entry is
                // dropped. ShowPages then rebuilds the tree from the filtered list.
                this._taskList = value.Where(t => Type.GetType(t.TypeName + ", " + t.AssemblyName)?.IsSubclassOf(typeof(BaseDashboardTask)) == true).ToList();
                ShowPages();
            }
        }

        public ILog Log { get; set; }
        
        /// <summary>
        /// Occurs when the user double-clicks on an task, allowing the main shell to add the page to the main UI.
        /// </summary>
        public event EventHandler<TaskLibraryItemSelectedEventArgs> ItemSelected;

        /// <summary>
        /// Occurs when the user clicks the "Refresh" link in the context menu.
        /// </summary>
        public event EventHandler RefreshTasksClicked;       
        
        /// <summary>
        /// Clears the search box.
        /// </summary>
        public void ClearSearch()
        {
            // Assigning the empty string fires TextChanged, which puts the saved root back in the
            // tree.
            if (!string.IsNullOrEmpty(txtSearch.Text))
            {
                txtSearch.Text = string.Empty;
            }
        }
        
        /// <summary>
        /// Gives focus to the search box.
        /// </summary>
        public void FocusSearch()
        {
            txtSearch.Focus();
            // Selecting all the text lets the user's next keystrokes replace the old term.
            txtSearch.SelectAll();
        }
        #endregion
        
        #region Private Methods

        /// <summary>
        /// Looks only in the given collection, not deeper, and matches by node Name.
        /// TreeNodeCollection keys ignore case, so names that differ only in case share one folder.
        /// A new folder gets the closed-folder icon and no Tag.
        /// </summary>
        private TreeNode GetFolderNode(TreeNodeCollection collection, string name, ContextMenuStrip contextMenu)
        {
            TreeNode folder;
            
            if (collection.ContainsKey(name))
            {
                folder = collection[name];
            }
            else
            {
                folder = new TreeNode();
                folder.Text = folder.Name = name;
                folder.ImageIndex = FolderClosedImageIndex;
                folder.ContextMenuStrip = contextMenu;
                collection.Add(folder);
            }

            return folder;
        }

        /// <summary>
        /// Call to the parent (application) to let it know that an task item has been selected by the user.
        /// </summary>
        private void InvokeItemSelected()
        {
            // Folder nodes have no Tag, so activating a folder raises nothing; the event fires
            // only for page or element nodes.
            if (ItemSelected != null && tvDashboardLibrary.SelectedNode != null && tvDashboardLibrary.SelectedNode.Tag != null)
            {
                ItemSelected(this, new TaskLibraryItemSelectedEventArgs()
                {
                    SelectedNode = tvDashboardLibrary.SelectedNode
                });
            }
        }

        /// <summary>
        /// Enter inside the tree activates the selected node. Down in the search box moves focus to
        /// the tree and selects its first top-level node, which is the root folder. Every key is
        /// still passed on to the base handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Return)
            {
                if (tvDashboardLibrary.ContainsFocus)
                {
                    InvokeItemSelected();
                }
            }
            else if (keyData == Keys.Down && txtSearch.Focused)
            {
                tvDashboardLibrary.Focus();
                if (tvDashboardLibrary.Nodes.Count > 0) tvDashboardLibrary.SelectedNode = tvDashboardLibrary.Nodes[0];
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region Task Search
        /// <summary>
        /// Starts as true, so before any element view has been shown, search works on pages.
        /// </summary>
        private bool _isDisplayingPages = true;

        /// <summary>
        /// Every change rebuilds the whole tree. One character enables the clear button and two
        /// start a search. For example, typing "s" leaves the saved root showing, while "sa"
        /// replaces it with a new results folder.
        /// </summary>
        private void txtTaskLibrarySearch_TextChanged(object sender, EventArgs e)
        {
            tvDashboardLibrary.BeginUpdate();
            tvDashboardLibrary.Nodes.Clear();

            btnTaskLibraryClearSearch.Enabled = (txtSearch.Text.Length >= 1);

            if (txtSearch.Text.Length >= 2)
            {
                // The results folder has the same name as the root it stands in for, but no
                // context menu or icon index is set on it here.
                TreeNode searchResultFolder = new TreeNode();

                if (_isDisplayingPages)
                {
                    searchResultFolder.Text = searchResultFolder.Name = PageLibraryRootName;
                    tvDashboardLibrary.Nodes.Add(searchResultFolder);

                    foreach (TaskInfo task in GetPageSearchResults(txtSearch.Text))
                    {
                        if (!string.IsNullOrEmpty(task.Name))
                        {
                            AddPageNode(searchResultFolder, task);
                        }
                    }
                }
                else
                {
                    searchResultFolder.Text = searchResultFolder.Name = ElementLibraryRootName;
                    tvDashboardLibrary.Nodes.Add(searchResultFolder);

                    AddElementNodes(searchResultFolder, GetElementSearchResults(txtSearch.Text));
                }

                tvDashboardLibrary.Sort();
                tvDashboardLibrary.ExpandAll();
                searchResultFolder.EnsureVisible();
            }
            else
            {
                // The same saved clone is added back each time, so it shows the tree as it was at
                // the end of the last ShowPages or ShowElementsForPage call.
                TreeNode rootNodeToShow = _isDisplayingPages ? _pageLibraryRoot : _elementLibraryRoot;

                tvDashboardLibrary.Nodes.Add(rootNodeToShow);
                rootNodeToShow.Expand();
                rootNodeToShow.EnsureVisible();
            }

            tvDashboardLibrary.EndUpdate();
        }

        /// <summary>
        /// A task matches when each search word is the start of some word in its text. The first
        /// check uses the system name plus subcategory, and the second adds the task's Name. For
        /// example, "sal wee" matches system "Sales" with subcategory "Weekly". Splitting on a
        /// single space means a doubled space makes an empty word, and an empty word matches any
        /// text.
        /// </summary>
        private List<TaskInfo> GetPageSearchResults(string searchTerm)
        {
            List<TaskInfo> searchResults = new List<TaskInfo>();
            if (_taskList != null)
            {
                string[] searchWords = searchTerm.ToLower().Split(' '); // Split the search into separate words
                foreach (TaskInfo item in _taskList)
                {
                    // The raw system name is searched, so words such as "Dashboard" that
                    // GetPageName removes from the node text can still match. Parentheses are
                    // removed so that "(beta)" matches "beta".
                    string systemLoweredText = (!string.IsNullOrEmpty(item.System.SubCategory) ? item.System.Name + " " + item.System.SubCategory : item.System.Name).ToLower();
                    systemLoweredText = systemLoweredText.Replace("(", "").Replace(")", "");

                    // Split the content into individual words (for more strict word searching)
                    string[] systemParts = systemLoweredText.ToLower().Split(' ');
                    if (searchWords.All(s => systemParts.Where(t => t.StartsWith(s)).Count() > 0))
                    {
                        searchResults.Add(item);
                    }
                    else
                    {
                        string searchableTaskName = systemLoweredText + " " + (item.Name ?? string.Empty).ToLower();

                        // Split the content into individual words (for more strict word searching)
                        string[] taskNameParts = searchableTaskName.Split(' ');

                        // Check that all words entered by the user are found in the search text
                        if (searchWords.All(s => taskNameParts.Where(t => t.StartsWith(s)).Count() > 0))
                        {
                            searchResults.Add(item);
                        }
                    }
                }
            }

            return searchResults;
        }

        /// <summary>
        /// Uses the same prefix rule as page search, first on ModuleName alone and then on
        /// ModuleName plus TypeName.
        /// </summary>
        private List<DashboardElementInfo> GetElementSearchResults(string searchTerm)
        {
            List<DashboardElementInfo> searchResults = new List<DashboardElementInfo>();
            if (_elementList != null)
            {
                string[] searchWords = searchTerm.ToLower().Split(' '); // Split the search into separate words
                foreach (DashboardElementInfo element in _elementList)
                {
                    string loweredModuleName = element.ModuleName.ToLower();

                    string[] moduleParts = loweredModuleName.Split(' ');
                    if (searchWords.All(s => moduleParts.Where(t => t.StartsWith(s)).Count() > 0))
                    {
                        searchResults.Add(element);
                    }
                    else
                    {
                        string searchableElementName = loweredModuleName + " " + element.TypeName.ToLower();

                        // Split the content into individual words (for more strict word searching)
                        string[] typeParts = searchableElementName.Split(' ');

                        // Check that all words entered by the user are found in the search text
                        if (searchWords.All(s => typeParts.Where(t => t.StartsWith(s)).Count() > 0))
                        {
                            searchResults.Add(element);
                        }
                    }
                }
            }

            return searchResults;
        }
        #endregion

        #region Drag and Drop
        private void tvDashboardLibrary_AfterExpand(object sender, TreeViewEventArgs e)
        {
            // Any node that expands gets the open-folder icon, and only folders have children to
            // expand.
            e.Node.ImageIndex = e.Node.SelectedImageIndex = FolderOpenImageIndex;
        }

        private void tvDashboardLibrary_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            e.Node.ImageIndex = e.Node.SelectedImageIndex = FolderClosedImageIndex;
        }

        private void tvDashboardLibrary_MouseDown(object sender, MouseEventArgs e)
        {
            // The node under the cursor is selected before a click, drag or context menu is
            // handled; GetNodeAt returns null over empty space, which clears the selection.
            tvDashboardLibrary.SelectedNode = tvDashboardLibrary.GetNodeAt(e.X, e.Y);
        }

        private void tvDashboardLibrary_DoubleClick(object sender, EventArgs e)
        {
            InvokeItemSelected();
        }

        private void tvDashboardLibrary_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Set the selected tree node when right-clicking
            ((TreeView)sender).SelectedNode = e.Node;
        }

        private void tvDashboardLibrary_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Only nodes whose Tag is a TaskInfo or DashboardElementInfo are dragged, so dragging
            // a folder starts nothing. The payload holds the node, its Tag and the process id, and
            // the drop may copy or move.
            TreeNode node = (TreeNode)e.Item;

            // get the Process ID to drag across processes
            int procId = Process.GetCurrentProcess().Id;
            
            // need a valid node
            if (node != null && node.Tag != null && (node.Tag is TaskInfo || node.Tag is DashboardElementInfo))
            {
                // create a data object
                DataObject data = new DataObject(new DragTreeTransport() { ProcessId = procId, DraggedTreeNode = node, Task = node.Tag });
                tvDashboardLibrary.DoDragDrop(data, DragDropEffects.Copy | DragDropEffects.Move);
            }
        }
        #endregion

        #region Button / Link Clicks

        private void btnTaskLibraryClearSearch_Click(object sender, EventArgs e)
        {
            ClearSearch();
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Refreshing pages is left to whoever handles RefreshTasksClicked; with no handler,
            // the click does nothing.
            if (RefreshTasksClicked != null) RefreshTasksClicked(this, EventArgs.Empty);
        }

        private void refreshElementsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Refreshing elements rescans the assemblies for the stored page directly.
            ShowElementsForPage(_currentPage);
        }

        private void contextPageLibrary_Opening(object sender, CancelEventArgs e)
        {
            // "Add to Dashboard" is enabled only on nodes with a Tag, that is on pages and not on
            // folders.
            addPageToolStripMenuItem.Enabled = tvDashboardLibrary.SelectedNode.Tag != null;
        }


        private void addPageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InvokeItemSelected();
        }
        
        private void contextElementLibrary_Opening(object sender, CancelEventArgs e)
        {
            // "Add to Page" is enabled in the same way, only for element nodes with a Tag.
            addElementToolStripMenuItem.Enabled = tvDashboardLibrary.SelectedNode.Tag != null;
        }

        private void addElementToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InvokeItemSelected();
        }
        #endregion

        #region Panel Search

        /// <summary>
        /// Shows the state left by the last EnableSearch or DisableSearch call, and is false until
        /// one of them runs.
        /// </summary>
        public bool IsSearchingEnabled
        {
            get { return _isSearchingEnabled; }
            private set { _isSearchingEnabled = value; }
        }

        public void DisableSearch()
        {
            txtSearch.Enabled = false;
            btnTaskLibraryClearSearch.Enabled = false;

            IsSearchingEnabled = false;
        }

        public void EnableSearch()
        {
            IsSearchingEnabled = true;

            txtSearch.Enabled = true;
            // The clear button is enabled here even when the box is empty, while TextChanged
            // enables it only when the box holds text.
            btnTaskLibraryClearSearch.Enabled = true;
        }

        #endregion

        #region ITaskLibrary Members

        /// <summary>
        /// Gets the library name.
        /// </summary>
        public string DisplayName
        {
            // A fixed name that does not depend on which view is showing.
            get { return "Dashboards"; }
        }

        #endregion
    }
}

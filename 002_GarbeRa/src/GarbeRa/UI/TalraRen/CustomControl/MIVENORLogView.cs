/*
 * Shows a project's log file as a checkable tree of up to three levels and lets the user search,
 * copy and delete entries. LoadData queries ILogService on a worker thread behind a loading
 * overlay, turns the returned models into LogTreeNode objects, and re-expands the nodes that were
 * open before, matched by log Id. User check changes spread to children, parents and certain
 * neighbouring siblings, and that check state drives which context menu items are enabled and what
 * the copy, delete and GetListCheckedCommandLog paths collect. Search state (flattened result ids,
 * cursor, last query options and the highlighted id) is shared between LogSearchEvent and the
 * DrawNode handler. The view registers with the event bus when built, so HandleRefreshLog can
 * reload it, and unregisters when its handle is destroyed.
 */
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using GarbeRa.Services;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Impl;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Forms;
using GarbeRa.UI.Models;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;
using Log = GarbeRa.Services.Database.Models.Log;

namespace GarbeRa.UI.TalraRen.CustomControl
{
    internal class MIVENORLogView : TreeView
    {
        #region Variable

        /// <summary>
        /// Resolved once per view and used for loading, removing and clearing logs; LogSearchEvent
        /// resolves its own instance for searching.
        /// </summary>
        private readonly ILogService _logService = ServiceProvider.GetService<ILogService>();
        /// <summary>
        /// When this is empty, LoadData builds a path from the last opened project and stores it
        /// here, so later reloads, deletes and searches reuse it.
        /// </summary>
        private string _logPath;

        /// <summary>
        /// A new dialog is created on each Ctrl+F or Search menu click; LogSearchEvent and
        /// ShowSearchResult write into whichever dialog was created last.
        /// </summary>
        private LogSearchForm _logSearchForm;

        /// <summary>
        /// Cursor into _idsLogforSearch: it starts at 0 and moves forward when SearchUpMethod is
        /// true, and starts at the last index and moves backward otherwise.
        /// </summary>
        private int _indexSearch = 0;
        /// <summary>
        /// Options of the last executed query; any difference from the incoming model makes
        /// LogSearchEvent run a new SearchLogTree instead of stepping to the next match.
        /// </summary>
        private bool _previousSearchUpMethod = true;
        private bool _previousCaseSensitive = false;
        private bool _previousCheckHalfwidth = false;

        /// <summary>
        /// Total match count and the 1-based position of the current match, both shown in the
        /// search dialog; the position wraps from total + 1 back to 1.
        /// </summary>
        private int _searchLogTotalResult;
        private int _searchLogOrderResult;
        /// <summary>
        /// When true, ConvertLogTreeToNodeTree reverses the order of top-level nodes only; the
        /// children keep their order.
        /// </summary>
        private bool _isReverseLogtree;

        #endregion

        #region Loading

        /// <summary>
        /// Overlay controls exist only while a load is running; HideLoadingLogView nulls them, and
        /// CenterLoadingControls places the cancel button only when one is set.
        /// </summary>
        private Panel _panelLoading;
        private PictureBox _loadingPictureBox;
        private Button _btnCancelLoading;

        /// <summary>
        /// Repeated LoadData calls reuse the overlay already present rather than stacking a second
        /// panel over the tree.
        /// </summary>
        public void ShowLoadingLogView()
        {
            if (_panelLoading != null && Controls.Contains(_panelLoading))
            {
                return;
            }

            _panelLoading = new Panel
            {
                Name = "panelLoadingLogView",
                Dock = DockStyle.Fill,
                BackColor = Color.FromArgb(128, Color.White)
            };

            // The 100-unit square is passed through GetPixel for this control, and Zoom keeps the
            // image's aspect ratio inside it.
            int pictureBoxSize = Utils.FunctionUtils.GetPixel(100, this);
            _loadingPictureBox = new PictureBox
            {
                Image = Resources.icon_loading,
                Width = pictureBoxSize,
                Height = pictureBoxSize,
                SizeMode = PictureBoxSizeMode.Zoom
            };

            _panelLoading.Controls.Add(_loadingPictureBox);

            Controls.Add(_panelLoading);
            // BringToFront keeps the overlay above the tree, and centering runs after Controls.Add
            // so the docked panel already has its size.
            _panelLoading.BringToFront();
            CenterLoadingControls();
        }

        /// <summary>
        /// Disposing the panel also disposes the picture box it contains; nulling the fields lets
        /// the next ShowLoadingLogView build fresh controls and makes CenterLoadingControls a no-op
        /// in the meantime.
        /// </summary>
        public void HideLoadingLogView()
        {
            if (_panelLoading != null && Controls.Contains(_panelLoading))
            {
                Controls.Remove(_panelLoading);
                _panelLoading.Dispose();
                _panelLoading = null;
                _loadingPictureBox = null;
                _btnCancelLoading = null;
            }
        }

        /// <summary>
        /// Called on show and on every resize, because the panel fills the view and its size
        /// follows it.
        /// </summary>
        private void CenterLoadingControls()
        {
            if (_panelLoading == null || _loadingPictureBox == null)
            {
                return;
            }

            int panelWidth = _panelLoading.Width;
            int panelHeight = _panelLoading.Height;
            int pictureWidth = _loadingPictureBox.Width;
            int pictureHeight = _loadingPictureBox.Height;
            int centerX = (panelWidth - pictureWidth) / 2;
            // Example: a 400x300 panel with a 100-unit picture gives centerX 150 and pictureY 100
            // minus GetPixel(20); the upward shift leaves room for the cancel button, which goes
            // 10 units below the picture.
            int pictureY = (panelHeight - pictureHeight) / 2 - Utils.FunctionUtils.GetPixel(20, this);
            _loadingPictureBox.Location = new Point(centerX, pictureY);

            if (_btnCancelLoading != null)
            {
                _btnCancelLoading.Location = new Point(centerX, pictureY + pictureHeight + Utils.FunctionUtils.GetPixel(10, this));
            }
        }

        /// <summary>
        /// Task.Yield returns to the message loop so the freshly added overlay can paint before the
        /// log query starts; the 30 ms delay gives the paint more time to finish.
        /// </summary>
        private async Task WaitForUIRenderAsync()
        {
            await Task.Yield();
            await Task.Delay(30);
        }

        /// <summary>
        /// Recentering after base.OnResize uses the panel's new docked size.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            CenterLoadingControls();
        }

        #endregion

        #region Private Variable

        /// <summary>
        /// Win32 mouse message ids; WndProc intercepts double-click and wheel messages.
        /// </summary>
        private const int WM_LBUTTONDBLCLK = 0x0203;
        private const int WM_MOUSEWHEEL = 0x020A;
        private const int WM_LBUTTONUP = 0x0202;

        /// <summary>
        /// 0x1100 is the TreeView message base, and the 0x4 extended style asks the native control
        /// to double-buffer its own painting; OnHandleCreated sends it.
        /// </summary>
        private const int TVM_SETEXTENDEDSTYLE = 0x1100 + 44;
        private const int TVM_GETEXTENDEDSTYLE = 0x1100 + 45;
        private const int TVS_EX_DOUBLEBUFFER = 0x4;

        /// <summary>
        /// A double-click on a node whose command exactly matches one of these strings is ignored
        /// and raises no LogTreeClickEvent.
        /// </summary>
        private static readonly List<string> DIRECTORY_COMMANDS =
        [
            "CREATE SCRIPT", "CREATE LOG", "CREATE SOURCE", "CREATE TABLE", "CREATE EXPORT",
            "RENAME SCRIPT", "RENAME LOG", "RENAME SOURCE", "RENAME TABLE", "RENAME EXPORT",
            "COPY SCRIPT", "COPY LOG", "COPY SOURCE", "COPY TABLE", "COPY EXPORT",
            "PASTE SCRIPT", "PASTE LOG", "PASTE SOURCE", "PASTE TABLE", "PASTE EXPORT",
            "MOVE SCRIPT", "MOVE LOG", "MOVE SOURCE", "MOVE TABLE", "MOVE EXPORT",
            "DELETE SCRIPT", "DELETE LOG", "DELETE SOURCE", "DELETE TABLE", "DELETE EXPORT", "CREATE"
        ];

        /// <summary>
        /// In AfterCheck, checking a third-level node with one of these commands copies its state
        /// to its parent, and CheckPrevNode never copies a state onto a previous sibling with one
        /// of these commands.
        /// </summary>
        private static readonly List<string> COMMANDS_LEVEL3_KEYWORD =
        [
            "EXTRACT", "SORT", "SUMMARIZE", "EXPORT", "CROSSTAB", "DELETE_FIELD", "DEFINE", "RENAME FIELD",
            "DEFINE TYPE FIELD", "AGE", "SIZE", "SAMPLE", "EVALUATE", "COMPLEMENT", "SEQUENCE", "GAPS", "BENFORD",
            "DUPLICATES", "VERIFY", "FUZZYDUP", "GROUPEXTRACT", "TEMPLATE IMPORT", "DEVIATION", "KEYWORDEXTRACT",
            "HISTOGRAM", "STRATIFY", "TEXTSPLIT", "VSTACK", "HISTOGRAM"
        ];

        /// <summary>
        /// Result tree from the last SearchLogTree call; only its second- and third-level ids are
        /// used to locate matches.
        /// </summary>
        private List<LogTreeModel> _logDataBySearch = [];
        /// <summary>
        /// Flattened in the same order LogSearchEvent walks the displayed tree: each second-level
        /// id followed by its third-level ids; top-level ids are not included.
        /// </summary>
        private List<int> _idsLogforSearch = [];
        /// <summary>
        /// Stored already normalized, so the match positions that DrawNode finds line up with the
        /// normalized text of second- and third-level nodes.
        /// </summary>
        private string _previousSearchText = string.Empty;
        /// <summary>
        /// Log Id of the node whose matches DrawNode highlights; -1 means none, and every LoadData
        /// resets it.
        /// </summary>
        private int _currentIdSearch = -1;
        /// <summary>
        /// Last node scrolled to by a search; its row is invalidated when a new query starts so the
        /// old highlight is painted away.
        /// </summary>
        private LogTreeNode _oldNodeHightLight;

        #endregion

        /// <summary>
        /// Receives the logs chosen by a double-click, already ordered by CreatedAt.
        /// </summary>
        public LogTreeClick LogTreeClickEvent { get; set; }

        /// <summary>
        /// BeginUpdate and EndUpdate hold back repainting while the nodes go; the cached search
        /// result tree is dropped as well.
        /// </summary>
        public void ClearTreeNode()
        {
            BeginUpdate();

            foreach (LogTreeNode node in Nodes)
            {
                node.Nodes.Clear();
                foreach (LogTreeNode lev1Node in node.Nodes)
                {
                    lev1Node.Nodes.Clear();
                }
            }

            Nodes.Clear();
            // Only the search result tree is cleared; the id list, cursor and last query text stay
            // as they were.
            _logDataBySearch.Clear();

            EndUpdate();
        }

        /// <summary>
        /// Ids rather than node references are kept, because LoadData replaces every node object
        /// with a new one.
        /// </summary>
        private HashSet<int> _expandedNodes = [];

        /// <summary>
        /// Depth-first over all levels; an expanded node without LogInfo cannot be remembered and
        /// comes back collapsed.
        /// </summary>
        private void SaveExpandedNodes(TreeNodeCollection nodes)
        {
            foreach (LogTreeNode node in nodes)
            {
                if (node.IsExpanded)
                {
                    Log? nodeInfo = node.LogInfo;
                    if (nodeInfo != null)
                    {
                        _expandedNodes.Add(nodeInfo.Id);
                    }
                }
                if (node.Nodes.Count > 0)
                {
                    SaveExpandedNodes(node.Nodes);
                }
            }
        }

        /// <summary>
        /// Expanding a parent before visiting its children lets nested expanded nodes open as well;
        /// each Expand raises AfterExpand, which may resize the view.
        /// </summary>
        private void RestoreExpandedNodes(TreeNodeCollection nodes)
        {
            foreach (LogTreeNode node in nodes)
            {
                Log? nodeInfo = node.LogInfo;
                {
                    if (nodeInfo != null && _expandedNodes.Contains(nodeInfo.Id))
                    {
                        node.Expand();
                    }
                }
                if (node.Nodes.Count > 0)
                {
                    RestoreExpandedNodes(node.Nodes);
                }
            }
        }

        /// <summary>
        /// LoadData is async void, so it runs only up to its first await here; the draw mode, row
        /// height and menu are set while the query is still pending.
        /// </summary>
        public MIVENORLogView(string path, bool isReverseLogTree = false)
        {
            DoubleBuffered = true;
            BorderStyle = BorderStyle.None; // as every caller sets it: set later, once LoadData has made the handle, Mono recreates the handle and the loading panel's window stays over the rows
            _logPath = path;
            // Checkboxes are required by the AfterCheck logic and by the state-image hit test in
            // WndProc.
            CheckBoxes = true;
            _isReverseLogtree = isReverseLogTree;
            LoadData();

            // With OwnerDrawText the native control still draws lines, expanders and checkboxes,
            // and DrawNode paints only each node's text area.
            DrawMode = TreeViewDrawMode.OwnerDrawText;
            DrawNode += MIVENORLogView_DrawNode;
            // The status dot drawn at a 5-unit offset with a 12-unit size in DrawNode is sized to
            // fit inside this row height.
            ItemHeight = Utils.FunctionUtils.GetPixel(25, this);

            CreateContextMenu();

            // Registered by handler name so the bus can call HandleRefreshLog; OnHandleDestroyed
            // undoes this registration.
            Services.Impl.EventBusService.Instance.Register(this, nameof(HandleRefreshLog));
        }

        /// <summary>
        /// Runs from the constructor and from every LoadData, replacing the whole strip; item order
        /// fixes the indexes used elsewhere: 0 search, 1 copy, 2 delete selected, 3 delete all.
        /// </summary>
        private void CreateContextMenu()
        {
            ContextMenuStrip?.Dispose();
            ContextMenuStrip = new();
            var menuSearchStrip = ContextMenuStrip.Items.Add(Languages.ContextMenuSearchLog);
            var menuCopyStrip = ContextMenuStrip.Items.Add(Languages.ContextMenuCopyLog);
            var menuRemoveLogSelected = ContextMenuStrip.Items.Add(Languages.ContextMenuDeleteSeletedLog);
            var menuRemoveLogAll = ContextMenuStrip.Items.Add(Languages.ContextMenuDeleteAllLog);

            menuCopyStrip.Click += MenuCopyStrip_Click;
            menuRemoveLogSelected.Click += MenuRemoveSelectedLog_Click;
            menuRemoveLogAll.Click += MenuRemoveALL_ClickAsync;
            menuSearchStrip.Click += MenuSearch_Click;
            // Removing each tree handler before adding it keeps a single subscription even though
            // this method runs on every reload.
            NodeMouseDoubleClick -= MIVENORLogView_NodeMouseDoubleClick;
            NodeMouseDoubleClick += MIVENORLogView_NodeMouseDoubleClick;
            AfterCheck -= MIVENORLogView_AfterCheck;
            AfterCheck += MIVENORLogView_AfterCheck;
            AfterExpand -= MIVENORLogView_AfterExpand;
            AfterExpand += MIVENORLogView_AfterExpand;
            KeyPress -= MIVENORLogView_KeyPress;
            KeyPress += MIVENORLogView_KeyPress;
            // Copy and delete-selected stay disabled until AfterCheck finds a checked node, so a
            // reload disables them again.
            ContextMenuStrip.Items[1].Enabled = false;
            ContextMenuStrip.Items[2].Enabled = false;
        }

        /// <summary>
        /// Fires only when Control alone is held, so Ctrl+Shift+F does not open the dialog; the
        /// dialog is modal, owned by this view, and prefilled with the previous query and counters.
        /// </summary>
        private void MIVENORLogView_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (ModifierKeys == Keys.Control)
            {
                // Ctrl+F arrives in KeyPress as control character 6 rather than as the letter.
                if (e.KeyChar.ToString() == "\u0006")
                {
                    _logSearchForm = new LogSearchForm(){LogPath = _logPath};
                    _logSearchForm.SearchTotalResult = _searchLogTotalResult;
                    _logSearchForm.SearchOrderResult = _searchLogOrderResult;
                    _logSearchForm.SetValue(_previousSearchText);
                    _logSearchForm.LogSearchEvent += LogSearchEvent;
                    _logSearchForm.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Top-level nodes without children count as groups of their own; for top-level nodes with
        /// children, each checked second-level node and its checked third-level children form a
        /// group, and a blank string closes each group in the text list.
        /// </summary>
        public (List<Log>, List<string>) GetListCheckedCommandLog()
        {
            List<Log> listNodeChecked = [];
            List<string> listStrCheckedLogs = [];
            int countLogSelectedByUser = 0;

            foreach (LogTreeNode fistNode in Nodes)
            {
                if (fistNode.Nodes.Count == 0)
                {
                    if (fistNode.Checked)
                    {
                        listStrCheckedLogs.Add(fistNode.LogInfo.Body);
                        listNodeChecked.Add(fistNode.LogInfo);
                        // The blank entry separates this group from the next in the returned text
                        // list.
                        listStrCheckedLogs.Add(string.Empty);
                        countLogSelectedByUser++;
                    }
                }
                else
                {
                    foreach (LogTreeNode secondNode in fistNode.Nodes)
                    {
                        if (secondNode.Checked)
                        {
                            listStrCheckedLogs.Add(secondNode.LogInfo.Body);
                            listNodeChecked.Add(secondNode.LogInfo);

                            foreach (LogTreeNode thirdNode in secondNode.Nodes)
                            {
                                if (thirdNode.Checked)
                                {
                                    listStrCheckedLogs.Add(thirdNode.LogInfo.Body);
                                    listNodeChecked.Add(thirdNode.LogInfo);
                                }
                            }
                            // Third-level nodes are collected only under a checked parent, and the
                            // blank line is added once the whole group is in.
                            listStrCheckedLogs.Add(string.Empty);
                            countLogSelectedByUser++;
                        }
                    }
                }
            }

            // Log objects are returned only when exactly one group is checked. Example: two
            // checked second-level nodes A and B give an empty log list, but the text list keeps
            // A.Body, "", B.Body, "".
            if (countLogSelectedByUser > 1)
            {
                listNodeChecked.Clear();
            }

            return (listNodeChecked, listStrCheckedLogs);
        }

        #region Refresh LogView

        /// <summary>
        /// The argument is ignored; the view reloads only when its log file belongs to the last
        /// opened project.
        /// </summary>
        public void HandleRefreshLog(object obj)
        {
            string nameProjectLog = Path.GetFileNameWithoutExtension(_logPath);
            // Example: a path ending in Audit.log yields Audit, which must equal NameProject
            // exactly (ordinal, case-sensitive); an empty path never reloads.
            if (string.IsNullOrEmpty(nameProjectLog) || !string.Equals(AppSettingUtils.LastProjectInfo.NameProject, nameProjectLog))
            {
                return;
            }

            LoadData();
        }

        #endregion

        #region LoadData

        /// <summary>
        /// Overlay first, then a yield so it paints, then state capture, the query on a worker
        /// thread, and the node rebuild back on the UI thread; every exception is caught here,
        /// since an async void method cannot pass one back to its caller.
        /// </summary>
        private async void LoadData()
        {
            ShowLoadingLogView();
            // Nothing on the tree changes before this await, so the overlay appears before the
            // tree is touched.
            await WaitForUIRenderAsync();

            // Resetting the highlighted id clears any search highlight on the rebuilt nodes.
            _currentIdSearch = -1;
            _expandedNodes.Clear();
            // Expansion must be captured here, while the old nodes are still in the tree.
            SaveExpandedNodes(Nodes);
            CreateContextMenu();

            try
            {
                if (string.IsNullOrEmpty(_logPath))
                {
                    // The default location is the project path, the key of the mapping's second
                    // entry, and the project name with a .log extension, so it depends on the
                    // mapping's enumeration order.
                    _logPath = Path.Combine(AppSettingUtils.LastProjectInfo.Path,
                        ProjectDirectoryService._mappingObjectType.ElementAt(1).Key,
                        $"{AppSettingUtils.LastProjectInfo.NameProject}.log");
                }

                // When the file is missing the current nodes are left as they are; the finally
                // block then calls HideLoadingLogView again, which does nothing because the panel
                // has already been removed.
                if (!File.Exists(_logPath))
                {
                    HideLoadingLogView();
                    return;
                }

                // Chạy query trên nền khác
                var logData = await Task.Run(() => _logService.GetLogTree(_logPath));

                // Convert và render UI
                var treeNodes = ConvertLogTreeToNodeTree(logData);
                // Expansion is restored only after AddRange, because Expand needs the nodes to be
                // in the tree.
                Nodes.Clear();
                Nodes.AddRange(treeNodes.ToArray());
                RestoreExpandedNodes(Nodes);

                // After a reload the hosting panel is scrolled back to its top.
                if (Parent != null)
                {
                    (Parent as Panel)!.VerticalScroll.Value = 0;
                }
            }
            catch (ServiceException ev)
            {
                // Service failures show their own GetMessage text, and any other exception shows
                // its Message.
                MessageUtil.ShowErrorMessage(ev.GetMessage());
            }
            catch (Exception ex)
            {
                MessageUtil.ShowErrorMessage(ex.Message);
            }
            finally
            {
                // The overlay is removed on success, on error, and after the missing-file return.
                HideLoadingLogView();
            }
        }

        /// <summary>
        /// Top-level text is used as given, while second- and third-level text passes through
        /// NormalizeForDisplay; any Children below the third level are dropped.
        /// </summary>
        private List<LogTreeNode> ConvertLogTreeToNodeTree(List<LogTreeModel> logData)
        {
            List<LogTreeNode> nodeTree = [];

            foreach (var treeModel in logData)
            {
                LogTreeNode mainNode = new()
                {
                    Text = treeModel.Text,
                    LogInfo = treeModel.Log
                };

                // Nodes[^1] in the inner loop is the second-level node just added, so third-level
                // nodes attach to the correct parent.
                foreach (var treeModel2 in treeModel.Children)
                {
                    mainNode.Nodes.Add(new LogTreeNode()
                    {
                        Text = NormalizeForDisplay(treeModel2.Text),
                        LogInfo = treeModel2.Log
                    });

                    foreach (var treeModel3 in treeModel2.Children)
                    {
                        mainNode.Nodes[^1].Nodes.Add(new LogTreeNode()
                        {
                            Text = NormalizeForDisplay(treeModel3.Text),
                            LogInfo = treeModel3.Log
                        });
                    }
                }

                nodeTree.Add(mainNode);
            }

            // Only the top-level order is reversed, so the groups come out in the opposite order
            // while the entries inside each group keep theirs.
            if (_isReverseLogtree)
            {
                nodeTree.Reverse();
            }

            return nodeTree;
        }

        #endregion

        #region Check Node Event Control

        /// <summary>
        /// Setting Checked from code raises AfterCheck with TreeViewAction.Unknown, and that early
        /// return means only the user's own click or key spreads state; the cascading assignments
        /// below do not trigger further rounds.
        /// </summary>
        private void MIVENORLogView_AfterCheck(object? sender, TreeViewEventArgs e)
        {
            // BeginInvoke defers the work until the current check event has finished.
            this.BeginInvoke((Action)(() =>
            {
                // Programmatic check changes stop here, so the propagation below runs once per
                // user action.
                if (e.Action == TreeViewAction.Unknown)
                {
                    return;
                }

                // Clearing the selection removes the selected-row background that DrawNode would
                // otherwise paint.
                SelectedNode = null;

                // Descendants take the node's new state through CheckAllChildNodes.
                if (e.Node.Nodes.Count > 0)
                {
                    CheckAllChildNodes(e.Node);
                }

                if (e.Node.Parent != null)
                {
                    int count = 0;
                    // Third-level node: level-3 keyword commands mirror their state straight to
                    // the parent; any other command syncs related siblings through CheckPrevNode.
                    if (e.Node.Parent.Parent != null)
                    {
                        var nodeLog = (LogTreeNode)e.Node;
                        // Top-level nodes are never reached here, because this branch requires a
                        // grandparent.
                        if (COMMANDS_LEVEL3_KEYWORD.Contains(nodeLog.LogInfo.Command))
                        {
                            e.Node.Parent.Checked = e.Node.Checked;
                        }
                        else
                        {
                            CheckPrevNode(e.Node);
                        }
                    }

                    // Count of checked siblings, including the node just clicked, after any
                    // sibling updates above.
                    foreach (TreeNode node in e.Node.Parent.Nodes)
                    {
                        if (node.Checked)
                        {
                            count++;
                        }
                    }

                    // A second-level parent stays checked while at least one child is checked.
                    // Example: 1 of 3 children checked keeps the parent checked, and 0 of 3
                    // unchecks it.
                    if (e.Node.Parent.Parent != null)
                    {
                        if (count == 0)
                        {
                            e.Node.Parent.Checked = false;
                        }
                        else if (count == e.Node.Parent.Nodes.Count || count < e.Node.Parent.Nodes.Count)
                        {
                            e.Node.Parent.Checked = true;
                        }
                    }
                    else
                    {
                        // A top-level parent is checked only when all of its children are.
                        // Example: 2 of 3 checked leaves it unchecked; that assignment does not
                        // spread further down, because it comes from code.
                        if (count == e.Node.Parent.Nodes.Count)
                        {
                            e.Node.Parent.Checked = true;
                        }
                        else
                        {
                            e.Node.Parent.Checked = false;
                        }
                    }
                }

                // Copy and delete-selected follow whether any node in the first three levels is
                // checked after the changes above.
                if (CheckOneNodes())
                {
                    ContextMenuStrip!.Items[1].Enabled = true;
                    ContextMenuStrip.Items[2].Enabled = true;
                }
                else
                {
                    ContextMenuStrip!.Items[1].Enabled = false;
                    ContextMenuStrip.Items[2].Enabled = false;
                }
            }));
        }

        /// <summary>
        /// Co lien quan
        /// </summary>
        private static void CheckPrevNode(TreeNode node)
        {
            // A CREATE CHART node passes its state to the nearest earlier DEFINE RELATION CHART
            // sibling; any other node passes it to the immediately previous sibling, unless that
            // sibling is chart-related or a level-3 keyword command.
            if (node.PrevNode != null)
            {
                var nodeSelf = (LogTreeNode)node;
                if (nodeSelf.LogInfo.Command == "CREATE CHART")
                {
                    var nodeRelation = FindRelationChartNode(node);
                    if (nodeRelation != null)
                    {
                        ((LogTreeNode)nodeRelation).Checked = nodeSelf.Checked;
                    }
                }
                else
                {
                    var nodePrev = (LogTreeNode)node.PrevNode;
                    // Only one step back is taken, because the copied state comes from code and
                    // its own AfterCheck returns early.
                    if (nodePrev.LogInfo.Command != "CREATE CHART"
                        && nodePrev.LogInfo.Command != "DEFINE RELATION CHART"
                        && !COMMANDS_LEVEL3_KEYWORD.Contains(nodePrev.LogInfo.Command))
                    {
                        node.PrevNode.Checked = node.Checked;
                    }
                }
            }

            // A JOIN or COMPILE that directly follows the node takes the same state. Example:
            // checking OPEN before JOIN checks the JOIN too.
            if (node.NextNode != null)
            {
                var node1 = (LogTreeNode)node.NextNode;
                if (node1.LogInfo.Command == "JOIN" || node1.LogInfo.Command == "COMPILE")
                {
                    node.NextNode.Checked = node.Checked;
                }
            }
        }

        /// <summary>
        /// Walks back through earlier siblings one at a time. Example: among DEFINE RELATION CHART,
        /// OPEN, CREATE CHART, starting from CREATE CHART returns the first node; it returns null
        /// when no such sibling exists.
        /// </summary>
        private static TreeNode? FindRelationChartNode(TreeNode node)
        {
            if (node.PrevNode != null)
            {
                var nodePrev = (LogTreeNode)node.PrevNode;
                if (nodePrev.LogInfo.Command == "DEFINE RELATION CHART")
                {
                    return nodePrev;
                }

                return FindRelationChartNode(nodePrev);
            }

            return null;
        }

        /// <summary>
        /// Recursive, so every descendant ends up matching the node; each assignment raises
        /// AfterCheck with Unknown, which returns early.
        /// </summary>
        private void CheckAllChildNodes(TreeNode treeNode)
        {
            foreach (TreeNode node in treeNode.Nodes)
            {
                node.Checked = treeNode.Checked;
                if (node.Nodes.Count > 0)
                {
                    CheckAllChildNodes(node);
                }
            }
        }

        /// <summary>
        /// Collects earlier siblings nearest first and stops before the first EXTRACT or the first
        /// node. Example: EXTRACT, SORT, OPEN, X starting from X adds OPEN then SORT.
        /// </summary>
        private void CheckPrevNode(LogTreeNode e, List<Log> listLogPrev)
        {
            if (e.PrevNode == null)
            {
                return;
            }

            var node1 = (LogTreeNode)e.PrevNode;
            // The EXTRACT node itself is not added, and the walk ends there.
            if (node1.LogInfo.Command != "EXTRACT")
            {
                listLogPrev.Add(node1.LogInfo);
                CheckPrevNode(node1, listLogPrev);
            }
        }

        #endregion

        #region Control Events
        /// <summary>
        /// Handler type for LogTreeClickEvent; the list it receives is ordered by CreatedAt.
        /// </summary>
        public delegate void LogTreeClick(List<Log> ListlogNode);

        /// <summary>
        /// Double-clicks on top-level nodes produce nothing. A second-level node gives its own log,
        /// and a third-level node gives its parent's log plus its own, and also its previous
        /// sibling's log for joins.
        /// </summary>
        private void MIVENORLogView_NodeMouseDoubleClick(object? sender, TreeNodeMouseClickEventArgs e)
        {
            // Clicks left of 50 GetPixel units land on the checkbox and expander area and are
            // ignored.
            if (e.X < Utils.FunctionUtils.GetPixel(50, this))
            {
                return;
            }

            // The level is judged from SelectedNode, while the log comes from the clicked node.
            if (SelectedNode != null && SelectedNode.Parent != null)
            {
                List<Log> logNodes = [];

                var nodeCheck = (LogTreeNode)e.Node;
                if (nodeCheck.LogInfo != null && DIRECTORY_COMMANDS.Contains(nodeCheck.LogInfo.Command))
                {
                    return;
                }

                // Second-level node: only its own log is sent.
                if (SelectedNode.Parent.Parent == null)
                {
                    logNodes.Add(nodeCheck.LogInfo);
                }
                else
                {
                    var mainNode = (LogTreeNode)SelectedNode.Parent;

                    // OPEN under an OPEN parent sends just the child's log, without the parent's.
                    if (nodeCheck.LogInfo.Command == "OPEN" && mainNode.LogInfo.Command == "OPEN")
                    {
                        logNodes.Add(nodeCheck.LogInfo);
                    }
                    else
                    {
                        logNodes.Add(mainNode.LogInfo);

                        // Join-like commands also send the sibling just before them. Example:
                        // parent P, children OPEN then JOIN; double-clicking JOIN sends P, OPEN
                        // and JOIN.
                        if (nodeCheck.LogInfo.Command == "JOIN" ||
                            nodeCheck.LogInfo.Command == "COMPILE" ||
                            nodeCheck.LogInfo.Command == "FUZZYJOIN")
                        {
                            var nodePrev = (LogTreeNode)nodeCheck.PrevNode;
                            if (nodePrev != null)
                            {
                                logNodes.Add(nodePrev.LogInfo);
                            }
                        }

                        logNodes.Add(nodeCheck.LogInfo);
                    }

                }

                // Sorting by CreatedAt puts the logs in execution order whatever order they were
                // collected in.
                List<Log> _log = logNodes.OrderBy(o => o.CreatedAt).ToList();
                LogTreeClickEvent?.Invoke(_log);
            }
        }

        /// <summary>
        /// Joins with newlines the bodies of the checked second- and third-level nodes, in tree
        /// order; checked top-level nodes are not copied.
        /// </summary>
        private void MenuCopyStrip_Click(object sender, EventArgs e)
        {
            List<string> strNodeChecked = [];

            // The walk starts at the children of each top-level node, which is why top-level
            // bodies are skipped.
            foreach (LogTreeNode node in Nodes)
            {
                foreach (LogTreeNode node1 in node.Nodes)
                {
                    if (node1.Checked)
                    {
                        strNodeChecked.Add(node1.LogInfo.Body);
                    }

                    foreach (LogTreeNode node2 in node1.Nodes)
                    {
                        if (node2.Checked)
                        {
                            strNodeChecked.Add(node2.LogInfo.Body);
                        }
                    }
                }
            }

            if (strNodeChecked.Count > 0)
            {
                string strLog = string.Join("\n", strNodeChecked);
                try
                {
                    // The true argument keeps the text on the clipboard after exit, and the call
                    // retries 10 times 100 ms apart while the clipboard is busy; any failure after
                    // that is ignored.
                    Clipboard.SetDataObject(strLog, true, 10, 100);
                }
                catch { }
            }
        }

        /// <summary>
        /// After confirmation, every log in the file is removed through the service and the tree
        /// reloads empty.
        /// </summary>
        private void MenuRemoveALL_ClickAsync(object sender, EventArgs e)
        {
            if (MessageBox.Show(Languages._999_999_998, @"GARBERA", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The remembered last open table is cleared along with the logs.
                AppSettingUtils.LastOpenTable = string.Empty;
                _logService.RemoveAllLog(_logPath);
                Nodes.Clear();
                LoadData();
            }
        }

        /// <summary>
        /// Returns true at the first checked node found in the first three levels and false when
        /// none is checked.
        /// </summary>
        private bool CheckOneNodes()
        {
            foreach (TreeNode mainNode in Nodes)
            {
                if (mainNode.Checked)
                {
                    return true;
                }

                foreach (TreeNode secondNode in mainNode.Nodes)
                {
                    if (secondNode.Checked)
                    {
                        return true;
                    }
                    foreach (TreeNode thirdNode in secondNode.Nodes)
                    {
                        if (thirdNode.Checked)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Deletes through the service while walking the unchanged nodes, then reloads; the rules
        /// differ by how many children a checked second-level node has.
        /// </summary>
        private void MenuRemoveSelectedLog_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(Languages._999_999_997, @"GARBERA", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                foreach (LogTreeNode mainNode in Nodes)
                {
                    // A childless top-level node is removed only when it is checked.
                    if (mainNode.Nodes.Count == 0)
                    {
                        if (mainNode.Checked)
                        {
                            _logService.RemoveLog(_logPath, mainNode.LogInfo.Id);
                        }

                        continue;
                    }

                    foreach (LogTreeNode secondNode in mainNode.Nodes)
                    {
                        if (secondNode.Checked)
                        {
                            // With 0 or 1 children the checked child, if any, goes first and then
                            // the second-level entry itself.
                            if (secondNode.Nodes.Count == 0 || secondNode.Nodes.Count == 1)
                            {
                                foreach (LogTreeNode thirdNode in secondNode.Nodes)
                                {
                                    if (thirdNode.Checked)
                                    {
                                        _logService.RemoveLog(_logPath, thirdNode.LogInfo.Id);
                                    }
                                }
                                _logService.RemoveLog(_logPath, secondNode.LogInfo.Id);
                                continue;
                            }

                            // With exactly 2 children the second-level entry is removed only when
                            // a checked child is an OPEN; other checked children are removed
                            // alone.
                            if (secondNode.Nodes.Count == 2)
                            {
                                foreach (LogTreeNode thirdNode in secondNode.Nodes)
                                {
                                    if (thirdNode.Checked)
                                    {
                                        if (thirdNode.LogInfo.Command == "OPEN")
                                        {
                                            _logService.RemoveLog(_logPath, secondNode.LogInfo.Id);
                                            _logService.RemoveLog(_logPath, thirdNode.LogInfo.Id);
                                        }
                                        else
                                        {
                                            _logService.RemoveLog(_logPath, thirdNode.LogInfo.Id);
                                        }
                                    }
                                }
                                continue;
                            }

                            // With 3 or more children only the checked children are removed, and
                            // the second-level entry stays. Unchecked second-level nodes are
                            // skipped along with their children.
                            foreach (LogTreeNode thirdNode in secondNode.Nodes)
                            {
                                if (thirdNode.Checked)
                                {
                                    _logService.RemoveLog(_logPath, thirdNode.LogInfo.Id);
                                }
                            }
                        }
                    }
                }

                // The tree is rebuilt from the file so it reflects the removals.
                Nodes.Clear();
                LoadData();
            }
        }

        #endregion

        #region Search Log

        /// <summary>
        /// Opens the same dialog as Ctrl+F.
        /// </summary>
        private void MenuSearch_Click(object sender, EventArgs e)
        {
            _logSearchForm = new LogSearchForm(){LogPath = _logPath};
            _logSearchForm.SearchTotalResult = _searchLogTotalResult;
            _logSearchForm.SearchOrderResult = _searchLogOrderResult;
            _logSearchForm.SetValue(_previousSearchText);
            _logSearchForm.LogSearchEvent += LogSearchEvent;
            // Unlike the Ctrl+F path, this dialog is shown without an owner window.
            _logSearchForm.ShowDialog();
        }

        /// <summary>
        /// Each event either runs a new query (text or options changed) or steps to the next match
        /// of the last one. Moving past the last match either reports no results or offers to
        /// restart from the first match.
        /// </summary>
        private async void LogSearchEvent(SearchLogModel model)
        {
            // Empty text clears the search and reloads, which also removes the highlight.
            if (string.IsNullOrEmpty(model.SearchText))
            {
                _previousSearchText = string.Empty;
                _currentIdSearch = -1;
                Nodes.Clear();
                LoadData();
                return;
            }

            // Searching with SearchUpMethod set sets the offset to 0, otherwise to minus the
            // control height.
            int scrollOffsetY = model.SearchUpMethod ? 0 : -Height;
            AutoScrollOffset = new Point(0, scrollOffsetY);
            ILogService logService = ServiceProvider.GetService<ILogService>();

            // Normalized like the displayed second- and third-level texts, so comparing with the
            // last query and drawing highlights use the same form.
            string searchTextFormat = NormalizeForDisplay(model.SearchText);

            // Any change to the text or to one of the three options starts a new query; an
            // identical event only advances the cursor.
            if (!_previousSearchText.Equals(searchTextFormat) ||
                _previousSearchUpMethod != model.SearchUpMethod ||
                _previousCaseSensitive != model.CaseSensitive ||
                _previousCheckHalfwidth != model.CheckHalfwidth)
            {
                // Repaints the row of the last highlighted node, because _currentIdSearch is reset
                // below.
                if (_oldNodeHightLight != null)
                {
                    Invalidate(new Rectangle(0, _oldNodeHightLight.Bounds.Y, this.ClientSize.Width, _oldNodeHightLight.Bounds.Height));
                }

                _previousSearchText = searchTextFormat;

                _previousSearchUpMethod = model.SearchUpMethod;
                _previousCaseSensitive = model.CaseSensitive;
                _previousCheckHalfwidth = model.CheckHalfwidth;

                _currentIdSearch = -1;
                // The await resumes on the UI thread, so the form and tree updates after it are
                // made on that thread.
                LogSearchResultModel resultModel = await logService.SearchLogTree(model);
                _searchLogTotalResult = resultModel.LogResultTotal;
                // The position becomes 1 when the first match is shown below.
                _searchLogOrderResult = 0;
                _logDataBySearch = resultModel.LogNodes;

                _logSearchForm.SearchTotalResult = _searchLogTotalResult;
                _logSearchForm.SearchOrderResult = _searchLogOrderResult;
                ShowSearchResult();

                // Ids are flattened in the order the tree is walked below, so the cursor index
                // corresponds to the visual order.
                _idsLogforSearch = [];
                foreach (var mainNode in _logDataBySearch)
                {
                    foreach (var secondNode in mainNode.Children)
                    {
                        _idsLogforSearch.Add(secondNode.Log.Id);
                        foreach (var thirdNode in secondNode.Children)
                        {
                            _idsLogforSearch.Add(thirdNode.Log.Id);
                        }
                    }
                }


                // Start at the first match when SearchUpMethod is set, otherwise at the last.
                _indexSearch = model.SearchUpMethod
                    ? 0
                    : _idsLogforSearch.Count - 1;
            }

            // Searching past either end of the list falls through to the no-result or restart
            // branches below.
            if (_idsLogforSearch.Count > 0 && _idsLogforSearch.Count > _indexSearch && _indexSearch >= 0)
            {
                _searchLogOrderResult++;

                // Example with 3 matches: the position goes 1, 2, 3, and the next step gives 4,
                // which resets to 1.
                if (_searchLogOrderResult == _searchLogTotalResult + 1)
                {
                    _searchLogOrderResult = 1;
                }
                _logSearchForm.SearchOrderResult = _searchLogOrderResult;
                ShowSearchResult();


                // Only nodes currently in the tree are compared; the cursor moves only when a node
                // with the id is found.
                foreach (TreeNode mainNode in Nodes)
                {
                    foreach (LogTreeNode secondNode in mainNode.Nodes)
                    {
                        if (_idsLogforSearch[_indexSearch] == secondNode.LogInfo.Id)
                        {
                            _currentIdSearch = secondNode.LogInfo.Id;
                            SelectedNode = secondNode;
                            // Before ScrollToNode, the hosting panel is scrolled to 10 only for
                            // second-level matches.
                            if (Parent is Panel panel1)
                            {
                                panel1.VerticalScroll.Value = 10;
                            }
                            else
                            {
                                ((CustomPanel)Parent)!.VerticalScroll.Value = 10;
                            }
                            Focus();
                            ScrollToNode(secondNode);
                            if (model.SearchUpMethod)
                            {
                                _indexSearch++;
                            }
                            else
                            {
                                _indexSearch--;
                            }
                            // Focus returns to the dialog so the user can press search again
                            // without clicking it.
                            Select();
                            _logSearchForm.Focus();
                            return;
                        }

                        foreach (LogTreeNode thirdNode in secondNode.Nodes)
                        {
                            if (_idsLogforSearch[_indexSearch] == thirdNode.LogInfo.Id)
                            {
                                _currentIdSearch = thirdNode.LogInfo.Id;
                                SelectedNode = thirdNode;
                                Focus();
                                ScrollToNode(thirdNode);
                                if (model.SearchUpMethod)
                                {
                                    _indexSearch++;
                                }
                                else
                                {
                                    _indexSearch--;
                                }
                                _logSearchForm.Focus();
                                return;
                            }
                        }
                    }
                }
            }
            else if (_idsLogforSearch.Count == 0)
            {
                // With no matches, the n-of-m labels are hidden and a message is shown instead.
                _logSearchForm.SearchOrderResult = 0;
                _logSearchForm.Controls["lblSearchOrderResult"].Visible = false;
                _logSearchForm.Controls["lblOf"].Visible = false;
                _logSearchForm.Controls["lblSearchTotalResult"].Visible = false;

                MessageUtil.ShowInforMessage(Languages._999_999_995);
            }
            else
            {
                // Yes reloads the tree and resets the cursor to the first match in the search
                // direction. LoadData keeps _previousSearchText and the id list, so the next event
                // with the same query steps through the same results without searching again.
                if (MessageBox.Show(Languages._999_999_996, "GARBERA", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    _logSearchForm.SearchTotalResult = _searchLogTotalResult;
                    _logSearchForm.SearchOrderResult = _searchLogOrderResult;

                    _logSearchForm.Controls["lblSearchOrderResult"].Visible = false;
                    _logSearchForm.Controls["lblOf"].Visible = false;
                    _logSearchForm.Controls["lblSearchTotalResult"].Visible = false;

                    if (model.SearchUpMethod)
                    {
                        _indexSearch = 0;
                    }
                    else
                    {
                        _indexSearch = _idsLogforSearch.Count - 1;
                    }

                    // The reload clears the highlight, since LoadData resets _currentIdSearch.
                    Nodes.Clear();
                    LoadData();
                }
                else
                {
                    _logSearchForm.Close();
                }
            }
        }

        /// <summary>
        /// The labels are looked up by name as direct children of the dialog and laid out left to
        /// right: position, the "of" label, then the total.
        /// </summary>
        private void ShowSearchResult()
        {
            _logSearchForm.Controls["lblOf"].Location = new Point(_logSearchForm.Controls["lblSearchOrderResult"].Location.X + _logSearchForm.Controls["lblSearchOrderResult"].Width,
                _logSearchForm.Controls["lblOf"].Location.Y);

            _logSearchForm.Controls["lblSearchTotalResult"].Location = new Point(_logSearchForm.Controls["lblOf"].Location.X + _logSearchForm.Controls["lblOf"].Width,
                _logSearchForm.Controls["lblSearchTotalResult"].Location.Y);

            _logSearchForm.Controls["lblSearchOrderResult"].Visible = true;
            _logSearchForm.Controls["lblOf"].Visible = true;
            _logSearchForm.Controls["lblSearchTotalResult"].Visible = true;
        }

        #endregion

        #region Draw TreeView Node

        /// <summary>
        /// Skips hidden rows, draws the row background and, for child nodes, a status dot followed
        /// by the text, with search matches highlighted on the current result node; top-level nodes
        /// get plain text only.
        /// </summary>
        private void MIVENORLogView_DrawNode(object? sender, DrawTreeNodeEventArgs e)
        {
            // Nodes under a collapsed parent have no usable bounds and are not drawn.
            if (e.Node == null || (e.Node.Parent != null && !e.Node.Parent.IsExpanded))
            {
                return;
            }

            Rectangle nodeBounds = e.Bounds;
            var node = (LogTreeNode)e.Node;

            // Rows whose text area begins left of 10 GetPixel units are not painted here.
            if (nodeBounds.X < Utils.FunctionUtils.GetPixel(10, this))
            {
                return;
            }

            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // Match positions are computed only for the node holding the current result, so other
            // rows draw their text in one piece.
            List<int> startIndexes = [];
            if (node.LogInfo.Id == _currentIdSearch)
            {
                startIndexes = Utils.FunctionUtils.IndexOfString(node.Text, _previousSearchText, _previousCaseSensitive, _previousCheckHalfwidth);
            }

            // The selected background is widened by 12 units per match, covering the width the
            // separately drawn segments add.
            if (e.Node.IsSelected)
            {
                e.Graphics.FillRectangle(SystemBrushes.Control, nodeBounds.X,
                    nodeBounds.Y - Utils.FunctionUtils.GetPixel(1, this),
                    nodeBounds.Width + Utils.FunctionUtils.GetPixel(17, this) + Utils.FunctionUtils.GetPixel(startIndexes.Count() * 12, this),
                    nodeBounds.Height + Utils.FunctionUtils.GetPixel(1, this));
            }
            else
            {
                e.Graphics.FillRectangle(Brushes.White, nodeBounds.X,
                    nodeBounds.Y - Utils.FunctionUtils.GetPixel(1, this),
                    nodeBounds.Width + Utils.FunctionUtils.GetPixel(17, this),
                    nodeBounds.Height + Utils.FunctionUtils.GetPixel(1, this));
            }

            TextFormatFlags flags = TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.NoClipping | TextFormatFlags.SingleLine;
            // Child rows get a status dot: DO commands a fixed color, other commands one color
            // when Status is true and red when false.
            if (e.Node.Parent != null)
            {
                if (node.LogInfo.Command == "DO")
                {
                    using (SolidBrush brush = new(ColorTranslator.FromHtml("#5bd575")))
                    {
                        e.Graphics.FillEllipse(brush, nodeBounds.X + Utils.FunctionUtils.GetPixel(3, this),
                            nodeBounds.Y + Utils.FunctionUtils.GetPixel(5, this),
                            Utils.FunctionUtils.GetPixel(12, this), Utils.FunctionUtils.GetPixel(12, this));
                    }
                }
                else
                {
                    using (SolidBrush brush = new(ColorTranslator.FromHtml(node.LogInfo.Status ? "#5b9ad5" : "red")))
                    {
                        e.Graphics.FillEllipse(brush, nodeBounds.X + Utils.FunctionUtils.GetPixel(3, this),
                            nodeBounds.Y + Utils.FunctionUtils.GetPixel(5, this),
                            Utils.FunctionUtils.GetPixel(12, this), Utils.FunctionUtils.GetPixel(12, this));
                    }
                }

                // Text width is measured from the node's text, and the text starts 15 units right
                // to clear the dot.
                nodeBounds.Width = (int)e.Graphics.MeasureString(e.Node.Text, Font).Width;
                nodeBounds.X += Utils.FunctionUtils.GetPixel(15, this);
                nodeBounds.Y -= Utils.FunctionUtils.GetPixel(1, this);
                // Each match is drawn as: plain text before it, the match on a light yellow fill,
                // and finally the tail after the last match. Example: "OPEN A OPEN B" with matches
                // at 0 and 7 draws OPEN, " A ", OPEN, then " B".
                if (node.LogInfo.Id == _currentIdSearch)
                {
                    int startX = nodeBounds.X;
                    int lastIndex = 0;

                    // lastIndex tracks how many characters have been drawn, so each Substring
                    // starts where the previous segment ended.
                    for (int i = 0; i < startIndexes.Count(); i++)
                    {
                        int startIndex = startIndexes[i];
                        int length = startIndex - lastIndex;

                        if (length > 0)
                        {
                            // Draw part not search
                            string part1 = node.Text.Substring(lastIndex, length);
                            // Removing 4 units from the measured width pulls the next segment
                            // closer, offsetting the padding MeasureText includes.
                            Size size1 = new(TextRenderer.MeasureText(part1, Font).Width - Utils.FunctionUtils.GetPixel(4, this), nodeBounds.Height);
                            Point location1 = new(startX, nodeBounds.Y);
                            Rectangle measure1 = new(location1, size1);
                            TextRenderer.DrawText(e.Graphics, part1, Font, measure1, ForeColor, flags);

                            startX = measure1.X + measure1.Width;
                            lastIndex += part1.Length;
                        }

                        // Draw part search
                        string part2 = node.Text.Substring(lastIndex, _previousSearchText.Length);
                        Size size2 = new(TextRenderer.MeasureText(part2, Font).Width, nodeBounds.Height);
                        Point location2 = new(startX, nodeBounds.Y);
                        Rectangle measure2 = new(location2, size2);

                        // The fill covers only the match segment, behind its text.
                        e.Graphics.FillRectangle(Brushes.LightYellow, measure2.X, nodeBounds.Y, measure2.Width, nodeBounds.Height);
                        TextRenderer.DrawText(e.Graphics, part2, Font, measure2, ForeColor, flags);

                        // The 3-unit step back tightens the gap before the following segment.
                        startX = measure2.X + measure2.Width - Utils.FunctionUtils.GetPixel(3, this);
                        lastIndex += part2.Length;

                        // The tail is drawn once, after the final match.
                        if (i == startIndexes.Count() - 1)
                        {
                            // Draw end part not search
                            string part3 = node.Text.Substring(lastIndex, node.Text.Length - lastIndex);
                            Size size3 = new(TextRenderer.MeasureText(part3, Font).Width, nodeBounds.Height);
                            Point location3 = new(startX, nodeBounds.Y);
                            Rectangle measure3 = new(location3, size3);
                            TextRenderer.DrawText(e.Graphics, part3, Font, measure3, ForeColor, flags);
                        }
                    }
                }
                else
                {
                    TextRenderer.DrawText(e.Graphics, e.Node.Text, Font, nodeBounds, ForeColor, flags);
                }
            }
            else
            {
                // Top-level rows have no dot, so their text starts just 3 units in.
                nodeBounds.Y -= Utils.FunctionUtils.GetPixel(1, this);
                nodeBounds.X += Utils.FunctionUtils.GetPixel(3, this);
                nodeBounds.Width = (int)e.Graphics.MeasureString(e.Node.Text, Font).Width;
                TextRenderer.DrawText(e.Graphics, e.Node.Text, Font, nodeBounds, ForeColor, flags);
            }
        }

        /// <summary>
        /// Height of a node and its visible descendants. Example: an expanded node with 3 collapsed
        /// children gives 4 × ItemHeight, and a collapsed node gives one row.
        /// </summary>
        private int CalculateContentHeight(TreeNode node)
        {
            if (!node.IsExpanded)
            {
                return ItemHeight;
            }

            int totalHeight = ItemHeight;

            foreach (TreeNode child in node.Nodes)
            {
                totalHeight += CalculateContentHeight(child);
            }

            return totalHeight;
        }

        #endregion

        #region Scroll Top

        /// <summary>
        /// Scrolls the parent panel so the node sits about 50 units above its bottom edge. Example:
        /// node Y 900 and panel height 400 give 550 if GetPixel(50) is 50; when the result is zero
        /// or less the scroll stays as it is.
        /// </summary>
        private void ScrollToNode(LogTreeNode node)
        {
            int nodeTop = node.Bounds.Y;
            var panel = Parent as Panel;

            // The panel's height is subtracted so the target row ends up near the bottom of the
            // visible area instead of at the top.
            int scrollPos = nodeTop - panel!.Height + Utils.FunctionUtils.GetPixel(50, this);
            if (scrollPos > 0)
            {
                panel.VerticalScroll.Value = scrollPos;
            }

            // Remembered so the next new query can invalidate this row's highlight.
            _oldNodeHightLight = node;
        }

        #endregion

        /// <summary>
        /// Native SendMessage sets the extended double-buffer style and forwards wheel messages to
        /// the parent.
        /// </summary>
        [DllImport("user32.dll")]
        static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);

        /// <summary>
        /// Runs on every handle creation, so the style is reapplied whenever the native control is
        /// recreated.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            // The mask and value are both the double-buffer bit, turning that style on and leaving
            // other extended styles alone.
            SendMessage(Handle, TVM_SETEXTENDEDSTYLE, (IntPtr)TVS_EX_DOUBLEBUFFER, (IntPtr)TVS_EX_DOUBLEBUFFER);
            base.OnHandleCreated(e);
        }

        /// <summary>
        /// Grows the view to fit its content so the parent panel's scrollbars do the scrolling; the
        /// size is capped at 30000 in each direction.
        /// </summary>
        private void MIVENORLogView_AfterExpand(object? sender, TreeViewEventArgs e)
        {
            var panel1 = this.Parent as Panel;

            Graphics g = this.CreateGraphics();
            int maxWidth = 0;
            int maxHeight = 0;

            foreach (TreeNode node in e.Node.Nodes)
            {
                SizeF size = g.MeasureString(node.Text, Font);
                // A 100-unit margin is added to the text width to allow for indentation, the
                // checkbox and the dot.
                int width = (int)size.Width + 100;
                maxWidth = Math.Max(maxWidth, width);
            }

            // Height sums the visible rows of every top-level subtree.
            foreach (TreeNode node in Nodes)
            {
                maxHeight += CalculateContentHeight(node);
            }

            // When both the widest child and the total height fit the current size, nothing
            // changes.
            if (maxWidth < Width && maxHeight < Height)
            {
                return;
            }
            // Docking is dropped so an explicit Size can exceed the parent's client area.
            this.Dock = DockStyle.None;
            maxHeight = Math.Max(maxHeight, Parent.Height);
            maxWidth = Math.Max(maxWidth, Parent.Width);
            // Each dimension is at least the parent's size and the current size, and at most
            // 30000.
            Size = new Size(Math.Min(30000, Math.Max(maxWidth, Width)), Math.Min(30000, Math.Max(maxHeight, Height)));

            // When the panel is at its top, it scrolls to the row just expanded.
            if (panel1!.VerticalScroll.Value == 0)
            {
                var node = (LogTreeNode)e.Node;
                var rect = node.Bounds;
                panel1.VerticalScroll.Value = rect.Y;
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // Mono gives the wheel to the focused control, Windows to the one under the mouse: under
            // Mono the view takes the focus when the mouse comes over it, so the wheel scrolls its rows.
            if (Type.GetType("Mono.Runtime") != null && !Focused && FindForm()?.ContainsFocus == true)
            {
                // Focus is taken only when this form already holds it, so hovering never pulls
                // focus away from another window.
                Focus();
            }
        }

        /// <summary>
        /// Swallows double-clicks on checkboxes and passes wheel messages to the parent; exceptions
        /// from message handling are discarded.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            try
            {
                // A double-click on the state image (the checkbox) is marked handled and returned,
                // so neither the base handler nor NodeMouseDoubleClick sees it.
                if (m.Msg == WM_LBUTTONDBLCLK)
                {
                    var hitTest = HitTest(PointToClient(Cursor.Position));
                    if (hitTest.Location == TreeViewHitTestLocations.StateImage)
                    {
                        m.Result = IntPtr.Zero;
                        return;
                    }
                }
                else if (m.Msg == WM_MOUSEWHEEL)
                {
                    // The parent receives the wheel message, which then still goes on to
                    // base.WndProc below.
                    SendMessage(Parent.Handle, m.Msg, m.WParam, m.LParam);
                    m.Result = IntPtr.Zero;
                }
                // Every message except the swallowed checkbox double-click reaches the base
                // handler.
                base.WndProc(ref m);
            }
            catch { }
        }

        /// <summary>
        /// Makes log text single-line: backslashes, newlines and double quotes become spaces, then
        /// whitespace runs collapse.
        /// </summary>
        private string NormalizeForDisplay(string text)
        {
            // Example: A, a backslash, a newline, then "B" in quotes gives "A   B ", which the
            // next step turns into "A B ".
            Regex regex = new Regex(@"[\\\n""]");
            text = regex.Replace(text, " ");
            // Collapsing runs of spaces, tabs and line breaks to one space keeps the text on one
            // row.
            text = Regex.Replace(text, @"[ \t\n\r\f\v]+", " ");
            return text ?? "error";
        }

        /// <summary>
        /// Undoes the constructor's event bus registration, then forces a garbage collection.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);

            // After this call the bus no longer calls HandleRefreshLog on this view.
            Services.Impl.EventBusService.Instance.Unregister(this);

            // Final GC cleanup
            GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced, blocking: false, compacting: true);
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }
    }
}

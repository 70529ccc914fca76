/*
 * Loads a project into the navigator tree and handles the main form's toolbar and menu buttons.
 * LoadProjectDirectory tidies the project folders, gets the directory listing from
 * IProjectDirectoryService, and rebuilds the tree through RecursiveConvertToMIVENORNode. On a
 * refresh from the button, it also compares node paths before and after the rebuild and passes the
 * new ones to RefreshNavigation. The script, folder and rename buttons act on the tree's
 * selection. The table buttons share the _openingTablePath field, which is normally relative to
 * the project's 04_table folder; Calculate and Summary make it absolute for a while and turn it
 * back afterward.
 */
using CredentialManagement;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Models;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.TalraRen.CustomControl;
using GarbeRa.UI.TalraRen.Treeview;
using GarbeRa.UI.Utils;
using MIVENORResource = GarbeRa.UI.Properties.Resources;

namespace GarbeRa.UI.Forms
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Centers the button vertically in the nav panel by setting its top margin to half the
        /// spare height. For example, a panel 40 high and a button 24 high give a top margin of 8.
        /// Integer division rounds an odd difference down, and a button taller than the panel gets
        /// a negative margin.
        /// </summary>
        private void SetLocationNavButton(PictureBox btn)
        {
            btn.Margin = new Padding(btn.Margin.Left, (this.flpNavButtons.Height - btn.Height) / 2, btn.Margin.Right, btn.Margin.Bottom);
        }

        /// <summary>
        /// Shows the project file's name, without its extension, in the header label, shortened to
        /// the width of the nav button panel.
        /// </summary>
        private void SetProjectName()
        {
            // The label is only rewritten when it already shows some text and ProjectPath yields a
            // non-empty file name, so a blank label stays blank.
            if (!string.IsNullOrEmpty(Path.GetFileNameWithoutExtension(Path.GetFileName(ProjectPath)))
                    && lblNameProject.Text != "")
            {
                lblNameProject.Text = FunctionUtils.ConvertTextToThreeDot(Path.GetFileNameWithoutExtension(Path.GetFileName(ProjectPath)), lblNameProject, FunctionUtils.EllipsisFormat.End, this.flpNavButtons.Width);
            }
        }

        /// <summary>
        /// Builds or rebuilds the navigator tree. isRefresh false is a first load, which restores
        /// the saved expanded nodes. isRefreshByButton together with isRefresh also reports newly
        /// appeared paths afterward. isRefreshByButton without isRefresh has no effect. A non-null
        /// model scrolls to a node and skips the new-path report.
        /// </summary>
        private async Task LoadProjectDirectory(string path, bool isRefresh = false, bool isRefreshByButton = false, ContextMenuTreeNodeModel model = null)
        {
            var projectDirectoryService = ServiceProvider.GetService<IProjectDirectoryService>();
            // These two project-wide checks run on every call, before the listing is read, so the
            // tree reflects their changes.
            FunctionUtils.CheckRootFoldersInProject(ProjectPath);
            FunctionUtils.RemoveSpecialCharInScriptFileName(ProjectPath);
            if (!isRefresh)
            {
                // The expanded ids are read for the path argument, while the last project path is
                // saved from the ProjectPath field.
                var lastIdExpanded = projectDirectoryService.GetLastIdsNodeExpanded(path);
                projectDirectoryService.SetLastProjectPath(ProjectPath);
                // An empty saved list leaves the tree's current set of expanded ids untouched,
                // instead of collapsing everything.
                if (lastIdExpanded.Count > 0)
                {
                    this.navigatorTreeView.IdsNodeExpanded = lastIdExpanded;
                }
                projectDirectoryService.RenameDuplicateFileDistinct(ObjectType.SCRIPT);
            }
            // The list is always created, but it is only filled on a refresh from the button.
            // Otherwise it stays empty and is never read.
            List<NodeObjectDiff> pathNodesInProjectBeforeRefresh = new List<NodeObjectDiff>();
            if (isRefreshByButton)
            {
                if (isRefresh)
                {
                    // Snapshot of every descendant path before the duplicate renames and the
                    // rebuild, so that the comparison below can find paths that did not exist
                    // before.
                    foreach (var node in navigatorTreeView.Nodes)
                    {
                        GetAllPathNodes(pathNodesInProjectBeforeRefresh, node);
                    }
                    // Duplicate names are resolved for scripts, tables and references before the
                    // listing is read, so that renamed files already appear in the rebuilt tree.
                    projectDirectoryService.RenameDuplicateFileDistinct(ObjectType.SCRIPT);
                    await projectDirectoryService.RenameDuplicateFileInProject(ObjectType.TABLE);
                    await projectDirectoryService.RenameDuplicateFileInProject(ObjectType.Reference);
                }
            }
            // The chart folder is only created when the decrypted setting equals the text "True".
            if (MIVENOREncryption.DecryptDataWithToken(MIVENOREncryption.DecryptString(AppSettingUtils.IsUseChart), MIVENOREncryption.DecryptString(AppSettingUtils.AccessToken)) == "True")
            {
                MaintainChartFolderProject(path);
            }
            // The listing is fetched after the renames and the chart folder step, so it includes
            // their results.
            var ListProjectDirectoryInfo = await projectDirectoryService.GetListProjectDirectory();
            if (isRefresh)
            {
                // The old nodes are cleared and the short delay lets the tree settle before the
                // rebuild. RecursiveConvertToMIVENORNode clears the root level again at level 0, so on
                // the refresh path the tree is cleared twice.
                navigatorTreeView.Nodes.Clear();
                await Task.Delay(50);
            }
            // A null parent and the default level 0 make the recursion start at the root and clear
            // the existing root nodes.
            await RecursiveConvertToMIVENORNode(ListProjectDirectoryInfo, null);
            if (model != null)
            {
                // Only Open, Update and Paste commands scroll to the node described by the model.
                // Other commands do nothing more.
                if (model.CommandType == CommandType.Open ||
                    model.CommandType == CommandType.Update ||
                    model.CommandType == CommandType.Paste)
                {
                    navigatorTreeView.SetScroll(model);
                }
            }
            else
            {
                if (isRefreshByButton)
                {
                    if (isRefresh)
                    {
                        var pathNodesInProjectAfterRefresh = new List<NodeObjectDiff>();
                        foreach (var node in navigatorTreeView.Nodes)
                        {
                            GetAllPathNodes(pathNodesInProjectAfterRefresh, node);
                        }
                        // Keeps the after-refresh entries whose path is absent from the before
                        // snapshot. For example, before {a, b} and after {a, b, c} gives {c}.
                        // Removed paths are not reported, and the before list of paths is rebuilt
                        // for each entry.
                        var nodeObjectDiff = pathNodesInProjectAfterRefresh.Where(p => !pathNodesInProjectBeforeRefresh.Select(e => e.Path).ToList().Contains(p.Path)).ToList();
                        await projectDirectoryService.RefreshNavigation(nodeObjectDiff);
                    }
                }
            }
        }

        /// <summary>
        /// Ensures that a folder named 06_chart exists next to the given path. For example, a
        /// project file in folder P gives P\06_chart. An existing folder is left as it is.
        /// </summary>
        private void MaintainChartFolderProject(string path)
        {
            string forderChart = Path.Join(Path.GetDirectoryName(path), "06_chart");
            if (!Directory.Exists(forderChart))
            {
                Directory.CreateDirectory(forderChart);
            }
        }

        /// <summary>
        /// Appends every descendant of the given node in depth-first pre-order. The node itself is
        /// not added, so top-level tree nodes never appear in the lists that are compared.
        /// </summary>
        private void GetAllPathNodes(List<NodeObjectDiff> pathNodesInProject, MIVENORTreeNode nodes)
        {
            foreach (var node in nodes.Nodes)
            {
                // Only the URL, the directory flag and the object type are kept, and the
                // comparison above matches on the URL alone.
                pathNodesInProject.Add(new NodeObjectDiff() { Path = node.NodeType.Url, IsDirectory = node.NodeType.IsDirectory, TypeNode = node.NodeType.ObjectType });
                GetAllPathNodes(pathNodesInProject, node);
            }
        }

        /// <summary>
        /// Turns the directory listing into tree nodes, depth first. Root items go straight into
        /// the tree. Child nodes are collected in a local list and attached to their parent in one
        /// AddRange after the loop, so each child already has its own subtree when it is attached.
        /// Null items, including a leaf's null Childrents, end the branch.
        /// </summary>
        private async Task RecursiveConvertToMIVENORNode(List<ProjectDirectoryInfo> items, MIVENORTreeNode parentNode, int? level = 0, bool isRefNodesAdded = false, bool isReference = false)
        {
            if (items == null)
                return;

            if (level == 0)
            {
                navigatorTreeView.Nodes.Clear();
            }

            var allNodeInProject = new List<MIVENORTreeNode>();
            foreach (var item in items)
            {
                //Create new node
                var node = new MIVENORTreeNode
                {
                    ExpandedIcon = item.IsDirectory ? MIVENORResource.icon_folder_open : FunctionUtils.GetIconFile(item.ObjectType, Path.GetExtension(item.Name ?? string.Empty), this, isReference),
                    Icon = item.IsDirectory ? MIVENORResource.icon_folder : FunctionUtils.GetIconFile(item.ObjectType, Path.GetExtension(item.Name ?? string.Empty), this, isReference),
                    NodeType = item,
                    Expanded = item.IsDirectory && navigatorTreeView.IdsNodeExpanded.Contains(item.Id),
                    Level = level,
                };

                // Sql and Python files keep their extension in the label, other files drop it, and
                // folders show their full name. For example, "q.sql" shows as "q.sql", while a
                // table file named "t.x" shows as "t".
                if (!node.NodeType.IsDirectory)
                {
                    if (node.NodeType.ObjectType == ObjectType.Sql || node.NodeType.ObjectType == ObjectType.Python)
                    {
                        node.Text = Path.GetFileName(item.Name) ?? string.Empty;
                    }
                    else
                    {
                        node.Text = Path.GetFileNameWithoutExtension(item.Name) ?? string.Empty;
                    }
                }
                else
                {
                    node.Text = Path.GetFileName(item.Name) ?? string.Empty;
                }

                // Reference project nodes are added at most once per branch. The flag passes to
                // children but not back to siblings, so a later sibling branch can add them again.
                // isReference is never passed to the recursive call, so children always get the
                // default false.
                // The directory service lists no Reference folder: the project's own table folder
                // (the TABLE root) holds the reference projects, whose content is tables.
                if ((item.ObjectType == ObjectType.Reference || (level == 0 && item.IsDirectory && item.ObjectType == ObjectType.TABLE)) && !isRefNodesAdded)
                {
                    await FunctionUtils.AddReferenceProjectNodes(node);
                    isRefNodesAdded = true;
                }

                if (parentNode != null)
                {
                    allNodeInProject.Add(node);
                }
                else
                {
                    navigatorTreeView.Nodes.Add(node);
                }
                // level + 1 on a nullable int keeps the depth in step with each recursion, so only
                // the first call clears the tree.
                await RecursiveConvertToMIVENORNode(item.Childrents, node, level + 1, isRefNodesAdded);

            }
            // Root-level calls have no parent, so nothing is attached here; their nodes were added
            // to the tree one by one.
            parentNode?.Nodes.AddRange(allNodeInProject);
        }

        private void MenuCreateProject_Click(object sender, EventArgs e)
        {
            CreateProject();
        }

        private void MenuOpenProject_Click(object sender, EventArgs e)
        {
            OpenProject();
        }

        /// <summary>
        /// Creates a folder wherever the tree's own AddNode logic decides, with no script-area
        /// check like the one for scripts.
        /// </summary>
        private void BtnCreateFolder_Click(object sender, EventArgs e)
        {
            navigatorTreeView.AddNode(isFolder: true);
        }

        /// <summary>
        /// Creates a script inside the script area. The last selected node picks the folder when it
        /// is within the script area: a folder is used as it is, and a file gives its parent.
        /// Otherwise the first SCRIPT-typed node found in the tree is used. Nothing happens when
        /// neither exists.
        /// </summary>
        private void BtnCreateScript_Click(object sender, EventArgs e)
        {
            var selectedNode = navigatorTreeView?.SelectedNodes?.LastOrDefault();

            MIVENORTreeNode targetFolder;
            //initialize selected Node
            if (selectedNode != null && IsUnderScript(selectedNode))
            {
                targetFolder = selectedNode.NodeType?.IsDirectory == true ? selectedNode : selectedNode.ParentNode;
            }
            else
            {
                targetFolder = GetScriptRootNode();
            }

            if (targetFolder == null)
                return;
            // The target folder is added to the selection without clearing it first, so earlier
            // selected nodes stay selected when AddNode runs.
            navigatorTreeView.SelectedNodes?.Add(targetFolder);
            navigatorTreeView.AddNode(isFolder: false);
        }

        /// <summary>
        /// Searches the whole tree in pre-order and returns the first node typed SCRIPT, which need
        /// not be a root node, or null when there is none.
        /// </summary>
        private MIVENORTreeNode GetScriptRootNode()
        {
            return navigatorTreeView?.Nodes?
                .SelectMany(n => Flatten(n))
                .FirstOrDefault(n => n.NodeType?.ObjectType == ObjectType.SCRIPT);
        }

        /// <summary>
        /// Lazily yields the node and then all of its descendants in depth-first pre-order. A null
        /// node or a null child collection yields nothing for that branch.
        /// </summary>
        private IEnumerable<MIVENORTreeNode> Flatten(MIVENORTreeNode node)
        {
            if (node == null) yield break;
            yield return node;

            foreach (var child in node.Nodes ?? Enumerable.Empty<MIVENORTreeNode>())
            {
                foreach (var flattened in Flatten(child))
                {
                    yield return flattened;
                }
            }
        }

        /// <summary>
        /// Walks up the parent chain from the node itself. It returns true as soon as any node on
        /// the way is typed SCRIPT, and false once it passes the root.
        /// </summary>
        private bool IsUnderScript(MIVENORTreeNode node)
        {
            while (node != null)
            {
                if (node.NodeType?.ObjectType == ObjectType.SCRIPT)
                    return true;
                node = node.ParentNode;
            }
            return false;
        }

        private void BtnRename_Click(object sender, EventArgs e)
        {
            // Reuses the tree's context-menu edit handler, with this button's sender and
            // arguments, then repaints the tree.
            this.navigatorTreeView.ItemEditContextMenuStripClick(sender, e);
            this.navigatorTreeView.Invalidate();
        }


        private void MenuItemJp_Click(object sender, EventArgs e)
        {
            // The flag is cleared before switching the UI language to Japanese. The English
            // handler below does the same.
            _isCloseApp = false;
            LanguageUtils.ChangeLanguage("ja");
        }

        private void MenuItemEn_Click(object sender, EventArgs e)
        {
            _isCloseApp = false;
            LanguageUtils.ChangeLanguage("en");
        }

        private void BtnExpandMore_Click(object sender, EventArgs e)
        {
            // Grows the toolbar by _toolbarContentHeight, and the collapse handler shrinks it by
            // the same amount. For example, 40 + 60 gives 100, and collapsing brings it back to
            // 40. Swapping the two buttons' visibility keeps the calls alternating, so the height
            // cannot drift, and the state is saved in the settings.
            panelToolbar.Size = new Size(panelToolbar.Width, panelToolbar.Height + _toolbarContentHeight);

            this.btnExpandMore.Visible = false;
            this.btnExpandLess.Visible = true;

            AppSettingUtils.ToolbarExpanded = true;
        }

        private void BtnExpandLess_Click(object sender, EventArgs e)
        {
            panelToolbar.Size = new Size(panelToolbar.Width, panelToolbar.Height - _toolbarContentHeight);

            this.btnExpandMore.Visible = true;
            this.btnExpandLess.Visible = false;

            AppSettingUtils.ToolbarExpanded = false;
        }

        private void BtnCreatProject_Click(object sender, EventArgs e)
        {
            // Focus is cleared before the project dialog, as in the other toolbar handlers that
            // set ActiveControl to null.
            this.ActiveControl = null;
            CreateProject();
        }

        private void BtnOpenProject_Click(object sender, EventArgs e)
        {
            this.ActiveControl = null;
            OpenProject();
        }

        private void BtnImportFolder_ClickAsync(object sender, EventArgs e)
        {
            OpenFolderImport();
        }

        /// <summary>
        /// Asks for a source folder and opens the file import list for it. The dialog starts in the
        /// last project's source folder, or in the last import folder when one is saved. The chosen
        /// folder is saved as the new last import folder.
        /// </summary>
        private void OpenFolderImport()
        {
            using (var folderBrowserDialog = new FolderBrowserDialog())
            {
                folderBrowserDialog.RootFolder = Environment.SpecialFolder.MyComputer;
                folderBrowserDialog.ShowNewFolderButton = false;
                folderBrowserDialog.SelectedPath = Path.Combine(AppSettingUtils.LastProjectInfo.Path, SOURCE_FORDER_IN_PROJECT);
                if (!string.IsNullOrEmpty(AppSettingUtils.LastImportFolderPath))
                {
                    folderBrowserDialog.SelectedPath = AppSettingUtils.LastImportFolderPath;
                }

                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    var folderPath = folderBrowserDialog.SelectedPath;
                    AppSettingUtils.LastImportFolderPath = folderBrowserDialog.SelectedPath;
                    var form = new global::Forms.MIVENORImportForm.ListFilesImportForm();
                    form.SourcePath = folderPath;
                    // Through ChangeSourceEvent, the import form can reopen this picker. When
                    // ResetForm is set after the form closes, the picker reopens as well, each
                    // time nested inside the current call.
                    form.ChangeSourceEvent += OpenFolderImport;
                    form.StartPosition = FormStartPosition.CenterParent;
                    form.ShowDialog(this);
                    if (form.ResetForm)
                    {
                        OpenFolderImport();
                    }
                }
            }
        }

        private void BtnExtractExcelInformation_Click(object sender, EventArgs e)
        {
            OpenFolderExtract();
        }

        /// <summary>
        /// Same flow as OpenFolderImport, but for the Excel extraction form. It shares the same
        /// last import folder setting, so either picker starts where the other last ended.
        /// </summary>
        private void OpenFolderExtract()
        {
            using (var folderBrowserDialog = new FolderBrowserDialog())
            {
                folderBrowserDialog.RootFolder = Environment.SpecialFolder.MyComputer;
                folderBrowserDialog.ShowNewFolderButton = false;
                folderBrowserDialog.SelectedPath = Path.Combine(AppSettingUtils.LastProjectInfo.Path, SOURCE_FORDER_IN_PROJECT);
                if (!string.IsNullOrEmpty(AppSettingUtils.LastImportFolderPath))
                {
                    folderBrowserDialog.SelectedPath = AppSettingUtils.LastImportFolderPath;
                }

                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    var folderPath = folderBrowserDialog.SelectedPath;
                    AppSettingUtils.LastImportFolderPath = folderBrowserDialog.SelectedPath;
                    var form = new global::Forms.ExtractExcelInformationForm();
                    form.SourcePath = folderPath;
                    form.ChangeSourceEvent += OpenFolderExtract;
                    form.StartPosition = FormStartPosition.CenterParent;
                    form.ShowDialog(this);
                    if (form.ResetForm)
                    {
                        OpenFolderExtract();
                    }
                }
            }
        }

        /// <summary>
        /// When the import form reports a successful submit, the tree is refreshed through the same
        /// handler as the refresh button.
        /// </summary>
        private void BtnImportFile_ClickAsync(object sender, EventArgs e)
        {
            this.ActiveControl = null;
            var form = new ImportForm();
            form.OnBtnSubmitSuccess += BtnRefreshTree_Click;
            form.ShowDialog(this);
        }

        private void BtnImportDrive_ClickAsync(object sender, EventArgs e)
        {
            this.ActiveControl = null;
            // Unlike the file import, the cloud import form has no hook to refresh the tree
            // afterward.
            var form = new Forms.MIVENORImportForm.ImportFromCloudForm();
            form.ShowDialog(this);
        }

        /// <summary>
        /// Opens the extract form for the table that GetTableModelAndShowValidation returns, and
        /// stops when that is null. A filter taken from the table's open tab is passed only when it
        /// is non-empty. The join and sort handlers follow the same pattern.
        /// </summary>
        private async void BtnExtractForm_Click(object sender, EventArgs e)
        {
            ActiveControl = null;
            var table = await GetTableModelAndShowValidation();
            if (table == null) return;
            var form = new ExtractForm();
            form.TableObj = table;
            form.DisableButtonEvent += DisableButton;
            string openTabFilterCondition = _tabControlV2.CheckTabOpenTable(_openingTablePath);
            if (!string.IsNullOrEmpty(openTabFilterCondition))
            {
                form.FilterConditon = openTabFilterCondition;
            }
            form.ShowDialog(this);
        }

        private async void BtnJoinForm_Click(object sender, EventArgs e)
        {
            ActiveControl = null;
            var table = await GetTableModelAndShowValidation();
            if (table == null) return;
            var form = new JoinForm();
            form.TableObj = table;
            form.DisableButtonEvent += DisableButton;
            string openTabFilterCondition = _tabControlV2.CheckTabOpenTable(_openingTablePath);
            if (!string.IsNullOrEmpty(openTabFilterCondition))
            {
                form.FilterConditon = openTabFilterCondition;
            }
            form.ShowDialog(this);
        }

        private void BtnAppendForm_Click(object sender, EventArgs e)
        {
            this.ActiveControl = null;
            // The append form opens without any table validation or filter.
            var form = new AppendForm();
            form.ShowDialog(this);
        }

        /// <summary>
        /// Does nothing when no table is open. Otherwise it opens the table maintenance form on the
        /// absolute path, with field definition switched on and the table's current schema count.
        /// </summary>
        private async void BtnCalculateForm_Click(object sender, EventArgs e)
        {
            ActiveControl = null;
            if (!string.IsNullOrEmpty(_openingTablePath))
            {
                var tableService = ServiceProvider.GetService<ITableService>();
                var tableForderPathProject = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
                // The stored path is relative to the table folder. It is made absolute for the
                // validation and the form, and then turned back into a relative path afterward,
                // also when GetTableModelAndShowValidation returns null.
                _openingTablePath = Path.Combine(tableForderPathProject, _openingTablePath);
                var table = await GetTableModelAndShowValidation();
                if (table == null)
                {
                    // Removes the table folder and one backslash. For example, with
                    // P\04_table\sales\t.x the prefix P\04_table\ is replaced, which gives
                    // sales\t.x. Replace removes every occurrence of that prefix, not only a
                    // leading one.
                    _openingTablePath = _openingTablePath.Replace(tableForderPathProject + "\\", string.Empty);
                    return;
                }
                var form = new MaintainTableForm(_openingTablePath, isTriggerDefineField: true, table.Schemas.Count);
                form.ShowDialog(this);
                _openingTablePath = _openingTablePath.Replace(tableForderPathProject + "\\", string.Empty);
            }
        }

        private async void BtnSortForm_Click(object sender, EventArgs e)
        {
            ActiveControl = null;
            var table = await GetTableModelAndShowValidation();
            if (table == null) return;
            var form = new global::Forms.SortForm();
            form.TableObj = table;
            form.DisableButtonEvent += DisableButton;
            string openTabFilterCondition = _tabControlV2.CheckTabOpenTable(_openingTablePath);
            if (!string.IsNullOrEmpty(openTabFilterCondition))
            {
                form.FilterConditon = openTabFilterCondition;
            }
            form.ShowDialog(this);
        }

        /// <summary>
        /// Runs a summary directly when columns are selected in the open tab, using them as group
        /// fields and sending the output to the screen. With no selected columns, it opens the
        /// summary form instead. The filter and the selected columns are read before validation, so
        /// they reflect the tab as it was when the button was clicked.
        /// </summary>
        private async void BtnSummaryForm_Click(object sender, EventArgs e)
        {
            ActiveControl = null;
            string filterCondition = _tabControlV2.CheckTabOpenTable(_openingTablePath);
            var indexSelectedColumns = _tabControlV2.GetSelectedColumns();
            var table = await GetTableModelAndShowValidation();
            if (table == null) return;
            //Convert indexSelectedColumns & remove column 0
            indexSelectedColumns.RemoveAll(x => x == 0);

            // Only grid column 0 was removed above, so any other selected column leads to the
            // direct summary path.
            if (indexSelectedColumns.Count > 0)
            {
                var selectedColumns = new List<TableColumnInfo>();
                var tableService = ServiceProvider.GetService<ITableService>();
                var tablePathForder = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
                Table tableModel = null;
                try
                {
                    this.ShowLoading(true);
                    if (!(string.IsNullOrEmpty(_openingTablePath)))
                    {
                        // As with Calculate, this turns the path into an absolute one, and the
                        // finally block turns it back into a relative path after the summary.
                        _openingTablePath = Path.Combine(tablePathForder, _openingTablePath);
                        tableModel = await tableService.GetTableByPath(_openingTablePath);
                        if (tableModel == null)
                        {
                            // A table path that no longer resolves is turned into a
                            // ServiceException carrying the file name. The catch below shows it as
                            // an error message.
                            throw new ServiceException(new MIVENORResError()
                            {
                                Detail = "020020-024",
                                ErrorParam = new List<string>()
                                    {
                                        Path.GetFileName(_openingTablePath)
                                    }
                            });
                        }
                        // Grid column n matches schema Index n - 1. For example, a selection of
                        // {0, 2, 3} becomes {2, 3} and maps to schema indexes 1 and 2. Group
                        // fields follow the selection order, not the schema order, and each name
                        // is wrapped in square brackets.
                        var listSchemaOrder = tableModel.Schemas.OrderBy(key => key.Index).ToList();
                        for (var i = 0; i < indexSelectedColumns.Count; i++)
                        {
                            for (var k = 0; k < listSchemaOrder.Count; k++)
                            {
                                if (listSchemaOrder[k].Index == indexSelectedColumns[i] - 1)
                                {
                                    var column = new TableColumnInfo()
                                    {
                                        FieldName = "[" + listSchemaOrder[k].DisplayName + "]",
                                        DataType = FunctionUtils.ConvertDataType(listSchemaOrder[k].Type, false)
                                    };
                                    selectedColumns.Add(column);
                                }
                            }
                        }
                    }
                    // A fresh MIVENORTableInfoButton is created here, and its GetSelectedColumn
                    // call separately fills the summary, other and group compile fields.
                    MIVENORTableInfoButton tableInfoButton = new MIVENORTableInfoButton();
                    SummaryModel model = new SummaryModel()
                    {
                        GroupFields = selectedColumns,
                        SummaryFields = tableInfoButton.GetSelectedColumn(),
                        OtherFields = tableInfoButton.GetSelectedColumn(),
                        IsCalculateMinMaxAve = false,
                        IsCalculateDevPercent = false,
                        IsCalculateMedianMode = false,
                        IsCalculatePercentOfCases = false,
                        IfStatement = !string.IsNullOrEmpty(filterCondition) ? filterCondition.Trim() : string.Empty,
                        TablePath = _openingTablePath,
                        OutputTablePath = string.Empty,
                        OutputType = OutputType.SCREEN,
                        IsRecords = false,
                        IsOutputAllRecords = false,
                        IsSubtotal = false,
                        IsOther = false,
                        GroupCompileField = tableInfoButton.GetSelectedColumn(),
                        IsAggregateField = false,
                        IsReferenceNumber = false
                    };

                    // The filter formula is checked against the table before the summary runs, and
                    // only when a filter exists.
                    if (!string.IsNullOrEmpty(model.IfStatement))
                    {
                        await ServiceProvider.GetService<IScriptService>().ValidateFormulaCondition(new ReqValidateFormula
                        {
                            Table = tableModel,
                            IfStmt = model.IfStatement,
                        });
                    }
                    // The summary is written to the screen, with no output table path, and results
                    // come back through CallbackExecute.
                    await ServiceProvider.GetService<ISummaryService>().ExecuteSummary(model, new CallbackDelegate(CallbackExecute));

                } catch (ServiceException exception)
                {
                    // These checks run in order: two codes return silently, validation errors go
                    // to the validation form, one more code returns silently, one code maps to a
                    // localized message, and anything else shows its own message. Loading is
                    // hidden here and again in finally.
                    this.HideLoading();
                    if (exception.ErrorCode == "IGNORE_CONFIRM_SOCKET") return;
                    if (exception.ErrorCode == "999999999999") return;
                    if (exception.IsForValidate())
                    {
                        exception.ShowFormValidate();
                        return;
                    }
                    if (exception.ErrorCode == "020020-045") return;
                    if (exception.ErrorCode == "045005-005")
                    {
                        MessageUtil.ShowErrorMessage(Languages._045005_005);
                    }
                    else
                    {
                        MessageUtil.ShowErrorMessage(exception.GetMessage());
                    }
                }
                catch (Exception ex)
                {
                    // Other exceptions are rethrown, except when the inner exception's Source is
                    // "System.Net.Sockets"; those end the handler silently.
                    if (ex.InnerException?.Source != "System.Net.Sockets")
                    {
                        this.HideLoading();
                        throw;
                    }
                }
                finally
                {
                    // Runs on every outcome, including a silent return, and turns
                    // _openingTablePath back into a path relative to the table folder.
                    this.HideLoading();
                    if (!string.IsNullOrEmpty(_openingTablePath))
                    {
                        _openingTablePath = _openingTablePath.Replace(tablePathForder + "\\", string.Empty);
                    }
                }
            }
            else
            {
                // With no group columns, the summary form gets the table, the now empty column
                // list and any filter from the open tab.
                var form = new Forms.SummaryForm();
                form.TableObj = table;
                form.SelectedColumns = indexSelectedColumns;
                form.DisableButtonEvent += DisableButton;
                if (!string.IsNullOrEmpty(filterCondition))
                {
                    form.FilterConditon = filterCondition;
                }
                form.ShowDialog(this);
            }
        }
    }
}

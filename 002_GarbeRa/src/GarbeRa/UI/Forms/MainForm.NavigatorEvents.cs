/*
 * Handles the main window's project navigator tree, its toolbar of table tools, and moving to the
 * home screen. Selecting a node sets shared state: _openingTablePath and the AppSettingUtils
 * reference flags. It also switches the analysis buttons on only for an existing table file, and
 * shows or hides the create, rename and delete buttons. Double-click and the open menu check with
 * ITableService that a table exists before opening its tab. The cross-tab and export handlers
 * reuse _openingTablePath to pass the open tab's filter to a modal dialog. On closing, the form
 * saves the expanded tree nodes, clears the import settings, and exits the app only while
 * _isCloseApp is true.
 */
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows.Forms.Design;
using Models;
using TalraRen.CustomControl.MIVENORNovaForm;
using GarbeRa.Services;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Forms.Welcome;
using GarbeRa.UI.Models;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen.CustomControl;
using GarbeRa.UI.TalraRen.Treeview;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.Forms
{
    public partial class MainForm : Form
    {
        #region HANDLE WHEN OPENING PROJECT

        /// <summary>
        /// Disable buttons
        /// </summary>
        private void DisableButton()
        {
            // Switches off the same 27 analysis buttons that the selection handler manages,
            // leaving create, rename, delete and append alone. Dialogs reach this method through
            // their DisableButtonEvent, so they can turn the main form's tools off.
            btnSummaryForm.Enabled = false;
            btnSortForm.Enabled = false;
            btnCrossTable.Enabled = false;
            btnJoinForm.Enabled = false;
            btnExtractForm.Enabled = false;
            btnExportForm.Enabled = false;
            btnAGEForm.Enabled = false;
            btnSampleForm.Enabled = false;
            btnSampleEvaluationForm.Enabled = false;
            btnCalculateForm.Enabled = false;
            btnMainTainTable.Enabled = false;
            btnCompileForm.Enabled = false;
            btnGroupSum.Enabled = false;
            btnComplementForm.Enabled = false;
            btnDuplicatesForm.Enabled = false;
            btnGaps.Enabled = false;
            btnSequenceForm.Enabled = false;
            btnKeywordExtract.Enabled = false;
            btnBenford.Enabled = false;
            btnVerifyForm.Enabled = false;
            btnFuzzydupForm.Enabled = false;
            btnGroupExtractForm.Enabled = false;
            btnDeviationForm.Enabled = false;
            btnHistogramForm.Enabled = false;
            btnStratifyForm.Enabled = false;
            btnTextSplit.Enabled = false;
            btnVStack.Enabled = false;
        }

        #endregion HANDLE WHEN OPENING PROJECT

        #region  CALCULATED TABLE VIEW

        /// <summary>
        /// Event handling for a CS Table menu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private async void BtnCrossTable_Click(object sender, EventArgs e)
        {
            //　Remove active Textbox when user click CS Table
            this.ActiveControl = null;

            // A null result ends the click without opening any dialog.
            Table? tableObj = await GetTableModelAndShowValidation();
            if (tableObj == null)
            {
                return;
            }

            // When QuickExecuteCommand returns true for the cross-tab command, the handler stops
            // and the dialog is not shown.
            if (await QuickExecuteCommand(GarbeRa.Services.Constants.COMMAND_TYPE_CPP.CROSS_TAB, tableObj))
            {
                return;
            }

            CrossTotalForm crossTotalForm = new CrossTotalForm
            {
                TableObj = tableObj
            };
            // The handler is attached to a new form on every click, so each dialog instance gets
            // exactly one subscription.
            crossTotalForm.DisableButtonEvent += DisableButton;

            // _openingTablePath was set by the last node selection. A null or empty filter leaves
            // FilterConditon unset, so the dialog works on the whole table.
            string filterCondition = _tabControlV2.CheckTabOpenTable(_openingTablePath);
            if (!string.IsNullOrEmpty(filterCondition))
            {
                crossTotalForm.FilterConditon = filterCondition;
            }

            //	Create CrossTotalForm component from CS Table MenuItem Click
            crossTotalForm.ShowDialog(this);
        }

        #endregion CALCULATED TABLE VIEW

        #region EXPORT TABLE

        /// <summary>
        /// Export to Excel, Csv Table
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void BtnExportForm_Click(object sender, EventArgs e)
        {
            //　Remove active Textbox when user click to ExportForm
            this.ActiveControl = null;

            // Same guard as the cross-tab handler: a null table model stops here. Export has no
            // quick-execute step, so the dialog always opens once a table is found.
            Table? tableObj = await GetTableModelAndShowValidation();
            if (tableObj == null)
            {
                return;
            }

            //	Create ExportForm
            ExportForm newForm = new ExportForm()
            {
                TableObj = tableObj
            };

            // Lets the export dialog disable the main form's analysis buttons.
            newForm.DisableButtonEvent += DisableButton;
            // Carries the filter of the tab showing the selected table into the export. Without
            // this, the export would ignore that filter.
            string filterCondition = _tabControlV2.CheckTabOpenTable(_openingTablePath);
            if (!string.IsNullOrEmpty(filterCondition))
            {
                newForm.FilterConditon = filterCondition;
            }

            // Shown modally with this form as owner, so the main window is blocked until the
            // export dialog closes.
            newForm.ShowDialog(this);
        }

        #endregion EXPORT TABLE

        #region NAVIGATION

        /// <summary>
        /// Event handling for a Home menu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void HomePageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Clearing the flag before Close makes MainForm_FormClosed skip Application.Exit. The
            // state is still saved, and the code below keeps running to open the home menu.
            _isCloseApp = false;
            Close();

            // If the service calls fail with HttpRequestException, the error is swallowed. The
            // home menu then opens with whatever values are already cached, which may be empty or
            // null.
            try
            {
                IAuthencationService authencationService = ServiceProvider.GetService<IAuthencationService>();
                // Both lists are fetched only while the version list is empty. Once versions are
                // cached, the read-message list is not fetched again on later visits.
                if (!VersionListModel.Any())
                {
                    VersionListModel = await authencationService.GetListVersion();
                    UserInfoReadMessageListModel = await authencationService.GetListUserInfoReadMessage();
                }

                // The ranking is fetched once and reused while it stays non-null.
                if (RankingUser == null)
                {
                    RankingUser = await authencationService.GetRankingUser();
                }
            }
            catch (System.Net.Http.HttpRequestException)
            {
                // pass
            }

            // Passes the language selection and the cached server data to the home menu, which is
            // shown modeless after this form has closed.
            DefaultMenuForm defaultMenuForm = new DefaultMenuForm()
            {
                IndexLanguageSelectOS = IndexLanguageSelectOS,
                ListLanguageInstall = ListLanguageInstall,
                VersionListModel = VersionListModel,
                UserInfoReadMessageListModel = UserInfoReadMessageListModel,
                UserRanking = RankingUser
            };
            defaultMenuForm.Show();
        }

        /// <summary>
        /// Double click node event MIVENORTreeView
        /// </summary>
        /// <param name="node"></param>
        /// <param name="IsClickByUser">
        /// When reload after create calculate Form, not refresh, create node and open ScriptEditorForm and input Script
        /// When open Form with IsClickByUser = true, IsSeletedTabByClickNode == true
        /// </param>
        /// <param name="IsSeletedTabByClickNode">
        /// When user click node, IsSeletedTabByClickNode = true and Select Tab by Node
        /// When reload after create calculate Form, not refresh, create node and open ScriptEditorForm and input Script
        /// </param>
        private async void NavigatorTreeView_DoubleClickNode(MIVENORTreeNode node, bool IsClickByUser, bool IsSeletedTabByClickNode,  ScriptErrorModel scriptErrorModel = null)
        {
            // Double-clicking a directory node does nothing; only file nodes are opened.
            if (!node.NodeType.IsDirectory)
            {
                // The reference flags are set before the existence check, so they reflect this
                // table even when the check fails.
                if (node.NodeType.ObjectType == GarbeRa.Services.Constants.ObjectType.TABLE)
                {
                    ITableService tableService = ServiceProvider.GetService<ITableService>();
                    AppSettingUtils.IsReferencePrimaryTable = node.NodeType.IsReference;
                    AppSettingUtils.ReferenceProjectNamePrimaryTable = node.NodeType.ProjectName;

                    // Checks by NodeType.Url, whereas the open-menu handler checks by FullPath.
                    bool checkTableExistByPath = await tableService.CheckTableExistByPath(node.NodeType.Url);
                    if (!checkTableExistByPath)
                    {
                        //　when project reference and table does not exist at reference project
                        if (node.NodeType.IsReference)
                        {
                            // A missing table in a referenced project only shows an error. The
                            // node is left in the tree because it belongs to the other project.
                            MessageUtil.ShowErrorMessage(Languages.Table_TableNotExist);
                            return;
                        }

                        // A missing table in this project is removed from the tree. The second
                        // argument is true here, while the delete menu passes false.
                        RemoveObjectDir(new ObservableCollection<MIVENORTreeNode>() { node}, true);
                        return;
                    }

                    // Opens the table tab without scriptErrorModel. The check below is separate,
                    // so a table node also reaches its else branch.
                    _tabControlV2.OpenTabByType(node, IsClickByUser, IsSeletedTabByClickNode);
                }

                // Its else branch runs for every non-chart file node, tables included, and passes
                // scriptErrorModel through to the tab control.
                if (node.NodeType.ObjectType == GarbeRa.Services.Constants.ObjectType.CHART)
                {
                    // When the open comes from a reload rather than a click, the script editor
                    // shows its loading state before the chart form opens.
                    if (!IsClickByUser)
                    {
                        _tabControlV2.ShowLoadingScriptEditor();
                    }
                    // Charts open in their own form instead of a tab in _tabControlV2.
                    OpenSingleChartForm(node.NodeType.Url);
                }
                else
                {
                    _tabControlV2.OpenTabByType(node, IsClickByUser, IsSeletedTabByClickNode, scriptErrorModel);
                }

                // Records each opened URL once, whatever its object type.
                if (!_openTableFull.Contains(node.NodeType.Url))
                {
                    _openTableFull?.Add(node.NodeType.Url);
                }
            }
        }

        /// <summary>
        /// Save id node(Data Management) is exps for next time open project.
        /// Click refresh button check all NodeExpanded. Recursive node.Nodes. If ids node is contain nodeType Url.
        /// Set NodeExpanded properties and expand node
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // save id node parent projectId
            IProjectDirectoryService projectDirectoryService = ServiceProvider.GetService<IProjectDirectoryService>();
            // Saves the expanded node ids so the tree can restore them the next time the project
            // is opened.
            projectDirectoryService.SetLastIdsNodeExpanded(navigatorTreeView.IdsNodeExpanded);

            // When opening the project or shutting down the application or switching projects,  Import state is reset
            AppSettingUtils.LastImportFilePath = string.Empty;
            // These settings are reset on every close, whether the app exits or the user returns
            // to the home menu. The next project therefore starts with no previous import or
            // open-table state.
            AppSettingUtils.LastTemplateFilePath = string.Empty;
            AppSettingUtils.LastImportFolderPath = string.Empty;
            AppSettingUtils.LastOpenTable = string.Empty;
            AppSettingUtils.SelectFileScript = string.Empty;
            AppSettingUtils.AnalysisScenario = string.Empty;
            AppSettingUtils.AnalysisNumber = string.Empty;
            
            // Closes the pop-up form if it exists, so it does not outlive the main window.
            if (popNovaForm != null)
                popNovaForm.Close();

            // if true exit application
            if (_isCloseApp)
            {
                // Only a close with _isCloseApp still true ends the application. The home-menu
                // path sets it false and the close-project menu leaves it unchanged.
                Application.Exit();
            }
        }
        #endregion NAVIGATION

        #region REFRESH
        
        /// <summary>
        /// The Update button saves the expand / collapse state of the project tree as of the click.
        /// If the specified project has a saved ID, the same ID is set to NodeExpanded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void BtnRefreshTree_Click(object sender, EventArgs e)
        {
            //　Close all tabpage incalid when user click update data directory
            await _tabControlV2.CloseTabPageInvalid();

            // Without a project path, only the invalid tabs above are closed and the tree is not
            // reloaded.
            if (!string.IsNullOrEmpty(ProjectPath))
            {
                // Clears the copy buffer, so nodes copied before the refresh can no longer be
                // pasted.
                navigatorTreeView.CopiedNodes = new List<MIVENORTreeNode>();
                // The sender's type chooses how the reload runs. A PictureBox (the refresh button)
                // and a ContextMenuTreeNodeModel (from the edit menu, which is also passed on)
                // count as button refreshes; any other sender does not.
                if (sender is PictureBox)
                {
                    await LoadProjectDirectory(ProjectPath, true, isRefreshByButton: true);
                }
                else if (sender is ContextMenuTreeNodeModel)
                {
                    await LoadProjectDirectory(ProjectPath, true, isRefreshByButton: true, sender as ContextMenuTreeNodeModel);
                }
                else
                {
                    await LoadProjectDirectory(ProjectPath, true, isRefreshByButton: false);
                }

                // The project name is set again after the reload.
                SetProjectName();

                // A bool sender keeps the header sidebar buttons as they are. Any other sender
                // hides them.
                if (!(sender is bool))
                {
                    HideButtonHeaderSidebar();
                }

                // The append button's state depends on the reloaded tree, so it is worked out
                // again after every refresh.
                btnAppendForm.Enabled = await CheckEnableAppendButton();
            }
        }

        #endregion REFRESH

        #region CLICK NODE EVENTS
        /// <summary>
        /// Process of changing the enabled/disabled state of the displayed menu according to the selected Node type.
        /// </summary>
        /// <param name="nodes"></param>
        private void NavigatorTreeView_OnSelectedNodeChanged(ObservableCollection<MIVENORTreeNode> nodes)
        {
            // Decides below whether the create-folder button is shown.
            bool IsDirectory = false;

            // When several nodes are selected, the last one drives every button. An empty
            // selection gives null.
            MIVENORTreeNode node = nodes.LastOrDefault();
            // Builds the table folder path from the project file's folder. For example, a
            // LastProjectPath of C:\P\proj.x gives C:\P\04_table.
            string tablePath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
            if(node != null)
            {
                // Makes the URL relative to the table folder. Continuing the example,
                // C:\P\04_table\sales\t1 becomes sales\t1, while a URL outside that folder stays
                // whole. The cross-tab and export handlers pass this value to CheckTabOpenTable.
                _openingTablePath = node.NodeType.Url.Replace(tablePath + "\\", "");
                AppSettingUtils.IsReferencePrimaryTable = node.NodeType.IsReference;
                AppSettingUtils.ReferenceProjectNamePrimaryTable = node.NodeType.ProjectName;
            }
            // Covers no selection, or a node whose file or directory no longer exists on disk. All
            // tools are switched off and the method returns before the visibility rules below.
            if (node == null || ((!node.NodeType.IsDirectory && !File.Exists(node.NodeType.Url)) || (node.NodeType.IsDirectory && !Directory.Exists(node.NodeType.Url))))
            {
                btnCalculateForm.Enabled = false;
                btnSummaryForm.Enabled = false;
                btnSortForm.Enabled = false;
                btnCrossTable.Enabled = false;
                btnExtractForm.Enabled = false;
                btnJoinForm.Enabled = false;
                btnExportForm.Enabled = false;
                btnAGEForm.Enabled = false;
                btnSampleForm.Enabled = false;
                btnSampleEvaluationForm.Enabled = false;
                btnMainTainTable.Enabled = false;
                btnCompileForm.Enabled = false;
                btnGroupSum.Enabled = false;
                btnComplementForm.Enabled = false;
                btnDuplicatesForm.Enabled = false;
                btnGaps.Enabled = false;
                btnSequenceForm.Enabled = false;
                btnKeywordExtract.Enabled = false;
                btnBenford.Enabled = false;
                btnVerifyForm.Enabled = false;
                btnFuzzydupForm.Enabled = false;
                btnGroupExtractForm.Enabled = false;
                btnDeviationForm.Enabled = false;
                btnHistogramForm.Enabled = false;
                btnStratifyForm.Enabled = false;
                btnTextSplit.Enabled = false;
                btnVStack.Enabled = false;

                //  v1.4 add validation
                HideButtonHeaderSidebar();

                // Even for a missing item, a root directory node still gets the delete button.
                if (node != null && node.NodeType.IsRootDirectory)
                {
                    btnDeleteObj.Show();
                }

                return;
            }

            // ディレクトリ選択時
            if (node.NodeType.IsDirectory)
            {
                // Only directories keep the create-folder button visible further down.
                IsDirectory = true;

                //  v1.0.15: Add fix bug SC-225
                if (node.NodeType.ObjectType == GarbeRa.Services.Constants.ObjectType.None)
                {
                    btnCalculateForm.Enabled = false;
                    btnSummaryForm.Enabled = false;
                    btnSortForm.Enabled = false;
                    btnCrossTable.Enabled = false;
                    btnExtractForm.Enabled = false;
                    btnJoinForm.Enabled = false;
                    btnExportForm.Enabled = false;
                    btnAGEForm.Enabled = false;
                    btnSampleForm.Enabled = false;
                    btnSampleEvaluationForm.Enabled = false;
                    btnMainTainTable.Enabled = false;
                    btnCompileForm.Enabled = false;
                    btnGroupSum.Enabled = false;
                    btnComplementForm.Enabled = false;
                    btnDuplicatesForm.Enabled = false;
                    btnGaps.Enabled = false;
                    btnSequenceForm.Enabled = false;
                    btnKeywordExtract.Enabled = false;
                    btnBenford.Enabled = false;
                    btnVerifyForm.Enabled = false;
                    btnFuzzydupForm.Enabled = false;
                    btnGroupExtractForm.Enabled = false;
                    btnDeviationForm.Enabled = false;
                    btnHistogramForm.Enabled = false;
                    btnStratifyForm.Enabled = false;
                    btnTextSplit.Enabled = false;
                    btnVStack.Enabled = false;
                }
                else
                {
                    btnCalculateForm.Enabled = false;
                    btnSummaryForm.Enabled = false;
                    btnSortForm.Enabled = false;
                    btnCrossTable.Enabled = false;
                    btnExtractForm.Enabled = false;
                    btnJoinForm.Enabled = false;
                    btnExportForm.Enabled = false;
                    btnAGEForm.Enabled = false;
                    btnSampleForm.Enabled = false;
                    btnSampleEvaluationForm.Enabled = false;
                    btnMainTainTable.Enabled = false;
                    btnCompileForm.Enabled = false;
                    btnGroupSum.Enabled = false;
                    btnComplementForm.Enabled = false;
                    btnDuplicatesForm.Enabled = false;
                    btnGaps.Enabled = false;
                    btnSequenceForm.Enabled = false;
                    btnKeywordExtract.Enabled = false;
                    btnBenford.Enabled = false;
                    btnVerifyForm.Enabled = false;
                    btnFuzzydupForm.Enabled = false;
                    btnGroupExtractForm.Enabled = false;
                    btnDeviationForm.Enabled = false;
                    btnHistogramForm.Enabled = false;
                    btnStratifyForm.Enabled = false;
                    btnTextSplit.Enabled = false;
                    btnVStack.Enabled = false;
                }
            }
            else if (node.NodeType.ObjectType == GarbeRa.Services.Constants.ObjectType.TABLE && !node.NodeType.IsDirectory)
            {
                //  v1.0.15 add code: Add fix bug SC-225
                //　project reference
                if (node.NodeType.IsReference)
                {
                    // Tables from a referenced project stay read-only for calculate and maintain,
                    // while the other tools still work on them.
                    btnCalculateForm.Enabled = false;
                    btnMainTainTable.Enabled = false;
                }
                else
                {
                    btnCalculateForm.Enabled = true;
                    btnMainTainTable.Enabled = true;
                }

                btnSummaryForm.Enabled = true;
                btnSortForm.Enabled = true;
                btnCrossTable.Enabled = true;
                btnExtractForm.Enabled = true;
                btnJoinForm.Enabled = true;
                btnExportForm.Enabled = true;
                btnAGEForm.Enabled = true;
                btnSampleForm.Enabled = true;
                btnSampleEvaluationForm.Enabled = true;
                btnCompileForm.Enabled = true;
                btnGroupSum.Enabled = true;
                btnComplementForm.Enabled = true;
                btnDuplicatesForm.Enabled = true;
                btnGaps.Enabled = true;
                btnSequenceForm.Enabled = true;
                btnKeywordExtract.Enabled = true;
                btnBenford.Enabled = true;
                btnVerifyForm.Enabled = true;
                btnFuzzydupForm.Enabled = true;
                btnGroupExtractForm.Enabled = true;
                btnDeviationForm.Enabled = true;
                btnHistogramForm.Enabled = true;
                btnStratifyForm.Enabled = true;
                btnTextSplit.Enabled = true;
                btnVStack.Enabled = true;
            }
            else
            {
                //　Data File invalid - option not enable
                btnCalculateForm.Enabled = false;
                // Any other existing file type gets no analysis tools.
                btnSummaryForm.Enabled = false;
                btnSortForm.Enabled = false;
                btnCrossTable.Enabled = false;
                btnExtractForm.Enabled = false;
                btnJoinForm.Enabled = false;
                btnExportForm.Enabled = false;
                btnAGEForm.Enabled = false;
                btnSampleForm.Enabled = false;
                btnSampleEvaluationForm.Enabled = false;
                btnMainTainTable.Enabled = false;
                btnCompileForm.Enabled = false;
                btnGroupSum.Enabled = false;
                btnComplementForm.Enabled = false;
                btnGaps.Enabled = false;
                btnSequenceForm.Enabled = false;
                btnKeywordExtract.Enabled = false;
                btnBenford.Enabled = false;
                btnDuplicatesForm.Enabled = false;
                btnVerifyForm.Enabled = false;
                btnFuzzydupForm.Enabled = false;
                btnGroupExtractForm.Enabled = false;
                btnDeviationForm.Enabled = false;
                btnHistogramForm.Enabled = false;
                btnStratifyForm.Enabled = false;
                btnTextSplit.Enabled = false;
                btnVStack.Enabled = false;
            }

            // Create-script starts visible and may be hidden again by the reference rule below.
            btnCreateScript.Show();

            if (IsDirectory)
            {
                btnCreateFolder.Show();
            }
            else
            {
                btnCreateFolder.Hide();
            }

            // project delete and project reference
            if (node.NodeType.IsReference)
            {
                btnRename.Hide();
                btnCreateFolder.Hide();
                btnCreateScript.Hide();
                if (node.NodeType.IsRootDirectory)
                {
                    btnDeleteObj.Show();
                }
                else
                {
                    btnDeleteObj.Hide();
                }
            }
            else
            {
                // In the project itself, only nodes with a parent can be deleted or renamed, so
                // the top node is protected.
                if (node.ParentNode != null)
                {
                    btnDeleteObj.Show();
                    btnRename.Show();
                }
                else
                {
                    btnDeleteObj.Hide();
                    btnRename.Hide();
                }
            }

            // This runs after the reference branch, so a script file shows rename and delete even
            // when IsReference is true. The analysis buttons stay off for scripts.
            if (node.NodeType.ObjectType == GarbeRa.Services.Constants.ObjectType.SCRIPT && !node.NodeType.IsDirectory)
            {
                btnCalculateForm.Enabled = false;
                btnSummaryForm.Enabled = false;
                btnSortForm.Enabled = false;
                btnCrossTable.Enabled = false;
                btnExtractForm.Enabled = false;
                btnJoinForm.Enabled = false;
                btnExportForm.Enabled = false;
                btnAGEForm.Enabled = false;
                btnSampleForm.Enabled = false;
                btnSampleEvaluationForm.Enabled = false;
                btnMainTainTable.Enabled = false;
                btnCompileForm.Enabled = false;
                btnGroupSum.Enabled = false;
                btnComplementForm.Enabled = false;
                btnDuplicatesForm.Enabled = false;
                btnGaps.Enabled = false;
                btnSequenceForm.Enabled = false;
                btnKeywordExtract.Enabled = false;
                btnBenford.Enabled = false;
                btnVerifyForm.Enabled = false;
                btnFuzzydupForm.Enabled = false;
                btnGroupExtractForm.Enabled = false;
                btnDeviationForm.Enabled = false;
                btnHistogramForm.Enabled = false;
                btnStratifyForm.Enabled = false;
                btnTextSplit.Enabled = false;
                btnVStack.Enabled = false;

                btnRename.Show();
                btnDeleteObj.Show();
            }

            // A script directory is a directory, so it was shown create-folder above; this hides
            // it again.
            if (node.NodeType.ObjectType == GarbeRa.Services.Constants.ObjectType.SCRIPT && node.NodeType.IsDirectory)
            {
                btnCreateFolder.Hide();
            }
        }
        #endregion

        // Close projects
        private void CloseProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // _isCloseApp is not changed here, so MainForm_FormClosed exits the application only
            // if the flag is still true.
            Close();
        }
        
        private void SplitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // Saves the splitter position for later sessions and refreshes the project name, whose
            // display depends on the panel width.
            AppSettingUtils.LastSplitterContainerDistance = e.SplitX;
            SetProjectName();
        }

        private void NavigatorTreeView_UpdateUrlTableView(MIVENORTreeNode node)
        {
            // Passes the node to the tab control so an open table view can update its URL.
            _tabControlV2.SetUrlTableView(node);
        }

        private async void NavigatorTreeView_OnClickItemOpenMenuTrip(ObservableCollection<MIVENORTreeNode> nodes)
        {
            // Each node in the selection is handled on its own, in order, and each await finishes
            // before the next node starts.
            ITableService tableService = ServiceProvider.GetService<ITableService>();
            foreach (var node in nodes)
            {
                // Nodes of type None are opened without the table existence check.
                if (node.NodeType.ObjectType == GarbeRa.Services.Constants.ObjectType.None)
                {
                    _tabControlV2.OpenTabByType(node, true, false);
                }
                else
                {
                    AppSettingUtils.IsReferencePrimaryTable = node.NodeType.IsReference;
                    AppSettingUtils.ReferenceProjectNamePrimaryTable = node.NodeType.ProjectName;

                    // Unlike double-click, a missing table here shows an error and the node is not
                    // removed from the tree.
                    bool checkTableExistByPath = await tableService.CheckTableExistByPath(node.FullPath);
                    if (checkTableExistByPath)
                    {
                        _tabControlV2.OpenTabByType(node, true, false);
                    }
                    else
                    {
                        // Builds an error model whose parameter is the bare table name, for
                        // example a\b\sales.dat gives sales. ServiceException turns it into the
                        // message shown below.
                        var errorModel = new MIVENORResError
                        {
                            Detail = "020020-024",
                            ErrorParam = new List<string>
                            {
                                Path.GetFileNameWithoutExtension(Path.GetFileName(node.FullPath))
                            }
                        };

                        ServiceException?ex = new ServiceException(errorModel);
                        // One message appears for each missing table, and the loop goes on with
                        // the remaining nodes.
                        MessageUtil.ShowErrorMessage(ex.GetMessage());
                    }
                }
            }
        }

        private void OnClickItemEditMenuTrip(ContextMenuTreeNodeModel model)
        {
            // Routes the edit menu through the refresh handler with the model as sender. That
            // sender type chooses the reload branch which passes the model to
            // LoadProjectDirectory.
            BtnRefreshTree_Click(model, EventArgs.Empty);
        }

        private void OnClickItemDeleteMenuTrip()
        {
            // Deletes every selected node, passing false where the double-click cleanup of a
            // missing table passes true.
            RemoveObjectDir(navigatorTreeView.SelectedNodes, false);
        }

        private async void OnClickItemDeleteMenuTripForReference()
        {
            //  v1.0.15 Add fix bug SC-141
            if (navigatorTreeView.SelectedNodes.Count > 0 && MessageUtil.ShowConfirmMessage(string.Format(Languages.Common_ConfirmDelete), "GARBERA") == DialogResult.Yes)
            {
                // Runs only when at least one node is selected and the user answers Yes. The
                // append button is checked again afterwards, because removing a reference changes
                // whether it can be used.
                await DeleteReferenceProject();
                btnAppendForm.Enabled = await CheckEnableAppendButton();
            }
        }
    }
}

/*
 * Drives the main window's reactions to user actions and to finished commands: it checks MATCH
 * formula tables on load, switches the toolbar's table tools on or off as tabs and navigator nodes
 * change, opens the analysis dialogs, and replaces this window with a new MainForm when a project
 * is created or opened. Tab selection and import both store the open table's path in
 * _openingTablePath, relative to the project's "04_table" folder. The dialog handlers later pass
 * that path to the tab control to fetch any filter set on the open tab. Project-wide state lives
 * in the static AppSettingUtils, which the create and open paths reset before building the next
 * window.
 */
using Forms;
using log4net;
using System.Data;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Models;
using System.Security.Cryptography;
using GarbeRa.UI.TalraRen.Treeview;
using GarbeRa.UI.TalraRen.CustomControl;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Forms;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using System.Windows.Forms;
using GarbeRa.Services.Exceptions;
using GarbeRa.UI.Utils;
using GarbeRa.Services;
using GarbeRa.Services.Database.Models;
using TalraRen.CustomControl.MIVENORMaintainForm;
using System.Resources;
using log4net.Plugin;
using Microsoft.Web.WebView2.Core;
using System.Text.Json;
using TalraRen;
using GarbeRa.UI.Properties;
using System.Web;
using Utils;

namespace GarbeRa.UI.Forms
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Runs without being awaited at the end of MainForm_Load. It fetches the current-version
        /// "MATCH" formula tables and asks the service which of those with a SchemaCount above zero
        /// need converting. Every table not in that answer is written back by id only, and the rest
        /// go to the maintenance dialog. For example, tables 1 (SchemaCount 0), 2 (3) and 3 (5)
        /// give idsToValidate {2, 3}; if the service returns {3}, tables 1 and 2 are updated and
        /// only table 3 is shown.
        /// </summary>
        public async void HandleFormulaMatch()
        {
            // Paired with HideLoading in the finally block, which also runs on the early return
            // below, so the loading state is cleared on every exit path.
            this.ShowLoading(false);

            try
            {
                ITableService tableService = ServiceProvider.GetService<ITableService>();

                List<FormulaTableSummary> tables = await tableService.GetFormulaTableSummaries("MATCH", TableVersion.Current);

                List<int> idsToValidate = tables.Where(t => t.SchemaCount > 0).Select(t => t.TableId).ToList();

                HashSet<int> idsToConvert = await tableService.GetTableIdsToConvert(idsToValidate, "MATCH");

                await tableService.UpdateFormulaTables(tables
                    .Where(t => !idsToConvert.Contains(t.TableId))
                    .Select(t => new FormulaTableModel
                    {
                        TableId = t.TableId
                    })
                    .ToList(), TableVersion.Current);

                List<FormulaTableSummary> tableToConvert = tables
                    .Where(t => idsToConvert.Contains(t.TableId))
                    .ToList();

                if (tableToConvert.Count == 0)
                {
                    return;
                }

                // The dialog gets the tables to convert and MatchFormulaConverter.Convert as the
                // conversion to apply; the using block disposes it once the modal dialog closes.
                using (MatchMaintenanceForm matchMaintenanceForm = new MatchMaintenanceForm(tableToConvert, MatchFormulaConverter.Convert))
                {
                    matchMaintenanceForm.ShowDialog(this);
                }
            }
            catch (Exception)
            {
                // Any exception ends the check with no message, and the finally block still hides
                // the loading state.
                return;
            }
            finally
            {
                this.HideLoading();
            }
        }

        /// <summary>
        /// A null tab item resets the navigator's selection and disables the table tools. Otherwise
        /// the tab's node decides which toolbar buttons are enabled and shown, and it becomes the
        /// table that later dialog handlers work on.
        /// </summary>
        private void TabControlV2_TabSelected(object sender, (TabItem Item1, bool Flag) e)
        {
            if (e.Item1 == null)
            {
                this.navigatorTreeView.OnSelectedTabChanged(null, e.Flag);
                this.HideButtonHeaderSidebar();
                return;
            }

            // Tab items whose node is not a MIVENORTreeNode change nothing in this handler.
            var nodeSeleted = e.Item1?.Node as MIVENORTreeNode;
            if (nodeSeleted != null)
            {
                this.navigatorTreeView.OnSelectedTabChanged(nodeSeleted, e.Flag);
                // The export and cross-total feature screens disable the tools and return before
                // _openingTablePath is updated, so the last table path stays stored.
                if (nodeSeleted == null || nodeSeleted.NodeType.Url == Properties.Languages.Common_SelectedField_FeaturesExport || nodeSeleted.NodeType.Url == Properties.Languages.Common_SelectedField_FeaturesCrossTotal)
                {
                    HideButtonHeaderSidebar();
                    return;
                }
                // The stored path is relative to the project's "04_table" folder. For example,
                // with project path C:\p\a.mivenor and URL C:\p\04_table\x\t, the result is x\t. A URL
                // outside that folder is kept whole.
                var tableDir = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
                this._openingTablePath = nodeSeleted.NodeType.Url.Replace(tableDir + "\\", "");
                // The reference flag and project name are kept in the static settings, so later
                // code sees whether the current table belongs to another project.
                AppSettingUtils.IsReferencePrimaryTable = nodeSeleted.NodeType.IsReference;
                AppSettingUtils.ReferenceProjectNamePrimaryTable = nodeSeleted.NodeType.ProjectName;

                // Calculate and maintain change the table, so they are enabled only for tables
                // that are not references; the buttons after this follow ObjectType alone.
                if (nodeSeleted.NodeType.ObjectType == ObjectType.TABLE && !AppSettingUtils.IsReferencePrimaryTable)
                {
                    this.btnCalculateForm.Enabled = true;
                    this.btnMainTainTable.Enabled = true;
                }
                else
                {
                    this.btnCalculateForm.Enabled = false;
                    this.btnMainTainTable.Enabled = false;
                }
                this.btnSummaryForm.Enabled = nodeSeleted.NodeType.ObjectType == ObjectType.TABLE;
                this.btnSortForm.Enabled = nodeSeleted.NodeType.ObjectType == ObjectType.TABLE;
                this.btnCrossTable.Enabled = nodeSeleted.NodeType.ObjectType == ObjectType.TABLE;
                this.btnExtractForm.Enabled = nodeSeleted.NodeType.ObjectType == ObjectType.TABLE;
                this.btnJoinForm.Enabled = nodeSeleted.NodeType.ObjectType == ObjectType.TABLE;
                this.btnExportForm.Enabled = nodeSeleted.NodeType.ObjectType == ObjectType.TABLE;
                this.btnAGEForm.Enabled = nodeSeleted.NodeType.ObjectType == ObjectType.TABLE;
                this.btnSampleForm.Enabled = nodeSeleted.NodeType.ObjectType == ObjectType.TABLE;
                this.btnSampleEvaluationForm.Enabled = nodeSeleted.NodeType.ObjectType == ObjectType.TABLE;
                this.btnCompileForm.Enabled = nodeSeleted.NodeType.ObjectType == ObjectType.TABLE;
                this.btnGroupSum.Enabled = nodeSeleted.NodeType.ObjectType == ObjectType.TABLE;
                this.btnComplementForm.Enabled = nodeSeleted.NodeType.ObjectType == ObjectType.TABLE;
                this.btnDuplicatesForm.Enabled = nodeSeleted.NodeType.ObjectType == ObjectType.TABLE;
                this.btnGaps.Enabled = nodeSeleted.NodeType.ObjectType == ObjectType.TABLE;
                this.btnSequenceForm.Enabled = nodeSeleted.NodeType.ObjectType == ObjectType.TABLE;
                this.btnKeywordExtract.Enabled = nodeSeleted.NodeType.ObjectType == ObjectType.TABLE;
                this.btnBenford.Enabled = nodeSeleted.NodeType.ObjectType == ObjectType.TABLE;
                this.btnVerifyForm.Enabled = nodeSeleted.NodeType.ObjectType == ObjectType.TABLE;
                this.btnFuzzydupForm.Enabled = nodeSeleted.NodeType.ObjectType == ObjectType.TABLE;
                this.btnGroupExtractForm.Enabled = nodeSeleted.NodeType.ObjectType == ObjectType.TABLE;
                this.btnDeviationForm.Enabled = nodeSeleted.NodeType.ObjectType == ObjectType.TABLE;
                this.btnHistogramForm.Enabled = nodeSeleted.NodeType.ObjectType == ObjectType.TABLE;
                this.btnStratifyForm.Enabled = nodeSeleted.NodeType.ObjectType == ObjectType.TABLE;
                this.btnTextSplit.Enabled = nodeSeleted.NodeType.ObjectType == ObjectType.TABLE;
                this.btnVStack.Enabled = nodeSeleted.NodeType.ObjectType == ObjectType.TABLE;

                // The create-folder button is shown only while a directory node is selected.
                if (nodeSeleted.NodeType.IsDirectory)
                {
                    this.btnCreateFolder.Show();
                }
                else
                {
                    this.btnCreateFolder.Hide();
                }
                // A preview screen overrides the states set above: HideButtonHeaderSidebar
                // disables every analysis button and hides rename and delete.
                if (nodeSeleted.IsPreviewScreen)
                {
                    HideButtonHeaderSidebar();
                }
                else
                {
                    this.btnCreateScript.Show();
                    this.btnRename.Show();
                    this.btnDeleteObj.Show();
                }
                if (nodeSeleted.NodeType.ObjectType == ObjectType.TABLE)
                {
                    string tableName = nodeSeleted.NodeType.Name;
                    // templateNova can be null, so it is notified of the table name only when it
                    // exists.
                    this.templateNova?.OnTableChanged(tableName);
                }
            }
        }

        private void NavigatorTreeView_KeyDown(object? sender, KeyEventArgs e)
        {
            // The Delete key removes every selected navigator node at once; with nothing selected
            // the key is ignored.
            if(e.KeyCode == Keys.Delete && this.navigatorTreeView.SelectedNodes.Count > 0)
            {
                this.RemoveObjectDir(this.navigatorTreeView.SelectedNodes);
            }
        }

        private async void BtnCompletement_Click(object? sender, System.EventArgs e)
        {
            // Clearing ActiveControl takes focus off whichever control held it before validation
            // and the dialog.
            this.ActiveControl = null;
            // A null result means the table failed validation, and the handler stops with no
            // dialog.
            var tableObj = await this.GetTableModelAndShowValidation();
            if (tableObj == null)
            {
                return;
            }
            var form = new ComplementForm() { TableObj = tableObj };
            form.DisableButtonEvent += this.DisableButton;
            // The filter active on the open tab of this table is passed on; an empty result leaves
            // the form's own filter value untouched.
            var filterCondition = this._tabControlV2.CheckTabOpenTable(_openingTablePath);
            if (!string.IsNullOrEmpty(filterCondition))
            {
                form.FilterConditon = filterCondition;
            }
            form.ShowDialog(this);
        }

        private async void BtnDuplicatesForm_Click(object? sender, System.EventArgs e)
        {
            this.ActiveControl = null;
            var tableObj = await this.GetTableModelAndShowValidation();
            if (tableObj == null)
            {
                return;
            }

            // The duplicates command is first tried as a quick run; the dialog, and the filter
            // lookup it needs, happen only when that returns false.
            if (!await this.QuickExecuteCommand(COMMAND_TYPE_CPP.DUPLICATES, tableObj))
            {
                var filterCondition = this._tabControlV2.CheckTabOpenTable(_openingTablePath);
                var form = new DuplicatesForm() { TableObj = tableObj };
                form.DisableButtonEvent += this.DisableButton;
                if (!string.IsNullOrEmpty(filterCondition))
                {
                    form.FilterConditon = filterCondition;
                }
                form.ShowDialog(this);
            }
        }

        private async void BtnFuzzydup_Click(object? sender, System.EventArgs e)
        {
            this.ActiveControl = null;
            var tableObj = await this.GetTableModelAndShowValidation();
            if (tableObj == null)
            {
                return;
            }
            var form = new FuzzydupForm() { TableObj = tableObj };
            form.DisableButtonEvent += this.DisableButton;
            var filterCondition = this._tabControlV2.CheckTabOpenTable(_openingTablePath);
            if (!string.IsNullOrEmpty(filterCondition))
            {
                form.FilterConditon = filterCondition;
            }
            form.ShowDialog(this);
        }

        private async void BtnGroupExtract_Click(object? sender, EventArgs e)
        {
            this.ActiveControl = null;
            // Follows the same validate, attach DisableButton, copy filter and show-modal sequence
            // as the other dialog handlers.
            var tableObj = await this.GetTableModelAndShowValidation();
            if (tableObj == null)
            {
                return;
            }
            var form = new GroupExtractForm() { TableObj = tableObj };
            form.DisableButtonEvent += this.DisableButton;
            var filterCondition = this._tabControlV2.CheckTabOpenTable(_openingTablePath);
            if (!string.IsNullOrEmpty(filterCondition))
            {
                form.FilterCondition = filterCondition;
            }
            form.ShowDialog(this);
        }

        private void OnClickItemCreateScriptMenuTrip()
        {
            // The menu item reuses the button's click handler, passing a placeholder sender and
            // empty event arguments.
            this.BtnCreateScript_Click(new object(), EventArgs.Empty);
        }

        /// <summary>
        /// Asks the append service whether appending is allowed now; the result sets btnAppendForm
        /// after deletes and imports.
        /// </summary>
        private async Task<bool> CheckEnableAppendButton()
        {
            var appendService = ServiceProvider.GetService<IAppendService>();
            return await appendService.CheckAppendButton();
        }

        public void HandleAfterImport(string tablePath)
        {
            // Uses the same relative-path rule as tab selection, so the dialog handlers look up
            // the imported table's tab under the same key.
            var projectRootDir = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
            _openingTablePath = tablePath.Replace(projectRootDir + "\\", "");

            // The imported result is a table in this project, so these tools are enabled without
            // checking ObjectType or the reference flag.
            this.btnSummaryForm.Enabled = true;
            this.btnSortForm.Enabled = true;
            this.btnCrossTable.Enabled = true;
            this.btnJoinForm.Enabled = true;
            this.btnExtractForm.Enabled = true;
            this.btnExportForm.Enabled = true;
            this.btnCalculateForm.Enabled = true;
            this.btnAGEForm.Enabled = true;
            this.btnSampleForm.Enabled = true;
            this.btnSampleEvaluationForm.Enabled = true;
            this.btnCreateFolder.Hide();
            this.btnMainTainTable.Enabled = true;
            this.btnGroupSum.Enabled = true;
            this.btnComplementForm.Enabled = true;
            this.btnDuplicatesForm.Enabled = true;
            this.btnGaps.Enabled = true;
            this.btnSequenceForm.Enabled=true;
            this.btnKeywordExtract.Enabled = true;
            this.btnBenford.Enabled=true;
            this.btnVerifyForm.Enabled=true;
            this.btnFuzzydupForm.Enabled = true;
            this.btnGroupExtractForm.Enabled=true;
            this.btnDeviationForm.Enabled = true;
            this.btnHistogramForm.Enabled=true;
            this.btnStratifyForm.Enabled=true;
            this.btnTextSplit.Enabled=true;
            this.btnVStack.Enabled=true;

            this.btnCreateFolder.Hide();
        }

        public void RefreshTreeNode(bool isRefreshByButton)
        {
            // The flag is passed in the sender slot of the refresh handler, which receives it as
            // its sender argument.
            this.BtnRefreshTree_Click(isRefreshByButton, EventArgs.Empty);
        }

        public async void HandleScriptSuccess(object obj)
        {
            // The services post from the thread that ran the command.
            if (InvokeRequired) { BeginInvoke((Action)(() => HandleScriptSuccess(obj))); return; }
            this.btnCreateFolder.Hide();
            // The services post a BaseHandleScriptSuccess holding the command's result. When asked to,
            // the result's table (an import's or an analysis's output, or the table a field command or
            // the maintain form changed) is shown in the navigator and opened, or reloaded, in its tab.
            if (obj is BaseHandleScriptSuccess success)
            {
                // From here on obj is the executed command object, so the type checks below test
                // what ran rather than the wrapper.
                obj = success.ObjectExec;
                // A script result gives its table's full path and a directory result gives its
                // CurrentPath; any other type leaves the path null and skips the opening step.
                string tablePath = (obj as BaseExecScript)?.TableObj?.FileFullPath ?? (obj as BaseDirectoryExecResModel)?.CurrentPath;
                if (success.NeedOpenTabPage && !string.IsNullOrEmpty(tablePath))
                {
                    // The tree is reloaded first so a node for a newly created table exists before
                    // FindNodeByUrl looks for it.
                    await LoadProjectDirectory(ProjectPath, true);
                    var node = navigatorTreeView.FindNodeByUrl(tablePath);
                    if (node != null)
                    {
                        // The tab's data is reloaded before the node is selected and its tab
                        // opened, so an already open tab shows the new content.
                        await _tabControlV2.ReloadDataTableView(new List<string> { node.NodeType.Url }, false);
                        navigatorTreeView.SelectNode(node);
                        _tabControlV2.OpenTabByType(node, false);
                    }
                }
            }
            // These are exact type comparisons, so subclasses of these models do not match; a
            // ParsedModel updates the append button only for a "DELETE" command.
            if (obj.GetType() == typeof(ParsedModel))
            {
                if (((ParsedModel)obj).Command == "DELETE")
                {
                    btnAppendForm.Enabled = await CheckEnableAppendButton();
                }
            }
            else if (obj.GetType() == typeof(DeleteExecResModel))
            {
                // 挿入可否チェック
                this.btnAppendForm.Enabled = await CheckEnableAppendButton();
            }
            else if (obj.GetType() == typeof(ImportExecResModel))
            {
                // After an import the append button is checked again, as after a delete.
                btnAppendForm.Enabled = await CheckEnableAppendButton();
            }
        }
        /// <summary>
        /// Hides the folder, rename and delete buttons and disables every analysis tool; the
        /// create-script button and btnAppendForm keep their current state.
        /// </summary>
        private void HideButtonHeaderSidebar()
        {
            this.btnCreateFolder.Hide();
            this.btnRename.Hide();
            this.btnDeleteObj.Hide();
            this.btnSummaryForm.Enabled = false;
            this.btnSortForm.Enabled = false;
            this.btnCalculateForm.Enabled = false;
            this.btnCrossTable.Enabled = false;
            this.btnJoinForm.Enabled = false;
            this.btnExtractForm.Enabled = false;
            this.btnExportForm.Enabled = false;
            this.btnMainTainTable.Enabled = false;
            this.btnAGEForm.Enabled = false;
            this.btnSampleForm.Enabled = false;
            this.btnSampleEvaluationForm.Enabled = false;
            this.btnCompileForm.Enabled = false;
            this.btnGroupSum.Enabled = false;
            this.btnComplementForm.Enabled = false;
            this.btnDuplicatesForm.Enabled = false;
            this.btnGaps.Enabled = false;
            this.btnSequenceForm.Enabled = false;
            this.btnKeywordExtract.Enabled = false;
            this.btnBenford.Enabled = false;
            this.btnVerifyForm.Enabled = false;
            this.btnFuzzydupForm.Enabled = false;
            this.btnGroupExtractForm.Enabled = false;
            this.btnDeviationForm.Enabled = false;
            this.btnHistogramForm.Enabled = false;
            this.btnStratifyForm.Enabled = false;
            this.btnTextSplit.Enabled = false;
            this.btnVStack.Enabled = false;
        }
        private void ScaleImageButton(Button e)
        {
            // Replaces the button image with a resized copy whose width and height come from
            // FunctionUtils.GetPixel, with btnCreatProject as the reference control.
            e.Image = new Bitmap(
            e.Image,
            new Size(
                FunctionUtils.GetPixel(e.Image.Width, this.btnCreatProject, true),
                FunctionUtils.GetPixel(e.Image.Height, this.btnCreatProject, true)));
        }

        private void SetMultipleLanguages()
        {
            // A single ToolTip instance holds the localized texts for all five navigator buttons.
            ToolTip toolTip = new ToolTip();
            toolTip.SetToolTip(this.btnCreateFolder, Properties.Languages.ToolTip_CreateNewFolder);
            toolTip.SetToolTip(this.btnRename, Properties.Languages.ToolTip_EditItem);
            toolTip.SetToolTip(this.btnCreateScript, Properties.Languages.ToolTip_CreateNewScript);
            toolTip.SetToolTip(this.btnDeleteObj, Properties.Languages.Common_Delete);
            toolTip.SetToolTip(this.btnRefreshTree, Properties.Languages.ToolTip_Refresh);
        }

        /// <summary>
        /// Asks for a new project file, creates the project, closes this window and opens a fresh
        /// MainForm on the new project. _isCloseApp is false while the window is replaced and goes
        /// back to true if the service throws a ServiceException, the only exception type caught
        /// here.
        /// </summary>
        private async void CreateProject()
        {
            try
            {
                var projectService = ServiceProvider.GetService<IProjectService>();

                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.InitialDirectory = projectService.GetInitialDirectory();
                saveFileDialog.Filter = Properties.Languages._010005_020_030 + " (*.mivenor)|*.mivenor";
                saveFileDialog.FilterIndex = 1;
                saveFileDialog.Title = Properties.Languages._010005_020_035;
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    this._isCloseApp = false;
                    var tableService = ServiceProvider.GetService<ITableService>();
                    if (!FunctionUtils.ValidatePathLength(saveFileDialog.FileName, false))
                    {
                        return;
                    }
                    // Checks the project file name with the field-name rules; a failing name
                    // reaches the ServiceException handler.
                    tableService.CheckInvalidFieldName(new List<string> { Path.GetFileNameWithoutExtension(saveFileDialog.FileName) });

                    string newProjectPath = await projectService.CreateProject(saveFileDialog.FileName);

                    // The project name is the returned file name without ".mivenor"; for example,
                    // C:\w\a\a.mivenor gives "a".
                    string newProjectName = Path.GetFileName(newProjectPath).Replace(".mivenor", string.Empty);
                    this.ProjectPath = newProjectPath;
                    // Any open chart form is closed before this window closes.
                    await CloseCurrentChartFormAsync();
                    this.Close();
                    // Waits one second after closing this window before configuring and showing
                    // the next one.
                    await Task.Delay(1000);
                    this.ProjectPath = newProjectPath;
                    // Removes the new project's file name from the chosen path; for example,
                    // choosing C:\w\a.mivenor with a returned C:\w\a\a.mivenor leaves C:\w\.
                    AppSettingUtils.LastOpenProjectPath = saveFileDialog.FileName.Replace(Path.GetFileName(newProjectPath), string.Empty);
                    // The last table, script and analysis settings are cleared so the new window
                    // starts with none of the previous project's choices.
                    AppSettingUtils.LastOpenTable = string.Empty;
                    AppSettingUtils.SelectFileScript = string.Empty;
                    AppSettingUtils.AnalysisNumber = string.Empty;
                    AppSettingUtils.AnalysisScenario = string.Empty;
                    MainForm mainForm = new MainForm();
                    mainForm.IndexLanguageSelectOS = this.IndexLanguageSelectOS;
                    mainForm.ListLanguageInstall = this.ListLanguageInstall;
                    mainForm.ProjectPath = newProjectPath;
                    AppRunningInfo.GetInstance().UserLogProjectName = newProjectName;

                    var logService = ServiceProvider.GetService<IHandleLogService>();
                    // The log's member id is the ranking user's group name, or empty when no
                    // ranking user is set.
                    string member_id = this.RankingUser != null ? this.RankingUser.GroupName : "";
                    logService?.WriteUserLogFile(LogActionType.OPEN_PROJECT.ToString(), new LogCommandModel(), member_id);

                    // Shown modally, so this async method stays suspended until the new window
                    // closes.
                    mainForm.ShowDialog();
                }
            }
            catch (ServiceException ex)
            {
                this._isCloseApp = true;
                MessageUtil.ShowErrorMessage(ex.GetMessage());
            }
        }

        private async void OpenProject()
        {
            var projectService = ServiceProvider.GetService<IProjectService>();
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = projectService.GetInitialDirectory();
            openFileDialog.Filter = Properties.Languages._010005_020_030 + " (*.mivenor)|*.mivenor";
            openFileDialog.FilterIndex = 1;
            openFileDialog.Title = Properties.Languages._010005_020_031;

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // A project that FunctionUtils.check_project_open reports as already open is
                // refused before anything is validated or closed.
                if (FunctionUtils.check_project_open(openFileDialog.FileName))
                {
                    MessageUtil.ShowErrorMessage(Properties.Languages.Warning_Message_Project_Opened);
                    return;
                }
                try
                {
                    var directoryService = ServiceProvider.GetService<IProjectDirectoryService>();

                    // Any failure in the structure check shows one generic message and leaves the
                    // current window open.
                    await directoryService.CheckFileStructureMivenor(openFileDialog.FileName);
                }
                catch (Exception)
                {
                    MessageUtil.ShowErrorMessage(Properties.Languages._020020_233);
                    return;
                }

                // Reaches this point only after the chosen file passed the checks above; the
                // charts and this window are then closed in the same order as in CreateProject.
                await CloseCurrentChartFormAsync();
                this._isCloseApp = false;
                this.Close();
                await Task.Delay(1000);
                // Two levels are removed, the file name and then a folder named after the project.
                // For example, D:\w\proj\proj.mivenor becomes D:\w\.
                string projectDirectoryName = Path.GetFileName(openFileDialog.FileName).Replace(".mivenor", string.Empty) + "\\";
                string projectName = Path.GetFileName(openFileDialog.FileName).Replace(".mivenor", string.Empty);
                AppSettingUtils.LastOpenProjectPath = openFileDialog.FileName.Replace(Path.GetFileName(openFileDialog.FileName), string.Empty).Replace(projectDirectoryName, string.Empty);
                AppSettingUtils.LastOpenTable = string.Empty;
                AppSettingUtils.SelectFileScript = string.Empty;
                AppSettingUtils.AnalysisNumber = string.Empty;
                AppSettingUtils.AnalysisScenario = string.Empty;
                MainForm mainForm = new MainForm();
                mainForm.IndexLanguageSelectOS = this.IndexLanguageSelectOS;
                mainForm.ListLanguageInstall = this.ListLanguageInstall;
                mainForm.ProjectPath = openFileDialog.FileName;
                AppRunningInfo.GetInstance().UserLogProjectName = projectName;

                var logService = ServiceProvider.GetService<IHandleLogService>();
                string member_id = this.RankingUser != null ? this.RankingUser.GroupName : "";
                logService?.WriteUserLogFile(LogActionType.OPEN_PROJECT.ToString(), new LogCommandModel(), member_id);

                // Unlike CreateProject, the new window is shown without blocking this method.
                mainForm.Show();
            }
        }

        private async void MainForm_Load(object? sender, EventArgs e)
        {          
            // The toolbar starts collapsed by _toolbarContentHeight when the saved setting says
            // so.
            if (!AppSettingUtils.ToolbarExpanded)
            {
                // Collapsing only shrinks the panel and swaps which expand or collapse button is
                // visible.
                this.panelToolbar.Size = new Size(this.panelToolbar.Width, this.panelToolbar.Height - _toolbarContentHeight);
                this.btnExpandMore.Visible = true;
                this.btnExpandLess.Visible = false;
            }
            if (!string.IsNullOrEmpty(this.ProjectPath))
            {
                // Temporary files in the project's folder are removed before the tree is loaded
                // from it.
                FunctionUtils.remove_file_temp(Path.GetDirectoryName(this.ProjectPath) + "\\");
                await this.LoadProjectDirectory(this.ProjectPath, false);
            }
            // The Nova buttons appear only for allowed use, with the help button following
            // APIUrl.NOVA_AGENT_MODE; without permission the whole Nova tab is removed from the
            // ribbon.
            if (this.CheckUseAllowedNova())
            {
                this.btnNovaAiForm.Visible = true;
                this.btnNovaAiFormUserScenario.Visible = true;
                this.btnNovaAiFormHelp.Visible = APIUrl.NOVA_AGENT_MODE;
            }
            else
            {
                this.RibonMenu.TabPages.Remove(this.tabPageNova);
            }
            // The navigation button strip is sized to the project name label's height before each
            // button is positioned in it.
            this.flpNavButtons.Height = this.lblNameProject.Height;
            InitializeSearchNavigation();
            InitializeGlobalShortcuts();
            this.SetLocationNavButton(this.btnRefreshTree);
            this.SetLocationNavButton(this.btnSearchNavigation);
            this.SetLocationNavButton(this.btnCreateFolder);
            this.SetLocationNavButton(this.btnCreateScript);
            this.SetLocationNavButton(this.btnRename);
            this.SetLocationNavButton(this.btnDeleteObj);
            this.SetProjectName();
            this.UpdateWindowTitle();
            this.CheckMenuLanguageButton();
            // Not awaited, so the load handler returns while the formula check runs.
            this.HandleFormulaMatch();
        }
    }
}

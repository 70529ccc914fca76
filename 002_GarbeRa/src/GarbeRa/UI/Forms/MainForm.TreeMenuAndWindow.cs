/*
 * Handles the main form's navigator-tree menu actions and window-level events. Reference-project
 * roots can be refreshed from their table folder or deleted, and other nodes are deleted or pasted
 * through the directory service in batches. The selection in navigatorTreeView, the _openTableFull
 * map, the _tabControlV2 tabs and _openingTablePath are shared by these handlers and by the dialog
 * openers near the end. RemoveObjectDir awaits DeleteReferenceProject before it sends the
 * remaining nodes for removal. The side panel can be popped out into its own window and later put
 * back, and closing or saving under a new path goes through confirmation and form-restart logic.
 */
using System.Collections.ObjectModel;
using System.Diagnostics;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Database;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Impl;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen.Treeview;
using GarbeRa.UI.Utils;
using Microsoft.EntityFrameworkCore;
using Models;
using Forms;
using GarbeRa.Services.Core;
using GarbeRa.UI.TalraRen;
using TalraRen.CustomControl.MIVENORNovaForm;
using DialogResult = System.Windows.Forms.DialogResult;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;


namespace GarbeRa.UI.Forms;

public partial class MainForm : Form
{
    #region Event Handler

    /// <summary>
    /// Rebuilds the child nodes of each selected reference root from the 04_table folder beside
    /// that reference's .mivenor file. Nodes whose project is not found in the database, or whose
    /// folder is missing, keep no children after the clear, or stay unchanged if not found.
    /// </summary>
    private async void OnClickItemRefreshMenuTripForReference()
    {
        // With nothing selected the handler does nothing, and a selection with no root-directory
        // nodes also ends at the next check.
        if (this.navigatorTreeView.SelectedNodes.Count > 0)
        {
            var nodesReference = navigatorTreeView.SelectedNodes.Where(n => n.NodeType.IsRootDirectory).ToList();
            if (nodesReference.Count > 0)
            {
                List<ReferenceProject> referenceProjects;
                // Lấy tất cả projects một lần
                var projectNames = nodesReference.Select(n => n.NodeType.ProjectName).ToList();

                // The context is opened for the last project path and is disposed only after every
                // node has been rebuilt, because the rebuild runs inside this using block.
                using (var appContext =
                            await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
                {
                    // One query fetches every matching reference project for all selected roots,
                    // rather than one query per node; the rows are only read, so change tracking
                    // is skipped.
                    referenceProjects = await appContext.ReferenceProjects
                        .AsNoTracking()
                        .Where(p => projectNames.Contains(p.ProjectName))
                        .ToListAsync();

                    // Layout stays suspended while nodes are cleared and re-added, and the finally
                    // block resumes it even if a node's rebuild throws.
                    navigatorTreeView.SuspendLayout();
                    try
                    {
                        for (int i = 0; i < nodesReference.Count; i++)
                        {
                            MIVENORTreeNode nodeReference = nodesReference[i];

                            // Matching is by ProjectName; if several rows share a name, the first
                            // one is used.
                            var referenceProject = referenceProjects.FirstOrDefault(p =>
                                    p.ProjectName == nodeReference.NodeType.ProjectName);

                            if (referenceProject != null)
                            {
                                string nameReference = nodeReference.NodeType.Name;
                                // The Id is hashed from the node's display name, and Url is the
                                // folder holding the .mivenor file, not the table folder under it.
                                var rootDirectoryInfo = new ProjectDirectoryInfo
                                {
                                    Id = MIVENOREncryption.GetHashCode(nameReference),
                                    Name = nameReference,
                                    Url = Path.GetDirectoryName(referenceProject.MivenorPath),
                                    IsDirectory = true,
                                    ObjectType = ObjectType.TABLE,
                                    IsReference = true,
                                    IsRootDirectory = true
                                };
                                // Clearing first means the rebuilt children never mix with the old
                                // ones.
                                nodeReference.Nodes.Clear();

                                var tablePath = Path.Combine(
                                    Path.GetDirectoryName(referenceProject.MivenorPath), @"04_table");
                                if (Directory.Exists(tablePath))
                                {
                                    // The directory tree under 04_table is read with
                                    // rootDirectoryInfo as its parent, then converted into child
                                    // nodes under nodeReference, starting from that node's Level
                                    // and tagged with the reference name.
                                    var subDirectories = ProjectDirectoryService.Instance.GetDirectoryRecursive(tablePath, rootDirectoryInfo);

                                    FunctionUtils.ConvertItemsReferenceToNodeRecursive(subDirectories, nodeReference,
                                                    nodeReference.Level, nameReference);
                                }
                            }
                        }
                    }
                    finally
                    {
                        navigatorTreeView.ResumeLayout();
                    }

                }
            }

        }
    }


    /// <summary>
    /// Awaited by RemoveObjectDir before the removal of normal nodes, so its exceptions reach
    /// that try block.
    /// </summary>
    private async Task DeleteReferenceProject()
    {

        // Only root-directory nodes are treated as reference projects here; every other selected
        // node is left for RemoveObjectDir to send in its batch.
        var nodesReference = navigatorTreeView.SelectedNodes.Where(n => n.NodeType.IsRootDirectory).ToList();
        if (nodesReference.Count > 0)
        {
            var projectService = ServiceProvider.GetService<IProjectService>();
            for (int i = 0; i < nodesReference.Count; i++)
            {
                var selectedNode = nodesReference[i];

                string nameProject = selectedNode.NodeType.Name;
                // The record is deleted by the node's Name before the tree is touched, so if this
                // call throws, the node and any later ones in the list stay in the tree.
                await projectService.DeleteReferenceProject(nameProject);
                // Tabs and _openTableFull entries for the whole subtree are cleared while the node
                // is still attached and its children are still reachable.
                await RemoveOpenTableEntriesRecursive(selectedNode);

                // A top-level node lives in navigatorTreeView.Nodes and a nested one in its
                // parent's Nodes, so removal targets whichever collection holds it.
                if (selectedNode.ParentNode == null)
                {
                    navigatorTreeView.Nodes.Remove(selectedNode);
                }
                else
                {
                    selectedNode.ParentNode?.Nodes.Remove(selectedNode);
                }

                // nodesReference is a separate list made by ToList, so shrinking SelectedNodes
                // here does not change what the loop visits.
                navigatorTreeView.SelectedNodes.Remove(selectedNode);
            }

            // The delete button is hidden once at least one reference root has been handled.
            btnDeleteObj.Hide();
        }
    }


    /// <summary>
    /// Walks the subtree depth-first and awaits one node at a time. Each node with a non-empty Url
    /// loses its _openTableFull entry and has the tab with its Id closed, and then its children are
    /// visited.
    /// </summary>
    private async Task RemoveOpenTableEntriesRecursive(MIVENORTreeNode node)
    {
        if (!string.IsNullOrEmpty(node.NodeType.Url))
        {
            _openTableFull.Remove(node.NodeType.Url);
            await _tabControlV2.CloseTabPage(new List<int>() { node.NodeType.Id });
        }

        if (node.Nodes != null && node.Nodes.Count > 0)
        {
            foreach (MIVENORTreeNode childNode in node.Nodes)
            {
                await RemoveOpenTableEntriesRecursive(childNode);
            }
        }
    }

    /// <summary>
    /// Deletion only starts when currentNodeId is -1; RemoveObjectDir is async void, so this
    /// handler returns before the delete finishes.
    /// </summary>
    private void BtnDeleteObj_Click(object? sender, EventArgs e)
    {
        if (navigatorTreeView.currentNodeId == -1)
        {
            RemoveObjectDir(navigatorTreeView.SelectedNodes);
        }
    }

    private async void RemoveObjectDir(ObservableCollection<MIVENORTreeNode> nodes, bool isNullTable = false)
    {
        // A lone top-level directory, the tree's root, is never deleted.
        if (nodes.Count == 1 && nodes[0].NodeType.IsDirectory && nodes[0].ParentNode == null)
        {
            return;
        }

        // Only the first node is checked: if it sits inside a reference project but is not its
        // root, the whole request is refused.
        if (nodes.Count > 0 && nodes[0].NodeType.IsReference && !nodes[0].NodeType.IsRootDirectory)
        {
            return;
        }

        DialogResult result;
        // isNullTable only switches the confirmation text; any answer other than Yes leaves
        // everything unchanged.
        if (!isNullTable)
        {
            result = MessageUtil.ShowConfirmMessage(string.Format(Languages.Common_ConfirmDelete), "GARBERA");
        }
        else
        {
            result = MessageUtil.ShowConfirmMessage(Languages._020020_109, "GARBERA");
        }
        if (result == DialogResult.Yes)
        {
            try
            {
                // Both loading indicators are turned off in the finally block whether the delete
                // succeeds, throws a ServiceException (shown as a message) or throws anything
                // else.
                this.ShowLoading();
                _tabControlV2.ShowLoadingScriptEditor(true);
                // Reference roots are read directly from navigatorTreeView.SelectedNodes and
                // deleted first, one by one.
                await DeleteReferenceProject();
                // Example: selecting one reference root and two tables gives one reference-project
                // deletion followed by a two-item paths list sent in a single Remove call.
                var nodesNormal = nodes.Where(n => !n.NodeType.IsRootDirectory).ToList();
                var ids = _tabControlV2.GetAllTabIds();
                var directoryService = ServiceProvider.GetService<IProjectDirectoryService>();


                List<DirModelReq> paths = new List<DirModelReq>();
                foreach (var node in nodesNormal)
                {
                    paths.Add(new DirModelReq()
                    {
                        AbsPath = node.NodeType.Url,
                        ObjectType = node.NodeType.ObjectType,
                        IsDir = node.NodeType.IsDirectory,
                        Id = node.NodeType.Id
                    });
                    // Every non-root node goes into paths, but only those with a Url have an
                    // _openTableFull entry to drop.
                    if (!string.IsNullOrEmpty(node?.NodeType?.Url))
                    {
                        _openTableFull.Remove(node.NodeType.Url);
                    }

                }

                await directoryService.Remove(paths);
            }
            catch (ServiceException e)
            {
                MessageUtil.ShowErrorMessage(e.GetMessage());
            }
            finally
            {
                this.HideLoading();
                _tabControlV2.ShowLoadingScriptEditor(false);
            }
        }
    }


    private async void OnClickItemPasteMenuTrip()
    {
        try
        {
            // The indicators are turned on before the target check, so the early return below
            // still passes through the finally block that turns them off.
            this.ShowLoading();
            _tabControlV2.ShowLoadingScriptEditor(true);


            // The paste target is the last selected node, and it must be a directory or a
            // Project-type item, otherwise nothing is pasted.
            if (navigatorTreeView.SelectedNodes.Last().NodeType.IsDirectory == false && navigatorTreeView.SelectedNodes.Last().NodeType.ObjectType != ObjectType.Project)
            {
                return;
            }

            var directoryService = ServiceProvider.GetService<IProjectDirectoryService>();

            List<DirModelReq> pathSelect = new List<DirModelReq>();

            var selectedNodeType = navigatorTreeView.SelectedNodes.Last().NodeType;
            var parentNodeType = navigatorTreeView.SelectedNodes.Last().ParentNode != null ? navigatorTreeView.SelectedNodes.Last().ParentNode.NodeType : navigatorTreeView.SelectedNodes.Last().NodeType;
            // For a Project-type item that is not a directory, the target path, type and directory
            // flag come from its parent, or from the item itself when it has no parent. Example:
            // pasting onto a project file inside folder X pastes into X.
            var basePath = selectedNodeType.ObjectType == ObjectType.Project && !selectedNodeType.IsDirectory ? parentNodeType.Url : selectedNodeType.Url;
            var objectType = selectedNodeType.ObjectType == ObjectType.Project && !selectedNodeType.IsDirectory ? parentNodeType.ObjectType : selectedNodeType.ObjectType;
            var isDirectory = selectedNodeType.ObjectType == ObjectType.Project && !selectedNodeType.IsDirectory ? parentNodeType.IsDirectory : selectedNodeType.IsDirectory;
            DirModelReq selectedPath = new DirModelReq()
            {
                AbsPath = basePath,
                ObjectType = objectType,
                IsDir = isDirectory
            };


            // Every copied node becomes one source entry, and the service receives all sources and
            // the single target in one call.
            foreach (var node in navigatorTreeView.CopiedNodes)
            {
                pathSelect.Add(new DirModelReq()
                {
                    AbsPath = node.NodeType.Url,
                    ObjectType = node.NodeType.ObjectType,
                    IsDir = node.NodeType.IsDirectory
                });
            }

            await directoryService.CopyPaste(pathSelect, selectedPath);
        }
        catch (ServiceException e)
        {
            MessageUtil.ShowErrorMessage(e.GetMessage());
        }
        finally
        {
            this.HideLoading();
            _tabControlV2.ShowLoadingScriptEditor(false);
        }
    }







    #endregion

    #region UI Handle

    private void RibbonMenu_Click(object? sender, EventArgs e)
    {
        // A height of 65 or more counts as already expanded, so repeated clicks do nothing;
        // otherwise the panel grows by _toolbarContentHeight, the expand buttons swap, and the
        // state is saved in settings.
        if (panelToolbar.Height >= 65)
        {
            return;
        }
        panelToolbar.Size = new Size(panelToolbar.Width, panelToolbar.Height + _toolbarContentHeight);
        btnExpandMore.Visible = false;
        btnExpandLess.Visible = true;
        AppSettingUtils.ToolbarExpanded = true;
    }
    private void LblNameProject_Click(object? sender, EventArgs e)
    {
    }
    private void LblNameProject_MouseHover(object sender, EventArgs e)
    {
        // The tooltip shows only the project file's name, without its folder or extension.
        toolTip.Show(Path.GetFileNameWithoutExtension(Path.GetFileName(ProjectPath)), lblNameProject);

    }
    private void BtnAddBatch_Click(object? sender, EventArgs e)
    {
        // Clearing ActiveControl takes focus off the current control before the modal dialog
        // opens; the other dialog handlers below do the same.
        this.ActiveControl = null;

        var child = new BatchSettingsForm();
        child.ProjectPath = AppSettingUtils.LastProjectPath;
        child.ShowDialog(this);
    }
    private void BtnBatchEditing_Click(object? sender, EventArgs e)
    {
        this.ActiveControl = null;
        var child = new BatchEditingForm();
        child.ShowDialog(this);
    }
    private void BtnMainTainTable_Click(object? sender, EventArgs e)
    {
        this.ActiveControl = null;

        // The dialog only opens while a table is open; _openingTablePath is combined as relative
        // to the 04_table folder beside the project file.
        if (!string.IsNullOrEmpty(this._openingTablePath))
        {
            var child = new MaintainTableForm(Path.Combine(
            Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), @"04_table"), this._openingTablePath));
            child.ShowDialog(this);
        }
    }

    private async void MainForm_FormClosing(object? sender, FormClosingEventArgs e)
    {
        // Use the _isCloseApp variable to prevent re-triggering this event from the _mainForm.Close()
        if (this._isCloseApp && !Program.closeAppOnSave)
        {
            // Both answers cancel this close, and e.Cancel is set before the first await because
            // the closing event reads it once the handler yields. Yes sets closeAppOnSave, so a
            // later close skips this prompt, then closes the chart form and saves all scripts.
            DialogResult confirmResult = MessageBox.Show(Languages._999_999_999, "GARBERA", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (confirmResult == DialogResult.No)
            {
                e.Cancel = true;
                return;
            }
            else
            {
                e.Cancel = true;
                Program.closeAppOnSave = true;
                await CloseCurrentChartFormAsync();
                await _tabControlV2.SaveAllScript();
            }
        }

    }

    private async void SaveAsToolStripMenuItem_Click(object? sender, EventArgs e)
    {
        SaveFileDialog saveFileDialog = new SaveFileDialog();
        // The dialog starts in the folder that holds the current project.
        saveFileDialog.InitialDirectory = Path.GetDirectoryName(AppSettingUtils.LastProjectInfo.Path);
        saveFileDialog.Filter = Languages._010005_020_030 + " (*.mivenor)|*.mivenor";
        saveFileDialog.FilterIndex = 1;
        saveFileDialog.Title = Languages._010005_020_035;

        if (saveFileDialog.ShowDialog() == DialogResult.OK)
        {

            try
            {
                // Menus and the main panel are disabled during the save; the finally block
                // re-enables them even after the early return or an error.
                this.RibonMenu.Enabled = false;
                this.menuStrip1.Enabled = false;
                this.panel1.Enabled = false;
                this.ShowLoading();
                var tableService = ServiceProvider.GetService<ITableService>();
                // A path that fails the length check ends the save with no change, though the
                // finally block still restores the UI.
                if (!FunctionUtils.ValidatePathLength(saveFileDialog.FileName, false))
                    return;
                    
                // The new project name, the file name without extension, is checked with the same
                // rule used for field names.
                tableService.CheckInvalidFieldName(new List<string>() { Path.GetFileNameWithoutExtension(saveFileDialog.FileName) }, false);

                // The project file is placed inside a folder named after itself, e.g. choosing
                // D:\work\sales.mivenor gives D:\work\sales\sales.mivenor.
                var newPath = Path.Combine(Path.GetDirectoryName(saveFileDialog.FileName), Path.GetFileNameWithoutExtension(Path.GetFileName(saveFileDialog.FileName)), Path.GetFileName(saveFileDialog.FileName));
                // The project path is only updated when the new path differs from the current one;
                // in both cases the form is reopened on newPath.
                if (newPath != AppSettingUtils.LastProjectInfo.FullPath)
                {
                    var projectService = ServiceProvider.GetService<IProjectService>();
                    await projectService.UpdateProjectPath(newPath);
                }
                this.HideLoading();
                this.RibonMenu.Enabled = true;
                this.menuStrip1.Enabled = true;
                this.panel1.Enabled = true;
                // Clearing _isCloseApp makes MainForm_FormClosing skip its confirmation, so this
                // form closes at once and a new MainForm opens on newPath with the same language
                // settings.
                this._isCloseApp = false;
                this.Close();
                AppSettingUtils.LastOpenProjectPath = newPath;
                var form = new MainForm()
                {
                    IndexLanguageSelectOS = IndexLanguageSelectOS,
                    ListLanguageInstall = ListLanguageInstall
                    , ProjectPath = newPath
                };
                form.Show();
            }
            catch (ServiceException ex)
            {
                MessageUtil.ShowErrorMessage(ex.GetMessage());
            }
            finally
            {
                this.HideLoading();
                this.RibonMenu.Enabled = true;
                this.menuStrip1.Enabled = true;
                this.panel1.Enabled = true;
            }
        }
    }


    private void VersionInfoToolStripMenuItem_Click(object? sender, EventArgs e)
    {
        VersionInfoForm form = new VersionInfoForm();
        form.ShowDialog();
    }
    /// <summary>
    /// Xử lý khi click treeview database
    /// </summary>
    /// <param name="node"></param>
    /// <param name="IsClickByUser"></param>
    /// <param name="IsSeletedTabByClickNode"></param>
    private async void NavigatorTreeView_ClickNode(MIVENORTreeNode node, bool IsClickByUser, bool IsSeletedTabByClickNode, ScriptErrorModel? scriptErrorModel = null)
    {
        // Directory nodes are ignored. For a click that did not come from the user, the tab with
        // the node's Id is closed first, and then the tab is switched to if it is open.
        if (!node.NodeType.IsDirectory)
        {
            if (!IsClickByUser)
            {
                 await _tabControlV2.CloseTabPage(new List<int>() { node.NodeType.Id });
            }
            _tabControlV2.SwitchToTabIfOpen(node,IsClickByUser);
        }
    }

    private void HandleTabControlActionRequest(string action, string detail)
    {
        // Only the "OpenChartFile" action is handled, with detail passed to OpenSingleChartForm;
        // any other action is ignored.
        if (action == "OpenChartFile")
        {
            OpenSingleChartForm(detail, false);
        }
    }

    public void HandleScriptIsRunning(bool isCompleted = false)
    {
        // The parameter means completed, so the default false disables the menus, tree buttons and
        // navigator tree while a script runs, and passing true enables them again.
        this.RibonMenu.Enabled = isCompleted;
        this.menuStrip1.Enabled = isCompleted;

        this.btnCreateFolder.Enabled = isCompleted;
        this.btnCreateScript.Enabled = isCompleted;
        this.btnCreatProject.Enabled = isCompleted;
        this.btnDeleteObj.Enabled = isCompleted;
        this.btnRefreshTree.Enabled = isCompleted;
        this.btnSearchNavigation.Enabled = isCompleted;
        this.btnRename.Enabled = isCompleted;
        this.navigatorTreeView.Enabled = isCompleted;



    }

    private async void MainForm_Shown(object? sender, EventArgs e)
    {
        // The append check runs on a pool thread, and the result is set on btnAppendForm on the
        // UI thread.
        if (!string.IsNullOrEmpty(AppSettingUtils.LastProjectPath))
        {
            // When no last project path is set, btnAppendForm keeps its current Enabled state.
            this.btnAppendForm.Enabled = await Task.Run(async () => await CheckEnableAppendButton());
        }
    }

    private void btnPopout_Click(object sender, EventArgs e)
    {
        // The panel's screen rectangle is captured before the panel is collapsed, so the pop-out
        // window opens at the same size, right-aligned to the panel's right edge and at its top
        // edge.
        var screenBounds = splitContainer2.Panel2.RectangleToScreen(splitContainer2.Panel2.ClientRectangle);
        splitContainer2.Panel2.Controls.Remove(panelNova);
        templateNova.HeaderPanelControl.Visible = false;
        splitContainer2.Panel2Collapsed = true;

        // The panel is moved into the pop-out window with this form as owner; RestorePanelNova
        // reverses each of these steps.
        popNovaForm = new PopoutPanelForm(panelNova, this);
        popNovaForm.Text = MIVENORNovaTemplate.TitleOf(_novaMode);
        popNovaForm.StartPosition = FormStartPosition.Manual;
        popNovaForm.Size = screenBounds.Size;
        popNovaForm.Location = new System.Drawing.Point(screenBounds.Right - popNovaForm.Width, screenBounds.Top);
        popNovaForm.Show();
    }
    public void RestorePanelNova(Panel panel)
    {
        // gắn lại panel vào splitContainer2
        splitContainer2.Panel2Collapsed = false;
        templateNova.HeaderPanelControl.Visible = true;
        splitContainer2.Panel2.Controls.Add(panel);
        panel.Dock = DockStyle.Fill;
        templateNova?.OnNovaVisibilityChanged(isVisible: true);
    }

    private bool CheckUseAllowedNova()
    {
        // Returns true only when the stored flag, decrypted with the decrypted access token,
        // equals "True" exactly; any other result returns false.
        if (MIVENOREncryption.DecryptDataWithToken(MIVENOREncryption.DecryptString(AppSettingUtils.IsUseAI),
            MIVENOREncryption.DecryptString(AppSettingUtils.AccessToken)) == "True")
        {
            return true;
        }
        return false;
    }

    protected override void OnHandleDestroyed(EventArgs e)
    {
        // Non-singleton event bus subscriptions are cleared when the window handle is destroyed,
        // before the base handling runs.
        EventBusService.Instance.ClearNonSingletons();
        base.OnHandleDestroyed(e);
    }

    #endregion

    private async void BtnAGEForm_Click(object? sender, EventArgs e)
    {
        this.ActiveControl = null;

        Table dataObject;
        // A null model means validation failed and nothing opens. Otherwise the dialog gets the
        // table, subscribes to DisableButton, receives the open tab's filter condition when it is
        // not empty, and is shown modally.
        dataObject = await GetTableModelAndShowValidation();
        if (dataObject == null)
        {
            return;
        }

        var child = new StatisticDataForm() { TableObj = dataObject};
        child.DisableButtonEvent += DisableButton;
        var filterCondition = _tabControlV2.CheckTabOpenTable(_openingTablePath);
        if (!string.IsNullOrEmpty(filterCondition))
        {
            child.FilterConditon = filterCondition;
        }
        child.ShowDialog(this);
    }

    private async void BtnSampleForm_Click(object? sender, EventArgs e)
    {
        this.ActiveControl = null;
        // Follows the same pattern as the previous handler: validate the table, attach
        // DisableButton and the filter, then show the dialog.
        var dataObject = await GetTableModelAndShowValidation();
        if (dataObject == null)
        {
            return;
        }
        var child = new SampleForm() { TableObj = dataObject };
        child.DisableButtonEvent += DisableButton;
        var filterCondition = _tabControlV2.CheckTabOpenTable(_openingTablePath);
        if (!string.IsNullOrEmpty(filterCondition))
        {
            child.FilterConditon = filterCondition;
        }
        child.ShowDialog(this);
    }
    private async void BtnSampleEvaluationForm_Click(object? sender, EventArgs e)
    {
        this.ActiveControl = null;
        // Same table validation and filter hand-off as the other analysis dialogs.
        var dataObject = await GetTableModelAndShowValidation();
        if (dataObject == null)
        {
            return;
        }
        var child = new SampleEvaluationForm() { TableObj = dataObject };
        child.DisableButtonEvent += DisableButton;
        var filterCondition = _tabControlV2.CheckTabOpenTable(_openingTablePath);
        if (!string.IsNullOrEmpty(filterCondition))
        {
            child.FilterConditon = filterCondition;
        }
        child.ShowDialog(this);
    }

    private void BtnScriptingForm_Click(object? sender, EventArgs e)
    {
        this.ActiveControl = null;
        // The log path is the project folder, then the second key of _mappingObjectType, then the
        // project name plus ".log"; for a project named sales the file is sales.log in that
        // subfolder.
        var _logPath = Path.Combine(AppSettingUtils.LastProjectInfo.Path, ProjectDirectoryService._mappingObjectType.ElementAt(1).Key, AppSettingUtils.LastProjectInfo.NameProject + ".log");
        var child = new ScriptingForm() { _logPath = _logPath };
        child.ShowDialog(this);
    }

    private void FeatureDescription_Click(object? sender, EventArgs e)
    {
        // UseShellExecute makes the system's default handler open the link rather than treating it
        // as a program to run.
        var psi = new ProcessStartInfo
        {
            UseShellExecute = true,
            FileName = "https://manual.example/files/manual/manual_index.htm",
        };
        try
        {
            Process.Start(psi);
        }
        catch (System.ComponentModel.Win32Exception)
        {
            // No program opens links here (Mono without a desktop's opener).
        }
    }
    private async void BtnCompileForm_Click(object? sender, EventArgs e)
    {
        this.ActiveControl = null;
        // Same validation, DisableButton subscription and filter hand-off as the other dialog
        // handlers.
        var dataObject = await GetTableModelAndShowValidation();
        if (dataObject == null)
        {
            return;
        }
        var child = new CompileForm() { TableObj = dataObject };
        child.DisableButtonEvent += DisableButton;
        var filterCondition = _tabControlV2.CheckTabOpenTable(_openingTablePath);
        if (!string.IsNullOrEmpty(filterCondition))
        {
            child.FilterConditon = filterCondition;
        }
        child.ShowDialog(this);
    }

    private async void BtnSyntheticForm_Click(object? sender, EventArgs e)
    {
        this.ActiveControl = null;
        // Same pattern, except that GroupSumForm receives the filter through its FilterCondition
        // property.
        var dataObject = await GetTableModelAndShowValidation();
        if (dataObject == null)
        {
            return;
        }
        var child = new GroupSumForm() { TableObj = dataObject };
        child.DisableButtonEvent += DisableButton;
        var filterCondition = _tabControlV2.CheckTabOpenTable(_openingTablePath);
        if (!string.IsNullOrEmpty(filterCondition))
        {
            child.FilterCondition = filterCondition;
        }
        child.ShowDialog(this);
    }

    private async void BtnGapsForm_Click(object? sender, EventArgs e)
    {
        this.ActiveControl = null;
        var tableObj = await GetTableModelAndShowValidation();
        if (tableObj == null)
        {
            return;
        }

        // When the quick command reports true it has handled the request, so the Gaps dialog is
        // not opened.
        if(await QuickExecuteCommand(COMMAND_TYPE_CPP.GAPS, tableObj) == true)  return;
            
        var child = new GapsForm() { TableObj = tableObj };
        child.DisableButtonEvent += DisableButton;
        var filterCondition = _tabControlV2.CheckTabOpenTable(_openingTablePath);
        if (!string.IsNullOrEmpty(filterCondition))
        {
            child.FilterConditon = filterCondition;
        }
        child.ShowDialog(this);
    }

} // MainForm

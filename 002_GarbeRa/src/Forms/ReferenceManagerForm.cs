/*
 * Shows the stored reference projects in a grid and lets the user add, edit or delete them through
 * a ReferenceProjectForm dialog. On load, rows are built from the project service, each holding a
 * name, a path and a status text. Each confirmed change updates the local row list, is passed to
 * the project service and refreshes the grid. Edits and deletes also raise CloseTabPageReference
 * or UpdateTabPageReference so that open tab pages can follow. When a close goes ahead after a
 * change, the form posts a RefreshTreeNode event.
 */
#region

using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using GarbeRa.Services;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.UI.Forms;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.Utils;
using static GarbeRa.UI.Utils.MessageUtil;
#endregion

namespace Forms;

public partial class ReferenceManagerForm : Form
{
    /// <summary>
    /// Each row holds name, path and status in that order, matching the three grid columns; edit
    /// and delete read positions 0 and 1 by index.
    /// </summary>
    private readonly List<List<string>> _referenceProjectData = new();
    private readonly IProjectService _projectService = ServiceProvider.GetService<IProjectService>();
    private readonly IEventBusService _eventBusService = ServiceProvider.GetService<IEventBusService>();
    private MIVENORTableCustomInfo _miveNorReferenceProjectInfo = new();
    /// <summary>
    /// When true, a user-initiated close asks for confirmation first; when false, the close goes
    /// ahead without asking.
    /// </summary>
    private bool _isCloseByUser = true;
    /// <summary>
    /// Set by an add, an edit or a confirmed delete; it makes a confirmed close post
    /// RefreshTreeNode.
    /// </summary>
    private bool _isHandleReferenProject;
    /// <summary>
    /// Starts as Normal, the enum's default value, and records the last non-minimized state seen on
    /// resize.
    /// </summary>
    private FormWindowState _lastWindowState;

    public ReferenceManagerForm()
    {
        InitializeComponent();
        UIExtension.AddCloseWhenPressESC(this);
    }

    private async void ReferenceManagerForm_Load(object sender, EventArgs e)
    {
        // The grid must exist before rows are loaded; the reload afterwards pushes the filled list
        // into it and leaves edit and delete disabled.
        SetupTableViewReferenceProjects();
        await GetReferenceProjectsAndInsertToData();
        ReloadDataTableView();
    }

    private void SetupTableViewReferenceProjects()
    {
        var listColumn = new List<DataGridViewTextBoxColumn>
        {
            new()
            {
                Name = "Column1",
                HeaderText = Languages.Column_Name_Driver,
                Width = 160,
                ReadOnly = true
            },

            new()
            {
                Name = "Column2",
                HeaderText = Languages.BatchEditingForm_projectPath,
                Width = 160,
                ReadOnly = true
            },

            new()
            {
                Name = "Column3",
                HeaderText = Languages.Common_Status,
                Width = 190,
                ReadOnly = true
            }
        };

        // Replaces the field's default instance with a grid bound to the three columns and the
        // shared row list.
        _miveNorReferenceProjectInfo = new MIVENORTableCustomInfo
        {
            ListColumn = listColumn,
            RowsData = _referenceProjectData,
            Dock = DockStyle.Fill,
            IsOneKey = true
        };

        referencePnl.Controls.Add(_miveNorReferenceProjectInfo);
        // Column index 1 is the path column.
        _miveNorReferenceProjectInfo.AttachFillColumn(1, 100);
        _miveNorReferenceProjectInfo.CellMouseDownEvent += MIVENORReferenceProjectInfo_CellMouseDown;
    }

    private void ReferenceManagerForm_Resize(object sender, EventArgs e)
    {
        // Only a real change to a non-minimized state counts: Normal to Minimized is ignored and
        // _lastWindowState stays Normal, so restoring to Normal changes nothing, while Normal to
        // Maximized resizes the fill column.
        if (WindowState != _lastWindowState && WindowState != FormWindowState.Minimized)
        {
            _lastWindowState = WindowState;
            if (WindowState == FormWindowState.Maximized || WindowState == FormWindowState.Normal)
            {
                _miveNorReferenceProjectInfo.ResizeFillColumn();
            }
        }
    }

    private void MIVENORReferenceProjectInfo_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
    {
        // Edit and delete are enabled exactly when the grid reports at least one selected row
        // after the click.
        if (_miveNorReferenceProjectInfo.ListSelectedIndex.Count > 0)
        {
            btnEditReference.Enabled = true;
            btnDeleteReference.Enabled = true;
        }
        else
        {
            btnEditReference.Enabled = false;
            btnDeleteReference.Enabled = false;
        }
    }

    private async void BtnAddReference_Click(object sender, EventArgs e)
    {
        var referenceProjectForm = new ReferenceProjectForm
        {
            FromReferenceManagerForm = true,
            CommandOptions = new CommandOptionsReferenceProjectModel
            {
                Action = HandleBatchBtn.Add
            }
        };

        // Anything other than OK leaves the list and the service untouched.
        if (referenceProjectForm.ShowDialog(this) == DialogResult.OK)
        {
            _isHandleReferenProject = true;
            // The new row goes to the top of the list, and its status is worked out from the new
            // path before the service call.
            _referenceProjectData.Insert(0, new List<string>
            {
                referenceProjectForm.CommandOptions.ReferenceProjectNameNew,
                referenceProjectForm.CommandOptions.MivenorPathNew,
                GetStatusReferenceProject(referenceProjectForm.CommandOptions.MivenorPathNew)
            });
            await _projectService.CreateReferenceProject(referenceProjectForm.CommandOptions);
            ReloadDataTableView();
            _miveNorReferenceProjectInfo.FirstDisplayedIndex = _referenceProjectData.Count - 1;
        }
    }

    /// <summary>
    /// Both delegates return Task, but the form invokes them without awaiting the result.
    /// </summary>
    public delegate Task MIVENORCloseTabPageReference(string projectNameReference);

    public delegate Task MIVENORUpdateTabPageReference(CommandOptionsReferenceProjectModel objectUpdate);

    public event MIVENORCloseTabPageReference CloseTabPageReference;

    public event MIVENORUpdateTabPageReference UpdateTabPageReference;

    private async void BtnEditReference_Click(object sender, EventArgs e)
    {
        // Guards against no selection and against a selected index that lies past the end of the
        // row list.
        if (_miveNorReferenceProjectInfo.ListSelectedIndex.Count > 0 &&
            _referenceProjectData.Count > _miveNorReferenceProjectInfo.ListSelectedIndex[0])
        {
            // The selected row's name and path become the dialog's old values.
            var oldReferenceProject = _referenceProjectData[_miveNorReferenceProjectInfo.ListSelectedIndex[0]];
            var referenceProjectForm = new ReferenceProjectForm
            {
                FromReferenceManagerForm = true,
                CommandOptions = new CommandOptionsReferenceProjectModel
                {
                    Action = HandleBatchBtn.Edit,
                    ReferenceProjectNameOld = oldReferenceProject[0],
                    MivenorPathOld = oldReferenceProject[1]
                }
            };

            if (referenceProjectForm.ShowDialog(this) == DialogResult.OK)
            {
                _isHandleReferenProject = true;
                // The index is read again after the dialog closes.
                var indexRowSelected = _miveNorReferenceProjectInfo.ListSelectedIndex[0];
                _referenceProjectData[indexRowSelected] = new List<string>
                {
                    referenceProjectForm.CommandOptions.ReferenceProjectNameNew,
                    referenceProjectForm.CommandOptions.MivenorPathNew,
                    GetStatusReferenceProject(referenceProjectForm.CommandOptions.MivenorPathNew)
                };
                await _projectService.EditReferenceProject(referenceProjectForm.CommandOptions);
                // RowsData is reassigned directly rather than through ReloadDataTableView, so the
                // selection and the button states stay as they were.
                _miveNorReferenceProjectInfo.RowsData = _referenceProjectData;
                _miveNorReferenceProjectInfo.FirstDisplayedIndex = indexRowSelected;
                UpdateTabPageTableReference(referenceProjectForm.CommandOptions);
            }
        }
    }

    private async void BtnDeleteReference_Click(object sender, EventArgs e)
    {
        // The confirmation comes before the selection is checked, so answering Yes sets the change
        // flag even when no row is selected.
        var result = ShowConfirmMessage(Languages.ReferenceManagerForm_DeleteReferenceProjectConfirm, "GARBERA");

        if (result == DialogResult.Yes)
        {
            _isHandleReferenProject = true;
            var indexRowSelected = _miveNorReferenceProjectInfo.ListSelectedIndex.Count > 0
                ? _miveNorReferenceProjectInfo.ListSelectedIndex[0]
                : -1;
            if (_miveNorReferenceProjectInfo.ListSelectedIndex.Count > 0 &&
                _referenceProjectData.Count > indexRowSelected)
            {
                var referenceProjectName = _referenceProjectData[indexRowSelected][0];
                await _projectService.DeleteReferenceProject(referenceProjectName);

                _referenceProjectData.RemoveAt(indexRowSelected);
                ReloadDataTableView();
                // After the row at index i is removed, the view moves to i-1; deleting index 3
                // shows row 2. Deleting row 0 shows the new first row if any rows remain.
                if (indexRowSelected > 0)
                {
                    _miveNorReferenceProjectInfo.FirstDisplayedIndex = indexRowSelected - 1;
                }
                else if (_miveNorReferenceProjectInfo.RowsData.Count > 0)
                {
                    _miveNorReferenceProjectInfo.FirstDisplayedIndex = 0;
                }

                // A delete command carries only the old name, which is all
                // UpdateTabPageTableReference needs to close that tab.
                var commandOptionsReferenceProject = new CommandOptionsReferenceProjectModel
                {
                    Action = HandleBatchBtn.Delete,
                    ReferenceProjectNameOld = referenceProjectName
                };

                UpdateTabPageTableReference(commandOptionsReferenceProject);
            }
        }
    }

    private async Task GetReferenceProjectsAndInsertToData()
    {
        // Status is computed once per path at load time, so a file that is created or removed
        // later is not reflected until the rows are rebuilt.
        var referenceProjects = await _projectService.GetAllReferenceProject();
        foreach (var referenceProject in referenceProjects)
        {
            _referenceProjectData.Add(new List<string>
            {
                referenceProject.ProjectName,
                referenceProject.MivenorPath,
                GetStatusReferenceProject(referenceProject.MivenorPath)
            });
        }
    }

    private void ReloadDataTableView()
    {
        // Clearing the selection is why both buttons are disabled right after.
        _miveNorReferenceProjectInfo.ListSelectedIndex.Clear();
        _miveNorReferenceProjectInfo.RowsData = _referenceProjectData;
        btnEditReference.Enabled = false;
        btnDeleteReference.Enabled = false;
    }

    /// <summary>
    /// Returns the localized missing-file text when no file exists at the path, including a null or
    /// empty path, and an empty string otherwise, which leaves the status cell blank.
    /// </summary>
    private string GetStatusReferenceProject(string mivenorPath)
    {
        if (!File.Exists(mivenorPath))
        {
            return Languages.Reference_project_does_not_exist;
        }

        return "";
    }

    private void ReferenceManagerForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Other close reasons skip both the prompt and the tree refresh.
        if (e.CloseReason == CloseReason.UserClosing)
        {
            if (_isCloseByUser)
            {
                // Answering No cancels the close.
                e.Cancel = ShowConfirmMessage(Languages._999_999_999, "GARBERA") == DialogResult.No;
            }
            else
            {
                e.Cancel = false;
            }

            // The tree is refreshed only if something changed and the close was not cancelled.
            if (_isHandleReferenProject && !e.Cancel)
            {
                _eventBusService.PostEvent(false, "RefreshTreeNode");
            }    
        }
    }

    /// <summary>
    /// Routes a command to the tab events. For an edit with any empty name or path, or with both
    /// unchanged, nothing is raised. A changed path closes the tab under the old name, and a rename
    /// on the same path raises an update. A delete closes the tab under the old name.
    /// </summary>
    private void UpdateTabPageTableReference(CommandOptionsReferenceProjectModel commandOption)
    {
        if (commandOption!=null && commandOption.Action == HandleBatchBtn.Edit)
        {
            if (string.IsNullOrEmpty(commandOption?.ReferenceProjectNameOld) ||
                string.IsNullOrEmpty(commandOption?.ReferenceProjectNameNew) ||
                string.IsNullOrEmpty(commandOption?.MivenorPathOld) ||
                string.IsNullOrEmpty(commandOption?.MivenorPathNew))
            {
                return;
            }

            // string.Equals is ordinal and case-sensitive, so renaming "Proj" to "proj" counts as
            // a change and raises an update.
            if (commandOption.ReferenceProjectNameOld.Equals(commandOption.ReferenceProjectNameNew) &&
                commandOption.MivenorPathOld.Equals(commandOption.MivenorPathNew))
            {
                return;
            }

            if (!commandOption.MivenorPathOld.Equals(commandOption.MivenorPathNew))
            {
                CloseTabPageReference?.Invoke(commandOption.ReferenceProjectNameOld);
            }
            else
            {
                UpdateTabPageReference?.Invoke(commandOption);
            }
        }
        else if (commandOption!=null && commandOption.Action == HandleBatchBtn.Delete)
        {
            CloseTabPageReference?.Invoke(commandOption.ReferenceProjectNameOld);
        }
    }
}

/*
 * Lets the user add, edit and delete scheduled batch tasks for the last opened project, holding
 * every change in memory until Confirm. On load, the scheduler's tasks whose stored JSON names
 * this project fill two index-aligned lists: grid rows and their settings. Each button press
 * updates those lists and appends an operation to a pending queue. Confirm replays the queue
 * against the task scheduler in click order and then closes. Cancel, ESC or the window close box
 * discard the queue after a confirmation prompt.
 */
namespace Forms;

using Microsoft.Win32.TaskScheduler;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Windows.Forms;
using GarbeRa.Services;
using GarbeRa.Services.Core;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.Utils;

public partial class BatchEditingForm : Form
{
    /// <summary>
    /// Last window state other than Minimized, so that the resize handler acts only when the state
    /// really changes.
    /// </summary>
    private FormWindowState _lastWindowState;

    /// <summary>
    /// Grid rows of batch name, last run and next run. Row i always describes the same task as
    /// _allCommandOptionsTask[i], so add and delete change both lists together.
    /// </summary>
    List<List<string>> _triggerTableData = new List<List<string>>();
    List<CommandOptionsBatchSettingsModel> _allCommandOptionsTask = new List<CommandOptionsBatchSettingsModel>();
    MIVENORTableCustomInfo _miveNorTriggerInfo = new MIVENORTableCustomInfo();

    readonly ITaskSchedulerService _taskSchedulerService = ServiceProvider.GetService<ITaskSchedulerService>();

    /// <summary>
    /// Stays true until Confirm succeeds. While it is true, a user-initiated close asks before
    /// discarding changes.
    /// </summary>
    private bool _isCloseByUser = true;
    /// <summary>
    /// Pending operations in click order. The scheduler is not touched until Confirm replays them,
    /// so a task added and then edited in one session is created and then recreated.
    /// </summary>
    List<CommandOptionsBatchSettingsModel> _listTaskHandle = new List<CommandOptionsBatchSettingsModel>();

    public BatchEditingForm()
    {
        InitializeComponent();

        this.AddCloseWhenPressESC();
    }

    private void BatchEditingForm_Load(object sender, EventArgs e)
    {
        // Reads the tasks before the grid is built, so RowsData is already filled when the control
        // is created.
        GetAllTaskAndInsertToData();

        List<DataGridViewTextBoxColumn> listColumn = new List<DataGridViewTextBoxColumn>();
        listColumn.Add(new DataGridViewTextBoxColumn()
        {
            Name = "Column1",
            HeaderText = Languages.BatchEditingForm_batchName,
            Width = 100,
            ReadOnly = true
        });
        listColumn.Add(new DataGridViewTextBoxColumn()
        {
            Name = "Column2",
            HeaderText = Languages.BatchEditingForm_lastExecutionTime,
            Width = 120,
            ReadOnly = true
        });
        listColumn.Add(new DataGridViewTextBoxColumn()
        {
            Name = "Column3",
            HeaderText = Languages.BatchEditingForm_nextExecutionTime,
            Width = 120,
            ReadOnly = true
        });

        _miveNorTriggerInfo = new MIVENORTableCustomInfo()
        {
            ListColumn = listColumn,
            RowsData = _triggerTableData,
            Dock = DockStyle.Fill,
            IsOneKey = true
        };
        triggerPnl.Controls.Add(_miveNorTriggerInfo);

        _miveNorTriggerInfo.AttachFillColumn(0, 100);
        _miveNorTriggerInfo.CellMouseDownEvent += MIVENORTriggerInfo_CellMouseDown;

        _lastWindowState = this.WindowState;
        this.Resize += BatchEdittingForm_Resize;
    }

    /// <summary>
    /// Normal to Maximized refits the fill column. Normal to Minimized to Normal does nothing:
    /// Minimized is skipped without updating _lastWindowState, so the restored state matches it.
    /// </summary>
    private void BatchEdittingForm_Resize(object sender, EventArgs e)
    {
        if (this.WindowState != _lastWindowState
            && this.WindowState != FormWindowState.Minimized)
        {
            _lastWindowState = this.WindowState;
            if (this.WindowState == FormWindowState.Maximized || this.WindowState == FormWindowState.Normal)
            {
                _miveNorTriggerInfo.ResizeFillColumn();
            }
        }
    }

    private void BtnConfirm_Click(object sender, EventArgs e)
    {
        try
        {
            this.ShowLoading();
            // Validates every new name before the loop, so if this throws, no scheduler call has
            // been made yet.
            ServiceProvider.GetService<ITableService>().CheckInvalidFieldName(_listTaskHandle.Select(s => s.BatchNameNew).ToList());
            for (int i = 0; i < _listTaskHandle.Count; i++)
            {
                if (_listTaskHandle[i].HandleBatch == HandleBatchBtn.Delete)
                {
                    _taskSchedulerService.DeleteTask(_listTaskHandle[i].BatchNameOld);
                    continue;
                }

                // If the task already exists with the same name as the name to be changed, delete that task first
                _taskSchedulerService.DeleteTask(_listTaskHandle[i].BatchNameNew);

                //The add button when the update button is pressed is internally handled by the add button
                if (_listTaskHandle[i].HandleBatch == HandleBatchBtn.Edit)
                {
                    // Example: renaming A to B deletes any existing B, then A, then creates B
                    // below. An Add only deletes a same-named task before creating it.
                    _taskSchedulerService.DeleteTask(_listTaskHandle[i].BatchNameOld);
                }

                string projectPath = _listTaskHandle[i].ProjectPath;
                string batchNameNew = _listTaskHandle[i].BatchNameNew;

                // Rebuilds the payload stored with the task. Triggers go to CreateTask separately.
                var dataTaskSchedulerModel = new GarbeRa.Services.Impl.DataTaskSchedulerModel()
                {
                    ProjectPath = projectPath,
                    NotificationTargetTable = _listTaskHandle[i].NotificationTargetTable,
                    EmailAddress = _listTaskHandle[i].EmailAddress,
                    ResultMessage = _listTaskHandle[i].ResultMessage,
                    ListScript = _listTaskHandle[i].ListScript,
                    RunOnlyWhenUserLoggedIn = _listTaskHandle[i].RunOnlyWhenUserLoggedIn,
                    WindowsUserName = _listTaskHandle[i].WindowsUserName,
                    UserPassword = _listTaskHandle[i].UserPassword
                };
                _taskSchedulerService.CreateTask(batchNameNew, _listTaskHandle[i].ListTrigger, dataTaskSchedulerModel);
            }
            this.HideLoading();
            _isCloseByUser = false;
            this.Close();
        }
        catch (ServiceException ex)
        {
            this.HideLoading();
            // This error code ends the handler with no message and the form left open.
            if (ex.ErrorCode == "020020-045")
            {
                return;
            }
            else if (ex.ErrorCode == "020020-037")
            {
                MessageUtil.ShowErrorMessage(Languages._999_999_1001);
                return;
            }
            else if (ex.IsForValidate())
            {
                ex.ShowFormValidate();
                return;
            }
            MessageUtil.ShowErrorMessage(ex.GetMessage());
        }
        catch (Exception ex)
        {
            // A socket failure is reported to the user. Every other unexpected exception is
            // rethrown after hiding the loading indicator.
            if (ex.InnerException?.Source == "System.Net.Sockets")
            {
                this.HideLoading();
                MessageUtil.ShowErrorMessage(ex.InnerException.Message);
                return;
            }
            this.HideLoading();
            throw;
        }
    }

    private void BtnCancel_Click(object sender, EventArgs e)
    {
        this.Close();
    }

    /// <summary>
    /// Edit and Delete are enabled only while a row is selected, checked on each mouse down in the
    /// grid.
    /// </summary>
    private void MIVENORTriggerInfo_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
    {
        if (_miveNorTriggerInfo.ListSelectedIndex.Count > 0)
        {
            btnEditTrigger.Enabled = true;
            btnDeleteTrigger.Enabled = true;
        }
        else
        {
            btnEditTrigger.Enabled = false;
            btnDeleteTrigger.Enabled = false;
        }
    }


    private void btnAddTrigger_Click(object sender, EventArgs e)
    {
        // Opens the settings dialog with an empty Add model. The dialog fills CommandOptions,
        // which is then shared by the queue and the settings list.
        var batchForm = new BatchSettingsForm()
        {
            FromBatchEdittingForm = true,
            ProjectPath = AppSettingUtils.LastProjectPath,
            CommandOptions = new CommandOptionsBatchSettingsModel()
            {
                HandleBatch = HandleBatchBtn.Add,
            }
        };

        if (batchForm.ShowDialog(this) == DialogResult.OK)
        {
            DateTime? nextRun = _taskSchedulerService.CalculateNextRunTime(batchForm.CommandOptions.ListTrigger);

            // The last-run cell is blank because the task has never run. A next run of
            // DateTime.MinValue is also shown blank.
            _triggerTableData.Add(new List<string>() { batchForm.CommandOptions.BatchNameNew, "", nextRun != DateTime.MinValue ? nextRun?.ToString("yyyy/MM/dd HH:mm:ss") : "" });
            _listTaskHandle.Add(batchForm.CommandOptions);
            _allCommandOptionsTask.Add(batchForm.CommandOptions);
            ReloadDataTableView();
            // Moves FirstDisplayedIndex to the new last row.
            _miveNorTriggerInfo.FirstDisplayedIndex = _triggerTableData.Count - 1;
        }
    }

    private void btnEditTrigger_Click(object sender, EventArgs e)
    {
        if (_miveNorTriggerInfo.ListSelectedIndex.Count > 0 && _triggerTableData.Count > _miveNorTriggerInfo.ListSelectedIndex[0])
        {
            // The name comes from the grid cell, so for a row added this session it is the new
            // name, and the queued Edit deletes that pending task before recreating it.
            string batchNameOld = _triggerTableData[_miveNorTriggerInfo.ListSelectedIndex[0]][0];
            string projectPath = AppSettingUtils.LastProjectPath;
            // Editing needs the project file on disk. The path is the current project, not the one
            // stored with the task.
            if (!File.Exists(projectPath))
            {
                MessageUtil.ShowErrorMessage(Languages.BatchEditingForm_project_does_not_exist);
                return;
            }
            // Copies the row's settings into a fresh Edit model, so the stored entry is unchanged
            // if the dialog is cancelled.
            var curCommandOptions = _allCommandOptionsTask[_miveNorTriggerInfo.ListSelectedIndex[0]];
            var editCommandOptions = new CommandOptionsBatchSettingsModel()
            {
                HandleBatch = HandleBatchBtn.Edit,
                ProjectPath = projectPath,
                BatchNameOld = batchNameOld,
                NotificationTargetTable = curCommandOptions.NotificationTargetTable,
                EmailAddress = curCommandOptions.EmailAddress,
                ResultMessage = curCommandOptions.ResultMessage,
                ListScript = curCommandOptions.ListScript,
                RunOnlyWhenUserLoggedIn = curCommandOptions.RunOnlyWhenUserLoggedIn,
                WindowsUserName = curCommandOptions.WindowsUserName,
                UserPassword = curCommandOptions.UserPassword,
                ListTrigger = curCommandOptions.ListTrigger
            };

            var batchForm = new BatchSettingsForm()
            {
                FromBatchEdittingForm = true,
                ProjectPath = projectPath,
                CommandOptions = editCommandOptions
            };
            if (batchForm.ShowDialog(this) == DialogResult.OK)
            {
                int curIndex = _miveNorTriggerInfo.ListSelectedIndex[0];
                DateTime? nextRun = _taskSchedulerService.CalculateNextRunTime(batchForm.CommandOptions.ListTrigger);

                // The row keeps its position: its cells and settings are replaced in place rather
                // than removed and re-added.
                _triggerTableData[curIndex] = new List<string>() { batchForm.CommandOptions.BatchNameNew, "", nextRun != DateTime.MinValue ? nextRun?.ToString("yyyy/MM/dd HH:mm:ss") : ""};
                // Each Edit is appended, so two edits of one row queue two operations, and Confirm
                // applies them in that order.
                _listTaskHandle.Add(batchForm.CommandOptions);
                _allCommandOptionsTask[curIndex] = batchForm.CommandOptions;
                _miveNorTriggerInfo.RowsData = _triggerTableData;
                _miveNorTriggerInfo.FirstDisplayedIndex = curIndex;
            }
        }
    }

    private void btnDeleteTrigger_Click(object sender, EventArgs e)
    {
        if (MessageUtil.ShowConfirmMessage(Languages.BatchSettingsForm_DeleteScheduleTaskConfirm, "GARBERA") == DialogResult.Yes)
        {
            int curIndex = _miveNorTriggerInfo.ListSelectedIndex[0];
            if (_miveNorTriggerInfo.ListSelectedIndex.Count > 0 && _triggerTableData.Count > curIndex)
            {
                string batchName = _triggerTableData[curIndex][0];
                // BatchNameNew is also set so that the name check in Confirm receives a value for
                // this entry.
                _listTaskHandle.Add(new CommandOptionsBatchSettingsModel()
                {
                    HandleBatch = HandleBatchBtn.Delete,
                    BatchNameOld = batchName,
                    BatchNameNew = batchName,
                });
                _triggerTableData.RemoveAt(curIndex);
                _allCommandOptionsTask.RemoveAt(curIndex);
                ReloadDataTableView();
                // Shows the row above the deleted one, or row 0 if the first row was removed and
                // others remain.
                if (curIndex > 0)
                {
                    _miveNorTriggerInfo.FirstDisplayedIndex = curIndex - 1;
                }
                else if (_miveNorTriggerInfo.RowsData.Count > 0)
                {
                    _miveNorTriggerInfo.FirstDisplayedIndex = 0;
                }
            }
        }
    }

    /// <summary>
    /// Keeps only tasks whose stored project path equals the current one under ordinal,
    /// case-sensitive string equality.
    /// </summary>
    private void GetAllTaskAndInsertToData()
    {
        var listTask = _taskSchedulerService.GetAllTask();

        foreach (var task in listTask)
        {
            var dataTaskSchedulerModel = JsonSerializer.Deserialize<GarbeRa.Services.Impl.DataTaskSchedulerModel>(task.Definition.Data);
            if (dataTaskSchedulerModel.ProjectPath != null
                && dataTaskSchedulerModel.ProjectPath.Equals(AppSettingUtils.LastProjectPath))
            {
                // A last run before the year 2000 and a next run of DateTime.MinValue are both
                // shown as blank.
                _triggerTableData.Add(new List<string>() { task.Name,
                    task.LastRunTime.Year >= 2000 ? task.LastRunTime.ToString("yyyy/MM/dd HH:mm:ss") : "",
                    task.NextRunTime != DateTime.MinValue ? task.NextRunTime.ToString("yyyy/MM/dd HH:mm:ss") : ""
                });
                // Only BatchNameOld is set here. An edit passes it as the name to delete before
                // the new task is created.
                _allCommandOptionsTask.Add(new CommandOptionsBatchSettingsModel()
                {
                    ProjectPath = dataTaskSchedulerModel.ProjectPath,
                    BatchNameOld = task.Name,
                    NotificationTargetTable = dataTaskSchedulerModel.NotificationTargetTable,
                    EmailAddress = dataTaskSchedulerModel.EmailAddress,
                    ResultMessage = dataTaskSchedulerModel.ResultMessage,
                    ListScript = dataTaskSchedulerModel.ListScript,
                    RunOnlyWhenUserLoggedIn = dataTaskSchedulerModel.RunOnlyWhenUserLoggedIn,
                    WindowsUserName = dataTaskSchedulerModel.WindowsUserName,
                    UserPassword = dataTaskSchedulerModel.UserPassword,
                    ListTrigger = task.Definition.Triggers.ToList()
                });
            }
        }
    }

    /// <summary>
    /// Clears the selection before rebinding, and disables the buttons to match, because row
    /// indexes shift after an add or delete.
    /// </summary>
    private void ReloadDataTableView()
    {
        _miveNorTriggerInfo.ListSelectedIndex.Clear();
        _miveNorTriggerInfo.RowsData = _triggerTableData;
        btnEditTrigger.Enabled = false;
        btnDeleteTrigger.Enabled = false;
    }

    /// <summary>
    /// Close() called from code also reports UserClosing, so the flag is what skips the prompt
    /// after Confirm. Answering No keeps the form open.
    /// </summary>
    private void BatchEditingForm_FormClosing(object? sender, FormClosingEventArgs e)
    {
        if (e.CloseReason == CloseReason.UserClosing)
        {
            if (_isCloseByUser)
            {
                e.Cancel = MessageUtil.ShowConfirmMessage(Languages._999_999_999, "GARBERA") == DialogResult.No;
            }
            else
            {
                e.Cancel = false;
            }
        }
    }
}

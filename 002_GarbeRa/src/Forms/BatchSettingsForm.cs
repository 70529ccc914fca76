/*
 * Configures a scheduled batch: which .scp scripts from the project's 01_script folder to run, a
 * batch name, a notification email, target tables, a result message, the Windows account mode and
 * a list of Task Scheduler triggers. Load builds two MIVENORTableCustomInfo tables, one for
 * scripts and one for triggers, and prefills them from CommandOptions when it is set. Triggers
 * live in _listTrigger, and every add, edit or delete rebuilds the trigger table rows from that
 * list. Confirm validates the inputs and then either creates the task through
 * ITaskSchedulerService or, when FromBatchEdittingForm is true, only writes the values back into
 * CommandOptions. CommandOptions, ProjectPath and FromBatchEdittingForm must be set before the
 * form loads.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32.TaskScheduler;
using GarbeRa.Services;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Impl;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Forms;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.Utils;
using Table = GarbeRa.Services.Database.Models.Table;

namespace Forms
{
    public partial class BatchSettingsForm : Form
    {
        /// <summary>
        /// Last window state the Resize handler acted on; compared with the current state so that
        /// only real state changes resize the table columns.
        /// </summary>
        private FormWindowState _lastWindowState;
        /// <summary>
        /// When set before Load, it prefills the fields, the script selection and the triggers. In
        /// edit mode Confirm writes into it, so it must not be null then.
        /// </summary>
        public CommandOptionsBatchSettingsModel CommandOptions { get; set; }
        /// <summary>
        /// Project file path. If it is empty at Load it is replaced by
        /// AppSettingUtils.LastProjectPath; the scripts are read from the 01_script folder beside
        /// it.
        /// </summary>
        public string ProjectPath { get; set; }
        /// <summary>
        /// True makes Confirm skip task creation and only update CommandOptions for the caller.
        /// </summary>
        public bool FromBatchEdittingForm { get; set; }
        /// <summary>
        /// Cleared and refilled on each table-select click, one entry per .hdf5 file whose info the
        /// table service returns.
        /// </summary>
        private readonly List<Table> _listTableData = new();
        private readonly ITaskSchedulerService _taskSchedulerService = ServiceProvider.GetService<ITaskSchedulerService>();
        private readonly ITableService _tableService = ServiceProvider.GetService<ITableService>();

        /// <summary>
        /// The password box starts masked with '*'. Both eye icons stay hidden until txtPassword
        /// calls back through ShowPasswordClick.
        /// </summary>
        public BatchSettingsForm()
        {
            InitializeComponent();
            pbHidePassWord.Visible = false;
            pbShowPassword.Visible = false;
            txtPassword.TypeOfTextbox = '*';
            txtPassword.ShowPasswordClick = ShowPassword;
            lblUserDescription.Text = Languages.BatchSettingsForm_UserDescription;
            this.AddCloseWhenPressESC();
        }

        /// <summary>
        /// One row per script file, as [empty order cell, script name]. Row indices match the
        /// sorted script names, and Confirm reads column 1 at the selected indices.
        /// </summary>
        private List<List<string>> _scriptTableData = new();
        private MIVENORTableCustomInfo _miveNorScriptInfo = new();
        /// <summary>
        /// Working trigger list. Row i of the trigger table always describes _listTrigger[i], so
        /// each change rebuilds the rows.
        /// </summary>
        private List<Trigger> _listTrigger = new();
        private MIVENORTableCustomInfo _miveNorTriggerInfo = new();
        /// <summary>
        /// Stays true until Confirm succeeds; while it is true, a user close asks for confirmation
        /// first.
        /// </summary>
        private bool _isCloseByUser = true;

        /// <summary>
        /// The script table is built first because it resolves ProjectPath and reads
        /// CommandOptions.ListScript. The trigger table must exist before its RowsData are set from
        /// CommandOptions.
        /// </summary>
        private void BatchSettingsForm_Load(object sender, EventArgs e)
        {
            SetupTableViewListScript();
            SetupTableViewTrigger();
            if (CommandOptions != null)
            {
                // Edit starts from the old batch name; Confirm stores the edited value in
                // BatchNameNew.
                mivenorTextBoxBatchName.Value = CommandOptions.BatchNameOld;
                mivenorTextBoxEmailAdress.Value = CommandOptions.EmailAddress;
                mivenorTextBoxNotificationTargetTable.Value = CommandOptions.NotificationTargetTable;
                mivenorTextBoxResultMessage.Value = CommandOptions.ResultMessage;
                // Credentials are restored only for the "logged in or not" mode. Checking that
                // radio also shows panelUserInfo through RadioBtnSecurity_CheckedChanged.
                if (!CommandOptions.RunOnlyWhenUserLoggedIn)
                {
                    radioBtnLogedInOrNot.Checked = true;
                    txtUserName.Value = CommandOptions.WindowsUserName;
                    txtPassword.Value = CommandOptions.UserPassword;
                }

                // The trigger list is a copy of the one in CommandOptions, so adds and deletes
                // reach the caller only on Confirm.
                _listTrigger = new List<Trigger>(CommandOptions.ListTrigger);
                _miveNorTriggerInfo.RowsData = GetTriggerTableData();
                // Disables Add if the loaded trigger list is already over the limit.
                ValidateCountTrigger();
            }

            _miveNorTriggerInfo.CellMouseDownEvent += MIVENORTriggerInfo_CellMouseDown;
            // The state is recorded before Resize is hooked, so the first comparison is against
            // the state at load.
            _lastWindowState = WindowState;
            this.Resize += BatchSettingsForm_Resize;
        }
        
        /// <summary>
        /// Resize fires on every size change, but this handler acts only on a change of window
        /// state. Minimizing never updates _lastWindowState. For example, Normal to Minimized and
        /// back to Normal does nothing, while Normal to Minimized to Maximized refits both tables'
        /// fill columns.
        /// </summary>
        private void BatchSettingsForm_Resize(object sender, EventArgs e)
        {
            if (WindowState != _lastWindowState)
            {
                // chỉ xử lý khi kích thước thực sự thay đổi hoặc khôi phục lại từ thu nhỏ
                if (WindowState != FormWindowState.Minimized)
                {
                    _lastWindowState = WindowState;
                    if (WindowState == FormWindowState.Maximized || WindowState == FormWindowState.Normal)
                    {
                        _miveNorTriggerInfo.ResizeFillColumn();
                        _miveNorScriptInfo.ResizeFillColumn();
                    }
                }
            }
        }
        /// <summary>
        /// Selection example: files "b", "A" and "C" sort case-insensitively to [A, b, C].
        /// ListScript ["C", "X"] then gives selected indices [2]; "X" is dropped because IndexOf
        /// returns -1.
        /// </summary>
        private void SetupTableViewListScript()
        {
            if (string.IsNullOrEmpty(ProjectPath))
            {
                ProjectPath = AppSettingUtils.LastProjectPath;
            }

            // Creating the folder first lets GetFiles run on a project that has no script folder
            // yet.
            var scriptFolder = Path.Combine(Path.GetDirectoryName(ProjectPath), "01_script");
            Directory.CreateDirectory(scriptFolder);
            lblProjectName.Text = Path.GetFileNameWithoutExtension(ProjectPath);
            // Subfolders are searched too, and only bare file names are kept. Equal names from
            // different folders give identical rows, and IndexOf below matches the first of them.
            List<string> listScriptNames = Directory
                .GetFiles(scriptFolder, "*.scp", SearchOption.AllDirectories)
                .Select(file => Path.GetFileNameWithoutExtension(file))
                .OrderBy(name => name, StringComparer.OrdinalIgnoreCase)
                .ToList();

            List<int> listPineSelected = new List<int>();

            for (int i = 0; i < listScriptNames.Count; i++)
            {
                _scriptTableData.Add(new() { "", listScriptNames[i] });
            }

            if (CommandOptions != null)
            {
                for (int i = 0; i < CommandOptions.ListScript.Count; i++)
                {
                    // List.IndexOf compares names case-sensitively, so a stored name must match
                    // the file name's case exactly.
                    var tableIndex = listScriptNames.IndexOf(CommandOptions.ListScript[i]);
                    if (tableIndex >= 0)
                    {
                        listPineSelected.Add(tableIndex);
                    }
                }
            }

            List<DataGridViewTextBoxColumn> listColumnHeader = new List<DataGridViewTextBoxColumn>
            {
                new DataGridViewTextBoxColumn { Name = "Column1", HeaderText = Languages.BatchSettingsForm_order, Width = 130, ReadOnly = true},
                new DataGridViewTextBoxColumn { Name = "Column2", HeaderText = Languages.BatchSettingsForm_scriptName, ReadOnly = true}
            };
            // This replaces the instance created by the field initializer, after the rows and the
            // preselected indices are ready.
            _miveNorScriptInfo = new MIVENORTableCustomInfo()
            {
                ListColumn = listColumnHeader,
                ListIndexSelected = listPineSelected,
                RowsData = _scriptTableData,
                Dock = DockStyle.Fill,
                IsOneKey = false,
                IsOrder = true
            };
            listScriptPnl.Controls.Add(_miveNorScriptInfo);
            _miveNorScriptInfo.AttachFillColumn(1, 100);
        }

        /// <summary>
        /// The trigger table starts with no rows; Load and the trigger buttons fill it by assigning
        /// RowsData.
        /// </summary>
        private void SetupTableViewTrigger()
        {
            List<List<string>> listRow = new List<List<string>>();
            List<DataGridViewTextBoxColumn> listColumnHeader = new List<DataGridViewTextBoxColumn>()
            {
                new DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = Languages.BatchSettingsForm_trigger, Width = 100, ReadOnly = true},
                new DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = Languages.BatchSettingsForm_description, ReadOnly = true},
                new DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = Languages.BatchSettingsForm_status, Width = 100, ReadOnly = true},
            };

            _miveNorTriggerInfo = new MIVENORTableCustomInfo()
            {
                ListColumn = listColumnHeader,
                RowsData = listRow,
                Dock = DockStyle.Fill,
                IsOneKey = true,
            };
            triggerPnl.Controls.Add(_miveNorTriggerInfo);
            _miveNorTriggerInfo.AttachFillColumn(1, 100);
            _miveNorTriggerInfo.CellMouseDownEvent += MIVENORTriggerInfo_CellMouseDown;
        }

        /// <summary>
        /// Each row holds the localized type label, the trigger's own ToString description, and a
        /// localized Enabled or Disabled word.
        /// </summary>
        private List<List<string>> GetTriggerTableData()
        {
            var rowsData = new List<List<string>>();
            for (int i = 0; i < _listTrigger.Count; i++)
            {
                rowsData.Add(new List<string>()
                {
                    GetTriggerTypeText(_listTrigger[i]),
                    _listTrigger[i].ToString(),
                    _listTrigger[i].Enabled ? Languages.Enabled : Languages.Disabled
                });
            }

            return rowsData;
        }

        /// <summary>
        /// Four trigger types get localized labels. Any other type falls back to its enum name, so
        /// a Boot trigger shows as "Boot".
        /// </summary>
        private string GetTriggerTypeText(Trigger trigger)
        {
            string triggerTypeText;
            switch (trigger.TriggerType)
            {
                case TaskTriggerType.Time:
                    triggerTypeText = Languages.BatchSettingsForm_trigger_type_specific_time;
                    break;
                case TaskTriggerType.Daily:
                    triggerTypeText = Languages.BatchSettingsForm_trigger_type_daily;
                    break;
                case TaskTriggerType.Weekly:
                    triggerTypeText = Languages.BatchSettingsForm_trigger_type_weekly;
                    break;
                case TaskTriggerType.Monthly:
                    triggerTypeText = Languages.BatchSettingsForm_trigger_type_monthly;
                    break;
                default:
                    triggerTypeText = trigger.TriggerType.ToString();
                    break;
            }

            return triggerTypeText;
        }

        /// <summary>
        /// Checks run in a fixed order: a script is selected, the batch name is non-empty, the
        /// email is valid, at least one trigger exists, and the Windows credentials are valid when
        /// that mode is on. The first failure shows a message and returns, leaving the dialog open
        /// with its inputs intact.
        /// </summary>
        private void BtnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                if (_miveNorScriptInfo.ListIndexSelected.Count == 0)
                {
                    MessageUtil.ShowErrorMessage(Languages.BatchSettingsForm_no_script_selected);
                    return;
                }

                if (string.IsNullOrEmpty(mivenorTextBoxBatchName.Value))
                {
                    MessageUtil.ShowErrorMessage(Languages.BatchSettingsForm_batch_name_empty);
                    return;
                }

                // The email is trimmed before the check and stored trimmed, so surrounding spaces
                // never fail validation.
                if (!IsValidEmail(mivenorTextBoxEmailAdress.Value.Trim()))
                {
                    MessageUtil.ShowErrorMessage(Languages.BatchSettingsForm_email_invalid_or_empty);
                    return;
                }

                if (_listTrigger.Count == 0)
                {
                    MessageUtil.ShowErrorMessage(Languages.BatchSettingsForm_no_trigger_configured);
                    return;
                }

                // The credentials are checked only in the "logged in or not" mode; in the
                // logged-in mode they are never sent.
                if (radioBtnLogedInOrNot.Checked && !_taskSchedulerService.ValidateWindowsUser(txtUserName.Value, txtPassword.Value, null))
                {
                    MessageUtil.ShowErrorMessage(Languages.BatchSettingsForm_invalid_windows_credentials);
                    return;
                }

                string batchName = mivenorTextBoxBatchName.Value;
                // Applies the table service's field-name check to the batch name. Any
                // ServiceException it throws is handled by the catch below.
                ServiceProvider.GetService<ITableService>().CheckInvalidFieldName(new List<string> { batchName }, false);

                // Script names are read from column 1 of the rows at the selected indices, in the
                // order of the selected-index list.
                var listScriptNameSelected = new List<string>();
                for (int i = 0; i < _miveNorScriptInfo.ListIndexSelected.Count; i++)
                {
                    listScriptNameSelected.Add(_scriptTableData[_miveNorScriptInfo.ListSelectedIndex[i]][1]);
                }

                // Create path: shows the loading overlay, builds a fresh model, and hands the
                // batch name and the trigger list to CreateTask. Username and password are blank
                // in the logged-in mode.
                if (!FromBatchEdittingForm)
                {
                    ((Form)this).ShowLoading(false);
                    var commandOptions = new DataTaskSchedulerModel()
                    {
                        ProjectPath = this.ProjectPath,
                        NotificationTargetTable = mivenorTextBoxNotificationTargetTable.Value,
                        EmailAddress = mivenorTextBoxEmailAdress.Value.Trim(),
                        ResultMessage = mivenorTextBoxResultMessage.Value,
                        ListScript = listScriptNameSelected,
                        RunOnlyWhenUserLoggedIn = radioBtnLogedIn.Checked,
                        WindowsUserName = radioBtnLogedInOrNot.Checked ? txtUserName.Value : "",
                        UserPassword = radioBtnLogedInOrNot.Checked ? txtPassword.Value : "",
                    };
                    _taskSchedulerService.CreateTask(batchName, _listTrigger, commandOptions);
                }
                else
                {
                    // Edit path: no scheduler call is made here. ListTrigger receives this form's
                    // working list itself, so the caller sees exactly its contents.
                    CommandOptions.ProjectPath = this.ProjectPath;
                    CommandOptions.BatchNameNew = mivenorTextBoxBatchName.Value;
                    CommandOptions.NotificationTargetTable = mivenorTextBoxNotificationTargetTable.Value;
                    CommandOptions.EmailAddress = mivenorTextBoxEmailAdress.Value.Trim();
                    CommandOptions.ResultMessage = mivenorTextBoxResultMessage.Value;
                    CommandOptions.ListScript = listScriptNameSelected;
                    CommandOptions.RunOnlyWhenUserLoggedIn = radioBtnLogedIn.Checked;
                    CommandOptions.WindowsUserName = radioBtnLogedInOrNot.Checked ? txtUserName.Value : "";
                    CommandOptions.UserPassword = radioBtnLogedInOrNot.Checked ? txtPassword.Value : "";
                    CommandOptions.ListTrigger = _listTrigger;
                }

                // Cleared before DialogResult is set, so the close that follows does not ask for
                // confirmation.
                _isCloseByUser = false;
                this.DialogResult = DialogResult.OK;
            }
            catch (ServiceException ex)
            {
                // The overlay is hidden on every failure. Each return leaves the form open so the
                // user can correct the input.
                this.HideLoading();
                // One error code is ignored silently and another shows a fixed localized message;
                // validation errors get the form-specific display.
                if ("020020-045".Equals(ex.ErrorCode))
                {
                    return;
                }

                if ("020020-037".Equals(ex.ErrorCode))
                {
                    MessageUtil.ShowErrorMessage(Languages._999_999_1001);
                    return;
                }

                if (ex.IsForValidate())
                {
                    ex.ShowFormValidate();
                    return;
                }

                MessageUtil.ShowErrorMessage(ex.GetMessage());
            }
            catch (Exception ex)
            {
                this.HideLoading();
                // A failure whose inner exception comes from System.Net.Sockets shows that inner
                // message. Anything else is rethrown with `throw;`, which keeps the stack trace.
                if (ex.InnerException?.Source == "System.Net.Sockets")
                {
                    MessageUtil.ShowErrorMessage(ex.InnerException.Message);
                    return;
                }

                throw;
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The address needs a local part of letters, digits or ._%+- and a domain of dot-separated
        /// labels ending in at least two letters. A domain with no dot, or one ending in a digit,
        /// fails.
        /// </summary>
        private static bool IsValidEmail(string email)
        {
            if (string.IsNullOrWhiteSpace(email)) return false;

            var regex = new Regex(@"^[A-Za-z0-9._%+-]+@(?:[A-Za-z0-9-]+\.)+[A-Za-z]{2,}$", RegexOptions.IgnoreCase);
            return regex.IsMatch(email);
        }

        /// <summary>
        /// Edit and Delete stay enabled only while at least one trigger row is selected.
        /// </summary>
        private void MIVENORTriggerInfo_CellMouseDown(object? sender, DataGridViewCellMouseEventArgs e)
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

        /// <summary>
        /// The dialog's trigger is cloned so the stored trigger does not share an instance with the
        /// dialog. The table then scrolls to the new last row.
        /// </summary>
        private void BtnAddTrigger_Click(object sender, EventArgs e)
        {
            TriggerSettingsForm triggerSettingsForm = new();
            if (triggerSettingsForm.ShowDialog(this) == DialogResult.OK)
            {
                _listTrigger.Add((Trigger)triggerSettingsForm.TriggerInfo.Clone());
                _miveNorTriggerInfo.RowsData = GetTriggerTableData();
                _miveNorTriggerInfo.FirstDisplayedIndex = _miveNorTriggerInfo.RowsData.Count - 1;
                ValidateCountTrigger();
            }
        }

        /// <summary>
        /// The dialog edits a clone, so Cancel leaves the stored trigger unchanged. Only the first
        /// selected index is used, and the bounds check skips a stale selection.
        /// </summary>
        private void BtnEditTrigger_Click(object sender, EventArgs e)
        {
            if (_miveNorTriggerInfo.ListSelectedIndex.Count > 0 && _listTrigger.Count > _miveNorTriggerInfo.ListSelectedIndex[0])
            {
                var selectedIndex = _miveNorTriggerInfo.ListSelectedIndex[0];
                TriggerSettingsForm triggerSettingsForm = new()
                {
                    TriggerInfo = (Trigger)_listTrigger[selectedIndex].Clone()
                };
                if (triggerSettingsForm.ShowDialog(this) == DialogResult.OK)
                {
                    _listTrigger[selectedIndex] = (Trigger)triggerSettingsForm.TriggerInfo.Clone();
                    _miveNorTriggerInfo.RowsData = GetTriggerTableData();
                    _miveNorTriggerInfo.FirstDisplayedIndex = selectedIndex;
                }
            }
        }

        /// <summary>
        /// After a removal the selection is cleared and the view scrolls to the row before it.
        /// Deleting index 3 shows row 2 first; deleting index 0 shows row 0 if any rows remain.
        /// </summary>
        private void BtnDeleteTrigger_Click(object sender, EventArgs e)
        {
            // "Bạn có chắc chắn muốn xoá task đã tạo không?"
            if (MessageUtil.ShowConfirmMessage(Languages.BatchSettingsForm_DeleteScheduleTaskConfirm) == DialogResult.Yes)
            {
                if (_miveNorTriggerInfo.ListSelectedIndex.Count > 0 && _listTrigger.Count > _miveNorTriggerInfo.ListSelectedIndex[0])
                {
                    var selectedIndex = _miveNorTriggerInfo.ListSelectedIndex[0];
                    _listTrigger.RemoveAt(selectedIndex);
                    _miveNorTriggerInfo.ListSelectedIndex.Clear();
                    _miveNorTriggerInfo.RowsData = GetTriggerTableData();
                    if (selectedIndex > 0)
                    {
                        _miveNorTriggerInfo.FirstDisplayedIndex = selectedIndex - 1;
                    }
                    else if (_miveNorTriggerInfo.RowsData.Count > 0)
                    {
                        _miveNorTriggerInfo.FirstDisplayedIndex = 0;
                    }

                    btnEditTrigger.Enabled = false;
                    btnDeleteTrigger.Enabled = false;
                    ValidateCountTrigger();
                }
            }
        }

        /// <summary>
        /// Add is disabled when the count exceeds 47. Adding at 47 gives 48 and disables Add, which
        /// caps the list at 48 through this form; deleting back to 47 enables it again.
        /// </summary>
        private void ValidateCountTrigger()
        {
            if (_listTrigger.Count > 47)
            {
                btnAddTrigger.Enabled = false;
            }
            else
            {
                btnAddTrigger.Enabled = true;
            }
        }



        /// <summary>
        /// Both radios share this handler, which also fires for the radio being unchecked. Acting
        /// only on the checked one sets the panel's visibility once per switch.
        /// </summary>
        private void RadioBtnSecurity_CheckedChanged(object sender, EventArgs e)
        {
            var radioBtn = sender as RadioButton;
            if (radioBtn != null && radioBtn.Checked)
            {
                if (radioBtn == radioBtnLogedIn)
                {
                    panelUserInfo.Visible = false;
                }
                else if (radioBtn == radioBtnLogedInOrNot)
                {
                    panelUserInfo.Visible = true;
                }
            }
        }

        /// <summary>
        /// Called by txtPassword through ShowPasswordClick; it only reveals the "show" icon and
        /// changes no masking.
        /// </summary>
        private void ShowPassword()
        {
            pbShowPassword.Visible = true;
        }

        /// <summary>
        /// Masks the password again and swaps which eye icon is visible.
        /// </summary>
        private void PbHidePassWord_Click(object sender, EventArgs e)
        {
            pbShowPassword.Visible = true;
            pbHidePassWord.Visible = false;
            txtPassword.TypeOfTextbox = '*';
        }

        /// <summary>
        /// '\0' is the TypeOfTextbox value the plain text boxes use, so the password shows as
        /// typed.
        /// </summary>
        private void PbShowPassword_Click(object sender, EventArgs e)
        {
            pbShowPassword.Visible = false;
            pbHidePassWord.Visible = true;
            txtPassword.TypeOfTextbox = '\0';
        }

        /// <summary>
        /// Only user-initiated closes are intercepted. While _isCloseByUser is true, answering No
        /// cancels the close.
        /// </summary>
        private void BatchSettingsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (_isCloseByUser )
                {
                    e.Cancel = MessageUtil.ShowConfirmMessage(Languages._999_999_999) == DialogResult.No;
                }
                else
                {
                    e.Cancel = false;
                }
            }
        }

        /// <summary>
        /// Lists every .hdf5 file under 04_table and strips the project's table folder plus a
        /// backslash to get a relative path for the lookup. Tables already named in the text box
        /// are left out of the available list.
        /// </summary>
        private async void BtnSelectTable_Click(object sender, EventArgs e)
        {
            _listTableData.Clear();
            var hdf5Files = Directory
                .GetFiles(Path.Combine(AppSettingUtils.LastProjectInfo.Path, "04_table"), "*.hdf5", SearchOption.AllDirectories).ToList();
            var tableForderPathProject = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
            foreach (var file in hdf5Files)
            {
                var item = await _tableService.GetTableInfoByPath(file.Replace(tableForderPathProject + "\\", ""));
                if (item != null)
                {
                    _listTableData.Add(item);
                }
            }

            var listTable = _listTableData.Select(s => new TableSelectColumnInfo()
            {
                TableName = s.Name,
            }).ToList();
            var listSelectedTable = new List<TableSelectColumnInfo>();
            if (!string.IsNullOrEmpty(mivenorTextBoxNotificationTargetTable.Value)) 
            {
                // Splits on commas and trims each part, so "A, B" gives "A" and "B". These are
                // then matched exactly against the table names.
                foreach (var table in mivenorTextBoxNotificationTargetTable.Value.Split(',')) {
                    listSelectedTable.Add(new TableSelectColumnInfo()
                    { 
                      TableName = table.Trim()
                    });
                }
            }

            var listtableAvalible = listTable.Where(table => !listSelectedTable.Any(selected => selected.TableName == table.TableName)).ToList();
            TableSelectForm tableSelectForm = new()
            {
                Tables = listtableAvalible,
                SelectedTables = listSelectedTable
            };
        
            tableSelectForm.SelectTableEvent += SelectTables;
            tableSelectForm.ShowDialog(this);
        }

        /// <summary>
        /// Replaces the text box content with the chosen names joined by ", ", the format the split
        /// above reads back.
        /// </summary>
        void SelectTables(List<TableSelectColumnInfo> selectedFields)
        {
            var exportTables = selectedFields.Select(s => s.TableName).ToList();
            mivenorTextBoxNotificationTargetTable.Value = string.Join(", ", exportTables);
        }
    }
}

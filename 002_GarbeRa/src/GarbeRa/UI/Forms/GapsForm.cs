/*
 * Dialog that gathers options for a gaps run on one table and passes them to IGapsService. The
 * caller sets TableObj, which also sets the table path, and may set CommandOptions or
 * FilterConditon before showing the form. GapsForm_Load builds the key-column picker and fills the
 * controls either from CommandOptions or from defaults. BtnConfirm_Click validates the input,
 * checks the filter formula through IScriptService when one is given, runs the service with the
 * progress-bar callback and closes the form. _isCloseByUser is shared between those code paths and
 * GapsForm_FormClosing to decide whether closing asks the user for confirmation.
 */
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.TalraRen.CustomControl;
using GarbeRa.UI.Utils;
using GarbeRa.UI.Properties;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace GarbeRa.UI.Forms
{
    public partial class GapsForm : Form
    {

        /// <summary>
        /// When set, Load restores the output target, missing mode, limit, filter and key column
        /// from it instead of using defaults.
        /// </summary>
        public CommandOptionsGapsModel? CommandOptions { get; set; }
        /// <summary>
        /// Load invokes this only when the table is missing and the form was opened without
        /// CommandOptions.
        /// </summary>
        public Action? DisableButtonEvent { get; set; }
        // Tableからのデータ取得
        public Services.Database.Models.Table? TableObj
        {
            get { return _tableData; }
            // Keeps _tablePath in step with the table; a null table gives an empty path, which
            // Load then uses in its error message.
            set
            {
                _tableData = value;
                _tablePath = value?.FileFullPath ?? string.Empty;
            }
        }
        private Services.Database.Models.Table? _tableData;
        private string _tablePath { get; set; } = null!;
        public string FilterConditon { get; set; } = null!;
        private readonly ITableService _tableService = ServiceProvider.GetService<ITableService>();
        /// <summary>
        /// The combobox index is compared against these Value strings, so the item at index 1 with
        /// Value "1" must stay the mode that takes a limit; reordering breaks ValidateUserInput and
        /// txtLimit_change.
        /// </summary>
        public static readonly List<OptionsCombobox> options = new List<OptionsCombobox>()
            {
                new OptionsCombobox(){ Value = "0", Display = Languages.Gaps_Options_0 },
                new OptionsCombobox(){ Value = "1", Display = Languages.Gaps_Options_1 }
           };

        /// <summary>
        /// Stays true until code starts the close (missing table, successful run); FormClosing asks
        /// for confirmation only while it is true.
        /// </summary>
        private bool _isCloseByUser = true;
        /// <summary>
        /// Load replaces this with a configured picker inside tableSubtotalPnl; validation and
        /// confirm read the selected key column from it.
        /// </summary>
        private MIVENORTableOneKey _miveNorTable = new MIVENORTableOneKey();

        public GapsForm()
        {
            this.InitializeComponent();
            // Undocked so that the heights and positions set in txtLimit_change are not overridden
            // by docking.
            this.panel1.Dock = DockStyle.None;
            this.panel2.Dock = DockStyle.None;
            this.AddCloseWhenPressESC();
        }

        private InitializeProgressBar progressBar = new InitializeProgressBar();
        private async void GapsForm_Load(object sender, EventArgs e)
        {
            progressBar.SetProgressBar(this);
            // Init from view.
            this.lblHelp.Visible = false;
            this.lblTableName.Text = _tablePath.GetDisplayTableName(this.lblTableName, false);
            // テーブルの情報を取得する
         
            var tablePath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");

            // Without a table nothing can be shown: the error names the table from _tablePath, the
            // close is marked as not user-driven so no confirmation appears, and when there is no
            // CommandOptions the caller's DisableButtonEvent runs.
            if (_tableData == null)
            {
                MessageUtil.ShowErrorMessage(string.Format(Languages._020020_024, Path.GetFileNameWithoutExtension(_tablePath)));
                _isCloseByUser = false;
                this.Close();

                if (this.CommandOptions == null)
                {
                    this.DisableButtonEvent.Invoke();
                }
                return;
            }
            //プルダウンカラム
            this.cbxType.DataSource = options;
            cbxType.ChangeSelectedItemClick = OnChangeType;
            // Columns are ordered by schema Index so their positions match the index searched for
            // below.
            var columnTable = _tableData.Schemas.OrderBy(key => key.Index).Select(s => new TableColumnInfo { FieldName = s.DisplayName, DataType = s.Type.ConvertDataType(false), Format = s.DisplayFormat, }).ToList();
            int selectItem = -1;
            if (CommandOptions != null)
            {
                // Uses the same Index ordering, so the position found is the picker row; with
                // schemas of Index 2, 0, 1 and the match at Index 1, the result is 1. No matching
                // SqlName gives -1, the same as no preselection.
                selectItem = _tableData.Schemas.OrderBy(key => key.Index).ToList().FindIndex(x => x.SqlName == CommandOptions.FieldName);
            }
            _miveNorTable = new MIVENORTableOneKey() { IndexSelected = selectItem, TableName = _tableData.Name, Columnlist = columnTable, LabelName = Languages.Gaps_Key, Dock = DockStyle.Fill };
            this.tableSubtotalPnl.Controls.Add(_miveNorTable);
            // GetOutPut enables the file selector whenever the output type changes.
            mivenorOutputType.OutputType_Click += GetOutPut;


            if (CommandOptions != null)
            {
                // 画面
                if (!CommandOptions.ToScreen)
                {
                    // For table output the stored TableName becomes the export path.
                    this.mivenorFileSelect.FilePath = CommandOptions.TableName;
                    this.mivenorOutputType.Type = OutputType.TABLE;
                }
                else
                {
                    this.mivenorOutputType.Type = OutputType.SCREEN;
                }
                // Reset value
                if (CommandOptions.IsMissing)
                {
                    this.txtLimit.Value = CommandOptions.Limit.ToString();
                    this.txtLimit.Show();
                    this.lblLimit.Show();
                    cbxType.SelectedIndex = 1;
                }
                else
                {
                    cbxType.SelectedIndex = 0;
                    this.txtLimit.Hide();
                    this.lblLimit.Hide();
                }
                if (!string.IsNullOrEmpty(CommandOptions.FilterCondition?.Trim()))
                {
                    this.mivenorTxtCondition.Value = CommandOptions.FilterCondition.Trim();
                }
            }
            else
            {
                // Set value by default.
                if (!string.IsNullOrEmpty(FilterConditon))
                {
                    mivenorTxtCondition.Value = FilterConditon;
                }
                this.txtLimit.Value = "";
                this.txtLimit.Hide();
                this.lblLimit.Hide();
                cbxType.SelectedIndex = 0;
                mivenorOutputType.Type = OutputType.SCREEN;
            }
        }
        /// <summary>
        /// The file selector is enabled only when the output isn't SCREEN.
        /// </summary>
        private void GetOutPut()
        {
            if (mivenorOutputType.Type == OutputType.SCREEN)
            {
                mivenorFileSelect.Enabled = false;
            }
            else
            {
                mivenorFileSelect.Enabled = true;
            }
        }
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Opens CalculateForm on the current formula and table in filter mode; the text is
        /// replaced only on OK, so cancelling keeps it.
        /// </summary>
        private void ViewCalculateCondition_Click(object sender, EventArgs e)
        {
            var calculateFormula = new CalculateForm { Formula = this.mivenorTxtCondition.Value, TableParam = _tableData, ValidateForFilter = true };
            var result = calculateFormula.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                mivenorTxtCondition.Value = calculateFormula.Formula;
            }
        }

        /// <summary>
        /// True only when the list holds exactly 0 to count-1 in order: [0,1,2] with count 3 is
        /// true, [0,2,1] fails at i=1, a length mismatch is false, and an empty list with count 0
        /// is true.
        /// </summary>
        private bool IsAllFields(List<int> column, int count)
        {
            if (column.Count != count)
            {
                return false;
            }
            bool isAllField = true;
            for (int i = 0; i < count; i++)
            {
                var item = column[i];
                if (item != i)
                {
                    isAllField = false;
                    break;
                }
            }

            return isAllField;
        }

        /// <summary>
        /// Checks run in order and the first failure returns false with its message; the file-name
        /// checks apply to whatever path the selector holds, whatever the output type.
        /// </summary>
        private (bool, string) ValidateUserInput()
        {
            if (this.mivenorOutputType.Type == OutputType.TABLE && string.IsNullOrEmpty(this.mivenorFileSelect.FilePath.Trim()))
            {
                return (false, Languages._999_999_989);
            }
            if (_miveNorTable.GetSelectedItem() == null)
            {
                return (false, Languages._999_888_985);
            }
            // SelectedIndex is turned into a string to match options[1].Value, so only the limit
            // mode requires an integer limit.
            if (cbxType.SelectedIndex.ToString() == options[1].Value)
            {
                if (string.IsNullOrWhiteSpace(this.txtLimit.Value) 
                    || !int.TryParse(this.txtLimit.Value, out int _))
                {
                    return (false, Languages._999_999_100044);
                }
            }
            // The name without extension is checked, so "out..v2.hdf5" fails on "out..v2", and
            // names over 69 characters are rejected.
            if (Path.GetFileNameWithoutExtension(this.mivenorFileSelect.FilePath.Trim()).Contains(".."))
            {
                return (false, String.Format(Languages._020020_020, "."));
            }
            if (Path.GetFileNameWithoutExtension(this.mivenorFileSelect.FilePath.Trim()).Length > 69)
            {
                return (false, String.Format(Languages._020020_021, Path.GetFileNameWithoutExtension(this.mivenorFileSelect.FilePath.Trim())));
            }
            // A name equal to the source table's name is rejected whatever folder it is in.
            if (Path.GetFileNameWithoutExtension(this._tablePath).Equals(Path.GetFileNameWithoutExtension(this.mivenorFileSelect.FilePath)))
            {
                return (false, Languages._02005_013);
            }
            // A path ending in a separator has an empty file name and so passes the name checks
            // above; these two checks catch it.
            if (this.mivenorFileSelect.FilePath.Trim().EndsWith("/"))
            {
                return (false, String.Format(Languages._020020_020, "/"));
            }
            if (this.mivenorFileSelect.FilePath.Trim().EndsWith("\\"))
            {
                return (false, String.Format(Languages._020020_020, "\\"));
            }
            return (true, string.Empty);
        }

        private async void BtnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                var (isSuccess, messageValidate) = this.ValidateUserInput();
                if (!isSuccess)
                {
                    MessageUtil.ShowErrorMessage(messageValidate);
                    return;
                }
                // Appends ".hdf5" when the file name lacks it and checks only the bare name:
                // "C:\out\gap" becomes "C:\out\gap.hdf5" and "gap" is checked; the model still
                // gets the raw path.
                if (this.mivenorOutputType.Type != OutputType.SCREEN)
                {
                    var strFileOut = Path.GetFileName(this.mivenorFileSelect.FilePath).Contains(".hdf5") ? this.mivenorFileSelect.FilePath : this.mivenorFileSelect.FilePath + ".hdf5";
                    ServiceProvider.GetService<ITableService>().CheckInvalidFieldName(new List<string>() { Path.GetFileNameWithoutExtension(strFileOut) }, false);
                }
                this.ShowLoading(true);
                var gapsService = ServiceProvider.GetService<IGapsService>();
                // Limit is parsed only in the limit mode, where ValidateUserInput has already
                // confirmed it is an integer.
                var model = new GapsModel
                {
                    Path = _tablePath,
                    PathExport = this.mivenorFileSelect.FilePath,
                    OutType = this.mivenorOutputType.Type,
                    Ifstmt = this.mivenorTxtCondition.Value.Trim(),
                    IsMissing = (cbxType.SelectedIndex == 1),
                    Limit = (cbxType.SelectedIndex == 1) ? int.Parse(this.txtLimit.Value.Trim()) : 0,
                    FieldName = _miveNorTable.GetSelectedItem().FieldName
                };
                _tableData.ResetReferenceInfoByTableModel();
                // The filter is checked only when non-empty; if that check throws, Execute is
                // never reached.
                if (!string.IsNullOrEmpty(model.Ifstmt))
                {
                    var scriptService = ServiceProvider.GetService<IScriptService>();
                    var reqValidateFormula = new ReqValidateFormula { Table = _tableData, IfStmt = model.Ifstmt };
                    await scriptService.ValidateFormulaCondition(reqValidateFormula);
                }
                await gapsService.Execute(model, progressBar.CallbackExecute);
                // After a successful run the close is marked as code-driven so no confirmation
                // appears.
                _isCloseByUser = false;
                this.Close();
            }
            catch (ServiceException ex)
            {
                // Loading is hidden first; two codes end quietly, one maps to a fixed message, and
                // the rest show either as form validation or as their own message.
                this.HideLoading();
                if (ex.ErrorCode == "999999999999" 
                    || ex.ErrorCode == "020020-045"){
                    return;
                }
                if (ex.ErrorCode == "020020-037")
                {
                    MessageUtil.ShowErrorMessage(Languages._999_999_1001);
                    return;
                }
                if (ex.IsForValidate())
                {
                    ex.ShowFormValidate();
                }
                else
                {
                    MessageUtil.ShowErrorMessage(ex.GetMessage());
                }
            }
            catch (Exception ex)
            {
                // An exception whose inner source is System.Net.Sockets ends the handler without
                // rethrowing; any other one hides loading and is rethrown.
                if (ex.InnerException?.Source == "System.Net.Sockets")
                {
                    return;
                }
                this.HideLoading();
                throw;
            }
        }
        /// <summary>
        /// Close() called from code also arrives as UserClosing, which is why _isCloseByUser
        /// separates code closes from the user's; answering No cancels the close, and other close
        /// reasons pass unchecked.
        /// </summary>
        private void GapsForm_FormClosing(object sender, FormClosingEventArgs e)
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

        /// <summary>
        /// Opens the help page with shell execute, so the default browser handles it; Load hides
        /// this link.
        /// </summary>
        private void lblHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var sInfo = new ProcessStartInfo
            {
                UseShellExecute = true,
                FileName = "https://manage-staging.example/",
            };

            Process.Start(sInfo);
        }

        private void viewCalculateCondition_MouseHover(object sender, EventArgs e)
        {
            //Set the tool tip text for the Form
            this.toolTip.Show(Languages.ToolTip_ExpressionBuilder, this.viewCalculateCondition);
        }
        /// <summary>
        /// Only acts when the form has an owner, keeping its window state in line with that owner.
        /// </summary>
        private void GapsForm_SizeChanged(object sender, EventArgs e)
        {
            if (this.Owner != null)
            {
                this.SetWindowState(this.Owner);
            }
        }

        /// <summary>
        /// Index 0 hides and clears the limit; the other mode shows it and fills "5" when blank, so
        /// returning from index 0 always starts at 5.
        /// </summary>
        private void OnChangeType()
        {
            if (this.cbxType.SelectedIndex == 0)
            {
                this.txtLimit.Hide();
                this.lblLimit.Hide();
                this.txtLimit.Value = "";
            }
            else
            {
                this.txtLimit.Show();
                this.lblLimit.Show();
                if (this.txtLimit.Value.Trim().Length == 0)
                {
                    this.txtLimit.Value = "5";
                }
            }
        }

        /// <summary>
        /// Runs on txtLimit's VisibleChanged, so each Show or Hide resizes panel2. If GetPixel
        /// returned 97 and 58 unchanged, limit mode makes panel2 97 high and shrinks
        /// tableLayoutPanel1 by 39, and the other mode undoes that; the table is then placed 6
        /// units below panel2.
        /// </summary>
        private void txtLimit_change(object sender, EventArgs e)
        {
            var step = FunctionUtils.GetPixel(97, this);
            var normal = FunctionUtils.GetPixel(58, this);
            if (this.cbxType.SelectedIndex == int.Parse(options[1].Value))
            {
                this.panel2.Height = step;
                this.tableLayoutPanel1.Height -= (step - normal); 
            }
            else
            {
                this.panel2.Height = normal;  
                this.tableLayoutPanel1.Height += (step - normal);
            }
            this.tableLayoutPanel1.Top = this.panel2.Bottom + FunctionUtils.GetPixel(6, this);
        }
    }
}

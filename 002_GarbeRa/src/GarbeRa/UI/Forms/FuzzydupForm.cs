/*
 * Collects the options for a fuzzy-duplicate run over one table and passes them to the fuzzydup
 * service. The caller sets TableObj, and may also set CommandOptions and FilterConditon, before
 * the form loads. Load then builds a key-field picker from the character-type columns and an
 * other-fields picker from all columns, and fills both from CommandOptions when it is given.
 * Confirm checks the input, builds a FuzzydupModel, checks any filter formula through the script
 * service and runs the job with a progress callback. The _isCloseByUser flag decides whether
 * closing the form asks the user to confirm.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GarbeRa.Services;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.Forms;

public partial class FuzzydupForm : Form
{
    #region members variables

    /// <summary>
    /// Called from Load when the table is missing and no CommandOptions were supplied.
    /// </summary>
    public Action DisableButtonEvent { get; set; }

    /// <summary>
    /// Setting this also sets _tablePath from FileFullPath, or to an empty string on null, so it
    /// must be assigned before the form loads.
    /// </summary>
    public Table TableObj
    {
        get => _tableData;
        set { _tableData = value; _tablePath = value?.FileFullPath ?? string.Empty; }
    }

    private Table _tableData;

    private string _tablePath { get; set; }

    /// <summary>
    /// Preset values from an existing command; when non-null, Load pre-selects and pre-fills the
    /// controls from them.
    /// </summary>
    public CommandOptionsFuzzydupModel CommandOptions { get; set; } = null;

    private readonly ITableService _tableService = ServiceProvider.GetService<ITableService>();
    /// <summary>
    /// True means a user-initiated close asks for confirmation; it is cleared before every
    /// programmatic Close so FormClosing lets that close through.
    /// </summary>
    private bool _isCloseByUser = true;
    private MIVENORTableOneKey _miveNorTable = new MIVENORTableOneKey();
    private MIVENORTableInfoButton _miveNorTableOtherField = new MIVENORTableInfoButton();
    private List<TableColumnInfo> _otherList = new List<TableColumnInfo>();
    private List<TableColumnInfo> _groupByList = new List<TableColumnInfo>();
    /// <summary>
    /// A single placeholder column that is sent instead of the real column list when every other
    /// field is selected.
    /// </summary>
    private readonly List<TableColumnInfo> _allField = new List<TableColumnInfo>() { new TableColumnInfo() { FieldName = "ALLFIELDS" } };
    private InitializeProgressBar progressBar = new InitializeProgressBar();
    #endregion

    #region constructors

    public FuzzydupForm()
    {
        InitializeComponent();
        UIExtension.AddCloseWhenPressESC(this);
    }

    #endregion

    #region event methods

    /// <summary>
    /// Builds both column pickers from _tableData, so it depends on TableObj having been set first.
    /// </summary>
    private async void FuzzydupForm_Load(object sender, EventArgs e)
    {
        progressBar.SetProgressBar(this);
        lblTableName.Text = FunctionUtils.GetDisplayTableName(_tablePath, lblTableName);
        string folderPath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
        if (_tableData == null)
        {
            MessageUtil.ShowErrorMessage(string.Format(Properties.Languages._020020_024, Path.GetFileNameWithoutExtension(_tablePath)));
            // Cleared before Close so FormClosing does not ask for confirmation on this automatic
            // close.
            _isCloseByUser = false;
            Close();
            if (CommandOptions == null)
            {
                DisableButtonEvent.Invoke();
            }
            return;
        }

        // Key candidates are only columns whose converted type is "C", in Index order; the preset
        // lookup below relies on this same filter and order.
        _groupByList = _tableData.Schemas.Where(s => FunctionUtils.ConvertDataType(s.Type) == "C").OrderBy(key => key.Index).Select(s => new TableColumnInfo()
        {
            FieldName = s.DisplayName,
            DataType = FunctionUtils.ConvertDataType(s.Type),
            Format = s.DisplayFormat,
        }).ToList();

        // Other-field candidates are every column in Index order, and Index is kept here as well.
        _otherList = _tableData.Schemas.OrderBy(key => key.Index).Select(s => new TableColumnInfo()
        {
            FieldName = s.DisplayName,
            DataType = FunctionUtils.ConvertDataType(s.Type),
            Format = s.DisplayFormat,
            Index = s.Index,
        }).ToList();

        int selectedIndex = -1;
        if (CommandOptions != null)
        {
            // The preset key is located by SqlName among "C" columns in index order, matching the
            // key list. If no column matches, the index is -1 and nothing is selected.
            selectedIndex = _tableData.Schemas.Where(s => FunctionUtils.ConvertDataType(s.Type) == "C").OrderBy(key => key.Index).ToList().FindIndex(x => x.SqlName == CommandOptions.FieldName);
        }

        _miveNorTable = new MIVENORTableOneKey()
        {
            IndexSelected = selectedIndex,
            TableName = _tableData.Name,
            Columnlist = _groupByList,
            LabelName = Properties.Languages.Common_FuzzydupKeyField,
            Dock = DockStyle.Fill
        };
        panelFuzzydup.Controls.Add(_miveNorTable);

        _miveNorTableOtherField = new MIVENORTableInfoButton()
        {
            TableName = _tableData.Name,
            Columnlist = _otherList,
            LabelName = Properties.Languages.otherFieldFuzzydup,
            CommandFuzzydupOptions = CommandOptions,
            Dock = DockStyle.Fill,
            FeatureForm = "Fuzzydup"
        };
        panelSubtotal.Controls.Add(_miveNorTableOtherField);

        // Both value boxes stay hidden until their checkbox is ticked; the handlers are attached
        // here and keep visibility in step with the checkbox.
        txtDiffp.Visible = false;
        txtResultSize.Visible = false;
        cbPercentOfDiff.CheckedChanged += CbPercentOfDiff_CheckedChanged;
        cbResultSize.CheckedChanged += CbResultSize_CheckedChanged;
        if (CommandOptions != null)
        {
            mivenorFileSelect.FilePath = CommandOptions.TableName;
            _miveNorTableOtherField.LoadFuzzydupFieldOtherField();
            mivenorTxtCondition.Value = CommandOptions.FilterCondition;
            // A stored value of 0 means the option was off, so the checkbox stays cleared. For
            // example, Diffpct 15 ticks the box and shows "15".
            string diffpct = CommandOptions.Diffpct.ToString();
            txtLevdistance.Text = CommandOptions.Levdistance.ToString();
            if (diffpct != string.Empty && diffpct != "0")
            {
                cbPercentOfDiff.Checked = true;
                txtDiffp.Text = diffpct;
                txtDiffp.Visible = true;
            }

            string resultSize = CommandOptions.ResultSize.ToString();
            if (resultSize != string.Empty && resultSize != "0")
            {
                cbResultSize.Checked = true;
                txtResultSize.Text = resultSize;
                txtResultSize.Visible = true;
            }

            cbIncludeExactDuplicates.Checked = CommandOptions.IsExact;
        }

        // Applied after the CommandOptions block, so a non-empty FilterConditon overrides the
        // preset filter.
        if (!string.IsNullOrEmpty(FilterConditon))
        {
            mivenorTxtCondition.Value = FilterConditon;
        }
    }

    private void CbPercentOfDiff_CheckedChanged(object sender, EventArgs e)
    {
        txtDiffp.Visible = cbPercentOfDiff.Checked;
    }

    private void CbResultSize_CheckedChanged(object sender, EventArgs e)
    {
        txtResultSize.Visible = cbResultSize.Checked;
    }

    public string FilterConditon { get; set; }

    /// <summary>
    /// True only when the selected indexes are exactly 0..count-1 in that order. With count 3,
    /// [0,1,2] gives true, while [0,2,1] and [0,1] give false; an empty list gives false even when
    /// count is 0.
    /// </summary>
    private static bool IsAllFieldsOther(List<int> column, int count)
    {
        if (column.Count != count || column.Count == 0) return false;
        for (int i = 0; i < count; i++)
        {
            if (column[i] != i)
            {
                return false;
            }
        }

        return true;
    }

    private void BtnCancel_Click(object sender, EventArgs e)
    {
        Close();
    }

    /// <summary>
    /// Opens the expression builder in filter-validation mode and writes the formula back only when
    /// the dialog returns OK.
    /// </summary>
    private void ViewCalculateCondition_Click(object sender, EventArgs e)
    {
        var calculateForm = new CalculateForm
        {
            Formula = mivenorTxtCondition.Value,
            TableParam = _tableData,
            ValidateForFilter = true
        };
        var result = calculateForm.ShowDialog(this);
        if (result == DialogResult.OK)
        {
            mivenorTxtCondition.Value = calculateForm.Formula;
        }
    }

    /// <summary>
    /// Runs the checks in order and returns the message of the first one that fails; (true, empty)
    /// means every check passed.
    /// </summary>
    private (bool, string) ValidateUserInput()
    {
        if (string.IsNullOrEmpty(mivenorFileSelect.FilePath.Trim()))
        {
            return (false, Properties.Languages._999_999_989);
        }

        if (_miveNorTable.GetSelectedItem() == null)
        {
            return (false, Properties.Languages.Warning_Message_Group_Fuzzydup);
        }

        // Only the file name without its extension is checked for "..".
        if (Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim()).Contains(".."))
        {
            return (false, string.Format(Properties.Languages._020020_020, "."));
        }

        if (Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim()).Length > 69)
        {
            return (false, string.Format(Properties.Languages._020020_021, Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim())));
        }

        // The output may not have the same base name as the source table, whatever folder each is
        // in.
        if (Path.GetFileNameWithoutExtension(_tablePath).Equals(Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath)))
        {
            return (false, Properties.Languages._02005_013);
        }

        if (mivenorFileSelect.FilePath.Trim().EndsWith("/"))
        {
            return (false, string.Format(Properties.Languages._020020_020, "/"));
        }

        if (mivenorFileSelect.FilePath.Trim().EndsWith("\\"))
        {
            return (false, string.Format(Properties.Languages._020020_020, "\\"));
        }

        if (txtLevdistance.Text == "")
        {
            return (false, Properties.Languages.Warning_Message_Different_Threshold);
        }

        // Text that parses is range-checked here (1 to 10); non-numeric text falls through to the
        // next check, which gives the same message. For example, "11" fails here and "abc" fails
        // below.
        if (int.TryParse(txtLevdistance.Text, out var val_threshold))
        {
            if (val_threshold < 1 || val_threshold > 10)
            {
                return (false, string.Format(Properties.Languages._999_999_100096));
            }
        }

        if (!int.TryParse(txtLevdistance.Text, out var val_int))
        {
            return (false, string.Format(Properties.Languages._999_999_100096));
        }

        if (cbPercentOfDiff.Checked)
        {
            if (txtDiffp.Text == "")
            {
                return (false, string.Format(Properties.Languages.Warning_Message_Difference_Percentage_Fuzzydup));
            }

            // Same two-step check as the threshold, with an allowed range of 1 to 99.
            if (int.TryParse(txtDiffp.Text, out var result))
            {
                if (result is (>= 1 and <= 99) == false)
                {
                    return (false, string.Format(Properties.Languages._999_999_100094));
                }
            }

            if (!int.TryParse(txtDiffp.Text, out val_int))
            {
                return (false, string.Format(Properties.Languages._999_999_100094));
            }
        }

        if (cbResultSize.Checked)
        {
            if (txtResultSize.Text == "")
            {
                return (false, string.Format(Properties.Languages.Warning_Message_Result_Size_Fuzzydup));
            }

            // Same two-step check, with an allowed range of 1 to 1000.
            if (int.TryParse(txtResultSize.Text, out var result))
            {
                if (result is (>= 1 and <= 1000) == false)
                {
                    return (false, string.Format(Properties.Languages._999_999_100095));
                }
            }

            if (!int.TryParse(txtResultSize.Text, out val_int))
            {
                return (false, string.Format(Properties.Languages._999_999_100095));
            }
        }

        return (true, string.Empty);
    }

    /// <summary>
    /// On success the form closes itself; on failure the loading overlay is hidden and the form
    /// stays open.
    /// </summary>
    private async void BtnConfirm_Click(object sender, EventArgs e)
    {
        try
        {
            if (ValidateUserInput().Item1 == false)
            {
                MessageUtil.ShowErrorMessage(ValidateUserInput().Item2);
                return;
            }

            // Appends ".hdf5" unless the file name already contains it. For example, "out" becomes
            // "out.hdf5" and "a.hdf5" stays as it is.
            var pathExport = Path.GetFileName(mivenorFileSelect.FilePath).Contains(".hdf5") ? mivenorFileSelect.FilePath : mivenorFileSelect.FilePath + ".hdf5";
            // The output base name goes through the same field-name check the table service
            // applies.
            ServiceProvider.GetService<ITableService>().CheckInvalidFieldName(new List<string> { Path.GetFileNameWithoutExtension(pathExport) });
            UIExtension.ShowLoading(this, true);
            var fuzzydupService = ServiceProvider.GetService<IFuzzydupService>();
            // Diffpct and ResultSize are 0, and their Is flags false, when the checkbox is cleared
            // or the box is blank.
            var model = new FuzzydupModel
            {
                FieldName = _miveNorTable.GetSelectedItem().FieldName,
                TablePath = _tablePath,
                OtherFields = IsAllFieldsOther(_miveNorTableOtherField.GetSelectedIndex(), _otherList.Count) ? _allField : _miveNorTableOtherField.GetSelectedColumn(),
                AllFieldsOther = IsAllFieldsOther(_miveNorTableOtherField.GetSelectedIndex(), _otherList.Count),
                IfStatement = mivenorTxtCondition.Value.Trim(),
                PathExport = mivenorFileSelect.FilePath,
                Levdistance = int.Parse(txtLevdistance.Text),
                Diffpct = !cbPercentOfDiff.Checked || string.IsNullOrWhiteSpace(txtDiffp.Text) ? 0 : int.Parse(txtDiffp.Text),
                ResultSize = !cbResultSize.Checked || string.IsNullOrWhiteSpace(txtResultSize.Text) ? 0 : int.Parse(txtResultSize.Text),
                IsExact = cbIncludeExactDuplicates.Checked,
                IsResultSize = cbResultSize.Checked && !string.IsNullOrWhiteSpace(txtResultSize.Text),
                IsDiffpct = cbPercentOfDiff.Checked && !string.IsNullOrWhiteSpace(txtDiffp.Text),
            };
            string folderPath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
            // A relative table path is placed under the "04_table" folder beside the last project
            // file; a path already under that folder is kept as it is.
            model.TablePath = model.TablePath.StartsWith(folderPath) ? model.TablePath : Path.Combine(folderPath, model.TablePath);

            FunctionUtils.ResetReferenceInfoByTableModel(_tableData);
            if (!string.IsNullOrEmpty(model.IfStatement))
            {
                // validate filter condition
                await ServiceProvider.GetService<IScriptService>().ValidateFormulaCondition(new ReqValidateFormula { Table = _tableData, IfStmt = model.IfStatement });
            }

            // Progress is reported through progressBar. A non-null DataToTable counts as success
            // and closes the form without confirmation.
            var ret = await fuzzydupService.ExecuteFuzzydup(model, progressBar.CallbackExecute);
            if (ret.DataToTable != null)
            {
                btnConfirm.Enabled = false;
                btnCancel.Enabled = false;
                _isCloseByUser = false;
                Close();
            }
            else
            {
                UIExtension.HideLoading(this);
            }
        }
        catch (ServiceException err)
        {
            // The overlay is hidden first. Some error codes then return silently, validation
            // errors are shown on the form, and any other error is shown as a message.
            UIExtension.HideLoading(this);
            if (err.ErrorCode == "999999999999")
            {
                return;
            }

            if (err.IsForValidate())
            {
                err.ShowFormValidate();
                return;
            }

            if (err.ErrorCode == "020020-045")
            {
                return;
            }

            if (err.ErrorCode == "045005-005")
            {
                MessageUtil.ShowErrorMessage(Properties.Languages._045005_005);
                return;
            }

            if (err.IsForValidate())
            {
                err.ShowFormValidate();
                return;
            }

            MessageUtil.ShowErrorMessage(err.GetMessage());
        }
        catch (Exception er)
        {
            // Errors whose inner source is System.Net.Sockets end here without hiding the overlay;
            // all others hide it and are rethrown.
            if (er.InnerException?.Source == "System.Net.Sockets")
            {
                return;
            }

            UIExtension.HideLoading(this);
            throw;
        }
    }

    /// <summary>
    /// Opens the help page through the shell.
    /// </summary>
    private void LblHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo()
        {
            UseShellExecute = true,
            FileName = "https://manage-staging.vendor.example/"
        });
    }

    /// <summary>
    /// Only user-initiated closes are checked; answering No cancels the close, and a close flagged
    /// as programmatic goes through.
    /// </summary>
    private void FuzzydupForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        if (e.CloseReason == CloseReason.UserClosing)
        {
            if (_isCloseByUser)
            {
                e.Cancel = MessageUtil.ShowConfirmMessage(Properties.Languages._999_999_999, "GARBERA") == DialogResult.No;
            }
            else
            {
                e.Cancel = false;
            }
        }
    }
    #endregion

    private void viewCalculateCondition_MouseHover(object sender, EventArgs e)
    {
        this.toolTip.Show(Properties.Languages.ToolTip_ExpressionBuilder, viewCalculateCondition);
    }

    /// <summary>
    /// Splits the panel width into two equal columns, each reduced by half of 35 scaled by
    /// GetPixel. For example, a width of 600 with an unscaled 35 gives 300 - 17 = 283 per column.
    /// </summary>
    private void panelFuzzydup_SizeChanged(object sender, EventArgs e)
    {
        if (this.WindowState == FormWindowState.Maximized || this.WindowState == FormWindowState.Normal)
        {
            if (_miveNorTable != null && _miveNorTable.Columnlist != null && _miveNorTable.Columnlist.Count > 0)
            {
                _miveNorTableOtherField.ColumnFirstWidth = (panelFuzzydup.Width / 2) - (35.GetPixel(this, true) / 2);
                _miveNorTableOtherField.ColumnSecondWidth = (panelFuzzydup.Width / 2) - (35.GetPixel(this, true) / 2);
            }
        }
    }

    /// <summary>
    /// Keeps the window state in line with the owner form whenever the size changes.
    /// </summary>
    private void FuzzydupForm_SizeChanged(object sender, EventArgs e)
    {
        if (Owner != null)
        {
            this.SetWindowState(Owner);
        }
    }
}

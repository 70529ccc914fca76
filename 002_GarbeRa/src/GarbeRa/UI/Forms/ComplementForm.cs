/*
 * Lets the user pick key fields and other fields from a loaded table, an optional filter condition
 * and an output table name, then runs a complement operation through IComplementService. On load
 * it builds two column lists from the table schema: key candidates whose converted type contains
 * the name of C, and every column for the other fields. Each list is hosted in its own
 * MIVENORTableInfoButton panel, and when CommandOptions is set, earlier selections, output path
 * and filter are restored. Confirm validates the input, builds a ComplementModel, checks any
 * filter formula and executes; _isCloseByUser decides whether closing asks the user first.
 */
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.TalraRen.CustomControl;
using GarbeRa.UI.Utils;
using static GarbeRa.UI.Utils.FunctionUtils;
using static GarbeRa.UI.Utils.UIExtension;

namespace GarbeRa.UI.Forms;

public partial class ComplementForm : Form
{
    private readonly ITableService _tableService = ServiceProvider.GetService<ITableService>();
    private Table _tableData;
    /// <summary>
    /// True means a close asks for confirmation in FormClosing; it is set to false before each
    /// programmatic Close (load failure, successful run) so those closes skip the prompt.
    /// </summary>
    private bool _isCloseByUser = true;
    private MIVENORTableInfoButton _miveNorTableGroup = new MIVENORTableInfoButton();
    private MIVENORTableInfoButton _miveNorTableSubtotalField = new MIVENORTableInfoButton();
    private List<TableColumnInfo> _columnList = new List<TableColumnInfo>();
    private List<TableColumnInfo> _subtotalList = new List<TableColumnInfo>();
    /// <summary>
    /// Single entry with FieldName "ALLFIELDS", sent in place of explicit columns when IsAllFields
    /// finds every column selected in order.
    /// </summary>
    private readonly List<TableColumnInfo> _allField = new List<TableColumnInfo>() { new TableColumnInfo() { FieldName = "ALLFIELDS" } };
    /// <summary>
    /// Attached to the form on load; its CallbackExecute is handed to ExecuteComplement as the
    /// progress callback.
    /// </summary>
    private InitializeProgressBar progressBar = new InitializeProgressBar();
    /// <summary>
    /// Invoked on load when no table is set and CommandOptions is null; the caller supplies it.
    /// </summary>
    public Action DisableButtonEvent { get; set; }

    /// <summary>
    /// màn hình gộp bảng
    /// </summary>
    public ComplementForm()
    {
        InitializeComponent();
        this.AddCloseWhenPressESC();
    }

    /// <summary>
    /// set table
    /// </summary>
    public Table TableObj
    {
        get { return _tableData; }
        set
        {
            _tableData = value;
            // A null table gives an empty string here, so later Path calls on _tablePath get a
            // string rather than null.
            _tablePath = value?.FileFullPath ?? string.Empty;
        }
    }
    /// <summary>
    /// đường dẫn table
    /// </summary>
    private string? _tablePath { get; set; }
    /// <summary>
    /// option complement
    /// </summary>
    public CommandOptionsComplementModel? CommandOptions { get; set; } = null;
    /// <summary>
    /// điều kiện filter
    /// </summary>
    public string? FilterConditon { get; set; }

    /// <summary>
    /// sự kiện tải form
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private async void ComplementForm_Load(object sender, EventArgs e)
    {
        this.progressBar.SetProgressBar(this);
        // A form bigger than the primary screen's working area is maximized, e.g. a form 1400 wide
        // on a 1366 wide working area.
        Size windowSize = Screen.PrimaryScreen.WorkingArea.Size;
        if (windowSize.Width < this.Width || windowSize.Height < this.Height)
        {
            this.WindowState = FormWindowState.Maximized;
        }
        this.lblTableName.Text = FunctionUtils.GetDisplayTableName(_tablePath, lblTableName);
        var folderpath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
        // With no table the error is shown, the close is marked programmatic so no confirmation
        // appears, and the return stops the field lists from being built.
        if (_tableData == null)
        {
            MessageUtil.ShowErrorMessage(string.Format(Languages._020020_024, Path.GetFileNameWithoutExtension(_tablePath)));
            _isCloseByUser = false;
            this.Close();
            if (CommandOptions == null)
            {
                DisableButtonEvent();
            }
            return;
        }
        _columnList = _tableData.Schemas.OrderBy(key => key.Index).Select(s => new TableColumnInfo
        {
            FieldName = s.DisplayName,
            DataType = FunctionUtils.ConvertDataType(s.Type, false),
            Index = s.Index
        }).ToList();
        // Only columns whose converted data type string contains the name of
        // DataTypeToScriptInBackend.C are kept as key field candidates.
        _columnList = _columnList.Where(s => s.DataType.Contains(DataTypeToScriptInBackend.C.ToString())).ToList();
        // Other fields take every schema column in Index order and also carry the display format.
        _subtotalList = _tableData.Schemas.OrderBy(key => key.Index).Select(s => new TableColumnInfo
        {
            FieldName = s.DisplayName,
            DataType = FunctionUtils.ConvertDataType(s.Type, false),
            Format = s.DisplayFormat,
            Index = s.Index
        }).ToList();
        _miveNorTableGroup = new MIVENORTableInfoButton
        {
            TableName = _tableData.Name,
            Columnlist = _columnList,
            FeatureForm = "Complement",
            LabelName = Languages.Common_ComplementKeyField,
            CommandComplementOptions = this.CommandOptions,
            Dock = DockStyle.Fill,
        };
        panelComplement.Controls.Add(_miveNorTableGroup);
        _miveNorTableGroup.ColumnFirstWidth = _miveNorTableGroup.ColumnFirstWidth;
        _miveNorTableGroup.ColumnSecondWidth = _miveNorTableGroup.ColumnSecondWidth;

        _miveNorTableSubtotalField = new MIVENORTableInfoButton
        {
            TableName = _tableData.Name,
            Columnlist = _subtotalList,
            LabelName = Languages.otherFieldComplement,
            CommandComplementOptions = this.CommandOptions,
            Dock = DockStyle.Fill,
            FeatureForm = "Complement"
        };
        panelSubtotal.Controls.Add(_miveNorTableSubtotalField);
        _miveNorTableSubtotalField.ColumnFirstWidth = _miveNorTableSubtotalField.ColumnFirstWidth;
        _miveNorTableSubtotalField.ColumnSecondWidth = _miveNorTableSubtotalField.ColumnSecondWidth;

        // Restoring a previous command: the Load methods preselect fields, and the output path is
        // shown relative to the 04_table folder. Example: ".../proj/04_table/sub/out.hdf5" skips
        // "04_table" plus one separator to give "sub/out.hdf5"; a path without "04_table" is kept
        // whole.
        if (this.CommandOptions != null)
        {
            _miveNorTableGroup.LoadFieldComplementKeyField();
            _miveNorTableSubtotalField.LoadComplementFieldOtherField();
            var pathParsed = this.CommandOptions.TableObject != null ? this.CommandOptions.TableObject.FileFullPath : string.Empty;
            int index = pathParsed.IndexOf("04_table");
            string fileName = index == -1 ? pathParsed : pathParsed.Substring(index + "04_table".Length + 1);
            mivenorFileSelect.FilePath = fileName;
            if (!string.IsNullOrEmpty(CommandOptions.FilterCondition))
            {
                mivenorTxtCondition.Value = CommandOptions.FilterCondition;
            }
        }
        // Runs after the CommandOptions block, so an explicit FilterConditon overrides the
        // restored filter.
        if (!string.IsNullOrEmpty(FilterConditon))
        {
            mivenorTxtCondition.Value = FilterConditon;
        }
    }

    /// <summary>
    /// show form công thức
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ViewCalculateCondition_Click(object sender, EventArgs e)
    {
        // The formula dialog starts from the current condition and table with filter validation
        // on; only an OK result writes the formula back.
        var calculate = new CalculateForm { Formula = mivenorTxtCondition.Value, TableParam = _tableData, ValidateForFilter = true };
        if (calculate.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            this.mivenorTxtCondition.Value = calculate.Formula;
    }

    /// <summary>
    /// check có phải tất cả không
    /// </summary>
    /// <param name="column"></param>
    /// <param name="count"></param>
    /// <returns></returns>
    private static bool IsAllFields(List<int> column, int count)
    {
        // True only when the selection is non-empty, its size equals count and its indexes are
        // exactly 0..count-1 in order. For count 3, [0,1,2] is true while [0,2,1] and [0,1] are
        // false.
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

    /// <summary>
    /// button cancel
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void BtnCancel_Click(object sender, EventArgs e)
    {
        this.Close();
    }

    /// <summary>
    /// check validate nhập vào của người dùng
    /// </summary>
    /// <returns>true: nếu form valid</returns>
    private (bool, string) ValidateUserInput()
    {
        // Checks run in order and the first failure's message is returned: empty path, no key
        // field, ".." in the name, name over 69 characters, same name as the source table, then a
        // trailing slash or backslash.
        if (string.IsNullOrEmpty(mivenorFileSelect.FilePath.Trim()))
        {
            return (false, Languages._999_999_989);
        }
        if (_miveNorTableGroup.GetSelectedColumn().Count == 0)
        {
            return (false, Languages.Warning_Message_Group_Complement);
        }

        if (Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim()).Contains(".."))
        {
            return (false, string.Format(Languages._020020_020, "."));
        }
        if (Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim()).Length > 69)
        {
            return (false, string.Format(Languages._020020_021, Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim())));
        }
        // Compares file names without extension only, with ordinal case-sensitive Equals, so the
        // same name in another folder is still rejected.
        if (Path.GetFileNameWithoutExtension(_tablePath).Equals(Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath)))
        {
            return (false, Languages._02005_013);
        }
        if (mivenorFileSelect.FilePath.Trim().EndsWith("/"))
        {
            return (false, string.Format(Languages._020020_020, "/"));
        }
        if (mivenorFileSelect.FilePath.Trim().EndsWith("\\"))
        {
            return (false, string.Format(Languages._020020_020, "\\"));
        }
        return (true, string.Empty);
    }

    /// <summary>
    /// tạo bảng mới
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private async void BtnConfirm_Click(object sender, EventArgs e)
    {
        try
        {
            if (!ValidateUserInput().Item1)
            {
                MessageUtil.ShowErrorMessage(ValidateUserInput().Item2);
                return;
            }
            this.ShowLoading();
            // ".hdf5" is appended unless the file name already contains it anywhere, e.g. "out"
            // becomes "out.hdf5" while "out.hdf5" stays as is.
            var outputPath = Path.GetFileName(mivenorFileSelect.FilePath).Contains(".hdf5") ? mivenorFileSelect.FilePath : mivenorFileSelect.FilePath + ".hdf5";
            IComplementService complementService = ServiceProvider.GetService<IComplementService>();
            // Either list collapses to _allField when every column is selected. OutputTablePath
            // keeps the entered value, while TablePath is made absolute just below.
            var model = new ComplementModel
            {
                ComplementFields = IsAllFields(_miveNorTableGroup.GetSelectedIndex(), _columnList.Count) ? _allField : _miveNorTableGroup.GetSelectedColumn(),
                OtherFields = IsAllFields(_miveNorTableSubtotalField.GetSelectedIndex(), _subtotalList.Count) ? _allField : _miveNorTableSubtotalField.GetSelectedColumn(),
                IfStatement = mivenorTxtCondition.Value.Trim(),
                OutputTablePath = outputPath,
                TableObj = this._tableData,
                TablePath = outputPath
            };
            var folderpath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
            // A relative path is placed under the project's 04_table folder. Example: project
            // "D:\p\proj.x" gives folder "D:\p\04_table", so "sub\out.hdf5" becomes
            // "D:\p\04_table\sub\out.hdf5".
            model.TablePath = model.TablePath.StartsWith(folderpath) ? model.TablePath : Path.Combine(folderpath, model.TablePath);
            // khởi tạo lại tham chiếu sau mỗi lần gọi command
            FunctionUtils.ResetReferenceInfoByTableModel(_tableData);

            // The filter is checked only when present; because the call is awaited first, an
            // exception it throws skips ExecuteComplement and lands in the handlers below.
            if (!string.IsNullOrEmpty(model.IfStatement))
            {
                var scriptService = ServiceProvider.GetService<IScriptService>();
                await scriptService.ValidateFormulaCondition(new ReqValidateFormula { Table = this._tableData, IfStmt = model.IfStatement });
            }
            var response = await complementService.ExecuteComplement(model, this.progressBar.CallbackExecute);
            // A non-null DataToTable counts as success: buttons are disabled and the form closes
            // without a prompt. Otherwise only the loading indicator is hidden and the form stays
            // open for another try.
            if (response.DataToTable != null)
            {
                this.btnConfirm.Enabled = false;
                this.btnCancel.Enabled = false;
                _isCloseByUser = false;
                this.Close();
            }
            else
            {
                this.HideLoading();
            }
        }
        catch (ServiceException ex)
        {
            // The loading indicator is hidden first. One error code returns silently, validation
            // errors open the validation form, code 020020-045 shows nothing, 045005-005 gets its
            // own message, and anything else shows ex.GetMessage().
            this.HideLoading();
            if (ex.ErrorCode == "999999999999") return;
            if (ex.IsForValidate()) { ex.ShowFormValidate(); return; }
            if (ex.ErrorCode != "020020-045")
            {
                if (ex.ErrorCode == "045005-005")
                {
                    MessageUtil.ShowErrorMessage(Languages._045005_005);
                    return;
                }
                if (ex.IsForValidate()) { ex.ShowFormValidate(); return; }
                MessageUtil.ShowErrorMessage(ex.GetMessage());
            }
        }
        catch (Exception ex)
        {
            // The loading indicator is hidden. When the inner exception comes from
            // System.Net.Sockets, its message is shown; any other exception is thrown again.
            this.HideLoading();
            if (ex.InnerException?.Source == "System.Net.Sockets") { MessageUtil.ShowErrorMessage(ex.InnerException.Message); return; }
            throw;
        }
    }

    /// <summary>
    /// liên kết đến trang edit site
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void LblHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        // UseShellExecute lets the system open the address with its default handler instead of
        // trying to run it as a program.
        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
        {
            UseShellExecute = true,
            FileName = "https://manage-staging.example/"
        });
    }

    /// <summary>
    /// event đóng form
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ComplementForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Form.Close also reports UserClosing in WinForms, so _isCloseByUser separates real user
        // closes, which ask and cancel on No, from programmatic ones, which close directly. Other
        // close reasons pass through untouched.
        if (e.CloseReason == CloseReason.UserClosing)
        {
            if (this._isCloseByUser)
            {
                e.Cancel = MessageUtil.ShowConfirmMessage(Languages._999_999_999, "GARBERA") == DialogResult.No;
            }
            else
            {
                e.Cancel = false;
            }
        }
    }

    #region tooltip

    private void viewCalculateCondition_MouseHover(object sender, EventArgs e)
    {
        // The expression builder hint is shown while the pointer rests on the formula icon.
        toolTip.Show(Languages.ToolTip_ExpressionBuilder, this.viewCalculateCondition);
    }

    #endregion

    /// <summary>
    /// percent width list của bảng chỉ định cột key và bảng chỉ định cột tập kết
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void panelComplement_SizeChanged(object sender, EventArgs e)
    {
        // Skipped while minimized. Both lists get all four column widths from panelComplement's
        // width: half of it minus half of 35 scaled pixels. Example: width 600 and an unscaled 35
        // give 300 - 17 = 283 with integer division. Nothing is set until the key field list has
        // columns.
        if (this.WindowState == FormWindowState.Maximized || this.WindowState == FormWindowState.Normal)
        {
            if (this._miveNorTableGroup != null && this._miveNorTableGroup.Columnlist != null && this._miveNorTableGroup.Columnlist.Count > 0)
            {
                _miveNorTableGroup.ColumnFirstWidth = panelComplement.Width / 2 - FunctionUtils.GetPixel(35, this, true) / 2;
                _miveNorTableGroup.ColumnSecondWidth = panelComplement.Width / 2 - FunctionUtils.GetPixel(35, this, true) / 2;
                _miveNorTableSubtotalField.ColumnFirstWidth = panelComplement.Width / 2 - FunctionUtils.GetPixel(35, this, true) / 2;
                _miveNorTableSubtotalField.ColumnSecondWidth = panelComplement.Width / 2 - FunctionUtils.GetPixel(35, this, true) / 2;
            }
        }
    }

    private void ComplementForm_SizeChanged(object sender, EventArgs e)
    {
        // The window state is brought in line with the owner through SetWindowState, and only when
        // an owner is set.
        if (this.Owner != null)
        {
            this.SetWindowState(this.Owner);
        }
    }

    /// <summary>
    /// Wired to the file selector's Load event in the designer; the empty body means loading the
    /// selector does nothing more.
    /// </summary>
    private void mivenorFileSelect_Load(object sender, EventArgs e)
    {

    }
}

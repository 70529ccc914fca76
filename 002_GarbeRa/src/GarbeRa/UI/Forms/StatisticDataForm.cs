/*
 * Lets the user set up and run an aging statistic over the loaded table: which date field to age,
 * the cut-off date, the interval list, the subtotal and group-by columns, a filter condition, and
 * whether results go to the screen or to a new table file. The load handler builds two embedded
 * column pickers from the table's schemas and, when CommandOptions is given, fills every input
 * from it. The confirm handler validates the inputs, packs them into an AgeModel and hands it to
 * the statistic service with the progress bar's callback. The second half keeps a free-typed
 * "yyyy/MM/dd" text box and the DateTimePicker in step: keystrokes, clicks, arrow keys and leaving
 * the box all pass through the same formatting and clamping helpers.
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

namespace GarbeRa.UI.Forms;

public partial class StatisticDataForm : Form
{
    /// <summary>
    /// Length of a full "yyyy/MM/dd" text; it is both the text box's MaxLength and the length at
    /// which TextChanged reformats the date.
    /// </summary>
    private const int MAX_LENGTH_DEFAULT = 10;

    private readonly ITableService _tableService = ServiceProvider.GetService<ITableService>();

    private Table _tableData;
    /// <summary>
    /// Stays true while closing should ask the user to confirm; code paths that close the form on
    /// purpose set it to false first, because Close() from code also arrives in FormClosing as
    /// CloseReason.UserClosing.
    /// </summary>
    private bool _isCloseByUser = true;

    /// <summary>
    /// Every schema column in Index order; the subtotal and group-by lists are filtered from it in
    /// the load handler.
    /// </summary>
    private List<TableColumnInfo> _columnList = new List<TableColumnInfo>();
    private List<TableColumnInfo> _subtotalList = new List<TableColumnInfo>();
    private List<TableColumnInfo> _groupByList = new List<TableColumnInfo>();

    /// <summary>
    /// Both pickers are replaced with configured instances in the load handler; these initial
    /// instances keep the fields non-null before that runs.
    /// </summary>
    private MIVENORTableInfoButton _miveNorTableSubtotal = new MIVENORTableInfoButton();
    private MIVENORTableOneKey _miveNorTableGroupBy = new MIVENORTableOneKey();

    /// <summary>
    /// One-item list with the ALLFIELDS name, sent as the subtotal fields instead of a column list
    /// when every subtotal column is selected in order (see IsAllFields).
    /// </summary>
    private readonly List<TableColumnInfo> _allField = new List<TableColumnInfo>
    {
        new TableColumnInfo
        {
            FieldName = "ALLFIELDS" 
        }
    };

    private InitializeProgressBar progressBar = new();

    public CommandOptionsAgeModel CommandOptions { get; set; }

    public Action DisableButtonEvent { get; set; }

    public Table TableObj
    {
        get
        {
            return _tableData;
        }
        set
        {
            _tableData = value;
            // Keeps the path in step with the table; a null table gives an empty path rather than
            // null.
            _tablePath = value?.FileFullPath ?? string.Empty;
        }
    }

    private string _tablePath { get; set; }

    public string FilterConditon { get; set; }

    public StatisticDataForm()
    {
        InitializeComponent();
        // Undocks both panels so they keep the size and position set in the designer.
        panel1.Dock = DockStyle.None;
        panel2.Dock = DockStyle.None;
        // KeyPreview lets Form_KeyDown see the slash and arrow keys before the focused date text
        // box does.
        KeyPreview = true;
        KeyDown += Form_KeyDown;
        // Wires the date text box handlers here, before Load, so that setting baseDate.Value
        // during Load already updates the text through ValueChanged.
        InitializeBaseDate();
        this.AddCloseWhenPressESC();
    }

    #region Event handler

    /// <summary>
    /// Fills the form from _tableData and, when present, from CommandOptions; with no table it
    /// shows an error and closes without the confirm prompt.
    /// </summary>
    private async void StatisticDataForm_Load(object sender, EventArgs e)
    {
        progressBar.SetProgressBar(this);
        this.lblHelp.Visible = false;
        this.mivenorStatisticType.Enabled = false;
        // Shows the table name derived from _tablePath, which the TableObj setter fills.
        this.lblTableName.Text = FunctionUtils.GetDisplayTableName(this._tablePath, this.lblTableName, false);
        var readingPath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");

        if (_tableData == null)
        {
            MessageUtil.ShowErrorMessage(string.Format(Properties.Languages._020020_024, Path.GetFileNameWithoutExtension(this._tablePath)));
            _isCloseByUser = false;
            this.Close();
            // DisableButtonEvent is only called when the form was not opened from a command, so it
            // must be set by the caller in that case.
            if (CommandOptions == null)
            {
                this.DisableButtonEvent();
            }
            return;
        }

        // Copies each schema column in Index order, turning the stored type into the script data
        // type letter that the later filters test.
        this._columnList = _tableData.Schemas.OrderBy(key => key.Index).Select(s => new TableColumnInfo()
        {
            FieldName = s.DisplayName,
            DataType = FunctionUtils.ConvertDataType(s.Type),
            Format = s.DisplayFormat,
            Index = s.Index,
        }).ToList();

        // Only category "D" columns whose display format is in the year-month-day list and not in
        // the truncated-year list become choices for the date to age.
        var listdateStr = _tableData.Schemas.Where(x => x.Category == "D" && AppConstant.ListFormat_Y_M_D.Contains(x.DisplayFormat) && !AppConstant.ListFormatTruncatedY.Contains(x.DisplayFormat)).OrderBy(s => s.Index).Select(col => col.DisplayName).ToList();
        fieldDateTarget.DataSource = listdateStr;
        // Starts with no date field selected; the command branch may select one later.
        this.fieldDateTarget.SelectedIndex = -1;

        // Field au basedate
        var aboutDate = _tableData.Schemas.OrderBy(key => key.Index).Select(s => new OptionsCombobox()
        {
            Value = s.DisplayName,
            Display = s.DisplayName + " : " + FunctionUtils.ConvertDataType(s.Type),
        }).ToList();


        // Thành phần ① Colonne de sous-totaux
        this._subtotalList = this._columnList.Where(s => s.DataType.Contains(DataTypeToScriptInBackend.N.ToString()) || s.DataType.Contains(DataTypeToScriptInBackend.D.ToString())).ToList();

        // Subtotal picker, filled only with N and D typed columns and given the command options so
        // it can preselect them.
        this._miveNorTableSubtotal = new MIVENORTableInfoButton()
        {
            TableName = _tableData.Name,
            Columnlist = _subtotalList,
            LabelName = Properties.Languages.Common_SubtotalField,
            CommandAgeOptions = CommandOptions,
            Dock = DockStyle.Fill,
            FeatureForm = "Age"
        };

        this.tableSubtotalPnl.Controls.Add(_miveNorTableSubtotal);
        _miveNorTableSubtotal.ColumnFirstWidth = _miveNorTableSubtotal.ColumnFirstWidth;
        _miveNorTableSubtotal.ColumnSecondWidth = _miveNorTableSubtotal.ColumnSecondWidth;
        // Both picker events lead to the same check that enables the statistic type only while at
        // least one subtotal column is selected.
        _miveNorTableSubtotal.CellMouseDownEvent += TableInfoButtonForm_CellMouseDownEvent;
        _miveNorTableSubtotal.CbxAllClickEvent += TableInfoButtonForm_CbxAllClickEvent;

        // Thành phần ② Liste d'union des champs
        // LIST Items to load
        this._groupByList = this._columnList.Where(s => s.DataType.Contains(DataTypeToScriptInBackend.C.ToString())).ToList(); //category = C

        var indexDefault = -1;
        if (CommandOptions != null)
        {
            // The index counts only "C"-type schema columns, taken in index order like the
            // group-by list.
            indexDefault = _tableData.Schemas.Where(s => FunctionUtils.ConvertDataType(s.Type) == DataTypeToScriptInBackend.C.ToString()).OrderBy(key => key.Index).ToList().FindIndex(x => x.DisplayName == CommandOptions.FieldGroupBy);
        }

        // IndexSelected is -1 unless a command names a group-by field that is found in the C typed
        // columns.
        this._miveNorTableGroupBy = new MIVENORTableOneKey()
        {
            IndexSelected = indexDefault,
            TableName = this._tableData.Name,
            Columnlist = this._groupByList,
            LabelName = Properties.Languages.Common_FieldToGroupBy,
            Dock = DockStyle.Fill
        };
        this.tableFieldGroupByPnl.Controls.Add(this._miveNorTableGroupBy);

        // Thành Phần Common export file
        this.mivenorOutputType.OutputType_Click += GetOutPut;

        // LOAD DATA FROM COMMAND
        if (CommandOptions != null)
        {
            // Restores the subtotal columns named in the command options.
            _miveNorTableSubtotal.LoadFieldSubtotalFieldAge();

            // Strips square brackets from the command's first field before searching, so
            // "[OrderDate]" matches "OrderDate"; a name not in the date list yields -1 and leaves
            // nothing selected.
            this.fieldDateTarget.SelectedIndex = listdateStr.IndexOf(CommandOptions.OnField.FirstOrDefault().Replace("[", "").Replace("]", ""));

            // Date
            if (DateTime.TryParse(CommandOptions.CutOffDay ?? "", out DateTime dateResult))
            {
                // Setting the picker fires DateTimePicker_ValueChanged, which copies the date into
                // the text box.
                this.baseDate.Value = dateResult;
            }
            else
            {
                this.baseDate.Value = DateTime.Now;
            }

            // Interval
            this.mivenorTextInterval.Value = string.Join(",", this.CommandOptions.Interval);

            // Statistic type
            this.mivenorStatisticType.Type = CommandOptions.Statistics ? StatisticType.INCLUDE : StatisticType.ENCLUDE;

            // OutPut
            this.mivenorOutputType.Type = CommandOptions.ToScreen ? OutputType.SCREEN : OutputType.TABLE;

            // Condition
            this.mivenorTxtCondition.Value = CommandOptions.FilterCondition;

            // Makes the stored output path relative to the project's table folder:
            // ".../04_table/sub/out.hdf5" becomes "sub/out.hdf5"; the +1 skips the separator after
            // the folder name, and a path without that folder is kept whole.
            var filePath = CommandOptions.TableObject != null ? CommandOptions.TableObject.FileFullPath : string.Empty;
            var indexS = filePath.IndexOf("04_table");
            var tablePath = indexS == -1 ? filePath : filePath.Substring(indexS + "04_table".Length + 1);
            this.mivenorFileSelect.FilePath = tablePath;

            // Same rule as the picker events: with no subtotal column the statistic type is forced
            // to INCLUDE and locked.
            if (!_miveNorTableSubtotal.GetSelectedColumn().Any())
            {
                this.mivenorStatisticType.Type = StatisticType.INCLUDE;
                this.mivenorStatisticType.Enabled = false;
            }
            else
            {
                this.mivenorStatisticType.Enabled = true;
            }
        }
        else
        {
            // Default interval list when no command options are given.
            this.mivenorTextInterval.Value = "0,30,60,90,120,10000";
        }

        // Runs after the command branch, so a FilterConditon set by the caller replaces the
        // command's filter condition.
        if (!string.IsNullOrEmpty(this.FilterConditon))
        {
            this.mivenorTxtCondition.Value = this.FilterConditon;
        }

        // Reaches into the group-by picker by child control names to hide its first grid column
        // and split the panel width between the other two.
        if (this._miveNorTableGroupBy.Controls["panel2"] is Panel panle)
        {
            if (panle.Controls["mivenorTableInfo"] is MIVENORTableInfo control)
            {
                control.Columns[0].Visible = false;
                control.Columns[1].Width = this.tableFieldGroupByPnl.Width / 2 - FunctionUtils.GetPixel(2, this) / 2;
                control.Columns[2].Width = this.tableFieldGroupByPnl.Width / 2 - FunctionUtils.GetPixel(2, this) / 2;
                control.Columns[1].HeaderText = Properties.Languages.Common_FieldNameSpace;
            }
        }

        var dateTime = this.baseDate.Value;
        // Copies the picker's date into the text box here as well, since ValueChanged does not
        // fire when Load leaves the date unchanged.
        this.txtBaseDate.Text = dateTime.ToString("yyyy/MM/dd");
    }

    /// <summary>
    /// File selection is enabled only for table output; screen output needs no file.
    /// </summary>
    private void GetOutPut()
    {
        if (this.mivenorOutputType.Type == OutputType.SCREEN)
        {
            this.mivenorFileSelect.Enabled = false;
        }
        else
        {
            this.mivenorFileSelect.Enabled = true;
        }
    }

    private void BtnCancel_Click(object sender, EventArgs e)
    {
        this.Close();
    }

    /// <summary>
    /// Opens the formula editor for filter use on the current condition and copies the edited
    /// formula back only when the editor returns OK.
    /// </summary>
    private void ViewCalculateCondition_Click(object sender, EventArgs e)
    {
        var calculateForm = new CalculateForm()
        {
            Formula = this.mivenorTxtCondition.Value,
            TableParam = this._tableData,
            ValidateForFilter = true,
        };
        var result = calculateForm.ShowDialog(this);
        if (result == DialogResult.OK)
        {
            this.mivenorTxtCondition.Value = calculateForm.Formula;
        }
    }

    /// <summary>
    /// True when the selected indexes are exactly 0..count-1 in order. With count 3, [0,1,2] gives
    /// true while [0,2] or [1,0,2] give false; an empty list with count 0 also gives true.
    /// </summary>
    private bool IsAllFields(List<int> column, int count)
    {
        bool result;
        if (column.Count != count)
        {
            result = false;
        }
        else
        {
            result = true;
            for (var i = 0; i < count; i++)
            {
                if (column[i] != i)
                {
                    result = false;
                    break;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Checks run in order and the first failure returns its message; on success the message is
    /// empty. The name checks also run for screen output, where an empty path passes them.
    /// </summary>
    private (bool, string) ValidateUserInput()
    {
        if (this.mivenorOutputType.Type == OutputType.TABLE && string.IsNullOrEmpty(this.mivenorFileSelect.FilePath.Trim()))
        {
            return (false, Properties.Languages._999_999_989);
        }

        if (Path.GetFileNameWithoutExtension(this.mivenorFileSelect.FilePath.Trim()).Contains("..") == true)
        {
            return (false, string.Format(Properties.Languages._020020_020, "."));
        }

        // File names longer than 69 characters, without extension, are rejected.
        if (Path.GetFileNameWithoutExtension(this.mivenorFileSelect.FilePath.Trim()).Length > 69)
        {
            return (false, string.Format(Properties.Languages._020020_021, Path.GetFileNameWithoutExtension(this.mivenorFileSelect.FilePath.Trim())));
        }

        // The output name may not equal the source table's name, compared without folder or
        // extension.
        if (Path.GetFileNameWithoutExtension(this._tablePath).Equals(Path.GetFileNameWithoutExtension(this.mivenorFileSelect.FilePath)) == true)
        {
            return (false, Properties.Languages._02005_013);
        }

        if (this.mivenorFileSelect.FilePath.Trim().EndsWith("/"))
        {
            return (false, string.Format(Properties.Languages._020020_020, "/"));
        }

        if (this.mivenorFileSelect.FilePath.Trim().EndsWith("\\"))
        {
            return (false, string.Format(Properties.Languages._020020_020, "\\"));
        }

        return (true, string.Empty);
    }

    /// <summary>
    /// Validates, builds the AgeModel, checks the filter formula, runs the statistic and then
    /// closes the form without the confirm prompt; service errors are turned into messages and the
    /// form stays open.
    /// </summary>
    private async void BtnConfirm_Click(object sender, EventArgs e)
    {
        try
        {
            if (!ValidateUserInput().Item1)
            {
                MessageUtil.ShowErrorMessage(ValidateUserInput().Item2);
                return;
            }
            this.ShowLoading(true);
            var ageService = ServiceProvider.GetService<IStatisticDataService>();
            const string extention = ".hdf5";
            // Appends ".hdf5" unless the file name already contains it: "out" becomes "out.hdf5"
            // and "out.hdf5" is kept.
            var outputFile = Path.GetFileName(this.mivenorFileSelect.FilePath).Contains(extention) ? this.mivenorFileSelect.FilePath : this.mivenorFileSelect.FilePath + extention;

            if (this.mivenorOutputType.Type == OutputType.TABLE)
            {
                // Only table output creates a file, so only then is its name checked as a field
                // name.
                ServiceProvider.GetService<ITableService>().CheckInvalidFieldName(new List<string> { Path.GetFileNameWithoutExtension(outputFile) });
            }

            var model = new AgeModel
            {
                TablePath = _tablePath,
                TimeCompare = fieldDateTarget.Text,
                // Mono's DateTimePicker gives no Text for a Custom format without CustomFormat;
                // Windows shows the date in the short date pattern.
                Timeline = string.IsNullOrEmpty(this.baseDate.Text) ? this.baseDate.Value.ToShortDateString() : this.baseDate.Text,
                Interval = this.mivenorTextInterval.Value.Trim(),
                IfStatement = this.mivenorTxtCondition.Value.Trim(),
                SubtotalFields = IsAllFields(this._miveNorTableSubtotal.GetSelectedIndex(), this._subtotalList.Count) ? this._allField : this._miveNorTableSubtotal.GetSelectedColumn(),
                GroupByFields = this._miveNorTableGroupBy.GetSelectedItem()?.FieldName,
                OutputTablePath = outputFile,
                OutputType = this.mivenorOutputType.Type,
                StatisticType = this.mivenorStatisticType.Type,
            };

            var readingPath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
            // A relative table path is placed under the project's table folder; a path already
            // inside it is kept.
            model.TablePath = model.TablePath.StartsWith(readingPath) ? model.TablePath : Path.Combine(readingPath, model.TablePath);

            // Validation
            FunctionUtils.ResetReferenceInfoByTableModel(_tableData, null);
            // The condition is validated against the table before the statistic runs, and a
            // failure surfaces as a ServiceException handled below.
            if (!string.IsNullOrEmpty(model.IfStatement))
            {
                await ServiceProvider.GetService<IScriptService>().ValidateFormulaCondition(new ReqValidateFormula
                {
                    Table = _tableData,
                    IfStmt = model.IfStatement,
                });
            }

            // The progress bar's callback is passed so the service can report progress while it
            // runs.
            await ageService.ExecuteAge(model, progressBar.CallbackExecute);
            
            // Cleared so the following Close skips the confirm prompt.
            _isCloseByUser = false;
            this.Close();
        }
        catch (ServiceException se)
        {
            this.HideLoading();
            // Two error codes only hide the loading view; a few others map to fixed localized
            // messages, validation errors use the form display, and the rest show the exception's
            // message.
            if (se.ErrorCode != "999999999999" && se.ErrorCode != "020020-045")
            {
                if (se.ErrorCode == "045005-005")
                {
                    MessageUtil.ShowErrorMessage(Properties.Languages._045005_005);
                }
                else if (se.IsForValidate())
                {
                    se.ShowFormValidate();
                }
                else if (se.ErrorCode == "020020-019")
                {
                    MessageUtil.ShowErrorMessage(Properties.Languages._020020_019);
                }
                else if (se.ErrorCode == "020020-026")
                {
                    MessageUtil.ShowErrorMessage(Properties.Languages._020020_026);
                }
                else if (se.ErrorCode == "020020-238")
                {
                    MessageUtil.ShowErrorMessage(Properties.Languages._020020_238);
                }
                else
                {
                    MessageUtil.ShowErrorMessage(se.GetMessage()); }
            }
        }
        catch (Exception ex)
        {
            if (ex.InnerException?.Source != "System.Net.Sockets")
            {
                this.HideLoading();
                throw;
            }
        }
    }

    /// <summary>
    /// User-originated closes ask for confirmation and are cancelled on No; closes flagged by code
    /// go through without asking.
    /// </summary>
    private void StatisticDataForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        if (e.CloseReason == CloseReason.UserClosing)
        {
            if (this._isCloseByUser == true)
            {
                e.Cancel = MessageUtil.ShowConfirmMessage(Properties.Languages._999_999_999, "GARBERA") == DialogResult.No;
            }
            else
            {
                e.Cancel = false;
            }
        }
    }

    private void lblHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo { UseShellExecute = true, FileName = "https://manage-staging.garbera.example/" });
    }

    private void viewCalculateCondition_MouseHover(object sender, EventArgs e)
    {
        this.toolTip.Show(Properties.Languages.ToolTip_ExpressionBuilder, viewCalculateCondition);
    }

    /// <summary>
    /// Splits the subtotal grid's two columns evenly after resizing, once the picker holds columns;
    /// the designer wires this to both the form and the layout panel.
    /// </summary>
    private void StatisticDataForm_SizeChanged(object sender, EventArgs e)
    {
        if (this.WindowState == FormWindowState.Maximized || this.WindowState == FormWindowState.Normal)
        {
            if (_miveNorTableSubtotal != null && _miveNorTableSubtotal.Columnlist != null && _miveNorTableSubtotal.Columnlist.Count > 0)
            {
                _miveNorTableSubtotal.ColumnFirstWidth = tableSubtotalPnl.Width / 2 - FunctionUtils.GetPixel(35, this) / 2;
                _miveNorTableSubtotal.ColumnSecondWidth = tableSubtotalPnl.Width / 2 - FunctionUtils.GetPixel(35, this) / 2;
            }
        }

        if (this.Owner != null)
        {
            this.SetWindowState(this.Owner);
        }
    }

    /// <summary>
    /// Re-evaluates the statistic type after each grid click: no selected subtotal column forces
    /// INCLUDE and disables the choice, otherwise it is enabled.
    /// </summary>
    private void TableInfoButtonForm_CellMouseDownEvent(object sender, DataGridViewCellMouseEventArgs e)
    {
        if (sender == null || e == null)
        {
            return;
        }

        if (!this._miveNorTableSubtotal.GetSelectedColumn().Any())
        {
            this.mivenorStatisticType.Type = StatisticType.INCLUDE;
            this.mivenorStatisticType.Enabled = false;
        }
        else
        {
            this.mivenorStatisticType.Enabled = true;
        }
    }

    private void TableInfoButtonForm_CbxAllClickEvent(object sender, EventArgs e)
    {
        if (sender == null || e == null)
        {
            return;
        }

        if (!this._miveNorTableSubtotal.GetSelectedColumn().Any())
        {
            this.mivenorStatisticType.Type = StatisticType.INCLUDE;
            this.mivenorStatisticType.Enabled = false;
        }
        else
        {
            this.mivenorStatisticType.Enabled = true;
        }
    }

    #endregion



    #region Logic py

    /// <summary>
    /// Links the picker and the text box and caps the text at the ten characters of "yyyy/MM/dd".
    /// </summary>
    private void InitializeBaseDate()
    {
        this.baseDate.ValueChanged += DateTimePicker_ValueChanged;
        this.txtBaseDate.MaxLength = MAX_LENGTH_DEFAULT;
        this.txtBaseDate.KeyPress += TxtBoxBaseDate_KeyPress;
        this.txtBaseDate.MouseDown += TxtBoxBaseDate_MouseDown;
        this.txtBaseDate.TextChanged += TxtBoxBaseDate_TextChanged;
        this.txtBaseDate.Leave += TxtBoxBaseDate_Leave;
    }

    #region Event handler
    private void DateTimePicker_ValueChanged(object sender, EventArgs e)
    {
        var selectedDate = this.baseDate.Value;
        this.txtBaseDate.Text = selectedDate.ToString("yyyy/MM/dd");
    }

    /// <summary>
    /// Accepts control keys and digits only and inserts the slashes itself. Typing "3" with
    /// "2024/0" and the caret at 6 gives raw "202403", text "2024/03" and caret 7.
    /// </summary>
    private void TxtBoxBaseDate_KeyPress(object sender, KeyPressEventArgs e)
    {
        if (char.IsControl(e.KeyChar))
        {
            return;
        }

        if (!char.IsDigit(e.KeyChar))
        {
            e.Handled = true;
            return;
        }

        var currentSelectionStart = this.txtBaseDate.SelectionStart;

        // With a selection the digit simply replaces it, without regrouping the slashes.
        if (!string.IsNullOrEmpty(this.txtBaseDate.SelectedText))
        {
            // Replace the selected text
            var currentText = this.txtBaseDate.Text;
            var selectionLength = this.txtBaseDate.SelectionLength;
            this.txtBaseDate.Text = currentText.Remove(currentSelectionStart, selectionLength).Insert(currentSelectionStart, e.KeyChar.ToString());
            currentSelectionStart += 1;
            this.txtBaseDate.SelectionStart = currentSelectionStart;
            e.Handled = true;
        }
        else
        {
            var rawText = this.txtBaseDate.Text.Replace("/", "");
            // Eight digits fill "yyyyMMdd"; further digits are dropped.
            if (rawText.Length >= 8)
            {
                e.Handled = true;
                return;
            }

            var rawPos = GetRawPosition(currentSelectionStart, this.txtBaseDate.Text);
            rawText = rawText.Insert(rawPos, e.KeyChar.ToString());
            var formattedText = FormatDate(rawText);
            e.Handled = true;
            this.txtBaseDate.Text = formattedText;

            var newRawPos = rawPos + 1;
            var newDisplayPos = GetFormattedPosition(newRawPos);
            this.txtBaseDate.SelectionStart = newDisplayPos;
        }
    }

    /// <summary>
    /// A click inside the year, month or day selects that whole part, so typing or Up/Down acts on
    /// it; a click on a slash leaves the selection as it is.
    /// </summary>
    private void TxtBoxBaseDate_MouseDown(object sender, MouseEventArgs e)
    {
        var charIndex = this.txtBaseDate.GetCharIndexFromPosition(e.Location);

        // Auto điều chỉnh : bao toán phần năm
        if (charIndex <= 3)
        {
            this.txtBaseDate.SelectionStart = 0;
            this.txtBaseDate.SelectionLength = 4;
        }

        // Auto điều chỉnh : bao toán phần tháng
        else if (charIndex >= 5 && charIndex <= 6)
        {
            this.txtBaseDate.SelectionStart = 5;
            this.txtBaseDate.SelectionLength = 2;
        }
        else if (charIndex >= 8 && charIndex <= 9)
        {
            this.txtBaseDate.SelectionStart = 8;
            this.txtBaseDate.SelectionLength = 2;
        }
    }

    private void Form_KeyDown(object sender, KeyEventArgs e)
    {
        if (this.txtBaseDate.Focused)
        {
            // Key value 191 is the main keyboard slash key (Keys.OemQuestion), with Divide for the
            // numeric pad; both complete the current group, so "2024" becomes "2024/" and six
            // digits "202403" become "2024/03/".
            if (e.KeyValue == 191 || e.KeyCode == Keys.Divide)
            {
                e.SuppressKeyPress = true;
                string digitsOnly = this.txtBaseDate.Text.Replace("/", "");
                var n = digitsOnly.Length;
                if (n == 4)
                {
                    this.txtBaseDate.Text = digitsOnly.Insert(4, "/");
                }
                else if (n == 6)
                {
                    this.txtBaseDate.Text = digitsOnly.Insert(4, "/").Insert(7, "/");
                }

                this.txtBaseDate.SelectionStart = this.txtBaseDate.Text.Length;
                return;
            }
        }

        // Up and Down change only a whole selected part; setting Text resets the selection, so
        // start and length are restored after it.
        if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
        {
            if (!string.IsNullOrEmpty(this.txtBaseDate.SelectedText))
            {
                var selectionStart = this.txtBaseDate.SelectionStart;
                var selectionLength = this.txtBaseDate.SelectionLength;

                this.txtBaseDate.Text = IncrementPart(this.txtBaseDate.Text, selectionStart, selectionLength, e.KeyCode == Keys.Up);
                this.txtBaseDate.SelectionStart = selectionStart;
                this.txtBaseDate.SelectionLength = selectionLength;
                e.SuppressKeyPress = true;
            }
        }
    }

    /// <summary>
    /// Only a full ten-character date with a slash is normalized while typing, so partial input is
    /// not clamped mid-entry; a day raised to 30 in February is clamped here right after
    /// IncrementPart writes it.
    /// </summary>
    private void TxtBoxBaseDate_TextChanged(object sender, EventArgs e)
    {
        var currentText = this.txtBaseDate.Text.ToString();
        if (string.IsNullOrEmpty(currentText))
        {
            return;
        }

        if (currentText.Length == MAX_LENGTH_DEFAULT && currentText.Contains('/'))
        {
            this.FormatDate();
        }
    }

    private void TxtBoxBaseDate_Leave(object sender, EventArgs e)
    {
        this.FormatDate();
    }
    #endregion

    /// <summary>
    /// Normalizes the text box and copies the result into the picker. "2024/" has an empty month,
    /// so the current month and day "01" are used; "2023/02/31" becomes "2023/02/28"; text without
    /// a slash is replaced by today.
    /// </summary>
    private void FormatDate()
    {
        var currentText = this.txtBaseDate.Text.Trim();
        if (!string.IsNullOrEmpty(currentText) && currentText.Contains('/'))
        {
            var year = string.Empty;
            var month = string.Empty;
            var day = string.Empty;
            var parts = currentText.Split('/');
            if (parts.Length >= 2)
            {
                year = parts[0];
                month = parts[1];
                day = parts.Length >= 3 ? parts[2] : "01";
            }
            else
            {
                var now = DateTime.Now;
                year = now.Year.ToString();
                month = now.Month.ToString();
                day = now.Day.ToString();
            }

            var dateValid = GetDate(year, month, day);

            var correctedDate = $"{dateValid.Year:D4}/{dateValid.Month:D2}/{dateValid.Day:D2}";
            this.txtBaseDate.Text = correctedDate;
            this.txtBaseDate.SelectionStart = this.txtBaseDate.Text.Length;
            try
            {
                // The picker rejects dates outside its MinDate and MaxDate, so such a date falls
                // back to now.
                this.baseDate.Value = new DateTime(dateValid.Year, dateValid.Month, dateValid.Day);
            }
            catch 
            {
                this.baseDate.Value = DateTime.Now;
            }
        }
        else
        {
            var now = DateTime.Now;
            this.txtBaseDate.Text = now.ToString("yyyy/MM/dd");
            this.baseDate.Value = now;
        }
    }

    /// <summary>
    /// Groups raw digits as yyyy/MM/dd as far as they go: "20240" gives "2024/0", "2024031" gives
    /// "2024/03/1".
    /// </summary>
    private static string FormatDate(string raw)
    {
        if (raw.Length <= 4)
        {
            return raw;
        }

        if (raw.Length <= 6)
        {
            return raw.Substring(0, 4) + "/" + raw.Substring(4);
        }

        return raw.Substring(0, 4) + "/" + raw.Substring(4, 2) + "/" + raw.Substring(6);
    }

    // Valeur de vérification
    private static (int Year, int Month, int Day) GetDate(string year, string month, string day)
    {
        var now = DateTime.Now;
        if (!int.TryParse(year, out var yearInt))
        {
            yearInt = now.Year;
        }

        if (!int.TryParse(month, out var monthInt))
        {
            monthInt = now.Month;
        }

        if (!int.TryParse(day, out var dayInt))
        {
            dayInt = now.Day;
        }

        monthInt = Math.Clamp(monthInt, 1, 12);
        yearInt = Math.Clamp(yearInt, 1, 9999);
        var maxDay = DateTime.DaysInMonth(yearInt, monthInt);
        if (dayInt > maxDay)
        {
            dayInt = maxDay;
        }
        else if (dayInt < 1)
        {
            dayInt = 1;
        }

        return (yearInt, monthInt, dayInt);
    }

    // Value Info
    private static int GetRawPosition(int selectionStart, string textWithSlashes)
    {
        var rawCount = 0;
        for (var i = 0; i < selectionStart && i < textWithSlashes.Length; i++)
        {
            if (textWithSlashes[i] != '/')
            {
                rawCount++;
            }
        }

        return rawCount;
    }

    // Value Info
    private static int GetFormattedPosition(int rawPos)
    {
        if (rawPos <= 4)
        {
            return rawPos;
        }

        if (rawPos <= 6)
        {
            return rawPos + 1;
        }

        return rawPos + 2;
    }

    /// <summary>
    /// Steps the selected part only when it is exactly the year (0,4), month (5,2) or day (8,2) and
    /// holds a number; any other selection returns the text unchanged.
    /// </summary>
    private static string IncrementPart(string text, int selStart, int selLength, bool isUp)
    {
        var substring = text.Substring(selStart, selLength);
        if (!int.TryParse(substring, out int parsedValue))
        {
            return text;
        }

        string newSubstring;
        
        if (isUp)
        {
            if (selStart == 0 && selLength == 4)
            {
                if (parsedValue >= 9999)
                {
                    parsedValue = 9999;
                }
                else
                {
                    parsedValue++;
                }

                newSubstring = parsedValue.ToString();
            }
            else if (selStart == 5 && selLength == 2)
            {
                // Month Up wraps from 12 to 01 without changing the year, so "2024/12/15" becomes
                // "2024/01/15".
                if (parsedValue >= 12)
                {
                    parsedValue = 1;
                }
                else
                {
                    parsedValue++;
                }

                newSubstring = parsedValue.ToString("D2");
            }
            else if (selStart == 8 && selLength == 2)
            {
                // Day Up wraps after 31 whatever the month; TextChanged then clamps a day the
                // month does not have.
                if (parsedValue >= 31)
                {
                    parsedValue = 1;
                }
                else
                {
                    parsedValue++;
                }

                newSubstring = parsedValue.ToString("D2");
            }
            else
            {
                return text;
            }
        }
        else
        {
            if (selStart == 0 && selLength == 4)
            {
                // Down stops at 1 for every part instead of wrapping.
                if (parsedValue > 1)
                {
                    parsedValue--;
                }

                newSubstring = parsedValue.ToString();
            }
            else if (selStart == 5 && selLength == 2)
            {
                if (parsedValue > 1)
                {
                    parsedValue--;
                }

                newSubstring = parsedValue.ToString("D2");
            }
            else if (selStart == 8 && selLength == 2)
            {
                if (parsedValue > 1)
                {
                    parsedValue--;
                }

                newSubstring = parsedValue.ToString("D2");
            }
            else
            {
                return text;
            }
        }

        // Rebuilds the text around the replaced part, keeping everything before and after the
        // selection.
        return text.Substring(0, selStart) + newSubstring + text.Substring(selStart + selLength);
    }

    #endregion
}

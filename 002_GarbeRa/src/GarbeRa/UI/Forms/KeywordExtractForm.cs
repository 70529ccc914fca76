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
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.Forms;

/// <summary>
/// Keyword extract: the key fields are searched for a keyword (a text, or the value of a field)
/// and the matching records go to a new table, with the other fields chosen like complement.
/// </summary>
public partial class KeywordExtractForm : Form
{
    private Table _tableData;
    private bool _isCloseByUser = true;
    private MIVENORTableInfoButton _miveNorTableGroup = new MIVENORTableInfoButton();
    private MIVENORTableInfoButton _miveNorTableOther = new MIVENORTableInfoButton();
    private List<TableColumnInfo> _columnList = new List<TableColumnInfo>();
    private List<TableColumnInfo> _otherList = new List<TableColumnInfo>();
    private InitializeProgressBar progressBar = new InitializeProgressBar();
    public Action DisableButtonEvent { get; set; }

    public KeywordExtractForm()
    {
        InitializeComponent();
        this.Text = Languages.Keyword_extraction;
        rdKeywordField.Text = Languages.Radio_Field;
        this.AddCloseWhenPressESC();
    }

    public Table TableObj
    {
        get { return _tableData; }
        set
        {
            _tableData = value;
            // A null table leaves the path empty rather than null.
            _tablePath = value?.FileFullPath ?? string.Empty;
        }
    }

    private string? _tablePath { get; set; }

    /// <summary>
    /// Options of a logged KEYWORDEXTRACT command, used to fill the form again.
    /// </summary>
    public CommandOptionsKeywordExtractModel? CommandOptions { get; set; } = null;

    public string? FilterConditon { get; set; }

    private void KeywordExtractForm_Load(object sender, EventArgs e)
    {
        this.progressBar.SetProgressBar(this);
        Size windowSize = Screen.PrimaryScreen.WorkingArea.Size;
        // The form is maximized only when it is larger than the primary screen's working area in
        // either dimension.
        if (windowSize.Width < this.Width || windowSize.Height < this.Height)
        {
            this.WindowState = FormWindowState.Maximized;
        }
        this.lblTableName.Text = _tablePath.GetDisplayTableName(lblTableName);
        if (_tableData == null)
        {
            MessageUtil.ShowErrorMessage(string.Format(Languages._020020_024, Path.GetFileNameWithoutExtension(_tablePath)));
            // The flag is cleared before Close so that FormClosing does not ask for confirmation.
            _isCloseByUser = false;
            this.Close();
            if (CommandOptions == null)
            {
                DisableButtonEvent();
            }
            // Everything below needs the table.
            return;
        }
        // The list is ordered by schema Index. Index is kept on each entry so that
        // ToSchemaPositions can map picker positions back to schemas.
        _otherList = _tableData.Schemas.OrderBy(key => key.Index).Select(s => new TableColumnInfo
        {
            FieldName = s.DisplayName,
            DataType = FunctionUtils.ConvertDataType(s.Type, false),
            Format = s.DisplayFormat,
            Index = s.Index
        }).ToList();
        // The keyword is searched in character fields only, as the key fields of complement.
        _columnList = _otherList.Where(s => s.DataType.Contains(DataTypeToScriptInBackend.C.ToString())).ToList();

        _miveNorTableGroup = new MIVENORTableInfoButton
        {
            TableName = _tableData.Name,
            Columnlist = _columnList,
            FeatureForm = "KeywordExtract",
            LabelName = Languages.Common_KeywordExtractKeyField,
            CommandKeywordExtractOptions = this.CommandOptions,
            Dock = DockStyle.Fill,
        };
        panelKeyField.Controls.Add(_miveNorTableGroup);

        // The other-fields picker gets its own copy, so changes made through its list do not reach
        // _otherList, which ToSchemaPositions indexes into.
        _miveNorTableOther = new MIVENORTableInfoButton
        {
            TableName = _tableData.Name,
            Columnlist = new List<TableColumnInfo>(_otherList),
            FeatureForm = "KeywordExtract",
            LabelName = Languages.otherFieldKeywordExtract,
            CommandKeywordExtractOptions = this.CommandOptions,
            Dock = DockStyle.Fill,
        };
        panelOther.Controls.Add(_miveNorTableOther);

        cbxKeywordField.DataSource = _columnList.Select(s => s.FieldName).ToList();
        // Checking this raises CheckedChanged, which sets the starting enabled state of the text
        // box and the combo box.
        rdKeywordText.Checked = true;

        if (this.CommandOptions != null)
        {
            _miveNorTableGroup.LoadFieldKeywordExtractKeyField();
            _miveNorTableOther.LoadKeywordExtractFieldOtherField();
            if (CommandOptions.IsKeywordField)
            {
                rdKeywordField.Checked = true;
                // A logged field keyword is stored in brackets, as built for FieldOrTextKeyword.
                // "[Name]" becomes "Name" so that it matches an item of the combo box.
                cbxKeywordField.SelectedItem = (CommandOptions.KeywordSearch ?? string.Empty).Replace("[", "").Replace("]", "");
            }
            else
            {
                txtKeyword.Text = CommandOptions.KeywordSearch ?? string.Empty;
            }
            cbCaseSensitive.Checked = CommandOptions.CaseSensitive;
            var pathParsed = this.CommandOptions.TableObject != null ? this.CommandOptions.TableObject.FileFullPath : string.Empty;
            // The output path is shown relative to the 04_table folder: ".../04_table/out.hdf5"
            // becomes "out.hdf5", and the +1 skips the separator. A path without that folder is
            // shown in full.
            int index = pathParsed.IndexOf("04_table");
            mivenorFileSelect.FilePath = index == -1 ? pathParsed : pathParsed.Substring(index + "04_table".Length + 1);
            if (!string.IsNullOrEmpty(CommandOptions.FilterCondition))
            {
                mivenorTxtCondition.Value = CommandOptions.FilterCondition;
            }
        }
        // Assigned after the logged options, so a condition passed in by the caller overrides the
        // logged one.
        if (!string.IsNullOrEmpty(FilterConditon))
        {
            mivenorTxtCondition.Value = FilterConditon;
        }
    }

    private void RdKeyword_CheckedChanged(object sender, EventArgs e)
    {
        txtKeyword.Enabled = rdKeywordText.Checked;
        cbxKeywordField.Enabled = rdKeywordField.Checked;
    }

    private void ViewCalculateCondition_Click(object sender, EventArgs e)
    {
        var calculate = new CalculateForm { Formula = mivenorTxtCondition.Value, TableParam = _tableData, ValidateForFilter = true };
        if (calculate.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            this.mivenorTxtCondition.Value = calculate.Formula;
    }

    private void BtnCancel_Click(object sender, EventArgs e)
    {
        this.Close();
    }

    private (bool, string) ValidateUserInput()
    {
        if (string.IsNullOrEmpty(mivenorFileSelect.FilePath.Trim()))
        {
            return (false, Languages._999_999_989);
        }
        if (_miveNorTableGroup.GetSelectedColumn().Count == 0)
        {
            return (false, Languages.Warning_Message_Group_Keyword_Extract);
        }
        if (rdKeywordText.Checked ? string.IsNullOrEmpty(txtKeyword.Text) : cbxKeywordField.SelectedIndex < 0)
        {
            return (false, Languages.Requires_Entering_A_Search_Field);
        }
        // The checks compare the output file name without its extension. The comparison against
        // the source name is case-sensitive, and it also rejects an output in a different folder.
        if (Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim()).Contains(".."))
        {
            return (false, string.Format(Languages._020020_020, "."));
        }
        if (Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim()).Length > 69)
        {
            return (false, string.Format(Languages._020020_021, Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim())));
        }
        if (Path.GetFileNameWithoutExtension(_tablePath).Equals(Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath)))
        {
            return (false, Languages._02005_013);
        }
        // A trailing separator leaves no file name.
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
    /// Turns positions in a field list into positions in the table's schemas, which is what the
    /// service reads the field names from.
    /// </summary>
    private List<int> ToSchemaPositions(List<int> selectedIndex, List<TableColumnInfo> list)
    {
        var schemas = _tableData.Schemas.ToList();
        // Each position i in the list maps to the schema whose Index equals list[i].Index. For
        // example, with schema Indexes 2, 0, 1 and the list sorted as 0, 1, 2, position 0 maps to
        // schema position 1. An Index with no matching schema gives -1.
        return selectedIndex.Select(i => schemas.FindIndex(s => s.Index == list[i].Index)).ToList();
    }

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
            // ".hdf5" is appended unless the file name already contains it; "out" becomes
            // "out.hdf5".
            var outputPath = Path.GetFileName(mivenorFileSelect.FilePath).Contains(".hdf5") ? mivenorFileSelect.FilePath : mivenorFileSelect.FilePath + ".hdf5";
            IKeywordExtractService keywordExtractService = ServiceProvider.GetService<IKeywordExtractService>();
            var model = new KeywordExtractModel
            {
                KeywordExtractFields = ToSchemaPositions(_miveNorTableGroup.GetSelectedIndex(), _columnList),
                OtherFields = ToSchemaPositions(_miveNorTableOther.GetSelectedIndex(), _otherList),
                FieldOrTextKeyword = rdKeywordField.Checked ? "[" + cbxKeywordField.SelectedItem + "]" : "\"" + txtKeyword.Text + "\"",
                CaseSensitive = cbCaseSensitive.Checked ? 1 : 0,
                IfStatement = mivenorTxtCondition.Value.Trim(),
                TableObj = this._tableData,
                TablePath = this._tableData.FileFullPath,
                OutputTablePath = outputPath
            };
            var folderpath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
            // A relative output is placed in the 04_table folder beside the last project path. For
            // example, "out.hdf5" becomes "<project dir>/04_table/out.hdf5". A path already under
            // that folder is kept.
            model.OutputTablePath = model.OutputTablePath.StartsWith(folderpath) ? model.OutputTablePath : Path.Combine(folderpath, model.OutputTablePath);
            _tableData.ResetReferenceInfoByTableModel();

            if (!string.IsNullOrEmpty(model.IfStatement))
            {
                var scriptService = ServiceProvider.GetService<IScriptService>();
                // The condition is checked before the run. A failure arrives as an exception,
                // which is handled below.
                await scriptService.ValidateFormulaCondition(new ReqValidateFormula { Table = this._tableData, IfStmt = model.IfStatement });
            }
            var response = await keywordExtractService.ExecuteKeywordExtract(model, this.progressBar.CallbackExecute);
            // Without a result table the form stays open with the inputs kept.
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
            this.HideLoading();
            // These two error codes end quietly, with no message shown.
            if (ex.ErrorCode == "999999999999" || ex.ErrorCode == "020020-045") return;
            if (ex.IsForValidate()) { ex.ShowFormValidate(); return; }
            MessageUtil.ShowErrorMessage(ex.GetMessage());
        }
        catch (Exception ex)
        {
            this.HideLoading();
            // Socket errors show the inner message. Any other error is rethrown after the loading
            // view is hidden.
            if (ex.InnerException?.Source == "System.Net.Sockets") { MessageUtil.ShowErrorMessage(ex.InnerException.Message); return; }
            throw;
        }
    }

    private void KeywordExtractForm_FormClosing(object sender, FormClosingEventArgs e)
    {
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

    private void viewCalculateCondition_MouseHover(object sender, EventArgs e)
    {
        toolTip.Show(Languages.ToolTip_ExpressionBuilder, this.viewCalculateCondition);
    }

    private void KeywordExtractForm_SizeChanged(object sender, EventArgs e)
    {
        if (this.Owner != null)
        {
            this.SetWindowState(this.Owner);
        }
    }
}

/*
 * Defines a list box that paints its own items, and a dialog that sets up and runs a sequence
 * check on one loaded table. On load, the form builds column lists from the table schema and adds
 * a sortable column picker. When earlier command options are given, it also restores the error
 * limit, filter condition, output path and output type. Confirm validates the inputs in a fixed
 * order, builds a SequenceModel, checks any filter formula, then awaits the sequence service with
 * the progress callback before closing. The _isCloseByUser flag decides whether a close asks the
 * user to confirm.
 */
#nullable disable
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Forms;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.TalraRen.CustomControl;
using GarbeRa.UI.Utils;
using System.Text.RegularExpressions;
using TalraRen;

namespace Forms
{
    /// <summary>
    /// List box whose painting all goes through OnPaint, which hands each visible item to the
    /// DrawItem handlers.
    /// </summary>
    public class DoubleBufferedListBox : ListBox
    {
        public DoubleBufferedListBox()
        {
            // UserPaint with AllPaintingInWmPaint sends all drawing to OnPaint and skips the
            // separate background erase, while OptimizedDoubleBuffer draws off-screen and
            // ResizeRedraw repaints the whole control on resize.
            SetStyle(ControlStyles.OptimizedDoubleBuffer |
                          ControlStyles.ResizeRedraw |
                          ControlStyles.UserPaint |
                          ControlStyles.AllPaintingInWmPaint, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Background erase is off, so the clip area is filled with BackColor first; otherwise
            // old pixels would stay where no item is drawn.
            var GraphicsQueue = new Region(e.ClipRectangle);
            e.Graphics.FillRegion(new SolidBrush(BackColor), GraphicsQueue);
            if (Items.Count > 0)
            {
                // Only items whose rectangle meets the clip area are raised through OnDrawItem,
                // and only the item at SelectedIndex gets the Selected state.
                for (int i = 0; i < Items.Count; ++i)
                {
                    System.Drawing.Rectangle ItemRectangle = GetItemRectangle(i);
                    if (e.ClipRectangle.IntersectsWith(ItemRectangle))
                    {
                        DrawItemEventArgs ItemPaintEvent = new DrawItemEventArgs(e.Graphics, Font,
                            ItemRectangle, i,
                            (SelectedIndex == i ? DrawItemState.Selected : DrawItemState.Default),
                            ForeColor, BackColor);
                        OnDrawItem(ItemPaintEvent);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Sequence config form
    /// </summary>
    public class SequenceForm : Form
    {
        #region properties
        /// <summary>
        /// Set through TableObj, which also keeps _tablePath in step.
        /// </summary>
        private Table _tableData;
        public CommandOptionsSortModel CommandOptions { get; set; }
        public Action DisableButtonEvent { get; set; }
        public Table TableObj
        {
            get => _tableData;
            set
            {
                // A null table leaves _tablePath as an empty string, and Load then shows the
                // missing-table error.
                _tableData = value;
                _tablePath = value?.FileFullPath ?? string.Empty;
            }
        }
        private string _tablePath { get; set; }
        public string FilterConditon { get; set; }
        /// <summary>
        /// Stays true until the form closes itself after a missing table or a finished run, so
        /// those closes skip the confirmation prompt.
        /// </summary>
        private bool _isCloseByUser = true;
        private List<TableColumnInfoHasSort> _columnListHasSort = new List<TableColumnInfoHasSort>();
        private List<TableColumnInfo> _columnList = new List<TableColumnInfo>();
        /// <summary>
        /// Single pseudo-column sent instead of the picked columns when IsAllFieldsCheck finds
        /// every column picked, ascending and in schema order.
        /// </summary>
        private readonly List<TableColumnInfoHasSort> _allFieldHasSort = new()
        {
            new TableColumnInfoHasSort()
            {
                isDescending = false,
                FieldName = "ALLFIELDS",
            }
        };
        /// <summary>
        /// Table sorted
        /// </summary>
        private MIVENORTableInfoSort _miveNorTableSorted = new MIVENORTableInfoSort();
        private readonly ITableService _tableService = ServiceProvider.GetService<ITableService>();
        /// <summary>
        /// Attached to the form in Load, and its CallbackExecute is passed to the sequence service
        /// to report progress.
        /// </summary>
        private InitializeProgressBar progressBar = new();
        #endregion

        #region controls
        private System.ComponentModel.IContainer components;
        private Panel panel1;
        private Panel panel2;
        private Panel tableInfoPnl;
        private Label nameTableLbl;
        private Label TableNameLbl;
        private Button btnCancel;
        private Button btnConfirm;
        private MIVENORFileSelect mivenorFileSelect;
        private MIVENORTextBoxGroup mivenorTxtCondition;
        private ToolTip toolTip;
        private TextBox errorLimitTxt;
        private PictureBox viewCalculateCondition;
        private Label ConditionLbl;
        private Label ErrorLimitsLbl;
        private MIVENOROutputType mivenorOutputType;
        #endregion

        public SequenceForm()
        {
            InitializeComponent();
            this.AddCloseWhenPressESC();
        }



        #region event

        private async void SequenceForm_Load(object sender, EventArgs e)
        {
            progressBar.SetProgressBar(this);

            nameTableLbl.Text = FunctionUtils.GetDisplayTableName(_tablePath, nameTableLbl);

            _ = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
            // With no table, the form shows the error, clears the flag so no confirm appears, and
            // closes. DisableButtonEvent is called only when no command options were given, and it
            // must then be set, since it is invoked without a null check.
            if (_tableData == null)
            {
                MessageUtil.ShowErrorMessage(string.Format(Languages._020020_024, Path.GetFileNameWithoutExtension(_tablePath)));
                _isCloseByUser = false;
                Close();
                if (CommandOptions == null)
                {
                    DisableButtonEvent();
                }
                return;
            }

            // Both lists are ordered by schema Index, so position i in each is the same column;
            // the sortable list starts all ascending and feeds the picker.
            _columnListHasSort = _tableData.Schemas.OrderBy(key => key.Index).Select(s => new TableColumnInfoHasSort()
            {
                isDescending = false,
                FieldName = s.DisplayName,
                DataType = FunctionUtils.ConvertDataType(s.Type),
                Format = s.DisplayFormat
            }).ToList();

            // Only the Count of this list is used later, as the full column count for
            // IsAllFieldsCheck.
            _columnList = _tableData.Schemas.OrderBy(key => key.Index).Select(s => new TableColumnInfo()
            {
                FieldName = s.DisplayName,
                DataType = FunctionUtils.ConvertDataType(s.Type),
                Index = s.Index
            }).ToList();

            _miveNorTableSorted = new MIVENORTableInfoSort()
            {
                TableName = _tableData.Name,
                Columnlist = _columnListHasSort,
                LabelName = Languages.Common_FieldToCheckSequence,
                CommandOptions = CommandOptions,
                Dock = DockStyle.Fill,
                FeatureForm = "Sequence"
            };
            tableInfoPnl.Controls.Add(_miveNorTableSorted);
            // Reassigning the current widths runs the width setters again now that the picker sits
            // in the panel.
            _miveNorTableSorted.ColumnFirstWidth = _miveNorTableSorted.ColumnFirstWidth;
            _miveNorTableSorted.ColumnSecondWidth = _miveNorTableSorted.ColumnSecondWidth;
            // Clicking an output type reruns GetOutPut, which turns the output file box on or off.
            mivenorOutputType.OutputType_Click += GetOutPut;
            if (CommandOptions != null)
            {
                string tempPath = CommandOptions.TableObject != null ? CommandOptions.TableObject.FileFullPath : string.Empty;
                // Keeps the part after "04_table" and its separator: "C:\p\04_table\sub\t.hdf5"
                // becomes "sub\t.hdf5". With no match the full path is kept, and a missing table
                // object gives an empty path.
                int index = tempPath.IndexOf("04_table");
                string filePath = index == -1 ? tempPath : tempPath.Substring(index + "04_table".Length + 1);
                _miveNorTableSorted.LoadFieldSequenceField();
                errorLimitTxt.Text = CommandOptions.ErrorLimit.ToString();
                mivenorTxtCondition.Value = CommandOptions.FilterCondition;
                mivenorFileSelect.FilePath = filePath;
                mivenorOutputType.Type = CommandOptions.ToScreen ? OutputType.SCREEN : OutputType.TABLE;
                // The file box follows the output type the form opens with.
                GetOutPut();
            }
            // Applied after the restored options, so a given FilterConditon wins over the saved
            // filter.
            if (!string.IsNullOrEmpty(FilterConditon))
            {
                mivenorTxtCondition.Value = FilterConditon;
            }
        }
        #endregion
        #region common functions
        /// <summary>
        /// The file box is enabled only for table output, and ValidateUserInput reads that Enabled
        /// state for its empty-path rule.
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
        /// <summary>
        /// Returns the first failed rule as (false, message) in order: columns, output file name,
        /// then error limit. The file-name rules run for screen output too, and FilePath must not
        /// be null because of the Trim calls.
        /// </summary>
        private (bool, string) ValidateUserInput()
        {
            if (_miveNorTableSorted.GetSelectedColumn().Count == 0)
            {
                return (false, Languages._999_999_984);
            }
            if (Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim()).Contains(".."))
            {
                return (false, string.Format(Languages._020020_020, "."));
            }
            // A file name of 70 or more characters, not counting the extension, is rejected.
            if (Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim()).Length > 69)
            {
                return (false, string.Format(Languages._020020_021, Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim())));
            }
            // The output may not share the source table's name. The compare is case-sensitive and
            // uses the untrimmed path.
            if (Path.GetFileNameWithoutExtension(_tablePath).Equals(Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath)))
            {
                return (false, Languages._02005_013);
            }
            // An empty path fails only while the file box is enabled, that is, for table output.
            if (string.IsNullOrEmpty(mivenorFileSelect.FilePath.Trim()) && mivenorFileSelect.Enabled)
            {
                return (false, Languages._999_999_989);
            }
            if (mivenorFileSelect.FilePath.Trim().EndsWith("/"))
            {
                return (false, string.Format(Languages._020020_020, "/"));
            }
            if (mivenorFileSelect.FilePath.Trim().EndsWith(@"\"))
            {
                return (false, string.Format(Languages._020020_020, @"\"));
            }
            if (errorLimitTxt.Text == "")
            {
                return (false, Languages._020020_439);
            }
            // A string of digits only that still fails int.TryParse is too large for int, e.g.
            // "99999999999", so it gets the out-of-limit message instead of the invalid-number
            // one.
            if (Regex.IsMatch(errorLimitTxt.Text, @"^\d+$"))
            {
                if (!int.TryParse(errorLimitTxt.Text, out _))
                {
                    return (false, string.Format(Languages.Warning_Message_Out_Side_Limit, "10,000"));
                }
            }
            // Text such as "abc" or "1.5" fails here, "-5" parses and reaches the negative check,
            // "10001" is over the limit, and 0 to 10000 passes.
            if (!int.TryParse(errorLimitTxt.Text, out _))
            {
                return (false, Languages._020020_445);
            }
            else if (int.Parse(errorLimitTxt.Text) > 10000)
            {
                return (false, string.Format(Languages.Warning_Message_Out_Side_Limit, "10,000"));
            }
            else if (int.Parse(errorLimitTxt.Text) < 0)
            {
                return (false, Languages._020020_472);
            }
            return (true, string.Empty);
        }
        #endregion

        #region events
        /// <summary>
        /// Cancel sequence form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Check all fields checkbox and all sortInputs are ascending
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        private bool IsAllFieldsCheck(List<int> column, int count)
        {
            bool result;
            // The result starts true only when the picked indexes are exactly 0..count-1 in order.
            // For count 3, [0,1,2] passes, while [0,2,1] and [0,1] fail.
            if (column.Count != count)
            {
                result = false;
            }
            else
            {
                result = true;
                for (int i = 0; i < count; i++)
                {
                    if (column[i] != i)
                    {
                        result = false;
                        break;
                    }
                }
            }
            // Any picked column set to descending forces false, even when the order matches.
            foreach (var item in _miveNorTableSorted.GetSelectedColumn())
            {
                if (item.isDescending)
                {
                    result = false;
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// execute sequence
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void BtnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                var validObj = ValidateUserInput();
                if (!validObj.Item1)
                {
                    MessageUtil.ShowErrorMessage(validObj.Item2);
                    return;
                }
                // The loading view is shown only after validation passes, so validation messages
                // appear without it.
                this.ShowLoading(true);

                var sequenceService = ServiceProvider.GetService<ISequenceService>();
                // ".hdf5" is appended unless the file name already contains it: "out" becomes
                // "out.hdf5". An empty path with screen output becomes ".hdf5".
                var filePath = Path.GetFileName(mivenorFileSelect.FilePath).Contains(".hdf5") ? mivenorFileSelect.FilePath : mivenorFileSelect.FilePath + ".hdf5";
                if (mivenorOutputType.Type == OutputType.TABLE)
                {
                    // The output name is checked as a field name only for table output.
                    ServiceProvider.GetService<ITableService>().CheckInvalidFieldName(new List<string>() { Path.GetFileNameWithoutExtension(filePath) }, false);
                }

                var allFields = IsAllFieldsCheck(_miveNorTableSorted.GetSelectedIndex(), _columnList.Count);
                SequenceModel model = new SequenceModel()
                {
                    TablePath = _tablePath,
                    IfStatement = mivenorTxtCondition.Value.Trim(),
                    ColumnCheckFields = allFields ? _allFieldHasSort : _miveNorTableSorted.GetSelectedColumn(),
                    IsAllFields = allFields,
                    OutputTablePath = filePath,
                    OutputType = mivenorOutputType.Type,
                    ErrorLimit = int.Parse(errorLimitTxt.Text)
                };

                var sourceFolder = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
                // A relative table path is joined to the project's "04_table" folder. The test is
                // a plain string prefix match.
                model.TablePath = model.TablePath.StartsWith(sourceFolder) ? model.TablePath : Path.Combine(sourceFolder, model.TablePath);
                FunctionUtils.ResetReferenceInfoByTableModel(_tableData);
                // The formula is validated only when a condition was entered, and any exception
                // from it skips the run and goes to the catch blocks.
                if (!string.IsNullOrEmpty(model.IfStatement))
                {
                    await ServiceProvider.GetService<IScriptService>().ValidateFormulaCondition(new ReqValidateFormula() { Table = _tableData, IfStmt = model.IfStatement });
                }
                await sequenceService.ExecuteSequence(model, progressBar.CallbackExecute);
                // Clears the flag so the close after a finished run asks for no confirmation.
                _isCloseByUser = false;
                Close();
            }
            catch (ServiceException ex)
            {
                this.HideLoading();
                // These two codes end the attempt with no message, after only hiding the loading
                // view.
                if (ex.ErrorCode == "999999999999" || ex.ErrorCode == "020020-045")
                {
                }
                else if (ex.ErrorCode == "045005-005")
                {
                    MessageUtil.ShowErrorMessage(Languages._045005_005);
                }
                else
                {
                    if (ex.IsForValidate())
                    {
                        ex.ShowFormValidate();
                    }
                    else
                    {
                        MessageUtil.ShowErrorMessage(ex.GetMessage());
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception whose inner exception Source is "System.Net.Sockets" is swallowed
                // here. Every other exception, including one with no inner exception, hides
                // loading and is rethrown.
                if (ex.InnerException?.Source != "System.Net.Sockets")
                {
                    this.HideLoading();
                    throw;
                }
            }
        }
        /// <summary>
        /// Open expression builder form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewCalculateCondition_Click(object sender, EventArgs e)
        {
            // The expression builder opens with the current condition and table, and only an OK
            // result writes the edited formula back.
            CalculateForm f = new()
            {
                Formula = mivenorTxtCondition.Value,
                TableParam = _tableData,
                ValidateForFilter = true
            };
            if (f.ShowDialog(this) == DialogResult.OK)
            {
                mivenorTxtCondition.Value = f.Formula;
            }
        }
        private void SequenceForm_FormClosing(object sender, FormClosingEventArgs e)
        {

            // Only user-started closes are checked, and only while the flag is true; answering No
            // cancels the close.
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

        private void ViewCalculateCondition_MouseHover(object sender, EventArgs e)
        {
            // Shows the expression-builder hint on the condition icon.
            toolTip.Show(Languages.ToolTip_ExpressionBuilder, viewCalculateCondition);
        }
        #endregion

        private void SequenceForm_SizeChanged(object sender, EventArgs e)
        {
            // Check and update width columns box
            if (WindowState == FormWindowState.Maximized || WindowState == FormWindowState.Normal)
            {
                if (_miveNorTableSorted != null && _miveNorTableSorted.Columnlist != null && _miveNorTableSorted.Columnlist.Count > 0)
                {
                    // The two picker columns share panel1's width equally, less half the scaled
                    // 125 px each. For an 800 px panel with GetPixel returning 125, each is 400 -
                    // 62 = 338, using integer division.
                    _miveNorTableSorted.ColumnFirstWidth = (panel1.Width / 2) - (FunctionUtils.GetPixel(125, this) / 2);
                    _miveNorTableSorted.ColumnSecondWidth = (panel1.Width / 2) - (FunctionUtils.GetPixel(125, this) / 2);
                }
            }
            // With an owner, the window state is synced to it after every size change, including a
            // minimize.
            if (Owner != null)
            {
                this.SetWindowState(Owner);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns the tooltip, before the base form
            // disposes its controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout, with positions and texts taken from the form's resources. The output
        /// type starts as SCREEN with no click handler, and Load attaches that handler.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SequenceForm));
            panel1 = new Panel();
            mivenorOutputType = new MIVENOROutputType();
            btnCancel = new Button();
            btnConfirm = new Button();
            tableInfoPnl = new Panel();
            mivenorFileSelect = new MIVENORFileSelect();
            panel2 = new Panel();
            TableNameLbl = new Label();
            nameTableLbl = new Label();
            mivenorTxtCondition = new MIVENORTextBoxGroup();
            errorLimitTxt = new TextBox();
            viewCalculateCondition = new PictureBox();
            ConditionLbl = new Label();
            ErrorLimitsLbl = new Label();
            toolTip = new ToolTip(components);
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)viewCalculateCondition).BeginInit();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(mivenorOutputType);
            panel1.Controls.Add(btnCancel);
            panel1.Controls.Add(btnConfirm);
            panel1.Controls.Add(tableInfoPnl);
            panel1.Controls.Add(mivenorFileSelect);
            panel1.Controls.Add(panel2);
            panel1.Controls.Add(mivenorTxtCondition);
            panel1.Controls.Add(errorLimitTxt);
            panel1.Controls.Add(viewCalculateCondition);
            panel1.Controls.Add(ConditionLbl);
            panel1.Controls.Add(ErrorLimitsLbl);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // mivenorOutputType
            // 
            resources.ApplyResources(mivenorOutputType, "mivenorOutputType");
            mivenorOutputType.Name = "mivenorOutputType";
            mivenorOutputType.OutputType_Click = null;
            mivenorOutputType.Type = OutputType.SCREEN;
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += BtnCancel_Click;
            // 
            // btnConfirm
            // 
            resources.ApplyResources(btnConfirm, "btnConfirm");
            btnConfirm.BackColor = Color.FromArgb(76, 92, 129);
            btnConfirm.ForeColor = Color.White;
            btnConfirm.Name = "btnConfirm";
            btnConfirm.UseVisualStyleBackColor = false;
            btnConfirm.Click += BtnConfirm_Click;
            // 
            // tableInfoPnl
            // 
            resources.ApplyResources(tableInfoPnl, "tableInfoPnl");
            tableInfoPnl.Name = "tableInfoPnl";
            // 
            // mivenorFileSelect
            // 
            resources.ApplyResources(mivenorFileSelect, "mivenorFileSelect");
            mivenorFileSelect.ExportMode = false;
            mivenorFileSelect.ExtractMode = false;
            mivenorFileSelect.FilePath = "";
            mivenorFileSelect.FolderMode = false;
            mivenorFileSelect.Mode = MIVENORFileSelect.SelectMode.OPEN;
            mivenorFileSelect.Name = "mivenorFileSelect";
            mivenorFileSelect.ScriptMode = false;
            mivenorFileSelect.SourceMode = false;
            mivenorFileSelect.TypeFile = "";
            // 
            // panel2
            // 
            panel2.Controls.Add(TableNameLbl);
            panel2.Controls.Add(nameTableLbl);
            resources.ApplyResources(panel2, "panel2");
            panel2.Name = "panel2";
            // 
            // TableNameLbl
            // 
            resources.ApplyResources(TableNameLbl, "TableNameLbl");
            TableNameLbl.Name = "TableNameLbl";
            // 
            // nameTableLbl
            // 
            resources.ApplyResources(nameTableLbl, "nameTableLbl");
            nameTableLbl.Name = "nameTableLbl";
            // 
            // mivenorTxtCondition
            // 
            resources.ApplyResources(mivenorTxtCondition, "mivenorTxtCondition");
            mivenorTxtCondition.BackColor = Color.White;
            mivenorTxtCondition.BorderColor = SystemColors.ControlDark;
            mivenorTxtCondition.FontSizeGroupBox = 9F;
            mivenorTxtCondition.GroupBoxName = "";
            mivenorTxtCondition.IsTextBoxInImportForm = false;
            mivenorTxtCondition.Name = "mivenorTxtCondition";
            mivenorTxtCondition.PlaceholderText = "";
            mivenorTxtCondition.TypeOfTextbox = '\0';
            mivenorTxtCondition.Value = "";
            // 
            // errorLimitTxt
            // 
            resources.ApplyResources(errorLimitTxt, "errorLimitTxt");
            errorLimitTxt.Name = "errorLimitTxt";
            // 
            // viewCalculateCondition
            // 
            resources.ApplyResources(viewCalculateCondition, "viewCalculateCondition");
            viewCalculateCondition.Cursor = Cursors.Hand;
            viewCalculateCondition.Name = "viewCalculateCondition";
            viewCalculateCondition.TabStop = false;
            viewCalculateCondition.Click += ViewCalculateCondition_Click;
            viewCalculateCondition.MouseHover += ViewCalculateCondition_MouseHover;
            // 
            // ConditionLbl
            // 
            resources.ApplyResources(ConditionLbl, "ConditionLbl");
            ConditionLbl.Name = "ConditionLbl";
            // 
            // ErrorLimitsLbl
            // 
            resources.ApplyResources(ErrorLimitsLbl, "ErrorLimitsLbl");
            ErrorLimitsLbl.Name = "ErrorLimitsLbl";
            // 
            // SequenceForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(panel1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Name = "SequenceForm";
            FormClosing += SequenceForm_FormClosing;
            Load += SequenceForm_Load;
            SizeChanged += SequenceForm_SizeChanged;
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)viewCalculateCondition).EndInit();
            ResumeLayout(false);
        }
    }
}

/*
 * Collects the options for a deviation run on one table and starts it. Load turns the table schema
 * into column lists, fills three field-picker controls (key, numeric calculation and other fields)
 * and restores any earlier CommandOptions into the radio buttons, condition box and output path.
 * Confirm validates the input, packs the selections into a DeviationModel, checks any filter
 * condition and calls the deviation service with the progress-bar callback. The form closes itself
 * only when the service returns output. TableObj must be set before Load, because Load reads
 * _tableData and _tablePath.
 */
using CsvHelper;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GarbeRa.UI.Properties;
using GarbeRa.Services;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.Utils;
using GarbeRa.Services.Constants;

namespace GarbeRa.UI.Forms
{
    public partial class DeviationForm : Form
    {
        /// <summary>
        /// Invoked only when Load finds no table and no CommandOptions were given, so the caller
        /// can react to the form closing at once.
        /// </summary>
        public Action DisableButtonEvent { get; set; }
        public string FilterConditon { get; set; }

        private readonly ITableService _tableService = ServiceProvider.GetService<ITableService>();
        private Table _tableData;
        /// <summary>
        /// Setting the table also keeps _tablePath in step with it; a null table leaves _tablePath
        /// as an empty string rather than null.
        /// </summary>
        public Table TableObj
        {
            get => _tableData;
            set
            {
                _tableData = value;
                _tablePath = value?.FileFullPath ?? string.Empty;
            }
        }
        private string _tablePath { get; set; }
        public bool isAggregateField { get; set; }
        private const int OPTION_SELECT = 1;

        public List<int> SelectedColumns { get; set; }

        public CommandOptionsDeviationModel CommandOptions { get; set; }
        /// <summary>
        /// Starts true so a user close asks for confirmation; code paths that close the form
        /// themselves set it to false first, and FormClosing then skips the prompt.
        /// </summary>
        private bool _isCloseByUser = true;
        private MIVENORTableInfoButton _miveNorTableGroup = new MIVENORTableInfoButton();
        private MIVENORTableInfoButton _miveNorTableSubtotalField = new MIVENORTableInfoButton();
        private MIVENORTableInfoButton _miveNorTableOther = new MIVENORTableInfoButton();
        private List<TableColumnInfo> _columnList = new List<TableColumnInfo>();
        private List<TableColumnInfo> _subtotalList = new List<TableColumnInfo>();
        /// <summary>
        /// Attached to the form in Load; its CallbackExecute is handed to the deviation service to
        /// report progress.
        /// </summary>
        InitializeProgressBar progressBar = new InitializeProgressBar();
        /// <summary>
        /// A single marker entry sent in place of a field list when the user picked every column of
        /// a list, in order.
        /// </summary>
        private readonly List<TableColumnInfo> _allField = new()
        {
            new TableColumnInfo()
            {
                FieldName = "ALLFIELDS"
            }
        };

        public DeviationForm()
        {
            InitializeComponent();

            lbSummaryField.Text = Languages.Common_DeviationKeyField;
            lbSubtotalField.Text = Languages.Common_CalculationField;
            lbOtherField.Text = Languages.Common_OtherField;

            rdSummaryField.Text = Languages.Radio_Field;
            rdSummaryRecord.Text = Languages.Radio_Record;
            rdOtherNotSelect.Text = Languages.Radio_Other_Do_Not_Select;
            rdOtherSelect.Text = Languages.Radio_Other_Select;

            // The paint handler reshapes the hint panel into a box with a pointer below it.
            panelShowHintDeviation.Paint += panelShowHintDeviation_Paint;

            //Tooltip事件
            iconHintLogarit.MouseEnter += (s, e) => mouseInIconHight(s, e, IconHintInDeviation.LOGARIT);
            iconHintIQR.MouseEnter += (s, e) => mouseInIconHight(s, e, IconHintInDeviation.IQR);
            // Hint icons show a shared floating panel on mouse enter; the designer wires mouse
            // leave to hide it.
            this.AddCloseWhenPressESC();
        }

        private async void DeviationForm_Load(object sender, EventArgs e)
        {
            progressBar.SetProgressBar(this);
            lblHelp.Visible = false; // 在這個版本中暫時先設置為No
            // If the form is larger than the primary screen's working area in either direction, it
            // opens maximized instead.
            Size size = Screen.PrimaryScreen.WorkingArea.Size;
            if (size.Width < this.Width || size.Height < this.Height)
            {
                WindowState = FormWindowState.Maximized;
            }
            // Set Title of Form
            // 顯示表格名稱
            lblTableName.Text = _tablePath.GetDisplayTableName(lblTableName);
            // defaultのパスを組み立てる
            var defaultOutputFolderPath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
            // Without a table there is nothing to list, so the form reports the error, closes
            // without the confirmation prompt and stops here.
            if (_tableData == null)
            {
                MessageUtil.ShowErrorMessage(string.Format(Languages._020020_024, Path.GetFileNameWithoutExtension(_tablePath)));
                _isCloseByUser = false;
                Close();
                if (CommandOptions == null)
                {
                    DisableButtonEvent.Invoke();
                }
                return;
            }
            // Columns are ordered by schema index so the list order matches the table; the
            // position in this list is what selection indexes refer to.
            _columnList = _tableData.Schemas.OrderBy(key => key.Index)
                                            .Select(s => new TableColumnInfo
                                            {
                                                FieldName = s.DisplayName,
                                                DataType = s.Type.ConvertDataType(),
                                                Format = s.DisplayFormat,
                                                Index = s.Index
                                            }).ToList();
            // Only columns whose converted data type contains the N or F marker can be calculation
            // fields, so the middle picker gets a shorter list than the other two.
            _subtotalList = _columnList.Where(s => s.DataType.Contains(DataTypeToScriptInBackend.N.ToString()) || s.DataType.Contains(DataTypeToScriptInBackend.F.ToString())).ToList();
            // SelectedColumns is 1-based: a value of 1 adds _columnList[0] to CommandOptions.On,
            // and values of 0 or above the column count are skipped.
            if (SelectedColumns != null)
            {
                CommandOptions ??= new CommandOptionsDeviationModel();
                CommandOptions.On ??= new List<string>();
                foreach (var j in SelectedColumns)
                {
                    if (j > 0 && j <= _columnList.Count())
                    {
                        CommandOptions.On.Add(_columnList[j - 1].FieldName ?? "");
                    }
                }
            }

            // All three pickers share the same CommandOptions instance, which is how restored
            // selections reach them through the Load calls below.
            _miveNorTableGroup = new MIVENORTableInfoButton()
            {
                TableName = _tableData.Name,
                Columnlist = _columnList,
                LabelName = Languages.Common_DeviationKeyField,
                CommandDeviationOptions = CommandOptions,
                Dock = DockStyle.Fill,
                FeatureForm = "Deviation",
            };
            panelDeviation.Controls.Add(_miveNorTableGroup);
            _miveNorTableGroup.ColumnFirstWidth = _miveNorTableGroup.ColumnFirstWidth;
            _miveNorTableGroup.ColumnSecondWidth = _miveNorTableGroup.ColumnSecondWidth;

            //計算field
            _miveNorTableSubtotalField = new MIVENORTableInfoButton()
            {
                TableName = _tableData.Name,
                Columnlist = _subtotalList,
                LabelName = Languages.Common_CalculationField,
                CommandDeviationOptions = CommandOptions,
                Dock = DockStyle.Fill,
                FeatureForm = "Deviation"
            };
            panelCalculate.Controls.Add(_miveNorTableSubtotalField);
            _miveNorTableSubtotalField.ColumnFirstWidth = _miveNorTableSubtotalField.ColumnFirstWidth;
            _miveNorTableSubtotalField.ColumnSecondWidth = _miveNorTableSubtotalField.ColumnSecondWidth;
            // The other-field picker gets its own copy of the column list rather than sharing
            // _columnList.
            _miveNorTableOther = new MIVENORTableInfoButton()
            {
                TableName = _tableData.Name,
                Columnlist = new List<TableColumnInfo>(_columnList),
                LabelName = Languages.Common_OtherField,
                CommandDeviationOptions = CommandOptions,
                Dock = DockStyle.Fill,
                FeatureForm = "Deviation",
                IsChangeBackColor = true
            };
            panelOther.Controls.Add(_miveNorTableOther);
            _miveNorTableOther.ColumnFirstWidth = _miveNorTableOther.ColumnFirstWidth;
            _miveNorTableOther.ColumnSecondWidth = _miveNorTableOther.ColumnSecondWidth;
            // Toggling the output direction enables or disables the file selector through
            // GetOutPut.
            mivenorOutputDirection.OutputType_Click += GetOutPut;

            // Restores a previous run: each picker reloads its own field selection, then the radio
            // buttons, output direction, condition and output path are set from the saved options.
            if (CommandOptions != null)
            {
                _miveNorTableGroup.LoadFieldDeviationKeyField();
                _miveNorTableSubtotalField.LoadFieldCalculationField();
                _miveNorTableOther.LoadFieldDeviationOtherField();
                // load field
                if (CommandOptions.IsLogarithm)
                {
                    rbYes.Checked = CommandOptions.IsLogarithm;
                }
                else
                {
                    rbNo.Checked = true;
                }
                rbDontEx.Checked = CommandOptions.IsExclude;
                rbFilterOut.Checked = CommandOptions.IsInclude;
                // The outlier method is only read from the saved options when filtering out was
                // chosen; otherwise it falls back to interquartile.
                if (CommandOptions.IsInclude)
                {
                    rbInterQuartile.Checked = CommandOptions.IsInIqr;
                    rbSmirnoff.Checked = CommandOptions.InSmirnovGrubbs;
                }
                else
                {
                    rbInterQuartile.Checked = true;
                }
                mivenorOutputDirection.Type = CommandOptions.ToOpen ? OutputType.TABLE : OutputType.SCREEN;
                mivenorTxtCondition.Value = CommandOptions.FilterCondition;
                rdSummaryRecord.Checked = CommandOptions.ButtonRadioDeviationRecord;
                rdOtherSelect.Checked = CommandOptions.ButtonRadioOtherSelect;
                var path = CommandOptions.TableObject != null ? CommandOptions.TableObject.FileFullPath : string.Empty;
                // Only the part after the 04_table folder is shown: for a path ending in
                // 04_table\sub\out.hdf5 the index of 04_table plus its 8 characters plus the
                // separator leaves sub\out.hdf5; a path without the folder is shown whole.
                int startIndex = path.IndexOf("04_table");
                string result = startIndex == -1 ? path : path.Substring(startIndex + "04_table".Length + 1);
                this.mivenorFileSelect.FilePath = result;
            }
            // Called by hand so panel10's enabled state matches rbDontEx even when loading did not
            // change its Checked value.
            rbDontEx_CheckedChanged(rbDontEx, EventArgs.Empty);
            // A non-empty FilterConditon property overrides the condition restored from
            // CommandOptions.
            if (!string.IsNullOrEmpty(this.FilterConditon))
            {
                this.mivenorTxtCondition.Value = this.FilterConditon;
            }
        }

        /// <summary>
        /// A file path is only meaningful when writing to a table, so the selector is disabled for
        /// screen output.
        /// </summary>
        private void GetOutPut()
        {
            // 出力方向
            if (mivenorOutputDirection.Type == OutputType.SCREEN)
            {
                mivenorFileSelect.Enabled = false;
            }
            else
            {
                mivenorFileSelect.Enabled = true;
            }
        }

        private void ViewCalculateCondition_Click(object sender, EventArgs e)
        {
            // Opens the expression builder on the current condition against this table; the text
            // box is updated only when the builder returns OK.
            var frm = new CalculateForm
            {
                Formula = mivenorTxtCondition.Value,
                TableParam = _tableData,
                ValidateForFilter = true
            };

            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                mivenorTxtCondition.Value = frm.Formula;
            }
        }

        /// <summary>
        /// True only when the selected indexes are exactly 0, 1, …, count-1 in that order. With
        /// count 3, [0,1,2] gives true, while [0,2,1], [0,1] and an empty list give false, so an
        /// empty selection never becomes the all-fields marker.
        /// </summary>
        private static bool IsAllFields(List<int> column, int count)
        {
            if (column.Count != count || column.Count == 0)
            {
                return false;
            }

            for (var i = 0; i < count; i++)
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
            this.Close();
        }

        /// <summary>
        /// Checks run in order and the first failure's message is returned, so at most one error is
        /// shown. Only the empty-path check depends on table output; the name checks always run on
        /// whatever path is in the selector.
        /// </summary>
        private (bool, string) ValidateUserInput()
        {
            if (mivenorOutputDirection.Type == OutputType.TABLE && string.IsNullOrEmpty(mivenorFileSelect.FilePath.Trim()))
            {
                return (false, Languages._999_999_989);
            }
            else if (_miveNorTableGroup.GetSelectedColumn().Count == 0 && !rdSummaryRecord.Checked)
            {
                return (false, Languages.Warning_Message_Group_Deviation);
            }
            else if (Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim()).Contains(".."))
            {
                return (false, string.Format(Languages._020020_020, "."));
            }
            else if (Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim()).Length > 69)
            {
                return (false, string.Format(Languages._020020_021, Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim())));
            }
            else if (Path.GetFileNameWithoutExtension(this._tablePath).Equals(Path.GetFileNameWithoutExtension(this.mivenorFileSelect.FilePath)))
            {
                return (false, Languages._02005_013);
            }
            else if (mivenorFileSelect.FilePath.Trim().EndsWith("/"))
            {
                return (false, string.Format(Languages._020020_020, "/"));
            }
            else if (mivenorFileSelect.FilePath.Trim().EndsWith("\\"))
            {
                return (false, string.Format(Languages._020020_020, "\\"));
            }
            return (true, string.Empty);
        }

        private async void BtnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                // The validation runs twice here, once for the flag and once for the message; both
                // calls read the same controls, so they agree.
                if (!ValidateUserInput().Item1)
                {
                    MessageUtil.ShowErrorMessage(ValidateUserInput().Item2);
                    return;
                }
                // From here on, every path out either closes the form or hides the loading
                // indicator, except for the socket case in the last catch block.
                this.ShowLoading(true);
                // Appends the .hdf5 extension unless the file name already contains it: out
                // becomes out.hdf5, out.hdf5 stays as it is.
                var outputTablePath = Path.GetFileName(mivenorFileSelect.FilePath).Contains(".hdf5") ? mivenorFileSelect.FilePath : mivenorFileSelect.FilePath + ".hdf5";
                var deviationService = ServiceProvider.GetService<IDeviationService>();
                if (mivenorOutputDirection.Type == OutputType.TABLE)
                {
                    // The output name goes through the same field-name check as columns, but only
                    // when a table will be written.
                    ServiceProvider.GetService<ITableService>().CheckInvalidFieldName(new List<string> { Path.GetFileNameWithoutExtension(outputTablePath) }, false);
                }

                var deviationModel = new DeviationModel
                {
                    GroupFields = IsAllFields(_miveNorTableGroup.GetSelectedIndex(), _columnList.Count) ? _allField : _miveNorTableGroup.GetSelectedColumn(),
                    DeviationFields = IsAllFields(_miveNorTableSubtotalField.GetSelectedIndex(), _subtotalList.Count) ? _allField : _miveNorTableSubtotalField.GetSelectedColumn(),
                    OtherFields = IsAllFields(_miveNorTableOther.GetSelectedIndex(), _columnList.Count) ? _allField : _miveNorTableOther.GetSelectedColumn(),
                    IsLogarithm = rbYes.Checked,
                    NoLogarithm = rbNo.Checked,
                    IsInclude = rbFilterOut.Checked,
                    IsExclude = rbDontEx.Checked,
                    IsInIqr = !rbDontEx.Checked && rbInterQuartile.Checked,
                    IsInSmirnovGrubbs = !rbDontEx.Checked && rbSmirnoff.Checked,
                    IfStatement = mivenorTxtCondition.Value.Trim(),
                    TablePath = _tableData.FileFullPath,
                    OutputType = mivenorOutputDirection.Type,
                    OutputTablePath = outputTablePath,
                    IsRecords = rdSummaryRecord.Checked,
                    IsOther = rdOtherSelect.Checked
                };
                var defaultOutputPath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
                // A relative table path is joined onto the project's 04_table folder; a path
                // already under that folder is kept as is.
                deviationModel.TablePath = deviationModel.TablePath.StartsWith(defaultOutputPath) ? deviationModel.TablePath : Path.Combine(defaultOutputPath, deviationModel.TablePath);

                // Reset Reference Info
                _tableData.ResetReferenceInfoByTableModel();
                // The condition is validated on the server side only when one was entered; any
                // exception it throws lands in the catch blocks below before the deviation runs.
                if (!string.IsNullOrEmpty(deviationModel.IfStatement))
                {
                    var formulaRequest = new ReqValidateFormula()
                    {
                        Table = _tableData,
                        IfStmt = deviationModel.IfStatement
                    };
                    var scriptService = ServiceProvider.GetService<IScriptService>();
                    await scriptService.ValidateFormulaCondition(formulaRequest);
                }
                var res = await deviationService.ExecuteDeviation(deviationModel, progressBar.CallbackExecute);
                // Output data means the run finished, so the buttons are disabled and the form
                // closes without the confirmation prompt; otherwise the form stays open for
                // another try.
                if (res.DataToTable != null)
                {
                    btnConfirm.Enabled = false;
                    btnCancel.Enabled = false;
                    _isCloseByUser = false;
                    Close();
                }
                else
                {
                    this.HideLoading();
                }
            }
            catch (ServiceException s)
            {
                // Two specific error codes end here with only the loading indicator hidden and no
                // message; validation errors use the form's own display, one code has its own
                // localized text, and the rest show the exception's message.
                this.HideLoading();
                if (s.ErrorCode == "999999999999")
                {

                }
                else if (s.IsForValidate())
                {
                    s.ShowFormValidate();
                }
                else if (s.ErrorCode == "020020-045")
                {

                }
                else if (s.ErrorCode == "045005-005")
                {
                    MessageUtil.ShowErrorMessage(Languages._045005_005);
                }
                else
                {
                    MessageUtil.ShowErrorMessage(s.GetMessage());
                }
            }
            catch (Exception ex)
            {
                // An exception whose inner source is System.Net.Sockets is swallowed and the
                // loading indicator stays shown; any other exception hides it and is rethrown.
                if (ex.InnerException?.Source != "System.Net.Sockets")
                {
                    this.HideLoading();
                    throw;
                }
            }
        }

        private void LblHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens a fixed help page through the shell so the default browser handles it.
            var sInfo = new ProcessStartInfo
            {
                UseShellExecute = true,
                FileName = "https://manage-staging.example/"
            };
            Process.Start(sInfo);
        }

        private void DeviationForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only UserClosing is checked. A user-started close asks for confirmation and is
            // cancelled on No; when _isCloseByUser is false the close goes ahead without asking.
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

        private void viewCalculateCondition_MouseHover(object sender, EventArgs e)
        {
            toolTip.Show(Languages.ToolTip_ExpressionBuilder, viewCalculateCondition);
        }

        private void panelDeviation_SizeChanged(object sender, EventArgs e)
        {
            // Widths are only recomputed in normal or maximized state, and only once the key
            // picker exists and has columns.
            if (WindowState == FormWindowState.Maximized || WindowState == FormWindowState.Normal)
            {
                if (_miveNorTableGroup != null)
                {
                    if (_miveNorTableGroup.Columnlist != null && _miveNorTableGroup.Columnlist.Count > 0)
                    {
                        // All three pickers split panelDeviation's width in half, less half of a
                        // scaled 35 pixels: a 600-pixel panel with an unscaled 35 gives 300 - 17 =
                        // 283 per column, integer division dropping the remainder.
                        _miveNorTableGroup.ColumnFirstWidth = panelDeviation.Width / 2 - FunctionUtils.GetPixel(35, this, true, null, true) / 2;
                        _miveNorTableGroup.ColumnSecondWidth = panelDeviation.Width / 2 - FunctionUtils.GetPixel(35, this, true, null, true) / 2;

                        _miveNorTableSubtotalField.ColumnFirstWidth = panelDeviation.Width / 2 - FunctionUtils.GetPixel(35, this, true, null, true) / 2;
                        _miveNorTableSubtotalField.ColumnSecondWidth = panelDeviation.Width / 2 - FunctionUtils.GetPixel(35, this, true, null, true) / 2;

                        _miveNorTableOther.ColumnFirstWidth = panelDeviation.Width / 2 - FunctionUtils.GetPixel(35, this, true, null, true) / 2;
                        _miveNorTableOther.ColumnSecondWidth = panelDeviation.Width / 2 - FunctionUtils.GetPixel(35, this, true, null, true) / 2;
                    }
                }
            }
        }

        private void DeviationForm_SizeChanged(object sender, EventArgs e)
        {
            // With an owner, the form hands it to SetWindowState on each size change.
            if (this.Owner != null) 
                this.SetWindowState(this.Owner);
        }

        private void RadioButtonDeviation_CheckedChanged(object sender, EventArgs e)
        {
            if (sender is RadioButton rad)
            {
                if (rad.Checked)
                {
                    // Record mode is detected by comparing the button's text with the localized
                    // record label, which relies on the constructor having set those texts.
                    bool isRecord = rad.Text == Languages.Radio_Record;
                    _miveNorTableGroup.ChangeBackColorTableInfo(isRecord);
                }
            }
        }

        private void RadioButtonOther_CheckedChanged(object sender, EventArgs e)
        {
            if (sender is RadioButton rad)
            {
                if (rad.Checked)
                {
                    // Same text comparison as the key picker, against the do-not-select label, to
                    // choose the other picker's back color.
                    bool isOtherNoSelect = rad.Text == Languages.Radio_Other_Do_Not_Select;
                    _miveNorTableOther.ChangeBackColorTableInfo(isOtherNoSelect);
                }
            }
        }

        private void lbTransformation_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Exclusion off enables the outlier method choice in panel10; with exclusion on it is
        /// disabled, matching the flags built in BtnConfirm_Click.
        /// </summary>
        private void rbDontEx_CheckedChanged(object sender, EventArgs e)
        {
            if (rbDontEx.Checked)
            {
                panel10.Enabled = false;
            }
            else
            {
                panel10.Enabled = true;
            }
        }

        // TooTip

        private void mouseInIconHight(object sender, EventArgs e, IconHintInDeviation icon)
        {
            // One panel serves both icons, so its previous label is removed before the new message
            // is added.
            panelShowHintDeviation.Controls.Clear();
            var _mesaggeProp = icon == IconHintInDeviation.LOGARIT ? Languages.Deviation_HintLogarit : Languages.Deviation_HintIQR;
            // A maximum width of 700 with height 0 lets the label wrap long text and grow downward
            // without a height limit.
            var message = new Label
            {
                Text = _mesaggeProp,
                AutoSize = true,
                MaximumSize = new Size(700, 0),
                Padding = new Padding(10, 10, 10, 20)
            };
            this.panelShowHintDeviation.Controls.Add(message);

            if (icon == IconHintInDeviation.LOGARIT)
            {
                // The icon's top-left is taken through screen coordinates into panel1's space so
                // the hint's vertical position can be set there.
                var location = iconHintLogarit.PointToScreen(System.Drawing.Point.Empty);
                var point = panel1.PointToClient(location);

                // Call AutoSize
                panelShowHintDeviation.AutoSize = true;
                panelShowHintDeviation.AutoSizeMode = AutoSizeMode.GrowAndShrink;

                // Adjust Location
                this.panelShowHintDeviation.Location = new Point(
                    this.iconHintLogarit.Left - (this.panelShowHintDeviation.Width - this.iconHintLogarit.Width) / 2,
                    point.Y - this.panelShowHintDeviation.Height - 5
                );


                this.panelShowHintDeviation.Show();
                // BringToFront keeps the hint above the other panels inside panel1.
                this.panelShowHintDeviation.BringToFront();
            }

            if (icon == IconHintInDeviation.IQR)
            {
                var location = iconHintIQR.PointToScreen(System.Drawing.Point.Empty);
                var point = panel1.PointToClient(location);

                // Call AutoSize
                panelShowHintDeviation.AutoSize = true;
                panelShowHintDeviation.AutoSizeMode = AutoSizeMode.GrowAndShrink;

                // Adjust Location
                this.panelShowHintDeviation.Location = new Point(
                    this.iconHintIQR.Left - (this.panelShowHintDeviation.Width - this.iconHintIQR.Width) / 2,
                    point.Y - this.panelShowHintDeviation.Height - 5
                );


                this.panelShowHintDeviation.Show();
                this.panelShowHintDeviation.BringToFront();
            }
        }

        /// <summary>
        /// Cuts the panel's region into a box plus a downward pointer, so nothing outside that
        /// shape is drawn or clickable.
        /// </summary>
        private void panelShowHintDeviation_Paint(object sender, PaintEventArgs e)
        {
            var panel = sender as Panel;
            if (panel == null) return;

            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

            // The bottom 7 pixels belong to the pointer. For a 200 by 100 panel the box is 200 by
            // 93 and the triangle runs from (92,93) to (108,93) with its tip at (100,100).
            int offset = 7;
            int width = panel.Width;
            int height = panel.Height;

            // 矩形
            System.Drawing.Drawing2D.GraphicsPath rectPath = new System.Drawing.Drawing2D.GraphicsPath();
            rectPath.AddRectangle(new Rectangle(0, 0, width, height - offset));
            rectPath.CloseFigure();

            // 三角形
            System.Drawing.Drawing2D.GraphicsPath trianglePath = new System.Drawing.Drawing2D.GraphicsPath();
            Point p1 = new Point(width / 2 - 8, height - offset);
            Point p2 = new Point(width / 2 + 8, height - offset);
            Point p3 = new Point(width / 2, height);
            trianglePath.AddPolygon(new Point[] { p1, p2, p3 });

            // 将三角形添加到矩形路径中
            rectPath.AddPath(trianglePath, false);

            // 将区域设置为合并后的路径
            panel.Region = new Region(rectPath);
        }

        private void mouseOutIconHint(object sender, EventArgs e)
        {
            this.panelShowHintDeviation.Hide();
        }

        public delegate void CallbackDelegate(CallbackExecuteRes model);

        /// <summary>
        /// Tells mouseInIconHight which message to show and which icon to anchor the hint to.
        /// </summary>
        enum IconHintInDeviation
        {
            LOGARIT,
            IQR
        }
    }
}

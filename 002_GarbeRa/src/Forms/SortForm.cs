/*
 * Runs a sort on one table from a dialog. On load it reads the table's schema, ordered by Index,
 * into two column pickers: one for the sort fields with a direction per field (left panel) and one
 * for the other output fields (right panel). If CommandOptions is set, it fills both pickers, the
 * condition and the output path from those options. Confirm checks the input, builds a SortModel,
 * checks any filter formula, runs the sort service with a progress callback and closes the dialog.
 * The _isCloseByUser flag decides whether FormClosing asks the user to confirm.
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
using GarbeRa.UI.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GarbeRa.UI.Forms;
using Properties = GarbeRa.UI.Properties;

namespace Forms
{
    public partial class SortForm : Form
    {
        private readonly ITableService _tableService = ServiceProvider.GetService<ITableService>();
        /// <summary>
        /// True while closing should ask for confirmation; it is set to false just before the code
        /// closes the form after a missing table or a finished sort, so no prompt appears.
        /// </summary>
        private bool _isCloseByUser = true;

        protected override CreateParams CreateParams
        {
            get
            {
                // Takes the base Form's parameters and ORs one more extended-style flag into them
                // before the window handle is created, so the base flags are kept.
                var cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }

        /// <summary>
        /// Called during load only when the table data is null and CommandOptions is null.
        /// </summary>
        public Action DisableButtonEvent { get; set; }

        /// <summary>
        /// If not empty, this wins over CommandOptions.FilterCondition, because load writes it into
        /// the condition box last.
        /// </summary>
        public string FilterConditon { get; set; }

        /// <summary>
        /// When not null, load fills the pickers, the condition and the output path from it, and
        /// the sort picker gets it too.
        /// </summary>
        public CommandOptionsSortModel CommandOptions
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the table object.
        /// </summary>
        public Table TableObj
        {
            get => _tableData;
            set
            {
                // Keeps _tablePath in step with the table; a null table gives an empty path, not
                // null.
                _tableData = value;
                _tablePath = value?.FileFullPath ?? string.Empty;
            }
        }
        private string _tablePath { get; set; }

        private Table _tableData;
        private List<TableColumnInfoHasSort> _columnListHasSort = new List<TableColumnInfoHasSort>();
        private List<TableColumnInfo> _columnList = new List<TableColumnInfo>();
        private TalraRen.MIVENORTableInfoSort _miveNorTableGroupSort = new TalraRen.MIVENORTableInfoSort();
        private MIVENORTableInfoButton _miveNorTableOther = new MIVENORTableInfoButton();
        private InitializeProgressBar progressBar = new InitializeProgressBar();

        /// <summary>
        /// A single "ALLFIELDS" entry sent as OtherFields in place of the full list when every
        /// column is picked in schema order.
        /// </summary>
        private readonly List<TableColumnInfo> _allField = new List<TableColumnInfo>()
        {
            new TableColumnInfo()
            {
                FieldName = "ALLFIELDS",
            }
        };

        /// <summary>
        /// The matching "ALLFIELDS" sort entry, sent only when every column is picked in order and
        /// all are ascending.
        /// </summary>
        private readonly List<TableColumnInfoHasSort> _allFieldHasSort = new List<TableColumnInfoHasSort>()
        {
            new TableColumnInfoHasSort()
            {
                isDescending = false,
                FieldName = "ALLFIELDS",
            }
        };
        public SortForm()
        {
            InitializeComponent();
            // Lets the Escape key close the dialog.
            this.AddCloseWhenPressESC();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private async void SortForm_Load(object sender, EventArgs e)
        {
            // The progress bar is tied to the form first, so the sort callback has somewhere to
            // report later.
            this.progressBar.SetProgressBar(this);
            this.lblHelp.Visible = false;
            this.lblTableName.Text = FunctionUtils.GetDisplayTableName(_tablePath, this.lblTableName, false);
            var tablePath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
            // With no table data the dialog closes at once; _isCloseByUser is cleared first so
            // FormClosing does not ask for confirmation.
            if (_tableData == null)
            {
                MessageUtil.ShowErrorMessage(string.Format(Properties.Languages._020020_024, Path.GetFileNameWithoutExtension(_tablePath)));
                _isCloseByUser = false;
                this.Close();
                if (CommandOptions == null)
                {
                    DisableButtonEvent();
                }
                return;
            }

            // Both lists are ordered by schema Index, so a column's position in the list is what
            // IsAllFields and IsAllFieldsSort compare against. Every sort entry starts as
            // ascending.
            _columnListHasSort = _tableData.Schemas.OrderBy(key => key.Index).Select(s => new TableColumnInfoHasSort
            {
                isDescending = false,
                FieldName = s.DisplayName,
                DataType = FunctionUtils.ConvertDataType(s.Type),
                Format = s.DisplayFormat,
            }).ToList();

            _columnList = _tableData.Schemas.OrderBy(key => key.Index).Select(s => new TableColumnInfo
            {
                FieldName = s.DisplayName,
                DataType = FunctionUtils.ConvertDataType(s.Type),
                Format = s.DisplayFormat,
                Index = s.Index
            }).ToList();

            _miveNorTableGroupSort = new TalraRen.MIVENORTableInfoSort
            {
                TableName = _tableData.Name,
                Columnlist = this._columnListHasSort,
                LabelName = Properties.Languages.Common_FieldToSort,
                CommandOptions = CommandOptions,
                Dock = DockStyle.Fill
            };

            panelLeft.Controls.Add(_miveNorTableGroupSort);
            // Each width property is given its own current value, which runs its setter again now
            // that the control sits in the panel.
            _miveNorTableGroupSort.ColumnFirstWidth = _miveNorTableGroupSort.ColumnFirstWidth;
            _miveNorTableGroupSort.ColumnSecondWidth = _miveNorTableGroupSort.ColumnSecondWidth;

            _miveNorTableOther = new MIVENORTableInfoButton
            {
                TableName = _tableData.Name,
                Columnlist = _columnList,
                LabelName = Properties.Languages.Common_OtherField,
                CommandSortOptions = CommandOptions,
                FeatureForm = "Sort",
                Dock = DockStyle.Fill
            };
            panelRight.Controls.Add(_miveNorTableOther);
            _miveNorTableOther.ColumnFirstWidth = _miveNorTableOther.ColumnFirstWidth;
            _miveNorTableOther.ColumnSecondWidth = _miveNorTableOther.ColumnSecondWidth;

            if (CommandOptions != null)
            {
                // Turns the stored table path into a path relative to the "04_table" folder,
                // skipping the separator after it. For example, "C:\p\04_table\sub\t.hdf5" gives
                // "sub\t.hdf5". If the folder name is missing, the full path is kept, and a null
                // TableObject gives an empty path.
                var filePath = CommandOptions.TableObject != null ? CommandOptions.TableObject.FileFullPath : string.Empty;
                var tableFolderIndex = filePath.IndexOf("04_table");
                var relativePath = tableFolderIndex == -1 ? filePath : filePath.Substring(tableFolderIndex + "04_table".Length + 1);

                _miveNorTableGroupSort.LoadFieldSortField();
                _miveNorTableOther.LoadFieldOtherFieldSort();
                mivenorTxtCondition.Value = CommandOptions.FilterCondition;
                mivenorFileSelect.FilePath = relativePath;
            }
            if (!string.IsNullOrEmpty(this.FilterConditon))
            {
                this.mivenorTxtCondition.Value = this.FilterConditon;
            }
        }

        /// <summary>
        /// This is the handler the Cancel button is wired to. It leaves _isCloseByUser true, so
        /// FormClosing asks before closing.
        /// </summary>
        private void btnCancel_Click_1(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// True only when the selected indexes are exactly 0, 1, …, count-1. With count 3, [0,1,2]
        /// gives true, while [0,2,1] (reordered) and [0,1] (too short) give false.
        /// </summary>
        private bool IsAllFields(List<int> column, int count)
        {
            bool flag;
            if (column.Count != count)
            {
                flag = false;
            }
            else
            {
                flag = true;
                for (int i = 0; i < count; i++)
                {
                    if (column[i] != i)
                    {
                        flag = false;
                        break;
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// Uses the same index test as IsAllFields, then also requires that every selected sort
        /// column is ascending. One descending column gives false, so the explicit list is sent
        /// instead of "ALLFIELDS".
        /// </summary>
        private bool IsAllFieldsSort(List<int> column, int count)
        {
            var isAll = false;
            if (column.Count != count)
            {
                isAll = false;
            }
            else
            {
                isAll = true;
                for (int i = 0; i < count; i++)
                {
                    if (column[i] != i)
                    {
                        isAll = false;
                        break;
                    }
                }
            }
            foreach(var item in this._miveNorTableGroupSort.GetSelectedColumn())
            {
                if (item.isDescending)
                {
                    isAll = false;
                    break;
                }
            }

            return isAll;
        }
        /// <summary>
        /// Checks run in a fixed order and the first failure returns its message. A result of
        /// (true, empty) means the input is usable.
        /// </summary>
        private (bool, string) ValidateUserInput()
        {
            if (_miveNorTableGroupSort.GetSelectedColumn().Count == 0)
            {
                return (false, Properties.Languages._999_999_982);
            }

            // The name is checked without its extension, so "out..v2.hdf5" fails here because of
            // "out..v2".
            if (Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim()).Contains(".."))
            {
                return (false, string.Format(Properties.Languages._020020_020, "."));
            }
            if (Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim()).Length > 69)
            {
                return (false, string.Format(Properties.Languages._020020_021, Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim())));
            }

            // The output may not have the same base name as the source table, even in another
            // folder.
            if (Path.GetFileNameWithoutExtension(_tablePath).Equals(Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath)))
            {
                return (false, Properties.Languages._02005_013);
            }

            // An empty path gets past the name checks above, because its name is empty, and is
            // caught here.
            if (string.IsNullOrEmpty(mivenorFileSelect.FilePath.Trim()))
            {
                return (false, Properties.Languages._999_999_989);
            }

            if (mivenorFileSelect.FilePath.Trim().EndsWith("/"))
            {
                return (false, string.Format(Properties.Languages._020020_020, "/"));
            }
            if (mivenorFileSelect.FilePath.Trim().EndsWith("\\"))
            {
                return (false, string.Format(Properties.Languages._020020_020, "\\"));
            }

            return (true, string.Empty);
        }

        private async void btnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                var formValidate = ValidateUserInput();
                if (!formValidate.Item1)
                {
                    MessageUtil.ShowErrorMessage(formValidate.Item2);
                    return;
                }
                this.ShowLoading(true);
                var sortService = ServiceProvider.GetService<ISortService>();
                // Adds the extension when the file name lacks ".hdf5": "out" becomes "out.hdf5",
                // and "out.hdf5" stays as it is.
                var outputTablePath = Path.GetFileName(mivenorFileSelect.FilePath).Contains(".hdf5") ? mivenorFileSelect.FilePath : mivenorFileSelect.FilePath + ".hdf5";
                // The output name goes through the table service's field-name check; anything it
                // throws is handled by the catch blocks below.
                ServiceProvider.GetService<ITableService>().CheckInvalidFieldName(new List<string> { Path.GetFileNameWithoutExtension(outputTablePath) });
                var sortModel = new SortModel
                {
                    TablePath = _tablePath,
                    IfStatement = mivenorTxtCondition.Value.Trim(),
                    SortFields = IsAllFieldsSort(_miveNorTableGroupSort.GetSelectedIndex(), _columnList.Count) ? _allFieldHasSort : _miveNorTableGroupSort.GetSelectedColumn(),
                    OtherFields = IsAllFields(_miveNorTableOther.GetSelectedIndex(), _columnList.Count) ? _allField : _miveNorTableOther.GetSelectedColumn(),
                    OutputTablePath = outputTablePath
                };
                var inputPath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
                // A relative source path is joined to the "04_table" folder next to the last
                // project path's directory; a path that already starts with that folder is left as
                // it is.
                sortModel.TablePath = sortModel.TablePath.StartsWith(inputPath) ? sortModel.TablePath : Path.Combine(inputPath, sortModel.TablePath);

                FunctionUtils.ResetReferenceInfoByTableModel(_tableData);

                if (!String.IsNullOrEmpty(sortModel.IfStatement))
                {
                    // The filter formula is checked against the table only when one was entered.
                    await ServiceProvider.GetService<IScriptService>().ValidateFormulaCondition(new ReqValidateFormula() { Table = _tableData, IfStmt = sortModel.IfStatement });
                }

                await sortService.ExecuteSort(sortModel, new GarbeRa.Services.CallbackDelegate(this.progressBar.CallbackExecute));
                // After a successful sort the flag is cleared so the close skips the confirmation
                // prompt.
                this._isCloseByUser = false;
                this.Close();
            }
            catch (ServiceException ex)
            {
                this.HideLoading();
                // Errors "999999999999" and "020020-045" only hide the loading view and show
                // nothing. "045005-005" has its own message, validation errors are shown on the
                // form, and any other error shows its own message.
                if (ex.ErrorCode != "999999999999" && ex.ErrorCode != "020020-045")
                {
                    if (ex.ErrorCode == "045005-005")
                    {
                        MessageUtil.ShowErrorMessage(Properties.Languages._045005_005);
                        return;
                    }
                    if (ex.IsForValidate())
                    {
                        ex.ShowFormValidate();
                        return;
                    }
                    MessageUtil.ShowErrorMessage(ex.GetMessage());
                }
            }
            catch (Exception ex)
            {
                // If the inner exception comes from System.Net.Sockets, it is dropped without a
                // message. Any other exception hides the loading view and is thrown again.
                if (ex.InnerException?.Source != "System.Net.Sockets")
                {
                    this.HideLoading();
                    throw;
                }
                return;
            }
        }

        private void SortForm_FormClosing(object sender, FormClosingEventArgs e)
        {            
            // Only UserClosing is handled, and the code's own Close() calls arrive here as
            // UserClosing too. With the flag set, answering No cancels the close.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (this._isCloseByUser)
                {
                    e.Cancel = MessageUtil.ShowConfirmMessage(Properties.Languages._999_999_999, "GARBERA") == System.Windows.Forms.DialogResult.No;
                    return;
                }
                e.Cancel = false;
            }
        }

        public delegate void CallbackDelegate(CallbackExecuteRes model);

        private void viewCalculateCondition_Click(object sender, EventArgs e)
        {
            // Opens the expression builder modally with the current condition and the table; the
            // text box is updated only when the builder returns OK.
            CalculateForm calculateCond = new CalculateForm
            {
                Formula = this.mivenorTxtCondition.Value,
                TableParam = this._tableData,
                ValidateForFilter = true
            };
            if (calculateCond.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                this.mivenorTxtCondition.Value = calculateCond.Formula;
            }
        }

        private void ViewCalculateCondition_MouseHover(object sender, EventArgs e)
        {
            toolTip.Show(Properties.Languages.ToolTip_ExpressionBuilder, this.viewCalculateCondition);
        }

        private void LblHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the help link through the shell; load hides this label.
            Process.Start(new ProcessStartInfo
            {
                UseShellExecute = true,
                FileName = "https://manage-staging.example/"
            });
        }

        private void SortForm_SizeChanged(object sender, EventArgs e)
        {
            // Widths are recomputed only when the form is maximized or normal, and only once the
            // sort picker has columns, which rules out resizes before load. Each panel is split
            // into two equal columns minus half of a scaled margin. With panelLeft at 600 and
            // GetPixel returning 105, each width is 300 - 52 = 248 because of integer division.
            // The right side uses a margin of 40.
            if (WindowState is FormWindowState.Maximized or FormWindowState.Normal)
            {
                if (this._miveNorTableGroupSort != null && this._miveNorTableGroupSort.Columnlist != null && this._miveNorTableGroupSort.Columnlist.Count > 0)
                {
                    this._miveNorTableGroupSort.ColumnFirstWidth = this.panelLeft.Width / 2 - FunctionUtils.GetPixel(105, this, true) / 2;
                    this._miveNorTableGroupSort.ColumnSecondWidth = this.panelLeft.Width / 2 - FunctionUtils.GetPixel(105, this, true) / 2;

                    this._miveNorTableOther.ColumnFirstWidth = this.panelRight.Width / 2 - FunctionUtils.GetPixel(40, this, true) / 2;
                    this._miveNorTableOther.ColumnSecondWidth = this.panelRight.Width / 2 - FunctionUtils.GetPixel(40, this, true) / 2;
                }
            }
            if (this.Owner != null)
            {
                this.SetWindowState(this.Owner);
            }
        }
    }
}

/*
 * Collects the options for a verify run on one table and passes them to the verify service. Load
 * builds the column picker from the table's schemas. When CommandOptions is set, Load also
 * preloads the error limit, condition, output file and output type from it, and the output type
 * control switches the file box on or off through GetOutPut. On confirm, ValidateUserInput runs
 * first; then a VerifyModel is built, any filter formula is checked by the script service, and
 * ExecuteVerify runs with the progress bar's callback. The _isCloseByUser flag ties these paths to
 * FormClosing, so closes after a missing table or a finished run skip the prompt that a user close
 * gets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Forms;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.TalraRen.CustomControl;
using GarbeRa.UI.Utils;
using static GarbeRa.UI.TalraRen.MIVENORFileSelect;
using Properties = GarbeRa.UI.Properties;

namespace Forms
{
    public partial class VerifyForm : Form
    {
        #region [ PARAMETER ]
        public CommandOptionsVerifyModel CommandOptions { get; set; }
        public Action DisableButtonEvent { get; set; }

        private Table _tableData;
        /// <summary>
        /// テーブルのモデルデータ
        /// </summary>
        public Table TableObj
        {
            get { return _tableData; }
            set
            {
                _tableData = value;
                // Keeps _tablePath in step with the table model; a null table gives an empty path,
                // so the name and path checks still get a string.
                _tablePath = value?.FileFullPath ?? string.Empty;
            }
        }
        
        /// <summary>
        /// While true, closing the form asks for confirmation; it is set to false before closes
        /// made by the code, so those close without a prompt.
        /// </summary>
        private bool _isCloseByUser = true;

        private List<TableColumnInfo> _columnList = new List<TableColumnInfo>();

        private MIVENORTableInfoButton _miveNorTableGroup = new MIVENORTableInfoButton();

        /// <summary>
        /// Single placeholder entry sent as the checked columns when IsAllFields finds every column
        /// selected in order.
        /// </summary>
        private readonly List<TableColumnInfo> _allField = new List<TableColumnInfo>
        {
            new TableColumnInfo
            {
                FieldName = "ALLFIELDS"
            }
        };
        /// <summary>
        /// Attached to this form in Load; its CallbackExecute is handed to ExecuteVerify to report
        /// progress.
        /// </summary>
        private InitializeProgressBar progressBar = new InitializeProgressBar();

        private readonly ITableService _tableService = ServiceProvider.GetService<ITableService>();

        /// <summary>
        /// テーブルの完全パス
        /// </summary>
        private string _tablePath { get; set; } = string.Empty;
        /// <summary>
        /// Applied at the end of Load, so a non-empty value replaces the condition taken from
        /// CommandOptions.
        /// </summary>
        public string FilterConditon { get; set; } = string.Empty;

        #endregion
        public VerifyForm()
        {
            InitializeComponent();
            this.AddCloseWhenPressESC();
        }

        #region [ EVENT ]

        private async void VerifyForm_Load(object sender, EventArgs e)
        {
            progressBar.SetProgressBar(this);
            //Show Name Table
            nameTableLbl.Text = FunctionUtils.GetDisplayTableName(_tablePath, nameTableLbl);

            //table data is exists?
            string defaultTablePath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");

            // Without table data the form shows an error and closes itself without the
            // confirmation prompt. DisableButtonEvent is called only when the form was not opened
            // with CommandOptions.
            if (_tableData == null)
            {
                MessageUtil.ShowErrorMessage(string.Format(Properties.Languages._020020_024, Path.GetFileNameWithoutExtension(_tablePath)));
                _isCloseByUser = false;
                this.Close();
                if (CommandOptions == null)
                {
                    DisableButtonEvent.Invoke();
                }
                return;
            }


            // Columns are ordered by their schema Index, so list position i matches the index that
            // IsAllFields compares against.
            _columnList = _tableData.Schemas.OrderBy(key => key.Index).Select(s => new TableColumnInfo
            {
                FieldName = s.DisplayName,
                DataType = FunctionUtils.ConvertDataType(s.Type),
                Format = s.DisplayFormat,
                Index = s.Index
            }).ToList();

            _miveNorTableGroup = new MIVENORTableInfoButton
            {
                TableName = _tableData.Name,
                Columnlist = _columnList,
                LabelName = Properties.Languages.Common_Validation_Fields,
                CommandVerifyOptions = CommandOptions,
                Dock = DockStyle.Fill,
                FeatureForm = "Verify"
            };
            tableInfoPnl.Controls.Add(_miveNorTableGroup);

            // From here on, every change of output type re-runs GetOutPut to switch the file box
            // on or off.
            mivenorOutputType.OutputType_Click += GetOutPut;

            if (CommandOptions != null)
            {
                var absolutePath = CommandOptions.TableObject?.FileFullPath ?? string.Empty;

                // Keeps only the part after "04_table" and its separator, e.g.
                // "D:\pj\04_table\out.hdf5" gives index 6, and the substring starts at 6+8+1=15,
                // giving "out.hdf5"; a path without "04_table" is used whole.
                int index = absolutePath.IndexOf("04_table");
                string relativePath = index == -1 ? absolutePath : absolutePath.Substring(index + "04_table".Length + 1);

                _miveNorTableGroup.LoadFieldVerifyField();
                errorLimitTxt.Text = CommandOptions.ErrorLimit.ToString();
                mivenorTxtCondition.Value = CommandOptions.FilterCondition;
                mivenorFileSelect.FilePath = relativePath;
                // ToScreen selects SCREEN, and any other value selects TABLE.
                mivenorOutputType.Type = CommandOptions.ToScreen ? OutputType.SCREEN : OutputType.TABLE;
                // The file box follows the output type the form opens with.
                GetOutPut();
            }

            if (!string.IsNullOrEmpty(FilterConditon))
            {
                mivenorTxtCondition.Value = FilterConditon;
            }
        }

        /// <summary>
        /// The output file is only used for non-screen output, so the file box is enabled only when
        /// the type is not SCREEN.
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
        /// Runs the checks in order and returns at the first one that fails. The first element is
        /// true only when every check passes, and the message is empty in that case.
        /// </summary>
        private (bool isError, string msg) ValidateUserInput()
        {
            if (_miveNorTableGroup.GetSelectedColumn().Count == 0)
            {
                return (false, Properties.Languages._999_999_985);
            }

            // ファイル名.hdf5 入力を修正
            string filenameWithoutExt = Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim());

            // Works on the name without its last extension, e.g. "out..x.hdf5" gives "out..x",
            // which is rejected.
            if (filenameWithoutExt.Contains(".."))
            {
                return (false, string.Format(Properties.Languages._020020_020, "."));
            }

            if (filenameWithoutExt.Length > 69)
            {
                return (false, string.Format(Properties.Languages._020020_021, Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim())));
            }

            // The output name may not equal the input table's name once extensions are dropped,
            // e.g. "t.hdf5" against the table "t.hdf5".
            if (Path.GetFileNameWithoutExtension(_tablePath).Equals(Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath)))
            {
                return (false, Properties.Languages._02005_013);
            }

            // An empty path is rejected only while the file box is enabled, so SCREEN output
            // passes with no file.
            if (string.IsNullOrEmpty(mivenorFileSelect.FilePath.Trim()) && mivenorFileSelect.Enabled)
            {
                return (false, Properties.Languages._999_999_989);
            }

            // 新規チェック: ファイル名が / または \ で終わっている
            if (mivenorFileSelect.FilePath.Trim().EndsWith("/"))
            {
                return (false, string.Format(Properties.Languages._020020_020, "/"));
            }
            if (mivenorFileSelect.FilePath.Trim().EndsWith("\\"))
            {
                return (false, string.Format(Properties.Languages._020020_020, "\\"));
            }

            // 最大エラー数のチェック
            if (errorLimitTxt.Text == "")
            {
                return (false, Properties.Languages._020020_439);
            }

            string pattern = @"^\d+$";
            Regex regex = new Regex(pattern);

            // Digits only but too large for int, e.g. "99999999999", gets the out-of-limit message
            // rather than the format message.
            if (regex.IsMatch(errorLimitTxt.Text) && !int.TryParse(errorLimitTxt.Text, out int result))
            {
                return (false, string.Format(Properties.Languages.Warning_Message_Out_Side_Limit, "10,000"));
            }

            // Non-digit text reaches here, e.g. "1.5" fails to parse, while "-5" parses and falls
            // through to the negative check.
            if (!int.TryParse(errorLimitTxt.Text, out int resultParse))
            {
                return (false, Properties.Languages._020020_445);
            }

            if (int.Parse(errorLimitTxt.Text) > 10000)
            {
                return (false, string.Format(Properties.Languages.Warning_Message_Out_Side_Limit, "10,000"));
            }

            if (int.Parse(errorLimitTxt.Text) < 0)
            {
                return (false, Properties.Languages._020020_472);
            }

            return (true, string.Empty);
        }

        /// <summary>
        /// btnCancel_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// True only when the number of selected columns equals the column count and the selected
        /// indexes run 0, 1, 2 … in list order; otherwise the explicit selection is sent.
        /// </summary>
        private bool IsAllFields()
        {
            var countCol = _miveNorTableGroup.GetSelectedColumn().Count;
            if (countCol != _columnList.Count)
            {
                return false;
            }
           
            var isAllFields = true;
            for (var i = 0; i < _columnList.Count; i++)
            {
                if (_miveNorTableGroup.GetSelectedIndex().ElementAt(i) != i)
                {
                    isAllFields = false;
                    break;
                }
            }
            return isAllFields;
        }

        /// <summary>
        /// btnConfirm_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void BtnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                // validate
                var validate = ValidateUserInput();
                // A false first element means a check failed, so its message is shown and nothing
                // runs.
                if (!validate.isError)
                {
                    MessageUtil.ShowErrorMessage(validate.msg);
                    return;
                }

                // 表示
                this.ShowLoading(true);

             
                var verifyService = ServiceProvider.GetService<IVerifyService>();
                // ".hdf5" is appended unless the file name already contains it anywhere, e.g.
                // "out" becomes "out.hdf5" and "out.hdf5" is kept.
                var fileName = Path.GetFileName(mivenorFileSelect.FilePath);

                //ファイル名.hdf5
                string hdf5Path = fileName.Contains(".hdf5") ? mivenorFileSelect.FilePath : mivenorFileSelect.FilePath + ".hdf5";

                // For table output, the output name goes through the table service's field-name
                // check; any exception it raises lands in the catch blocks below.
                if (mivenorOutputType.Type == OutputType.TABLE) 
                {
                    var tableService = ServiceProvider.GetService<ITableService>();
                    tableService.CheckInvalidFieldName(new List<string> { Path.GetFileNameWithoutExtension(hdf5Path) });
                }

                // execute
                var model = new VerifyModel()
                {
                    TablePath = _tablePath,
                    IfStatement = mivenorTxtCondition.Value.Trim(),
                    ColumnCheckFields = IsAllFields() ? _allField : _miveNorTableGroup.GetSelectedColumn(),
                    OutputTablePath = hdf5Path,
                    OutputType = mivenorOutputType.Type,
                    ErrorLimit = int.Parse(errorLimitTxt.Text)
                };



                // モデルのパスが指定がなかった場合、デフォルトのテーブルのパスをつける
                string defaultTablePath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");

                      //sample : {PJのpath}/04_table/mytable.hdf5
                model.TablePath = model.TablePath.StartsWith(defaultTablePath) ? model.TablePath : Path.Combine(defaultTablePath, model.TablePath);

                FunctionUtils.ResetReferenceInfoByTableModel(_tableData);

                // 項目の名前を制御文字のチェック
                if (!string.IsNullOrEmpty(model.IfStatement))
                {
                    var scriptService = ServiceProvider.GetService<IScriptService>();
                    // The condition is validated against the table before execution; an exception
                    // here stops the run before ExecuteVerify.
                    await scriptService.ValidateFormulaCondition(new ReqValidateFormula()
                    {
                        Table = _tableData,
                        IfStmt = model.IfStatement
                    });
                }
                // Runs only after validation, path building and the formula check, and progress is
                // reported through the progress bar's callback.
                await verifyService.ExecuteVerify(model, progressBar.CallbackExecute);

                // exit
                _isCloseByUser = false;
                // _isCloseByUser was cleared just above, so this close skips the confirmation
                // prompt.
                this.Close();
            }
            catch (ServiceException ex)
            {

                // 表示
                this.HideLoading();
                //Timeoutもしくは「Forced to close」のエラー発生時はメッセージを表示しない
                if (ex.ErrorCode is "999999999999" or "020020-045")
                {
                    return;
                }

                //実行中のテーブルが編集されている場合
                if (ex.ErrorCode == "045005-005")
                {
                    MessageUtil.ShowErrorMessage(Properties.Languages._045005_005);
                    return;
                }


                // Validation errors are shown in their own form, and any other service error falls
                // through to the plain message.
                if (ex.IsForValidate()) {
                    ex.ShowFormValidate();
                    return;
                } 

                MessageUtil.ShowErrorMessage(ex.GetMessage());
            }
            catch (Exception ex)
            {
                // Any other exception hides the loading display and is rethrown. One whose inner
                // exception came from System.Net.Sockets ends here with no message.
                if (ex.InnerException?.Source != "System.Net.Sockets")
                {
                    this.HideLoading();
                    throw;
                }
            }
        }

        /// <summary>
        /// The expression builder opens on the current condition, and its formula is copied back
        /// only when the dialog returns OK.
        /// </summary>
        private void ViewCalculateCondition_Click(object sender, EventArgs e)
        {
            CalculateForm cal = new CalculateForm
            {
                Formula = mivenorTxtCondition.Value,
                TableParam = _tableData,
                ValidateForFilter = true
            };
            var dialogResult = cal.ShowDialog(this);
            if (dialogResult == DialogResult.OK)
            {
                mivenorTxtCondition.Value = cal.Formula;
            }
        }

        /// <summary>
        /// Only user-reason closes are handled; answering No to the prompt cancels the close, and
        /// closes made after _isCloseByUser is cleared go through.
        /// </summary>
        private void VerifyForm_FormClosing(object sender, FormClosingEventArgs e)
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

        /// <summary>
        /// 表示ツール
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewCalculateCondition_MouseHover(object sender, EventArgs e)
        {
            toolTip.Show(Properties.Languages.ToolTip_ExpressionBuilder, viewCalculateCondition);
        }

        #endregion

        private void VerifyForm_SizeChanged(object sender, EventArgs e)
        {
            // A minimized state is skipped. Otherwise the picker's columns split the panel 3:4 to
            // 1:4, e.g. a width of 401 gives 300 and 100 by integer division.
            if (WindowState == FormWindowState.Maximized || WindowState == FormWindowState.Normal)
            {
                if (_miveNorTableGroup != null && _miveNorTableGroup.Columnlist is not null && _miveNorTableGroup.Columnlist.Count > 0)
                {
                    _miveNorTableGroup.ColumnFirstWidth = tableInfoPnl.Width * 3 / 4;
                    _miveNorTableGroup.ColumnSecondWidth = tableInfoPnl.Width / 4;
                }
            }
            if (this.Owner != null) { this.SetWindowState(this.Owner); }
        }

        private void tableInfoPnl_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Allows control keys, digits and a single dot, e.g. with "12." already typed, a second
        /// '.' is dropped. A typed dot still fails int.TryParse in ValidateUserInput.
        /// </summary>
        private void errorLimitTxt_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '.')
                e.Handled = true;

            if (e.KeyChar == '.' && (sender as TextBox).Text.IndexOf('.') > -1)
                e.Handled = true;
        }
    }
}

using CredentialManagement;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

using GarbeRa.Services;
using GarbeRa.Services.Core;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Utils;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen;
using GarbeRa.Services.Exceptions;

namespace GarbeRa.UI.Forms
{
    public partial class ExportForm : Form
    {
        public Action DisableButtonEvent { get; set; }
        private readonly ITableService _tableService = ServiceProvider.GetService<ITableService>();
        public GarbeRa.Services.Models.API.CommandOptionsExportModel CommandOptions;
        #region init
        private Services.Database.Models.Table _tableData;
        public Services.Database.Models.Table TableObj
        {
            get => _tableData;
            set
            {
                _tableData = value;
                _tablePath = value?.FileFullPath ?? string.Empty;
            }
        } //將要由外界指定的param


        #region tablePath
        private string _tablePath { get; set; } //將由外界指定的table路徑

        #endregion

        public string FilterConditon { get; set; }//帶入的抽出條件參數
        GarbeRa.UI.TalraRen.MIVENORTableInfoButton _miveNorTableGroup = new();//抽出鍵項目和匯入抽出條件和抽出欄位項目
        int _recordCount = default;//資料表資料筆數
        bool _isCloseByUser = true;//紀錄是否為使用者點叉叉
        /// <summary>
        /// The dialog starts with a width and height of 0, so the first SizeChanged has to set the
        /// border style before the size stays fixed.
        /// </summary>
        bool _isLoadingSize = true; // Dialog初始化Width和Height為0，需透過換FormBorderStyle事件才會固定大小
        List<TableColumnInfo> _columnList = new(); //此table傾巢欄位資訊集合
        GarbeRa.UI.TalraRen.InitializeProgressBar progressBar = new();//匯出進度條
        readonly List<TableColumnInfo> _allField = new() //全部欄位
        {
            new TableColumnInfo()
            {
                FieldName = "ALLFIELDS"
            }
        };

        System.Windows.Forms.FormWindowState? _ownerState = null;//紀錄原Caller的WindowState
        private const string SOURCE_FORDER_IN_PROJECT = "03_source";//原始檔資料夾
        private const string EXPORT_FORDER_IN_PROJECT = "05_export";
        #endregion
        public ExportForm()
        {
            InitializeComponent();
            SetingInit();//匯入之畫面初始化
            this.AddCloseWhenPressESC();
        }
        public void SetingInit()
        {
            cmbOutputTypeExportFile.ChangeSelectedItemCommittedClick = OnChangeOutputType;

             ToolTip toolTipbtnLink = new();
             toolTipbtnLink.SetToolTip(this.iconExpressionBuilder, Languages.ToolTip_ExpressionBuilder);

            //(原本寫在檔案.cs，後轉移至此初始化)
            this.cmbOutputTypeExportFile.GroupBoxName = Languages.Common_ExportFormat;
            this.cmbOutputCharacterQuotes.GroupBoxName = Languages.Common_CharacterQuotes;
            this.txtSheetName.GroupBoxName = Languages.Common_WorksheetName;

            this.cmbTypeBreakLine.GroupBoxName = Languages.Common_BreakLine;

            lblFormat.Visible = false;
            isFormatBtn.Visible = false;
            warningLbl.Visible = false;
        }

        private async void ExportForm_Load(object sender, EventArgs e)
        {
            progressBar.SetProgressBar(this);
            lbHelp.Visible = false;
            AddOpptionOutputTypeExportFile();
            OnChangeOutputType();

            this.mivenorFileSelect.ExportMode = true;
            this.lblTableName.Text = FunctionUtils.GetDisplayTableName(this._tablePath, this.lblTableName);
            //帶出savePath路徑的時候，帶一個04_table的預設路徑進去 (下面)
            var savePath = Path.Combine(
                Path.GetDirectoryName(AppSettingUtils.LastProjectPath),
                "04_table"
            );

            //沒有的話預設填原檔檔名為輸出檔名
            //源表格為：目前選取表格_表格A，但輸出檔名顯示出現（目前選取表格_表格A_1），故將_1截掉
            txtSheetName.Value = Path.GetFileNameWithoutExtension(_tablePath);

            #region init data
            //reload after recreate
            if (this._tableData == null)
            {
                // The table was not found (for example after it was recreated). The form closes
                // itself without the close prompt, and DisableButtonEvent lets the caller disable
                // the button that opened it.
                MessageUtil.ShowErrorMessage(string.Format(Languages._020020_024, Path.GetFileNameWithoutExtension(_tablePath)));
                // This must be set before Close, otherwise FormClosing would show the user-close
                // confirmation.
                _isCloseByUser = false;
                this.Close();
                DisableButtonEvent?.Invoke();
                return;
            }


            _columnList = _tableData
                            .Schemas.OrderBy(key => key.Index)
                            .Select(s => new TableColumnInfo
                            {
                                FieldName = s.DisplayName,
                                DataType = FunctionUtils.ConvertDataType(s.Type),
                                Format = s.DisplayFormat,
                                Index = s.Index
                            })
                            .ToList();

            #endregion


            _miveNorTableGroup = new MIVENORTableInfoButton
            {
                TableName = _tableData.Name,
                Columnlist = _columnList, //帶入column
                LabelName = Languages.Common_ExportKeyField,
                CommandExportOptions = this.CommandOptions,
                Dock = DockStyle.Fill,
                FeatureForm = "Export",
            };
            this.panelExport.Controls.Add(_miveNorTableGroup);

            if (!string.IsNullOrEmpty(FilterConditon))
            {
                this.mivenorTxtCondition.Value = FilterConditon;
            }

            //path 預帶該表格檔名
            string filestr = Path.GetFileNameWithoutExtension(_tablePath);
            this.mivenorFileSelect.FilePath = Path.Combine(Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), EXPORT_FORDER_IN_PROJECT)+"\\", filestr);
            // Only the bare file name is kept. GetExportPath later puts it back under the
            // project's 05_export folder and adds the extension.
            this.mivenorFileSelect.FilePath = Path.GetFileNameWithoutExtension(this.mivenorFileSelect.FilePath);
            if (this.CommandOptions != null)
            {
                // Restoring saved command options depends on the combo order set in
                // AddOpptionOutputTypeExportFile. For the export type, index 0 is CSV and 1 is
                // XLSX. For line breaks, index 1 is LF and 0 is anything else.
                this.cmbOutputTypeExportFile.SelectedIndex = this.CommandOptions.ExportType == "XLSX" ? 1 : 0;
                _miveNorTableGroup.LoadFieldExportKeyField();
                // A null qualifier selects index 2. A known mark maps to index 0 or 1, and an
                // unknown mark falls back to 0.
                this.cmbOutputCharacterQuotes.SelectedIndex = this.CommandOptions.Qualifier == null ? 2 : getIndexQuates(this.CommandOptions.Qualifier);
                this.cmbTypeBreakLine.SelectedIndex = this.CommandOptions.TypeBreakLine == "LF" ? 1 : 0;
                this.txtSheetName.Value = this.CommandOptions.SheetName;
                this.mivenorTxtCondition.Value = this.CommandOptions.FilterCondition;
                // A command-supplied path replaces the default name. When that path is null the
                // field becomes empty, and validation will then reject it.
                this.mivenorFileSelect.FilePath = this.CommandOptions.FilePathExport != null ? this.CommandOptions.FilePathExport : string.Empty;
                this.isFormatBtn.Checked = this.CommandOptions.IsFormat;
                this.cbZerosRecord.Checked = this.CommandOptions.IsEmptyRecord;
                // This is called again because the restored export type may have changed which
                // controls are visible and where they sit.
                OnChangeOutputType();
            }
        }
        /// <summary>
        /// 增加Option到畫面上
        /// </summary>
        private void AddOpptionOutputTypeExportFile()
        {
            for (var i = 0; i < AppConstant.OptionsTypeExportFile.Count; i++)
            {
                this.cmbOutputTypeExportFile.ItemsComboBox.Add(AppConstant.OptionsTypeExportFile[i].Display);
            }
            this.cmbOutputTypeExportFile.SelectedIndex = 0;
            for (var i = 0; i < AppConstant.OptionsTypeExportQualifier.Count; i++)
            {
                this.cmbOutputCharacterQuotes.ItemsComboBox.Add(AppConstant.OptionsTypeExportQualifier[i].Display);
            }
            this.cmbOutputCharacterQuotes.SelectedIndex = 0;

            for (var i = 0; i < AppConstant.OptionsTypeBreakLine.Count; i++)
            {
                this.cmbTypeBreakLine.ItemsComboBox.Add(AppConstant.OptionsTypeBreakLine[i].Display);
            }
            this.cmbTypeBreakLine.SelectedIndex = 0;
        }
        /// <summary>
        /// Index 0 is CSV, which shows the quote and line-break options and clears formatting.
        /// Index 1 is Excel, which shows the sheet name, formatting and warning. In both cases the
        /// empty-record row is moved under the last visible control.
        /// </summary>
        private void OnChangeOutputType()
        {
            if (cmbOutputTypeExportFile.SelectedIndex == 0)
            {
                cmbOutputCharacterQuotes.Visible = true;
                txtSheetName.Visible = false;
                lblFormat.Visible = false;
                isFormatBtn.Visible = false;
                warningLbl.Visible = false;
                isFormatBtn.Checked = false;

                this.cmbTypeBreakLine.Visible = true;
                this.cmbTypeBreakLine.Location = new Point(this.cmbOutputCharacterQuotes.Location.X, this.cmbOutputCharacterQuotes.Bottom + 20);
                var flblY = this.cmbTypeBreakLine.Bottom + 10;
                this.flLayoutEmptyRecord.Location = new Point(this.flLayoutEmptyRecord.Location.X, flblY);
            }
            else if (cmbOutputTypeExportFile.SelectedIndex == 1)
            {
                txtSheetName.Visible = true;
                cmbOutputCharacterQuotes.Visible = false;
                this.cmbTypeBreakLine.Visible = false;
                lblFormat.Visible = true;
                isFormatBtn.Visible = true;
                warningLbl.Visible = true;
                warningLbl.AutoSize = true;
                warningLbl.MaximumSize = new Size(this.cmbOutputCharacterQuotes.Width, 0);
                var flblY = this.warningLbl.Bottom + 10;
                this.flLayoutEmptyRecord.Location = new Point(this.flLayoutEmptyRecord.Location.X, flblY);
            }
        }

        /// <summary>
        /// This maps a quote character to its combo index: a double quote gives 0, a single quote
        /// gives 1, and anything else gives 0.
        /// </summary>
        private int getIndexQuates(string mark)
        {
            int result = 0;
            switch (mark)
            {
                case "\"":
                    result = 0;
                    break;
                case "'":
                    result = 1;
                    break;
                default:
                    break;
            }
            return result;
        }
        /// <summary>
        /// 检查输入参数是否为空或異常
        /// </summary>
        /// <returns></returns>
        private (bool, string) ValidateUserInput()
        {
            if (string.IsNullOrEmpty(this.mivenorFileSelect.FilePath))
            {
                return (false, Languages._999_999_989);
            }

            if (_miveNorTableGroup.GetSelectedColumn().Count == 0)
            {
                return (false, Languages._999_888_1010);
            }

            if (this.cmbOutputTypeExportFile.SelectedIndex == 1 &&
               string.IsNullOrEmpty(this.txtSheetName.Value.Trim()))
            {
                return (false, Languages._999_888_998);
            }

            return (true, string.Empty);
        }

#if false // Duplicate of FunctionUtils.ConvertDataType, which maps the schema types this project stores.
        /// <summary>
        /// This maps a schema type name to the one-letter backend type. Any type not listed gives
        /// an empty string.
        /// </summary>
        private static string ConvertDataType(string datatype)
        {
            var result = string.Empty;

            if (datatype == Services.Constants.DataType.NUMERIC.ToString())
            {
                result = Services.Constants.DataTypeToScriptInBackend.D.ToString();
            }
            else if (datatype == Services.Constants.DataType.TIMESTAMP.ToString())
            {
                result = Services.Constants.DataTypeToScriptInBackend.T.ToString();
            }
            else if (datatype == Services.Constants.DataType.TEXT.ToString())
            {
                result = Services.Constants.DataTypeToScriptInBackend.S.ToString();
            }
            else if (datatype == Services.Constants.DataType.BOOLEAN.ToString())
            {
                result = Services.Constants.DataTypeToScriptInBackend.L.ToString();
            }

            return result;
        }
#endif
        private void ShowCalculateForm(object sender, EventArgs e)
        {
            var calculateForm = new CalculateForm
            {
                Formula = this.mivenorTxtCondition.Value,
                TableParam = _tableData,
                ValidateForFilter = true
            };

            var res = calculateForm.ShowDialog(this);
            if (res == DialogResult.OK)
            {
                this.mivenorTxtCondition.Value = calculateForm.Formula;
            }
        }

        /// <summary>
        /// 檢查使用者成功全選所有欄位
        /// </summary>
        /// <returns></returns>
        private bool IsAllFields()
        {
            if (_miveNorTableGroup.GetSelectedColumn().Count != _columnList.Count)
            {
                return false;
            }

            bool ischange = true;
            for (var i = 0; i < this._columnList.Count; i++)
            {
                if (_miveNorTableGroup.GetSelectedIndex()[i] != i)
                {
                    ischange = false;
                    break;
                }
            }

            return ischange;
        }

        private void LblHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(new ProcessStartInfo()
            {
                UseShellExecute = true,
                FileName = "https://manage-staging.example/"
            });
        }
        private async void BtnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                var (result, message) = ValidateUserInput();
                if (result == false)
                {
                    MessageUtil.ShowErrorMessage(message);
                    return;
                }
                Form ownwer = (this as Form);
                ownwer.ShowLoading(true);
                var exportService = ServiceProvider.GetService<IExportService>();
                var selectIndexes = _miveNorTableGroup.GetSelectedColumn();
                string msg;
                // GetExportPath also checks the file name through CheckInvalidFieldName, so an
                // invalid name can end up in the ServiceException handler before any export
                // starts.
                if (System.IO.File.Exists(GetExportPath(mivenorFileSelect.FilePath)))
                {
                    var dlrResult = MessageUtil.ShowConfirmMessage(msg = string.Format(Languages.ResourceManager.GetString("020020-228")),"GARBERA");
                    if (dlrResult != DialogResult.Yes)
                    {
                        ownwer.HideLoading();
                        return;
                    }
                }
                else if (isFormatBtn.Checked)
                {
                    MessageUtil.ShowInforMessage(Languages._020020_234);
                }

                var model = new ExportModel()
                {
                    ExportFields = IsAllFields() ? _allField : _miveNorTableGroup.GetSelectedColumn(),
                    IfStatement = this.mivenorTxtCondition.Value.Trim(),
                    TablePath = _tableData.FileFullPath,
                    WorkSheetName = this.txtSheetName.Value.ToString().Trim(),
                    OutputFileType = (Services.Constants.OutputFileType)this.cmbOutputTypeExportFile.SelectedIndex,
                    OptionExportQuotationMark = (Services.Constants.OptionExportQuotationMark)this.cmbOutputCharacterQuotes.SelectedIndex,
                    TypeBreakLine = (Services.Constants.OptionTypeBreakLine)this.cmbTypeBreakLine.SelectedIndex,
                    OutputFilePath = this.mivenorFileSelect.FilePath,
                    IsFormatting = this.isFormatBtn.Checked,
                    IsEmptyRecord = cbZerosRecord.Checked,
                };

                var tablesFolder = Path.Combine(
                    Path.GetDirectoryName(AppSettingUtils.LastProjectPath),
                    "04_table");
                // A bare table file name is rooted under the project's 04_table folder; a path
                // already inside that folder is kept as is. The check is a plain string prefix, so
                // it depends on both paths being spelled the same way.
                model.TablePath = model.TablePath.StartsWith(tablesFolder) ? model.TablePath : Path.Combine(tablesFolder, model.TablePath);
                //clear reference data every time user export a new 
                FunctionUtils.ResetReferenceInfoByTableModel(_tableData);
                /* 
                 * 在這里验证公式中的字段是否有效，
                 * 如果无效，则返回错误信息，
                 * 并在错误信息中包含无效字段的名称
                 */
                if (!string.IsNullOrEmpty(model.IfStatement))
                {
                    // validate

                    var req = new ReqValidateFormula()
                    {
                        Table = _tableData,
                        IfStmt = model.IfStatement
                    };
                    // The filter is validated before the export begins. An invalid formula throws
                    // a ServiceException, which is handled below.
                    await ServiceProvider.GetService<IScriptService>().ValidateFormulaCondition(req);
                }

                // A null result from the export means nothing was written, so the dialog stays
                // open and the user can change settings and retry.
                var filePath = await exportService.ExecuteExport(model, progressBar.CallbackExecute);
                if (filePath != null)
                {
                    this.btnConfirm.Enabled = false;
                    this.btnCancel.Enabled = false;
                    // This is cleared before Close so that FormClosing does not ask the "really
                    // close?" question after a successful export.
                    _isCloseByUser = false;
                    ownwer.Close();
                }
                else
                {
                    ownwer.HideLoading();
                }
            }
            
            catch (ServiceException se)
            {

                Form ownwer = (this as Form);
                ownwer.HideLoading();
                // This error code is skipped silently, after the loading state has already been
                // cleared.
                if (se.ErrorCode == "999999999999")
                    return;
                if (se.IsForValidate())
                {
                    se.ShowFormValidate();
                    return;
                }
               
                MessageUtil.ShowErrorMessage(se.GetMessage());
            }
            catch (Exception ex)
            {
                // Exceptions whose inner source is System.Net.Sockets are swallowed here and the
                // loading overlay is left as it is. All other exceptions hide the overlay and are
                // rethrown.
                if (ex.InnerException?.Source != "System.Net.Sockets")
                {
                    Form ownwer = (this as Form);
                    ownwer.HideLoading();
                    throw;
                }
            }
        }

        /// <summary>
        /// 取得要輸出檔的路徑，
        /// </summary>
        /// <param name="savePath"></param>
        /// <returns></returns>
        private string GetExportPath(string savePath)
        {
            string expfolder = Path.Combine(AppSettingUtils.LastProjectInfo.Path, EXPORT_FORDER_IN_PROJECT);
            //if savePath is just "file_name"
            if (!savePath.Contains('\\'))
            {
                // This turns a doubled backslash in the folder path into ":\".
                savePath = Path.Combine(expfolder.Replace(@"\\", @":\"), savePath);
                //not contain .xlsx & file format is Excel
                if (!Path.GetFileName(savePath).Contains(".xlsx")
                    && cmbOutputTypeExportFile.SelectedIndex == 1)
                {
                    savePath = savePath + ".xlsx";
                }//not contain .csv & file format is CSV
                else if (!Path.GetFileName(savePath).Contains(".csv")
                    && cmbOutputTypeExportFile.SelectedIndex == 0)
                {
                    savePath = savePath + ".csv";
                }
            }

            var t = ServiceProvider.GetService<ITableService>();
            t.CheckInvalidFieldName(new List<string>() { Path.GetFileNameWithoutExtension(savePath) });

            return savePath;
        }
        private void BtnCancel_Click(object sender, EventArgs e)
        {

            this.Close();
        }

        /// <summary>
        /// Only a user-initiated close made while _isCloseByUser is set asks for confirmation. When
        /// the form closes itself, it is disabled instead so that nothing more can be clicked while
        /// it closes.
        /// </summary>
        private void ExportForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                //依是否使用者操作X Button決定是否需警告
                if (_isCloseByUser)
                {
                    var result = MessageUtil.ShowConfirmMessage(Languages._999_999_999, "GARBERA");//20230309_U1_WER-20230309_US1-76
                    if (result == DialogResult.No)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                else
                {
                    this.Enabled = false;
                }
            }
        }


        /// <summary>
        /// 確保Owner非多工時，在少數情況下，不會造成Child Form的Size改變
        /// 在ExportFrom中，只有隱含在Panel中的Calculation Panel的控件，切換Collapse Form會改變尺寸(Panel到PictureBox)，
        /// 在其他UI尺寸都不會改變，而此UI尺寸改變會造成Panel內顯示溢位，無法操作Collapse選項。
        /// 故加入此改變FormBorderStyle事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExportForm_SizeChanged(object sender, EventArgs e)
        {
            // The first SizeChanged only pins the border style to FixedDialog. Every later call
            // flips between FixedDialog and Sizable, and that switch is what keeps the dialog's
            // size fixed, as the summary above explains.
            if (this._isLoadingSize)
            {
                this.FormBorderStyle = FormBorderStyle.FixedDialog;
                this._isLoadingSize = false;
            }
            //每次呼叫。目的：固定大小
            else if (this.FormBorderStyle == FormBorderStyle.FixedDialog)
            {
                this.FormBorderStyle = FormBorderStyle.Sizable;
            }
            else if (this.FormBorderStyle == FormBorderStyle.Sizable)
            {
                this.FormBorderStyle = FormBorderStyle.FixedDialog;
            }

            // Keeping the warning label's width tied to the quote combo lets it wrap. For Excel,
            // the empty-record row is moved to sit just below the warning.
            warningLbl.MaximumSize = new Size(cmbOutputCharacterQuotes.Width, 0);
            if (cmbOutputTypeExportFile.SelectedIndex == 1)
            {
                var flblY = this.warningLbl.Bottom + 10;
                this.flLayoutEmptyRecord.Location = new Point(this.flLayoutEmptyRecord.Location.X, flblY);
            }

            if (this.Owner != null)
            {
                // This keeps the dialog's window state in step with its owner.
                this.SetWindowState(this.Owner);
            }
        }
    }
}

/*
 * Lets the user build one function expression (SPLIT, OFFSET, WORKDAY or EOMONTH) from column
 * pickers and text boxes, then checks it with the script service before handing it back. Before
 * showing the form, the caller fills FunctionName, ListData, TableParam, GetFunctionStrEvent and
 * optionally ItemUpdate. Load then reuses the same set of controls for the chosen function,
 * relabelling, filtering or hiding them. On confirm, MakeStrFunction builds the text, which is
 * added to TableParam as a temporary computed schema and sent to ValidateFormula. On success the
 * string goes to the callback and the form closes with OK, and the temporary schema is always
 * stripped again afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using static Forms.MIVENORFunctionsForm.SplitForm;
using GarbeRa.Services.Core;
using GarbeRa.Services.Models;
using GarbeRa.Services;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Utils;
using GarbeRa.Services.Constants;
using GarbeRa.UI.Properties;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Exceptions;

namespace Forms.MIVENORFunctionsForm
{
    public partial class SplitForm : Form
    {
        #region field
        /// <summary>
        /// The caller's table. Validation temporarily adds a schema to it and permanently rewrites
        /// its FileFullPath, because the request holds this same object.
        /// </summary>
        public Table TableParam = new Table();
        public string FunctionName;
        /// <summary>
        /// Load edits these entries in place, so the caller's FieldName values stay wrapped in
        /// brackets after the form closes.
        /// </summary>
        public List<TableColumnInfoDisplayFormat> ListData;
        public GetFunctionEvent GetFunctionStrEvent { get; set; }
        public Schema ItemUpdate { get; set; }
        #endregion

        /// <summary>
        /// Receives the final expression text once validation succeeds.
        /// </summary>
        public delegate void GetFunctionEvent(string str);

        public SplitForm()
        {
            InitializeComponent();
            // Add event listener press ESC to exit form
            this.AddCloseWhenPressESC();
        }

        private void FunctionsType1Form_Load(object sender, EventArgs e)
        {
            foreach (var c in ListData)
            {
                // Wraps each column name so that picker items and the generated expression refer
                // to columns as brackets, e.g. Amount becomes [Amount].
                c.FieldName = $"[{c.FieldName}]";
            }

            // Only WORKDAY and EOMONTH fill this list, using it to keep date columns whose
            // DisplayFormat is in it.
            List<string> acceptedFormat = new List<string>();
            switch (FunctionName)
            {
                case "SPLIT":
                    // SPLIT offers only columns of DataType "C". An index of -1 clears the first
                    // item that data binding would otherwise preselect.
                    cbx1.DataSource = ListData.Where(item => item.DataType == "C")
                            .Select(x => x.FieldName).ToList();
                    cbx1.SelectedIndex = -1;
                    groupBoxOption.Text = Languages.ResourceManager.GetString("FunctionsForm.Split.groupBoxOption.Text");
                    lbl1.Text = Languages.ResourceManager.GetString("FunctionsForm.Split.lbl1.Text");
                    lbl2.Text = Languages.ResourceManager.GetString("FunctionsForm.Split.lbl2.Text");
                    lbl3.Text = Languages.ResourceManager.GetString("FunctionsForm.Split.lbl3.Text");
                    lbl4.Text = Languages.ResourceManager.GetString("FunctionsForm.Split.lbl4.Text");
                    lblExplain1.Text = Languages.ResourceManager.GetString("FunctionsForm.Split.lblExplain1.Text");
                    lblExplain2.Text = Languages.ResourceManager.GetString("FunctionsForm.Split.lblExplain2.Text");
                    lblExplain3.Text = Languages.ResourceManager.GetString("FunctionsForm.Split.lblExplain3.Text");
                    lblExplain4.Text = Languages.ResourceManager.GetString("FunctionsForm.Split.lblExplain4.Text");
                    lblOther1.Text = Languages.ResourceManager.GetString("FunctionsForm.Split.lblOther1.Text");
                    // SPLIT reads cbx1 and txt2 to txt4, so the second picker is not needed.
                    cbx2.Visible = false;
                    break;
                case "OFFSET":
                    // OFFSET offers every column. DropDownList stops free typing, so cbx1.Text is
                    // either a bracketed column name or empty.
                    cbx1.DataSource = ListData
                        .Select(x => x.FieldName).ToList();
                    cbx1.SelectedIndex = -1;
                    cbx1.DropDownStyle = ComboBoxStyle.DropDownList;
                    groupBoxOption.Text = Languages.FunctionsForm_Offset_groupBoxOption_Text;
                    lbl1.Text = Languages.FunctionsForm_Offset_lbl1_Text;
                    lbl2.Text = Languages.FunctionsForm_Offset_lbl2_Text;
                    lblExplain1.Text = Languages.FunctionsForm_Offset_lblExplain1_Text;
                    lblExplain2.Text = Languages.FunctionsForm_Offset_lblExplain2_Text;
                    lblOther1.Text = Languages.FunctionsForm_Offset_lblOther1_Text;
                    txt3.Visible = false;
                    lbl3.Visible = false;
                    txt4.Visible = false;
                    lbl4.Visible = false;
                    cbx2.Visible = false;
                    lblExplain3.Visible = false;
                    lblExplain4.Visible = false;

                    break;
                case "WORKDAY":

                    acceptedFormat.AddRange(AppConstant.ListFormat_Y_M_D);
                    acceptedFormat.AddRange(AppConstant.ListFormat_Y_M_D_H_M);
                    acceptedFormat.AddRange(AppConstant.List_format_Y_M_D_H_M_S);
                    // Each picker gets its own list from a separate ToList. Binding one list
                    // instance to both would make them share one binding position, so they would
                    // move together.
                    cbx1.DataSource = ListData.Where(item => item.DataType == "D" && acceptedFormat.Contains(item.DisplayFormat))
                            .Select(x => x.FieldName).ToList();
                    cbx2.DataSource = ListData.Where(item => item.DataType == "D" && acceptedFormat.Contains(item.DisplayFormat))
                            .Select(x => x.FieldName).ToList();
                    cbx1.SelectedIndex = -1;
                    cbx2.SelectedIndex = -1;
                    groupBoxOption.Text = Languages.ResourceManager.GetString("FunctionsForm.Workday.groupBoxOption.Text");
                    lbl1.Text = Languages.ResourceManager.GetString("FunctionsForm.Workday.lbl1.Text");
                    lbl2.Text = Languages.ResourceManager.GetString("FunctionsForm.Workday.lbl2.Text");
                    lbl3.Text = Languages.ResourceManager.GetString("FunctionsForm.Workday.lbl3.Text");
                    lbl4.Text = Languages.ResourceManager.GetString("FunctionsForm.Workday.lbl4.Text");
                    lblExplain1.Text = Languages.ResourceManager.GetString("FunctionsForm.Workday.lblExplain1.Text");
                    lblExplain2.Text = Languages.ResourceManager.GetString("FunctionsForm.Workday.lblExplain2.Text");
                    lblExplain3.Text = Languages.ResourceManager.GetString("FunctionsForm.Workday.lblExplain3.Text");
                    lblExplain4.Text = Languages.ResourceManager.GetString("FunctionsForm.Workday.lblExplain4.Text");
                    lblOther1.Text = Languages.ResourceManager.GetString("FunctionsForm.Workday.lblOther1.Text");
                    // WORKDAY reads cbx1, cbx2, txt3 and txt4, so txt2 is hidden.
                    txt2.Visible = false;
                    break;
                case "EOMONTH":
                    acceptedFormat.AddRange(AppConstant.ListFormat_Y_M_D);
                    acceptedFormat.AddRange(AppConstant.ListFormat_Y_M_D_H_M);
                    acceptedFormat.AddRange(AppConstant.List_format_Y_M_D_H_M_S);
                    // EOMONTH also accepts year/month columns, and then removes every format
                    // listed in ListFormatTruncatedY.
                    acceptedFormat.Add("yyyy/mm");
                    acceptedFormat = acceptedFormat.Except(AppConstant.ListFormatTruncatedY).ToList();

                    cbx1.DataSource = ListData.Where(item => item.DataType == "D" && acceptedFormat.Contains(item.DisplayFormat))
                            .Select(x => x.FieldName).ToList();
                    cbx1.SelectedIndex = -1;
                    groupBoxOption.Text = Languages.FunctionsForm_EOMonth_groupBoxOption_Text;
                    lbl1.Text = Languages.FunctionsForm_EOMonth_lbl1_Text;
                    lbl2.Text = Languages.FunctionsForm_EOMonth_lbl2_Text;
                    lblExplain1.Text = Languages.FunctionsForm_EOMonth_lblExplain1_Text;
                    lblExplain2.Text = Languages.FunctionsForm_EOMonth_lblExplain2_Text;
                    lblOther1.Text = Languages.FunctionsForm_EOMonth_lblOther1_Text;
                    lbl3.Visible = false;
                    txt3.Visible = false;
                    txt4.Visible = false;
                    lbl4.Visible = false;
                    lblExplain3.Visible = false;
                    lblExplain4.Visible = false;
                    cbx2.Visible = false;
                    break;
                default: break;

            }
        }


        /// <summary>
        /// Inserts control text verbatim with no quoting or escaping. Unknown function names return
        /// an empty string, which ValidateFomular treats as nothing to confirm.
        /// </summary>
        private string MakeStrFunction()
        {
            string functionStr = string.Empty;
            switch (FunctionName)
            {
                case "SPLIT":
                    // The fourth argument is left out when txt4 is blank. For example, [Name], "-"
                    // and "1" give SPLIT([Name],-,1).
                    functionStr = txt4.Text == string.Empty ? $"SPLIT({cbx1.Text},{txt2.Text},{txt3.Text})" : $"SPLIT({cbx1.Text},{txt2.Text},{txt3.Text},{txt4.Text})";
                    break;
                case "OFFSET":
                    functionStr = $"OFFSET({cbx1.Text},{txt2.Text})";
                    break;
                case "WORKDAY":
                    string txt3Text = txt3.Text != string.Empty ? txt3.Text: string.Empty;
                    string txt4Text = txt4.Text != string.Empty ? txt4.Text : string.Empty;

                    // Chooses among four shapes depending on which optional arguments, txt3 and
                    // txt4, are filled in.
                    if (string.IsNullOrEmpty(txt3Text) && string.IsNullOrEmpty(txt4Text))
                    {
                        functionStr = $"WORKDAY({cbx1.Text},{cbx2.Text})";
                    }
                    else if (string.IsNullOrEmpty(txt4Text))
                    {
                        functionStr = $"WORKDAY({cbx1.Text},{cbx2.Text},{txt3.Text})";
                    }
                    else if (string.IsNullOrEmpty(txt3Text))
                    {
                        // The empty-string literal holds the third position so that txt4 stays
                        // fourth. For example, [Start], [End] and 5 give
                        // WORKDAY([Start],[End],"",5).
                        functionStr = $"WORKDAY({cbx1.Text},{cbx2.Text},\"\",{txt4.Text})";
                    }
                    else
                    {
                        functionStr = $"WORKDAY({cbx1.Text},{cbx2.Text},{txt3.Text},{txt4.Text})";
                    }
                    break;
                case "EOMONTH":
                    string txt2Text = txt2.Text != string.Empty ? txt2.Text : string.Empty;
                    string cbx1Text = cbx1.Text != string.Empty ? cbx1.Text : string.Empty;

                    if (string.IsNullOrEmpty(cbx1Text) && string.IsNullOrEmpty(txt2Text))
                    {
                        // Never returns empty, so EOMONTH is validated even when no inputs are
                        // filled in.
                        functionStr = $"EOMONTH()";
                    }
                    else if (string.IsNullOrEmpty(txt2Text))
                    {
                        functionStr = $"EOMONTH({cbx1.Text})";
                    }
                    else
                    {
                        functionStr = $"EOMONTH({cbx1.Text},{txt2.Text})";
                    }
                    break;
                default: break;
            }
            return functionStr;

        }

        /// <summary>
        /// Starts true, so Cancel, ESC and the title-bar close all go through the discard prompt in
        /// FormClosing.
        /// </summary>
        private bool _isCloseByUser = true;
        private async void btnConfirm_Click(object sender, EventArgs e)
        {
            // The handler is async void, so ValidateFomular catches everything itself to keep
            // exceptions from escaping.
            await ValidateFomular();
        }

        private async Task ValidateFomular()
        {
            // Returns before the loading overlay and the temporary schema are set up, so the
            // finally block is not needed here.
            if (string.IsNullOrEmpty(MakeStrFunction().Trim())) return;

            try
            {
                this.ShowLoading(false);
                // Builds a temporary computed column to carry the expression. When editing, it
                // reuses the edited item's name, display name and index. Otherwise the index
                // equals the current count, which places it after the existing schemas.
                IScriptService service = ServiceProvider.GetService<IScriptService>();
                // add schema
                Schema schema = new Schema()
                {
                    ScriptName = ItemUpdate != null ? ItemUpdate.ScriptName : "define_field_validate",
                    SqlName = "define_field_validate",
                    Type = "C",
                    DecimalPointDigits = 0,
                    DisplayName = ItemUpdate != null ? ItemUpdate.DisplayName : "define_field_validate",
                    IfStmt = "",
                    IsComputed = true,
                    Index = ItemUpdate != null ? ItemUpdate.Index : TableParam.Schemas.Count(),

                };
                schema.DefaultValue = MakeStrFunction().Trim();
                // Added to the table so that the validator sees the expression alongside the other
                // columns.
                TableParam.Schemas.Add(schema);


                var req = new ReqValidateFormula
                {
                    Table = TableParam,
                    Schema = schema,
                    IsCondition = false
                };

                // add property FileFullPath
                var path = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
                // The relative file name is resolved against the 04_table folder beside the last
                // opened project.
                req.Table.FileFullPath = Path.Combine(path, req.Table.FileFullPath);

                // A failure throws and jumps to the catch blocks, which leaves the form open for
                // corrections.
                await service.ValidateFormula(req);

                // This is cleared before Close so FormClosing skips the discard prompt on a
                // confirmed close (and before DialogResult, which raises it at once under Mono).
                _isCloseByUser = false;
                DialogResult = DialogResult.OK;
                // This is the caller's only way to receive the expression. It runs after
                // DialogResult is already OK.
                GetFunctionStrEvent(MakeStrFunction());
                Close();
               
            }
            catch (ServiceException sex)
            {
                // Validation-type service errors get their dedicated display, while other service
                // errors show as a plain message.
                if (sex.IsForValidate())
                {
                    sex.ShowFormValidate();
                }
                else MessageUtil.ShowErrorMessage(sex.GetMessage());
            }
            catch
            {
                // Any other exception type gets a generic error message.
                MessageUtil.ShowErrorMessage(Languages._001005_999);
            }
            finally
            {
                // Runs on both success and failure, including after Close. It removes every schema
                // whose SqlName is define_field_validate.
                this.HideLoading();
                // remove define_field_validate
                TableParam.Schemas = TableParam.Schemas.Where(item => item.SqlName != "define_field_validate").ToList();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // This close still passes through FormClosing, which asks for confirmation because
            // _isCloseByUser is true here.
            Close();
        }

        private void FunctionsType1Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only user-initiated closes can prompt. Closes for other reasons, such as application
            // shutdown, are never cancelled here.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (_isCloseByUser)
                {
                    // Answering No cancels the close and keeps the form open.
                    e.Cancel = MessageUtil.ShowConfirmMessage(Languages._999_999_999, "GARBERA") ==
                               DialogResult.No;
                }
                else e.Cancel = false;
            }
        }

        private void FunctionsForm_SizeChanged(object sender, EventArgs e)
        {
            // set sizeWindowsState to owner
            if (Owner != null)
            {
                // Passes the owner to SetWindowState on every size change. Nothing happens when
                // the form was shown without an owner.
                this.SetWindowState(Owner);
            }
        }
    }
}

/*
 * Lets the user build one formula call such as LENGTH, TRIM, MOD or DATETIME from table fields,
 * check it against the script service, and hand the text back to the caller. The caller sets
 * FunctionName, ListData, TableParam, optionally ItemUpdate, and the GetFunctionStrEvent callback
 * before the form loads. Load picks, per function, which fields fill the two combo boxes and which
 * captions show. Confirm turns the two selections into formula text, validates it by adding a
 * temporary computed schema to TableParam, then raises the callback and closes. The _isCloseByUser
 * flag decides whether closing asks the user for confirmation.
 */
using GarbeRa.Services;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.UI.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using GarbeRa.UI.Utils;

namespace Forms.MIVENORFunctionsForm
{
    public partial class LengthTrimFunctionForm : Form
    {
        public string FunctionName;
        /// <summary>
        /// Field list from the caller; Load rewrites each item's FieldName in place, so these
        /// objects keep the bracketed names after the form closes.
        /// </summary>
        public List<TableColumnInfoDisplayFormat> ListData;
        /// <summary>
        /// Called once with the formula text, only after the service accepts it; the caller must
        /// set it before confirming.
        /// </summary>
        public GetFunctionEvent GetFunctionStrEvent { get; set; }
        /// <summary>
        /// When set, its ScriptName, DisplayName and Index are used for the temporary schema sent
        /// for validation, in place of the fixed placeholder values.
        /// </summary>
        public Schema ItemUpdate { get; set; }
        /// <summary>
        /// True while a close should ask the user first; cleared just before a successful confirm
        /// closes the form.
        /// </summary>
        private bool _isCloseByUser = true;
        /// <summary>
        /// Table sent for validation; its Schemas list gets a temporary entry during validation,
        /// and its FileFullPath is rewritten relative to the project folder.
        /// </summary>
        public Table TableParam = new Table();

        public LengthTrimFunctionForm()
        {
            InitializeComponent();
            this.AddCloseWhenPressESC();
            // With the designer's FixedSingle border this leaves the dialog at a fixed size.
            this.MaximizeBox = false;
        }

        private void LengthFunctionForm_Load(object sender, EventArgs e)
        {
            // Each name is wrapped only once per load, e.g. "Price" becomes "[Price]", and the
            // bracketed form is what ends up in the formula; loading the form twice with the same
            // list would wrap the names again.
            foreach (var item in ListData)
            {
                item.FieldName = "[" + item.FieldName + "]";
            }
            // An unlisted FunctionName matches no case, so the combo boxes keep their designer
            // items and the captions keep their resource text.
            switch (FunctionName)
            {
                case "AGE":

                    // Both arguments accept only fields of type "D".
                    cbx1.DataSource = ListData.Where(item => item.DataType == "D").Select(x => x.FieldName).ToList();
                    cbx2.DataSource = ListData.Where(item => item.DataType == "D").Select(x => x.FieldName).ToList();

                    // Binding a DataSource selects its first item, so -1 clears the box and the
                    // user must pick; an unpicked box leaves empty text in the formula.
                    cbx1.SelectedIndex = -1;
                    cbx2.SelectedIndex = -1;

                    groupBoxOption.Text = Languages.FunctionsForm_Age_groupBoxOption_Text;
                    lbl1.Text = Languages.FunctionsForm_Age_lbl1_Text;
                    lbl2.Text = Languages.FunctionsForm_Age_lbl2_Text;
                    lblExplain1.Text = Languages.FunctionsForm_Age_lblExplain1_Text;
                    lblExplain2.Text = Languages.FunctionsForm_Age_lblExplain2_Text;
                    lblOther.Text = Languages.FunctionsForm_Age_lblOther1_Text;
                    break;
                case "LENGTH":
                    // Any field type is accepted; cbx2 gets no DataSource here and keeps the three
                    // designer items, with the first one preselected.
                    cbx1.DataSource = ListData.Select(x => x.FieldName).ToList();
                    cbx1.SelectedIndex = -1;
                    cbx2.SelectedIndex = 0;
                    groupBoxOption.Text = Languages.FunctionsForm_Length_groupBoxOption_Text;
                    lbl1.Text = Languages.FunctionsForm_Length_lbl1_Text;
                    lbl2.Text = Languages.FunctionsForm_Length_lbl2_Text;
                    lblExplain1.Text = Languages.FunctionsForm_Length_lblExplain1_Text;
                    lblExplain2.Text = Languages.FunctionsForm_Length_lblExplain2_Text;
                    lblOther.Text = Languages.FunctionsForm_Length_lblOther1_Text;
                    break;
                case "JIS":
                    cbx1.DataSource = ListData.Select(x => x.FieldName).ToList();  
                    cbx1.SelectedIndex = -1;
                    // The second argument is a fixed 0 or 1 with 0 preselected, rather than a
                    // field.
                    List<int?> options = new List<int?> { 0, 1 };
                   
                    cbx2.DataSource = options;
                    cbx2.SelectedIndex = 0;
                    groupBoxOption.Text = Languages.FunctionsForm_JIS_groupBoxOption_Text;
                    lbl1.Text = Languages.FunctionsForm_JIS_lbl1_Text;
                    lbl2.Text = Languages.FunctionsForm_JIS_lbl2_Text;
                    lblExplain1.Text = Languages.FunctionsForm_JIS_lblExplain1_Text;
                    lblExplain2.Text = Languages.FunctionsForm_JIS_lblExplain2_Text;
                    lblOther.Text = Languages.FunctionsForm_JIS_lblOther1_Text;
                    break;
                case "TRIM":
                    // Only "C" and "D" fields qualify; the option list offers 0 through 4 with 0
                    // preselected.
                    cbx1.DataSource = ListData.Where(x => x.DataType == "C" || x.DataType == "D").Select(x => x.FieldName).ToList();
                    cbx1.SelectedIndex = -1;
                    var options1 = new List<int?> { 0,1,2,3,4};

                    cbx2.DataSource = options1;
                    cbx2.SelectedIndex = 0;
                    groupBoxOption.Text = Languages.FunctionsForm_Trim_groupBoxOption_Text;
                    lbl1.Text = Languages.FunctionsForm_Trim_lbl1_Text;
                    lbl2.Text = Languages.FunctionsForm_Trim_lbl2_Text;
                    lblExplain1.Text = Languages.FunctionsForm_Trim_lblExplain1_Text;
                    lblExplain2.Text = Languages.FunctionsForm_Trim_lblExplain2_Text;
                    lblOther.Text = Languages.FunctionsForm_Trim_lblOther1_Text;
                    break;
                case "ULP":
                    // Only "C" fields qualify; the options are 0, 1 and 2.
                    cbx1.DataSource = ListData.Where(x => x.DataType == "C").Select(x => x.FieldName).ToList();
                    cbx1.SelectedIndex = -1;
                    var options2 = new List<int?> { 0,1,2,};

                    cbx2.DataSource = options2;
                    cbx2.SelectedIndex = 0;
                    groupBoxOption.Text = Languages.FunctionsForm_ULP_groupBoxOption_Text;
                    lbl1.Text = Languages.FunctionsForm_ULP_lbl1_Text;
                    lbl2.Text = Languages.FunctionsForm_ULP_lbl2_Text;
                    lblExplain1.Text = Languages.FunctionsForm_ULP_lblExplain1_Text;
                    lblExplain2.Text = Languages.FunctionsForm_ULP_lblExplain2_Text;
                    lblOther.Text = Languages.FunctionsForm_ULP_lblOther1_Text;
                    break;
                case "MOD":
                    // Both operands come from "F" or "N" fields, and both start empty.
                    cbx1.DataSource = ListData.Where(item => item.DataType == "F" || item.DataType == "N").Select(x => x.FieldName).ToList();
                    cbx2.DataSource = ListData.Where(item => item.DataType == "F" || item.DataType == "N").Select(x => x.FieldName).ToList();

                    cbx1.SelectedIndex = -1;
                    cbx2.SelectedIndex = -1;

                    groupBoxOption.Text = Languages.FunctionsForm_Mod_groupBoxOption_Text;
                    lbl1.Text = Languages.FunctionsForm_Mod_lbl1_Text;
                    lbl2.Text = Languages.FunctionsForm_Mod_lbl2_Text;
                    lblExplain1.Text = Languages.FunctionsForm_Mod_lblExplain1_Text;
                    lblExplain2.Text = Languages.FunctionsForm_Mod_lblExplain2_Text;
                    lblOther.Text = Languages.FunctionsForm_Mod_lblOther1_Text;
                    break;
                case "ROW":
                    // ROW, NOW and TODAY take no arguments, so only the group caption, lbl1 and
                    // lblOther stay visible.
                    groupBoxOption.Text = Languages.FunctionsForm_Row_groupBoxOption_Text;
                    lbl1.Text = Languages.FunctionsForm_Row_lbl1_Text;
                    lblOther.Text = Languages.FunctionsForm_Row_lblOther1_Text;
                    lbl2.Visible = false;
                    cbx1.Visible = false;
                    cbx2.Visible = false;
                    lblExplain1.Visible = false;
                    lblExplain2.Visible = false;
                    break;
                case "NOW":
                    groupBoxOption.Text = Languages.FunctionsForm_Now_groupBoxOption_Text;
                    lbl1.Text = Languages.FunctionsForm_Now_lbl1_Text;
                    lblOther.Text = Languages.FunctionsForm_Now_lblOther1_Text;
                    lbl2.Visible = false;
                    cbx1.Visible = false;
                    cbx2.Visible = false;
                    lblExplain1.Visible = false;
                    lblExplain2.Visible = false;

                    break;
                case "TODAY":
                    groupBoxOption.Text = Languages.FunctionsForm_Today_groupBoxOption_Text;
                    // TODAY reuses the NOW caption for lbl1.
                    lbl1.Text = Languages.FunctionsForm_Now_lbl1_Text;
                    lblOther.Text = Languages.FunctionsForm_Today_lblOther1_Text;
                    lbl2.Visible = false;
                    cbx1.Visible = false;
                    cbx2.Visible = false;
                    lblExplain1.Visible = false;
                    lblExplain2.Visible = false;
                    break;
                case "POWER":
                    cbx1.DataSource = ListData.Where(item => item.DataType == "F" || item.DataType == "N").Select(x => x.FieldName).ToList();
                    cbx2.DataSource = ListData.Where(item => item.DataType == "F" || item.DataType == "N").Select(x => x.FieldName).ToList();

                    cbx1.SelectedIndex = -1;
                    cbx2.SelectedIndex = -1;

                    groupBoxOption.Text = Languages.FunctionsForm_Power_groupBoxOption_Text;
                    lbl1.Text = Languages.FunctionsForm_Power_lbl1_Text;
                    lbl2.Text = Languages.FunctionsForm_Power_lbl2_Text;
                    lblExplain1.Text = Languages.FunctionsForm_Power_lblExplain1_Text;
                    lblExplain2.Text = Languages.FunctionsForm_Power_lblExplain2_Text;
                    lblOther.Text = Languages.FunctionsForm_Power_lblOther1_Text;
                    break;
                case "GOMONTH":
                    // Accepted display formats are the union of three constant lists plus
                    // "yyyy/mm", minus any format in ListFormatTruncatedY; only "D" fields whose
                    // DisplayFormat is in the result can be picked as the date.
                    List<string> acceptedFormat = new List<string>();
                    acceptedFormat.AddRange(AppConstant.ListFormat_Y_M_D);
                    acceptedFormat.AddRange(AppConstant.ListFormat_Y_M_D_H_M);
                    acceptedFormat.AddRange(AppConstant.List_format_Y_M_D_H_M_S);
                    acceptedFormat.Add("yyyy/mm");
                    
                    acceptedFormat = acceptedFormat.Except(AppConstant.ListFormatTruncatedY).ToList();
                    groupBoxOption.Text = Languages.FunctionsForm_GoMonth_groupBoxOption_Text;
                    lbl1.Text = Languages.FunctionsForm_GoMonth_lbl1_Text;
                    lblOther.Text = Languages.FunctionsForm_GoMonth_lblOther1_Text;
                    lbl2.Text = Languages.FunctionsForm_GoMonth_lbl2_Text;
                    lblExplain1.Text = Languages.FunctionsForm_GoMonth_lblExplain1_Text;
                    lblExplain2.Text = Languages.FunctionsForm_GoMonth_lblExplain2_Text;
                    // Lets the explanation label grow to fit its GOMONTH text.
                    this.lblExplain2.AutoSize = true;
                    cbx1.DataSource = ListData.Where(item => item.DataType == "D" && acceptedFormat.Contains(item.DisplayFormat)).Select(x => x.FieldName).ToList();
                    // The month count must come from an "N" field.
                    cbx2.DataSource = ListData.Where(item => item.DataType == "N").Select(x => x.FieldName).ToList();

                    cbx1.SelectedIndex = -1;
                    cbx2.SelectedIndex = -1;
                    break;
                case "LEADINGZEROS":
                   
                    groupBoxOption.Text = Languages.FunctionsForm_Leadingzeros_groupBoxOption_Text;
                    lbl1.Text = Languages.FunctionsForm_Leadingzeros_lbl1_Text;
                    lblOther.Text = Languages.FunctionsForm_Leadingzeros_lblOther1_Text;
                    lbl2.Text = Languages.FunctionsForm_Leadingzeros_lbl2_Text;
                    lblExplain1.Text = Languages.FunctionsForm_Leadingzeros_lblExplain1_Text;
                    lblExplain2.Text = Languages.FunctionsForm_Leadingzeros_lblExplain2_Text;

                    // The value can be "N", "F" or "C", but the length argument only "N" or "F".
                    cbx1.DataSource = ListData.Where(item => item.DataType == "N" || item.DataType == "F" || item.DataType == "C").Select(x => x.FieldName).ToList();
                    cbx2.DataSource = ListData.Where(item => item.DataType == "N" || item.DataType == "F").Select(x => x.FieldName).ToList();

                    cbx1.SelectedIndex = -1;
                    cbx2.SelectedIndex = -1;
                    break;
                case "STRING":
                    cbx1.DataSource = ListData.Where(item => item.DataType == "F" || item.DataType == "N").Select(x => x.FieldName).ToList();
                    // The value comes from "F" or "N" fields and the second argument only from "N"
                    // fields.
                    cbx2.DataSource = ListData.Where(item => item.DataType == "N").Select(x => x.FieldName).ToList();

                    cbx1.SelectedIndex = -1;
                    cbx2.SelectedIndex = -1;

                    groupBoxOption.Text = Languages.FunctionsForm_STRING_groupBoxOption_Text;
                    lbl1.Text = Languages.FunctionsForm_STRING_lbl1_Text;
                    lbl2.Text = Languages.FunctionsForm_STRING_lbl2_Text;
                    lblExplain1.Text = Languages.FunctionsForm_STRING_lblExplain1_Text;
                    lblExplain2.Text = Languages.FunctionsForm_STRING_lblExplain2_Text;
                    lblOther.Text = Languages.FunctionsForm_STRING_lblOther1_Text;
                    break;

                case "DATETIME":
                    var listTest = new List<string>();

                    // Turns each date-time format into a quoted option. When it holds "y" or "d",
                    // y and d are upper-cased and only the first "mm" becomes "MM", so "yyyy/mm/dd
                    // hh:mm" becomes "YYYY/MM/DD hh:mm". A format with neither letter is only
                    // quoted.
                    for (int i = 0; i < AppConstant.OptionsFormatDateTime.Count; i++)
                    {
                        var temp = AppConstant.OptionsFormatDateTime[i].Display;
                        if(temp.Contains("y") == true || temp.Contains("d"))
                        {
                            temp = temp.Replace("y", "Y").Replace("d", "D");
                            var regex = new Regex(Regex.Escape("mm"));
                            temp = regex.Replace(temp, "MM", 1);
                        }
                        listTest.Add("\"" + temp + "\"");
                    }
                       
                    var listDateTime = ListData.Where(item => item.DataType == "D").Select(x => x.FieldName).ToList();
                    // The quoted "OS TIME" entry goes first and is preselected, so cbx1 is never
                    // empty here; the format box starts empty.
                    listDateTime.Insert(0, "\"OS TIME\"");
                    cbx1.DataSource = listDateTime;
                    cbx1.SelectedIndex = 0;
                    cbx2.DataSource = listTest;
                    cbx2.SelectedIndex = -1;
                    groupBoxOption.Text = Languages.FunctionsForm_DATETIME_groupBoxOption_Text;
                    lbl1.Text = Languages.FunctionsForm_DATETIME_lbl1_Text;
                    lbl2.Text = Languages.FunctionsForm_DATETIME_lbl2_Text;
                    lblExplain1.Text = Languages.FunctionsForm_DATETIME_lblExplain1_Text;
                    lblExplain2.Text = Languages.FunctionsForm_DATETIME_lblExplain2_Text;
                    lblOther.Text = Languages.FunctionsForm_DATETIME_lblOther1_Text;
                    break;
            }


        }
        /// <summary>
        /// Builds the formula text from the current combo text, so it reflects what is typed as
        /// well as what is picked. Every listed function yields non-empty text, even with nothing
        /// chosen (MOD gives "MOD(,)"); only an unlisted FunctionName gives an empty string.
        /// </summary>
        private string MakeStrFunction()
        {
            string  str = string.Empty;
            switch (FunctionName)
            {
                case "AGE":
                    str = $"AGE({cbx1.Text},{cbx2.Text})";
                    // A blank second date drops the second argument: "[A]" with nothing in cbx2
                    // gives "AGE([A])" instead of "AGE([A],)".
                    if(cbx2.Text.Trim() == "")
                    {
                        str = "AGE(" + cbx1.Text + ")";
                    }    
                    break;
                case "LENGTH":
                    str = $"LENGTH({cbx1.Text},{cbx2.Text})";
                    break;
                case "TRIM":
                    str = $"TRIM({cbx1.Text},{cbx2.Text})";
                    break;
                case "JIS":
                    str = $"JIS({cbx1.Text},{cbx2.Text})";
                    break;
                case "ULP":
                    str = $"ULP({cbx1.Text},{cbx2.Text})";
                    break;
                case "MOD":
                    str = $"MOD({cbx1.Text},{cbx2.Text})";
                    break;
                case "ROW":
                    str = $"ROW()";
                    break;
                case "NOW":
                    str = $"NOW()";
                    break;
                case "TODAY":
                    str = $"TODAY()";
                    break;
                case "POWER":
                    str = $"POWER({cbx1.Text},{cbx2.Text})";
                    break;
                case "GOMONTH":
                    str = $"GOMONTH({cbx1.Text},{cbx2.Text})";
                    break;
                case "LEADINGZEROS":
                    str = $"LEADINGZEROS({cbx1.Text},{cbx2.Text})";
                    break;
                case "STRING":
                    str = $"STRING({cbx1.Text},{cbx2.Text})";
                    break;
                case "DATETIME":
                    str = $"DATETIME({cbx1.Text},{cbx2.Text})";
                    // Writes the quoted OS TIME literal itself, without any spaces the user may
                    // have typed around it.
                    if (cbx1.Text.Trim() == "\"OS TIME\"")
                    {
                        str = "DATETIME(\"OS TIME\"," + cbx2.Text + ")";
                    }    
                    break;
            }
            return str;
        }
        /// <summary>
        /// async void because it is an event handler; ValidateFomular catches the service and other
        /// errors itself, so none reach the message loop.
        /// </summary>
        private async void btnConfirm_Click(object sender, EventArgs e)
        {
            await ValidateFomular();
        }
        /// <summary>
        /// Validates the formula on the service and completes the dialog only on success. The
        /// temporary schema is appended to TableParam.Schemas before the call and removed in
        /// finally, so the caller's table never keeps it, whatever the outcome.
        /// </summary>
        private async Task ValidateFomular()
        {
            // Stops before any service call when there is nothing to validate, which happens only
            // for an unlisted FunctionName.
            if (string.IsNullOrEmpty(MakeStrFunction().Trim()))
            {
                return;
            }
            try
            {
                this.ShowLoading(false);
                var service = ServiceProvider.GetService<IScriptService>();
                // The formula goes in as the DefaultValue of a computed "C" schema. Without
                // ItemUpdate it takes placeholder names and the next free index: with 5 existing
                // schemas, Index is 5.
                Schema tempSchema = new Schema()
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
                tempSchema.DefaultValue = MakeStrFunction().Trim();
                TableParam.Schemas.Add(tempSchema);
                var req = new ReqValidateFormula()
                {
                    Table = TableParam,
                    Schema = tempSchema,
                    IsCondition = false,

                };
                // Table files are looked up in the "04_table" folder next to the last project
                // file. req.Table is TableParam itself, so this rewrites the caller's
                // FileFullPath; a path that is already rooted is kept as it is by Path.Combine.
                string relativePath = Path.Combine(Path.GetDirectoryName(GarbeRa.Services.Utils.AppSettingUtils.LastProjectPath), "04_table");
                req.Table.FileFullPath = Path.Combine(relativePath, req.Table.FileFullPath);
                // Any failure throws here, skipping the callback and close, so the form stays open
                // for another try.
                var res = await service.ValidateFormula(req);
                // Clearing the flag before Close stops FormClosing from asking for confirmation
                // after a successful confirm (and before DialogResult, which raises it at once under Mono).
                this._isCloseByUser = false;
                this.DialogResult = DialogResult.OK;
                // The text is rebuilt from the controls, which are unchanged since validation, so
                // the caller gets the same formula that passed.
                GetFunctionStrEvent(MakeStrFunction());
                this.Close();
            }
            catch (ServiceException ex)
            {
                // Validation errors are shown in the validation form, and the dialog stays open
                // for correction.
                if (ex.IsForValidate())
                {
                    ex.ShowFormValidate();
                    return;
                }
                MessageUtil.ShowErrorMessage(ex.GetMessage());
            }
            catch
            {
                // Any other failure shows a generic error message and keeps the dialog open.
                MessageUtil.ShowErrorMessage(Languages._001005_999);
            }
            finally
            {
                this.HideLoading();
                // Removes every schema whose SqlName is "define_field_validate", not just the one
                // added here, and replaces Schemas with a new list instance.
                TableParam.Schemas = TableParam.Schemas.Where(item => item.SqlName != "define_field_validate").ToList();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Goes through FormClosing, so the user is asked to confirm while _isCloseByUser is
            // still true.
            this.Close();
        }

        /// <summary>
        /// Handles the FormClosing event. Only UserClosing closes are checked: while the flag is
        /// set the confirmation decides, and answering No cancels the close; after a successful
        /// confirm the close goes through. Closes for any other reason are never cancelled here.
        /// </summary>
        private void FindFunctionForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (this._isCloseByUser)
                {
                    e.Cancel = MessageUtil.ShowConfirmMessage(Languages._999_999_999, "GARBERA") == DialogResult.No;
                    return;
                }
                e.Cancel = false;
            }
        }

        /// <summary>
        /// On each resize of an owned form, the owner is passed to SetWindowState; a form with no
        /// owner is left alone.
        /// </summary>
        private void FindFunctionForm_SizeChanged(object sender, EventArgs e)
        {
            if (this.Owner != null)
            {
                this.SetWindowState(this.Owner);
            }
        }

        /// <summary>
        /// Callback type for GetFunctionStrEvent; it receives the formula text, for example
        /// "MOD([A],[B])".
        /// </summary>
        public delegate void GetFunctionEvent(string str);
    }
}

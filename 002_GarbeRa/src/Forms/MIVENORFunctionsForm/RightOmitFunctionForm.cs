/*
 * Builds a RIGHT or OMIT formula from field and option pickers, checks it through the script
 * service and hands the text back to the caller. Callers set FunctionName, ListData, TableParam
 * and GetFunctionStrEvent (and ItemUpdate when editing) before the form loads. Load fills the
 * pickers and captions for the chosen function, and MakeStrFunction turns the current picks into
 * the formula text. On confirm, ValidateFomular adds a temporary schema to TableParam and
 * validates it, then removes it. On success it passes the formula to the callback and closes
 * without the leave prompt that FormClosing shows otherwise.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using GarbeRa.Services;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen.CustomControl;
using GarbeRa.UI.Utils;

namespace Forms.MIVENORFunctionsForm
{
    public partial class RightOmitFunctionForm : Form
    {
        /// <summary>
        /// Only "RIGHT" and "OMIT" are handled; any other value leaves the designer defaults and
        /// makes MakeStrFunction return an empty string.
        /// </summary>
        public string FunctionName;
        public delegate void GetFunctionEvent(string str);
        /// <summary>
        /// Invoked without a null check after a successful validation, so it must be set before
        /// confirm or a NullReferenceException is thrown.
        /// </summary>
        public GetFunctionEvent GetFunctionStrEvent { get; set; }

        //Table info
        public Table TableParam = new Table();
        /// <summary>
        /// Its items are changed in place on load, so the caller's objects keep the bracketed field
        /// names afterwards.
        /// </summary>
        public List<TableColumnInfoDisplayFormat> ListData;

        /// <summary>
        /// When non-null, its ScriptName, DisplayName and Index are reused for the temporary
        /// schema; when null, that schema gets default names and is indexed after the existing
        /// schemas.
        /// </summary>
        public Schema ItemUpdate { get; set; }
        /// <summary>
        /// Stays true until a confirm succeeds, so every other close asks the user first.
        /// </summary>
        private bool _isCloseByUser = true;

        public RightOmitFunctionForm()
        {
            InitializeComponent();
            this.AddCloseWhenPressESC();
            this.MaximizeBox = false;
        }

        private void RightFunctionForm_Load(object sender, System.EventArgs e)
        {
            // Each field name is wrapped in brackets, e.g. Amount becomes [Amount]; loading again
            // with the same list would wrap it twice.
            foreach (var item in ListData)
            {
                item.FieldName = $"[{item.FieldName}]";
            }
            switch (FunctionName)
            {
                case "RIGHT":
                    {
                        // Selection is cleared after binding so no field is chosen until the user
                        // picks one.
                        cbx1.DataSource = ListData.Select(x => x.FieldName).ToList();
                        cbx1.SelectedIndex = -1;
                        cbx3.SelectedIndex = 0;

                        //Load form language
                        groupBoxOption.Text = Languages.FunctionsForm_Right_groupBoxOption_Text;
                        lbl1.Text = Languages.FunctionsForm_Right_lbl1_Text;
                        lbl2.Text = Languages.FunctionsForm_Right_lbl2_Text;
                        lbl3.Text = Languages.FunctionsForm_Right_lbl3_Text;
                        lblExplain1.Text = Languages.FunctionsForm_Right_lblExplain1_Text;
                        lblExplain2.Text = Languages.FunctionsForm_Right_lblExplain2_Text;
                        lblExplain3.Text = Languages.FunctionsForm_Right_lblExplain3_Text;
                        lblOther.Text = Languages.FunctionsForm_Right_lblOther1_Text;

                        break;
                    }
                case "OMIT":
                    {
                        // OMIT takes a second field instead of a typed value, so cbx2 replaces
                        // txt1.
                        cbx2.Visible = true;
                        cbx1.DataSource = ListData.Select(x => x.FieldName).ToList();
                        cbx1.SelectedIndex = -1;
                        cbx2.DataSource = ListData.Select(x => x.FieldName).ToList();
                        cbx2.SelectedIndex = -1;
                        cbx3.SelectedIndex = 0;
                        txt1.Visible = false;

                        //Load form language
                        groupBoxOption.Text = Languages.FunctionsForm_Omit_groupBoxOption_Text;
                        lbl1.Text = Languages.FunctionsForm_Omit_lbl1_Text;
                        lbl2.Text = Languages.FunctionsForm_Omit_lbl2_Text;
                        lbl3.Text = Languages.FunctionsForm_Omit_lbl3_Text;
                        lblExplain1.Text = Languages.FunctionsForm_Omit_lblExplain1_Text;
                        lblExplain2.Text = Languages.FunctionsForm_Omit_lblExplain2_Text;
                        lblExplain3.Text = Languages.FunctionsForm_Omit_lblExplain3_Text;
                        lblOther.Text = Languages.FunctionsForm_Omit_lblOther1_Text;
                    }
                    break;
            }
        }
        /// <summary>
        /// Joins the picks with commas in argument order, e.g. [Name], 3 and the cbx3 text give
        /// RIGHT([Name],3,&lt;cbx3 text&gt;); empty picks leave empty slots rather than stopping
        /// the build.
        /// </summary>
        private string MakeStrFunction()
        {
            //Default return value for function txtBox
            string returnFunction = string.Empty;

            var cbx1SelectedValue = cbx1.Text == string.Empty ? ""
                                                            : cbx1.Text;

            var cbx2SelectedValue = cbx2.Text == string.Empty ? ""
                                                            : cbx2.Text;
            switch (FunctionName)
            {
                case "RIGHT":
                    returnFunction = $"RIGHT({cbx1SelectedValue},{txt1.Text},{cbx3.Text})";
                    break;

                case "OMIT":
                    returnFunction = $"OMIT({cbx1SelectedValue},{cbx2SelectedValue},{cbx3.Text})";
                    break;
            }
            return returnFunction;
        }

        #region Button event
        private async void btnConfirm_Click(object sender, System.EventArgs e)
        {
            await ValidateFomular();
        }
        #endregion

        private async Task ValidateFomular()
        {
            // Only an unknown FunctionName makes this empty, and then nothing is validated.
            if (string.IsNullOrEmpty(MakeStrFunction().Trim()))
            {
                return;
            }
            try
            {
                this.ShowLoading();
                var _S1120_ScriptApplication = ServiceProvider.GetService<IScriptService>();
                // The fixed SqlName marks this schema as temporary so the finally block can find
                // and remove it.
                var schema = new Schema
                {
                    ScriptName = ItemUpdate != null ? ItemUpdate.ScriptName : "define_field_validate",
                    SqlName = "define_field_validate",
                    Type = "C",
                    DecimalPointDigits = 0,
                    DisplayName = ItemUpdate != null ? ItemUpdate.DisplayName : "define_field_validate",
                    IfStmt = "",
                    IsComputed = true,
                    Index = ItemUpdate != null ? ItemUpdate.Index : TableParam.Schemas.Count()
                };
                // The formula under test is carried as the computed field's default value.
                schema.DefaultValue = MakeStrFunction().Trim();
                TableParam.Schemas.Add(schema);
                var reqValidateFormula = new ReqValidateFormula
                {
                    Table = TableParam,
                    Schema = schema,
                    IsCondition = false
                };

                string projectFolder = Path.GetDirectoryName(AppSettingUtils.LastProjectPath);
                var tableFolder = Path.Combine(projectFolder, "04_table");
                // The table file path is resolved under the 04_table folder beside the last opened
                // project.
                reqValidateFormula.Table.FileFullPath = Path.Combine(tableFolder, reqValidateFormula.Table.FileFullPath);

                await _S1120_ScriptApplication.ValidateFormula(reqValidateFormula);


                // Clearing this flag before Close lets FormClosing skip the leave-without-saving
                // prompt for a successful confirm (and before DialogResult, which raises it at once under Mono).
                _isCloseByUser = false;
                this.DialogResult = DialogResult.OK;
                // The callback gets the formula untrimmed, while validation used the trimmed text.
                GetFunctionStrEvent.Invoke(MakeStrFunction());
                this.Close();

            }
            catch (ServiceException ex)
            {
                // Service errors flagged for validation open the validation display; other
                // failures show a message, and either way the form stays open for correction.
                if (ex.IsForValidate())
                {
                    ex.ShowFormValidate();
                }
                else
                {

                    MessageUtil.ShowErrorMessage(ex.GetMessage());
                }
            }
            catch
            {
                MessageUtil.ShowErrorMessage(Languages._001005_999);
            }
            finally
            {
                this.HideLoading();
                // Runs on success and failure alike, so TableParam loses every schema with the
                // temporary SqlName and is left as it was before the attempt.
                TableParam.Schemas = TableParam.Schemas.Where(item => item.SqlName != "define_field_validate").ToList();
            }
        }
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Close raises FormClosing as a user close, so cancelling also goes through the
            // confirmation prompt.
            this.Close();
        }

        #region Event handler
        private void FindFunctionForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (_isCloseByUser == true)
                {
                    // Answering No cancels the close and keeps the form open; closes for other
                    // reasons are never blocked here.
                    e.Cancel = MessageUtil.ShowConfirmMessage(Languages._999_999_999, "GARBERA") == DialogResult.No;
                }
                else
                {
                    e.Cancel = false;
                }
            }
        }

        private void FindFunctionForm_SizeChanged(object sender, System.EventArgs e)
        {
            // Forms shown without an owner skip this, since SetWindowState is given the owner.
            if (Owner != null)
            {
                this.SetWindowState(Owner);
            }
        }
        #endregion
    }
}

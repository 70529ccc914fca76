/*
 * Builds a FIND(...) formula string from a text box and three combo boxes, checks it through the
 * script service and passes it back through GetFunctionStrEvent. Load wraps each ListData field
 * name in brackets and offers those names in cbx3 when FunctionName is "FIND". Confirm appends a
 * temporary computed schema with SqlName "define_field_validate" to TableParam.Schemas, validates
 * it, and strips every schema with that SqlName in finally, whatever the outcome. ListData and
 * GetFunctionStrEvent must be set before the form loads or confirms, and _isCloseByUser decides
 * whether closing asks the user first.
 */
using GarbeRa.Services;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;
using static GarbeRa.Services.Core.ServiceProvider;

namespace Forms.MIVENORFunctionsForm
{
    public partial class FindFunctionForm : Form
    {
        public String FunctionName = string.Empty;

        public List<TableColumnInfoDisplayFormat>? ListData;


        public delegate void GetFunctionEvent(String str);
        public GetFunctionEvent GetFunctionStrEvent { get; set; }
        public Schema ItemUpdate { get; set; }
        public FindFunctionForm()
        {
            InitializeComponent();
            this.AddCloseWhenPressESC();

            this.MaximizeBox = false;
        }

        private void FindFunctionForm_Load(object sender, EventArgs e)
        {
           

            // The brackets are written into the caller's own items, so "Name" is stored as
            // "[Name]" in ListData itself.
            foreach (var item in ListData)
            {
                item.FieldName = "[" + item.FieldName + "]";
            }

            //Add list pane
            var list = new List<string>();

            if (FunctionName == "FIND")
            {
                list.AddRange(ListData.Select(x => x.FieldName).ToList());
                cbx3.DataSource = list;
                // An empty selection keeps the fourth FIND argument out of the formula until the
                // user picks a field.
                cbx3.SelectedIndex = -1;
                cbx2.SelectedIndex = 0;
                cbx1.SelectedIndex = 0;

                /// set text multi language
                groupBoxOption.Text = Languages.FunctionsForm_Find_groupBoxOption_Text;
                lbl1.Text = Languages.FunctionsForm_Find_lbl1_Text;
                lbl2.Text = Languages.FunctionsForm_Find_lbl2_Text;
                lbl3.Text = Languages.FunctionsForm_Find_lbl3_Text;
                lb4.Text = Languages.FunctionsForm_Find_lbl4_Text;
                // Shifts the label 3 pixels up on each load, after the resource layout has placed
                // it.
                lblExplain1.Location = new Point(lblExplain1.Location.X, lblExplain1.Location.Y - 3);
                lblExplain1.Text = Languages.FunctionsForm_Find_lblExplain1_Text;
                lblExplain2.Text = Languages.FunctionsForm_Find_lblExplain2_Text;
                lblExplain3.Text = Languages.FunctionsForm_Find_lblExplain3_Text;
                lblExplain4.Text = Languages.FunctionsForm_Find_lblExplain4_Text;
                lblOther.Text = Languages.FunctionsForm_Find_lblOther1_Text;
            }
        }

        private String MakeStrFunction()
        {
            String str = string.Empty;
            string endChar = (this.cbx3.Text == string.Empty) ? string.Empty : this.cbx3.Text ?? "";
            if (this.FunctionName == "FIND")
            {
                // Example: txt1 "abc", cbx1 "x", cbx2 "y", no field gives "FIND(abc,x,y)"; with
                // field "[Col]" it gives "FIND(abc,x,y,[Col])". Values are inserted as typed,
                // without quoting.
                str = (string.IsNullOrEmpty(endChar)) ?
                      $"FIND({this.txt1.Text},{this.cbx1.Text},{this.cbx2.Text})" :
                      $"FIND({this.txt1.Text},{this.cbx1.Text},{this.cbx2.Text},{endChar})";
            }

            return str;
        }

        private async void btnConfirm_Click(object sender, EventArgs e)
        {
            await ValidateFomular();
        }

        private async Task ValidateFomular()
        {
            // For any FunctionName other than "FIND" the string is empty, so confirming does
            // nothing.
            if (string.IsNullOrEmpty(MakeStrFunction().Trim()))
            {
                return;
            }

            try
            {
                this.ShowLoading(false);
                var service = ServiceProvider.GetService<IScriptService>();
                // When editing, the existing schema's name, display name and index are reused;
                // otherwise Index is the count, the position the schema takes once appended.
                var schemaValidate = new Schema
                {
                    ScriptName = this.ItemUpdate != null ? this.ItemUpdate.ScriptName : "define_field_validate",
                    SqlName = "define_field_validate",
                    Type = "C",
                    DecimalPointDigits = 0,
                    DisplayName = this.ItemUpdate != null ? this.ItemUpdate.DisplayName : "define_field_validate",
                    IfStmt = "",
                    IsComputed = true,
                    Index = this.ItemUpdate != null ? this.ItemUpdate.Index : TableParam.Schemas.Count(),
                };
                schemaValidate.DefaultValue = MakeStrFunction().Trim();
                TableParam.Schemas.Add(schemaValidate);
                var req = new ReqValidateFormula() { Table = TableParam, Schema = schemaValidate, IsCondition = false };
                // req.Table is TableParam itself, so this rewritten path stays on TableParam; the
                // finally block does not restore it.
                req.Table.FileFullPath =  System.IO.Path.Combine(System.IO.Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table", req.Table.FileFullPath);
                await service.ValidateFormula(req);

                // Cleared before Close so FormClosing skips the confirmation once a valid formula
                // has been handed back; before DialogResult too, which raises FormClosing at once under Mono.
                this._isCloseByUser = false;
                this.DialogResult = DialogResult.OK;

                // The string is rebuilt from the current control values; a null handler would
                // throw here and fall into the general catch.
                this.GetFunctionStrEvent.Invoke(MakeStrFunction());
                this.Close();

            }
            catch (ServiceException ex)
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
            catch
            {
                MessageUtil.ShowErrorMessage(Languages._001005_999);
            }
            finally
            {
                this.HideLoading();
                // Runs after success and failure alike, and removes any schema with this SqlName,
                // not only the one added above.
                TableParam.Schemas = TableParam.Schemas.Where(item => item.SqlName != "define_field_validate").ToList();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Stays true until a formula validates, so every earlier close asks for confirmation.
        /// </summary>
        private bool _isCloseByUser = true;

        private void FindFunctionForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Close() from btnCancel also reports UserClosing, so the Cancel button asks too.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (_isCloseByUser)
                {
                    // Answering No cancels the close and keeps the form open.
                    e.Cancel = MessageUtil.ShowConfirmMessage(Languages._999_999_999, "GARBERA") == DialogResult.No;
                }
                else
                {
                    e.Cancel = false;
                }
            }
        }

        private void FindFunctionForm_SizeChanged(object sender, EventArgs e)
        {
            if (Owner != null)
            {
                this.SetWindowState(Owner);
            }
        }
        /// <summary>
        /// Shared with the validation request, which adds to and replaces its Schemas list and
        /// rewrites its FileFullPath.
        /// </summary>
        public Table TableParam = new Table();
    }
}

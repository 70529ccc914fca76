/*
 * Builds a MATCH formula from three option controls, validates it through the script service
 * against a temporary computed column added to TableParam, and on success passes the string to
 * GetFunctionStrEvent and closes with OK. The caller must set ListData and FunctionName before the
 * form loads, and only "MATCH" fills the controls or produces a formula. A user close asks for
 * confirmation unless the validation path cleared _isCloseByUser first.
 */
using System.Data;
using log4net;
using GarbeRa.Services;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;

namespace Forms.MIVENORFunctionsForm
{
    public partial class MatchFunctionForm : Form
    {
        #region public attribute 
        public delegate void GetFunctionEvent(string str);

        /// <summary>
        /// Called once, with the final formula, only after validation succeeds; if the caller
        /// leaves it unassigned, the Invoke call throws.
        /// </summary>
        public GetFunctionEvent GetFunctionStrEvent { get; set; }

        public string FunctionName;

        public List<TableColumnInfoDisplayFormat> ListData;

        /// <summary>
        /// When set, the temporary schema takes this field's ScriptName, DisplayName and Index, so
        /// the formula is validated in place of the field being edited.
        /// </summary>
        public Schema? ItemUpdate { get; set; } = null;

        #endregion

        #region private attribute

        /// <summary>
        /// True means a close must be confirmed; ValidateFomular clears it just before its own
        /// close.
        /// </summary>
        private bool _isCloseByUser = true;
        /// <summary>
        /// The temporary schema is appended here for validation and removed again in the finally
        /// block of ValidateFomular.
        /// </summary>
        public Table TableParam = new();

        #endregion

        #region Contructor
        public MatchFunctionForm()
        {
            InitializeComponent();
            this.AddCloseWhenPressESC();
            MaximizeBox = false;
        }

        #endregion

        #region Event UI
        private void MatchFunctionForm_Load(object sender, EventArgs e)
        {
            List<OptionsCombobox> listFied = new()
            {
                new OptionsCombobox { Value = "ALLFIELDS", Display = "ALLFIELDS" },
            };
            // This changes the caller's ListData items in place: each FieldName is wrapped in
            // brackets, so "Price" becomes "[Price]" before it is listed.
            foreach (var item in ListData)
            {
                item.FieldName = "[" + item.FieldName + "]";
                listFied.Add(new OptionsCombobox { Value = item.FieldName, Display = item.FieldName });
            }

            switch (FunctionName)
            {
                case "MATCH":
                    cbx2.Visible = true;
                    // The first box lists only the bracketed names, with no ALLFIELDS entry; index
                    // -1 leaves it empty, so the output argument may be blank.
                    cbx1.DataSource = ListData.Select(x => x.FieldName).ToList();
                    cbx1.SelectedIndex = -1;
                    // The second box offers 0 or 1, with 0 preselected.
                    cbx2.DataSource = new List<int?>() { 0, 1 };
                    cbx2.SelectedIndex = 0;
                    // The third box offers ALLFIELDS followed by every bracketed field.
                    cbx3.DataSource = listFied;
                    groupBoxOption.Text = Languages.FunctionsForm_Match_groupBoxOption_Text;
                    lbl1.Text = Languages.FunctionsForm_Match_lbl1_Text;
                    lbl2.Text = Languages.FunctionsForm_Match_lbl2_Text;
                    lbl3.Text = Languages.FunctionsForm_Match_lbl3_Text;
                    lblExplain1.Text = Languages.FunctionsForm_Match_lblExplain1_Text;
                    lblExplain2.Text = Languages.FunctionsForm_Match_lblExplain2_Text;
                    lblExplain3.Text = Languages.FunctionsForm_Match_lblExplain3_Text;
                    lblOther.Text = Languages.FunctionsForm_Match_lblOther1_Text;
                    break;
                default:
                    break;
            }
        }

        private string MakeStrFunction()
        {

            string functionStr = string.Empty;
            switch (FunctionName)
            {
                case "MATCH":
                    var output = cbx1.Text == string.Empty ? string.Empty : cbx1.Text;
                    // If nothing is checked, ALLFIELDS is used; for example, "[Id]", "0" and no
                    // checked fields give "MATCH([Id],0,ALLFIELDS)".
                    var fields = cbx3.GetFullText();
                    if (string.IsNullOrEmpty(fields))
                    {
                        fields = "ALLFIELDS";
                    }
                    functionStr = $"MATCH({output},{cbx2.Text},{fields})";
                    break;
                default:
                    break;
            }
            return functionStr;
        }

        private async void BtnConfirm_Click(object sender, EventArgs e)
        {
            await ValidateFomular();
        }

        private async Task ValidateFomular()
        {
            // Any FunctionName other than MATCH yields an empty string, so Confirm does nothing.
            if (string.IsNullOrEmpty(MakeStrFunction().Trim()))
                return;

            try
            {
                this.ShowLoading(false);
                var scriptService = ServiceProvider.GetService<IScriptService>();
                // A computed field of type "C" whose DefaultValue carries the formula; without
                // ItemUpdate its Index equals the current schema count, placing it after the
                // existing fields.
                var defineFieldTmp = new Schema()
                {
                    ScriptName = ItemUpdate != null ? ItemUpdate.ScriptName : "define_field_validate",
                    SqlName = "define_field_validate",
                    Type = "C",
                    DecimalPointDigits = 0,
                    DisplayName = ItemUpdate != null ? ItemUpdate.DisplayName : "define_field_validate",
                    IfStmt = "",
                    IsComputed = true,
                    Index = ItemUpdate != null ? ItemUpdate.Index : TableParam.Schemas.Count,
                    DefaultValue = MakeStrFunction().Trim()
                };
                TableParam.Schemas.Add(defineFieldTmp);
                ReqValidateFormula req = new ReqValidateFormula()
                {
                    Table = TableParam,
                    Schema = defineFieldTmp,
                    IsCondition = false,
                };
                string tableFolderPath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
                // req.Table is TableParam itself, so this rewrites TableParam.FileFullPath under
                // the "04_table" folder beside the last project path.
                req.Table.FileFullPath = Path.Combine(tableFolderPath, req.Table.FileFullPath);
                await scriptService.ValidateFormula(req);


                // Clearing the flag makes FormClosing skip the "close?" prompt for this
                // programmatic close. It comes first: under Mono setting DialogResult raises FormClosing at once.
                _isCloseByUser = false;
                DialogResult = DialogResult.OK;
                // The string is built again here, untrimmed, for the caller.
                GetFunctionStrEvent.Invoke(MakeStrFunction());
                Close();
            }
            catch (ServiceException ex)
            {
                // Validation errors open the validation view, other service errors show their
                // message, and anything else shows a generic error; in every case the form stays
                // open.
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
                // Runs on success and on failure, removing every schema whose SqlName is
                // "define_field_validate", so TableParam is left without the temporary field.
                TableParam.Schemas = TableParam.Schemas.Where(item => item.SqlName != "define_field_validate").ToList();
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void MatchFunctionForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only user closes reach the prompt; answering No cancels the close.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (_isCloseByUser)
                {
                    e.Cancel = MessageUtil.ShowConfirmMessage(Languages._999_999_999, "GARBERA") == DialogResult.No;
                    return;
                }
                e.Cancel = false;
            }

        }

        private void MatchFunctionForm_SizeChanged(object sender, EventArgs e)
        {
            // Keeps this window's state in step with its owner whenever it is resized.
            if (Owner != null)
            {
                this.SetWindowState(Owner);
            }
        }
        #endregion
    }
}

/*
 * Lets the user build a calculated-field formula in txtCal from operator buttons, a grid of the
 * table's fields and a grid of built-in functions, then checks it with the script service. Field
 * rows are taken from TableParam.Schemas at Load into OriginFields and SearchFields. The name
 * search, the type filter dialog and the header-click sort all rebuild the fields grid from those
 * two lists. Function rows are parsed once from localized NAME:explanation strings;
 * double-clicking one opens a helper dialog whose GetFunctionStrEvent callback inserts the
 * finished call into txtCal. Validation appends a temporary computed schema to TableParam, calls
 * ValidateFormula and removes the schema in finally; a successful OK stores Formula, sets
 * DialogResult, calls SetCondition and closes.
 */
using System.ComponentModel;
using System.Data;
using System.IO.Compression;
using System.Text.Json;
using Forms;
using Forms.MIVENORFunctionsForm;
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

namespace GarbeRa.UI.Forms
{
    /// <summary>
    /// Calculated field formula input form
    /// </summary>
    public partial class CalculateForm : Form
    {
        #region #Properties

        /// <summary>
        /// Callback signature used to hand the accepted formula text back to the caller.
        /// </summary>
        public delegate void Condition(string condition);

        /// <summary>
        /// Invoked only after a successful OK validation, just before Close, with txtCal's text,
        /// which the Formula setter has already replaced by the formatted version; a null value is
        /// skipped.
        /// </summary>
        public Condition SetCondition { get; set; }
        private string _formula;
        private string _dataType;
        private string _format;
        /// <summary>
        /// Sort state for the fields grid, one counter per column (index 0 FieldName, index 1
        /// DataType): 1 means ascending, 2 descending, 0 not part of the sort; a third click takes
        /// a counter to 3, which the header handler turns back into 0.
        /// </summary>
        public List<int> ListOrderby { get; set; } = new List<int> { 0, 0 };
        /// <summary>
        /// Schema being edited, or null for a new field; when set, its ScriptName, SqlName,
        /// DisplayName and Index are reused for the temporary validation schema, and its SqlName
        /// decides which schemas are removed afterwards.
        /// </summary>
        public Schema ItemUpdate { get; set; }
        /// <summary>
        /// Zero until the first header click on the fields grid; that first click sorts both
        /// columns ascending, whichever header was clicked.
        /// </summary>
        public int CountClickHeaderColumnFields { get; set; }
        /// <summary>
        /// Fields currently shown after the name search and type filter; header sorting reorders
        /// copies of this list, and dataFirst copies it to restore the unsorted view.
        /// </summary>
        public List<TableColumnInfo> SearchFields { get; set; }
        /// <summary>
        /// Unfiltered snapshot taken in Load; every name search starts again from it, so narrowing
        /// and then widening the search gets the rows back.
        /// </summary>
        private List<TableColumnInfo> OriginFields { get; set; }
        /// <summary>
        /// Data-type strings allowed in the fields grid, compared against each field's converted
        /// type; null lets every type through.
        /// </summary>
        public List<string> ColumnIndexList { get; set; }
        /// <summary>
        /// Handed to every FieldFilterForm as its FilterState, the same object each time the dialog
        /// opens.
        /// </summary>
        private FieldFilterForm.FieldFilterState _cachedFilterState = new();
        /// <summary>
        /// Keyword filter applied in Load; while it is empty every field name passes.
        /// </summary>
        private string currentKeyword = "";
        /// <summary>
        /// Table whose schemas fill the fields grid and are passed to the function dialogs;
        /// validation appends a temporary schema to Schemas, removes it in finally, and rewrites
        /// FileFullPath.
        /// </summary>
        public Table TableParam = new Table();

        /// <summary>
        /// Setting Formula also writes txtCal, so a caller can prefill the box before showing the
        /// form; after a successful validation it holds the FormatFunctionString version of the
        /// text.
        /// </summary>
        public string Formula
        {
            get => _formula;
            set
            {
                _formula = value;
                txtCal.Text = value;
            }
        }
        /// <summary>
        /// Field category; a non-empty value is used as a key into AppConstant.FieldType to get the
        /// schema Type, and an empty one gives type "C".
        /// </summary>
        public string DataTypeField
        {
            get => _dataType;
            set
            {
                _dataType = value;
            }
        }
        /// <summary>
        /// Copied into the temporary schema's DisplayFormat when validating.
        /// </summary>
        public string Format
        {
            get => _format;
            set
            {
                _format = value;
            }
        }
        /// <summary>
        /// True means a user-initiated close asks for confirmation; ValidateFomular clears it
        /// before a successful OK close.
        /// </summary>
        private bool _isCloseByUser = true;

        /// <summary>
        /// Rows of the functions grid, filled once by SetFunctions: FieldName holds the function
        /// name and DataType holds its explanation.
        /// </summary>
        private readonly List<TableColumnInfo> _listDataFunctions = new();

        /// <summary>
        /// Each entry must read "NAME:explanation". SetFunctions splits on ':' and throws if an
        /// entry has no colon. The NAME part is matched in mivenorTableFunctions_CellDoubleClick, so it
        /// must stay in the same spelling as the names listed there.
        /// </summary>
        private List<string> _functionList = new List<string> {
            Languages.CalculateForm_FunctionExplain_At,
            Languages.CalculateForm_FunctionExplain_Between,
            Languages.CalculateForm_FunctionExplain_Find,
            Languages.CalculateForm_FunctionExplain_Occurs,
            Languages.CalculateForm_FunctionExplain_Replace,
            Languages.CalculateForm_FunctionExplain_Day,
            Languages.CalculateForm_FunctionExplain_Value,
            Languages.CalculateForm_FunctionExplain_Length,
            Languages.CalculateForm_FunctionExplain_Omit,
            Languages.CalculateForm_FunctionExplain_Split,
            Languages.CalculateForm_FunctionExplain_Substr,
            Languages.CalculateForm_FunctionExplain_Trim,
            Languages.CalculateForm_FunctionExplain_ULP,
            Languages.CalculateForm_FunctionExplain_Int,
            Languages.CalculateForm_FunctionExplain_JIS,
            Languages.CalculateForm_FunctionExplain_Match,
            Languages.CalculateForm_FunctionExplain_Mod,
            Languages.CalculateForm_FunctionExplain_Row,
            Languages.CalculateForm_FunctionExplain_Now,
            Languages.CalculateForm_FunctionExplain_Right,
            Languages.CalculateForm_FunctionExplain_Offset,
            Languages.CalculateForm_FunctionExplain_Round,
            Languages.CalculateForm_FunctionExplain_AGE,
            Languages.CalculateForm_FunctionExplain_Hour,
            Languages.CalculateForm_FunctionExplain_Minute,
            Languages.CalculateForm_FunctionExplain_Month,
            Languages.CalculateForm_FunctionExplain_Second,
            Languages.CalculateForm_FunctionExplain_Today,
            Languages.CalculateForm_FunctionExplain_Year,
            Languages.CalculateForm_FunctionExplain_Maximum,
            Languages.CalculateForm_FunctionExplain_mininum,
            Languages.CalculateForm_FunctionExplain_Power,
            Languages.CalculateForm_FunctionExplain_ABS,
            Languages.CalculateForm_FunctionExplain_GoMonth,
            Languages.CalculateForm_FunctionExplain_Leadingzeros,
            Languages.CalculateForm_FunctionExplain_RAND,
            Languages.CalculateForm_FunctionExplain_WEEKDAY,
            Languages.CalculateForm_FunctionExplain_Workday,
            Languages.CalculateForm_FunctionExplain_EOMonth,
            Languages.CalculateForm_FunctionExplain_Ctodt,
            Languages.CalculateForm_FunctionExplain_STRING,
            Languages.CalculateForm_FunctionExplain_Datetime,
            Languages.CalculateForm_FunctionExplain_RegexFind,
            Languages.CalculateForm_FunctionExplain_RegexReplace,
            Languages.CalculateForm_FunctionExplain_Position,
        };

        /// <summary>
        /// Timer for the triple-click window in txtCal_MouseUp; its tick resets the click count.
        /// </summary>
        private System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();
        #endregion

        #region MyRegion Constructor
        public CalculateForm()
        {
            InitializeComponent();
            // Each text change in the function search box reruns OnchangeSearchText.
            mivenorTxtBoxSearch.TextChangeEvent = OnchangeSearchText;
            mivenorTableFunctions.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
            // The header height is assigned while the mode is EnableResizing and then locked with
            // DisableResizing; the height is scaled from 25 by FunctionUtils.GetPixel.
            mivenorTableFunctions.ColumnHeadersHeight = FunctionUtils.GetPixel(25, mivenorTableFields, true);
            mivenorTableFunctions.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            // Runs here so that _listDataFunctions is already filled when Load binds it.
            SetFunctions();
            mivenorTxtBoxSearch.PlaceholderText = Languages.Common_Filter;
            mivenorTableFields.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
            mivenorTableFields.ColumnHeadersHeight = FunctionUtils.GetPixel(25, mivenorTableFields, true);
            mivenorTableFields.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            // Limits the function search term to 40 characters.
            mivenorTxtBoxSearch.MaxLength = 40;

            // Shared extension that lets Escape close the form.
            this.AddCloseWhenPressESC();
        }
        #endregion

        #region ## Function Events
        /// <summary>
        /// Operation button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Operation_Click(object sender, EventArgs e)
        {
            // sender is one of the panelOperation buttons, which Load hooks to this handler.
            Button item = sender as Button;
            // Ordinary operators are padded with a space on each side so that tokens stay
            // separated; button text "+" inserts " + ".
            string itemText = " " + item.Text + " ";
            // Paired-symbol buttons insert an empty pair and leave the caret inside the pair
            // instead of after it.
            if (item.Text == "( )" || item.Name == "btnNot" || item.Name == "btnDoubleQuote" || item.Name == "btnBacktick")
            {
                if (item.Name == "btnNot")
                {
                    // Produces the button's trimmed text followed by "()", so the caret ends up
                    // inside the parentheses.
                    itemText = itemText.Trim() + "()";
                }
                else if (item.Name == "btnDoubleQuote")
                {
                    itemText = "\"\"";
                }
                else if (item.Name == "btnBacktick")
                {
                    itemText = "``";
                }
                else
                {
                    itemText = "()";
                }

                int selectionStart = txtCal.SelectionStart;

                string textAfterSelection = txtCal.Text.Substring(selectionStart, txtCal.Text.Length - selectionStart);
                string textBeforeSelection = txtCal.Text.Substring(0, selectionStart);

                txtCal.Text = textBeforeSelection + itemText + textAfterSelection;

                // Places the caret one character before the end of the insert, that is, inside the
                // pair. With "A + B" and the caret at 4, inserting "()" gives "A + ()B", and the
                // caret goes to 4 + 2 - 1 = 5, between the parentheses.
                int insertPosition = textBeforeSelection.Length + itemText.Length - 1;
                txtCal.Select();
                txtCal.SelectionStart = insertPosition;
                txtCal.SelectionLength = 0;
            }
            else
            {
                // With the caret inside the text, the padded token goes in at the caret and the
                // caret moves just past it; with the caret at the end, the token is appended.
                if (txtCal.SelectionStart < txtCal.Text.Length)
                {
                    string textAfterSelection = txtCal.Text.Substring(txtCal.SelectionStart, txtCal.Text.Length - txtCal.SelectionStart);
                    string textBeforeSelection = txtCal.Text.Substring(0, txtCal.SelectionStart);
                    txtCal.Text = textBeforeSelection + itemText + textAfterSelection;
                    txtCal.Select();
                    txtCal.SelectionStart = textBeforeSelection.Length + itemText.Length;
                    txtCal.SelectionLength = 0;
                }
                else
                {
                    txtCal.Text = txtCal.Text + itemText;
                    txtCal.Select();
                    txtCal.SelectionStart = txtCal.Text.Length;
                }
            }

            // Caps the formula at 1052 characters: on overflow, itemText.Length characters are
            // removed from the end of the text and the length error is shown.
            if (txtCal.Text.Length > 1052)
            {
                txtCal.Text = txtCal.Text.Remove(txtCal.Text.Length - itemText.Length, itemText.Length);
                MessageUtil.ShowErrorMessage(Languages._020020_119);
            }
        }

        /// <summary>
        /// reset plan text box colunm name
        /// </summary>
        /// <param name="colName"></param>
        private void RowClick(string colName)
        {
            // Called by the fields grid on a row double-click with the field's name. The name is
            // wrapped as " [name] " and FunctionUtils.ReplaceTextInFilter merges it with the
            // current text, selection length and caret, returning the new text and the caret index
            // to use.
            var modelReplace = FunctionUtils.ReplaceTextInFilter(" [" + colName + "] ", txtCal.Text, txtCal.SelectionLength, txtCal.SelectionStart);
            txtCal.Text = modelReplace.Text;
            txtCal.Select();
            txtCal.SelectionStart = modelReplace.IndexColumn;
            txtCal.SelectionLength = 0;
        }

        #endregion

        #region ## Button Events

        /// <summary>
        /// Button Cancel Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // Goes through CalculateForm_FormClosing with _isCloseByUser still true, so its
            // confirmation applies when the close reason is UserClosing.
            Close();
        }

        /// <summary>
        /// Button Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void BtnOk_Click(object sender, EventArgs e)
        {
            // The limit is checked again here because text typed straight into txtCal does not
            // pass through the insertion helpers.
            if(txtCal.Text.Length > 1052)
            {
                MessageUtil.ShowErrorMessage(Languages._020020_119);
                return;
            }

            // With isOnlyConfirmValidate false, a success stores Formula, sets DialogResult.OK,
            // calls SetCondition and closes. With IsCertification false, no success message is
            // shown.
            await ValidateFomular(false, false);
        }

        /// <summary>
        /// Builds a temporary computed Schema from the text and appends it to TableParam, so the
        /// service sees it next to the real columns, then asks IScriptService.ValidateFormula to
        /// check it. IsCertification adds a success message and syntax-style error messages.
        /// isOnlyConfirmValidate true keeps the form open. The temporary schema is removed in
        /// finally whether validation succeeds or throws.
        /// </summary>
        private async Task ValidateFomular(bool IsCertification = false, bool isOnlyConfirmValidate = true)
        {
            // Blank or whitespace-only text returns before the loading indicator or the service
            // call, so the user sees nothing.
            if(string.IsNullOrEmpty(txtCal.Text.Trim()))
            {
                return;
            }

            try
            {
                this.ShowLoading();
                var scriptService = ServiceProvider.GetService<IScriptService>();

                // Without ItemUpdate, the name define_field_validate is used for ScriptName,
                // SqlName and DisplayName, and finally removes schemas by that same SqlName. Index
                // falls back to the schema count, which puts a new field after the existing ones:
                // with 5 schemas it gets 5.
                var vld = new Schema
                {
                    ScriptName = ItemUpdate?.ScriptName ?? "define_field_validate",
                    SqlName = ItemUpdate?.SqlName ?? "define_field_validate",
                    Type = !string.IsNullOrEmpty(DataTypeField) ? AppConstant.FieldType[DataTypeField] : "C",
                    DecimalPointDigits = 0,
                    Category = DataTypeField,
                    DisplayName = ItemUpdate?.DisplayName ?? "define_field_validate",
                    DisplayFormat = Format,
                    IfStmt = "",
                    IsComputed = true,
                    Index = ItemUpdate?.Index ?? TableParam.Schemas.Count()
                };

                // ValidateForFilter wins over IsConditionalExpresstion: with both true, the text
                // only goes into DefaultValue and the filter flag is set. A conditional expression
                // is sent as one Computed whose Condition and Value are both the trimmed text.
                if (IsConditionalExpresstion && !ValidateForFilter)
                {
                    var computeds = new List<Computed> { new Computed { Condition = txtCal.Text.Trim(), Value = txtCal.Text.Trim() } };
                    vld.DefaultValue = txtCal.Text.Trim();
                    vld.Computeds = computeds;
                }
                else
                {
                    vld.DefaultValue = txtCal.Text.Trim();
                    if (ValidateForFilter)
                    {
                        vld.ValidateForFilter = true;
                    }
                }

                // Appended before the call so the service validates against the table plus this
                // field.
                TableParam.Schemas.Add(vld);

                var model = new ReqValidateFormula
                {
                    Table = TableParam,
                    Schema = vld,
                    IsCondition = IsConditionalExpresstion
                };

                // FileFullPath is combined with the 04_table folder next to the last project path.
                // Path.Combine returns its second argument unchanged when that argument is rooted,
                // so a path an earlier call already made absolute stays as it is.
                var tableFullPath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), @"04_table");
                model.Table.FileFullPath = Path.Combine(tableFullPath, model.Table.FileFullPath);

                // Throws on a rejected formula; the steps after it run only when the formula is
                // accepted.
                await scriptService.ValidateFormula(model);
                // The Formula setter also writes this formatted text back into txtCal.
                Formula = FunctionUtils.FormatFunctionString(txtCal.Text);

                if (!isOnlyConfirmValidate)
                {
                    // DialogResult and _isCloseByUser are set before Close, so FormClosing lets
                    // the form close without asking for confirmation (the flag first: under Mono
                    // setting DialogResult raises FormClosing at once).
                    _isCloseByUser = false;
                    DialogResult = DialogResult.OK;
                }

                // Certification mode only: reports that the syntax is correct.
                if (IsCertification)
                {
                    MessageUtil.ShowInforMessage(Languages.Common_CorrectSyntax);
                }

                if (!isOnlyConfirmValidate)
                {
                    // Receives the formatted text written back above; Close then passes
                    // FormClosing without a prompt, because _isCloseByUser is already false.
                    SetCondition?.Invoke(txtCal.Text);
                    Close();
                }
            }
            catch (ServiceException ex)
            {
                // Validation-type service errors show their own form. In certification mode, other
                // errors are prefixed with the formula and a syntax-error label, except codes
                // 020020-072 and 020020-024, which show the plain service message.
                if (ex.IsForValidate())
                {
                    ex.ShowFormValidate();
                }
                else if (IsCertification && ex.ErrorCode != "020020-072" && ex.ErrorCode != "020020-024")
                {
                    MessageUtil.ShowErrorMessage($"[{txtCal.Text.Trim()}] {Languages.Common_SyntaxError} \"{ex.GetMessage()}\"");
                }
                else
                {
                    MessageUtil.ShowErrorMessage(ex.GetMessage());
                }
            }
            catch
            {
                // Any exception that is not a ServiceException: certification mode shows the
                // formula with a generic syntax-error label, otherwise a general error message is
                // shown.
                if (IsCertification)
                {
                    MessageUtil.ShowErrorMessage("[" + txtCal.Text.Trim() + "]  " + Languages.Common_SyntaxError);
                }
                else
                {
                    MessageUtil.ShowErrorMessage(Languages._001005_999);
                }
            }
            finally
            {
                // Runs after every attempt that got past the blank check.
                this.HideLoading();
                if (ItemUpdate != null)
                {
                    // Filters by SqlName rather than by reference: every schema whose SqlName
                    // equals ItemUpdate.SqlName is dropped, which includes the temporary entry
                    // added above.
                    TableParam.Schemas = TableParam.Schemas.Where(item => item.SqlName != ItemUpdate.SqlName).ToList(); // Remove line cusor
                }
                else
                {
                    // For a new field, every schema named define_field_validate is dropped.
                    TableParam.Schemas = TableParam.Schemas.Where(item => item.SqlName != "define_field_validate").ToList(); // Remove line new
                }
            }
        }

        #endregion

        #region Arithmetical Operator Event

        /// <summary>
        /// Calculate form load is load all field table
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CalculateForm_Load(object sender, EventArgs e)
        {
            // Field rows are the schemas in Index order, with the type converted for display. A
            // row is kept only when its type is in ColumnIndexList (or that list is null) and its
            // display name contains currentKeyword, ignoring case.
            var fields = TableParam.Schemas.OrderBy(key => key.Index).Select(s => new TableColumnInfo
            {
                FieldName = s.DisplayName,
                DataType = s.Type.ConvertDataType()
            }).Where(col => (ColumnIndexList == null || ColumnIndexList.Contains(col.DataType)) &&
               (string.IsNullOrEmpty(currentKeyword) || col.FieldName.ToLower().Contains(currentKeyword.ToLower()))).ToList();

            // SearchFields is the working list, and OriginFields is a separate copy that the name
            // search restarts from.
            SearchFields = fields;
            OriginFields = new List<TableColumnInfo>(fields);
            
            // Row height is scaled from 25 by FunctionUtils.GetPixel for this form.
            mivenorTableFields.RowTemplate.Height = FunctionUtils.GetPixel(25, this);
            // Bound through a DataTable that has only FieldName and DataType columns.
            mivenorTableFields.DataSource = ConvertListToDataTable(fields);
            // Double-clicking a field row inserts that field through RowClick.
            mivenorTableFields.DoubleRowClickEvent = RowClick;
            // Each width is assigned to itself, which runs the control's property setter with the
            // current value.
            mivenorTableFields.ColumnFirstWidth = mivenorTableFields.ColumnFirstWidth;
            mivenorTableFields.ColumnSecondWidth = mivenorTableFields.ColumnSecondWidth;
            
            mivenorTableFunctions.RowTemplate.Height = FunctionUtils.GetPixel(25, this);
            // Functions is switched on before the function list is bound.
            mivenorTableFunctions.Functions = true;
            mivenorTableFunctions.DataSource =_listDataFunctions;
            mivenorTableFunctions.ScrollBars = ScrollBars.Both;
            // Operation_Click is attached here rather than in the designer. The loop casts every
            // child of panelOperation to Button, so a child that is not a button would throw
            // InvalidCastException.
            foreach (Button item in panelOperation.Controls)
            {
                item.Click += new System.EventHandler(Operation_Click);
            }

            // Focuses the formula box and puts the caret after any prefilled Formula.
            txtCal.Select();
            txtCal.SelectionStart = txtCal.Text.Length;
        }
        #endregion

        /// <summary>
        /// Copies the list into a two-column string DataTable in list order; an empty list gives a
        /// table with its columns and no rows.
        /// </summary>
        private static DataTable ConvertListToDataTable(List<TableColumnInfo> listData)
        {
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("FieldName", typeof(string));
            dataTable.Columns.Add("DataType", typeof(string));

            foreach (var item in listData)
            {
                DataRow row = dataTable.NewRow();
                row["FieldName"] = item.FieldName;
                row["DataType"] = item.DataType;
                dataTable.Rows.Add(row);
            }
            return dataTable;
        }
        #region ##Search Event
        private void OnchangeSearchText()
        {
            // Rebuilds the function grid from _listDataFunctions on every change to the search
            // box, clearing the generated columns before rebinding.
            mivenorTableFunctions.Columns.Clear();
            mivenorTableFunctions.Refresh();
            // The term is upper-cased and matched case-sensitively against both the name and the
            // explanation, so "at" finds AT and any explanation containing "AT"; an empty term
            // matches every row. PLINQ without AsOrdered does not promise to keep SetFunctions'
            // alphabetical order.
            string searchTerm = mivenorTxtBoxSearch.Value.ToUpper().Trim();
            var filteredItems = _listDataFunctions.AsParallel().Where(s => s.FieldName.Contains(searchTerm)
            || s.DataType.Contains(searchTerm)).ToList();
            mivenorTableFunctions.DataSource = filteredItems;
        }
        #endregion

        #region Function
        /// <summary>
        /// Set function In Table
        /// </summary>
        private void SetFunctions()
        {
            // Sorts the raw NAME:explanation strings with the default string comparer, so rows
            // come out in name order before they are split.
            _functionList = _functionList.OrderBy(x => x).ToList();
            for (int i = 0; i < _functionList.Count; i++)
            {
                // Each entry is split twice: part 0 is the name and part 1 is the text up to any
                // second colon, so "AT:pos:x" gives AT and pos. Rows are appended, so each call
                // adds the full set again.
                var item = new TableColumnInfo
                {
                    FieldName = _functionList[i].Split(":")[0],
                    DataType = _functionList[i].Split(":")[1],
                };
                _listDataFunctions.Add(item);
            }
        }

        /// <summary>
        /// Button Certification
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void BtnCertification(object sender, EventArgs e)
        {
            // Uses the same length guard as OK, then validates in certification mode with
            // isOnlyConfirmValidate left at true, so the result is shown and the form stays open.
            if (txtCal.Text.Length > 1052)
            {
                MessageUtil.ShowErrorMessage(Languages._020020_119);
                return;
            }

            await ValidateFomular(true);
        }

        /// <summary>
        /// Call when close from
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CalculateForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only closes with reason UserClosing are intercepted; other reasons close without
            // asking. Answering No cancels the close; after a successful OK, _isCloseByUser is
            // false and the close goes through.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (_isCloseByUser)
                {
                    e.Cancel = MessageUtil.ShowConfirmMessage(Languages._999_999_999,"GARBERA") == DialogResult.No;
                }
                else
                {
                    e.Cancel = false;
                }
            }
        }
        #endregion

        #region Key Function
        private void mivenorTableFunctions_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex -1 is the header row.
            if(e.RowIndex == -1)
            {
                return;
            }
            // The function name is read from the first cell, whichever column was clicked.
            string functionName = mivenorTableFunctions.Rows[e.RowIndex].Cells[e.ColumnIndex == 1 ? 0 : 0].Value.ToString();
            // Field list handed to the helper dialogs, in Index order and including each schema's
            // DisplayFormat.
            var dataFields = TableParam.Schemas.OrderBy(key => key.Index)
                .Select(s => new TableColumnInfoDisplayFormat
                {
                    FieldName = s.DisplayName,
                    DataType = s.Type.ConvertDataType(),
                    DisplayFormat = s.DisplayFormat,
                }).ToList();

            // The function name chooses the helper dialog. Each dialog gets the name, the field
            // list, TableParam and ItemUpdate, and reports the built call through
            // GetFunctionStrEvent. A name found in none of the lists opens no dialog. Matching is
            // case-sensitive, so these names must match the NAME parts of _functionList exactly.
            if (new List<string> { "REPLACE", "BETWEEN", "AT", "OCCURS", "HOUR", "SUBSTR", "YEAR", "MONTH",
                    "DAY",
                    "MINUTE",
                    "SECOND", "INT",
                    "ROUND", "SUMCUM", "ABS", "RAND",
                    "WEEKDAY", "MAXIMUM", "MINIMUM",
                    "CTODT", "VALUE", "REGEXFIND", "REGEXREPLACE", "POSITION"
                }.Contains(functionName))
            {
                var calculateFormFunction = new FunctionsForm()
                {
                    Text = functionName,
                    FunctionName = functionName,
                    ListData = dataFields,

                    TableParam = this.TableParam,
                    ItemUpdate = this.ItemUpdate,
                };

                calculateFormFunction.GetFunctionStrEvent += GetFunctionStrEvent;
                // Shown modally with this form as owner; the call blocks until the helper closes.
                calculateFormFunction.ShowDialog(this);
            }
            else if (functionName.Equals("FIND"))
            {
                var calculateFormFunction = new FindFunctionForm()
                {
                    Text = functionName,
                    FunctionName = functionName,
                    ListData = dataFields,
                    TableParam = this.TableParam,
                    ItemUpdate = this.ItemUpdate,
                };

                calculateFormFunction.GetFunctionStrEvent += GetFunctionStrEvent;
                calculateFormFunction.ShowDialog(this);
            }
            else if (functionName.Equals("TODAY") ||
                functionName.Equals("NOW") || functionName.Equals("ROW") || functionName.Equals("LENGTH")
                || functionName.Equals("TRIM") || functionName.Equals("JIS") || functionName.Equals("ULP")
                || functionName.Equals("AGE") || functionName.Equals("MOD") || functionName.Equals("POWER")
                || functionName.Equals("GOMONTH") || functionName.Equals("LEADINGZEROS") || functionName.Equals("STRING")
                || functionName.Equals("DATETIME"))
            {
                var calculateFormFunction = new LengthTrimFunctionForm()
                {
                    Text = functionName,
                    FunctionName = functionName,
                    ListData = dataFields,
                    TableParam = this.TableParam,
                    ItemUpdate = this.ItemUpdate,

                };

                calculateFormFunction.GetFunctionStrEvent += GetFunctionStrEvent;
                calculateFormFunction.ShowDialog(this);
            }
            else if (functionName.Equals("RIGHT") || functionName.Equals("OMIT"))
            {
                var calculateFormFunction = new RightOmitFunctionForm()
                {
                    Text = functionName,
                    FunctionName = functionName,
                    ListData = dataFields,
                    TableParam = this.TableParam,
                    ItemUpdate = this.ItemUpdate,

                };

                calculateFormFunction.GetFunctionStrEvent += GetFunctionStrEvent;
                calculateFormFunction.ShowDialog(this);
            }
            else if (functionName.Equals("OFFSET") || functionName.Equals("SPLIT") || functionName.Equals("WORKDAY") || functionName.Equals("EOMONTH"))
            {
                var calculateFormFunction = new SplitForm()
                {
                    Text = functionName,
                    FunctionName = functionName,
                    ListData = dataFields,
                    TableParam = this.TableParam,
                    ItemUpdate = this.ItemUpdate,
                };

                calculateFormFunction.GetFunctionStrEvent += GetFunctionStrEvent;
                calculateFormFunction.ShowDialog(this);
            }
            else if (functionName.Equals("MATCH"))
            {
                var calculateFormFunction = new MatchFunctionForm()
                {
                    Text = functionName,
                    FunctionName = functionName,
                    ListData = dataFields,
                    TableParam = this.TableParam,
                    ItemUpdate = this.ItemUpdate,
                };

                calculateFormFunction.GetFunctionStrEvent += GetFunctionStrEvent;
                calculateFormFunction.ShowDialog(this);
            }
            // Focus returns to the formula box whether or not a dialog opened.
            ActiveControl = txtCal;
            txtCal.Focus();
            txtCal.Select();
        }

        private void GetFunctionStrEvent(string str)
        {
            // Formats the returned call, then inserts it with one leading space at the caret, or
            // appends it when the caret is at the end. Only SelectionStart is used, so any
            // selected text stays in place.
            str = FunctionUtils.FormatFunctionString(str);

            if (txtCal.SelectionStart < txtCal.Text.Length)
            {
                string textAfterSelection = txtCal.Text.Substring(txtCal.SelectionStart, txtCal.Text.Length - txtCal.SelectionStart);
                string textBeforeSelection = txtCal.Text.Substring(0, txtCal.SelectionStart);
                txtCal.Text = textBeforeSelection + " " + str + textAfterSelection;
                txtCal.SelectionStart = textBeforeSelection.Length + str.Length;
                txtCal.SelectionLength = 0;
            }
            else
            {
                txtCal.Text = txtCal.Text + " " + str;
                txtCal.SelectionStart = txtCal.Text.Length;
            }
        }

        private void txtCal_MouseUp(object sender, MouseEventArgs e)
        {
            // Counts mouse-ups to detect a triple click. Each one stops the timer and adds one to
            // the count; the third selects all text and resets the count. Otherwise a 500 ms timer
            // starts whose tick resets the count, so clicks more than 500 ms apart start over.
            _timer.Stop();
            _clicks += 1;

            if (_clicks == 3)
            {
                txtCal.SelectAll();
                _clicks = 0;
            }

            if (_clicks < 3)
            {
                _timer.Interval = 500;
                _timer.Start();
                _timer.Tick += (s, t) =>
                {
                    _timer.Stop();
                    _clicks = 0;
                };
            }
        }

        #endregion

        private int _clickCount = 0;
        private DateTime lastClickTime;
        /// <summary>
        /// Mouse-ups counted toward a triple click in txtCal; reset by the third click or by the
        /// timer.
        /// </summary>
        private int _clicks;

        /// <summary>
        /// Keeps this form's window state matched to its owner; a form with no owner is left alone.
        /// </summary>
        private void CalculateForm_SizeChanged(object sender, EventArgs e)
        {
            if (Owner != null)
            {
                this.SetWindowState(Owner);
            }
        }

        /// <summary>
        /// Makes validation send the text as a conditional Computed entry; ignored when
        /// ValidateForFilter is also true.
        /// </summary>
        public bool IsConditionalExpresstion = false;
        /// <summary>
        /// Marks the temporary schema with ValidateForFilter and sends the text only as
        /// DefaultValue.
        /// </summary>
        public bool ValidateForFilter = false;
        private void txtCal_KeyDown(object sender, KeyEventArgs e)
        {
            // F2 opens FieldSelectFilterForm over the table tab pages it returns; with no pages,
            // nothing happens.
            if (e.KeyCode == Keys.F2)
            {
                var openFilterFormFirst = FieldSelectFilterForm.GetTableTabPages();
                if (openFilterFormFirst.Count == 0)
                {
                    return;
                }

                FieldSelectFilterForm filterForm = new FieldSelectFilterForm(openFilterFormFirst);
                if (filterForm.ShowDialog(this) == DialogResult.OK)
                {
                    // The selected names, joined by spaces, go through the same
                    // ReplaceTextInFilter merge used for row double-clicks.
                    var modelReplace = FunctionUtils.ReplaceTextInFilter(string.Join(" ", filterForm.SelectedFieldName), txtCal.Text, txtCal.SelectionLength, txtCal.SelectionStart);
                    txtCal.Text = modelReplace.Text;
                    txtCal.Select();
                    txtCal.SelectionStart = modelReplace.IndexColumn;
                    txtCal.SelectionLength = 0;
                }
            }
        }

        private void ChangeTexttxtCal(string text)
        {
            // Inserts text at the caret, replacing the selection if there is one. A full selection
            // replaces everything. A partial one is cut out: "ABCD" with "BC" selected and text
            // "X" gives "AXD", with the caret at 2. With no selection, the text is inserted
            // mid-text or appended.
            var textSelected = txtCal.SelectedText;
            if (txtCal.SelectionLength == txtCal.Text.Length)
            {
                txtCal.Text = text;
                txtCal.Select();
                txtCal.SelectionStart = txtCal.Text.Length;
            }
            else
            {
                if (textSelected.Length > 0)
                {
                    string textAfterSelection = txtCal.Text.Substring(txtCal.SelectionStart + textSelected.Length);
                    string textBeforeSelection = txtCal.Text.Substring(0, txtCal.SelectionStart);
                    txtCal.Text = textBeforeSelection + text + textAfterSelection;
                    txtCal.Select();
                    txtCal.SelectionStart = textBeforeSelection.Length + text.Length;
                    txtCal.SelectionLength = 0;
                }
                else if (txtCal.SelectionStart < txtCal.Text.Length)
                {
                    string textAfterSelection = txtCal.Text.Substring(txtCal.SelectionStart);
                    string textBeforeSelection = txtCal.Text.Substring(0, txtCal.SelectionStart);
                    txtCal.Text = textBeforeSelection + text + textAfterSelection;
                    txtCal.Select();
                    txtCal.SelectionStart = textBeforeSelection.Length + text.Length;
                    txtCal.SelectionLength = 0;
                }
                else
                {
                    txtCal.Text = txtCal.Text + text;
                    txtCal.Select();
                    txtCal.SelectionStart = txtCal.Text.Length;
                }
            }

            // Applies the same 1052-character limit as Operation_Click, removing text.Length
            // characters from the end on overflow.
            if (txtCal.Text.Length > 1052)
            {
                txtCal.Text = txtCal.Text.Remove(txtCal.Text.Length - text.Length, text.Length);
                MessageUtil.ShowErrorMessage(Languages._020020_119);
            }
        }

        private void MivenorTableFields_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // An empty grid is left unsorted and the click is not counted.
            if(mivenorTableFields.Rows.Count == 0)
            {
                return;
            }

            List<TableColumnInfo> sortedData = new List<TableColumnInfo>();

            // Copy of SearchFields in its current order, used to show the unsorted list when both
            // counters end at 0.
            var dataFirst = new List<TableColumnInfo>(SearchFields);

            if (CountClickHeaderColumnFields == 0)
            {
                // The first click ever sorts by name, then by type, both ascending, and sets both
                // counters to 1.
                var dataEvent = SearchFields.OrderBy(l => l.FieldName)
                        .ThenBy(n => n.DataType).ToList();
                // Binding a List<TableColumnInfo> here, unlike the DataTable used elsewhere, lets
                // the grid generate columns from the type's properties.
                mivenorTableFields.DataSource = dataEvent;

                for (int i = 0; i < 2; i++)
                {
                    ListOrderby[i]++;
                    // Glyphs use the reverse convention in this handler: an ascending sort shows
                    // SortOrder.Descending, and a descending one shows SortOrder.Ascending.
                    mivenorTableFields.Columns[i].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                }
            }
            else
            {
                // The clicked column is the primary key, and the other column joins as secondary
                // while its counter is 1 or 2. Trace from (1,1): clicking FieldName gives (2,1),
                // name descending then type ascending. Clicking it again gives 3, reset to (0,1),
                // type ascending only. Once more gives (1,1).
                ListOrderby[e.ColumnIndex]++;

                if (e.ColumnIndex == 0)
                {
                    if (ListOrderby[0] == 1 && ListOrderby[1] == 1)
                    {
                        sortedData = SearchFields.OrderBy(m => m.FieldName).ThenBy(n => n.DataType).ToList();
                        mivenorTableFields.DataSource = sortedData;
                        mivenorTableFields.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                        mivenorTableFields.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    }
                    else if (ListOrderby[0] == 1 && ListOrderby[1] == 2)
                    {
                        sortedData = SearchFields.OrderBy(o => o.FieldName).ThenByDescending(n => n.DataType).ToList();
                        mivenorTableFields.DataSource = sortedData;
                        mivenorTableFields.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                        mivenorTableFields.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    }
                    else if (ListOrderby[0] == 1 && (ListOrderby[1] == 3 || ListOrderby[1] == 0))
                    {
                        sortedData = SearchFields.OrderBy(s => s.FieldName).ToList();
                        mivenorTableFields.DataSource = sortedData;
                        mivenorTableFields.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                        mivenorTableFields.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.None;
                    }
                    else if (ListOrderby[0] == 2 && ListOrderby[1] == 1)
                    {
                        sortedData = SearchFields.OrderByDescending(t => t.FieldName).ThenBy(n => n.DataType).ToList();
                        mivenorTableFields.DataSource = sortedData;
                        mivenorTableFields.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                        mivenorTableFields.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    }
                    else if (ListOrderby[0] == 2 && ListOrderby[1] == 2)
                    {
                        sortedData = SearchFields.OrderByDescending(v => v.FieldName).ThenByDescending(n => n.DataType).ToList();
                        mivenorTableFields.DataSource = sortedData;
                        mivenorTableFields.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                        mivenorTableFields.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    }
                    else if (ListOrderby[0] == 2 && (ListOrderby[1] == 3 || ListOrderby[1] == 0))
                    {
                        sortedData = SearchFields.OrderByDescending(w => w.FieldName).ToList();
                        mivenorTableFields.DataSource = sortedData;
                        mivenorTableFields.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                        mivenorTableFields.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.None;
                    }
                    else if (ListOrderby[0] == 3 && ListOrderby[1] == 1)
                    {
                        // A third click on FieldName takes it out of the sort, leaving only the
                        // DataType counter to decide the order.
                        ListOrderby[0] = 0;
                        sortedData = SearchFields.OrderBy(x => x.DataType).ToList();
                        mivenorTableFields.DataSource = sortedData;
                        mivenorTableFields.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.None;
                        mivenorTableFields.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    }
                    else if (ListOrderby[0] == 3 && ListOrderby[1] == 2)
                    {
                        ListOrderby[0] = 0;
                        sortedData = SearchFields.OrderByDescending(y => y.DataType).ToList();
                        mivenorTableFields.DataSource = sortedData;
                        mivenorTableFields.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.None;
                        mivenorTableFields.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    }
                    else if (ListOrderby[0] == 3 && (ListOrderby[1] == 3 || ListOrderby[1] == 0))
                    {
                        ListOrderby[0] = 0;
                        // With both columns out of the sort, rebinding the dataFirst copy restores
                        // the order SearchFields had.
                        mivenorTableFields.DataSource = dataFirst;
                        mivenorTableFields.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.None;
                        mivenorTableFields.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.None;
                    }
                }
                else if(e.ColumnIndex == 1)
                {
                    // Mirrors the FieldName branch, with DataType as the primary key.
                    if (ListOrderby[1] == 1 && ListOrderby[0] == 1)
                    {
                        sortedData = SearchFields.OrderBy(d => d.DataType).ThenBy(n => n.FieldName).ToList();
                        mivenorTableFields.DataSource = sortedData;
                        mivenorTableFields.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                        mivenorTableFields.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    }
                    else if (ListOrderby[1] == 1 && ListOrderby[0] == 2)
                    {
                        sortedData = SearchFields.OrderBy(d => d.DataType).ThenByDescending(n => n.FieldName).ToList();
                        mivenorTableFields.DataSource = sortedData;
                        mivenorTableFields.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                        mivenorTableFields.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    }
                    else if (ListOrderby[1] == 1 && (ListOrderby[0] == 3 || ListOrderby[0] == 0))
                    {
                        sortedData = SearchFields.OrderBy(d => d.DataType).ToList();
                        mivenorTableFields.DataSource = sortedData;
                        mivenorTableFields.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                        mivenorTableFields.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.None;
                    }
                    else if (ListOrderby[1] == 2 && ListOrderby[0] == 1)
                    {
                        sortedData = SearchFields.OrderByDescending(d => d.DataType).ThenBy(n => n.FieldName).ToList();
                        mivenorTableFields.DataSource = sortedData;
                        mivenorTableFields.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                        mivenorTableFields.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    }
                    else if (ListOrderby[1] == 2 && ListOrderby[0] == 2)
                    {
                        sortedData = SearchFields.OrderByDescending(d => d.DataType).ThenByDescending(n => n.FieldName).ToList();
                        mivenorTableFields.DataSource = sortedData;
                        mivenorTableFields.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                        mivenorTableFields.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    }
                    else if (ListOrderby[1] == 2 && (ListOrderby[0] == 3 || ListOrderby[0] == 0))
                    {
                        sortedData = SearchFields.OrderByDescending(d => d.DataType).ToList();
                        mivenorTableFields.DataSource = sortedData;
                        mivenorTableFields.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                        mivenorTableFields.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.None;
                    }
                    else if (ListOrderby[1] == 3 && ListOrderby[0] == 1)
                    {
                        ListOrderby[1] = 0;
                        sortedData = SearchFields.OrderBy(f => f.FieldName).ToList();
                        mivenorTableFields.DataSource = sortedData;
                        mivenorTableFields.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.None;
                        mivenorTableFields.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    }
                    else if (ListOrderby[1] == 3 && ListOrderby[0] == 2)
                    {
                        ListOrderby[1] = 0;
                        sortedData = SearchFields.OrderByDescending(f => f.FieldName).ToList();
                        mivenorTableFields.DataSource = sortedData;
                        mivenorTableFields.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.None;
                        mivenorTableFields.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    }
                    else if (ListOrderby[1] == 3 && (ListOrderby[0] == 3 || ListOrderby[0] == 0))
                    {
                        ListOrderby[1] = 0;
                        mivenorTableFields.DataSource = dataFirst;
                        mivenorTableFields.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.None;
                        mivenorTableFields.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.None;
                    }
                }
            }

            // Header texts are applied again because rebinding regenerates the columns.
            mivenorTableFields.ClearSelection();
            mivenorTableFields.Columns[0].HeaderText = Languages.Common_FieldName;
            mivenorTableFields.Columns[1].HeaderText = Languages.Common_DataType;
            // Expects the bound list to produce a column at index 2 to drop; RemoveAt throws
            // ArgumentOutOfRangeException when there is none.
            mivenorTableFields.Columns.RemoveAt(2);
            // Fill followed by None sizes the name column to the free width once and then fixes it
            // there.
            mivenorTableFields.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            mivenorTableFields.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            if (mivenorTableFields.Columns.Count > 0)
            {
                // The current widths are read and written back so they stay pinned as explicit
                // values.
                int colWidth0 = mivenorTableFields.Columns[0].Width;
                int colWidth1 = mivenorTableFields.Columns[1].Width;
                mivenorTableFields.Columns[0].Width = colWidth0;
                mivenorTableFields.Columns[1].Width = colWidth1;
            }

            // Counted even for clicks that changed nothing, so only the very first click takes the
            // both-ascending path.
            CountClickHeaderColumnFields++;
        }

        private void btnFilterForm_Click(object sender, EventArgs e)
        {
            // Opens the filter dialog with the current fields, the type list and the cached filter
            // state.
            var filterForm = new FieldFilterForm();
            filterForm.FieldFilter = SearchFields;
            filterForm.ColumnIndexList = ColumnIndexList;
            filterForm.FilterState = _cachedFilterState; // Cached
            if (filterForm.ShowDialog(this) == DialogResult.OK)
            {
                this.ShowLoading();
                // On OK, the returned type list replaces ColumnIndexList and the name search
                // reruns, so the grid reflects both filters.
                ColumnIndexList = filterForm.ColumnIndexList;
                mivenorTextBoxSearchField_TextChanged(sender, e);
            }
            // HideLoading runs on either result. The dialog is disposed here because a form shown
            // with ShowDialog is not disposed when it closes.
            this.HideLoading();
            filterForm.Dispose();
        }

        private void mivenorTextBoxSearchField_TextChanged(object sender, EventArgs e)
        {
            mivenorTableFields.Columns.Clear();
            mivenorTableFields.Refresh();
            // Filters OriginFields with a case-insensitive match on the trimmed name term and with
            // ColumnIndexList, then rebinds through a DataTable; an empty term keeps every name.
            // Rows come back in OriginFields order, not in the order of the last header sort.
            string searchTerm = mivenorTextBoxSearchField.Text.Trim();
            SearchFields = OriginFields.AsParallel().Where(s => s.FieldName.Contains(searchTerm, StringComparison.OrdinalIgnoreCase) &&
               (ColumnIndexList == null || ColumnIndexList.Contains(s.DataType))).ToList();
            mivenorTableFields.DataSource = ConvertListToDataTable(SearchFields);
        }

        private void SearchFieldPanel_Paint(object sender, PaintEventArgs e)
        {
            // Draws a solid ControlDark border around the panel, framing the borderless search
            // box.
            ControlPaint.DrawBorder(e.Graphics, SearchFieldPanel.ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }
    }
}

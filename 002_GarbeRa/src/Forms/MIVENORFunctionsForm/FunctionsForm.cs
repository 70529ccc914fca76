/*
 * Builds one function-call expression, such as SUBSTR([Name],2,3), from dropdowns and text boxes,
 * checks it through the script service, and hands the text back to the caller through
 * GetFunctionStrEvent. The caller sets FunctionName, ListData and TableParam before showing the
 * form; ItemUpdate is optional. On Load, FunctionName picks which field list fills each dropdown,
 * which resource texts label each row, and which inputs are hidden or moved. Confirm runs
 * ValidateFomular, which calls MakeStrFunction, adds a temporary computed schema to TableParam,
 * validates it, and on success closes with OK. FormClosing asks the user to confirm unless that
 * successful path cleared _isCloseByUser.
 */
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Forms;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen.CustomControl;
using GarbeRa.UI.Utils;
using Table = GarbeRa.Services.Database.Models.Table;

namespace Forms.MIVENORFunctionsForm;

public partial class FunctionsForm : Form
{
    /// <summary>
    /// Selects the branch in both the Load switch and MakeStrFunction. A name that matches no case
    /// keeps the designer layout with empty dropdowns, and MakeStrFunction returns an empty string
    /// for it, so Confirm then does nothing.
    /// </summary>
    public string FunctionName;
    /// <summary>
    /// Columns the user can pick from. Load filters them by DataType and DisplayFormat. It also
    /// rewrites FieldName on the items themselves, so the caller's objects keep the added brackets
    /// after the form closes.
    /// </summary>
    public List<TableColumnInfoDisplayFormat> ListData;

    /// <summary>
    /// Stays true until validation succeeds. While it is true, every UserClosing close shows the
    /// discard prompt, including Cancel and any other Close() call.
    /// </summary>
    private bool _isCloseByUser = true;

    public FunctionsForm()
    {
        InitializeComponent();

        this.AddCloseWhenPressESC();
    }

    /// <summary>
    /// Receives the final expression string. It is invoked only after ValidateFormula returns
    /// without throwing, and after DialogResult has been set.
    /// </summary>
    public GetFunctionEvent GetFunctionStrEvent { get; set; }
    /// <summary>
    /// When non-null, it supplies ScriptName, DisplayName and Index for the temporary schema that
    /// is validated. When null, placeholder names are used and the index is the current schema
    /// count.
    /// </summary>
    public Schema ItemUpdate { get; set; }

    /// <summary>
    /// Table sent for validation. ValidateFomular appends a temporary schema to it and rewrites its
    /// FileFullPath. In finally it drops every schema whose SqlName is "define_field_validate".
    /// </summary>
    public Table TableParam = new Table();

    /// <summary>
    /// Runs once, when the form is first shown, so FunctionName and ListData must already be set.
    /// </summary>
    private void FunctionsType1Form_Load(object sender, EventArgs e)
    {
        foreach (var item in ListData)
        {
            // Brackets are added so that dropdown text can be pasted verbatim into the expression;
            // for example "Price" becomes "[Price]".
            item.FieldName = "[" + item.FieldName + "]";
        }

        // Each case binds the dropdowns it needs, labels rows 1–3 and their explanations from
        // Languages resources, and hides the rows the function does not use. DataType codes such
        // as "C", "D", "F" and "N" limit which columns appear.
        switch (FunctionName)
        {
            case "SUBSTR":
                cbx1.DataSource = ListData.Select(x => x.FieldName).ToList();
                // Binding a DataSource selects its first item, so the index is reset to -1. This
                // leaves the combo empty until the user picks a field, and its Text stays empty
                // until then.
                cbx1.SelectedIndex = -1;
                groupBoxOption.Text = Languages.FunctionsForm_Substr_groupBoxOption_Text;
                lbl1.Text = Languages.FunctionsForm_Substr_lbl1_Text;
                lbl2.Text = Languages.FunctionsForm_Substr_lbl2_Text;
                lbl3.Text = Languages.FunctionsForm_Substr_lbl3_Text;

                lblExplain1.Text = Languages.FunctionsForm_Substr_lblExplain1_Text;
                lblExplain2.Text = Languages.FunctionsForm_Substr_lblExplain2_Text;
                lblExplain3.Text = Languages.FunctionsForm_Substr_lblExplain3_Text;

                lblOther1.Text = Languages.FunctionsForm_Substr_lblOther1_Text;
                break;
            case "REPLACE":
                // REPLACE takes all three arguments from dropdowns. The designer's txt2 and txt3
                // are hidden below, and cbx2 and cbx3 are shown instead.
                this.cbx2.Visible = true;
                this.cbx3.Visible = true;

                // Each dropdown gets its own ToList() copy. Combos bound to one shared list
                // instance would share a binding position, and picking in one would change the
                // others.
                cbx1.DataSource = ListData.Select(x => x.FieldName).ToList();
                cbx1.SelectedIndex = -1;

                cbx2.DataSource = ListData.Select(x => x.FieldName).ToList();
                cbx2.SelectedIndex = -1;

                cbx3.DataSource = ListData.Select(x => x.FieldName).ToList();
                cbx3.SelectedIndex = -1;

                groupBoxOption.Text = Languages.FunctionsForm_Replace_groupBoxOption_Text;
                lbl1.Text = Languages.FunctionsForm_Replace_lbl1_Text;
                lbl2.Text = Languages.FunctionsForm_Replace_lbl2_Text;
                lbl3.Text = Languages.FunctionsForm_Replace_lbl3_Text;

                lblExplain1.Text = Languages.FunctionsForm_Replace_lblExplain1_Text;
                lblExplain2.Text = Languages.FunctionsForm_Replace_lblExplain2_Text;
                lblExplain3.Text = Languages.FunctionsForm_Replace_lblExplain3_Text;

                lblOther1.AutoSize = true;
                // A height of 0 in MaximumSize means no height limit. The AutoSize label therefore
                // wraps its text within the group box width, less 20 px, instead of growing
                // sideways.
                lblOther1.MaximumSize = new Size(groupBoxOption.Width - 20, 0);

                lblOther1.Text = Languages.FunctionsForm_Replace_lblOther1_Text;

                this.txt3.Visible = false;
                this.txt2.Visible = false;
                break;
            case "BETWEEN":
                this.cbx2.Visible = true;
                this.cbx3.Visible = true;

                cbx1.DataSource = ListData.Select(x => x.FieldName).ToList();
                cbx1.SelectedIndex = -1;

                cbx2.DataSource = ListData.Select(x => x.FieldName).ToList();
                cbx2.SelectedIndex = -1;

                cbx3.DataSource = ListData.Select(x => x.FieldName).ToList();
                cbx3.SelectedIndex = -1;

                groupBoxOption.Text = Languages.FunctionsForm_Between_groupBoxOption_Text;
                lbl1.Text = Languages.FunctionsForm_Between_lbl1_Text;
                lbl2.Text = Languages.FunctionsForm_Between_lbl2_Text;
                lbl3.Text = Languages.FunctionsForm_Between_lbl3_Text;

                lblExplain1.Text = Languages.FunctionsForm_Between_lblExplain1_Text;
                lblExplain2.Text = Languages.FunctionsForm_Between_lblExplain2_Text;
                lblExplain3.Text = Languages.FunctionsForm_Between_lblExplain3_Text;

                lblOther1.Text = Languages.FunctionsForm_Between_lblOther1_Text;
                this.txt3.Visible = false;
                this.txt2.Visible = false;
                break;
            case "AT":
                cbx1.DataSource = ListData.Select(x => x.FieldName).ToList();
                cbx1.SelectedIndex = -1;
                // AT swaps the positions of cbx1 and txt3. The text box moves into row 1 and the
                // field picker into row 3, matching the order AT(txt3, txt2, field) that
                // MakeStrFunction builds.
                var loca = cbx1.Location;
                var locaText3 = txt3.Location;
                this.txt3.Location = new Point(loca.X, loca.Y);
                this.cbx1.Location = new Point(locaText3.X, locaText3.Y);

                groupBoxOption.Text = Languages.FunctionsForm_At_groupBoxOption_Text;
                lbl1.Text = Languages.FunctionsForm_At_lbl1_Text;
                lbl2.Text = Languages.FunctionsForm_At_lbl2_Text;
                lbl3.Text = Languages.FunctionsForm_At_lbl3_Text;

                lblExplain1.Text = Languages.FunctionsForm_At_lblExplain1_Text;
                lblExplain2.Text = Languages.FunctionsForm_At_lblExplain2_Text;
                lblExplain3.Text = Languages.FunctionsForm_At_lblExplain3_Text;

                lblOther1.Text = Languages.FunctionsForm_At_lblOther1_Text;
                break;
            case "OCCURS":
                // OCCURS lists only columns with DataType "C". Its second argument comes from
                // txt2, and row 3 is hidden.
                cbx1.DataSource = ListData.Where(item => item.DataType == "C").Select(x => x.FieldName).ToList();
                cbx1.SelectedIndex = -1;

                groupBoxOption.Text = Languages.FunctionsForm_Occurs_groupBoxOption_Text;
                lbl1.Text = Languages.FunctionsForm_Occurs_lbl1_Text;
                lbl2.Text = Languages.FunctionsForm_Occurs_lbl2_Text;
                lbl3.Visible = false;

                lblExplain1.Text = Languages.FunctionsForm_Occurs_lblExplain1_Text;
                lblExplain2.Text = Languages.FunctionsForm_Occurs_lblExplain2_Text;
                lblExplain3.Visible = false;

                lblOther1.Text = Languages.FunctionsForm_Occurs_lblOther1_Text;
                txt3.Visible = false;
                break;

            case "HOUR":
                // HOUR, MINUTE and SECOND each take one argument, a column with DataType "D". Rows
                // 2 and 3 are hidden.
                cbx1.DataSource = ListData.Where(item => item.DataType == "D").Select(x => x.FieldName).ToList();
                cbx1.SelectedIndex = -1;

                groupBoxOption.Text = Languages.FunctionsForm_Hour_groupBoxOption_Text;
                lbl1.Text = Languages.FunctionsForm_Hour_lbl1_Text;
                lbl2.Visible = false;
                lbl3.Visible = false;

                lblExplain1.Text = Languages.FunctionsForm_Hour_lblExplain1_Text;
                lblExplain2.Visible = false;
                lblExplain3.Visible = false;

                lblOther1.Text = Languages.FunctionsForm_Hour_lblOther1_Text;

                txt3.Visible = false;
                txt2.Visible = false;
                break;

            case "MINUTE":
                cbx1.DataSource = ListData.Where(item => item.DataType == "D").Select(x => x.FieldName).ToList();
                cbx1.SelectedIndex = -1;

                groupBoxOption.Text = Languages.FunctionsForm_Minute_groupBoxOption_Text;
                lbl1.Text = Languages.FunctionsForm_Minute_lbl1_Text;
                lbl2.Visible = false;
                lbl3.Visible = false;

                lblExplain1.Text = Languages.FunctionsForm_Minute_lblExplain1_Text;
                lblExplain2.Visible = false;
                lblExplain3.Visible = false;

                lblOther1.Text = Languages.FunctionsForm_Minute_lblOther1_Text;

                txt3.Visible = false;
                txt2.Visible = false;
                break;

            case "SECOND":
                cbx1.DataSource = ListData.Where(item => item.DataType == "D").Select(x => x.FieldName).ToList();
                cbx1.SelectedIndex = -1;

                groupBoxOption.Text = Languages.FunctionsForm_Second_groupBoxOption_Text;
                lbl1.Text = Languages.FunctionsForm_Second_lbl1_Text;
                lbl2.Visible = false;
                lbl3.Visible = false;

                lblExplain1.Text = Languages.FunctionsForm_Second_lblExplain1_Text;
                lblExplain2.Visible = false;
                lblExplain3.Visible = false;

                lblOther1.Text = Languages.FunctionsForm_Second_lblOther1_Text;

                txt3.Visible = false;
                txt2.Visible = false;
                break;

            case "YEAR":
            case "MONTH":
            case "DAY":
                // YEAR offers only "D" columns whose DisplayFormat is in an allowed set. MONTH and
                // DAY, in the else branch, accept any "D" column.
                var acceptedFormat = new List<string>();
                if (FunctionName == "YEAR")
                {
                    acceptedFormat.AddRange(AppConstant.ListFormat_Y_M_D);
                    acceptedFormat.AddRange(AppConstant.ListFormat_Y_M_D_H_M);
                    acceptedFormat.AddRange(AppConstant.List_format_Y_M_D_H_M_S);
                    acceptedFormat.Add("yyyy/mm");
                    // The allowed set joins three format lists and adds "yyyy/mm". Except then
                    // removes ListFormatTruncatedY entries and also drops duplicates, since LINQ
                    // Except returns distinct items.
                    acceptedFormat = acceptedFormat.Except(AppConstant.ListFormatTruncatedY).ToList();
                    cbx1.DataSource = ListData
                        .Where(item => item.DataType == "D" && acceptedFormat.Contains(item.DisplayFormat)).Select(x => x.FieldName)
                        .ToList();
                    cbx1.SelectedIndex = -1;
                    groupBoxOption.Text = Languages.FunctionsForm_Year_groupBoxOption_Text;
                    lbl1.Text = Languages.FunctionsForm_Year_lbl1_Text;
                    lbl2.Visible = false;
                    lbl3.Visible = false;

                    lblExplain1.Text = Languages.FunctionsForm_Year_lblExplain1_Text;
                    lblExplain2.Visible = false;
                    lblExplain3.Visible = false;

                    lblOther1.Text = Languages.FunctionsForm_Year_lblOther1_Text;
                    txt3.Visible = false;
                    txt2.Visible = false;
                }
                else
                {
                    cbx1.DataSource = ListData.Where(item => item.DataType == "D").Select(x => x.FieldName).ToList();
                    cbx1.SelectedIndex = -1;
                    if (FunctionName == "MONTH")
                    {
                        groupBoxOption.Text = Languages.FunctionsForm_Month_groupBoxOption_Text;
                        lbl1.Text = Languages.FunctionsForm_Month_lbl1_Text;
                        lbl2.Visible = false;
                        lbl3.Visible = false;

                        lblExplain1.Text = Languages.FunctionsForm_Month_lblExplain1_Text;
                        lblExplain2.Visible = false;
                        lblExplain3.Visible = false;

                        lblOther1.Text = Languages.FunctionsForm_Month_lblOther1_Text;
                        txt3.Visible = false;
                        txt2.Visible = false;
                    }
                    else
                    {
                        groupBoxOption.Text = Languages.FunctionsForm_Day_groupBoxOption_Text;
                        lbl1.Text = Languages.FunctionsForm_Day_lbl1_Text;
                        lbl2.Visible = false;
                        lbl3.Visible = false;

                        lblExplain1.Text = Languages.FunctionsForm_Day_lblExplain1_Text;
                        lblExplain2.Visible = false;
                        lblExplain3.Visible = false;

                        lblOther1.Text = Languages.FunctionsForm_Day_lblOther1_Text;
                        txt3.Visible = false;
                        txt2.Visible = false;
                    }
                }
                break;

            case "INT":
            case "ROUND":
                // INT and ROUND share one field list, columns with DataType "F" or "N", and differ
                // only in their texts.
                cbx1.DataSource = ListData
                 .Where(item => item.DataType == "F" || item.DataType == "N")
                 .Select(x => x.FieldName)
                 .ToList();
                cbx1.SelectedIndex = -1;
                if (FunctionName == "INT")
                {
                    groupBoxOption.Text = Languages.FunctionsForm_INT_groupBoxOption_Text;
                    lbl1.Text = Languages.FunctionsForm_INT_lbl1_Text;
                    lbl2.Visible = false;
                    lbl3.Visible = false;

                    lblExplain1.Text = Languages.FunctionsForm_INT_lblExplain1_Text;
                    lblExplain2.Visible = false;
                    lblExplain3.Visible = false;

                    lblOther1.Text = Languages.FunctionsForm_INT_lblOther1_Text;
                    txt3.Visible = false;
                    txt2.Visible = false;
                }
                else
                {
                    groupBoxOption.Text = Languages.FunctionsForm_Round_groupBoxOption_Text;
                    lbl1.Text = Languages.FunctionsForm_Round_lbl1_Text;
                    lbl2.Visible = false;
                    lbl3.Visible = false;

                    lblExplain1.Text = Languages.FunctionsForm_Round_lblExplain1_Text;
                    lblExplain2.Visible = false;
                    lblExplain3.Visible = false;

                    lblOther1.Text = Languages.FunctionsForm_Round_lblOther1_Text;
                    txt3.Visible = false;
                    txt2.Visible = false;
                }
                break;
            // MAXIMUM has no field dropdown; its single argument is typed in txt3. txt3 moves into
            // cbx1's place, 50 px further left, and grows 400 px wider. The explanation label sits
            // 30 px below lbl1, and cbx1 is moved to txt3's old spot and hidden.
            case "MAXIMUM":
                groupBoxOption.Text = Languages.FunctionsForm_Maximum_groupBoxOption_Text;
                lbl1.Text = Languages.FunctionsForm_Maximum_lbl1_Text;
                lbl2.Visible = false;
                lbl3.Visible = false;
                var cbx1Locate = cbx1.Location;
                var txtLocate = txt3.Location;

                this.txt3.Location = new Point(cbx1Locate.X - 50, cbx1Locate.Y);
                this.lblExplain1.Location = new Point(cbx1Locate.X - 50, lbl1.Location.Y + 30);
                this.cbx1.Location = new Point(txtLocate.X, txtLocate.Y);
                this.txt3.Width += 400;

                lblExplain1.Text = Languages.FunctionsForm_Maximum_lblExplain1_Text;
                lblExplain2.Visible = false;
                lblExplain3.Visible = false;

                lblOther1.Text = Languages.FunctionsForm_Maximum_lblOther1_Text;
                txt2.Visible = false;
                cbx1.Visible = false;
                // F2 in txt3 opens the field picker. The handler is attached only in the MAXIMUM
                // and MINIMUM cases, and only once, because Load runs once per form.
                txt3.KeyDown += open_field_filter_txt3;
                break;

            // Same layout as MAXIMUM, except that the explanation label sits 40 px below lbl1
            // instead of 30 px.
            case "MINIMUM":
                groupBoxOption.Text = Languages.FunctionsForm_Minimum_groupBoxOption_Text;
                lbl1.Text = Languages.FunctionsForm_Minimum_lbl1_Text;
                lbl2.Visible = false;
                lbl3.Visible = false;
                var cbx1LocateMin = cbx1.Location;
                var txtLocateMin = txt3.Location;

                this.txt3.Location = new Point(cbx1LocateMin.X - 50, cbx1LocateMin.Y);
                this.lblExplain1.Location = new Point(cbx1LocateMin.X - 50, lbl1.Location.Y + 40);
                this.cbx1.Location = new Point(txtLocateMin.X, txtLocateMin.Y);
                this.txt3.Width += 400;

                lblExplain1.Text = Languages.FunctionsForm_Minimum_lblExplain1_Text;
                lblExplain2.Visible = false;
                lblExplain3.Visible = false;

                lblOther1.Text = Languages.FunctionsForm_Minimum_lblOther1_Text;
                txt2.Visible = false;
                cbx1.Visible = false;
                txt3.KeyDown += open_field_filter_txt3;
                break;

            case "SUMCUM":
            case "ABS":
                // SUMCUM and ABS share the "F" or "N" field list and differ only in their texts.
                cbx1.DataSource = ListData
                 .Where(item => item.DataType == "F" || item.DataType == "N")
                 .Select(x => x.FieldName)
                 .ToList();
                cbx1.SelectedIndex = -1;
                if (FunctionName == "SUMCUM")
                {
                    groupBoxOption.Text = Languages.FunctionsForm_SumCum_groupBoxOption_Text;
                    lbl1.Text = Languages.FunctionsForm_SumCum_lbl1_Text;
                    lbl2.Visible = false;
                    lbl3.Visible = false;

                    lblExplain1.Text = Languages.FunctionsForm_SumCum_lblExplain1_Text;
                    lblExplain2.Visible = false;
                    lblExplain3.Visible = false;

                    lblOther1.Text = Languages.FunctionsForm_SumCum_lblOther1_Text;
                    txt3.Visible = false;
                    txt2.Visible = false;
                }
                else
                {
                    groupBoxOption.Text = Languages.FunctionsForm_ABS_groupBoxOption_Text;
                    lbl1.Text = Languages.FunctionsForm_ABS_lbl1_Text;
                    lbl2.Visible = false;
                    lbl3.Visible = false;

                    lblExplain1.Text = Languages.FunctionsForm_ABS_lblExplain1_Text;
                    lblExplain2.Visible = false;
                    lblExplain3.Visible = false;

                    lblOther1.Text = Languages.FunctionsForm_ABS_lblOther1_Text;
                    txt3.Visible = false;
                    txt2.Visible = false;
                }
                break;

            // RAND uses rows 1 and 2, both bound to "F" or "N" columns. Row 3 starts hidden, and
            // Cbx1_SelectedIndexChanged can bring it back.
            case "RAND":
                this.cbx2.Visible = true;
                this.cbx1.Visible = true;
                this.cbx3.Visible = false;

                this.lbl3.Visible = false;
                this.lblExplain3.Visible = false;
                txt3.Visible = false;

                groupBoxOption.Text = Languages.FunctionsForm_RAND_groupBoxOption_Text;

                cbx1.DataSource = ListData
                 .Where(item => item.DataType == "F" || item.DataType == "N")
                 .Select(x => x.FieldName)
                 .ToList();
                cbx1.SelectedIndex = -1;

                cbx2.DataSource = ListData
                  .Where(item => item.DataType == "F" || item.DataType == "N")
                  .Select(x => x.FieldName)
                  .ToList();
                cbx2.SelectedIndex = -1;

                // RAND's resource texts are shifted up one row: the lbl2 and lbl3 texts label rows
                // 1 and 2, and the explanations follow the same shift.
                lbl1.Text = Languages.FunctionsForm_RAND_lbl2_Text;
                lbl2.Text = Languages.FunctionsForm_RAND_lbl3_Text;

                lblExplain1.Text = Languages.FunctionsForm_RAND_lblExplain2_Text;
                lblExplain2.Text = Languages.FunctionsForm_RAND_lblExplain3_Text;

                lblOther1.Text = Languages.FunctionsForm_RAND_lblOther1_Text;

                break;

            case "WEEKDAY":
                var acceptedFormatWeekday = new List<string>();
                acceptedFormatWeekday.AddRange(AppConstant.ListFormat_Y_M_D);
                acceptedFormatWeekday.AddRange(AppConstant.ListFormat_Y_M_D_H_M);
                acceptedFormatWeekday.AddRange(AppConstant.List_format_Y_M_D_H_M_S);
                cbx1.DataSource = ListData
                 .Where(item => item.DataType == "D" && (acceptedFormatWeekday.Contains(item.DisplayFormat))).Select(x => x.FieldName)
                 .ToList();
                cbx1.SelectedIndex = -1;
                groupBoxOption.Text = Languages.FunctionsForm_WeekDay_groupBoxOption_Text;
                lbl1.Text = Languages.FunctionsForm_WeekDay_lbl1_Text;
                lbl2.Visible = false;
                lbl3.Visible = false;

                lblExplain1.Text = Languages.FunctionsForm_WeekDay_lblExplain1_Text;
                lblExplain2.Visible = false;
                lblExplain3.Visible = false;

                lblOther1.Text = Languages.FunctionsForm_WeekDay_lblOther1_Text;
                txt3.Visible = false;
                txt2.Visible = false;
                break;

            case "CTODT":
                this.cbx2.Visible = true;
                // CTODT's first dropdown holds the fixed values 0, 1 and 2 instead of fields, and
                // it is preselected to 0. The first argument is therefore "0" unless changed,
                // while the second comes from "C", "F" or "N" columns.
                var listInt32 = new List<int?>() { 0, 1, 2 };
                cbx1.DataSource = listInt32;
                cbx1.SelectedIndex = 0;

                cbx2.DataSource = ListData.Where(item => item.DataType == "C" || item.DataType == "F" || item.DataType == "N")
                       .Select(x => x.FieldName)
                       .ToList();
                cbx2.SelectedIndex = -1;

                groupBoxOption.Text = Languages.FunctionsForm_Ctodt_groupBoxOption_Text;
                lbl1.Text = Languages.FunctionsForm_Ctodt_lbl1_Text;
                lbl2.Text = Languages.FunctionsForm_Ctodt_lbl2_Text;
                lbl3.Text = Languages.FunctionsForm_Ctodt_lbl3_Text;

                lblExplain1.Text = Languages.FunctionsForm_Ctodt_lblExplain1_Text;
                lblExplain2.Text = Languages.FunctionsForm_Ctodt_lblExplain2_Text;
                lblExplain3.Text = Languages.FunctionsForm_Ctodt_lblExplain3_Text;

                lblOther1.Text = Languages.FunctionsForm_Ctodt_lblOther1_Text;
                break;

            // VALUE shows only row 1, a "C" column, and hides every other input.
            case "VALUE":
                this.lbl2.Visible = false;
                this.lbl3.Visible = false;

                this.lblExplain2.Visible = false;
                this.lblExplain3.Visible = false;

                this.cbx2.Visible = false;
                this.cbx3.Visible = false;

                this.txt2.Visible = false;
                this.txt3.Visible = false;

                cbx1.DataSource = ListData.Where(item => item.DataType == "C").Select(x => x.FieldName).ToList();
                cbx1.SelectedIndex = -1;

                groupBoxOption.Text = Languages.FunctionsForm_Value_groupBoxOption_Text;
                lbl1.Text = Languages.FunctionsForm_Value_lbl1_Text;

                lblExplain1.Text = Languages.FunctionsForm_Value_lblExplain1_Text;

                lblOther1.Text = Languages.FunctionsForm_Value_lblOther1_Text;
                break;
            // REGEXFIND uses a "C" column in row 1 and txt2 in row 2. Row 3's combo, text box and
            // labels are hidden.
            case "REGEXFIND":
                groupBoxOption.Text = Languages.FunctionsForm_RegexFind_groupBoxOption_Text;
                cbx1.DataSource =
                    ListData.Where(item => item.DataType == "C").Select(x => x.FieldName).ToList();
                cbx1.SelectedIndex = -1;
                lbl1.Text = Languages.FunctionsForm_RegexFind_lbl1_Text;
                lblExplain1.Text = Languages.FunctionsForm_RegexFind_lblExplain1_Text;
                lbl2.Text = Languages.FunctionsForm_RegexFind_lbl2_Text;
                lblExplain2.Text = Languages.FunctionsForm_RegexFind_lblExplain2_Text;
                lbl3.Visible = false;
                lblExplain3.Visible = false;
                this.cbx3.Visible = false;
                this.txt3.Visible = false;

                lblOther1.Text = Languages.FunctionsForm_RegexFind_lblOther1_Text;

                break;
            // REGEXREPLACE uses a "C" column in row 1 and leaves txt2 and txt3 visible as the
            // designer placed them, supplying the second and third arguments.
            case "REGEXREPLACE":
                var   listValue =
                    ListData.Where(item => item.DataType == "C").Select(x => x.FieldName).ToList();
                cbx1.DataSource = listValue;
                cbx1.SelectedIndex = -1;

                groupBoxOption.Text = Languages.FunctionsForm_RegexReplace_groupBoxOption_Text;

                lbl1.Text = Languages.FunctionsForm_RegexReplace_lbl1_Text;
                lbl2.Text = Languages.FunctionsForm_RegexReplace_lbl2_Text;
                lbl3.Text = Languages.FunctionsForm_RegexReplace_lbl3_Text;

                lblExplain1.Text = Languages.FunctionsForm_RegexReplace_lblExplain1_Text;
                lblExplain2.Text = Languages.FunctionsForm_RegexReplace_lblExplain2_Text;
                lblExplain3.Text = Languages.FunctionsForm_RegexReplace_lblExplain3_Text;
                lblOther1.Text = Languages.FunctionsForm_RegexReplace_lblOther1_Text;
                break;
            // POSITION lists every column regardless of DataType and takes one argument.
            case "POSITION":
                cbx1.DataSource = ListData.Select(x => x.FieldName).ToList();
                cbx1.SelectedIndex = -1;

                groupBoxOption.Text = Languages.FunctionsForm_POSITION_groupBoxOption_Text;
                lbl1.Text = Languages.FunctionsForm_POSITION_lbl1_Text;
                lbl2.Visible = false;
                lbl3.Visible = false;

                lblExplain1.Text = Languages.FunctionsForm_POSITION_lblExplain1_Text;
                lblExplain2.Visible = false;
                lblExplain3.Visible = false;

                lblOther1.Text = Languages.FunctionsForm_POSITION_lblOther1_Text;
                txt3.Visible = false;
                txt2.Visible = false;
                break;
        }
    }

    /// <summary>
    /// Reads the current text of the controls and formats it into "NAME(arg,...)". Arguments are
    /// inserted exactly as typed, without quoting or escaping. Any FunctionName without a case
    /// yields an empty string, which ValidateFomular treats as nothing to validate.
    /// </summary>
    private string MakeStrFunction()
    {
        var str = string.Empty;
        // These hold the dropdown texts: the chosen field name, any text typed into an editable
        // combo, or an empty string when nothing is selected.
        var param1 = cbx1.Text != string.Empty ? cbx1.Text : string.Empty;
        var param2 = cbx2.Text != string.Empty ? cbx2.Text : string.Empty;
        var param3 = cbx3.Text != string.Empty ? cbx3.Text : string.Empty;

        var fillters = string.Empty;
        var occurs = string.Empty;
        switch (FunctionName)
        {
            case "SUBSTR":
                var txt3Value = txt3.Text;

                // Only a whole number below 1 is rewritten, to the literal "". For example, txt3
                // "0" gives SUBSTR([Name],2,""), "3" gives SUBSTR([Name],2,3), and non-numeric
                // text is passed through unchanged.
                if (int.TryParse(txt3.Text, out var number))
                {
                    txt3Value = int.Parse(txt3.Text) < 1 ? "\"\"" : txt3.Text;
                }

                str = $"SUBSTR({param1},{txt2.Text},{txt3Value})";
                break;

            case "REPLACE":
                str = $"REPLACE({param1},{param2},{param3})";
                break;

            case "BETWEEN":
                str = $"BETWEEN({param1},{param2},{param3})";
                break;

            case "AT":
                fillters = txt2.Text;
                occurs = txt3.Text;

                // The field comes last here. For example, txt3 "2", txt2 "a" and field [Code] give
                // AT(2,a,[Code]).
                str = $"AT({occurs},{fillters},{param1})";
                break;

            case "OCCURS":
                fillters = txt2.Text;
                str = $"OCCURS({param1},{fillters})";
                break;

            case "MAXIMUM":
                // MAXIMUM and MINIMUM take their whole argument from txt3, which the F2 picker can
                // fill with comma-separated field names.
                fillters = txt3.Text;

                str = $"MAXIMUM({fillters})";
                break;

            case "HOUR":
                str = $"HOUR({param1})";
                break;

            case "MINUTE":
                str = $"MINUTE({param1})";
                break;

            case "SECOND":
                str = $"SECOND({param1})";
                break;

            case "YEAR":
                str = $"YEAR({param1})";
                break;

            case "MONTH":
                str = $"MONTH({param1})";
                break;

            case "DAY":
                str = $"DAY({param1})";
                break;

            case "INT":
                str = $"INT({param1})";
                break;

            case "ROUND":
                str = $"ROUND({param1})";
                break;

            case "SUMCUM":
                str = $"SUMCUM({param1})";
                break;

            case "ABS":
                str = $"ABS({param1})";
                break;

            case "MINIMUM":
                fillters = txt3.Text;

                str = $"MINIMUM({fillters})";
                break;

            case "RAND":
                str = $"RAND({param1},{param2})";
                break;

            case "WEEKDAY":
                str = $"WEEKDAY({param1})";
                break;

            case "CTODT":
                // The third argument is omitted when txt3 is empty. For example, cbx1 "0", field
                // [D1] and empty txt3 give CTODT(0,[D1]); with txt3 "x" the result is
                // CTODT(0,[D1],x).
                if (string.IsNullOrEmpty(txt3.Text))
                {
                    str = $"CTODT({param1},{param2})";
                }
                else
                {
                    str = $"CTODT({param1},{param2},{txt3.Text})";
                }

                break;

            case "VALUE":
                // Same value as param1; VALUE has a single argument.
                fillters = cbx1.Text;
                str = $"VALUE({fillters})";
                break;

            case "REGEXFIND":
                // Unlike the other cases, the arguments here are separated by a comma and a space.
                str = $"REGEXFIND({cbx1.Text}, {txt2.Text})";
                break;

            case "REGEXREPLACE":
                str = $"REGEXREPLACE({param1},{txt2.Text},{txt3.Text})";
                break;
            case "POSITION":
                str = $"POSITION({param1})";
                break;
        }

        return str;
    }

    /// <summary>
    /// This async void handler is safe to await because ValidateFomular catches every exception
    /// itself and never rethrows.
    /// </summary>
    private async void btnConfirm_Click(object sender, EventArgs e)
    {
        await ValidateFomular();
    }
    /// <summary>
    /// When no table tab pages exist, F2 does nothing. Other keys are ignored.
    /// </summary>
    private void open_field_filter_txt3(object? sender, KeyEventArgs e)
    {
        // Kiểm tra nút F2
        if (e.KeyCode == Keys.F2)
        {
            var tabPages = FieldSelectFilterForm.GetTableTabPages();
            if (tabPages.Count == 0)
            {
                return;
            }

            FieldSelectFilterForm form = new(tabPages);
            var dialogResult = form.ShowDialog(this);
            if (dialogResult == DialogResult.OK)
            {
                // The chosen field names are joined with commas and passed with txt3's text,
                // selection length and selection start. The returned Text becomes txt3's content,
                // and the returned IndexColumn becomes the caret position.
                var result = FunctionUtils.ReplaceTextInFilter(string.Join(",", form.SelectedFieldName), this.txt3.Text, this.txt3.SelectionLength, this.txt3.SelectionStart);

                this.txt3.Text = result.Text;
                // Focus moves back to txt3 before the caret is set. A selection length of 0 leaves
                // no text highlighted after the insertion.
                this.txt3.Select();
                this.txt3.SelectionStart = result.IndexColumn;
                this.txt3.SelectionLength = 0;
            }
        }
    }

    /// <summary>
    /// MakeStrFunction runs three times here, reading the controls each time: for the empty check,
    /// for the schema's DefaultValue, and for the callback.
    /// </summary>
    private async Task ValidateFomular()
    {
        // An empty expression, for example from an unmatched FunctionName, returns silently: no
        // loading indicator, no message, and the form stays open.
        if (string.IsNullOrEmpty(MakeStrFunction().Trim()))
        {
            return;
        }

        try
        {
            // The loading indicator shown here is always removed in finally, whether validation
            // succeeds or throws.
            this.ShowLoading(false);
            var script_service = ServiceProvider.GetService<IScriptService>();
            // The temporary schema is marked by SqlName "define_field_validate", which finally
            // uses to remove it. Without ItemUpdate, Index equals the current count, so with 5
            // schemas it gets index 5 and is appended last.
            var schema = new Schema()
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

            // The trimmed expression is carried in DefaultValue, and IsComputed is set, so the
            // table is validated with the new field computed from it.
            schema.DefaultValue = MakeStrFunction().Trim();
            TableParam.Schemas.Add(schema);
            var reqValidateFormular = new ReqValidateFormula()
            {
                Table = TableParam,
                Schema = schema,
                IsCondition = false
            };

            // The table file is resolved under a "04_table" folder beside the last project file.
            // With the project in folder P and FileFullPath "t1", it becomes P/04_table/t1.
            // Path.Combine returns the second part unchanged when that part is already rooted.
            var folder = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
            reqValidateFormular.Table.FileFullPath = System.IO.Path.Combine(folder, reqValidateFormular.Table.FileFullPath);

            // Any failure from the service is thrown as an exception and handled below. When no
            // exception is thrown, the expression counts as valid and the form closes.
            await script_service.ValidateFormula(reqValidateFormular);

            // DialogResult is set before the callback runs. GetFunctionStrEvent must be assigned,
            // or Invoke throws and the generic error message is shown.
            // Clearing this flag lets FormClosing skip the discard prompt for this programmatic
            // close. It comes first: under Mono setting DialogResult raises FormClosing at once.
            this._isCloseByUser = false;
            this.DialogResult = DialogResult.OK;
            GetFunctionStrEvent.Invoke(MakeStrFunction());
            this.Close();
        }
        catch (ServiceException ex)
        {
            // Exceptions for which IsForValidate returns true are shown through ShowFormValidate,
            // while others show their own message text. Either way the form stays open so the user
            // can correct the input.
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
            // Any other exception type, including one thrown while closing on success, shows this
            // fixed resource message.
            MessageUtil.ShowErrorMessage(Languages._001005_999);
        }
        finally
        {
            this.HideLoading();
            // Runs on success and on failure alike. It rebuilds Schemas without any entry whose
            // SqlName is "define_field_validate", so repeated Confirm clicks never pile up
            // temporary fields. Any other schema that has that SqlName is removed as well.
            TableParam.Schemas = TableParam.Schemas.Where(item => item.SqlName != "define_field_validate").ToList();
        }
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
        // Close() raises FormClosing with the UserClosing reason while _isCloseByUser is still
        // true, so the discard prompt appears.
        this.Close();
    }

    private void FunctionsType1Form_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Closes for reasons other than UserClosing, such as the owner form or the application
        // shutting down, skip the prompt entirely.
        if (e.CloseReason == CloseReason.UserClosing)
        {
            if (this._isCloseByUser)
            {
                // Answering No cancels the close and keeps the form open; any other answer lets it
                // close.
                e.Cancel = MessageUtil.ShowConfirmMessage(Languages._999_999_999, "GARBERA") == DialogResult.No;
                return;
            }

            // Reached only after successful validation has cleared _isCloseByUser, so the form
            // closes without asking.
            e.Cancel = false;
        }
    }

    /// <summary>
    /// While the form has an owner, each size change is passed to SetWindowState with that owner. A
    /// form without an owner skips it.
    /// </summary>
    private void FunctionsForm_SizeChanged(object sender, EventArgs e)
    {
        if (this.Owner != null)
        {
            this.SetWindowState(this.Owner);
        }
    }

    /// <summary>
    /// Only RAND reacts to this handler. Index 0 hides row 3 and switches row 2 to its alternate
    /// texts. Index 1 shows row 3, binds it to "F" or "N" columns with nothing selected, and
    /// restores the normal row 2 and row 3 texts. Any other index, including -1, leaves the layout
    /// unchanged.
    /// </summary>
    private void Cbx1_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (FunctionName == "RAND")
        {
            if (cbx1.SelectedIndex == 0)
            {
                this.cbx3.Visible = false;
                this.lbl3.Visible = false;
                this.lblExplain3.Visible = false;

                lbl2.Text = Languages.FunctionsForm_RAND_lbl22_Text;
                lblExplain2.Text = Languages.FunctionsForm_RAND_lblExplain22_Text;
            }
            else if (cbx1.SelectedIndex == 1)
            {
                this.cbx3.Visible = true;
                lbl3.Visible = true;
                lblExplain3.Visible = true;

                
                    cbx3.DataSource =
                ListData.Where(item => item.DataType == "F" || item.DataType == "N").Select(x => x.FieldName)
                    .ToList();

                cbx3.SelectedIndex = -1;

                lbl2.Text = Languages.FunctionsForm_RAND_lbl2_Text;
                lblExplain2.Text = Languages.FunctionsForm_RAND_lblExplain2_Text;
                lbl3.Text = Languages.FunctionsForm_RAND_lbl3_Text;
                lblExplain3.Text = Languages.FunctionsForm_RAND_lblExplain3_Text;
            }
        }
    }
}

public partial class FunctionsForm
{
    #region SECTION: Windows Form Designer generated code
    /// <summary>
    /// Signature of GetFunctionStrEvent: it receives the validated expression string.
    /// </summary>
    public delegate void GetFunctionEvent(string str);

    /// <summary>
    /// Dispose releases this container only when it is non-null. InitializeComponent does not
    /// assign it.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private MIVENOROutputType mivenorOutputDirection;
    private Button btnCancel;
    private Button btnConfirm;
    private GroupBox groupBoxOption;
    private MIVENORLabel lbl1;
    private MIVENORLabel lbl2;
    private MIVENORLabel lbl3;
    private MIVENORLabel lblExplain1;
    private MIVENORLabel lblExplain2;
    private MIVENORLabel lblExplain3;
    private MIVENORLabel lblOther1;
    private TextBox txt2;
    private TextBox txt3;
    private ComboBox cbx1;
    private ComboBox cbx3;
    private ComboBox cbx2;

    /// <summary>
    /// The components container is released only on an explicit dispose (disposing true), before
    /// the base Form disposes its controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Applies positions, sizes and texts from the form's resources. It wires Load, FormClosing and
    /// SizeChanged to the handlers above, and the two buttons to Confirm and Cancel.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FunctionsForm));
        this.groupBoxOption = new GroupBox();
        this.cbx3 = new ComboBox();
        this.cbx2 = new ComboBox();
        this.cbx1 = new ComboBox();
        this.lblExplain3 = new MIVENORLabel();
        this.lblExplain2 = new MIVENORLabel();
        this.lblExplain1 = new MIVENORLabel();
        this.lbl3 = new MIVENORLabel();
        this.lbl2 = new MIVENORLabel();
        this.lbl1 = new MIVENORLabel();
        this.txt3 = new TextBox();
        this.txt2 = new TextBox();
        this.mivenorOutputDirection = new MIVENOROutputType();
        this.btnCancel = new Button();
        this.btnConfirm = new Button();
        this.lblOther1 = new MIVENORLabel();
        this.groupBoxOption.SuspendLayout();
        this.SuspendLayout();
        // 
        // groupBoxOption
        // 
        resources.ApplyResources(this.groupBoxOption, "groupBoxOption");
        this.groupBoxOption.Controls.Add(this.cbx3);
        this.groupBoxOption.Controls.Add(this.cbx2);
        this.groupBoxOption.Controls.Add(this.cbx1);
        this.groupBoxOption.Controls.Add(this.lblExplain3);
        this.groupBoxOption.Controls.Add(this.lblExplain2);
        this.groupBoxOption.Controls.Add(this.lblExplain1);
        this.groupBoxOption.Controls.Add(this.lbl3);
        this.groupBoxOption.Controls.Add(this.lbl2);
        this.groupBoxOption.Controls.Add(this.lbl1);
        this.groupBoxOption.Controls.Add(this.txt3);
        this.groupBoxOption.Controls.Add(this.txt2);
        this.groupBoxOption.Name = "groupBoxOption";
        this.groupBoxOption.TabStop = false;
        // 
        // cbx3
        // 
        resources.ApplyResources(this.cbx3, "cbx3");
        this.cbx3.FormattingEnabled = true;
        this.cbx3.Name = "cbx3";
        // 
        // cbx2
        // 
        resources.ApplyResources(this.cbx2, "cbx2");
        this.cbx2.FormattingEnabled = true;
        this.cbx2.Name = "cbx2";
        // 
        // cbx1
        // 
        resources.ApplyResources(this.cbx1, "cbx1");
        this.cbx1.FormattingEnabled = true;
        this.cbx1.Name = "cbx1";
        // 
        // lblExplain3
        // 
        resources.ApplyResources(this.lblExplain3, "lblExplain3");
        this.lblExplain3.ColorBoder = Color.Empty;
        this.lblExplain3.Name = "lblExplain3";
        // 
        // lblExplain2
        // 
        resources.ApplyResources(this.lblExplain2, "lblExplain2");
        this.lblExplain2.ColorBoder = Color.Empty;
        this.lblExplain2.Name = "lblExplain2";
        // 
        // lblExplain1
        // 
        resources.ApplyResources(this.lblExplain1, "lblExplain1");
        this.lblExplain1.ColorBoder = Color.Empty;
        this.lblExplain1.Name = "lblExplain1";
        // 
        // lbl3
        // 
        resources.ApplyResources(this.lbl3, "lbl3");
        this.lbl3.ColorBoder = Color.Empty;
        this.lbl3.Name = "lbl3";
        // 
        // lbl2
        // 
        resources.ApplyResources(this.lbl2, "lbl2");
        this.lbl2.ColorBoder = Color.Empty;
        this.lbl2.Name = "lbl2";
        // 
        // lbl1
        // 
        resources.ApplyResources(this.lbl1, "lbl1");
        this.lbl1.ColorBoder = Color.Empty;
        this.lbl1.Name = "lbl1";
        // 
        // txt3
        // 
        resources.ApplyResources(this.txt3, "txt3");
        this.txt3.Name = "txt3";
        // 
        // txt2
        // 
        resources.ApplyResources(this.txt2, "txt2");
        this.txt2.Name = "txt2";
        // 
        // mivenorOutputDirection
        // 
        resources.ApplyResources(this.mivenorOutputDirection, "mivenorOutputDirection");
        this.mivenorOutputDirection.Name = "mivenorOutputDirection";
        this.mivenorOutputDirection.OutputType_Click = null;
        this.mivenorOutputDirection.Type = default(OutputType);
        // 
        // btnCancel
        // 
        resources.ApplyResources(this.btnCancel, "btnCancel");
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.UseVisualStyleBackColor = true;
        this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
        // 
        // btnConfirm
        // 
        resources.ApplyResources(this.btnConfirm, "btnConfirm");
        this.btnConfirm.BackColor = Color.FromArgb(76, 92, 129);
        this.btnConfirm.ForeColor = Color.White;
        this.btnConfirm.Name = "btnConfirm";
        this.btnConfirm.UseVisualStyleBackColor = false;
        this.btnConfirm.Click += new EventHandler(this.btnConfirm_Click);
        // 
        // lblOther1
        // 
        resources.ApplyResources(this.lblOther1, "lblOther1");
        this.lblOther1.ColorBoder = Color.Empty;
        this.lblOther1.Name = "lblOther1";
        // 
        // FunctionsForm
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.lblOther1);
        this.Controls.Add(this.mivenorOutputDirection);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.btnConfirm);
        this.Controls.Add(this.groupBoxOption);
        this.FormBorderStyle = FormBorderStyle.FixedSingle;
        this.MaximizeBox = false;
        this.Name = "FunctionsForm";
        this.FormClosing += new FormClosingEventHandler(this.FunctionsType1Form_FormClosing);
        this.Load += new EventHandler(this.FunctionsType1Form_Load);
        this.SizeChanged += new EventHandler(this.FunctionsForm_SizeChanged);
        this.groupBoxOption.ResumeLayout(false);
        this.groupBoxOption.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion

}

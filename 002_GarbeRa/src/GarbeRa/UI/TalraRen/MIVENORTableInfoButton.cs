/*
 * Shows a table's columns in a read-only grid with checkboxes, plus a caption and a button that
 * opens a field selection dialog, and reports which columns are checked to the screen that embeds
 * it. The host sets Columnlist, the caption and feature strings, and the Command...Options field
 * it needs; the Load handler then binds the grid and shows, hides or disables header parts. Every
 * selection path, whether the dialog callback or a Load... method restoring saved options, ends in
 * SelectFields, which turns field names into grid row indices. GetSelectedColumn and
 * GetSelectedIndex read the result back, and grid events are re-raised through this control's own
 * events.
 */
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.UI.Forms;
using GarbeRa.UI.TalraRen.CustomControl;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.TalraRen
{
    public partial class MIVENORTableInfoButton : UserControl
    {
        /// <summary>
        /// Used only to fill FieldSelectForm.TableName when the field selection dialog is opened.
        /// </summary>
        public string TableName { get; set; }
        /// <summary>
        /// Becomes the caption text at Load (unless blanked for Summary or Deviation) and is passed
        /// to the dialog as JoinTableType.
        /// </summary>
        public string LabelName { get; set; }
        /// <summary>
        /// Compared at Load against "FilterAccessibility", "Summary" and "Deviation" with an exact,
        /// case-sensitive match, and passed to the dialog unchanged.
        /// </summary>
        public string FeatureForm { get; set; }
        /// <summary>
        /// Copied into the grid and used to hide the field select button, both only inside the Load
        /// handler, so it must be set before the control loads.
        /// </summary>
        public bool IsUseAgeForm { get; set; } = false;


        /// <summary>
        /// Option models read by the Load... methods. Each method reads only its own field, so that
        /// field and Columnlist must be assigned before the method is called; a null options field
        /// makes the method throw NullReferenceException.
        /// </summary>
        public CommandOptionsComplementModel CommandComplementOptions;
        public CommandOptionsVerifyModel CommandVerifyOptions;
        public CommandOptionsSummaryModel CommandOptions;
        public CommandOptionsCrosstabModel CommandCrossTabOptions;
        public CommandOptionsExtractModel CommandExtractOptions;
        public CommandOptionsExportModel CommandExportOptions;
        public CommandOptionsSortModel CommandSortOptions;
        public CommandOptionsAgeModel CommandAgeOptions;
        public CommandOptionGroupSumModel CommandGroupSumOptions;
        public CommandOptionsGapsModel CommandGapsOptions;
        public CommandOptionsBenfordModel CommandBenfordOptions;
        public CommandOptionsDuplicatesModel CommandDuplicatesOptions;
        public CommandOptionsFuzzydupModel CommandFuzzydupOptions;
        public CommandOptionsGroupExtractModel CommandGroupExtractOptions;
        public CommandOptionsDeviationModel CommandDeviationOptions;
        public CommandOptionsKeywordExtractModel CommandKeywordExtractOptions;
        public CommandOptionsStratifyModel CommandStratifyOptions;
        public CommandOptionsTextSplitModel CommandTextSplitOptions;
        public CommandOptionsVStackModel CommandVStackOptions;
        /// <summary>
        /// Width of grid column 1. The setter first switches that column to AutoSizeMode None,
        /// because the designer gives the grid AllCells auto sizing, which would otherwise
        /// recompute the width from the cell contents. Reading or writing before the grid has at
        /// least two columns throws ArgumentOutOfRangeException.
        /// </summary>
        public int ColumnFirstWidth
        {
            get { return mivenorTableInfo.Columns[1].Width; }
            set
            {
                mivenorTableInfo.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                mivenorTableInfo.Columns[1].Width = value;
            }
        }

        /// <summary>
        /// Same behaviour as ColumnFirstWidth, applied to grid column 2, with the same auto-size
        /// switch and the same out-of-range rule.
        /// </summary>
        public int ColumnSecondWidth
        {
            get { return mivenorTableInfo.Columns[2].Width; }
            set
            {
                mivenorTableInfo.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                mivenorTableInfo.Columns[2].Width = value;
            }
        }

        /// <summary>
        /// Read only in the Load handler and only when FeatureForm is Summary or Deviation;
        /// ChangeBackColorTableInfo takes its own argument and does not look at this property.
        /// </summary>
        public bool IsChangeBackColor { get; set; }

        /// <summary>
        /// Backed directly by the grid's DataSource, with no separate copy: the getter casts
        /// whatever is bound, returning null when nothing is bound and throwing
        /// InvalidCastException if another type was bound. The index conversions in this class
        /// treat grid row i as Columnlist[i].
        /// </summary>
        public List<GarbeRa.Services.Models.TableColumnInfo> Columnlist
        {
            get { return (List<GarbeRa.Services.Models.TableColumnInfo>)mivenorTableInfo.DataSource; }
            set { mivenorTableInfo.DataSource = value; }
        }

        public List<GarbeRa.Services.Models.TableColumnInfo> SelectColumns = new ();

        public MIVENORTableInfoButton()
        {
            InitializeComponent();

            // After InitializeComponent has applied the fixed height of 25, the row and header
            // heights are recomputed from that 25 through FunctionUtils.GetPixel, measured against
            // the grid.
            mivenorTableInfo.RowTemplate.Height = FunctionUtils.GetPixel(25, mivenorTableInfo);
            mivenorTableInfo.ColumnHeadersHeight = FunctionUtils.GetPixel(25, mivenorTableInfo);

            // Hooks the grid's own events so they can be passed on to this control's subscribers
            // through CellMouseDownEvent and CbxAllClickEvent.
            mivenorTableInfo.CellMouseDownEvent += new DataGridViewCellMouseEventHandler(TableInfoButton_CellMouseDownEvent);
            mivenorTableInfo.CbxAllClickEvent += new EventHandler(TableInfoButton_CbxAllClickEvent);
        }

        /// <summary>
        /// Builds new TableColumnInfo objects in the order of the grid's SelectedIndex list,
        /// copying only DataType and wrapping FieldName in square brackets, so a column named
        /// Amount comes back as "[Amount]". Nothing checked gives an empty list. SelectFields
        /// strips the brackets again, so this output can be fed back into it.
        /// </summary>
        public List<GarbeRa.Services.Models.TableColumnInfo> GetSelectedColumn()
        {
            List<GarbeRa.Services.Models.TableColumnInfo> tableColumnInfos = new List<GarbeRa.Services.Models.TableColumnInfo>();
            for (int i = 0; i < mivenorTableInfo.SelectedIndex.Count; i++)
            {
                // Each SelectedIndex entry indexes Columnlist directly; an entry outside
                // 0..Count-1 throws ArgumentOutOfRangeException.
                tableColumnInfos.Add(new GarbeRa.Services.Models.TableColumnInfo()
                {
                    FieldName = "[" + Columnlist[mivenorTableInfo.SelectedIndex[i]].FieldName + "]",
                    DataType = Columnlist[mivenorTableInfo.SelectedIndex[i]].DataType
                });
            }
            return tableColumnInfos;
        }

        /// <summary>
        /// Hands out the grid's SelectedIndex list as the grid exposes it; this method builds no
        /// new list.
        /// </summary>
        public List<int> GetSelectedIndex()
        {
            return mivenorTableInfo.SelectedIndex;
        }

        /// <summary>
        /// Khi click vào nút chọn trường thì form chọn trường được hiển thị
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void BtnFieldSelect_Click(object sender, EventArgs e)
        {
            // Checked columns, in the order the grid records them, become the dialog's
            // already-selected side.
            var selectedFieldsTemp = new List<GarbeRa.Services.Models.TableColumnInfo>();
            for (int i = 0; i < mivenorTableInfo.SelectedIndex.Count; i++)
            {
                selectedFieldsTemp.Add(Columnlist[mivenorTableInfo.SelectedIndex[i]]);
            }

            // Unchecked columns, in grid order, become the available side, so each column lands in
            // exactly one of the two lists as long as SelectedIndex repeats no index.
            var fields = new List<GarbeRa.Services.Models.TableColumnInfo>();
            for (int i = 0; i < Columnlist.Count; i++)
            {
                if (!mivenorTableInfo.SelectedIndex.Contains(i))
                {
                    fields.Add(Columnlist[i]);
                }
            }

            var fieldSelectForm = new FieldSelectForm()
            {
                TableName = this.TableName,
                Fields = fields,
                SelectedFields = selectedFieldsTemp,
                FeatureForm = this.FeatureForm,
                JoinTableType = this.LabelName
            };

            // The dialog reports its final choice through SelectFieldEvent, which runs
            // SelectFields; ShowDialog with this control as owner blocks until the dialog closes.
            fieldSelectForm.SelectFieldEvent += new FieldSelectForm.selectField(SelectFields);
            fieldSelectForm.ShowDialog(this);
        }

        /// <summary>
        /// Turns field names into row indices with FindIndex on Columnlist, gives the indices to
        /// the grid, then sets the grid's check-all state. A name with no matching column yields
        /// -1, which is passed on as is, and a repeated name yields a repeated index.
        /// </summary>
        void SelectFields(List<GarbeRa.Services.Models.TableColumnInfo> selectedFields)
        {
            List<int> selectedIndex = new List<int>();
            foreach (GarbeRa.Services.Models.TableColumnInfo model in selectedFields)
            {
                // Every '[' and ']' in the incoming name is removed before an exact,
                // case-sensitive comparison, so "[Amount]" from GetSelectedColumn and "Amount"
                // from saved options both match a column named Amount.
                int index = Columnlist.FindIndex(s => s.FieldName.Equals((model.FieldName).Replace("[", "").Replace("]", "")));
                selectedIndex.Add(index);
            }

            mivenorTableInfo.SelectFieldEvent(selectedIndex);
            // Check-all is decided by comparing counts only, not by which indices were found: with
            // 5 columns, passing 5 names sets it and passing 4 clears it.
            bool checkAll = selectedFields.Count == Columnlist.Count;
            mivenorTableInfo.CheckTrue(checkAll);
        }

        /// <summary>
        /// Runs when the control first loads, so TableName, LabelName, FeatureForm, IsUseAgeForm
        /// and IsChangeBackColor must already hold their values; this handler is the only place
        /// that reads them for layout.
        /// </summary>
        void MIVENORTableInfoButton_Load(object sender, EventArgs e)
        {
            mivenorTableInfo.DataSource = Columnlist;
            mivenorTableInfo.IsUseAgeForm = IsUseAgeForm;
            txtTableName.Text = LabelName;
            // Replaces the designer's placeholder caption with the localized field select text.
            btnFieldSelect.Text = global::GarbeRa.UI.Properties.Languages.Common_FieldSelect;
            // "FilterAccessibility" hides the whole header panel, taking the caption and the
            // button with it.
            if (FeatureForm == "FilterAccessibility")
            {
                panel1.Visible = false;
            }
            // The age variant keeps the caption but hides the button, so the selection cannot be
            // changed through the dialog.
            if (IsUseAgeForm)
            {
                btnFieldSelect.Visible = false;
            }
            // Summary and Deviation blank the caption; with IsChangeBackColor set they also
            // disable the grid and button and switch the grid's colouring, as
            // ChangeBackColorTableInfo(true) does.
            if (FeatureForm == "Summary" || FeatureForm == "Deviation")
            {
                txtTableName.Text = "";
                if (IsChangeBackColor)
                {
                    mivenorTableInfo.Enabled = false;
                    btnFieldSelect.Enabled = false;
                    mivenorTableInfo.setBackColorTableInfo(true);
                }

            }
        }

        /// <summary>
        /// Hiển thị trường đã lựa chọn tại màn Summary(field Key)
        /// </summary>
        public void LoadFieldSummaryKeyField()
        {
            // Restores a saved Summary key selection. When the On list is non-null its names are
            // selected (an empty list passes no indices to the grid), and only when it is null
            // does AllFieldsOn select every column; when neither applies, SelectFields is not
            // called and the grid keeps its current state.
            var selectedFields = new List<GarbeRa.Services.Models.TableColumnInfo>();
            if (CommandOptions.On != null)
            {
                foreach (string field in CommandOptions.On)
                {
                    var model = new GarbeRa.Services.Models.TableColumnInfo();
                    model.FieldName = field;
                    selectedFields.Add(model);
                }
                SelectFields(selectedFields);
            }
            else if (CommandOptions.AllFieldsOn)
            {
                SelectFields(Columnlist);
            }
        }

        /// <summary>
        /// Hiển thị trường đã lựa chọn tại màn Summary(小計フィールド)
        /// </summary>
        public void LoadFieldSubtotalField()
        {
            // Same precedence as the key loader, reading CommandOptions.Subtotal and then
            // AllFieldsSubtotal.
            var selectedFields = new List<GarbeRa.Services.Models.TableColumnInfo>();
            if (CommandOptions.Subtotal != null)
            {
                foreach (string field in CommandOptions.Subtotal)
                {
                    var model = new GarbeRa.Services.Models.TableColumnInfo();
                    model.FieldName = field;
                    selectedFields.Add(model);
                }
                SelectFields(selectedFields);
            }
            else if (CommandOptions.AllFieldsSubtotal)
            {
                SelectFields(Columnlist);
            }
        }

        /// <summary>
        /// Hiển thị trường đã lựa chọn tại màn Summary(関連フィールド)
        /// </summary>
        public void LoadFieldOtherField()
        {
            // Same precedence, reading CommandOptions.Other and then AllFieldsOther.
            var selectedFields = new List<GarbeRa.Services.Models.TableColumnInfo>();
            if (CommandOptions.Other != null)
            {
                foreach (string field in CommandOptions.Other)
                {
                    var model = new GarbeRa.Services.Models.TableColumnInfo();
                    model.FieldName = field;
                    selectedFields.Add(model);
                }
                SelectFields(selectedFields);
            }
            else if (CommandOptions.AllFieldsOther)
            {
                SelectFields(Columnlist);
            }
        }

        /// <summary>
        /// Hiển thị trường đã lựa chọn tại màn Summary(集計フィールド)
        /// </summary>
        public void LoadFieldGroupCompile()
        {
            // Same precedence, reading CommandOptions.GroupCompile and then AllFieldsGroupCompile.
            var selectedFields = new List<GarbeRa.Services.Models.TableColumnInfo>();
            if (CommandOptions.GroupCompile != null)
            {
                foreach (string field in CommandOptions.GroupCompile)
                {
                    var model = new GarbeRa.Services.Models.TableColumnInfo();
                    model.FieldName = field;
                    selectedFields.Add(model);
                }
                SelectFields(selectedFields);
            }
            else if (CommandOptions.AllFieldsGroupCompile)
            {
                SelectFields(Columnlist);
            }
        }

        /// <summary>
        /// Hiển thị trường đã lựa chọn tại màn Sortのフィールド(相手フィールド)
        /// </summary>
        public void LoadFieldOtherFieldSort()
        {
            var selectedFields = new List<GarbeRa.Services.Models.TableColumnInfo>();
            // Unlike the Summary loaders, the all-fields flag is tested first, so it wins even
            // when an Other list is also stored.
            if (CommandSortOptions.AllFieldsOther)
            {
                SelectFields(Columnlist);
            }
            else if (CommandSortOptions.Other != null)
            {
                foreach (string field in CommandSortOptions.Other)
                {
                    var model = new GarbeRa.Services.Models.TableColumnInfo();
                    model.FieldName = field;
                    selectedFields.Add(model);
                }
                SelectFields(selectedFields);
            }
        }

        /// <summary>
        /// Hiển thị trường đã lựa chọn tại màn Extract（Key）
        /// </summary>
        public void LoadFieldExtractKeyField()
        {
            var selectedFields = new List<GarbeRa.Services.Models.TableColumnInfo>();
            // A non-null Fields list wins over AllFieldsOn, even when it is empty.
            if (CommandExtractOptions.Fields != null)
            {
                foreach (string field in CommandExtractOptions.Fields)
                {
                    var model = new GarbeRa.Services.Models.TableColumnInfo();
                    model.FieldName = field;
                    selectedFields.Add(model);
                }
                SelectFields(selectedFields);
            }
            else if (CommandExtractOptions.AllFieldsOn)
            {
                SelectFields(Columnlist);
            }
        }

        /// <summary>
        /// Hiển thị trường đã lựa chọn tại màn Export(Valid only for XLS,XLSX)(フィールド)
        /// </summary>
        public void LoadFieldExportKeyField()
        {
            var selectedFields = new List<GarbeRa.Services.Models.TableColumnInfo>();
            // Requires at least one name, so an empty Fields list falls through to AllFieldsOn
            // instead of selecting nothing.
            if (CommandExportOptions.Fields != null && CommandExportOptions.Fields.Count > 0)
            {
                foreach (string field in CommandExportOptions.Fields)
                {
                    var model = new GarbeRa.Services.Models.TableColumnInfo();
                    model.FieldName = field;
                    selectedFields.Add(model);
                }
                SelectFields(selectedFields);
            }
            else if (CommandExportOptions.AllFieldsOn)
            {
                SelectFields(Columnlist);
            }
        }

        /// <summary>
        /// Delegates the clearing of every check entirely to the grid.
        /// </summary>
        public void ClearAllField()
        {
            mivenorTableInfo.ClearAllField();
        }

        /// <summary> Hiển thị trường đã lựa chọn tại màn CrossTab（計算フィールド）</summary>
        public void LoadFieldVerticalFieldCrosstab()
        {
            var selectedFields = new List<GarbeRa.Services.Models.TableColumnInfo>();
            // Every column is selected when either AllFieldsVertical or IsOnRecord is true;
            // otherwise the VericalField names are selected, and nothing is called when that list
            // is null.
            if (CommandCrossTabOptions.AllFieldsVertical == false && CommandCrossTabOptions.IsOnRecord == false)
            {
                if (CommandCrossTabOptions.VericalField != null)
                {
                    foreach (string field in CommandCrossTabOptions.VericalField)
                    {
                        var model = new GarbeRa.Services.Models.TableColumnInfo();
                        model.FieldName = field;
                        selectedFields.Add(model);
                    }
                    SelectFields(selectedFields);
                }
            }
            else
            {
                SelectFields(Columnlist);
            }
        }

        /// <summary> CrossTabのVerticalFieldでselectedのIndexをセットする</summary>
        public void SetSelectedVerticalFieldCrossTab(List<int> indexFieldSelected)
        {
            // An empty index list leaves the grid untouched.
            if (indexFieldSelected.Count == 0)
            {
                return;
            }
            foreach (var index in indexFieldSelected)
            {
                // One negative index, such as the -1 that an unmatched name lookup produces,
                // abandons the whole call, so either every index is applied or none is.
                if (index < 0) { return; }                
            }
            // Unlike SelectFields, this passes indices straight to the grid and leaves the
            // check-all state as it was.
            mivenorTableInfo.SelectFieldEvent(indexFieldSelected);
        }

        /// <summary> Hiển thị trường đã lựa chọn tại màn CrossTab（小計フィールド）</summary>
        public void LoadFieldSubtotalFieldCrosstab()
        {
            var selectedFields = new List<GarbeRa.Services.Models.TableColumnInfo>();
            // AllFieldsSubtotal true selects everything; otherwise SubtotalField is applied only
            // when it is non-null.
            if (CommandCrossTabOptions.AllFieldsSubtotal == false)
            {
                if (CommandCrossTabOptions.SubtotalField != null)
                {
                    foreach (string field in CommandCrossTabOptions.SubtotalField)
                    {
                        var model = new GarbeRa.Services.Models.TableColumnInfo();
                        model.FieldName = field;
                        selectedFields.Add(model);
                    }
                    SelectFields(selectedFields);
                }
            }
            else
            {
                SelectFields(Columnlist);
            }
        }

        /// <summary>Selecte AllField</summary>
        void MivenorTableInfo_KeyDown(object? sender, KeyEventArgs e)
        {
            // Ctrl+A on the grid checks every row's checkbox through CheckUncheckbox(true).
            if (e.Control && e.KeyCode == Keys.A)
            {
                mivenorTableInfo.CheckUncheckbox(true);
            }
        }

        /// <summary> Hiển thị trường đã lựa chọn tại màn Age（小計フィールド）</summary>
        public void LoadFieldSubtotalFieldAge()
        {
            var selectedFields = new List<GarbeRa.Services.Models.TableColumnInfo>();
            // Differs from the CrossTab subtotal loader: when AllFieldsSubtotal is false,
            // SelectFields still runs with an empty list if SubtotalField is null.
            if (CommandAgeOptions.AllFieldsSubtotal == false)
            {
                if (CommandAgeOptions.SubtotalField != null)
                {
                    foreach (string field in CommandAgeOptions.SubtotalField)
                    {
                        var model = new GarbeRa.Services.Models.TableColumnInfo();
                        model.FieldName = field;
                        selectedFields.Add(model);
                    }
                }
                SelectFields(selectedFields);
            }
            else
            {
                SelectFields(Columnlist);
            }
        }

        /// <summary>
        /// ChangeBackColorTableInfo
        /// </summary>
        /// <param name="IsChangeBackColor"></param>
        public void ChangeBackColorTableInfo(bool IsChangeBackColor)
        {
            // true disables both the grid and the button and false enables both, and either way
            // the grid receives the same flag for its colouring.
            if (IsChangeBackColor)
            {
                mivenorTableInfo.Enabled = false;
                btnFieldSelect.Enabled = false;
            }
            else
            {
                mivenorTableInfo.Enabled = true;
                btnFieldSelect.Enabled = true;
            }
            mivenorTableInfo.setBackColorTableInfo(IsChangeBackColor);
        }

        /// <summary> Hiển thị trường đã lựa chọn tại màn Duplicates(Key field)</summary>
        public void LoadFieldDuplicatesKeyField()
        {
            var selectedFields = new List<GarbeRa.Services.Models.TableColumnInfo>();
            // A non-null OnField list wins; only when it is null does AllFieldsOn apply, and then
            // minus the excluded names.
            if (CommandDuplicatesOptions.OnField != null)
            {
                foreach (string field in CommandDuplicatesOptions.OnField)
                {
                    var model = new GarbeRa.Services.Models.TableColumnInfo();
                    model.FieldName = field;
                    selectedFields.Add(model);
                }
                SelectFields(selectedFields);
            }
            else if (CommandDuplicatesOptions.AllFieldsOn)
            {
                // Works on a copy of Columnlist so that removing excluded names leaves the list
                // bound to the grid unchanged.
                var cloneField = new List<GarbeRa.Services.Models.TableColumnInfo>(Columnlist);
                if (CommandDuplicatesOptions.FieldsExcludeOn != null)
                {
                    foreach (var field in CommandDuplicatesOptions.FieldsExcludeOn)
                    {
                        // RemoveAll drops every column whose name matches exactly; an excluded
                        // name that matches no column removes nothing.
                        cloneField.RemoveAll(obj => obj.FieldName == field);
                    }
                }

                // Example: 6 columns with 2 excluded gives 4 indices, and since 4 is not 6 the
                // check-all state is cleared.
                SelectFields(cloneField);
            }
        }

        /// <summary> Hiển thị trường đã lựa chọn tại màn Duplicates(Other field)</summary>
        public void LoadDuplicatesFieldOtherField()
        {
            var selectedFields = new List<GarbeRa.Services.Models.TableColumnInfo>();
            if (CommandDuplicatesOptions.OtherField != null)
            {
                foreach (string field in CommandDuplicatesOptions.OtherField)
                {
                    var model = new GarbeRa.Services.Models.TableColumnInfo();
                    model.FieldName = field;
                    selectedFields.Add(model);
                }
                SelectFields(selectedFields);
            }
            else if (CommandDuplicatesOptions.AllFieldsOther)
            {
                // Same exclusion scheme as the key loader, driven by AllFieldsOther and
                // FieldsExcludeOther.
                var cloneField = new List<GarbeRa.Services.Models.TableColumnInfo>(Columnlist);
                if (CommandDuplicatesOptions.FieldsExcludeOther != null)
                {
                    foreach (var field in CommandDuplicatesOptions.FieldsExcludeOther)
                    {
                        cloneField.RemoveAll(obj => obj.FieldName == field);
                    }
                }

                SelectFields(cloneField);
            }
        } 

        /// <summary> Hiển thị trường Key đã được lựa chọn tại màn Complement(Key field)</summary>
        public void LoadFieldComplementKeyField()
        {
            // Same precedence as the Summary loaders: a non-null OnField list wins, otherwise
            // AllFieldsOn selects every column.
            var selectedFields = new List<GarbeRa.Services.Models.TableColumnInfo>();
            if (CommandComplementOptions.OnField != null)
            {
                foreach (string field in CommandComplementOptions.OnField)
                {
                    var model = new GarbeRa.Services.Models.TableColumnInfo();
                    model.FieldName = field;
                    selectedFields.Add(model);
                }
                SelectFields(selectedFields);
            }
            else if (CommandComplementOptions.AllFieldsOn)
            {
                SelectFields(Columnlist);
            }
        }

        /// <summary> Hiển thị trường Other field đã được lựa chọn tại màn Complement(Other field)</summary>
        public void LoadComplementFieldOtherField()
        {
            // Same precedence, reading OtherField and then AllFieldsOther from the Complement
            // options.
            var selectedFields = new List<GarbeRa.Services.Models.TableColumnInfo>();
            if (CommandComplementOptions.OtherField != null)
            {
                foreach (string field in CommandComplementOptions.OtherField)
                {
                    var model = new GarbeRa.Services.Models.TableColumnInfo();
                    model.FieldName = field;
                    selectedFields.Add(model);
                }
                SelectFields(selectedFields);
            }
            else if (CommandComplementOptions.AllFieldsOther)
            {
                SelectFields(Columnlist);
            }

        }

        /// <summary> Hiển thị trường Key đã được lựa chọn tại màn Keyword Extract(Keyword fileld)</summary>
        public void LoadFieldKeywordExtractKeyField()
        {
            // Same precedence, reading OnField and then AllFieldsOn from the Keyword Extract
            // options.
            var selectedFields = new List<GarbeRa.Services.Models.TableColumnInfo>();
            if (CommandKeywordExtractOptions.OnField != null)
            {
                foreach (string field in CommandKeywordExtractOptions.OnField)
                {
                    var model = new GarbeRa.Services.Models.TableColumnInfo();
                    model.FieldName = field;
                    selectedFields.Add(model);
                }
                SelectFields(selectedFields);
            }
            else if (CommandKeywordExtractOptions.AllFieldsOn)
            {
                SelectFields(Columnlist);
            }
        }

        /// <summary> Hiển thị trường Other field đã được lựa chọn tại màn Keyword Extract(Other field)</summary>
        public void LoadKeywordExtractFieldOtherField()
        {
            // Same precedence, reading OtherField and then AllFieldsOther from the Keyword Extract
            // options.
            var selectedFields = new List<GarbeRa.Services.Models.TableColumnInfo>();
            if (CommandKeywordExtractOptions.OtherField != null)
            {
                foreach (string field in CommandKeywordExtractOptions.OtherField)
                {
                    var model = new GarbeRa.Services.Models.TableColumnInfo();
                    model.FieldName = field;
                    selectedFields.Add(model);
                }
                SelectFields(selectedFields);
            }
            else if (CommandKeywordExtractOptions.AllFieldsOther)
            {
                SelectFields(Columnlist);
            }

        }

        /// <summary>Hiển thị trường Key field đã lựa chọn tại màn Group Sum（Key field）</summary>
        public void LoadFieldGroupSumKeyField()
        {
            // Same precedence, reading On and then AllFieldsOn from the Group Sum options.
            var selectedFields = new List<GarbeRa.Services.Models.TableColumnInfo>();
            if (CommandGroupSumOptions.On != null)
            {
                foreach (string field in CommandGroupSumOptions.On)
                {
                    var model = new GarbeRa.Services.Models.TableColumnInfo();
                    model.FieldName = field;
                    selectedFields.Add(model);
                }
                SelectFields(selectedFields);
            }
            else if (CommandGroupSumOptions.AllFieldsOn)
            {
                SelectFields(Columnlist);
            }
        }

        /// <summary> Hiển thị trường Subtotal Field đã lựa chọn tại màn Group Sum（Subtotal Field）</summary>
        public void LoadFieldGroupSumSubtotalField()
        {
            // Same precedence, reading Subtotal and then AllFieldsSubtotal from the Group Sum
            // options.
            var selectedFields = new List<GarbeRa.Services.Models.TableColumnInfo>();
            if (CommandGroupSumOptions.Subtotal != null)
            {
                foreach (string field in CommandGroupSumOptions.Subtotal)
                {
                    var model = new GarbeRa.Services.Models.TableColumnInfo();
                    model.FieldName = field;
                    selectedFields.Add(model);
                }
                SelectFields(selectedFields);
            }
            else if (CommandGroupSumOptions.AllFieldsSubtotal)
            {
                SelectFields(Columnlist);
            }
        }

        /// <summary> Hiển thị trường Other Field đã lựa chọn tại màn Group Sum (Other field)</summary>
        public void LoadFieldGroupSumOtherField()
        {
            // Same precedence, reading Other and then AllFieldsOther from the Group Sum options.
            var selectedFields = new List<GarbeRa.Services.Models.TableColumnInfo>();
            if (CommandGroupSumOptions.Other != null)
            {
                foreach (string field in CommandGroupSumOptions.Other)
                {
                    var model = new GarbeRa.Services.Models.TableColumnInfo();
                    model.FieldName = field;
                    selectedFields.Add(model);
                }

                SelectFields(selectedFields);
            }
            else if (CommandGroupSumOptions.AllFieldsOther)
            {
                SelectFields(Columnlist);
            }
        }

        /// <summary> Hiển thị Field Check xuống giao diện</summary>
        public void LoadFieldVerifyField()
        {
            var selectedFields = new List<GarbeRa.Services.Models.TableColumnInfo>();
            // A non-null FieldCheck list wins; only when it is null does AllFieldsVerify select
            // every column.
            if (CommandVerifyOptions.FieldCheck != null)
            {
                foreach (string field in CommandVerifyOptions.FieldCheck)
                {
                    var fieldHasSelected = new GarbeRa.Services.Models.TableColumnInfo();
                    fieldHasSelected.FieldName = field;

                    selectedFields.Add(fieldHasSelected);
                }

                SelectFields(selectedFields);
            }
            else if (CommandVerifyOptions.AllFieldsVerify)
            {
                SelectFields(Columnlist);
            }
        }

        /// <summary> Hiển thị trường Other field đã được lựa chọn tại màn Fuzzydup(Other field)</summary>
        public void LoadFuzzydupFieldOtherField()
        {
            var selectedFields = new List<GarbeRa.Services.Models.TableColumnInfo>();
            // A non-null OtherFields list wins; only when it is null does AllFieldsOther apply.
            if (CommandFuzzydupOptions.OtherFields != null)
            {
                foreach (string field in CommandFuzzydupOptions.OtherFields)
                {
                    var model = new GarbeRa.Services.Models.TableColumnInfo();
                    model.FieldName = field;
                    selectedFields.Add(model);
                }
                SelectFields(selectedFields);
            }
            else if (CommandFuzzydupOptions.AllFieldsOther)
            {
                // Every column is selected first, then SelectFields runs again with the copy that
                // has ExcludeOtherFields removed; the second call sets the final check-all state.
                SelectFields(Columnlist);
                var cloneField = new List<GarbeRa.Services.Models.TableColumnInfo>(Columnlist);
                if (CommandFuzzydupOptions.ExcludeOtherFields != null)
                {
                    foreach (var field in CommandFuzzydupOptions.ExcludeOtherFields)
                    {
                        cloneField.RemoveAll(obj => obj.FieldName == field);
                    }
                }

                SelectFields(cloneField);
            }
        }

        /// <summary>
        /// Hiển thị trường Key đã được lựa chọn tại màn Group Extract （Group keys）
        /// </summary>
        public void LoadGroupExtractKeyField()
        {
            var selectedFields = new List<GarbeRa.Services.Models.TableColumnInfo>();

            // Needs at least one group key; an empty GroupKeys list falls through to AllKeyField.
            if (CommandGroupExtractOptions.GroupKeys != null && CommandGroupExtractOptions.GroupKeys.Count > 0)
            {
                foreach (string field in CommandGroupExtractOptions.GroupKeys)
                {
                    var tableColumnModel = new GarbeRa.Services.Models.TableColumnInfo { FieldName = field };
                    selectedFields.Add(tableColumnModel);
                }

                SelectFields(selectedFields);
            }
            else if (CommandGroupExtractOptions.AllKeyField)
            {
                SelectFields(Columnlist);
            }
        }

        /// <summary>
        /// Hiển thị trường Extract đã được lựa chọn tại màn Group Extract
        /// </summary>
        public void LoadGroupExtractField()
        {
            var selectedFields = new List<GarbeRa.Services.Models.TableColumnInfo>();

            // Here a non-null but empty ExtractFields list does not fall through to
            // AllFieldsExtract, unlike GroupKeys above.
            if (CommandGroupExtractOptions.ExtractFields != null) 
            {
                foreach (var field in CommandGroupExtractOptions.ExtractFields) {
                    var tabelColumnModel = new GarbeRa.Services.Models.TableColumnInfo { FieldName = field };
                    selectedFields.Add(tabelColumnModel);
                }
                SelectFields(selectedFields);
            } else if (CommandGroupExtractOptions.AllFieldsExtract) 
            {
                SelectFields(Columnlist);
            }
        }

        /// <summary> Hiển thị trường Key đã được lựa chọn tại màn Deviation（Key des champs）</summary>
        public void LoadFieldDeviationKeyField()
        {
            var selectedFields = new List<GarbeRa.Services.Models.TableColumnInfo>();
            // Same precedence, reading On and then AllFieldsOn from the Deviation options.
            if (CommandDeviationOptions.On != null)
            {
                foreach (string field in CommandDeviationOptions.On)
                {
                    var model = new GarbeRa.Services.Models.TableColumnInfo();
                    model.FieldName = field;
                    selectedFields.Add(model);
                }
                SelectFields(selectedFields);
            }
            else if (CommandDeviationOptions.AllFieldsOn)
            {
                SelectFields(Columnlist);
            }
        }

        /// <summary> Hiển thị trường đã lựa chọn tại màn Stratify（小計フィールド）</summary>
        public void LoadFieldSubtotalFieldStratify()
        {
            var selectedFields = new List<GarbeRa.Services.Models.TableColumnInfo>();
            // Same shape as the Age loader: with AllFieldsSubtotal false, a null SubtotalField
            // still leads to SelectFields with an empty list.
            if (CommandStratifyOptions.AllFieldsSubtotal == false)
            {
                if (CommandStratifyOptions.SubtotalField != null)
                {
                    foreach (string field in CommandStratifyOptions.SubtotalField)
                    {
                        var model = new GarbeRa.Services.Models.TableColumnInfo();
                        model.FieldName = field;
                        selectedFields.Add(model);
                    }
                }
                SelectFields(selectedFields);
            }
            else
            {
                SelectFields(Columnlist);
            }
        }

        /// <summary> Hiển thị trường đã lựa chọn tại màn Group Compile（計算フィールド）</summary>
        public void LoadFieldCalculationField()
        {
            var selectedFields = new List<GarbeRa.Services.Models.TableColumnInfo>();
            // Reads Subtotal and then AllFieldsSubtotal from CommandDeviationOptions.
            if (CommandDeviationOptions.Subtotal != null)
            {
                foreach (string field in CommandDeviationOptions.Subtotal)
                {
                    var model = new GarbeRa.Services.Models.TableColumnInfo();
                    model.FieldName = field;
                    selectedFields.Add(model);
                }
                SelectFields(selectedFields);
            }
            else if (CommandDeviationOptions.AllFieldsSubtotal)
            {
                SelectFields(Columnlist);
            }
        }

        /// <summary>/ Hiển thị trường đã lựa chọn tại màn Group Compile（関連フィールド）</summary>
        public void LoadFieldDeviationOtherField()
        {
            var selectedFields = new List<GarbeRa.Services.Models.TableColumnInfo>();
            // Same precedence, reading Other and then AllFieldsOther from the Deviation options.
            if (CommandDeviationOptions.Other != null)
            {
                foreach (string field in CommandDeviationOptions.Other)
                {
                    var model = new GarbeRa.Services.Models.TableColumnInfo();
                    model.FieldName = field;
                    selectedFields.Add(model);
                }
                SelectFields(selectedFields);
            }
            else if (CommandDeviationOptions.AllFieldsOther)
            {
                SelectFields(Columnlist);
            }
        }

        /// <summary>
        /// Hiển thị trường đã lựa chọn tại màn Text Split
        /// </summary>
        public void LoadFieldTextSplitOtherField()
        {
            var selectedFields = new List<GarbeRa.Services.Models.TableColumnInfo>();
            // A non-null OtherFields list wins; only when it is null does AllOtherFields select
            // every column.
            if (CommandTextSplitOptions.OtherFields != null)
            {
                foreach (string field in CommandTextSplitOptions.OtherFields)
                {
                    var model = new GarbeRa.Services.Models.TableColumnInfo();
                    model.FieldName = field;
                    selectedFields.Add(model);
                }
                SelectFields(selectedFields);
            }
            else if (CommandTextSplitOptions.AllOtherFields)
            {
                SelectFields(Columnlist);
            }
        }

        /// <summary>
        /// Sự kiện click chuột phải checkbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void TableInfoButton_CellMouseDownEvent(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Nothing is passed on when sender or args are null; otherwise the grid's mouse-down
            // arguments reach CellMouseDownEvent subscribers unchanged.
            if (sender == null || e == null)
            {
                return;
            }
            CellMouseDownEvent?.Invoke(sender, e);
        }

        /// <summary>
        /// Sự kiện click vào checkbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void TableInfoButton_CbxAllClickEvent(object sender, EventArgs e)
        {
            // Same null guard, passing the grid's check-all click on to CbxAllClickEvent
            // subscribers.
            if (sender == null || e == null)
            {
                return;
            }
            CbxAllClickEvent?.Invoke(sender, e);
        }

        /// <summary>
        /// Raised only by the two forwarders above, and only when a handler is attached.
        /// </summary>
        public event DataGridViewCellMouseEventHandler CellMouseDownEvent;
        public event EventHandler CbxAllClickEvent;

        public void LoadFixedFieldVerticalStack()
        {
            var selectedFields = new List<GarbeRa.Services.Models.TableColumnInfo>();
            // The ?. chain with "> 0 == true" is true only when the options object, FixedField and
            // at least one name all exist; a null or empty list falls through to IsAllFixedField.
            if (CommandVStackOptions?.FixedField?.Count > 0 == true)
            {
                foreach (string field in CommandVStackOptions.FixedField)
                {
                    var model = new GarbeRa.Services.Models.TableColumnInfo();
                    model.FieldName = field;
                    selectedFields.Add(model);
                }
                SelectFields(selectedFields);
            }
            else if (CommandVStackOptions.IsAllFixedField)
            {
                SelectFields(Columnlist);
            }
        }

        public void LoadStackFieldVerticalStack()
        {
            var selectedFields = new List<GarbeRa.Services.Models.TableColumnInfo>();
            // Same test for StackField: a null or empty list falls through to IsAllStackField.
            if (CommandVStackOptions?.StackField?.Count > 0 == true)
            {
                foreach (string field in CommandVStackOptions.StackField)
                {
                    var model = new GarbeRa.Services.Models.TableColumnInfo();
                    model.FieldName = field;
                    selectedFields.Add(model);
                }
                SelectFields(selectedFields);
            }
            else if (CommandVStackOptions.IsAllStackField)
            {
                SelectFields(Columnlist);
            }
        }
    }
}

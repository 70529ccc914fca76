using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using GarbeRa.Services.Database.Models;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.TalraRen.CustomControl
{
    /// <summary>
    /// The field properties grid of the import wizard and of the maintain-table form. Column 0
    /// holds the row labels (line numbers); each other column is a field. The first four rows
    /// are the field's properties: 0 type, 1 format, 2 decimal digits, 3 name; the table's data
    /// follows. Type, format and digits are picked from a menu opened on their cell, the name is
    /// typed in place, and a field is moved by dragging its name cell onto another field.
    /// DataSourcePropertiesField gives the properties of every field (rows: type, format, digits,
    /// new name, source name).
    /// </summary>
    public class MIVENORMaintainTable : DataGridView
    {
        public const int ROW_TYPE = 0;
        public const int ROW_FORMAT = 1;
        public const int ROW_DIGIT = 2;
        public const int ROW_NAME = 3;
        private const int PROPERTY_ROWS = 3;

        /// <summary>
        /// The value is the position of the option in AppConstant.OptionsTypeFormatField. The 32-
        /// and 64-bit names share a position. Position 2 is the only one that shows decimal digits
        /// and 3 the only one that shows formats.
        /// </summary>
        private static readonly Dictionary<string, int> TypeIndex = new Dictionary<string, int>
        {
            { "str", 0 }, { "int64", 1 }, { "int32", 1 }, { "float64", 2 }, { "float32", 2 }, { "datetime", 3 },
        };
        /// <summary>
        /// A type picked from the menu is always written as one of these names, so a field loaded
        /// as int32 becomes int64 once a type is picked. OptionsTypeFormatField may hold at most
        /// these four options, in this order.
        /// </summary>
        private static readonly string[] TypeOfIndex = { "str", "int64", "float64", "datetime" };

        private readonly ContextMenuStrip _propertyMenu = new ContextMenuStrip();
        private readonly ContextMenuStrip _fieldMenu = new ContextMenuStrip();
        private List<string> _sourceNames = new List<string>();
        private List<string> _typesAtLoad = new List<string>();
        private DataTable _propertiesField;
        /// <summary>
        /// While set, OnCellValueChanged ignores writes, so writes made by the code itself do not
        /// mark the grid as changed.
        /// </summary>
        private bool _loading;
        /// <summary>
        /// -1 means no drag is armed. Only a left press on a name cell arms one.
        /// </summary>
        private int _dragColumn = -1;
        private Point _dragStart;

        public MIVENORMaintainTable() : this(true)
        {
        }

        public MIVENORMaintainTable(bool isUseImportForm)
        {
            IsUseImportForm = isUseImportForm;
            // The menu only raises the callbacks. Adding, editing and deleting fields is left to
            // the owner.
            _fieldMenu.Items.Add(Languages.ToolTip_AddNewField, null, (s, e) => ClickAddNewFieldEvent?.Invoke());
            _fieldMenu.Items.Add(Languages.ToolTip_EditAddNewField, null, (s, e) => ClickEditNewFieldEvent?.Invoke());
            _fieldMenu.Items.Add(Languages.ToolTip_DeleteField, null, (s, e) => ClickDeleteFieldEvent?.Invoke());
        }

        #region Properties

        public bool IsUseImportForm { get; set; }

        /// <summary>Called when the user changes the type of a field.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Action ChangeDataType { get; set; }

        /// <summary>Called when the user changes any property of a field (or moves a field).</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Action CellValueChange { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Action ClickAddNewFieldEvent { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Action ClickEditNewFieldEvent { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Action ClickDeleteFieldEvent { get; set; }

        /// <summary>Called with the clicked cell and the horizontal scroll offset.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Action<DataGridViewCell, int> ClickCellEvent { get; set; }

        /// <summary>Called after a field was moved by drag and drop.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Action DragAndDropEvent { get; set; }

        /// <summary>The grid column of the last clicked cell.</summary>
        public int ClickCellColumnIndex { get; set; }

        public bool IsDefineColumnChanged { get; set; }

        /// <summary>True once a type, format, digits or name was changed, or a field moved.</summary>
        public bool IsInforColumnChanged { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<string> ListTypeField { get; set; } = new List<string>();

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<string> ListFormatField { get; set; } = new List<string>();

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<int> ListDecimalDigits { get; set; } = new List<int>();

        /// <summary>The types the source gave, restored when "all characters" is turned off.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<string> OriginTypes { get; set; }

        /// <summary>Source column name to the name shown for it.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Dictionary<string, string> MappingColumnName { get; set; } = new Dictionary<string, string>();

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<int> InsertColumnsIndex { get; set; } = new List<int>();

        /// <summary>The grid columns hidden by the field selection.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<int> HiddenColumnIndexs { get; set; }

        /// <summary>The schemas of the table as loaded (maintain-table form).</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<Schema> OriginSchemas { get; set; } = new List<Schema>();

        /// <summary>The schemas as edited in the grid: names, types, formats and order.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<Schema> TargetSchemas { get; set; } = new List<Schema>();

        public int TableId { get; set; }

        public string PathTable { get; set; }

        public string FileFullPath { get; set; }

        public string SheetName { get; set; }

        public long StartLine { get; set; }

        public bool KeepTitle { get; set; }

        /// <summary>The names (row 3) of every field, in grid order.</summary>
        [Browsable(false)]
        public List<string> AllColumnNames => DataColumns().Select(c => CellText(ROW_NAME, c.Index)).ToList();

        /// <summary>The names (row 3) of the fields shown (to import), in grid order.</summary>
        [Browsable(false)]
        public List<string> ColumnNamesImport => DataColumns().Where(c => c.Visible).Select(c => CellText(ROW_NAME, c.Index)).ToList();

        /// <summary>The source names of the fields shown; setting it shows only those fields.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<string> FieldShow
        {
            // This returns source names, even for fields shown under another name.
            get => DataColumns().Where(c => c.Visible).Select(c => SourceName(c.Index)).ToList();
            set
            {
                // A null or empty list leaves visibility as it is rather than hiding every field.
                if (value == null || value.Count == 0 || Columns.Count == 0) return;
                foreach (var column in DataColumns())
                {
                    string source = SourceName(column.Index);
                    string shown = MappingColumnName != null && MappingColumnName.TryGetValue(source, out var alias) ? alias : source;
                    // A field stays visible when either its source name or its shown name is
                    // listed. For example, with the mapping "col_a" to "Price", either "col_a" or
                    // "Price" keeps it.
                    column.Visible = value.Contains(source) || value.Contains(shown);
                }
            }
        }

        /// <summary>
        /// One column per field (grid order, shown or not): row 0 type, 1 format, 2 decimal
        /// digits, 3 new name, 4 source name.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataTable DataSourcePropertiesField
        {
            get
            {
                // With no columns this returns the table last stored through the setter or
                // ConvertDataFromPreview, which may be null.
                if (Columns.Count == 0) return _propertiesField;
                var table = new DataTable();
                var columns = DataColumns().ToList();
                foreach (var column in columns)
                {
                    // The columns are named by position ("0", "1", ...), not by field, so callers
                    // read them in display order.
                    table.Columns.Add(new DataColumn(table.Columns.Count.ToString(), typeof(string)));
                }
                for (int row = 0; row < 5; row++)
                {
                    var values = new object[columns.Count];
                    for (int i = 0; i < columns.Count; i++)
                    {
                        // Columns[i].Index stays the position the field had at load, so the lists
                        // stay with their field after a drag. A field loaded in grid column 3 and
                        // dragged to the front still reads ListFormatField[2].
                        int data = columns[i].Index - 1;
                        // Rows 0 and 3 come from the cells, so row 0 holds the type's display
                        // text, not the ListTypeField value.
                        values[i] = row switch
                        {
                            0 => CellText(ROW_TYPE, columns[i].Index),
                            1 => data < ListFormatField.Count ? ListFormatField[data] ?? string.Empty : string.Empty,
                            2 => (data < ListDecimalDigits.Count ? ListDecimalDigits[data] : 0).ToString(),
                            3 => CellText(ROW_NAME, columns[i].Index),
                            _ => SourceName(columns[i].Index),
                        };
                    }
                    table.Rows.Add(values);
                }
                return table;
            }
            set => _propertiesField = value;
        }

        /// <summary>
        /// Takes a table whose row 0 holds the field names and the rest the data (column 0 the
        /// line numbers), and shows it under the three property rows built from ListTypeField,
        /// ListFormatField and ListDecimalDigits.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new object DataSource
        {
            get => base.DataSource;
            set
            {
                // Only a DataTable gets the property rows. Any other source is bound as it is.
                if (value is DataTable source)
                {
                    Bind(source);
                }
                else
                {
                    base.DataSource = value;
                }
            }
        }

        #endregion

        #region Binding

        private IEnumerable<DataGridViewColumn> DataColumns()
        {
            // Column 0 holds the line numbers. Ordering by DisplayIndex makes the order set by
            // dragging show up everywhere this is used.
            return Columns.Cast<DataGridViewColumn>().Where(c => c.Index > 0).OrderBy(c => c.DisplayIndex);
        }

        private string CellText(int row, int column)
        {
            // Out-of-range positions give an empty string instead of throwing.
            return row < Rows.Count && column < Columns.Count ? Rows[row].Cells[column].Value?.ToString() ?? string.Empty : string.Empty;
        }

        private string SourceName(int column)
        {
            // With no recorded source name, the current name cell is used.
            return column - 1 < _sourceNames.Count && column > 0 ? _sourceNames[column - 1] : CellText(ROW_NAME, column);
        }

        private static string TypeDisplay(string type)
        {
            // A null or unknown type is shown as option 0.
            int index = type != null && TypeIndex.TryGetValue(type, out var i) ? i : 0;
            return AppConstant.OptionsTypeFormatField[index].Display;
        }

        private string FormatDisplay(int data)
        {
            string format = data < ListFormatField.Count ? ListFormatField[data] : string.Empty;
            if (string.IsNullOrEmpty(format)) return string.Empty;
            // A format not found among the options is shown as it is stored.
            return AppConstant.OptionsFormatDateTime.FirstOrDefault(o => o.Value == format)?.Display ?? format;
        }

        private void Bind(DataTable source)
        {
            // The flag is set before the rebind, so the cell writes it causes are ignored. The
            // finally block clears it even if binding throws.
            _loading = true;
            try
            {
                ListTypeField ??= new List<string>();
                ListFormatField ??= new List<string>();
                ListDecimalDigits ??= new List<int>();
                var table = new DataTable();
                foreach (DataColumn column in source.Columns)
                {
                    // Every column is typed as string, so the property rows can hold text above
                    // numeric data.
                    table.Columns.Add(new DataColumn(column.ColumnName, typeof(string)));
                }
                // Column 0 is the line number, so a source with 5 columns has 4 fields. Shorter
                // lists are padded with "str", "" and 0; longer lists are kept as they are.
                int fields = Math.Max(0, table.Columns.Count - 1);
                while (ListTypeField.Count < fields) ListTypeField.Add("str");
                while (ListFormatField.Count < fields) ListFormatField.Add(string.Empty);
                while (ListDecimalDigits.Count < fields) ListDecimalDigits.Add(0);
                // This copy is made after padding. ToggleAllChar falls back to it when OriginTypes
                // is empty.
                _typesAtLoad = new List<string>(ListTypeField);

                var typeRow = table.NewRow();
                var formatRow = table.NewRow();
                var digitRow = table.NewRow();
                for (int i = 0; i < fields; i++)
                {
                    typeRow[i + 1] = TypeDisplay(ListTypeField[i]);
                    formatRow[i + 1] = FormatDisplay(i);
                    // The digits are shown only for float types. The stored value is kept for the
                    // other types.
                    digitRow[i + 1] = TypeIndex.TryGetValue(ListTypeField[i] ?? string.Empty, out var t) && t == 2 ? ListDecimalDigits[i].ToString() : string.Empty;
                }
                // The property rows go in before the data, so they become rows 0 to 2 and the
                // source's first row, the names, becomes row 3 (ROW_NAME).
                table.Rows.Add(typeRow);
                table.Rows.Add(formatRow);
                table.Rows.Add(digitRow);
                foreach (DataRow row in source.Rows)
                {
                    table.Rows.Add(row.ItemArray.Select(v => v == DBNull.Value ? null : v?.ToString()).ToArray<object>());
                }

                // The names the fields had in the source, before any renaming in the grid. In the
                // maintain-table form the name row holds the SQL names: the display names are
                // shown instead.
                _sourceNames = new List<string>();
                for (int i = 1; i < table.Columns.Count; i++)
                {
                    // The name is read before it is replaced below, so _sourceNames keeps the
                    // source or SQL name.
                    string name = table.Rows.Count > ROW_NAME ? table.Rows[ROW_NAME][i]?.ToString() ?? string.Empty : string.Empty;
                    _sourceNames.Add(name);
                    // In the maintain-table form MappingColumnName is not applied, even when
                    // OriginSchemas is null.
                    if (!IsUseImportForm && OriginSchemas != null)
                    {
                        var schema = OriginSchemas.FirstOrDefault(s => s.SqlName == name);
                        if (schema != null && table.Rows.Count > ROW_NAME)
                        {
                            table.Rows[ROW_NAME][i] = schema.DisplayName;
                        }
                    }
                    else if (MappingColumnName != null && MappingColumnName.TryGetValue(name, out var alias) && table.Rows.Count > ROW_NAME)
                    {
                        table.Rows[ROW_NAME][i] = alias;
                    }
                }

                base.DataSource = table;
                if (!IsUseImportForm)
                {
                    // The list is new, but it holds the same Schema objects as OriginSchemas, so
                    // UpdateTargetSchema also changes the objects OriginSchemas points to.
                    TargetSchemas = (OriginSchemas ?? new List<Schema>()).OrderBy(s => s.Index).ToList();
                }
                IsInforColumnChanged = false;
            }
            finally
            {
                _loading = false;
            }
        }

        /// <summary>
        /// The grid makes its columns and rows again each time it binds (also when it is first
        /// placed on a form): only the name row (and no line number) stays editable.
        /// </summary>
        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            base.OnDataBindingComplete(e);
            foreach (DataGridViewColumn column in Columns)
            {
                // Sorting would move the property rows away from rows 0 to 3, which every index
                // here relies on.
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
                column.ReadOnly = column.Index == 0;
            }
            for (int r = 0; r < Rows.Count; r++)
            {
                Rows[r].ReadOnly = r != ROW_NAME;
            }
        }

        /// <summary>Ends the edit of a name still being typed, so the properties include it.</summary>
        public void ConvertDataFromPreview()
        {
            // Committing the edit raises OnCellValueChanged for a name still being typed before
            // the snapshot is taken.
            EndEdit();
            // The snapshot is what the getter returns once the grid has no columns.
            _propertiesField = DataSourcePropertiesField;
        }

        /// <summary>Makes every field a text field, or gives them back the types of the source.</summary>
        public Task ToggleAllChar(bool allChar)
        {
            var types = allChar
                ? Enumerable.Repeat("str", Math.Max(0, Columns.Count - 1)).ToList()
                : new List<string>(OriginTypes != null && OriginTypes.Count > 0 ? OriginTypes : _typesAtLoad);
            // Neither IsInforColumnChanged nor CellValueChange is touched by a toggle.
            _loading = true;
            try
            {
                // The loop stops at the shorter of the field count and the type list. Fields
                // beyond the list keep their type.
                for (int i = 0; i + 1 < Columns.Count && i < types.Count; i++)
                {
                    SetType(i, types[i]);
                }
            }
            finally
            {
                _loading = false;
            }
            return Task.CompletedTask;
        }

        private void SetType(int data, string type)
        {
            while (ListTypeField.Count <= data) ListTypeField.Add("str");
            ListTypeField[data] = type;
            int column = data + 1;
            // Before binding, only the list changes; the cells are written once the property rows
            // exist.
            if (Rows.Count > ROW_DIGIT)
            {
                Rows[ROW_TYPE].Cells[column].Value = TypeDisplay(type);
                bool isDate = TypeIndex.TryGetValue(type, out var t) && t == 3;
                // When the lookup fails, t is 0, so an unknown type counts as neither date nor
                // float.
                bool isFloat = t == 2;
                // Any type other than a date clears the stored format, so switching away from a
                // date type and back loses it.
                if (!isDate && data < ListFormatField.Count)
                {
                    ListFormatField[data] = string.Empty;
                    Rows[ROW_FORMAT].Cells[column].Value = string.Empty;
                }
                // For a type other than float only the cell is cleared. Switching back to float
                // shows the old digits again.
                Rows[ROW_DIGIT].Cells[column].Value = isFloat && data < ListDecimalDigits.Count ? ListDecimalDigits[data].ToString() : string.Empty;
            }
            UpdateTargetSchema(column);
        }

        /// <summary>Brings the edited properties and the order of a field into TargetSchemas.</summary>
        private void UpdateTargetSchema(int column)
        {
            if (IsUseImportForm || TargetSchemas == null || column <= 0) return;
            // Matching uses the source (SQL) name, so renaming a field in row 3 does not lose its
            // schema.
            string sqlName = SourceName(column);
            var schema = TargetSchemas.FirstOrDefault(s => s.SqlName == sqlName);
            if (schema == null) return;
            int data = column - 1;
            schema.DisplayName = CellText(ROW_NAME, column);
            if (data < ListTypeField.Count)
            {
                schema.Type = ListTypeField[data];
                // When no FieldType entry matches, FirstOrDefault returns a default pair whose Key
                // is null, and the Category stays unchanged.
                schema.Category = AppConstant.FieldType.FirstOrDefault(x => x.Value == ListTypeField[data]).Key ?? schema.Category;
            }
            if (data < ListFormatField.Count) schema.DisplayFormat = ListFormatField[data];
            if (data < ListDecimalDigits.Count) schema.DecimalPointDigits = ListDecimalDigits[data];
        }

        private void ReindexTargetSchemas()
        {
            if (IsUseImportForm || TargetSchemas == null) return;
            // Hidden fields and fields without a schema still take an index, so the indexes follow
            // the grid's display positions.
            int index = 0;
            foreach (var column in DataColumns())
            {
                string sqlName = SourceName(column.Index);
                var schema = TargetSchemas.FirstOrDefault(s => s.SqlName == sqlName);
                if (schema != null) schema.Index = index;
                index++;
            }
            TargetSchemas = TargetSchemas.OrderBy(s => s.Index).ToList();
        }

        private void MarkChanged()
        {
            IsInforColumnChanged = true;
            CellValueChange?.Invoke();
        }

        #endregion

        #region Editing

        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            base.OnCellValueChanged(e);
            // Only typed name edits arrive here. Type, format and digit changes come from the
            // menus, which call MarkChanged themselves.
            if (_loading || e.RowIndex != ROW_NAME || e.ColumnIndex <= 0) return;
            UpdateTargetSchema(e.ColumnIndex);
            MarkChanged();
        }

        protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseDown(e);
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            ClickCellColumnIndex = e.ColumnIndex;
            ClickCellEvent?.Invoke(Rows[e.RowIndex].Cells[e.ColumnIndex], HorizontalScrollingOffset);
            // Dragging is armed only when the owner has set AllowDrop.
            if (e.Button == MouseButtons.Left && e.RowIndex == ROW_NAME && e.ColumnIndex > 0 && AllowDrop)
            {
                _dragColumn = e.ColumnIndex;
                _dragStart = Cursor.Position;
            }
            // Row index 2 and below includes the digit row, the name row and the data rows.
            // CurrentCell is set first, so the callbacks can find the clicked field.
            if (e.Button == MouseButtons.Right && !IsUseImportForm && e.ColumnIndex > 0 && e.RowIndex > 1)
            {
                CurrentCell = Rows[e.RowIndex].Cells[e.ColumnIndex];
                _fieldMenu.Show(Cursor.Position);
            }
        }

        protected override void OnCellClick(DataGridViewCellEventArgs e)
        {
            base.OnCellClick(e);
            // Only the type, format and digit rows open a menu.
            if (e.ColumnIndex <= 0 || e.RowIndex < 0 || e.RowIndex > ROW_DIGIT) return;
            int data = e.ColumnIndex - 1;
            string type = data < ListTypeField.Count ? ListTypeField[data] : "str";
            // An unknown type leaves typeIndex at 0, so neither a format menu nor a digit menu is
            // offered.
            TypeIndex.TryGetValue(type ?? string.Empty, out var typeIndex);
            // The menu is rebuilt on each click, so it always acts on the field just clicked.
            _propertyMenu.Items.Clear();
            if (e.RowIndex == ROW_TYPE)
            {
                for (int i = 0; i < AppConstant.OptionsTypeFormatField.Count; i++)
                {
                    string newType = TypeOfIndex[i];
                    _propertyMenu.Items.Add(AppConstant.OptionsTypeFormatField[i].Display, null, (s, a) =>
                    {
                        // SetType runs before both callbacks, so they see the list and cells
                        // already updated.
                        SetType(data, newType);
                        ChangeDataType?.Invoke();
                        MarkChanged();
                    });
                }
            }
            else if (e.RowIndex == ROW_FORMAT && typeIndex == 3)
            {
                foreach (var option in AppConstant.OptionsFormatDateTime)
                {
                    var picked = option;
                    _propertyMenu.Items.Add(option.Display, null, (s, a) =>
                    {
                        while (ListFormatField.Count <= data) ListFormatField.Add(string.Empty);
                        ListFormatField[data] = picked.Value;
                        // The list stores the option's Value and the cell shows its Display.
                        // FormatDisplay maps the value back when the grid is bound again.
                        Rows[ROW_FORMAT].Cells[e.ColumnIndex].Value = picked.Display;
                        UpdateTargetSchema(e.ColumnIndex);
                        MarkChanged();
                    });
                }
            }
            else if (e.RowIndex == ROW_DIGIT && typeIndex == 2)
            {
                foreach (var option in AppConstant.OpptionDecimalDigit)
                {
                    var picked = option;
                    _propertyMenu.Items.Add(option.Display, null, (s, a) =>
                    {
                        while (ListDecimalDigits.Count <= data) ListDecimalDigits.Add(0);
                        // int.Parse throws FormatException if an option's Value is not an integer.
                        ListDecimalDigits[data] = int.Parse(picked.Value);
                        Rows[ROW_DIGIT].Cells[e.ColumnIndex].Value = picked.Value;
                        UpdateTargetSchema(e.ColumnIndex);
                        MarkChanged();
                    });
                }
            }
            if (_propertyMenu.Items.Count > 0)
            {
                var rect = GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
                _propertyMenu.Show(this, new Point(rect.Left, rect.Bottom));
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Both positions are screen coordinates. The drag starts only after moving past the
            // system drag size, so a plain click still edits the name.
            if (_dragColumn > 0 && e.Button == MouseButtons.Left &&
                (Math.Abs(Cursor.Position.X - _dragStart.X) > SystemInformation.DragSize.Width || Math.Abs(Cursor.Position.Y - _dragStart.Y) > SystemInformation.DragSize.Height))
            {
                int column = _dragColumn;
                // The column is reset before DoDragDrop, which does not return until the drop
                // ends, so later mouse moves cannot start a second drag.
                _dragColumn = -1;
                // A name still being typed is committed before its column moves.
                EndEdit();
                // The payload is the grid column Index, not its display position.
                DoDragDrop(column, DragDropEffects.Move);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _dragColumn = -1;
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);
            // Only an int payload, the one this grid starts, is accepted; anything else is
            // refused.
            drgevent.Effect = drgevent.Data.GetDataPresent(typeof(int)) ? DragDropEffects.Move : DragDropEffects.None;
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            if (!drgevent.Data.GetDataPresent(typeof(int))) return;
            int source = (int)drgevent.Data.GetData(typeof(int));
            // The drop position arrives in screen coordinates.
            var point = PointToClient(new Point(drgevent.X, drgevent.Y));
            var hit = HitTest(point.X, point.Y);
            // A drop on the line-number column, outside the columns, or on the dragged column
            // itself does nothing.
            if (hit.ColumnIndex <= 0 || hit.ColumnIndex == source || source <= 0) return;
            // Only DisplayIndex changes; Index stays, so the lists and _sourceNames keep following
            // the field.
            Columns[source].DisplayIndex = Columns[hit.ColumnIndex].DisplayIndex;
            ReindexTargetSchemas();
            MarkChanged();
            DragAndDropEvent?.Invoke();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The menus are not children of the grid, so they are disposed here.
                _propertyMenu.Dispose();
                _fieldMenu.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}

/*
 * Shows a list of TableColumnInfo items in a read-only, full-row-select grid, lets the user narrow
 * it with a data-type dialog and a search box, and lets them re-sort it by clicking column
 * headers. The caller's list is kept in _dataOrigin. Each filter pass builds a new list from it
 * and binds that list to _bindingSource, which the Load handler connects to the grid. Header
 * clicks read the bound rows through FieldFilter, sort a copy and rebind it, keeping per-column
 * click counters in ListOrderby. Each rebind raises DataBindingComplete, which labels, hides or
 * sizes columns 0 to 2 depending on IsSelectTable.
 */
using GarbeRa.Services.Models;
using GarbeRa.UI.Extensions;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;
using static Forms.FieldFilterForm;

namespace GarbeRa.UI.TalraRen;

public partial class MIVENORTableFilterCustom : UserControl
{
    /// <summary>
    /// Full list last assigned through DataSource; it is never null, because the setter swaps null
    /// for an empty list. Every filter pass starts from this list, so it is the only place that
    /// holds all items.
    /// </summary>
    private List<TableColumnInfo> _dataOrigin = new();
    /// <summary>
    /// The single binding source the grid is bound to in the Load handler; filtering and sorting
    /// change its DataSource rather than the grid's, so the grid rebinds and raises
    /// DataBindingComplete after each change.
    /// </summary>
    private readonly BindingSource _bindingSource = new();
    /// <summary>
    /// Type codes that an item's DataType must exactly match while the filter is on; the filter
    /// dialog replaces the whole list on OK. An empty list switches the type test off rather than
    /// hiding every row.
    /// </summary>
    private List<string> _dataTypes = new() { "N", "F", "C", "D" };
    /// <summary>
    /// Number of header clicks handled so far; only while it is 0 does a click run the initial name
    /// sort, and nothing in the control resets it.
    /// </summary>
    private int CountClickHeaderColumnFields { get; set; } = 0;
    /// <summary>
    /// Filter dialog state handed to every FieldFilterForm opened by btnFilterType_Click, so each
    /// dialog receives the same instance.
    /// </summary>
    private FieldFilterState _cachedFilterState = new();
    /// <summary>
    /// Shared by every search box TextChanged call through Debounce, and disposed together with the
    /// control in Dispose.
    /// </summary>
    private readonly Debouncer _debouncer = new Debouncer();
    /// <summary>
    /// Click counters for columns 0, 1 and 2: 1 means ascending, 2 descending, and reaching 3
    /// clears that column's key and sets it back to 0. Column 0 is the secondary key when column 1
    /// or 2 is clicked, column 1 is the secondary key when column 0 is clicked, and column 2's
    /// counter is read only on column 2 clicks.
    /// </summary>
    private List<int> ListOrderby { get; set; } = new() { 0, 0, 0 };

    /// <summary>
    /// Reads the search panel's Visible, which in WinForms is false whenever any parent, the
    /// hosting form included, is hidden, so once the header is collapsed both this and UseFilter
    /// read false.
    /// </summary>
    public bool UseSearch
    {
        get => pnlSearchBox.Visible;
        set
        {
            // Turning search off collapses the header only when the filter is already off. Turning
            // it on reopens the header and its container first, since pnlSearchBox sits inside
            // them and would stay hidden otherwise.
            if (value == false)
            {
                if (UseFilter == false)
                {
                    pnlHeader.Visible = false;
                    pnlSearchFilter.Visible = false;
                }
            }
            else
            {
                pnlHeader.Visible = true;
                pnlSearchFilter.Visible = true;
            }
            pnlSearchBox.Visible = value;
        }
    }

    /// <summary>
    /// Counterpart of UseSearch for the filter button panel; its getter follows the same
    /// parent-visibility rule.
    /// </summary>
    public bool UseFilter
    {
        get => pnlFilterBox.Visible;
        set
        {
            // Clearing hides the header only when UseSearch also reads false; setting reopens both
            // parents before showing pnlFilterBox.
            if (value == false)
            {
                if (UseSearch == false)
                {
                    pnlHeader.Visible = false;
                    pnlSearchFilter.Visible = false;
                }
            }
            else
            {
                pnlHeader.Visible = true;
                pnlSearchFilter.Visible = true;
            }
            pnlFilterBox.Visible = value;
        }
    }

   
    /// <summary>
    /// Switches to a one-visible-column layout: DataBindingComplete and the header click handler
    /// both relabel column 0 and hide columns 1 and 2, and the first header click sorts by
    /// FieldName alone.
    /// </summary>
    public bool IsSelectTable { get; set; } = false;

    /// <summary>
    /// The getter returns the stored list itself, so it never yields null despite the nullable
    /// type.
    /// </summary>
    public List<TableColumnInfo>? DataSource
    {
        get => _dataOrigin;
        set
        {
            // Binds the caller's list itself, not a copy, which replaces any filtered or sorted
            // view; the search text and type list stay set but are not reapplied until ApplyFilter
            // or RefreshData runs.
            _dataOrigin = value ?? new List<TableColumnInfo>();
            _bindingSource.DataSource = _dataOrigin;
        }
    }

    /// <summary>
    /// Builds a new list on each read and never returns null; an empty selection gives an empty
    /// list.
    /// </summary>
    public List<TableColumnInfo>? SelectedItems
    {
        get
        {
            List<TableColumnInfo> selected = new List<TableColumnInfo>();

            // Rows are taken in SelectedRows order, and only rows whose bound item is a
            // TableColumnInfo count.
            foreach (DataGridViewRow row in dataGridView.SelectedRows)
            {
                object o = row.DataBoundItem;

                if (o is TableColumnInfo column)
                {
                    // Maps each row back to the first _dataOrigin item with the same FieldName, so
                    // rows sharing a name all yield that first item, and rows with no match are
                    // dropped.
                    var origin = _dataOrigin?.Find(item => item.FieldName == column.FieldName);
                    if (origin != null)
                    {
                        selected.Add(origin);
                    }
                }
            }

            return selected;
        }
    }

    /// <summary>
    /// Copies the rows currently bound, after filtering and sorting, into a new list on every read,
    /// so sorting the copy leaves the bound list untouched. Returns an empty list when the bound
    /// list is not a TableColumnInfo sequence, including before DataSource is first set.
    /// </summary>
    public List<TableColumnInfo> FieldFilter
    {
        get
        {
            return _bindingSource.List is IEnumerable<TableColumnInfo> list ? list.ToList() : new List<TableColumnInfo>();
        }
    }

    /// <summary>
    /// Raised only for a double-click on a data row while at least one row is selected; handlers
    /// can read SelectedItems to get the rows.
    /// </summary>
    public event EventHandler<EventArgs> CellDoubleClick;
    /// <summary>
    /// Raised after every ApplyFilter pass, filtered or not, once the new list is bound.
    /// </summary>
    public event EventHandler<EventArgs> FilterCompleted;

    public MIVENORTableFilterCustom()
    {
        // InitializeComponent creates the grid, so the style settings must be applied after it.
        InitializeComponent();
        InitGridStyle();
    }

    private void MIVENORFilterField_Load(object sender, EventArgs e)
    {
      
        // The grid is bound to _bindingSource only here. A DataSource set earlier is held by the
        // binding source and appears once the control loads, and live search and the
        // DataBindingComplete layout also start only from this point.
        dataGridView.DataSource = _bindingSource;
        dataGridView.DataBindingComplete += DataGridView_DataBindingComplete;
        inputSearchField.TextChanged += Debounce;
    }

    private void InitGridStyle()
    {
        // Header visual styles are turned off so that the header colours set in
        // InitializeComponent are drawn instead of the theme's.
        dataGridView.EnableHeadersVisualStyles = false;
        dataGridView.ColumnHeadersDefaultCellStyle.Padding = new Padding(0, 0, 0, 0);
        dataGridView.DefaultCellStyle.SelectionBackColor = Color.FromArgb(232, 234, 239);
        dataGridView.DefaultCellStyle.SelectionForeColor = Color.Black;
        dataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
        // Header height comes from FunctionUtils.GetPixel, given a base of 25 and this control.
        dataGridView.ColumnHeadersHeight = FunctionUtils.GetPixel(25, this, true, null, true);
        dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
    }

    public void RefreshData()
    {
        // _bindingSource.DataSource stays null until the DataSource property is first set, so
        // refreshing does nothing before then.
        if (_bindingSource.DataSource == null)
            return;

        ApplyFilter();
    }

    private void btnFilterType_Click(object sender, EventArgs e)
    {
        // The dialog shares _cachedFilterState and is disposed by using. Only OK changes the type
        // list; Cancel keeps both the list and the current view.
        using (var form = new global::Forms.FieldFilterForm() { FilterState = _cachedFilterState })
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                // The returned list replaces the type codes wholesale; if it is empty, the next
                // pass applies no type test.
                _dataTypes = form.ColumnIndexList;
                ApplyFilter();
            }
    }
    private void ApplyFilter()
    {
        // With both features off, the view goes back to the caller's list itself, in its original
        // order, with no copy made.
        if (!UseFilter && !UseSearch)
        {
            _bindingSource.DataSource = _dataOrigin;
            _bindingSource.ResetBindings(false);
            FilterCompleted?.Invoke(this, EventArgs.Empty);
            return;
        }

        // Invoke runs the filter on the thread that owns the text box and waits for it, so reading
        // Text and rebinding happen on that thread whichever thread calls ApplyFilter.
        inputSearchField?.Invoke(() =>
        {
            // Trimmed, so a keyword made only of spaces becomes empty and turns search off for
            // this pass.
            var keyword = inputSearchField.Text?.Trim();
            // Null items are dropped first so that the later predicates can read their properties.
            IEnumerable<TableColumnInfo> filtered = _dataOrigin.Where(s => s != null);

            if (UseFilter && _dataTypes != null && _dataTypes.Count > 0)
            {
                // Codes must match DataType exactly, case included; items with a null DataType
                // never pass.
                filtered = filtered.Where(s =>
                    s.DataType != null && _dataTypes.Contains(s.DataType));
            }

            // Search is a case-insensitive substring test on FieldName, ANDed with the type test.
            // Example: types N and C with keyword "dat" keep "DataCode" of type C but drop
            // "UpdateDate" of type D.
            if (UseSearch && !string.IsNullOrEmpty(keyword))
            {
                filtered = filtered.Where(s =>
                    !string.IsNullOrEmpty(s.FieldName) &&
                    s.FieldName.Contains(keyword, StringComparison.OrdinalIgnoreCase));
            }

            // ToList runs the query once into a new list, which is bound in _dataOrigin order;
            // ListOrderby is left as it is, so the next header click continues from the earlier
            // counters.
            _bindingSource.DataSource = filtered.ToList();
            _bindingSource.ResetBindings(false);
            FilterCompleted?.Invoke(this, EventArgs.Empty);
        });
    }

    /// <summary>
    /// Runs after each rebind, including every filter and sort. It treats column 0 as the name,
    /// column 1 as the type and column 2 as the format, the same indices the header click handler
    /// sorts by.
    /// </summary>
    private void DataGridView_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
    {
        if (IsSelectTable)
        {
            // In select mode an empty view hides the headers.
            if (_bindingSource == null || _bindingSource?.Count == 0)
            {
                dataGridView.ColumnHeadersVisible = false;
                return;
            }
            
            else
            {
                dataGridView.ColumnHeadersVisible = true; 
            }
            // With fewer than three generated columns, the headers stay visible but are neither
            // labelled nor sized.
            if (dataGridView.Columns.Count < 3)
            {
                return;
            }
            dataGridView.Columns[0].HeaderText = Languages.Common_AppendForm_Header;
            dataGridView.Columns[1].Visible = false;
            dataGridView.Columns[2].Visible = false;
            // Fill computes the width column 0 needs to take the free space; switching back to
            // None keeps that width fixed, so later grid resizes no longer stretch the column.
            dataGridView.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            int firstWidth = dataGridView.Columns[0].Width;
            dataGridView.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridView.Columns[0].Width = firstWidth;
            dataGridView.Columns[0].SortMode = DataGridViewColumnSortMode.Automatic;
        }
        else
        {
            // FieldFilter copies the bound list; with no rows the headers are hidden.
            if (FieldFilter != null && FieldFilter.Count > 0)
            {
                dataGridView.ColumnHeadersVisible = true;
                if (dataGridView.Columns.Count < 3)
                {
                    return;
                }
                dataGridView.Columns[0].HeaderText = Languages.Common_FieldName;
                dataGridView.Columns[1].HeaderText = Languages.Common_DataType;
                dataGridView.Columns[2].HeaderText = Languages.Common_Format;
                // Same fill-then-fix step as in select mode; column 1's width is read before the
                // switch and written back afterwards.
                dataGridView.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                int firstWidth = dataGridView.Columns[0].Width;
                int secondWidth = dataGridView.Columns[1].Width;
                dataGridView.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dataGridView.Columns[0].Width = firstWidth;
                dataGridView.Columns[1].Width = secondWidth;
            }
            else
            {
                dataGridView.ColumnHeadersVisible = false;
            }
        }
    }

    private void dataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
        // RowIndex is -1 for a double-click on a header, which is ignored.
        if (e.RowIndex < 0 || dataGridView.SelectedRows.Count == 0)
            return;

        CellDoubleClick?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Cycles each column through ascending, descending and cleared on repeated clicks, and rebinds
    /// a sorted copy of the current rows. Example after the first click (all counters 1, rows by
    /// name then type): clicking column 1 makes its counter 2 and sorts DataType descending, then
    /// FieldName ascending; clicking it again reaches 3, resets it to 0 and sorts by FieldName
    /// alone.
    /// </summary>
    private void dataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
    {
        // An empty grid has nothing to sort, so neither the counters nor the click count change.
        if (dataGridView.Rows.Count == 0)
            return;

        List<TableColumnInfo> list = new List<TableColumnInfo>();
        // Copy of the rows as bound before this click; the branches that clear every key rebind
        // this copy.
        List<TableColumnInfo> OriginalData = new List<TableColumnInfo>(FieldFilter);

        // Only the first header click lands here, whatever column was clicked. It sorts by
        // FieldName (and by DataType outside select mode) and raises all three counters from 0 to
        // 1.
        if (CountClickHeaderColumnFields == 0)
        {
            var e1 = FieldFilter.AsEnumerable();
            if (IsSelectTable)
            {
                e1 = FieldFilter.OrderBy(o => o.FieldName).ToList();
            }
            else
            {
                e1 = FieldFilter.OrderBy(p => p.FieldName).ThenBy(n => n.DataType).ToList();
            }
                
            _bindingSource.DataSource = e1;

            // Indexes columns 0 to 2 directly, so the grid must have at least three columns,
            // hidden ones included.
            for (var i = 0; i < 3; i++)
            {
                ListOrderby[i]++;
                dataGridView.Columns[i].HeaderCell.SortGlyphDirection = SortOrder.Descending;
            }
        }
        else
        {
            // Only the clicked column's counter advances; the others keep their state and serve as
            // tie-breakers below.
            ListOrderby[e.ColumnIndex]++;

            // Column 0 clicked: its counter picks FieldName ascending (1) or descending (2), and
            // column 1's counter adds DataType as the secondary key. At 3 the name key is cleared:
            // rows sort by DataType alone, or go back to OriginalData when column 1 is cleared
            // too.
            if (e.ColumnIndex == 0)
            {
                if (ListOrderby[0] == 1 && ListOrderby[1] == 1)
                {
                    list = FieldFilter.OrderBy(r => r.FieldName)
                        .ThenBy(n => n.DataType)
                        .ToList();
                    _bindingSource.DataSource = list;
                    dataGridView.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    dataGridView.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    dataGridView.Columns[2].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                }

                else if (ListOrderby[0] == 1 && ListOrderby[1] == 2)
                {
                    list = FieldFilter.OrderBy(s => s.FieldName)
                        .ThenByDescending(n => n.DataType)
                        .ToList();
                    _bindingSource.DataSource = list;
                    dataGridView.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    dataGridView.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    dataGridView.Columns[2].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                }

                else if (ListOrderby[0] == 1 && (ListOrderby[1] == 3 || ListOrderby[1] == 0))
                {
                    list = FieldFilter.OrderBy(t => t.FieldName)
                        .ToList();
                    _bindingSource.DataSource = list;
                    dataGridView.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    dataGridView.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.None;
                    dataGridView.Columns[2].HeaderCell.SortGlyphDirection = SortOrder.None;
                }

                else if (ListOrderby[0] == 2 && ListOrderby[1] == 1)
                {
                    list = FieldFilter.OrderByDescending(x => x.FieldName)
                        .ThenBy(n => n.DataType).ToList();
                    _bindingSource.DataSource = list;
                    dataGridView.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    dataGridView.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    dataGridView.Columns[2].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                }

                else if (ListOrderby[0] == 2 && ListOrderby[1] == 2)
                {
                    list = FieldFilter.OrderByDescending(y => y.FieldName)
                        .ThenByDescending(n => n.DataType)
                        .ToList();
                    _bindingSource.DataSource = list;
                    dataGridView.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    dataGridView.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    dataGridView.Columns[2].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                }

                else if (ListOrderby[0] == 2 && (ListOrderby[1] == 3 || ListOrderby[1] == 0))
                {
                    list = FieldFilter.OrderByDescending(@as => @as.FieldName)
                        .ToList();
                    _bindingSource.DataSource = list;
                    dataGridView.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    dataGridView.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.None;
                    dataGridView.Columns[2].HeaderCell.SortGlyphDirection = SortOrder.None;
                }

                else if (ListOrderby[0] == 3 && ListOrderby[1] == 1)
                {
                    // Column 0's counter wraps to 0 here and in the next two branches, so its next
                    // click starts again at ascending.
                    ListOrderby[0] = 0;
                    list = FieldFilter.OrderBy(bg => bg.DataType)
                        .ToList();
                    _bindingSource.DataSource = list;
                    dataGridView.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.None;
                    dataGridView.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    dataGridView.Columns[2].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                }

                else if (ListOrderby[0] == 3 && ListOrderby[1] == 2)
                {
                    ListOrderby[0] = 0;
                    list = FieldFilter.OrderByDescending(by => by.DataType)
                        .ToList();
                    _bindingSource.DataSource = list;
                    dataGridView.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.None;
                    dataGridView.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    dataGridView.Columns[2].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                }

                else if (ListOrderby[0] == 3 && (ListOrderby[1] == 3 || ListOrderby[1] == 0))
                {
                    ListOrderby[0] = 0;
                    _bindingSource.DataSource = OriginalData;
                    dataGridView.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.None;
                    dataGridView.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.None;
                    dataGridView.Columns[2].HeaderCell.SortGlyphDirection = SortOrder.None;
                }
            }

            else if (e.ColumnIndex == 1)
            {
                // Column 1 clicked: DataType ascending or descending, with column 0's counter
                // adding FieldName as the secondary key. At 3 the type key is cleared, and rows
                // fall back to column 0's name order, or to OriginalData.
                if (ListOrderby[1] == 1 && ListOrderby[0] == 1)
                {
                    list = FieldFilter.OrderBy(cb => cb.DataType)
                        .ThenBy(n => n.FieldName)
                        .ToList();
                    _bindingSource.DataSource = list;
                    dataGridView.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    dataGridView.Columns[2].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    dataGridView.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                }

                else if (ListOrderby[1] == 1 && ListOrderby[0] == 2)
                {
                    list = FieldFilter.OrderBy(ct => ct.DataType)
                        .ThenByDescending(n => n.FieldName)
                        .ToList();
                    _bindingSource.DataSource = list;
                    dataGridView.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    dataGridView.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    dataGridView.Columns[2].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                }

                else if (ListOrderby[1] == 1 && (ListOrderby[0] == 3 || ListOrderby[0] == 0))
                {
                    list = FieldFilter.OrderBy(cx => cx.DataType)
                        .ToList();
                    _bindingSource.DataSource = list;
                    dataGridView.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    dataGridView.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.None;
                    dataGridView.Columns[2].HeaderCell.SortGlyphDirection = SortOrder.None;
                }

                else if (ListOrderby[1] == 2 && ListOrderby[0] == 1)
                {
                    list = FieldFilter.OrderByDescending(cy => cy.DataType)
                        .ThenBy(n => n.FieldName)
                        .ToList();
                    _bindingSource.DataSource = list;
                    dataGridView.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    dataGridView.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    dataGridView.Columns[2].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                }

                else if (ListOrderby[1] == 2 && ListOrderby[0] == 2)
                {
                    list = FieldFilter.OrderByDescending(@do => @do.DataType)
                        .ThenByDescending(n => n.FieldName)
                        .ToList();
                    _bindingSource.DataSource = list;
                    dataGridView.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    dataGridView.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    dataGridView.Columns[2].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                }

                else if (ListOrderby[1] == 2 && (ListOrderby[0] == 3 || ListOrderby[0] == 0))
                {
                    list = FieldFilter.OrderByDescending(dt => dt.DataType)
                        .ToList();
                    _bindingSource.DataSource = list;
                    dataGridView.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    dataGridView.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.None;
                    dataGridView.Columns[2].HeaderCell.SortGlyphDirection = SortOrder.None;
                }

                else if (ListOrderby[1] == 3 && ListOrderby[0] == 1)
                {
                    // Column 1's counter wraps to 0 in this and the next two branches.
                    ListOrderby[1] = 0;
                    list = FieldFilter.OrderBy(es => es.FieldName)
                        .ToList();
                    _bindingSource.DataSource = list;
                    dataGridView.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.None;
                    dataGridView.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    dataGridView.Columns[2].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                }

                else if (ListOrderby[1] == 3 && ListOrderby[0] == 2)
                {
                    ListOrderby[1] = 0;
                    list = FieldFilter.OrderByDescending(ex => ex.FieldName)
                        .ToList();
                    _bindingSource.DataSource = list;
                    dataGridView.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.None;
                    dataGridView.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    dataGridView.Columns[2].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                }

                else if (ListOrderby[1] == 3 && (ListOrderby[0] == 3 || ListOrderby[0] == 0))
                {
                    ListOrderby[1] = 0;
                    _bindingSource.DataSource = OriginalData;
                    dataGridView.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.None;
                    dataGridView.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.None;
                    dataGridView.Columns[2].HeaderCell.SortGlyphDirection = SortOrder.None;
                }
            }

            else if (e.ColumnIndex == 2)
            {
                // Column 2 clicked: the same cycle on Format, with column 0's counter as the
                // secondary key; column 1's counter plays no part here.
                if (ListOrderby[2] == 1 && ListOrderby[0] == 1)
                {
                    list = FieldFilter.OrderBy(id => id.Format)
                        .ThenBy(n => n.FieldName)
                        .ToList();
                    _bindingSource.DataSource = list;
                    dataGridView.Columns[2].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    dataGridView.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    dataGridView.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                }

                else if (ListOrderby[2] == 1 && ListOrderby[0] == 2)
                {
                    list = FieldFilter.OrderBy(@if => @if.Format)
                        .ThenByDescending(n => n.FieldName)
                        .ToList();
                    _bindingSource.DataSource = list;
                    dataGridView.Columns[2].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    dataGridView.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    dataGridView.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                }

                else if (ListOrderby[2] == 1 && (ListOrderby[0] == 3 || ListOrderby[0] == 0))
                {
                    list = FieldFilter.OrderBy(@in => @in.Format)
                        .ToList();
                    _bindingSource.DataSource = list;
                    dataGridView.Columns[2].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    dataGridView.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.None;
                    dataGridView.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.None;
                }

                else if (ListOrderby[2] == 2 && ListOrderby[0] == 1)
                {
                    list = FieldFilter.OrderByDescending(@is => @is.Format)
                        .ThenBy(n => n.FieldName)
                        .ToList();
                    _bindingSource.DataSource = list;
                    dataGridView.Columns[2].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    dataGridView.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    dataGridView.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                }

                else if (ListOrderby[2] == 2 && ListOrderby[0] == 2)
                {
                    list = FieldFilter.OrderByDescending(lp => lp.Format)
                        .ThenByDescending(n => n.FieldName)
                        .ToList();
                    _bindingSource.DataSource = list;
                    dataGridView.Columns[2].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    dataGridView.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    dataGridView.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                }

                else if (ListOrderby[2] == 2 && (ListOrderby[0] == 3 || ListOrderby[0] == 0))
                {
                    list = FieldFilter.OrderByDescending(on => on.Format)
                        .ToList();
                    _bindingSource.DataSource = list;
                    dataGridView.Columns[2].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    dataGridView.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.None;
                    dataGridView.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.None;
                }

                else if (ListOrderby[2] == 3 && ListOrderby[0] == 1)
                {
                    // Column 2's counter wraps to 0 in this and the next two branches, falling
                    // back to column 0's name order or to OriginalData.
                    ListOrderby[2] = 0;
                    list = FieldFilter.OrderBy(or => or.FieldName)
                        .ToList();
                    _bindingSource.DataSource = list;
                    dataGridView.Columns[2].HeaderCell.SortGlyphDirection = SortOrder.None;
                    dataGridView.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    dataGridView.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                }

                else if (ListOrderby[2] == 3 && ListOrderby[0] == 2)
                {
                    ListOrderby[2] = 0;
                    list = FieldFilter.OrderByDescending(sb => sb.FieldName)
                        .ToList();
                    _bindingSource.DataSource = list;
                    dataGridView.Columns[2].HeaderCell.SortGlyphDirection = SortOrder.None;
                    dataGridView.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    dataGridView.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                }

                else if (ListOrderby[2] == 3 && (ListOrderby[0] == 3 || ListOrderby[0] == 0))
                {
                    ListOrderby[2] = 0;
                    _bindingSource.DataSource = OriginalData;
                    dataGridView.Columns[2].HeaderCell.SortGlyphDirection = SortOrder.None;
                    dataGridView.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.None;
                    dataGridView.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.None;
                }
            }
        }

        // Selection is cleared after every header click, so SelectedItems is empty until the user
        // picks rows again.
        dataGridView.ClearSelection();

        // Labels and visibility are set again after the rebind, using the same per-mode layout as
        // DataBindingComplete.
        if (IsSelectTable)
        {
            dataGridView.Columns[0].HeaderText = Languages.Common_AppendForm_Header;
            dataGridView.Columns[1].Visible = false;
            dataGridView.Columns[2].Visible = false;

            if (dataGridView.Columns.Count > 0)
            {
                int firstWidth = dataGridView.Columns[0].Width;
                dataGridView.Columns[0].Width = firstWidth;
            }
        }
        else
        {
            dataGridView.Columns[0].HeaderText = Languages.Common_FieldName;
            dataGridView.Columns[1].HeaderText = Languages.Common_DataType;
            dataGridView.Columns[2].HeaderText = Languages.Common_Format;
            dataGridView.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridView.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;

            if (dataGridView.Columns.Count > 0)
            {
                int firstWidth = dataGridView.Columns[0].Width;
                int secondWidth = dataGridView.Columns[1].Width;
                int thirdWidth = dataGridView.Columns[2].Width;
                dataGridView.Columns[0].Width = firstWidth;
                dataGridView.Columns[1].Width = secondWidth;
                dataGridView.Columns[2].Width = thirdWidth;
            }
        }

        // Counted after sorting, so the first-click branch runs only once for the life of the
        // control.
        CountClickHeaderColumnFields++;
    }

    /// <summary>
    /// Handles the search box TextChanged by passing ApplyFilter to the shared debouncer, with the
    /// values 300 and 10, instead of calling it directly; ApplyFilter's Invoke brings the work back
    /// to the text box's thread.
    /// </summary>
    private void Debounce(object sender, EventArgs e)
    {
        _debouncer?.Debounce(() =>
        {
            ApplyFilter();
        }, 300, 10);
    }
}

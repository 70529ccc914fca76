/*
 * A paged grid control that shows table rows in virtual mode, fetching cell values on demand from
 * `_dataTable`, and offers context menus to copy, filter, sort, colour, freeze, maintain and hide
 * columns. The constructor stores the table path, hidden columns, source info and initial
 * condition in `_params` and builds the menus. The Load handler then wires the grid events and
 * runs the first `LoadData` while holding a semaphore. `DoFilter` turns a plain search term into a
 * FIND expression, resets paging to page one and reloads, taking sort-icon space off the sorted
 * columns beforehand and adding it back afterwards. `ValidateFilterCondition` checks a condition
 * by appending a temporary computed schema to the table and asking the script service to validate
 * it.
 */
using System.Data;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Impl;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Utils;
using static GarbeRa.UI.Utils.AppConstant;
using CommandType = GarbeRa.Services.Constants.CommandType;

namespace GarbeRa.UI.TalraRen.CustomControl
{
  public partial class MIVENORTableView : UserControl
  {
    public Condition SetCondition { get; set; }
    /// <summary>
    /// When true, `DoFilter` only records the condition in the filter history and returns without
    /// rebuilding the condition or reloading.
    /// </summary>
    public bool IsEmptyTable { get; set; }
    /// <summary>
    /// `DoFilter` sets this to true at its start, before its early return for empty tables.
    /// </summary>
    public bool IsFilterDataTable { get; set; }
    /// <summary>
    /// Screen position of the top-left corner of the cell last pressed, set by
    /// `DataGridView_CellMouseDown`.
    /// </summary>
    private Point location;
    private long _totalItem = 0;
    private long _totalItemOrigin = 0;
    /// <summary>
    /// One-based page number; `DoFilter` and `ResertFilter` both reset it to 1.
    /// </summary>
    private int _currentPage = 1;
    private int _clickedHeaderColumnIndex = 0;
    private string _pathTable;
    private bool _ignoreSizeChangedEvent = false;
    private GarbeRa.Services.Database.Models.Table _paramsTable;
    private DataTable _dataTable;
    /// <summary>
    /// Request used to load rows. `Start`/`End` hold a one-page window of
    /// `AppSettingUtils.SizePage` rows, beginning at row 0. `Sorts` maps a column key to a
    /// direction flag, and `DoFilter` walks its keys by position alongside `_listSort`.
    /// </summary>
    private readonly TableReqModel _params = new TableReqModel()
    {
      Start = 0,
      End = AppSettingUtils.SizePage,
      IsSaveLog = true,
      Sorts = new Dictionary<string, bool>()
    };
    private readonly TableReqModel _paramsColumns = new TableReqModel();
    private int _scrollValue;
    private const int TOTAL_ITEM_ORIGIN = 1000000;
    private Dictionary<int, int> _columnWidthsHidden = new Dictionary<int, int>();
    private List<int> _ignoreSizeChangeColumns = new List<int>();
    /// <summary>
    /// The constructor stores the caller's list itself rather than a copy, so changes made through
    /// either reference are seen by both.
    /// </summary>
    public List<int> _columnsHidden = new List<int>();
    /// <summary>
    /// Width of each grid column by name, captured in `DoFilter` just before the reload.
    /// </summary>
    private Dictionary<string, int> columnsWidthBeforeFilter = new Dictionary<string, int>();
    private readonly Services.IEventBusService _eventBusService = Services.Core.ServiceProvider.GetService<Services.IEventBusService>();
    private readonly Services.ITableService _tableService = Services.Core.ServiceProvider.GetService<Services.ITableService>();
    /// <summary>
    /// Fill colours as HTML colour strings. They are keyed by the record id found in grid column 0
    /// of a row, plus the column index, so a colour follows the record rather than the row
    /// position.
    /// </summary>
    private Dictionary<(long rowIndex, int columnIndex), string> _cellColors = new Dictionary<(long, int), string>();
    /// <summary>
    /// Grid column indexes of the sorted columns; entry i belongs to the i-th key of
    /// `_params.Sorts`, so the two must stay in the same order and length.
    /// </summary>
    private readonly List<int> _listSort = new List<int>();
    private List<int> _listAutoSizeColumn = new List<int>();
    private GarbeRa.Services.Models.API.TableSourceInfo _tableSourceInfo = new GarbeRa.Services.Models.API.TableSourceInfo();
    private readonly ContextMenuStrip _contextMenuAllColSelecting = new ContextMenuStrip();
    private readonly ContextMenuStrip _contextMenuCellSelecting = new ContextMenuStrip();
    private readonly ContextMenuStrip _contextMenuRecordSelecting = new ContextMenuStrip();
    private readonly ContextMenuStrip _contextMenuColSelecting = new ContextMenuStrip();
    private readonly ContextMenuStrip _contextMenuFiltering = new ContextMenuStrip();
    private CellSelectedFreezee _cellSelectedFreezee = new CellSelectedFreezee();
    /// <summary>
    /// A value of -1 means no anchor; `ClearSelection` puts both this field and
    /// `_firstColumnRowAnchor` back to -1.
    /// </summary>
    private int previousColumnIndex = -1;
    private int _firstColumnRowAnchor = -1;
    private System.Windows.Forms.Timer debounceTimer;
    private const int Interval = 1000;
    private int _totalPage;
    private const int COLUMN_WIDTH_HIDDEN = 5;
    private System.ComponentModel.IContainer components;
    private DataGridView dataGridView;
    private Label lblAverage;
    private Label lblCount;
    private Label lblSum;
    private PictureBox pbPaginationFirst;
    private PictureBox pbPaginationPre;
    private PictureBox pbPaginationNext;
    private PictureBox pbPaginationLast;
    private Panel panel1;
    private FlowLayoutPanel panelStatus;
    private Panel panelMain;
    private TableLayoutPanel tableLayoutPanel1;
    private FlowLayoutPanel flowLayoutPanel1;
    private TextBox txtIndexPageCurrent;
    private Label lblTotalPage;
    private Panel pnPaginationTable;
    private Label lblPaginationTable;
    private Button btnCalculate;
    /// <summary>
    /// A null condition becomes an empty string, which means no filter. Menu items that change the
    /// table (new field, maintain, freeze, colour) are disabled when the source is a reference
    /// table.
    /// </summary>
    public MIVENORTableView(string path, List<int> columnsHidden, TableSourceInfo tableSourceInfo, string? condition = null, bool needSaveLog = true)
    {
      InitializeComponent();
      _params.PathTable = path;
      _params.FilterCondition = condition ?? string.Empty;
      _params.IsSaveLog = needSaveLog;
      _columnsHidden = columnsHidden;
      this._pathTable = path;
      this._tableSourceInfo = tableSourceInfo;
      bool isReferenceTable = tableSourceInfo.IsReferenceTable;
      this._contextMenuAllColSelecting.Items.Add(Properties.Languages.Common_Copy, (System.Drawing.Image)null, new EventHandler(this.HandleCopie));
      this._contextMenuAllColSelecting.Items.Add(Properties.Languages.Common_AddNewField, (System.Drawing.Image)null, new EventHandler(this.HandleDefineField)).Enabled = !isReferenceTable;
      this._contextMenuAllColSelecting.Items.Add(Properties.Languages.Common_OrderAscending, (System.Drawing.Image)null, new EventHandler(this.HandleSort));
      this._contextMenuAllColSelecting.Items.Add(Properties.Languages.Common_OrderDescensing, (System.Drawing.Image)null, new EventHandler(this.HandleSort));
      this._contextMenuAllColSelecting.Items.Add(Properties.Languages.ToolTip_MainTainTable, (System.Drawing.Image)Properties.Resources.icon_maintaintable, new EventHandler(this.ItemMainTainContextMenuStripClick)).Enabled = !isReferenceTable;
      this._contextMenuAllColSelecting.Items.Add(Properties.Languages.Common_HideColumn, (System.Drawing.Image)null, new EventHandler(this.HandleHideColumns));
      this._contextMenuAllColSelecting.Items.Add(Properties.Languages.Common_UnHideColumn, (System.Drawing.Image)null, new EventHandler(this.HandleHideColumns));
      this._contextMenuCellSelecting.Items.Add(Properties.Languages.Common_Copy, (System.Drawing.Image)null, new EventHandler(this.HandleCopie));
      this._contextMenuCellSelecting.Items.Add(Properties.Languages.Common_Filter, (System.Drawing.Image)null, (sender, e) => HandleFilter(sender, e));
      this._contextMenuCellSelecting.Items.Add(Properties.Languages.FreezeMenuTooltipTopColumn, (System.Drawing.Image)Properties.Resources.icon_freezeMenuTopColumn, async (sender, e) => await this.HandleTableViewFreeze(sender, e)).Enabled = !isReferenceTable;
      this._contextMenuCellSelecting.Items.Add(Properties.Languages.Common_Fill_Color, (System.Drawing.Image)null, new EventHandler(this.HandleColor)).Enabled = !isReferenceTable;
      this._contextMenuCellSelecting.Items.Add(Properties.Languages.Common_Reset_Color, (System.Drawing.Image)null, new EventHandler(this.ResetColor)).Enabled = !isReferenceTable;
      this._contextMenuCellSelecting.Items.Add(Properties.Languages.ToolTip_MainTainTable, (System.Drawing.Image)Properties.Resources.icon_maintaintable, new EventHandler(this.ItemMainTainContextMenuStripClick)).Enabled = !isReferenceTable;
      this._contextMenuRecordSelecting.Items.Add(Properties.Languages.Common_Copy, (System.Drawing.Image)null, new EventHandler(this.HandleCopie));
      this._contextMenuRecordSelecting.Items.Add(Properties.Languages.Common_Filter);
      this._contextMenuRecordSelecting.Items.Add(Properties.Languages.ToolTip_MainTainTable, (System.Drawing.Image)Properties.Resources.icon_maintaintable, new EventHandler(this.ItemMainTainContextMenuStripClick)).Enabled = !isReferenceTable;
      this._contextMenuColSelecting.Items.Add(Properties.Languages.Common_Copy, (System.Drawing.Image)null, new EventHandler(this.HandleCopie));
      this._contextMenuColSelecting.Items.Add(Properties.Languages.Common_Filter);
      this._contextMenuColSelecting.Items.Add(Properties.Languages.ToolTip_MainTainTable, (System.Drawing.Image)Properties.Resources.icon_maintaintable, new EventHandler(this.ItemMainTainContextMenuStripClick)).Enabled = !isReferenceTable;
      // The timer is created with a 1000 ms interval and its Tick handler is attached, but it is
      // not started here.
      debounceTimer = new System.Windows.Forms.Timer { Interval = MIVENORTableView.Interval };
      debounceTimer.Tick += new EventHandler(DebounceTimer_Tick);
      txtIndexPageCurrent.KeyPress += TxtIndexPageCurrent_KeyPress;
      txtIndexPageCurrent.TextChanged += TxtIndexPageCurrent_TextChanged;
    }
    /// <summary>
    /// A null or empty path is ignored, keeping the previous one; otherwise `_params.PathTable` and
    /// `_pathTable` are updated together so they stay equal.
    /// </summary>
    public void SetPathTable(string path)
    {
      if (string.IsNullOrEmpty(path))
      {
        return;
      }
      _params.PathTable = path;
      _pathTable = path;
    }
    /// <summary>
    /// Besides clearing the grid selection, this marks the next load as a first load and drops the
    /// selection anchors, so the next selection starts fresh.
    /// </summary>
    public void ClearSelection()
    {
      dataGridView.ClearSelection();
      _isFirstLoad = true;
      previousColumnIndex = -1;
      _firstColumnRowAnchor = -1;
    }

    /// <summary>
    /// This method get all SelectedColumns
    /// </summary>
    /// <returns>Return list SelectedColumns</returns>
    public List<int> GetSelectedColumns()
    {
      List<int> selectedColumns = new List<int>();
      foreach (DataGridViewColumn col in dataGridView.SelectedColumns)
      {
        selectedColumns.Add(col.Index);
      }
      // The indexes are returned in the reverse of the order in which `SelectedColumns` enumerates
      // them.
      selectedColumns.Reverse();
      return selectedColumns;
    }

    /// <summary>
    /// This method set filter condition to load data
    /// </summary>
    /// <param name="filterCondition">Set filter condition</param>
    /// <param name="IsClear"></param>
    public async Task DoFilter(string filterCondition, bool IsClear = false)
    {
      IsFilterDataTable = true;
      // For an empty table only the history entry is saved, keyed by `_params.Table.Id` with an
      // empty third argument; no reload happens.
      if (IsEmptyTable)
      {
        await _tableService.SetFilterHistories(_params.Table.Id, filterCondition, "");
        return;
      }
      List<string> selectedColumns = new List<string>();
      foreach (DataGridViewColumn col in dataGridView.SelectedColumns)
      {
        // Header text is trimmed and bracketed, e.g. a header "Price " becomes "[Price]".
        selectedColumns.Add(@"[" + col.HeaderText.Trim() + @"]");
      }
      const string pattern = @"[=<>!]+"; // Matches any of these operators
      // The input is treated as a plain search term only when it is non-empty, contains none of =
      // < > !, and does not end with ")". For example, "abc" with columns Name and City selected
      // becomes "FIND( abc, 0, 0, [Name] + [City] )", since `{0}` interpolates the literal 0.
      // "Price > 5" or "LEN(x)" pass through unchanged.
      if (!Regex.IsMatch(filterCondition, pattern) && !string.IsNullOrEmpty(filterCondition) && !filterCondition.EndsWith(")"))
      {
        if (selectedColumns.Count > 0)
        {
          string selectedColumnsParamSearchReplace = string.Empty;
          for (int i = 0; i < selectedColumns.Count; i++)
          {
            if (!string.IsNullOrEmpty(selectedColumnsParamSearchReplace))
            {
              selectedColumnsParamSearchReplace += " + ";
            }
            selectedColumnsParamSearchReplace += selectedColumns[i].ToString();
          }
          _params.FilterCondition = $"FIND( {filterCondition}, {0}, {0}, {selectedColumnsParamSearchReplace} )";
        }
        else
        {
          _params.FilterCondition = $"FIND( {filterCondition}, {0}, {0} )";
        }

      }
      else
      {
        _params.FilterCondition = filterCondition;
      }
      // Sort icons are removed before the reload, and each sorted column is narrowed by the icon
      // space: 30 scaled pixels for a single sort, 15 for several. The width handler is detached
      // meanwhile so these adjustments are not treated as user resizing.
      if (_params.Sorts != null && _params.Sorts.Count > 0)
      {
        dataGridView.ColumnWidthChanged -= DataGridView_ColumnWidthChanged;
        int i = 0;
        foreach (var item in _params.Sorts.Keys)
        {
          if (dataGridView.Controls[@"sort" + item] != null)
          {
            dataGridView.Controls.RemoveByKey(@"sort" + item);
            dataGridView.Columns[_listSort[i]].Width = (dataGridView.Columns[_listSort[i]].Width) - (_params.Sorts.Count == 1 ? FunctionUtils.GetPixel(30, this) : FunctionUtils.GetPixel(15, this));
          }
          i++;
        }
        dataGridView.ColumnWidthChanged += DataGridView_ColumnWidthChanged;
      }
      // Sorts are cleared only after their icons and widths were undone above, so the restore
      // block below is skipped.
      if (IsClear)
      {
        _params.Sorts = new Dictionary<string, bool>();
      }
      // Any filter change returns to the first page.
      _params.Start = 0;
      _params.End = AppSettingUtils.SizePage;
      _currentPage = 1;
      for (int i = 0; i < dataGridView.Columns.Count; i++)
      {
        columnsWidthBeforeFilter[dataGridView.Columns[i].Name] = dataGridView.Columns[i].Width;
      }
      // `LoadData` runs through `Invoke` on the UI thread and is awaited before the widths and
      // icons are restored.
      await (Task)this.Invoke(new Func<Task>(async () => await this.LoadData()));
      // This mirrors the removal step: each sorted column gets its icon width back. The icon is
      // redrawn with the key's position in `Sorts` and a flag that is true when more than one sort
      // is active.
      if (_params.Sorts != null && _params.Sorts.Count > 0)
      {
        dataGridView.ColumnWidthChanged -= DataGridView_ColumnWidthChanged;
        int i = 0;
        foreach (var item in _params.Sorts)
        {
          dataGridView.Columns[_listSort[i]].Width = (dataGridView.Columns[_listSort[i]].Width) + (_params.Sorts.Count == 1 ? FunctionUtils.GetPixel(30, this) : FunctionUtils.GetPixel(15, this));
          var indexList = _listSort[i];
          var indexSort = Array.IndexOf(_params.Sorts.Keys.ToArray(), item.Key);
          DrawSortIcon(indexList, indexSort, !(_params.Sorts.Count == 1), item.Value);
          i++;
        }
        dataGridView.ColumnWidthChanged += DataGridView_ColumnWidthChanged;
      }
    }
    /// <summary>
    /// Only resets the paging window and condition; nothing is reloaded here.
    /// </summary>
    public void ResertFilter()
    {
      _params.Start = 0;
      _currentPage = 1;
      _params.End = AppSettingUtils.SizePage;
      _params.FilterCondition = string.Empty;
    }
    public async Task<bool> ValidateFilterCondition(string pathTable, string filterCondition)
    {
      // Stays -1 if the table lookup fails, which affects the schema-count comparison in the catch
      // block.
      int countSchemas = -1;
      try
      {
        Services.ITableService tableService = Services.Core.ServiceProvider.GetService<Services.ITableService>();
        // The lookup path is made relative by removing the "04_table" folder beside the last
        // project path plus a backslash. A null result raises error 020020-024 naming the file.
        string tableSourcePath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
        var table = await tableService.GetTableInfoByPath(pathTable.Replace(tableSourcePath + "\\", ""), true, true) ?? throw new ServiceException(new MIVENORResError()
        {
          Detail = "020020-024",
          ErrorParam = new() { Path.GetFileName(pathTable) }
        });
        countSchemas = table.Schemas.Count;
        Services.IScriptService scriptService = Services.Core.ServiceProvider.GetService<Services.IScriptService>();
        // A temporary computed schema carries the condition as its `DefaultValue` at index =
        // current schema count, flagged `ValidateForFilter`. It is added to the fetched table's
        // schema list so the formula validator sees it as one more field.
        Services.Database.Models.Schema schema = new()
        {
          ScriptName = "define_field_validate",
          SqlName = "define_field_validate",
          DecimalPointDigits = 0,
          DisplayName = "define_field_validate",
          IfStmt = "",
          IsComputed = true,
          Index = table.Schemas.Count(),
          DefaultValue = filterCondition,
          ValidateForFilter = true
        };
        table?.Schemas.Add(schema);
        table.FileFullPath = pathTable;
        ReqValidateFormula reqFormula = new()
        {
          Table = table,
          Schema = schema,
          IsCondition = true
        };

        await scriptService.ValidateFormula(reqFormula);
        return true;
      }
      catch (ServiceException ex)
      {
        // Validation-type errors open the validation form. Errors other than the three listed
        // codes are shown as a syntax error quoting the condition, and the listed codes show their
        // own message only. The parent form's loading indicator is hidden in every case.
        if (ex.IsForValidate())
        {
          ex.ShowFormValidate();
        }
        else if ((ex.ErrorCode != "020020-072" && ex.ErrorCode != "020020-024" && ex.ErrorCode != "Unable_open_table"))
        {
          MessageUtil.ShowErrorMessage(@$"[{filterCondition}] {Properties.Languages.Common_SyntaxError} ""{ex.GetMessage()}""");
        }
        else
        {
          MessageUtil.ShowErrorMessage(ex.GetMessage());
        }
        this.ParentForm.HideLoading();
        // When the table is gone (020020-024), or on 020020-054 while the table's schema count
        // differs from the grid's column count, the tab is stale. A missing file is announced to
        // the tree view as a deleted table; otherwise a close-tab event is posted for it.
        if (ex.ErrorCode == "020020-024" || (ex.ErrorCode == "020020-054" && countSchemas != GetCountColumn()))
        {
          if (!File.Exists(pathTable))
          {
            _eventBusService.PostEvent(new GarbeRa.Services.Models.API.BaseDirectoryExecResModel()
            {
              IsDir = false,
              CommandType = CommandType.DeleteData,
              ObjectType = ObjectType.TABLE,
              ParsedModel = new ParsedModel()
              {
                Command = "DELETE TABLE",
              },
              FileNames = new List<string>() { pathTable },
            }, "UpdateUITreeView");
          }
          else
          {
            _eventBusService.PostEvent(new ModelCloseTab()
            {
              FileFullPath = pathTable,
            }, "TriggerCloseTab");
          }
        }
        return false;
      }
      catch
      {
        // Any other exception yields a generic syntax-error message quoting the condition, and the
        // method returns false.
        MessageUtil.ShowErrorMessage(@"[" + filterCondition + @"]  " + Properties.Languages.Common_SyntaxError);
      }
      return false;
    }
    #region Handle event

    /// <summary>
    /// This method get count columns
    /// </summary>
    public int GetCountColumn()
    {
      // One less than the grid's column count; `ValidateFilterCondition` compares this with the
      // table's schema count.
      return dataGridView.Columns.Count - 1;
    }

    #endregion


    protected override void OnParentChanged(EventArgs e)
    {
      base.OnParentChanged(e);
      // A null parent means the control was removed, so it unregisters from
      // `EventBusService.Instance` and stops receiving events.
      if (Parent == null)
      {
        EventBusService.Instance.Unregister(this);
      }
    }
    private void HandleFilter(object obj, EventArgs e)
    {
      var selectedCells = dataGridView.SelectedCells.Cast<DataGridViewCell>().ToList();
      // Filtering runs only when more than one cell is selected, at least one lies in a different
      // column from the first selected cell, and at least one lies in a different row. Cells (0,0)
      // and (1,1) qualify; two cells in one column do nothing.
      if (selectedCells.Count > 1 && selectedCells.Any(x => x.ColumnIndex != selectedCells[0].ColumnIndex && selectedCells.Any(a => a.RowIndex != selectedCells[0].RowIndex)))
      {
        HandleMenuContext(obj, e, TypeCondition.OrEqual, TypeColumn.Random, "AND", TypeFiltering.replace, string.Empty);
      }
    }
    private async void MIVENORTableView_Load(object sender, EventArgs e)
    {
      // The semaphore is held across handler wiring and the whole first load, and released once
      // `LoadData` completes.
      await semaphore.WaitAsync();
      dataGridView.SetDoubleBuffer(true);
      dataGridView.CellValueNeeded += this.DataGridView_CellValueNeeded;
      dataGridView.CellMouseDown += this.DataGridView_CellMouseDown;
      dataGridView.ColumnAdded += this.DataGridViewName_ColumnAdded;

      await (Task)this.Invoke(new Func<Task>(async () => await this.LoadData()));
      semaphore.Release();
    }

    private void DataGridView_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
    {
      DataGridView dgv = sender as DataGridView;
      // For row or column header clicks the index is -1, and the stored location then comes from
      // that header rectangle.
      Rectangle r = dgv.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
      this.location = dgv.RectangleToScreen(r).Location;
    }

    private void DataGridViewName_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
    {
      // Each column gets a FillWeight of 10 instead of the default 100. Because the grid caps the
      // sum of fill weights at 65535, this lets many more columns be added.
      e.Column.FillWeight = 10;
    }

    private void InitDataTable()
    {
      // Column headers pass through two name conversions. `RowCount` is set to the number of
      // loaded rows, since in virtual mode the grid only knows the count and asks for values.
      // Every column is made NotSortable, so a header click never reorders rows locally.
      dataGridView.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
      foreach (DataColumn column in _dataTable.Columns)
      {
        var header = ConvertMultiLanguageFieldName(column.ColumnName);
        header = ConvertMultiLanguageFieldNameBefore(header);
        dataGridView.Columns.Add(header, header);
      }
      dataGridView.RowCount = _dataTable.Rows.Count;
      foreach (DataGridViewColumn column in dataGridView.Columns)
      {
        column.SortMode = DataGridViewColumnSortMode.NotSortable;
      }
    }
    private void DataGridView_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
    {
      // Row and column indexes map straight onto `_dataTable`, so grid columns must stay in the
      // same order and number as the DataTable's columns.
      e.Value = _dataTable.Rows[e.RowIndex][e.ColumnIndex];
    }
    private bool _isFirstLoad = true;
    private void DataGridView_CellFormatting(object? sender, DataGridViewCellFormattingEventArgs e)
    {
      if (e.RowIndex < 0)
      {
        return;
      }
      // Column 0 holds the record id used as the colour key; header rows (index below 0) were
      // excluded above.
      var recordId = Convert.ToInt64(this.dataGridView.Rows[e.RowIndex].Cells[0].Value);
      if (_cellColors.ContainsKey((recordId, e.ColumnIndex)))
      {
        var background = ColorTranslator.FromHtml(_cellColors[(recordId, e.ColumnIndex)]);
        e.CellStyle.BackColor = background;

        // Check contrast between background color and font color.
        double brightness = (0.299 * background.R + 0.587 * background.G + 0.114 * background.B) / 255;

        // Set font color based on brightness
        e.CellStyle.ForeColor = brightness < 0.5 ? Color.White : Color.Black;
      }
      // Set ToolTip for each cell
      if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
      {
        string cellValue = e.Value?.ToString() ?? string.Empty;

        // Long values are cut to their first 255 characters plus "...", so a 300-character value
        // shows a 258-character tooltip.
        if (cellValue.Length > 255)
        {
          cellValue = cellValue.Substring(0, 255) + "...";
        }
        dataGridView[e.ColumnIndex, e.RowIndex].ToolTipText = cellValue;
      }
    }
  }
}

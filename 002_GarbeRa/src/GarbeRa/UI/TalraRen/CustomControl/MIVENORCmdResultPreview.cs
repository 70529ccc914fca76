/*
 * Shows the result of one analysis command as a read-only preview: a header block with load time,
 * table name and command, extra label rows, and a virtual-mode grid. The constructor stores the
 * result model in the single field that matches its exact type, and the Load handler checks those
 * fields in a fixed order. For the first one set, Load builds `_dataTable`, creates one grid
 * column per DataTable column and sets RowCount; from then on `DataGridView_CellValueNeeded`
 * serves every cell from `_dataTable`. Double-clicking a key or interval cell loads the source
 * table through `GetTableDataByTableName`, turns the clicked row into a filter and opens a new
 * preview tab through the service for that command. Clicking the command label reopens the
 * command's dialog from its logs, and a right-click menu freezes or unfreezes a column using state
 * kept in `_cellSelectedFreeze` and `_scrollValue`.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Forms;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Forms;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen.CustomControl;
using GarbeRa.UI.Utils;
using System.IO;
using static GarbeRa.UI.Properties.Languages;

namespace GarbeRa.UI.TalraRen.CustomControl
{
    public partial class MIVENORCmdResultPreview : UserControl
    {
        public static readonly Dictionary<string, ObjectType> _mappingObjectType = new Dictionary<string, ObjectType>
        {
            { "04_table", ObjectType.TABLE }
        };
        /// <summary>
        /// Each service is resolved from ServiceProvider when the field initializers run, which is
        /// before the constructor body, once per control instance. The log service feeds the
        /// command-label click, the table service loads source tables for drill-down, and the
        /// summary, statistic, duplicate, cross-total, histogram and stratify services convert
        /// results or open the drill-down tabs.
        /// </summary>
        private readonly ILogService _logService = ServiceProvider.GetService<ILogService>();
        private readonly ITableService _tableService = ServiceProvider.GetService<ITableService>();
        private readonly ISummaryService summaryService = ServiceProvider.GetService<ISummaryService>();
        private readonly IStatisticDataService _statisticDataService = ServiceProvider.GetService<IStatisticDataService>();
        private readonly IDuplicatesService _duplicateService = ServiceProvider.GetService<IDuplicatesService>();
        private readonly ICrossTotalService _crossTabTotalService = ServiceProvider.GetService<ICrossTotalService>();
        private readonly IHistogramService _histogramService = ServiceProvider.GetService<IHistogramService>();
        private readonly IStratifyService _stratifyService = ServiceProvider.GetService<IStratifyService>();

        /// <summary>
        /// Age layout returned by the statistic service. Its row index lists drive row styling in
        /// Load, the link cells in column 0, and the borderless rows chosen by IsTheSameCellValue.
        /// It stays null for every other result kind, and that null is how IsTheSameCellValue skips
        /// all of its checks outside the age layout.
        /// </summary>
        private DataTableAgeModel dataTableAgeModel;



        /// <summary>
        /// At most one of these result fields is set, by the constructor, according to the runtime
        /// type of its argument; the rest stay null. Load, the value handler and the double-click
        /// handler all test them in turn to decide which layout and behaviour apply.
        /// </summary>
        private readonly SummaryExecResModel _summarize;
        private readonly CrossTotalExecResModel _crosstab;
        private readonly SampleEvaluationExecResModel _sampleEvaluation;
        private readonly GapsExecuteModel _gapsModel;
        private readonly AgeExecResModel _age;

        private readonly SequenceExecResModel _sequence;
        private readonly BenfordExecuteModel _benford;
        private readonly TemplateImportExecResModel _templateImport;
        private readonly VerifyExecResModel _verify;
        private readonly DuplicatesExecResModel _duplicates;
        private readonly DeviationExecResModel _deviation;
        private readonly HistogramExecResModel _histogram;
        private readonly StratifyExecResModel _stratify;

        private readonly List<Table> _listTableData = new List<Table>();

        /// <summary>
        /// Source table loaded by GetTableDataByTableName for drill-down. Its Schemas give each
        /// column's Category and DisplayFormat, which decide how a clicked value is written into a
        /// filter. The field is overwritten on every lookup, and becomes null when the table name
        /// is not found.
        /// </summary>
        private Table _tableData;
        /// <summary>
        /// Backing store of the virtual-mode grid. The value handler reads
        /// `_dataTable.Rows[row][column]` with the grid's own row and column indexes, so every
        /// branch creates grid columns one per DataTable column and in the same order.
        /// </summary>
        private DataTable _dataTable;
        /// <summary>
        /// Row indexes of the age preview whose first cell is a link. Load styles those cells, and
        /// a double-click on column 0 of one of these rows opens a filtered age tab.
        /// </summary>
        private List<int> _indexRowAge = new List<int>();
        /// <summary>
        /// Localized aggregate prefixes. A result column whose display name starts with one of
        /// these is treated as a computed value; any other column is a group key, which is blanked
        /// on the total row and used to build drill-down filters. For example, a header beginning
        /// with Common_SUM marks an aggregate column, while a plain field name such as Dept marks a
        /// key.
        /// </summary>
        private readonly List<string> _preColumns = new List<string>{
                Common_SUM,
                Common_AVERAGE,
                Common_MIN,
                Common_MAX,
                Common_TOTALPERCENTAGE,
                Common_PERCENTAGECASES,
                Common_STANDARDDEVIATION,
                Common_COUNTS,
                Common_SummaryMedian,
                Common_SummaryQ25,
                Common_SummaryQ75,
                Common_SummaryMode,
                Common_NUMBERRATIO,
                Common_SUMMARYGROUP
            };
        /// <summary>
        /// Context menu with one item, added in the constructor, that toggles column freezing.
        /// SetDropdownMenuTableViewFreeze rewrites its text, image and enabled state right before
        /// each show.
        /// </summary>
        private readonly ContextMenuStrip _contextMenuCellSelecting = new ContextMenuStrip();
        /// <summary>
        /// Freeze state kept between menu clicks: the current FreezeTableViewType, the column
        /// chosen for freezing, and the first scrolled column used when hiding columns. The
        /// unfreeze step reads it to undo exactly what the freeze step did.
        /// </summary>
        private readonly CellSelectedFreezee _cellSelectedFreeze = new CellSelectedFreezee();
        /// <summary>
        /// Last horizontal scroll offset seen by DataGridView_Scroll. Freezing only tests whether
        /// it is above zero, to decide whether the grid's first displayed scrolling column should
        /// be used.
        /// </summary>
        private int _scrollValue;

        /// <summary>
        /// The argument is matched by exact runtime type, so an instance of a subclass of one of
        /// these models matches no branch; no result field is then set and Load builds no grid.
        /// </summary>
        public MIVENORCmdResultPreview(object obj = null)
        {
            InitializeComponent();
            // If SummarizeExecResModel is instantiated
            if (obj.GetType() == typeof(SummaryExecResModel))
            {
                _summarize = (SummaryExecResModel)obj;
            }
            else if (obj.GetType() == typeof(CrossTotalExecResModel))
            {
                _crosstab = (CrossTotalExecResModel)obj;
            }
            else if (obj.GetType() == typeof(AgeExecResModel))
            {
                _age = (AgeExecResModel)obj;
                this.dataTableAgeModel = null;
            }
            else if (obj.GetType() == typeof(SampleEvaluationExecResModel))
            {
                _sampleEvaluation = (SampleEvaluationExecResModel)obj;
            }
            else if (obj.GetType() == typeof(GapsExecuteModel))
            {
                _gapsModel = (GapsExecuteModel)obj;
            }
            else if (obj.GetType() == typeof(SequenceExecResModel))
            {
                _sequence = (SequenceExecResModel)obj;
            }
            else if (obj.GetType() == typeof(BenfordExecuteModel))
            {
                _benford = (BenfordExecuteModel)obj;
            }
            else if (obj.GetType() == typeof(VerifyExecResModel))
            {
                _verify = (VerifyExecResModel)obj;
            }
            else if (obj.GetType() == typeof(DuplicatesExecResModel))
            {
                _duplicates = (DuplicatesExecResModel)obj;
            }
            else if (obj.GetType() == typeof(TemplateImportExecResModel))
            {
                _templateImport = (TemplateImportExecResModel)obj;
            }
            else if (obj.GetType() == typeof(DeviationExecResModel))
            {
                _deviation = (DeviationExecResModel)obj;
            }
            else if (obj.GetType() == typeof(HistogramExecResModel))
            {
                _histogram = (HistogramExecResModel)obj;
            }
            else if (obj.GetType() == typeof(StratifyExecResModel))
            {
                _stratify = (StratifyExecResModel)obj;
            }
            // The freeze item is added once per control. Its click handler toggles between
            // freezing the remembered column and cancelling the freeze, based on the state held in
            // `_cellSelectedFreeze`.
            _contextMenuCellSelecting.Items.Add(Languages.FreezeMenuTooltipTopColumn, Resources.icon_freezeMenuTopColumn, (a, e) => HandleTableViewFreeze(a, e));
        }

        /// <summary>
        /// Used when a result has no rows, so there are no cells to size columns from. Each
        /// column's width becomes the measured width of its header text in a 9-point font plus 30
        /// pixels passed through FunctionUtils.GetPixel, so an empty result still shows readable
        /// headers.
        /// </summary>
        private void AutoSizeColumns()
        {
            using (Graphics g = dataGridView.CreateGraphics())
            {
                foreach (DataGridViewColumn col in dataGridView.Columns)
                {
                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                    // The header text is measured with the control's Graphics from CreateGraphics,
                    // which the using block disposes once every column is done.
                    int w2 = (int)g.MeasureString(col.HeaderText.ToString(), new Font("Yu Gothic UI", 9)).Width + FunctionUtils.GetPixel(30, dataGridView);
                    // The mode is set back to None so that the width assigned next is kept instead
                    // of being recalculated by the grid from cell contents.
                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    col.Width = w2;
                }
            }
        }

        /// <summary>
        /// Builds the whole preview for whichever result field is set, checked in this order:
        /// summary, crosstab, age, sample evaluation, gaps, sequence, benford, template import,
        /// verify, duplicates, deviation, histogram, stratify. Only the first match runs. Several
        /// branches also require DataToTable to be non-null, so such a result without a table falls
        /// through to the later checks.
        /// </summary>
        private void MIVENORCmdResultPreview_Load(object sender, System.EventArgs e)
        {
            dataGridView.SetDoubleBuffer(true);
            // The value handler is attached here, before any branch sets RowCount, because in
            // virtual mode the grid asks this handler for each displayed cell instead of storing
            // values itself.
            dataGridView.CellValueNeeded += new DataGridViewCellValueEventHandler(DataGridView_CellValueNeeded);
            // Set file summary preview
            if (_summarize != null && _summarize.DataToTable != null)
            {
                lblTableName.Text = FunctionUtils.GetDisplayTableName(_summarize.TableName, lblTableName);
                // Output count shown in row 3: one less than RowCount, floored at 0 so an empty
                // result shows 0 rather than -1. For RowCount 5 the label reads 4 followed by
                // Common_Number.
                long tmp = _summarize.RowCount == 0 ? 0 : _summarize.RowCount - 1;
                // The time shown is when the preview is loaded, not when the command ran; the
                // format is year/month/day with 24-hour time.
                lblDateTime.Text = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                lblCommand.Text = _summarize.Cmd;
                // Designer rows 0 to 2 of tableLayoutPanel1 hold the date, the table name and the
                // command. Each branch appends row 3 and onward, with a caption in the header
                // colour in column 0 and its value in column 1.
                tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize, 18F));
                // The caption label fills its cell with zero margin and padding, so it forms a
                // solid coloured band like the designer's caption labels in rows 0 to 2.
                tableLayoutPanel1.Controls.Add(new Label()
                {
                    Text = Common_OutputNumber,
                    AutoSize = false,
                    Dock = DockStyle.Fill,
                    TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                    BackColor = Color.FromArgb(76, 92, 129),
                    ForeColor = Color.White,
                    Margin = new Padding(0),
                    Padding = new Padding(0)
                }, 0, 3);
                // The value label sits beside the caption in column 1 and is left-aligned,
                // matching the date, table name and command values above it.
                tableLayoutPanel1.Controls.Add(new Label()
                {
                    Text = tmp + Common_Number,
                    AutoSize = false,
                    Dock = DockStyle.Fill,
                    TextAlign = System.Drawing.ContentAlignment.MiddleLeft,
                }, 1, 3);
                // Only the first row style of the outer panel is changed, hence the break: the
                // header block row becomes a percent row with a height from
                // FunctionUtils.GetPixel(150), while the grid row keeps its designer style.
                foreach (RowStyle rs in tableLayoutPanel2.RowStyles)
                {
                    rs.SizeType = SizeType.Percent;
                    rs.Height = FunctionUtils.GetPixel(150, tableLayoutPanel2);
                    break;
                }
                // Row headers are hidden by the designer, so this border style only shows if row
                // headers are turned on later.
                dataGridView.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;

                // The display column names are inserted as the first row of the model's own Body
                // list, which changes the model in place before conversion.
                _summarize.DataToTable.Body.Insert(0, _summarize.DataToTable.DisplayColumns);

                _dataTable = _summarize.DataToTable.Body.ConvertDataToDataTable(true, false, 0);

                    foreach (DataColumn col in _dataTable.Columns)
                    {
                        dataGridView.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = col.ColumnName });
                    }

                    // RowCount is set only after `_dataTable` is in place, because the virtual
                    // grid will call the value handler for every visible cell, and the handler
                    // reads `_dataTable`.
                    dataGridView.RowCount = _dataTable.Rows.Count;

                    // Types has no entry for grid column 0, so the alignment pass starts at column
                    // 1 and reads `Types[i - 1]`; a result with one type per display column fits
                    // exactly.
                    TextAlignmentByTypeData(_summarize.DataToTable.Types);
                
                    // Column 0 gets a scaled width of 40, no header text, centred cells and is
                    // frozen so it stays in view while scrolling. The freeze menu later relies on
                    // column 0 being frozen already.
                    dataGridView.Columns[0].Width = FunctionUtils.GetPixel(40, dataGridView);
                    dataGridView.Columns[0].HeaderText = string.Empty;
                    // Set text alignment for cell
                    dataGridView.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    dataGridView.Columns[0].Frozen = true;

                

                if (dataGridView.Rows.Count > 0)
                {
                    // Every row gets the first row's height passed through FunctionUtils.GetPixel,
                    // so all rows share one scaled height.
                    int height = FunctionUtils.GetPixel(dataGridView.Rows[0].Height, dataGridView);
                    foreach (DataGridViewRow row in dataGridView.Rows)
                    {
                        row.Height = height;
                    }

                    // Set last row
                    dataGridView[0, dataGridView.RowCount - 1].Value = Common_SUM;
                    // Key columns are the display indexes from GetIndexColumnsNoSum; the grid
                    // column is that index plus one because of the extra column 0. On the last row
                    // their cells are cleared, and the whole column is shown as a blue underlined
                    // link, because double-clicking a key cell drills down. Example: display
                    // columns Dept and a SUM column give key index 0, so grid column 1 is styled.
                    for (int i = 0; i < GetIndexColumnsNoSum().Count; i++)
                    {
                        dataGridView[GetIndexColumnsNoSum()[i] + 1, dataGridView.RowCount - 1].Value = string.Empty;
                        dataGridView.Columns[GetIndexColumnsNoSum()[i] + 1].DefaultCellStyle.Font = new Font(dataGridView.DefaultCellStyle.Font, FontStyle.Underline);
                        dataGridView.Columns[GetIndexColumnsNoSum()[i] + 1].DefaultCellStyle.ForeColor = Color.Blue;
                    }
                    // The third argument is the row count capped at 100: a result with 250 rows
                    // passes 100, one with 40 rows passes 40.
                    dataGridView.SetWidthColumnDataGridView(true, false, dataGridView.Rows.Count > 100 ? 100 : dataGridView.Rows.Count);
                }
                else
                {
                    // With no rows there is nothing to measure in the cells, so the widths come
                    // from the header text alone.
                    AutoSizeColumns();
                }
            }
            else if (_crosstab != null && _crosstab.DataToTable != null)
            {
                // Crosstab results follow the summary layout, but their key columns come from
                // OldColumnNames through GetIndexColumnsNoSumCrosstab, and IsExportString decides
                // whether the last row is treated as a total row.
                lblTableName.Text = FunctionUtils.GetDisplayTableName(_crosstab.TableName, lblTableName);
                lblDateTime.Text = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                lblCommand.Text = _crosstab.Cmd;

                tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize, 18F));
                tableLayoutPanel1.Controls.Add(new Label()
                {
                    Text = Common_OutputNumber,
                    AutoSize = false,
                    Dock = DockStyle.Fill,
                    TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                    BackColor = Color.FromArgb(76, 92, 129),
                    ForeColor = Color.White,
                    Margin = new Padding(0),
                    Padding = new Padding(0)
                }, 0, 3);

                // The output count is RowCount minus one, or 0 when RowCount is 0; RowCount 12
                // shows 11 followed by Common_Number.
                tableLayoutPanel1.Controls.Add(new Label()
                {
                    Text = _crosstab.RowCount != 0 ? _crosstab.RowCount - 1 + Common_Number : "0" + Common_Number,
                    AutoSize = false,
                    Dock = DockStyle.Fill,
                    TextAlign = System.Drawing.ContentAlignment.MiddleLeft,
                }, 1, 3);

                foreach (RowStyle rs in tableLayoutPanel2.RowStyles)
                {
                    rs.SizeType = SizeType.Percent;
                    rs.Height = FunctionUtils.GetPixel(150, tableLayoutPanel2);
                    break;
                }
                dataGridView.SetDoubleBuffer(true);
                dataGridView.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
                // As in the summary branch, the display names become the first row of the model's
                // Body list before the conversion.
                _crosstab.DataToTable.Body.Insert(0, _crosstab.DataToTable.DisplayColumns);
                _dataTable = _crosstab.DataToTable.Body.ConvertDataToDataTable(true, false, 0);

                foreach (DataColumn col in _dataTable.Columns)
                {
                    dataGridView.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = col.ColumnName });
                }
                // Rows are created only after `_dataTable` exists, for the same reason as in the
                // summary branch.
                dataGridView.RowCount = _dataTable.Rows.Count;
                TextAlignmentByTypeData(_crosstab.DataToTable.Types);
                dataGridView.Columns[0].Width = FunctionUtils.GetPixel(40, dataGridView);
                dataGridView.Columns[0].HeaderText = string.Empty;
                // Set text alignment for cell
                dataGridView.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataGridView.Columns[0].Frozen = true;


                if (dataGridView.Rows.Count > 0)
                {
                    int height = FunctionUtils.GetPixel(dataGridView.Rows[0].Height, dataGridView);
                    foreach (DataGridViewRow row in dataGridView.Rows)
                    {
                        row.Height = height;
                    }
                    // Set last row
                    if (!_crosstab.IsExportString)
                    {
                        // With IsExportString set, the last row holds ordinary data, so its first
                        // cell keeps the row's own value; the value handler follows the same rule
                        // for that cell.
                        dataGridView[0, dataGridView.RowCount - 1].Value = Common_SUM;
                    }
                    // Here key columns are the display columns whose names equal an entry of
                    // OldColumnNames. On the last row they are blanked and the columns are styled
                    // as links, as in the summary branch.
                    for (int i = 0; i < GetIndexColumnsNoSumCrosstab().Count; i++)
                    {
                        dataGridView[GetIndexColumnsNoSumCrosstab()[i] + 1, dataGridView.RowCount - 1].Value = string.Empty;
                        dataGridView.Columns[GetIndexColumnsNoSumCrosstab()[i] + 1].DefaultCellStyle.Font = new Font(dataGridView.DefaultCellStyle.Font, FontStyle.Underline);
                        dataGridView.Columns[GetIndexColumnsNoSumCrosstab()[i] + 1].DefaultCellStyle.ForeColor = Color.Blue;
                    }

                    // As elsewhere, at most 100 rows are passed, so a 500-row crosstab passes 100.
                    dataGridView.SetWidthColumnDataGridView(true, false, dataGridView.Rows.Count > 100 ? 100 : dataGridView.Rows.Count);

                }
                else
                {
                    AutoSizeColumns();
                }
            }
            else if (_age != null)
            {
                // The age preview is built only when DataToTable or DataToPreview is present;
                // otherwise Load returns with an empty grid and no header values.
                if (_age.DataToTable != null || _age.DataToPreview != null)
                {
                    // The outer panel's first row gets a percent height of 400 and the grid row
                    // becomes auto-sized; the inner rows 0 to 2 are auto-sized with minimum
                    // heights of 15, 15 and 40 before the minimum and maximum rows are appended.
                    tableLayoutPanel2.RowStyles[0].SizeType = SizeType.Percent;
                    tableLayoutPanel2.RowStyles[0].Height = 400;

                    tableLayoutPanel2.RowStyles[1].SizeType = SizeType.AutoSize;
                    tableLayoutPanel2.RowStyles[1].Height = 100;

                    tableLayoutPanel1.RowStyles[0].SizeType = SizeType.AutoSize;
                    tableLayoutPanel1.RowStyles[1].SizeType = SizeType.AutoSize;
                    tableLayoutPanel1.RowStyles[2].SizeType = SizeType.AutoSize;

                    tableLayoutPanel1.RowStyles[0].Height = 15;
                    tableLayoutPanel1.RowStyles[1].Height = 15;
                    tableLayoutPanel1.RowStyles[2].Height = 40;

                    // Rows 3 and 4 are added for the minimum and maximum values found, each with a
                    // caption in column 0 and its value in column 1.
                    tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize, 15F));
                    tableLayoutPanel1.Controls.Add(new Label()
                    {
                        Text = Common_FieldMinimumValueFound,
                        AutoSize = false,
                        Dock = DockStyle.Fill,
                        TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                        BackColor = Color.FromArgb(76, 92, 129),
                        ForeColor = Color.White,
                        Margin = new Padding(0),
                        Padding = new Padding(0)
                    }, 0, 3);

                    // A missing IntervalMin or IntervalMax is shown as 0.
                    tableLayoutPanel1.Controls.Add(new Label()
                    {
                        Text = _age.IntervalMin ?? "0",
                        AutoSize = false,
                        Dock = DockStyle.Fill,
                        TextAlign = System.Drawing.ContentAlignment.MiddleLeft,
                    }, 1, 3);

                    tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize, 15F));
                    tableLayoutPanel1.Controls.Add(new Label()
                    {
                        Text = Common_FieldMaximumValueFound,
                        AutoSize = false,
                        Dock = DockStyle.Fill,
                        TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                        BackColor = Color.FromArgb(76, 92, 129),
                        ForeColor = Color.White,
                        Margin = new Padding(0),
                        Padding = new Padding(0)
                    }, 0, 4);

                    tableLayoutPanel1.Controls.Add(new Label()
                    {
                        Text = _age.IntervalMax ?? "0",
                        AutoSize = false,
                        Dock = DockStyle.Fill,
                        TextAlign = System.Drawing.ContentAlignment.MiddleLeft,
                    }, 1, 4);

                    // isStats is true only when ParsedModel and KeyStatistics both exist and the
                    // list has at least one entry; a null anywhere makes the comparison with 0
                    // false.
                    bool isStats = _age.ParsedModel?.KeyStatistics?.Count > 0;
                    // IsNoSubtotal selects the converter without grouping; the grouped converter
                    // also receives ParsedModel.IsStatistics. Both return the DataTable together
                    // with the row index lists used below for styling and drill-down.
                    if (this._age.IsNoSubtotal)
                    {
                        this.dataTableAgeModel = _statisticDataService.ConvertDataAgeToDataTableNoGroup(_age.DataToPreview, _age.ParsedModel, isStats);
                    }
                    else
                    {
                        this.dataTableAgeModel = _statisticDataService.ConvertDataAgeToDataTable(_age.DataToPreview, _age.ParsedModel,isStats, _age.ParsedModel.IsStatistics);
                    }
                    // These lists index rows of dataTableAgeModel.Data, which is also the grid's
                    // row order, so they are used directly as grid row indexes.
                    _indexRowAge = dataTableAgeModel.IndexRowAge;
                    _dataTable = dataTableAgeModel.Data;
                    lblTableName.Text = FunctionUtils.GetDisplayTableName(_age.TableName, lblTableName);
                    lblDateTime.Text = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                    lblCommand.Text = _age.Cmd;
                    // This replaces the 400 set above for the outer panel's first row with a
                    // percent height from FunctionUtils.GetPixel(200).
                    foreach (RowStyle rs in tableLayoutPanel2.RowStyles)
                    {
                        rs.SizeType = SizeType.Percent;
                        rs.Height = FunctionUtils.GetPixel(200, tableLayoutPanel2);
                        break;
                    }
                    dataGridView.SetDoubleBuffer(true);
                    dataGridView.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;

                    foreach (DataColumn col in _dataTable.Columns)
                    {
                        dataGridView.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = col.ColumnName });
                    }
                    // Rows are created after `_dataTable` holds the age data, so each visible cell
                    // is served from it.
                    dataGridView.RowCount = _dataTable.Rows.Count;

                    // Set alignment for the first column
                    var style = new DataGridViewCellStyle { Alignment = DataGridViewContentAlignment.MiddleCenter };

                    // Rows listed in IndexRowHeader get the dark header colours and centred text,
                    // so they act as header bands inside the data; all other rows are left-aligned
                    // with their first cell centred.
                    for (int i = 0; i < _dataTable.Rows.Count; i++)
                    {
                            if (!this.dataTableAgeModel.IndexRowHeader.Contains(i))
                            {
                                dataGridView.Rows[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                                dataGridView.Rows[i].Cells[0].Style = style;
                            }
                            else
                            {
                                dataGridView.Rows[i].DefaultCellStyle.BackColor = Color.FromArgb(76, 92, 129);
                                dataGridView.Rows[i].DefaultCellStyle.ForeColor = Color.White;
                                dataGridView.Rows[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                            }
                    }

                    dataGridView.Columns[0].Width = FunctionUtils.GetPixel(40, dataGridView);
                    dataGridView.Columns[0].HeaderText = string.Empty;
                    dataGridView.Columns[0].Frozen = true;
                    // Hide subtotal and index column
                    dataGridView.Columns[dataGridView.ColumnCount - 1].Visible = false;
                    // The last two DataTable columns stay in the grid but hidden. The double-click
                    // handler reads the filter text from the last one, and
                    // SetDropdownMenuTableViewFreeze subtracts these two columns when deciding
                    // whether freezing is possible.
                    dataGridView.Columns[dataGridView.ColumnCount - 2].Visible = false;
                    // Column headers are hidden because the age layout carries its own header rows
                    // inside the data.
                    this.dataGridView.ColumnHeadersVisible = false;

                    // This replaces the width of 40 set above; column 0 ends at 120 pixels scaled
                    // against the control.
                    dataGridView.Columns[0].Width = FunctionUtils.GetPixel(120, this);
                    if (dataGridView.Rows.Count > 0)
                    {
                        int height = FunctionUtils.GetPixel(dataGridView.Rows[0].Height, dataGridView);
                        foreach (DataGridViewRow row in dataGridView.Rows)
                        {
                            row.Height = height;
                        }
                    }
                    else
                    {
                        AutoSizeColumns();
                    }

                    // Set alignment for the first column
                    var style2 = new DataGridViewCellStyle { Alignment = DataGridViewContentAlignment.MiddleRight };

                    // Field and key-field rows get their first cell right-aligned. The link style
                    // for `_indexRowAge` is applied afterwards, so a row that appears in both
                    // lists ends up with the link style.
                    foreach (var i in this.dataTableAgeModel.IndexRowField)
                    {
                        dataGridView.Rows[i].Cells[0].Style = style2;
                    }
                    foreach (var i in this.dataTableAgeModel.IndexRowKeyField)
                    {
                        dataGridView.Rows[i].Cells[0].Style = style2;
                    }

                    // Link style: right-aligned blue underlined text at 9 points in the control's
                    // font family.
                    var style3 = new DataGridViewCellStyle
                    {
                        Alignment = DataGridViewContentAlignment.MiddleRight,
                        ForeColor = System.Drawing.Color.Blue,
                        Font = new System.Drawing.Font(this.Font.Name, 9F, FontStyle.Underline),
                    };
                    // These link cells in column 0 are the cells the double-click handler accepts
                    // for an age drill-down.
                    foreach (var i in _indexRowAge)
                    {
                        dataGridView.Rows[i].Cells[0].Style = style3;
                    }
                }
                else return;
            }
            else if (_sampleEvaluation != null && _sampleEvaluation.DataToTable != null)
            {
                // Sample evaluation has two layouts: a command starting with EVALUATE RECORD shows
                // only labels with the grid hidden, while any other command shows the result grid
                // with an output count.
                lblTableName.Text = FunctionUtils.GetDisplayTableName(_sampleEvaluation.TableName, lblTableName);
                lblDateTime.Text = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                lblCommand.Text = _sampleEvaluation.Cmd;

                // The test is a case-sensitive prefix match on the command text using the current
                // culture.
                if (_sampleEvaluation.Cmd.StartsWith("EVALUATE RECORD"))
                {
                    tableLayoutPanel1.RowStyles[0].SizeType = SizeType.AutoSize;
                    tableLayoutPanel1.RowStyles[1].SizeType = SizeType.AutoSize;
                    tableLayoutPanel1.RowStyles[2].SizeType = SizeType.AutoSize;

                    tableLayoutPanel1.RowStyles[0].Height = 18;
                    tableLayoutPanel1.RowStyles[1].Height = 18;
                    tableLayoutPanel1.RowStyles[2].Height = 30;

                    // Four label rows are appended at indexes 3 to 6: degree of reliability,
                    // sample size, error limit and deviation rate, each with a caption in column
                    // 0.
                    tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize, 18F));
                    tableLayoutPanel1.Controls.Add(new Label()
                    {
                        Text = Languages.Sampling_DegreeOfReliabilityLbl,
                        AutoSize = false,
                        Dock = DockStyle.Fill,
                        TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                        BackColor = Color.FromArgb(76, 92, 129),
                        ForeColor = Color.White,
                        Margin = new Padding(0),
                        Padding = new Padding(0)
                    }, 0, 3);

                    // Confidence and SampleSize are shown as stored; the label is empty when
                    // ParsedModel is null.
                    tableLayoutPanel1.Controls.Add(new Label()
                    {
                        Text = _sampleEvaluation.ParsedModel?.Confidence,
                        AutoSize = false,
                        Dock = DockStyle.Fill,
                        TextAlign = System.Drawing.ContentAlignment.MiddleLeft,
                    }, 1, 3);

                    tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize, 18F));
                    tableLayoutPanel1.Controls.Add(new Label()
                    {
                        Text = Languages.Sampling_SizeLbl,
                        AutoSize = false,
                        Dock = DockStyle.Fill,
                        TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                        BackColor = Color.FromArgb(76, 92, 129),
                        ForeColor = Color.White,
                        Margin = new Padding(0),
                        Padding = new Padding(0)
                    }, 0, 4);

                    tableLayoutPanel1.Controls.Add(new Label()
                    {
                        Text = _sampleEvaluation.ParsedModel?.SampleSize,
                        AutoSize = false,
                        Dock = DockStyle.Fill,
                        TextAlign = System.Drawing.ContentAlignment.MiddleLeft,
                    }, 1, 4);

                    tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize, 10F));
                    tableLayoutPanel1.Controls.Add(new Label()
                    {
                        Text = Languages.Sampling_ErrorRecordLbl,
                        AutoSize = false,
                        Dock = DockStyle.Fill,
                        TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                        BackColor = Color.FromArgb(76, 92, 129),
                        ForeColor = Color.White,
                        Margin = new Padding(0),
                        Padding = new Padding(0)
                    }, 0, 5);

                    // Only the first entry of ErrorLimit is shown.
                    tableLayoutPanel1.Controls.Add(new Label()
                    {
                        Text = _sampleEvaluation.ParsedModel.ErrorLimit.First(),
                        AutoSize = false,
                        Dock = DockStyle.Fill,
                        TextAlign = System.Drawing.ContentAlignment.MiddleLeft,
                    }, 1, 5);

                    tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize, 20F));
                    tableLayoutPanel1.Controls.Add(new Label()
                    {
                        Text = Languages.Sampling_DeviationRateLbl,
                        AutoSize = false,
                        Dock = DockStyle.Fill,
                        TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                        BackColor = Color.FromArgb(76, 92, 129),
                        ForeColor = Color.White,
                        Margin = new Padding(0),
                        Padding = new Padding(0)
                    }, 0, 6);

                    // The deviation rate is the second cell of the first body row; when the table
                    // or its body is null the label is empty.
                    tableLayoutPanel1.Controls.Add(new Label()
                    {
                        Text = _sampleEvaluation?.DataToTable?.Body?[0][1] ?? "",
                        AutoSize = false,
                        Dock = DockStyle.Fill,
                        TextAlign = System.Drawing.ContentAlignment.MiddleLeft,
                    }, 1, 6);
                    // Row 5 was added with a minimum height of 10 and is raised to 18 here,
                    // matching the other label rows.
                    tableLayoutPanel1.RowStyles[5].Height = 18;

                    // The grid is hidden in this layout, which also skips the border handling in
                    // DataGridView_CellPainting.
                    dataGridView.Visible = false;
                }
                else
                {
                    // Outside EVALUATE RECORD, only the outer panel's first row changes, to a
                    // percent height from FunctionUtils.GetPixel(200).
                    foreach (RowStyle rs in tableLayoutPanel2.RowStyles)
                    {
                        rs.SizeType = SizeType.Percent;
                        rs.Height = FunctionUtils.GetPixel(200, tableLayoutPanel2);
                        break;
                    }

                    tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize, 15F));
                    tableLayoutPanel1.Controls.Add(new Label()
                    {
                        Text = Common_OutputNumber,
                        AutoSize = false,
                        Dock = DockStyle.Fill,
                        TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                        BackColor = Color.FromArgb(76, 92, 129),
                        ForeColor = Color.White,
                        Margin = new Padding(0),
                        Padding = new Padding(0)
                    }, 0, 3);

                    // The count is DataToTable.Count, so an empty table shows 0 followed by
                    // Common_Number.
                    tableLayoutPanel1.Controls.Add(new Label()
                    {
                        Text = (_sampleEvaluation.DataToTable.Count == 0 ? "0" : _sampleEvaluation.DataToTable.Count.ToString()) + Common_Number,
                        AutoSize = false,
                        Dock = DockStyle.Fill,
                        TextAlign = System.Drawing.ContentAlignment.MiddleLeft
                    }, 1, 3);

                    dataGridView.SetDoubleBuffer(true);
                    dataGridView.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;

                    // The display names become the first row of the Body list, changing the model
                    // in place.
                    _sampleEvaluation.DataToTable.Body.Insert(0, _sampleEvaluation.DataToTable.DisplayColumns);

                    _dataTable = _sampleEvaluation.DataToTable.Body.ConvertDataToDataTable(true, false, 0);


                    foreach (DataColumn col in _dataTable.Columns)
                    {
                        dataGridView.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = col.ColumnName });
                    }
                    dataGridView.RowCount = _dataTable.Rows.Count;
                    TextAlignmentByTypeData(_sampleEvaluation.DataToTable.Types);

                    dataGridView.Columns[0].Width = FunctionUtils.GetPixel(40, dataGridView);
                    // Clear header text
                    dataGridView.Columns[0].HeaderText = string.Empty;
                    // Set text alignment for cell
                    dataGridView.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    // Freeze first column
                    dataGridView.Columns[0].Frozen = true;


                    if (dataGridView.Rows.Count > 0)
                    {
                        int height = FunctionUtils.GetPixel(dataGridView.Rows[0].Height, dataGridView);
                        foreach (DataGridViewRow row in dataGridView.Rows)
                        {
                            row.Height = height;
                        }

                        dataGridView.SetWidthColumnDataGridView(true, false, dataGridView.Rows.Count > 100 ? 100 : dataGridView.Rows.Count);
                    }
                    else
                    {
                        AutoSizeColumns();
                    }
                }
            }
            else if (_gapsModel != null)
            {
                // The gaps branch adds a single row 3 whose value text depends on the number of
                // result columns.
                tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize, 15F));
                tableLayoutPanel1.Controls.Add(new Label()
                {
                    Text = Languages._020020_475,
                    AutoSize = false,
                    Dock = DockStyle.Fill,
                    TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                    BackColor = Color.FromArgb(76, 92, 129),
                    ForeColor = Color.White,
                    Margin = new Padding(0),
                    Padding = new Padding(0)
                }, 0, 3);

                string gapStr = string.Empty;

                // With more than three result columns the label uses Gaps_Result_Missing with
                // TotalGaps only; otherwise Gaps_Result is formatted with RowCount and TotalGaps.
                if (_gapsModel.DataToTable.Columns.Count > 3)
                {
                    gapStr = String.Format(Gaps_Result_Missing, _gapsModel.TotalGaps);
                }
                else
                {
                    gapStr = String.Format(Gaps_Result, _gapsModel.RowCount, _gapsModel.TotalGaps);
                }

                tableLayoutPanel1.Controls.Add(new Label()
                {
                    Text = gapStr,
                    AutoSize = false,
                    Dock = DockStyle.Fill,
                    TextAlign = System.Drawing.ContentAlignment.MiddleLeft
                }, 1, 3);

                // Table name, time and command are filled after the gaps row is added; the order
                // does not affect the layout, since each sits in its own cell.
                lblTableName.Text = FunctionUtils.GetDisplayTableName(_gapsModel.TableName, lblTableName);
                lblDateTime.Text = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                lblCommand.Text = _gapsModel.Cmd;

                foreach (RowStyle rs in tableLayoutPanel2.RowStyles)
                {
                    rs.SizeType = SizeType.Percent;
                    rs.Height = FunctionUtils.GetPixel(150, tableLayoutPanel2);
                    break;
                }

                dataGridView.SetDoubleBuffer(true);
                dataGridView.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;

                // Insert columns name
                _gapsModel.DataToTable.Body.Insert(0, _gapsModel.DataToTable.DisplayColumns);
                // The converted table feeds the grid through the value handler like the other
                // branches.
                _dataTable = _gapsModel.DataToTable.Body.ConvertDataToDataTable(true, false, 0);

                foreach (DataColumn col in _dataTable.Columns)
                {
                    dataGridView.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = col.ColumnName });
                }
                dataGridView.RowCount = _dataTable.Rows.Count;
                TextAlignmentByTypeData(_gapsModel.DataToTable.Types);

                dataGridView.Columns[0].Width = FunctionUtils.GetPixel(40, dataGridView);
                // Clear header text
                dataGridView.Columns[0].HeaderText = string.Empty;
                // Set text alignment for cell
                dataGridView.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                // Freeze first column
                dataGridView.Columns[0].Frozen = true;


                if (dataGridView.Rows.Count > 0)
                {
                    int height = FunctionUtils.GetPixel(dataGridView.Rows[0].Height, dataGridView);
                    foreach (DataGridViewRow row in dataGridView.Rows)
                    {
                        row.Height = height;
                    }

                    // At most 100 rows are passed, as in the other branches.
                    dataGridView.SetWidthColumnDataGridView(true, false, dataGridView.Rows.Count > 100 ? 100 : dataGridView.Rows.Count);
                }
                else
                {
                    AutoSizeColumns();
                }
            }
            else if (_sequence != null && _sequence.DataToTable != null)
            {
                lblTableName.Text = FunctionUtils.GetDisplayTableName(_sequence.TableName, lblTableName);
                lblDateTime.Text = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                lblCommand.Text = _sequence.Cmd;

                // The label starts as RowCount followed by a localized suffix. When isBeyondLimit
                // is true, a formatted line using RowCount is put in front, separated by a
                // newline, and row 2 becomes auto-sized with a minimum of 35.
                string sequenceWarning = _sequence.RowCount + Languages._020020_474;
                if (_sequence.isBeyondLimit == true)
                {
                    tableLayoutPanel1.RowStyles[2].SizeType = SizeType.AutoSize;
                    tableLayoutPanel1.RowStyles[2].Height = 35;
                    sequenceWarning = String.Format(Languages._020020_476, _sequence.RowCount.ToString()) + "\n" + sequenceWarning;
                }

                // A single row 3 is added with the sequence caption and the text built above.
                tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize, 15F));
                tableLayoutPanel1.Controls.Add(new Label()
                {
                    Text = Languages._020020_473,
                    AutoSize = false,
                    Dock = DockStyle.Fill,
                    TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                    BackColor = Color.FromArgb(76, 92, 129),
                    ForeColor = Color.White,
                    Margin = new Padding(0),
                    Padding = new Padding(0)
                }, 0, 3);

                tableLayoutPanel1.Controls.Add(new Label()
                {
                    Text = sequenceWarning,
                    AutoSize = false,
                    Dock = DockStyle.Fill,
                    TextAlign = System.Drawing.ContentAlignment.MiddleLeft
                }, 1, 3);

                foreach (RowStyle rs in tableLayoutPanel2.RowStyles)
                {
                    rs.SizeType = SizeType.Percent;
                    rs.Height = FunctionUtils.GetPixel(150, tableLayoutPanel2);
                    break;
                }
                dataGridView.SetDoubleBuffer(true);
                dataGridView.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;

                _sequence.DataToTable.Body.Insert(0, _sequence.DataToTable.DisplayColumns);
                // The display names are put in front of the body rows before the conversion, as in
                // the other branches.
                _dataTable = _sequence.DataToTable.Body.ConvertDataToDataTable(true, false, 0);

                foreach (DataColumn col in _dataTable.Columns)
                {
                    dataGridView.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = col.ColumnName });
                }
                dataGridView.RowCount = _dataTable.Rows.Count;
                TextAlignmentByTypeData(_sequence.DataToTable.Types);

                dataGridView.Columns[0].Width = FunctionUtils.GetPixel(40, dataGridView);
                
                dataGridView.Columns[0].HeaderText = string.Empty;
                // Set text alignment for cell
                dataGridView.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataGridView.Columns[0].Frozen = true;


                if (dataGridView.Rows.Count > 0)
                {
                    int height = FunctionUtils.GetPixel(dataGridView.Rows[0].Height, dataGridView);
                    foreach (DataGridViewRow row in dataGridView.Rows)
                    {
                        row.Height = height;
                    }

                    dataGridView.SetWidthColumnDataGridView(true, false, dataGridView.Rows.Count > 100 ? 100 : dataGridView.Rows.Count);
                }
                else
                {
                    AutoSizeColumns();
                }
            }
            else if (_benford != null)
            {
                lblTableName.Text = FunctionUtils.GetDisplayTableName(_benford.TableName, lblTableName);
                lblDateTime.Text = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                lblCommand.Text = _benford.Cmd;

                // The count label is RowCount, a space and item_label. When IsSmallData is set a
                // second line is added, and row 2 gets an auto-size minimum from
                // FunctionUtils.GetPixel(30).
                string warningBenford = _benford.RowCount + " " + Languages.item_label;
                if (_benford.IsSmallData)
                {
                    tableLayoutPanel1.RowStyles[2].SizeType = SizeType.AutoSize;
                    tableLayoutPanel1.RowStyles[2].Height = FunctionUtils.GetPixel(30, this);
                    warningBenford += "\n" + Languages._02005_016;
                }

                // Row 3 shows the output caption and the count, or the two-line count and warning.
                tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize, 20F));
                tableLayoutPanel1.Controls.Add(new Label()
                {
                    Text = Common_OutputNumber,
                    AutoSize = false,
                    Dock = DockStyle.Fill,
                    TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                    BackColor = Color.FromArgb(76, 92, 129),
                    ForeColor = Color.White,
                    Margin = new Padding(0),
                    Padding = new Padding(0)
                }, 0, 3);
                tableLayoutPanel1.Controls.Add(new Label()
                {
                    Text = warningBenford,
                    AutoSize = false,
                    Dock = DockStyle.Fill,
                    TextAlign = System.Drawing.ContentAlignment.MiddleLeft,
                }, 1, 3);

                foreach (RowStyle rs in tableLayoutPanel2.RowStyles)
                {
                    rs.SizeType = SizeType.Percent;
                    rs.Height = FunctionUtils.GetPixel(150, tableLayoutPanel2);
                    break;
                }
                dataGridView.SetDoubleBuffer(true);
                dataGridView.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;

                _benford.DataToTable.Body.Insert(0, _benford.DataToTable.DisplayColumns);
                _dataTable = _benford.DataToTable.Body.ConvertDataToDataTable(true, false, 0);

                foreach (DataColumn col in _dataTable.Columns)
                {
                    dataGridView.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = col.ColumnName });
                }
                dataGridView.RowCount = _dataTable.Rows.Count;
                TextAlignmentByTypeData(_benford.DataToTable.Types);
                dataGridView.Columns[0].Width = FunctionUtils.GetPixel(40, dataGridView);
                // Clear header text
                dataGridView.Columns[0].HeaderText = string.Empty;
                // Set text alignment for cell
                dataGridView.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                // Freeze first column
                dataGridView.Columns[0].Frozen = true;

                if (dataGridView.Rows.Count > 0)
                {
                    int height = FunctionUtils.GetPixel(dataGridView.Rows[0].Height, dataGridView);
                    foreach (DataGridViewRow row in dataGridView.Rows)
                    {
                        row.Height = height;
                    }

                    dataGridView.SetWidthColumnDataGridView(true, false, dataGridView.Rows.Count > 100 ? 100 : dataGridView.Rows.Count);
                }
                else
                {
                    AutoSizeColumns();
                }
            }
            else if (_templateImport != null)
            {
                // Template import has no source table, so the table-name slot shows TemplatePath
                // and label4 is renamed to the template path caption; the command comes from
                // ParsedModel.Cmd instead of a Cmd field on the result.
                lblTableName.Text = FunctionUtils.GetDisplayTableName(_templateImport.ParsedModel.TemplatePath, lblTableName);
                label4.Text = Languages.Label_Path_Template;
                lblCommand.Text = _templateImport.ParsedModel.Cmd;
                lblDateTime.Text = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                // The outer first row gets a percent height of 380 and the grid row is auto-sized
                // with a minimum of 120; the inner rows 0 to 2 become auto-sized with minimums 20,
                // 20 and 40.
                tableLayoutPanel2.RowStyles[0].SizeType = SizeType.Percent;
                tableLayoutPanel2.RowStyles[0].Height = 380;

                tableLayoutPanel2.RowStyles[1].SizeType = SizeType.AutoSize;
                tableLayoutPanel2.RowStyles[1].Height = 120;

                tableLayoutPanel1.RowStyles[0].SizeType = SizeType.AutoSize;
                tableLayoutPanel1.RowStyles[1].SizeType = SizeType.AutoSize;
                tableLayoutPanel1.RowStyles[2].SizeType = SizeType.AutoSize;

                tableLayoutPanel1.RowStyles[0].Height = 20;
                tableLayoutPanel1.RowStyles[1].Height = 20;
                tableLayoutPanel1.RowStyles[2].Height = 40;

                // Two rows are added: row 3 with the count of imported tables and row 4 with the
                // save location.
                tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize, 20F));
                tableLayoutPanel1.Controls.Add(new Label()
                {
                    Text = Common_OutputNumber,
                    AutoSize = false,
                    Dock = DockStyle.Fill,
                    TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                    BackColor = Color.FromArgb(76, 92, 129),
                    ForeColor = Color.White,
                    Margin = new Padding(0),
                    Padding = new Padding(0)
                }, 0, 3);

                // The success count is the number of tables in ParsedModel.Tables, or 0 when that
                // list is null.
                tableLayoutPanel1.Controls.Add(new Label()
                {
                    Text = string.Format(Label_Count_Success_Template, _templateImport.ParsedModel.Tables?.Count() ?? 0),
                    AutoSize = false,
                    Dock = DockStyle.Fill,
                    TextAlign = System.Drawing.ContentAlignment.MiddleLeft,
                }, 1, 3);

                tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize, 20F));
                tableLayoutPanel1.Controls.Add(new Label()
                {
                    Text = Languages.Save_location,
                    AutoSize = false,
                    Dock = DockStyle.Fill,
                    TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                    BackColor = Color.FromArgb(76, 92, 129),
                    ForeColor = Color.White,
                    Margin = new Padding(0),
                    Padding = new Padding(0)
                }, 0, 4);

                // The save location is built from the folder of the last project file, the
                // 04_table folder and OutputDir: a project file in folder P gives
                // `P\04_table\<OutputDir>`.
                tableLayoutPanel1.Controls.Add(new Label()
                {
                    Text = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table", _templateImport.ParsedModel.OutputDir),
                    AutoSize = false,
                    Dock = DockStyle.Fill,
                    TextAlign = System.Drawing.ContentAlignment.MiddleLeft,
                }, 1, 4);

                foreach (RowStyle rs in tableLayoutPanel2.RowStyles)
                {
                    rs.SizeType = SizeType.Percent;
                    rs.Height = FunctionUtils.GetPixel(150, tableLayoutPanel2);
                    break;
                }

                // This layout shows the column headers with single borders, the header colour, no
                // padding and a scaled height of 25; the header text is made white and bold once
                // the columns exist.
                dataGridView.SetDoubleBuffer(true);
                dataGridView.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
                dataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
                dataGridView.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(76, 92, 129);
                dataGridView.ColumnHeadersDefaultCellStyle.Padding = new Padding(0, 0, 0, 0);
                dataGridView.ColumnHeadersHeight = FunctionUtils.GetPixel(25, this);

                var modelData = _templateImport.ModelData;
                // When ModelData is null, no columns are created and the grid stays empty.
                if (modelData != null)
                {
                    List<List<string>> dataJson = new List<List<string>>();
                    List<int> errorRowIndexes = new List<int>();
                    int rowIndex = 0;
                    // Each entry is "a|b|c|name$$status[$$details...]". Rows with fewer than 4
                    // fields or without "$$" are skipped, so errorRowIndexes takes the grid
                    // position, which is the count of rows already added.
                    foreach (var item in modelData)
                    {
                        string data = "";
                        // An entry may arrive as a JsonElement or as a plain string; an entry of
                        // any other type leaves data empty, and an empty string splits into one
                        // part, so it is skipped.
                        if (item is JsonElement element)
                        {
                            data = element.GetString();
                        }
                        else if (item is string str)
                        {
                            data = str;
                        }
                        string[] parsed = data.Split('|');
                        if (parsed.Count() > 3)
                        {
                            // The fourth field is split on "$$": part 0 is the name shown in the
                            // fourth column, part 1 is the status code, and any later parts carry
                            // details for the message.
                            string[] parsedCheckResult = parsed[3].Split("$$");

                            if (parsedCheckResult.Count() > 1)
                            {
                                string checkResult = parsedCheckResult[1];
                                // Success is decided by "$$OK" appearing anywhere in the fourth
                                // field, not by part 1 alone. Every other row has its grid
                                // position recorded for red text before its status is translated.
                                if (!parsed[3].Contains("$$OK"))
                                {
                                    errorRowIndexes.Add(dataJson.Count);
                                    // Each known status code maps to a localized message. No_Sheet
                                    // without a sheet part falls through to Error_Template_2, as
                                    // any unknown code does. Example: "Book$$No_Sheet$$S2" becomes
                                    // Error_Template_0 formatted with S2.
                                    if (checkResult == "No_Sheet" && parsedCheckResult.Count() > 2)
                                    {
                                        checkResult = string.Format(Error_Template_0, parsedCheckResult[2]);
                                    }
                                    else if (checkResult == "File_Not_Exists")
                                    {
                                        checkResult = Error_Template_1;
                                    }
                                    else if (checkResult == "File_Not_Relative_Path")
                                    {
                                        checkResult = Template_import_not_relative_path;
                                    }
                                    else if (checkResult == "Import_File_Excel_Invalid")
                                    {
                                        // Codes with a fixed cause are shown as Common_Failure, a
                                        // colon and the cause text.
                                        checkResult = Common_Failure + ": " + Import_File_Excel_Invalid;
                                    }
                                    else if (checkResult == "File_Status_Error")
                                    {
                                        // Without a detail part the text stays the raw code
                                        // File_Status_Error; with one, Error_Template_2 is
                                        // followed by a colon and the detail.
                                        if (parsedCheckResult.Count() > 2)
                                        {
                                            checkResult = string.Concat(Error_Template_2, ": ", parsedCheckResult[2]);
                                        }
                                    }
                                    else if (checkResult == "Start_Line_Exceeded")
                                    {
                                        checkResult = Common_Failure + ": " + Cause_StartLineExceeded;
                                    }
                                    else if (checkResult == "MIVENOR_EXCEPTION")
                                    {
                                        // With only two parts nothing is translated, and the raw
                                        // code MIVENOR_EXCEPTION is shown.
                                        if (parsedCheckResult.Count() > 2)
                                        {
                                            string prefix;
                                            // One specific detail code is shown without the
                                            // failure prefix; every other detail code gets
                                            // Common_Failure and a colon in front.
                                            if (parsedCheckResult[2] == "999-999-100097")
                                            {
                                                prefix = string.Empty;
                                            }
                                            else
                                            {
                                                prefix = Common_Failure + ": ";
                                            }
                                            // For BASE_FILE_ERROR, part 3 is the file and part 4 a
                                            // message key whose arguments are parts 5 onward; that
                                            // cause is then placed in the Base_File_Error message.
                                            // With four or fewer parts the text stays
                                            // MIVENOR_EXCEPTION. Example: parts n,
                                            // MIVENOR_EXCEPTION, BASE_FILE_ERROR, f, K, 1 give
                                            // Base_File_Error with f and message K formatted with
                                            // 1.
                                            if (parsedCheckResult[2] == "BASE_FILE_ERROR")
                                            {
                                                if (parsedCheckResult.Length > 4)
                                                {
                                                    string cause = ServiceProvider.GetService<ILanguageService>().GetMessage(parsedCheckResult[4], parsedCheckResult.Length > 5 ? parsedCheckResult.Skip(5).ToList() : null);
                                                    checkResult = prefix + ServiceProvider.GetService<ILanguageService>().GetMessage("Base_File_Error", new List<string> { parsedCheckResult[3], cause });
                                                }
                                            }
                                            else
                                            {
                                                // Otherwise part 2 is the message key and parts 3
                                                // onward are its arguments, with null passed when
                                                // there are none.
                                                checkResult = prefix + ServiceProvider.GetService<ILanguageService>().GetMessage(parsedCheckResult[2], parsedCheckResult.Length > 3 ? parsedCheckResult.Skip(3).ToList() : null);
                                            }

                                        }
                                    }
                                    else if (checkResult == "Empty_Data")
                                    {
                                        // Empty_Data is shown as Common_Failure, a colon and the
                                        // message from `_999_999_100049`.
                                        checkResult = Common_Failure + ": " + _999_999_100049;
                                    }
                                    else
                                    {
                                        checkResult = Error_Template_2;
                                    }
                                }
                                else
                                {
                                    // A success row shows Success_Label whatever follows "$$OK".
                                    checkResult = Success_Label;
                                }

                                // Each kept row has five cells: the first three fields, the name
                                // before "$$", and the translated status, so the status is always
                                // the grid's last column.
                                List<string> newItem = new List<string> { parsed[0], parsed[1], parsed[2], parsedCheckResult[0], checkResult };
                                dataJson.Add(newItem);
                            }
                        }
                        rowIndex++;
                    }
                    // All five data columns are typed str, so TextAlignmentByTypeData left-aligns
                    // every one of them.
                    List<string> types = new List<string> { "str", "str", "str", "str", "str" };
                    // The result's DataToTable is replaced by a table built from these parsed
                    // rows, so the value handler and any later reader see this form rather than
                    // the raw ModelData.
                    _templateImport.DataToTable = new DataToTable { Body = dataJson, Types = types };
                    // Column names come from a JSON string array in the localized resources and
                    // are placed before the rows, as the other branches do with DisplayColumns.
                    _templateImport.DataToTable.Body.Insert(0, JsonSerializer.Deserialize<List<string>>(Languages.Columns_Preview_Template_Import));
                    _dataTable = _templateImport.DataToTable.Body.ConvertDataToDataTable(true, false, 0);
                    foreach (DataColumn col in _dataTable.Columns)
                    {
                        dataGridView.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = col.ColumnName });
                    }

                    dataGridView.RowCount = _dataTable.Rows.Count;

                    dataGridView.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
                    // The header font is a bold 9-point font, readable on the dark header
                    // background set above.
                    dataGridView.ColumnHeadersDefaultCellStyle.Font = new Font(new Font("Yu Gothic UI", 9), FontStyle.Bold);

                    // Only the last cell of each failed row, the status cell, turns red.
                    foreach (var index in errorRowIndexes)
                    {
                        dataGridView.Rows[index].Cells[dataGridView.Rows[index].Cells.Count - 1].Style.ForeColor = Color.Red;
                    }

                    TextAlignmentByTypeData(_templateImport.DataToTable.Types);

                    dataGridView.Columns[0].Width = FunctionUtils.GetPixel(40, dataGridView);
                    // Clear header text
                    dataGridView.Columns[0].HeaderText = string.Empty;
                    // Set text alignment for cell
                    dataGridView.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    // Freeze first column
                    dataGridView.Columns[0].Frozen = true;
                    if (dataGridView.Rows.Count > 0)
                    {
                        int height = FunctionUtils.GetPixel(dataGridView.Rows[0].Height, dataGridView);
                        foreach (DataGridViewRow row in dataGridView.Rows)
                        {
                            row.Height = height;
                        }
                        dataGridView.SetWidthColumnDataGridView(true, false, dataGridView.Rows.Count > 100 ? 100 : dataGridView.Rows.Count);
                    }
                    else
                    {
                        AutoSizeColumns();
                    }
                }
            }
            else if (_verify != null && _verify.DataToTable != null)
            {
                lblTableName.Text = FunctionUtils.GetDisplayTableName(_verify.TableName, lblTableName);
                lblDateTime.Text = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                lblCommand.Text = _verify.Cmd;
                // A single row 3 is added with the verify caption and the error count text.
                tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize, 20F));
                tableLayoutPanel1.Controls.Add(new Label()
                {
                    Text = Languages._020020_477,
                    AutoSize = false,
                    Dock = DockStyle.Fill,
                    TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                    BackColor = Color.FromArgb(76, 92, 129),
                    ForeColor = Color.White,
                    Margin = new Padding(0),
                    Padding = new Padding(0)
                }, 0, 3);

                // When CountError is at most ErrorLimit, the label is CountVerifyError and a
                // suffix; otherwise a warning formatted with CountVerifyError comes first, then a
                // newline and the same count line. With CountError 3 and ErrorLimit 5 only the
                // count line is shown.
                tableLayoutPanel1.Controls.Add(new Label()
                {
                    Text = _verify.CountError <= _verify.ErrorLimit ? _verify.CountVerifyError + " " + Languages._020020_478 : string.Format(Languages.warning_maximum_error_limit, _verify.CountVerifyError.ToString()) + "\n" + _verify.CountVerifyError.ToString() + " " + Languages._020020_478,
                    AutoSize = false,
                    Dock = DockStyle.Fill,
                    TextAlign = System.Drawing.ContentAlignment.MiddleLeft,
                }, 1, 3);

                foreach (RowStyle rs in tableLayoutPanel2.RowStyles)
                {
                    rs.SizeType = SizeType.Percent;
                    rs.Height = FunctionUtils.GetPixel(150, tableLayoutPanel2);
                    break;
                }

                dataGridView.SetDoubleBuffer(true);
                dataGridView.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;

                // The display names become the first row of the Body list, changing the model in
                // place.
                _verify.DataToTable.Body.Insert(0, _verify.DataToTable.DisplayColumns);

                _dataTable = _verify.DataToTable.Body.ConvertDataToDataTable(true, false, 0);

                foreach (DataColumn col in _dataTable.Columns)
                {
                    dataGridView.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = col.ColumnName });
                }
                dataGridView.RowCount = _dataTable.Rows.Count;
                TextAlignmentByTypeData(_verify.DataToTable.Types);
                dataGridView.Columns[0].Width = FunctionUtils.GetPixel(40, dataGridView);
                // Clear header text
                dataGridView.Columns[0].HeaderText = string.Empty;
                // Set text alignment for cell
                dataGridView.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                // Freeze first column
                dataGridView.Columns[0].Frozen = true;


                if (dataGridView.Rows.Count > 0)
                {
                    int height = FunctionUtils.GetPixel(dataGridView.Rows[0].Height, dataGridView);
                    foreach (DataGridViewRow row in dataGridView.Rows)
                    {
                        row.Height = height;
                    }
                    dataGridView.SetWidthColumnDataGridView(true, false, dataGridView.Rows.Count > 100 ? 100 : dataGridView.Rows.Count);
                }
                else
                {
                    AutoSizeColumns();
                }
            }
            else if (_duplicates != null)
            {
                lblTableName.Text = FunctionUtils.GetDisplayTableName(_duplicates.TableName, lblTableName);
                lblDateTime.Text = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                lblCommand.Text = _duplicates.Cmd;

                // A single row 3 is added with the duplicates caption and the total.
                tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize, 20F));
                tableLayoutPanel1.Controls.Add(new Label()
                {
                    Text = Languages._020020_480,
                    AutoSize = false,
                    Dock = DockStyle.Fill,
                    TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                    BackColor = Color.FromArgb(76, 92, 129),
                    ForeColor = Color.White,
                    Margin = new Padding(0),
                    Padding = new Padding(0)
                }, 0, 3);

                // TotalDuplicates is inserted into the localized Duplicate_result format.
                tableLayoutPanel1.Controls.Add(new Label()
                {
                    Text = string.Format(Languages.Duplicate_result, _duplicates.TotalDuplicates),
                    AutoSize = false,
                    Dock = DockStyle.Fill,
                    TextAlign = System.Drawing.ContentAlignment.MiddleLeft
                }, 1, 3);

                foreach (RowStyle rs in tableLayoutPanel2.RowStyles)
                {
                    rs.SizeType = SizeType.Percent;
                    rs.Height = FunctionUtils.GetPixel(150, tableLayoutPanel2);
                    break;
                }

                dataGridView.SetDoubleBuffer(true);
                dataGridView.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;

                _duplicates.DataToTable.Body.Insert(0, _duplicates.DataToTable.DisplayColumns);

                _dataTable = _duplicates.DataToTable.Body.ConvertDataToDataTable(true, false, 0);

                foreach (DataColumn col in _dataTable.Columns)
                {
                    dataGridView.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = col.ColumnName });
                }
                dataGridView.RowCount = _dataTable.Rows.Count;
                TextAlignmentByTypeData(_duplicates.DataToTable.Types);
                dataGridView.Columns[0].Width = FunctionUtils.GetPixel(40, dataGridView);
                // Clear header text
                dataGridView.Columns[0].HeaderText = string.Empty;
                // Set text alignment for cell
                dataGridView.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                // Freeze first column
                dataGridView.Columns[0].Frozen = true;


                if (dataGridView.Rows.Count > 0)
                {
                    int height = FunctionUtils.GetPixel(dataGridView.Rows[0].Height, dataGridView);
                    foreach (DataGridViewRow row in dataGridView.Rows)
                    {
                        row.Height = height;
                    }
                    // Every data column, that is every column except column 0, is styled as a
                    // link, because a double-click on any data cell drills down with the values of
                    // the whole row.
                    for (int i = 0; i < dataGridView.Columns.Count; i++)
                    {
                        if (i != 0)
                        {
                            dataGridView.Columns[i].DefaultCellStyle.Font = new Font(dataGridView.DefaultCellStyle.Font, FontStyle.Underline);
                            dataGridView.Columns[i].DefaultCellStyle.ForeColor = Color.Blue;
                        }
                    }
                    dataGridView.SetWidthColumnDataGridView(true, false, dataGridView.Rows.Count > 100 ? 100 : dataGridView.Rows.Count);
                }
                else
                {
                    AutoSizeColumns();
                }
            }
            else if (_deviation != null && _deviation.DataToTable != null)
            {
                lblTableName.Text = FunctionUtils.GetDisplayTableName(_deviation.TableName, lblTableName);
                // Same count rule as the summary branch: RowCount minus one, never below 0, so
                // RowCount 1 shows 0.
                long tmp = _deviation.RowCount == 0 ? 0 : _deviation.RowCount - 1;
                lblDateTime.Text = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                lblCommand.Text = _deviation.Cmd;

                tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize, 20F));
                tableLayoutPanel1.Controls.Add(new Label()
                {
                    Text = Common_OutputNumber,
                    AutoSize = false,
                    Dock = DockStyle.Fill,
                    TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                    BackColor = Color.FromArgb(76, 92, 129),
                    ForeColor = Color.White,
                    Margin = new Padding(0),
                    Padding = new Padding(0)
                }, 0, 3);

                tableLayoutPanel1.Controls.Add(new Label()
                {
                    Text = tmp + Common_Number,
                    AutoSize = false,
                    Dock = DockStyle.Fill,
                    TextAlign = System.Drawing.ContentAlignment.MiddleLeft,
                }, 1, 3);

                foreach (RowStyle rs in tableLayoutPanel2.RowStyles)
                {
                    rs.SizeType = SizeType.Percent;
                    rs.Height = FunctionUtils.GetPixel(150, tableLayoutPanel2);
                    break;
                }

                dataGridView.SetDoubleBuffer(true);
                dataGridView.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;

                // The display names become the first row of the Body list before the conversion.
                _deviation.DataToTable.Body.Insert(0, _deviation.DataToTable.DisplayColumns);

                _dataTable = _deviation.DataToTable.Body.ConvertDataToDataTable(true, false, 0);

                foreach (DataColumn col in _dataTable.Columns)
                {
                    dataGridView.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = col.ColumnName });
                }
                dataGridView.RowCount = _dataTable.Rows.Count;
                TextAlignmentByTypeData(_deviation.DataToTable.Types);
                dataGridView.Columns[0].Width = FunctionUtils.GetPixel(40, dataGridView);
                // Clear header text
                dataGridView.Columns[0].HeaderText = string.Empty;
                // Set text alignment for cell
                dataGridView.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                // Freeze first column
                dataGridView.Columns[0].Frozen = true;


                if (dataGridView.Rows.Count > 0)
                {
                    int height = FunctionUtils.GetPixel(dataGridView.Rows[0].Height, dataGridView);
                    foreach (DataGridViewRow row in dataGridView.Rows)
                    {
                        row.Height = height;
                    }
                    dataGridView.SetWidthColumnDataGridView(true, false, dataGridView.Rows.Count > 100 ? 100 : dataGridView.Rows.Count);
                }
                else
                {
                    AutoSizeColumns();
                }
            }
            else if (_histogram != null && _histogram.DataToTable != null)
            {
                lblTableName.Text = FunctionUtils.GetDisplayTableName(_histogram.TableName, lblTableName);
                
                lblDateTime.Text = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                lblCommand.Text = _histogram.Cmd;

                // Numeric histograms get taller header rows and a row 3 with the detected minimum
                // and maximum, each shown as 0 when missing; character histograms skip that row.
                if (_histogram.IsFieldNumber)
                {
                    tableLayoutPanel2.RowStyles[0].SizeType = SizeType.Percent;
                    tableLayoutPanel2.RowStyles[0].Height = 400;

                    tableLayoutPanel2.RowStyles[1].SizeType = SizeType.AutoSize;
                    tableLayoutPanel2.RowStyles[1].Height = 100;

                    tableLayoutPanel1.RowStyles[0].SizeType = SizeType.AutoSize;
                    tableLayoutPanel1.RowStyles[1].SizeType = SizeType.AutoSize;
                    tableLayoutPanel1.RowStyles[2].SizeType = SizeType.AutoSize;

                    tableLayoutPanel1.RowStyles[0].Height = 20;
                    tableLayoutPanel1.RowStyles[1].Height = 20;
                    tableLayoutPanel1.RowStyles[2].Height = 25;

                    tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize, 35F));
                    tableLayoutPanel1.Controls.Add(new Label()
                    {
                        Text = Languages._020020_491,
                        AutoSize = false,
                        Dock = DockStyle.Fill,
                        TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                        BackColor = Color.FromArgb(76, 92, 129),
                        ForeColor = Color.White,
                        Margin = new Padding(0),
                        Padding = new Padding(0)
                    }, 0, 3);

                    tableLayoutPanel1.Controls.Add(new Label()
                    {
                        Text = string.Format(Languages._020020_492, _histogram.MinDetect ?? "0", _histogram.MaxDetect ?? "0"),
                        AutoSize = false,
                        Dock = DockStyle.Fill,
                        TextAlign = System.Drawing.ContentAlignment.MiddleLeft,
                    }, 1, 3);

                    
                }

                // For both histogram layouts, column 0 of the inner panel becomes a percent column
                // of 130 and column 1 an auto-sized column with a minimum of 100.
                tableLayoutPanel1.ColumnStyles[0].SizeType = SizeType.Percent;
                tableLayoutPanel1.ColumnStyles[0].Width = 130;
                
                tableLayoutPanel1.ColumnStyles[1].SizeType = SizeType.AutoSize;
                tableLayoutPanel1.ColumnStyles[1].Width = 100;

                

                foreach (RowStyle rs in tableLayoutPanel2.RowStyles)
                {
                    rs.SizeType = SizeType.Percent;
                    rs.Height = FunctionUtils.GetPixel(150, tableLayoutPanel2);
                    break;
                }

                // Unlike most branches, double buffering is not turned on again here; Load already
                // turned it on at its start.
                dataGridView.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;

                _histogram.DataToTable.Body.Insert(0, _histogram.DataToTable.DisplayColumns);

                _dataTable = _histogram.DataToTable.Body.ConvertDataToDataTable(true, false, 0);

                foreach (DataColumn col in _dataTable.Columns)
                {
                    dataGridView.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = col.ColumnName });
                }
                dataGridView.RowCount = _dataTable.Rows.Count;
                TextAlignmentByTypeData(_histogram.DataToTable.Types);
                dataGridView.Columns[0].Width = FunctionUtils.GetPixel(40, dataGridView);
                // Clear header text
                dataGridView.Columns[0].HeaderText = string.Empty;
                // Set text alignment for cell
                dataGridView.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                // Freeze first column
                dataGridView.Columns[0].Frozen = true;

                // Link style: right-aligned blue underlined text at 9 points in the control's font
                // family.
                var style3 = new DataGridViewCellStyle
                {
                    Alignment = DataGridViewContentAlignment.MiddleRight,
                    ForeColor = System.Drawing.Color.Blue,
                    Font = new System.Drawing.Font(this.Font.Name, 9F, FontStyle.Underline)
                };
                if (dataGridView.Rows.Count > 0)
                {
                    int height = FunctionUtils.GetPixel(dataGridView.Rows[0].Height, dataGridView);
                    foreach (DataGridViewRow row in dataGridView.Rows)
                    {
                        row.Height = height;
                    }
                    
                    // Column 1 of every row gets the link style, because column 1 is the only
                    // column the histogram double-click handler accepts.
                    for (int i = 0; i < dataGridView.RowCount; i++)
                    {
                        dataGridView.Rows[i].Cells[1].Style = style3;
                    }
                    dataGridView.SetWidthColumnDataGridView(true, false, dataGridView.Rows.Count > 100 ? 100 : dataGridView.Rows.Count);
                }
                else
                {
                    AutoSizeColumns();
                }
            }
            else if (_stratify != null)
            {
                // The stratify preview is built only when DataToTable or DataToPreview is present;
                // otherwise the grid stays empty.
                if(_stratify.DataToTable != null || _stratify.DataToPreview != null)
                {
                    lblTableName.Text = FunctionUtils.GetDisplayTableName(_stratify.TableName, lblTableName);
                    lblDateTime.Text = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                    lblCommand.Text = _stratify.Cmd;

                    // The stratify header layout uses the same sizes as the numeric histogram:
                    // outer rows 400 percent and auto-size 100, inner rows auto-sized with
                    // minimums 20, 20 and 25, and a row 3 at 35.
                    tableLayoutPanel2.RowStyles[0].SizeType = SizeType.Percent;
                    tableLayoutPanel2.RowStyles[0].Height = 400;

                    tableLayoutPanel2.RowStyles[1].SizeType = SizeType.AutoSize;
                    tableLayoutPanel2.RowStyles[1].Height = 100;

                    tableLayoutPanel1.RowStyles[0].SizeType = SizeType.AutoSize;
                    tableLayoutPanel1.RowStyles[1].SizeType = SizeType.AutoSize;
                    tableLayoutPanel1.RowStyles[2].SizeType = SizeType.AutoSize;

                    tableLayoutPanel1.RowStyles[0].Height = 20;
                    tableLayoutPanel1.RowStyles[1].Height = 20;
                    tableLayoutPanel1.RowStyles[2].Height = 25;

                    tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize, 35F));
                    tableLayoutPanel1.Controls.Add(new Label()
                    {
                        Text = Languages._020020_501,
                        AutoSize = false,
                        Dock = DockStyle.Fill,
                        TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                        BackColor = Color.FromArgb(76, 92, 129),
                        ForeColor = Color.White,
                        Margin = new Padding(0),
                        Padding = new Padding(0)
                    }, 0, 3);

                    tableLayoutPanel1.Controls.Add(new Label()
                    {
                        Text = string.Format(Languages._020020_492, _stratify.MinDetect ?? "0", _stratify.MaxDetect ?? "0"),
                        AutoSize = false,
                        Dock = DockStyle.Fill,
                        TextAlign = System.Drawing.ContentAlignment.MiddleLeft,
                    }, 1, 3);

                    tableLayoutPanel1.ColumnStyles[0].SizeType = SizeType.Percent;
                    tableLayoutPanel1.ColumnStyles[0].Width = 130;

                    tableLayoutPanel1.ColumnStyles[1].SizeType = SizeType.AutoSize;
                    tableLayoutPanel1.ColumnStyles[1].Width = 100;



                    foreach (RowStyle rs in tableLayoutPanel2.RowStyles)
                    {
                        rs.SizeType = SizeType.Percent;
                        rs.Height = FunctionUtils.GetPixel(150, tableLayoutPanel2);
                        break;
                    }

                    dataGridView.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;

                    _stratify.DataToTable.Body.Insert(0, _stratify.DataToTable.DisplayColumns);
                    // Stratify uses its service's own converter on the Body, with the header row
                    // in front, instead of ConvertDataToDataTable.
                    _dataTable = _stratifyService.ConvertDataStratifyToDataTable(_stratify.DataToTable.Body);
                    foreach (DataColumn col in _dataTable.Columns)
                    {
                        dataGridView.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = col.ColumnName });
                    }
                    dataGridView.RowCount = _dataTable.Rows.Count;
                    TextAlignmentByTypeData(_stratify.DataToTable.Types);
                    dataGridView.Columns[0].Width = FunctionUtils.GetPixel(40, dataGridView);
                    // Clear header text
                    dataGridView.Columns[0].HeaderText = string.Empty;
                    // Set text alignment for cell
                    dataGridView.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    // Freeze first column
                    dataGridView.Columns[0].Frozen = true;

                    // Link style shared with the histogram branch.
                    var style3 = new DataGridViewCellStyle
                    {
                        Alignment = DataGridViewContentAlignment.MiddleRight,
                        ForeColor = System.Drawing.Color.Blue,
                        Font = new System.Drawing.Font(this.Font.Name, 9F, FontStyle.Underline)
                    };

                    if (dataGridView.Rows.Count > 0)
                    {
                        int height = FunctionUtils.GetPixel(dataGridView.Rows[0].Height, dataGridView);
                        foreach (DataGridViewRow row in dataGridView.Rows)
                        {
                            row.Height = height;
                        }


                        // Column 1 is a link on every row except the last, matching the
                        // double-click handler, which ignores the last row.
                        for (int i = 0; i < dataGridView.RowCount - 1; i++)
                        {
                            dataGridView.Rows[i].Cells[1].Style = style3;
                        }
                        dataGridView.SetWidthColumnDataGridView(true, false, dataGridView.Rows.Count > 100 ? 100 : dataGridView.Rows.Count);
                    }
                    else
                    {
                        AutoSizeColumns();
                    }
                }
            }
        }

        /// <summary>
        /// Supplies each grid cell from `_dataTable` and sets its tooltip to the cell text.
        /// Summary, crosstab, age and sample evaluation results go through extra rules for the
        /// first cell of the last row and for the key cells of the summary total row.
        /// </summary>
        private void DataGridView_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            // These result kinds have no total-row rules, so every cell is a direct copy of the
            // DataTable value.
            if (_gapsModel != null
                || _benford != null
                || _templateImport != null
                || _duplicates != null
                || _sequence?.DataToTable != null
                || _verify?.DataToTable != null
                || _deviation?.DataToTable != null
                || _histogram != null
                || _stratify != null)
            {
                // DBNull or null values give an empty tooltip, because ToString on DBNull returns
                // an empty string and null is replaced by string.Empty.
                e.Value = _dataTable.Rows[e.RowIndex][e.ColumnIndex];
                string value = e.Value?.ToString() ?? string.Empty;
                // Tooltips are cut at 255 characters and get "..." appended, so a 300-character
                // value gives a 258-character tooltip; the cell value itself is not shortened.
                if(value.Length > 255)
                {
                    value= value.Substring(0, 255) + "..."; 
                }
                dataGridView[e.ColumnIndex, e.RowIndex].ToolTipText = value;
                return;
            }
            // For the last row's first cell, the total label is produced here without reading the
            // DataTable, and no tooltip is set for that cell.
            if (e.RowIndex == _dataTable.Rows.Count - 1 && e.ColumnIndex == 0)
            {
                // An age preview leaves e.Value unset on this cell, so it shows nothing.
                if (_age?.DataToPreview != null) return;
                if (_gapsModel != null) { return; }
                if (_benford != null) { return; }
                if (_duplicates != null) return;
                if (_sequence?.DataToTable != null) { return; }
                if (_templateImport?.DataToTable != null) return;
                if (_histogram != null) return;
                if (_stratify != null) return;

                else if (_crosstab != null && _crosstab.IsExportString)
                {
                    // A crosstab with IsExportString shows the real value, since its last row is
                    // data.
                    e.Value = _dataTable.Rows[e.RowIndex][e.ColumnIndex];
                    return;

                }
                else
                {
                    e.Value = Common_SUM;
                    return;
                }
            }
            else
            {
                // All other cells copy the DataTable value and get the shortened tooltip.
                e.Value = _dataTable.Rows[e.RowIndex][e.ColumnIndex];
                string value = e.Value?.ToString() ?? string.Empty;
                if (value.Length > 255)
                {
                    value = value.Substring(0, 255) + "...";
                }
                dataGridView[e.ColumnIndex, e.RowIndex].ToolTipText = value;
            }
            // On the summary total row, key columns are emptied, tooltip included, so only
            // aggregate columns show totals. Grid column c maps to display index c - 1; with key
            // index 0, grid column 1 on the last row is blank.
            if (e.RowIndex == _dataTable.Rows.Count - 1 && _summarize != null && _summarize.DataToTable != null)
            {
                if (GetIndexColumnsNoSum().Contains(e.ColumnIndex - 1) && e.ColumnIndex != 0)
                {
                    e.Value = string.Empty;
                    dataGridView[e.ColumnIndex, e.RowIndex].ToolTipText = "";
                    return;
                }

            }
        }

        /// <summary>
        /// Returns the display-column indexes whose names equal any entry of OldColumnNames,
        /// compared with Equals. For display columns A, B and Total with OldColumnNames A and B,
        /// the result is 0 and 1.
        /// </summary>
        private List<int> GetIndexColumnsNoSumCrosstab()
        {
            List<int> indexColumnsNoSum = new List<int>();
            for (int i = 0; i < _crosstab.DataToTable.DisplayColumns.Count; i++)
            {
                bool isContain = false;
                // The inner loop does not stop at the first match, but the flag only records that
                // a match was seen, so each index is added at most once even when OldColumnNames
                // repeats a name.
                foreach (var name in _crosstab.OldColumnNames)
                {
                    if (_crosstab.DataToTable.DisplayColumns[i].Equals(name))
                    {
                        isContain = true;
                    }
                }
                if (isContain)
                {
                    indexColumnsNoSum.Add(i);
                }
            }
            return indexColumnsNoSum;
        }

        /// <summary>
        /// Returns the display-column indexes whose names do not start with any prefix in
        /// `_preColumns`, which are the key columns of a summary result. For display columns Dept
        /// and one beginning with Common_SUM, the result is only 0.
        /// </summary>
        private List<int> GetIndexColumnsNoSum()
        {
            List<int> indexColumnsNoSum = new List<int>();
            for (int i = 0; i < _summarize.DataToTable.DisplayColumns.Count; i++)
            {
                bool isContain = false;
                foreach (var _preColumn in _preColumns)
                {
                    // Contains together with the Substring comparison amounts to a prefix test;
                    // the Substring call only runs after Contains has shown the name is at least
                    // as long as the prefix.
                    if (_summarize.DataToTable.DisplayColumns[i].Contains(_preColumn) && _summarize.DataToTable.DisplayColumns[i].Substring(0, _preColumn.Length) == _preColumn)
                    {
                        isContain = true;
                    }
                }
                if (!isContain)
                {
                    indexColumnsNoSum.Add(i);
                }
            }
            return indexColumnsNoSum;
        }

        /// <summary>
        /// Drill-down: turns the double-clicked row into a filter over the source table and opens a
        /// new preview tab through the service for the same command. Only the first matching result
        /// kind is handled; sample evaluation, gaps, sequence, benford, template import, verify and
        /// deviation results open nothing.
        /// </summary>
        private async void DataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Both tests must hold to return: a click on the header row or on column 0 ends here
            // unless the result is an age preview, whose link cells sit in column 0.
            if (e.RowIndex == -1 || e.ColumnIndex == 0)
                if (_age?.DataToPreview == null) return;
            try
            {
                if (_summarize != null && _summarize.DataToTable != null)
                {
                    // A click counts as a total-value click when the clicked column's header
                    // starts with an aggregate prefix or the row is the last one; such clicks open
                    // nothing.
                    bool isTotalValueClick = false;
                    foreach (var _preColumn in _preColumns)
                    {
                        if (dataGridView.Columns[e.ColumnIndex].HeaderText.StartsWith(_preColumn) || e.RowIndex == dataGridView.RowCount - 1)
                        {
                            isTotalValueClick = true;
                            break;
                        }
                    }
                    // The key-column list is computed before the loop, so each column check below
                    // is a lookup in this list.
                    var columnIndexes = GetIndexColumnsNoSum();
                    if (!isTotalValueClick)
                    {
                        // The source table must be found and its file must exist; otherwise an
                        // error has already been shown and nothing opens.
                        var result = await GetTableDataByTableName(_summarize.TableName, _summarize.ParsedModel.IsReferenceTable, _summarize.ParsedModel.ReferenceProjectName);
                        if (!result)
                        {
                            return;
                        }
                        List<string> ifstmts = new List<string>();

                        // The original filter is wrapped in parentheses so its own AND or OR terms
                        // stay grouped when the key conditions are joined to it.
                        if (!string.IsNullOrEmpty(_summarize.Ifstm))
                        {
                            ifstmts.Add("(" + _summarize.Ifstm + ")");
                        }
                        // Only key columns up to the clicked column join the filter: display index
                        // i maps to grid column i + 1, and i stops before e.ColumnIndex. Clicking
                        // grid column 3 with keys at display indexes 0 and 1 uses grid columns 1
                        // and 2.
                        for (int i = 0; i < e.ColumnIndex; i++)
                        {
                            if (columnIndexes.Contains(i))
                            {
                                // In virtual mode, reading Value asks the value handler, so this
                                // is the displayed text from `_dataTable`.
                                string value = dataGridView.Rows[e.RowIndex].Cells[i + 1].Value.ToString();
                                string columnName = dataGridView.Columns[i + 1].HeaderText.ToString();
                                string ifstmt = string.Empty;

                                // A condition is built only when the header matches a schema
                                // DisplayName; an unmatched key column is skipped.
                                var s = _tableData.Schemas?.FirstOrDefault(s => s.DisplayName == columnName);
                                if (s != null)
                                {
                                    // Numeric categories N and F compare without quotes after
                                    // removing thousands separators, so 1,200 becomes `[Amount] =
                                    // 1200`. In every category the error display string is
                                    // replaced by AppConstant.VALUE_FILTER_ERROR.
                                    if (s.Category == "N" || s.Category == "F")
                                    {
                                        string valueCondition = value.Replace(",", "");
                                        if (value.Equals(AppConstant.VALUE_CELL_ERROR_STRING))
                                        {
                                            valueCondition = AppConstant.VALUE_FILTER_ERROR;
                                        }
                                        ifstmt = "[" + columnName + "] = " + valueCondition;
                                    }
                                    else if (s.Category == "D")
                                    {
                                        // Dates are converted with the column's DisplayFormat and
                                        // wrapped in backticks; the opening parenthesis is written
                                        // before the column name and tmpValue brings the closing
                                        // one, giving ``([Date] = `value`)``.
                                        string tmpValue = string.Empty;
                                        string symbol = "`";
                                        if (value.Equals(AppConstant.VALUE_CELL_ERROR_STRING))
                                        {
                                            tmpValue = AppConstant.VALUE_FILTER_ERROR + ")";
                                        }
                                        else
                                        {
                                            tmpValue = symbol;
                                            tmpValue += value.ToString().convertDatetimeStringToCondition(s.DisplayFormat);
                                            tmpValue = tmpValue + symbol + ")";
                                        }
                                        ifstmt = "([" + columnName + "] = " + tmpValue;
                                    }
                                    else
                                    {
                                        // Other categories become quoted strings. Backslashes are
                                        // doubled before double quotes are escaped, so the
                                        // backslashes added for quotes are not doubled again:
                                        // `a"b` becomes `"a\"b"`.
                                        string valueCondition = "\"" + value.ToString().Replace(@"\", @"\\").Replace(@"""", @"\""") + "\"";
                                        if (value.Equals(AppConstant.VALUE_CELL_ERROR_STRING))
                                        {
                                            valueCondition = AppConstant.VALUE_FILTER_ERROR;
                                        }
                                        ifstmt = "[" + columnName + "] = " + valueCondition;
                                    }
                                    ifstmts.Add(ifstmt);
                                }
                            }

                        }
                        // All parts are joined with AND inside one more pair of parentheses: the
                        // original filter x > 1 and key Dept = Sales give `((x > 1) AND [Dept] =
                        // "Sales")`. When there are no parts at all, an error naming the table is
                        // shown.
                        if (ifstmts.Any())
                        {
                            // The new model carries only the filter, the loaded table and a
                            // SUMMARIZE command, with IsPreview set, and summaryService opens the
                            // tab from it.
                            var model = new SummaryExecResModel
                            {
                                Ifstm = "(" + string.Join(" AND ", ifstmts) + ")",
                                TableObj = _tableData,
                                ParsedModel = new ParsedModel { Command = "SUMMARIZE" },
                                IsPreview = true
                            };
                            summaryService.HandleSummaryOpenTab(model);
                        }
                        else
                        {
                            // This is the same error message used when the table cannot be loaded,
                            // formatted with the table name shown in the label.
                            MessageUtil.ShowErrorMessage(string.Format(Languages._020020_024, lblTableName.Text));
                        }

                        return;
                    };
                }
                else if (_age != null && _age.DataToPreview != null)
                {
                    // Only a double-click in column 0 of a row listed in `_indexRowAge` drills
                    // down; the filter text itself comes from the hidden last column of that row.
                    foreach (var i in _indexRowAge)
                    {
                        if (e.RowIndex == i && e.ColumnIndex == 0)
                        {

                            List<string> ifstmts = new List<string>();
                            // A null or empty original filter adds nothing, so the final filter is
                            // then just the row's own condition in parentheses.
                            if (_age.Ifstm != null && _age.Ifstm != string.Empty)
                            {
                                ifstmts.Add("(" + _age.Ifstm + ")");
                            }
                            // The hidden last column already holds a complete condition for the
                            // row, so no schema lookup is needed for age.
                            string ifstmt = dataGridView.Rows[e.RowIndex].Cells[dataGridView.ColumnCount - 1].Value.ToString();
                            var result = await GetTableDataByTableName(_age.TableName, _age.ParsedModel.IsReferenceTable, _age.ParsedModel.ReferenceProjectName);
                            if (!result)
                            {
                                return;
                            }
                            ifstmts.Add(ifstmt);
                            // The new age model carries the joined filter, the loaded table and an
                            // AGE command, with IsPreview set.
                            var model = new AgeExecResModel
                            {
                                Ifstm = "(" + string.Join(" AND ", ifstmts) + ")",
                                TableObj = _tableData,
                                ParsedModel = new ParsedModel { Command = "AGE" },
                                IsPreview = true
                            };
                            _statisticDataService.HandleAgeOpenTab(model);

                        }
                    }
                    return;
                }
                else if (_duplicates != null && _duplicates.DataToTable != null)
                {
                    // Every display column takes part, so the filter matches all values of the
                    // clicked row; the base filter here is ParsedModel.FilterCondition rather than
                    // Ifstm.
                    var columnIndexes = new List<int>();
                    for (int i = 0; i < _duplicates.DataToTable.DisplayColumns.Count; i++)
                    {
                        columnIndexes.Add(i);
                    }
                    var result = await GetTableDataByTableName(_duplicates.TableName, _duplicates.ParsedModel.IsReferenceTable, _duplicates.ParsedModel.ReferenceProjectName);
                    if (!result)
                    {
                        return;
                    }
                    List<string> ifstmts = new List<string>();

                    if (!string.IsNullOrEmpty(_duplicates.ParsedModel.FilterCondition))
                    {
                        ifstmts.Add("(" + _duplicates.ParsedModel.FilterCondition + ")");
                    }
                    for (int i = 0; i < columnIndexes.Count; i++)
                    {
                        string value = dataGridView.Rows[e.RowIndex].Cells[i + 1].Value.ToString();
                        string columnName = dataGridView.Columns[i + 1].HeaderText.ToString();
                        string ifstmt = string.Empty;
                        // Each schema whose DisplayName equals the header adds a condition,
                        // following the same category rules as the summary drill-down.
                        for (int j = 0; j < _tableData.Schemas.ToList().Count(); j++)
                        {
                            if (_tableData.Schemas.ToList()[j].DisplayName == columnName)
                            {
                                if (_tableData.Schemas.ToList()[j].Category == "N" || _tableData.Schemas.ToList()[j].Category == "F")
                                {
                                    var valueCondition = value.Replace(",", "");
                                    if (value.Equals(AppConstant.VALUE_CELL_ERROR_STRING))
                                    {
                                        valueCondition = AppConstant.VALUE_FILTER_ERROR;
                                    }
                                    ifstmt = "[" + columnName + "] = " + valueCondition;
                                }
                                else if (_tableData.Schemas.ToList()[j].Category == "D")
                                {
                                    string tmpValue = string.Empty;
                                    string symbol = "`";
                                    if (value.Equals(AppConstant.VALUE_CELL_ERROR_STRING))
                                    {
                                        tmpValue = AppConstant.VALUE_FILTER_ERROR + ")";
                                    }
                                    else
                                    {
                                        tmpValue = symbol;
                                        tmpValue += value.ToString().convertDatetimeStringToCondition(_tableData.Schemas.ToList()[j].DisplayFormat);
                                        tmpValue = tmpValue + symbol + ")";
                                    }
                                    ifstmt = "([" + columnName + "] = " + tmpValue;
                                }
                                else
                                {
                                    var valueCondition = "\"" + value.ToString().Replace(@"\", @"\\").Replace(@"""", @"\""") + "\"";
                                    if (value.Equals(AppConstant.VALUE_CELL_ERROR_STRING))
                                    {
                                        valueCondition = AppConstant.VALUE_FILTER_ERROR;
                                    }
                                    ifstmt = "[" + columnName + "] = " + valueCondition;
                                }
                                ifstmts.Add(ifstmt);
                            }
                        }
                    }
                    if (ifstmts.Any())
                    {
                        // The new model carries the joined filter, the loaded table and a
                        // DUPLICATES command, with IsPreview set.
                        var model = new DuplicatesExecResModel
                        {
                            Ifstm = "(" + string.Join(" AND ", ifstmts) + ")",
                            TableObj = _tableData,
                            ParsedModel = new ParsedModel { Command = "DUPLICATES" },
                            IsPreview = true
                        };
                        _duplicateService.HandleDuplicateOpenTab(model);
                    }
                    else
                    {
                        MessageUtil.ShowErrorMessage(string.Format(Languages._020020_024, lblTableName.Text));
                    }

                    return;
                }
                else if (_crosstab != null && _crosstab.DataToTable != null)
                {
                    // A click is a total-value click when its column is not in OldColumnNames, or
                    // OldColumnNames is null; for a key column, the last row is the total row
                    // unless IsExportString is set. In that case the index compared is RowCount,
                    // which no row has, so no row counts as a total.
                    bool isTotalValueClick = false;
                    // the click outside the range of columns, do nothing
                    if (e.ColumnIndex < 0 || e.ColumnIndex >= dataGridView.Columns.Count)
                        return;
                    // The null-conditional with `?? false` treats a missing OldColumnNames list as
                    // "not a key column".
                    if (!(_crosstab.OldColumnNames?.Contains(dataGridView.Columns[e.ColumnIndex].HeaderText) ?? false))
                    {
                        isTotalValueClick = true;
                    }
                    else
                    {
                        // Example: with 10 rows and IsExportString false, row 9 is the total row;
                        // with IsExportString true, no row matches.
                        if (e.RowIndex == (_crosstab.IsExportString ? dataGridView.RowCount : dataGridView.RowCount - 1))
                        {
                            isTotalValueClick = true;
                        }
                    }

                    var columnIndexes = GetIndexColumnsNoSumCrosstab();
                    if (!isTotalValueClick)
                    {
                        // The source table is loaded only for a key-cell click, after the
                        // total-value test above.
                        var result = await GetTableDataByTableName(_crosstab.TableName, _crosstab.ParsedModel.IsReferenceTable, _crosstab.ParsedModel.ReferenceProjectName);
                        if (!result)
                        {
                            return;
                        }
                        List<string> ifstmts = new List<string>();
                        if (!string.IsNullOrEmpty(_crosstab.ParsedModel.FilterCondition))
                        {
                            ifstmts.Add("(" + _crosstab.ParsedModel.FilterCondition + ")");
                        }
                        // The same filter rules as the summary drill-down apply, using the
                        // crosstab's key columns and ParsedModel.FilterCondition as the base
                        // filter.
                        for (int i = 0; i < e.ColumnIndex; i++)
                        {
                            if (columnIndexes.Contains(i))
                            {
                                string value = dataGridView.Rows[e.RowIndex].Cells[i + 1].Value.ToString();
                                string columnName = dataGridView.Columns[i + 1].HeaderText.ToString();
                                string ifstmt = string.Empty;

                                var s = _tableData.Schemas?.FirstOrDefault(s => s.DisplayName == columnName);
                                if (s != null)
                                {
                                    if (s.Category == "N" || s.Category == "F")
                                    {
                                        string valueCondition = value.Replace(",", "");
                                        if (value.Equals(AppConstant.VALUE_CELL_ERROR_STRING))
                                        {
                                            valueCondition = AppConstant.VALUE_FILTER_ERROR;
                                        }
                                        ifstmt = "[" + columnName + "] = " + valueCondition;
                                    }
                                    else if (s.Category == "D")
                                    {
                                        string tmpValue = string.Empty;
                                        string symbol = "`";
                                        if (value.Equals(AppConstant.VALUE_CELL_ERROR_STRING))
                                        {
                                            tmpValue = AppConstant.VALUE_FILTER_ERROR + ")";
                                        }
                                        else
                                        {
                                            tmpValue = symbol;
                                            tmpValue += value.ToString().convertDatetimeStringToCondition(s.DisplayFormat);
                                            tmpValue = tmpValue + symbol + ")";
                                        }
                                        ifstmt = "([" + columnName + "] = " + tmpValue;
                                    }
                                    else
                                    {
                                        string valueCondition = "\"" + value.ToString().Replace(@"\", @"\\").Replace(@"""", @"\""") + "\"";
                                        if (value.Equals(AppConstant.VALUE_CELL_ERROR_STRING))
                                        {
                                            valueCondition = AppConstant.VALUE_FILTER_ERROR;
                                        }
                                        ifstmt = "[" + columnName + "] = " + valueCondition;
                                    }
                                    ifstmts.Add(ifstmt);
                                }
                            }

                        }
                        if (ifstmts.Any())
                        {
                            // The new model carries the joined filter, the loaded table and a
                            // CROSSTAB command, with IsPreview set.
                            var model = new CrossTotalExecResModel
                            {
                                Ifstm = "(" + string.Join(" AND ", ifstmts) + ")",
                                TableObj = _tableData,
                                ParsedModel = new ParsedModel { Command = "CROSSTAB" },
                                IsPreview = true
                            };
                            _crossTabTotalService.HandleCrossTotalOpenTab(model);
                        }
                        else
                        {
                            MessageUtil.ShowErrorMessage(string.Format(Languages._020020_024, lblTableName.Text));
                        }

                        return;
                    };
                }
                else if (_histogram != null && _histogram.DataToTable != null)
                {
                    // Only column 1, the link column, reacts.
                    if (e.ColumnIndex == 1)
                    {
                        List<int> columnIndexes = new List<int>();
                        for (int i = 0; i < _histogram.DataToTable.DisplayColumns.Count; i++)
                        {
                            columnIndexes.Add(i);
                        }

                        var result = await GetTableDataByTableName(_histogram.TableName, _histogram.ParsedModel.IsReferenceTable, _histogram.ParsedModel.ReferenceProjectName);
                        if (!result)
                        {
                            return;
                        }

                        List<string> ifstmts = new List<string>();
                        if (_histogram.Ifstm != null && _histogram.Ifstm != string.Empty)
                        {
                            ifstmts.Add("(" + _histogram.Ifstm + ")");
                        }

                        // The value comes from column 1 of the clicked row, read through the value
                        // handler.
                        string value = dataGridView.Rows[e.RowIndex].Cells[1].Value.ToString();
                        string columnName = dataGridView.Columns[1].HeaderText.ToString();
                        // For numeric histograms the schema is matched by HistogramField instead
                        // of the column 1 header.
                        if (_histogram.IsFieldNumber)
                        {
                            columnName = _histogram.HistogramField ?? "";
                        }
                        string ifstmt = string.Empty;

                        for (int j = 0; j < _tableData.Schemas.ToList().Count; j++)
                        {
                            if (_tableData.Schemas.ToList()[j].DisplayName == columnName)
                            {
                                // Character categories C or str filter on the clicked value,
                                // quoted and escaped as in the summary drill-down.
                                if (_tableData.Schemas.ToList()[j].Category == "C" || _tableData.Schemas.ToList()[j].Category == "str")
                                {
                                    string valueCondition = "\"" + value.ToString().Replace(@"\", @"\\").Replace(@"""", @"\""") + "\"";
                                    if (value.Equals(AppConstant.VALUE_CELL_ERROR_STRING))
                                    {
                                        valueCondition = AppConstant.VALUE_FILTER_ERROR;
                                    }
                                    ifstmt = "[" + columnName + "] = " + valueCondition;
                                    ifstmts.Add(ifstmt);
                                }
                                else if (_tableData.Schemas.ToList()[j].Category == "N" || _tableData.Schemas.ToList()[j].Category == "F"
                                    || _tableData.Schemas.ToList()[j].Category == "int64" || _tableData.Schemas.ToList()[j].Category == "float64")
                                {
                                    // Numeric categories N, F, int64 or float64 use the interval
                                    // condition at the clicked row's index in ListIntervalGroup,
                                    // so a click on row 2 uses entry 2.
                                    if (_histogram.ListIntervalGroup != null && _histogram.ListIntervalGroup.Count > 0)
                                    {
                                        ifstmt = _histogram.ListIntervalGroup[e.RowIndex];
                                    }
                                    ifstmts.Add(ifstmt);
                                }
                            }
                        }
                        if (ifstmts.Any())
                        {
                            // The new model carries the joined filter, the loaded table and a
                            // HISTOGRAM command, with IsPreview set.
                            var model = new HistogramExecResModel
                            {
                                Ifstm = "(" + string.Join(" AND ", ifstmts) + ")",
                                TableObj = _tableData,
                                ParsedModel = new ParsedModel { Command = "HISTOGRAM" },
                                IsPreview = true
                            };
                            _histogramService.HandleHistogramOpenTab(model);
                        }
                        else
                        {
                            MessageUtil.ShowErrorMessage(string.Format(Languages._020020_024, lblTableName.Text));
                        }

                        return;
                    };
                    return;
                }
                else if (_stratify != null && _stratify.DataToTable != null)
                {
                    // Column 1 of any row except the last reacts. The condition is the
                    // ListIntervalGroup entry at the clicked row index, added once the column 1
                    // header matches a schema field.
                    if (e.ColumnIndex == 1 && e.RowIndex < dataGridView.RowCount - 1)
                    {
                        List<int> columnIndexes = new List<int>();
                        for (int i = 0; i < _stratify.DataToTable.DisplayColumns.Count; i++)
                        {
                            columnIndexes.Add(i);
                        }

                        var result = await GetTableDataByTableName(_stratify.TableName, _stratify.ParsedModel.IsReferenceTable, _stratify.ParsedModel.ReferenceProjectName);
                        if (!result)
                        {
                            return;
                        }

                        List<string> ifstmts = new List<string>();
                        if (_stratify.Ifstm != null && _stratify.Ifstm != string.Empty)
                        {
                            ifstmts.Add("(" + _stratify.Ifstm + ")");
                        }
                        string value = dataGridView.Rows[e.RowIndex].Cells[1].Value.ToString();
                        string columnName = dataGridView.Columns[1].HeaderText.ToString();
                        
                        string ifstmt = string.Empty;

                        for (int j = 0; j < _tableData.Schemas.ToList().Count; j++)
                        {
                            if (_tableData.Schemas.ToList()[j].DisplayName == columnName)
                            {
                                // The row index is used directly as the interval index, so row 0
                                // maps to the first interval.
                                if (_stratify.ListIntervalGroup != null && _stratify.ListIntervalGroup.Count > 0)
                                {
                                    ifstmt = _stratify.ListIntervalGroup[e.RowIndex];
                                }
                                ifstmts.Add(ifstmt);
                            }
                        }
                        if (ifstmts.Any())
                        {
                            // The new model carries the joined filter, the loaded table and a
                            // STRATIFY command, with IsPreview set.
                            var model = new StratifyExecResModel
                            {
                                Ifstm = "(" + string.Join(" AND ", ifstmts) + ")",
                                TableObj = _tableData,
                                ParsedModel = new ParsedModel { Command = "STRATIFY" },
                                IsPreview = true
                            };
                            _stratifyService.HandleStratifyOpenTab(model);
                        }
                        else
                        {
                            MessageUtil.ShowErrorMessage(String.Format(Languages._020020_024, lblTableName.Text));
                        }

                        return;
                    }
                
                }
            }
            catch (FormatException)
            {
                // A FormatException raised while building a filter is shown as an error message;
                // other exceptions are not caught here.
                MessageUtil.ShowErrorMessage(Languages._020020_229);
            }
        }

        /// <summary>
        /// Loads the source table named by a result into `_tableData` and checks that its file
        /// exists. It returns false after showing an error when either check fails.
        /// </summary>
        private async Task<bool> GetTableDataByTableName(string tableName, bool isReferenceTable, string referenceProjectName)
        {
            // The reference flags are static settings written before the lookup and left set
            // afterwards, so any code reading them later sees this table's values.
            AppSettingUtils.IsReferencePrimaryTable = isReferenceTable;
            AppSettingUtils.ReferenceProjectNamePrimaryTable = referenceProjectName;
            _tableData = await _tableService.GetTableByTableName(tableName);
            if (_tableData == null)
            {
                MessageUtil.ShowErrorMessage(string.Format(Languages._020020_024, tableName));
                return false;
            }
            string tableForderPathProject;
            // A reference table's file lies under the folder of its MivenorPath; any other table
            // lies under the folder of the last opened project. Both add 04_table and the table's
            // FileFullPath, so folder P and path `a\t` give `P\04_table\a\t`.
            if (_tableData.IsReferenceTable)
            {
                tableForderPathProject = System.IO.Path.Combine(Path.GetDirectoryName(_tableData.MivenorPath), "04_table", _tableData.FileFullPath);
            }
            else
            {
                tableForderPathProject = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table", _tableData.FileFullPath);
            }

            var path = System.IO.Path.Combine(tableForderPathProject);
            // A table that is found but whose file is missing gets the same error as a table that
            // is not found.
            if (!System.IO.File.Exists(path))
            {
                MessageUtil.ShowErrorMessage(string.Format(Languages._020020_024, tableName));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Aligns each data column by its type: str is left-aligned, any other type is
        /// right-aligned. Grid column i reads `types[i - 1]` because column 0 has no type entry, so
        /// types needs at least one entry per data column.
        /// </summary>
        private void TextAlignmentByTypeData(List<string> types)
        {
            for (int i = 1; i < dataGridView.Columns.Count; i++)
            {
                if (types[i - 1] == "str")
                {
                    this.dataGridView.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                }
                else
                {
                    this.dataGridView.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                }
            }
        }

        /// <summary>
        /// Paints sortable column headers itself, and removes the borders of the age-layout rows
        /// chosen by IsTheSameCellValue.
        /// </summary>
        private void DataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Columns added as DataGridViewTextBoxColumn are sortable by default, so this covers
            // every header cell except the top-left one at column -1.
            if (e.RowIndex == -1 && e.ColumnIndex >= 0 && dataGridView.Columns[e.ColumnIndex].SortMode != DataGridViewColumnSortMode.NotSortable)
            {
                e.PaintBackground(e.CellBounds, false);
                // The text is drawn centred in black inside the cell rectangle inset by 3 pixels
                // on each side, and Handled stops the default header painting.
                Rectangle r2 = new Rectangle(e.CellBounds.X + 3, e.CellBounds.Y + 3, e.CellBounds.Width - 6, e.CellBounds.Height - 6);
                using (StringFormat sf2 = new StringFormat())
                {
                    sf2.Alignment = StringAlignment.Center;
                    sf2.LineAlignment = StringAlignment.Center;
                    e.Graphics.DrawString(e.FormattedValue.ToString(), e.CellStyle.Font, Brushes.Black, r2, sf2);
                }
                e.Handled = true;
            }
            if (dataGridView.Visible)
            {
                // Data cells of the chosen rows get no borders, so those rows look merged with
                // their neighbours; header cells are skipped by the row test.
                if (e.RowIndex != -1 && this.IsTheSameCellValue(e.RowIndex, this.dataGridView))
                {
                    e.AdvancedBorderStyle.All = DataGridViewAdvancedCellBorderStyle.None;
                }
            }
        }

        /// <summary>
        /// Returns true only in the age layout: for a row directly above an IndexRowField or
        /// IndexRowKeyField row, for those rows themselves, and for the last row. With
        /// IndexRowField {5}, rows 4 and 5 qualify.
        /// </summary>
        private bool IsTheSameCellValue(int row, DataGridView dataGridView)
        {
            if (this.dataTableAgeModel != null)
            {
                // Each call in the age layout also sets the grid to cell selection, as a side
                // effect of painting.
                dataGridView.SelectionMode = DataGridViewSelectionMode.CellSelect;
                if (this.dataTableAgeModel.IndexRowField.Count > 0)
                {
                    foreach (var indexRow in this.dataTableAgeModel.IndexRowField)
                    {
                        // `indexRow - 1` selects the row just above a listed row, so the border
                        // between the two is removed as well.
                        if (row == indexRow - 1)
                        {
                            return true;
                        }
                    }
                }
                if (this.dataTableAgeModel.IndexRowKeyField.Count > 0)
                {
                    foreach (var indexRow in this.dataTableAgeModel.IndexRowKeyField)
                    {
                        if (row == indexRow -1)
                        {
                            return true;
                        }
                    }
                }
                // The last row is borderless too, so the bottom of the age table has no cell
                // borders.
                if (this.dataTableAgeModel.IndexRowField.Contains(row) || this.dataTableAgeModel.IndexRowKeyField.Contains(row) || row == dataGridView.Rows.Count - 1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The hand cursor on hover, reset by LblCommand_MouseLeave, marks the command label as
        /// clickable.
        /// </summary>
        private void LblCommand_MouseHover(object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Reopens the dialog of the command shown in the label. When more than one log exists and
        /// the last log has options and a success status, the source tables from the first log and,
        /// with three logs, from the second log must still exist before the dialog opens with the
        /// saved options.
        /// </summary>
        private async void LblCommand_Click(object sender, System.EventArgs e)
        {
            var logs = await _logService.GetLogByCommand(lblCommand.Text);

            // An empty or missing log list shows an error formatted with an empty argument, and
            // nothing opens.
            if (logs == null || logs.Count == 0)
            {
                MessageUtil.ShowErrorMessage(string.Format(Languages._020020_0001, ""));
                return;
            }

            // The last log decides the command and carries the saved options; Status must be true
            // for the dialog to open.
            if (logs.Count > 1 && logs.Last().CommandOptions != null && logs.Last().Status)
            {
                // Reference information from the logs is set before any table lookup, so the
                // lookups below run with it.
                FunctionUtils.SetReferenceInfoByListLogDetail(logs);
                Table tableData = null;
                if(logs.Count >= 2)
                {
                    // SourceTable paths are stored in full; removing the project's 04_table folder
                    // and a backslash turns them into a path relative to that folder, so
                    // `P\04_table\a\t` becomes `a\t`.
                    var tableForderPathProject = System.IO.Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
                    // Template import has no source table, so the first log is not checked for it.
                    if (logs.Last().Command != "TEMPLATE IMPORT")
                    {
                        tableData = await _tableService.GetTableInfoByPath(logs.First().SourceTable.Replace(tableForderPathProject + "\\", ""), true);
                        if (tableData == null || !System.IO.File.Exists(logs.First().SourceTable))
                        {
                            MessageUtil.ShowErrorMessage(string.Format(Languages._020020_024, System.IO.Path.GetFileNameWithoutExtension(logs.First().SourceTable)));
                            return;
                        }
                    }
                    // With exactly three logs, the second log's source table must also exist,
                    // although only the first table is passed to the dialog.
                    if (logs.Count == 3)
                    {
                        var tableData1 = await _tableService.GetTableInfoByPath(logs[1].SourceTable.Replace(tableForderPathProject + "\\", ""), true);
                        if (tableData1 == null || !System.IO.File.Exists(logs[1].SourceTable))
                        {
                            MessageUtil.ShowErrorMessage(string.Format(Languages._020020_024, System.IO.Path.GetFileNameWithoutExtension(logs[1].SourceTable)));
                            return;
                        }
                    }
                }
                // Each known command deserializes its saved options into its own model type and
                // opens the matching form modally, owned by this control, with the source table;
                // an unknown command opens nothing.
                switch (logs.Last().Command)
                {
                    case "SUMMARIZE":
                        var summarizeCommandOptions = JsonSerializer.Deserialize<CommandOptionsSummaryModel>(logs.Last().CommandOptions);
                        new SummaryForm { TableObj = tableData, CommandOptions = summarizeCommandOptions }.ShowDialog(this);
                        break;
                    case "CROSSTAB":
                        var crosstotalCommandOption = JsonSerializer.Deserialize<CommandOptionsCrosstabModel>(logs.Last().CommandOptions);
                        new CrossTotalForm { TableObj = tableData, CommandOptions = crosstotalCommandOption }.ShowDialog(this);
                        break;
                    case "AGE":
                        var agecmt = JsonSerializer.Deserialize<CommandOptionsAgeModel>(logs.Last().CommandOptions);
                        new StatisticDataForm { TableObj = tableData, CommandOptions = agecmt }.ShowDialog(this);
                        break;
                    case "EVALUATE":
                        var evaluateCommandOption = JsonSerializer.Deserialize<CommandOptionsSampleEvaluationModel>(logs.Last().CommandOptions);
                        new SampleEvaluationForm { TableObj = tableData, CommandOptions = evaluateCommandOption }.ShowDialog(this);
                        break;
                    case "COMPLEMENT":
                        var complementCommandOption = JsonSerializer.Deserialize<CommandOptionsComplementModel>(logs.Last().CommandOptions);
                        new ComplementForm { TableObj = tableData, CommandOptions = complementCommandOption }.ShowDialog(this);
                        break;
                    case "GAPS":
                        var gapsCommandOption = JsonSerializer.Deserialize<CommandOptionsGapsModel>(logs.Last().CommandOptions);
                        new GapsForm { TableObj = tableData, CommandOptions = gapsCommandOption }.ShowDialog(this);
                        break;
                    case "BENFORD":
                        var benfordCommandOption = JsonSerializer.Deserialize<CommandOptionsBenfordModel>(logs.Last().CommandOptions);
                        new BenfordForm { TableObj = tableData, CommandOptions = benfordCommandOption }.ShowDialog(this);
                        break;
                    case "SEQUENCE":
                        var sequenceCommandOption = JsonSerializer.Deserialize<CommandOptionsSortModel>(logs.Last().CommandOptions);
                        new global::Forms.SequenceForm { TableObj = tableData, CommandOptions = sequenceCommandOption }.ShowDialog(this);
                        break;
                    case "VERIFY":
                        var verifyCommandOption = JsonSerializer.Deserialize<CommandOptionsVerifyModel>(logs.Last().CommandOptions);
                        new global::Forms.VerifyForm { TableObj = tableData, CommandOptions = verifyCommandOption }.ShowDialog(this);
                        break;
                    case "DUPLICATES":
                        var duplicatesCommandOption = JsonSerializer.Deserialize<CommandOptionsDuplicatesModel>(logs.Last().CommandOptions);
                        new DuplicatesForm { TableObj = tableData, CommandOptions = duplicatesCommandOption }.ShowDialog(this);
                        break;
                    case "FUZZYDUP":
                        var fuzzydupCommandOption = JsonSerializer.Deserialize<CommandOptionsFuzzydupModel>(logs.Last().CommandOptions);
                        new FuzzydupForm { TableObj = tableData, CommandOptions = fuzzydupCommandOption }.ShowDialog(this);
                        break;
                    case "DEVIATION":
                        var deviationCommandOption = JsonSerializer.Deserialize<CommandOptionsDeviationModel>(logs.Last().CommandOptions);
                        new DeviationForm{ TableObj = tableData, CommandOptions = deviationCommandOption }.ShowDialog(this);
                        break;
                    case "HISTOGRAM":
                        var histogramCommandOption = JsonSerializer.Deserialize<CommandOptionsHistogramModel>(logs.Last().CommandOptions);
                        new global::Forms.HistogramForm { TableObj = tableData, CommandOptions = histogramCommandOption }.ShowDialog(this);
                        break;
                    case "STRATIFY":
                        var stratifyCommandOption = JsonSerializer.Deserialize<CommandOptionsStratifyModel>(logs.Last().CommandOptions);
                        new global::Forms.StratifyForm { TableObj = tableData, CommandOptions = stratifyCommandOption }.ShowDialog(this);
                        break;
                }
            }
            // This check runs after the block above and independently of it, so a template import
            // log opens its dialog even when only one log exists.
            if (logs.LastOrDefault().Command == "TEMPLATE IMPORT")
            {
                var templateImportCommandOption = JsonSerializer.Deserialize<CommandOptionsTemplateImportModel>(logs.Last().CommandOptions);
                new TemplateImportForm { CommandOptions = templateImportCommandOption }.ShowDialog(this);
            }
        }

        /// <summary>
        /// Restores the default cursor set by the hover handler.
        /// </summary>
        private void LblCommand_MouseLeave(object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Toggles freezing: when nothing is frozen the remembered column is frozen, otherwise the
        /// freeze is cancelled.
        /// </summary>
        private void HandleTableViewFreeze(object sender, EventArgs e)
        {
            if (_cellSelectedFreeze.FreezeTableViewType == FreezeTableViewType.Cancel)
            {
                HandleTableViewFreezeContext(FreezeTableViewType.Column);
            }
            else
            {
                HandleTableViewFreezeContext(FreezeTableViewType.Cancel);
            }
        }

        /// <summary>
        /// Applies or cancels a column freeze. Freezing hides scrolled-past columns and grays the
        /// chosen column; cancelling restores them from `_cellSelectedFreeze`.
        /// </summary>
        private void HandleTableViewFreezeContext(FreezeTableViewType freezeTableViewType)
        {
            // Acts only when exactly one cell is selected, the same rule used to enable the menu
            // item.
            if (this.dataGridView.SelectedCells.Cast<DataGridViewCell>().ToList().Count == 1)
            {
                switch (freezeTableViewType)
                {
                    case FreezeTableViewType.Column:
                        // The remembered column must be a data column from 1 to the last index;
                        // column 0 is frozen by Load already.
                        if (this.dataGridView.Columns.Count <= _cellSelectedFreeze.ColumnIndex || _cellSelectedFreeze.ColumnIndex <= 0)
                        {
                            return;
                        }

                        // A freeze repeated before cancelling reuses the saved first column;
                        // otherwise the grid's first displayed scrolling column is used once the
                        // view has been scrolled horizontally, else 0.
                        int firstDisplayedScrollingColumn = this._cellSelectedFreeze.FirstDisplayedColumnIndex > 0
                            ? _cellSelectedFreeze.FirstDisplayedColumnIndex
                            : _scrollValue > 0 ? this.dataGridView.FirstDisplayedScrollingColumnIndex : 0;

                        // Freezing a grid column also freezes every column to its left, so columns
                        // 1 up to the first displayed one are hidden to keep the scrolled
                        // position. Example: first displayed column 4 and chosen column 6 hide
                        // columns 1 to 3, leaving 0 and 4 to 6 frozen.
                        for (int i = 1; i < firstDisplayedScrollingColumn; i++)
                        {
                            this.dataGridView.Columns[i].Visible = false;
                        }
                        this._cellSelectedFreeze.FirstDisplayedColumnIndex = firstDisplayedScrollingColumn;
                        _cellSelectedFreeze.FreezeTableViewType = FreezeTableViewType.Column;
                        this.dataGridView.Columns[_cellSelectedFreeze.ColumnIndex].Frozen = true;
                        // The frozen column's default cell background becomes gray so it stands
                        // apart from scrolling columns.
                        this.dataGridView.Columns[_cellSelectedFreeze.ColumnIndex].DefaultCellStyle.BackColor = Color.FromArgb(197, 197, 197);
                        // In the age layout, empty cells of the frozen column are set back to
                        // white, so only filled cells show the gray.
                        if(this._age != null)
                        {
                            for(int i = 0; i < dataGridView.RowCount ; i ++)
                            {
                                if(string.IsNullOrEmpty(dataGridView.Rows[i].Cells[_cellSelectedFreeze.ColumnIndex].Value.ToString()))
                                {
                                    this.dataGridView.Rows[i].Cells[_cellSelectedFreeze.ColumnIndex].Style.BackColor = Color.White;
                                }    
                            }    
                        }
                        break;
                    case FreezeTableViewType.Cancel:
                        // Cancelling shows the hidden columns again, clears the gray, unfreezes
                        // columns from 1 up to the frozen one while column 0 stays frozen, and
                        // resets the saved first column.
                        if (_cellSelectedFreeze.ColumnIndex > 0)
                        {
                            _cellSelectedFreeze.FreezeTableViewType = FreezeTableViewType.Cancel;
                            for (int i = 0; i < _cellSelectedFreeze.FirstDisplayedColumnIndex; i++)
                            {
                                this.dataGridView.Columns[i].Visible = true;
                            }
                            this.dataGridView.Columns[_cellSelectedFreeze.ColumnIndex].DefaultCellStyle.BackColor = Color.Empty;
                            // Unfreezing starts at 1 so the Load setting that freezes column 0 is
                            // kept.
                            for (int i = 1; i <= _cellSelectedFreeze.ColumnIndex; i++)
                            {
                                this.dataGridView.Columns[i].Frozen = false;
                            }
                            _cellSelectedFreeze.FirstDisplayedColumnIndex = 0;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Only horizontal scrolling is recorded; HandleTableViewFreezeContext uses the value only
        /// to tell whether the view has been scrolled.
        /// </summary>
        private void DataGridView_Scroll(object sender, ScrollEventArgs e)
        {
            if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
            {
                this._scrollValue = e.NewValue;
            }
        }

        /// <summary>
        /// A right-click selects the clicked data cell and shows the freeze menu; any other button
        /// clicking outside all cells clears the selection.
        /// </summary>
        private void DataGridView_MouseClick(object sender, MouseEventArgs e)
        {
            // Return if hot key SHIFT pressed
            if ((ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                return;
            }
            if (e.Button == MouseButtons.Right)
            {
                // The selection is captured before anything changes, so it can be restored after
                // the clicked cell is selected.
                var selectedCells = this.dataGridView.SelectedCells.Cast<DataGridViewCell>().ToList();
                // Full-column selection is kept; any other mode becomes cell selection so a single
                // cell can be chosen.
                if (this.dataGridView.SelectionMode != DataGridViewSelectionMode.FullColumnSelect)
                {
                    this.dataGridView.SelectionMode = DataGridViewSelectionMode.CellSelect;
                }
                // Check in single mode
                if (ModifierKeys != Keys.Control)
                {
                    // If no cell was selected, then clear all cell selected and selected only current selected cells
                    if (selectedCells.Count == 0)
                    {
                        this.dataGridView.ClearSelection();
                    }
                }
                // Only data cells outside column 0 open the menu; right-clicks on headers or
                // column 0 do nothing more.
                if (this.dataGridView.HitTest(e.X, e.Y).RowIndex != -1 && this.dataGridView.HitTest(e.X, e.Y).ColumnIndex > 0)
                {
                    // Get clicked cell
                    DataGridViewCell cell = this.dataGridView.Rows[this.dataGridView.HitTest(e.X, e.Y).RowIndex].Cells[this.dataGridView.HitTest(e.X, e.Y).ColumnIndex];
                    // A right-click on a cell outside the selection clears it first, but the loop
                    // below reselects the captured cells, so the clicked cell ends up added to
                    // them.
                    if (!selectedCells.Any(x => x.RowIndex == cell.RowIndex && x.ColumnIndex == cell.ColumnIndex))
                    {
                        this.dataGridView.ClearSelection();
                    }

                    cell.Selected = true;
                    // Selected all old selected cell
                    for (int i = 0; i < selectedCells.Count; i++)
                    {
                        if (!selectedCells[i].Selected)
                        {
                            selectedCells[i].Selected = true;
                        }
                    }
                    if (cell.RowIndex != -1)
                    {
                        // The menu state is refreshed from the current selection right before it
                        // is shown at the mouse position.
                        this.SetDropdownMenuTableViewFreeze();
                        this._contextMenuCellSelecting.Show(this.dataGridView, new Point(e.X, e.Y));
                    }
                }
            }
            else
            {
                if (this.dataGridView.HitTest(e.X, e.Y).Type == DataGridViewHitTestType.None)
                {
                    // Clear all selected cell when the mouse click outside table range
                    this.dataGridView.ClearSelection();
                }
            }
        }

        /// <summary>
        /// Enables the freeze item only when some columns are out of view and exactly one cell is
        /// selected, and sets its text and image for freezing or unfreezing.
        /// </summary>
        private void SetDropdownMenuTableViewFreeze()
        {
            // DisplayedColumnCount(false) counts only fully visible columns; when every column
            // fits, freezing would change nothing, so the item is disabled.
            int totalDisplayedCount = this.dataGridView.DisplayedColumnCount(false);
            int totalColumnCount = this.dataGridView.Columns.Count;
            if (totalDisplayedCount == totalColumnCount)
            {
                this._contextMenuCellSelecting.Items[0].Enabled = false;
                return;
            }
            if(this._age != null)
            {

                // The age layout has two hidden columns, so freezing is offered only when fewer
                // than the total minus two columns are displayed. With 10 columns, 8 or more
                // displayed disables the item.
                int minOffSet = 2;
                var maxTotalColumnCount = totalColumnCount - minOffSet;
                
                if(totalDisplayedCount == maxTotalColumnCount || totalDisplayedCount > maxTotalColumnCount)
                {
                    this._contextMenuCellSelecting.Items[0].Enabled = false;
                    return;
                }


                var selectedCells = this.dataGridView.SelectedCells.Cast<DataGridViewCell>().ToList();
                (this._contextMenuCellSelecting.Items[0] as ToolStripMenuItem).DropDownItems.Clear();
                if (selectedCells.Count == 1)
                {
                    // The column is captured only while nothing is frozen, so the column
                    // remembered at freeze time stays in place for the later unfreeze.
                    if (this._cellSelectedFreeze.FreezeTableViewType == FreezeTableViewType.Cancel)
                    {
                        // Get last selected column index
                        this._cellSelectedFreeze.ColumnIndex = selectedCells.First().ColumnIndex;
                    }
                    // The item's text and icon show the next action: freeze while nothing is
                    // frozen, unfreeze otherwise.
                    this._contextMenuCellSelecting.Items[0].Enabled = true;
                    this._contextMenuCellSelecting.Items[0].Text = this._cellSelectedFreeze.FreezeTableViewType == FreezeTableViewType.Cancel ? Languages.FreezeMenuTooltipTopColumn : Languages.UnfreezeMenuTooltip;
                    this._contextMenuCellSelecting.Items[0].Image = this._cellSelectedFreeze.FreezeTableViewType == FreezeTableViewType.Cancel ? Resources.icon_freezeMenuTopColumn : Resources.icon__freezeMenuPanel;
                }
                else
                {
                    this._contextMenuCellSelecting.Items[0].Enabled = false;
                }
            }
            else
            {
                // The same rules as the age branch, without the offset for hidden columns.
                var selectedCells = this.dataGridView.SelectedCells.Cast<DataGridViewCell>().ToList();
                (this._contextMenuCellSelecting.Items[0] as ToolStripMenuItem).DropDownItems.Clear();
                if (selectedCells.Count == 1)
                {
                    if (this._cellSelectedFreeze.FreezeTableViewType == FreezeTableViewType.Cancel)
                    {
                        // Get last selected column index
                        this._cellSelectedFreeze.ColumnIndex = selectedCells.First().ColumnIndex;
                    }
                    this._contextMenuCellSelecting.Items[0].Enabled = true;
                    this._contextMenuCellSelecting.Items[0].Text = this._cellSelectedFreeze.FreezeTableViewType == FreezeTableViewType.Cancel ? Languages.FreezeMenuTooltipTopColumn : Languages.UnfreezeMenuTooltip;
                    this._contextMenuCellSelecting.Items[0].Image = this._cellSelectedFreeze.FreezeTableViewType == FreezeTableViewType.Cancel ? Resources.icon_freezeMenuTopColumn : Resources.icon__freezeMenuPanel;
                }
                else
                {
                    this._contextMenuCellSelecting.Items[0].Enabled = false;
                }
            }
        }
    }
}

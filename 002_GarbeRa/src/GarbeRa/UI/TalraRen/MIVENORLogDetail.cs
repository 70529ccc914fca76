/*
 * Shows the details of one logged command run in a read-only panel. ListLogDetail must hold at
 * least one entry before the control loads, because the Load handler calls ShowInforCommand, and
 * that method reads the first and last entries without guarding against an empty list.
 * ShowInforCommand first fills the shared labels (command text, time, status, record count, target
 * table, filters and status detail). It then switches on the last entry's Command to rebuild those
 * labels or to fill dataGridView from the JSON kept in ModelData. For folder and template imports
 * it instead builds a second grid inside panel2. Values stored during display (_summarize,
 * _crosstab, _dataTableAgeModel) are read later by the cell double-click and cell painting
 * handlers. Double-clicking the command label reopens the dialog that matches the command, using
 * the stored options. Double-clicking a key cell of a SUMMARIZE or CROSSTAB result shown TO SCREEN
 * builds a filter from that row and opens a preview.
 */
#nullable enable

using System.Data;
using System.Linq;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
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
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.TalraRen;
public partial class MIVENORLogDetail : UserControl
{
    /// <summary>
    /// Set only by the AGE branch of ShowInforCommand. While it is non-null,
    /// dataGridView_CellPainting recolours the header rows it lists and removes borders between
    /// grouped rows. Its row indexes refer directly to rows of dataGridView, so they stay valid
    /// only while the AGE table is the grid's data source.
    /// </summary>
    private DataTableAgeModel? _dataTableAgeModel { get; set; }
    /// <summary>
    /// Holds the table that GetDataTable resolved for the most recent drill-down double-click. It
    /// is reassigned on every such click, and the click uses it to build the file path and to look
    /// up column categories.
    /// </summary>
    private Table? _tableData;
    /// <summary>
    /// Entries of one command run, in order. The last entry supplies the status, options, model
    /// data and command name. The first entry supplies the source table and the record count shown
    /// by default. JOIN and FUZZYJOIN also read the entry at index 1 as the secondary table. The
    /// caller must assign this list before the control loads.
    /// </summary>
    public List<Log>? ListLogDetail { get; set; }
    // Mapping table
    public static readonly Dictionary<string, ObjectType> _mappingObjectType = new()
    {
        {Common.Table_folder_name, ObjectType.TABLE},
        { "06_chart", ObjectType.CHART}
    };

    /// <summary>
    /// Services are resolved from ServiceProvider once, when the control is constructed.
    /// _scriptService is used only by OpenTable, to run the stored OPEN script again.
    /// </summary>
    private readonly IScriptService _scriptService = ServiceProvider.GetService<IScriptService>();
    /// <summary>
    /// Looks tables up by relative path or by name. LblCmd_DoubleClick, OpenTable and GetDataTable
    /// use it to check that the table behind a log entry still exists before anything is reopened.
    /// </summary>
    private readonly ITableService _tableService = ServiceProvider.GetService<ITableService>();
    /// <summary>
    /// Context menu for lblCmd. Its Copy item is added in the Load handler and copies
    /// _rawCommandContent rather than the label text, so a command cut short for display is still
    /// copied in full.
    /// </summary>
    private readonly ContextMenuStrip _contextMenuCommand = new();
    /// <summary>
    /// Turns AGE model data into a DataTableAgeModel, which carries both the rows to display and
    /// the row-index lists used for styling.
    /// </summary>
    private readonly IStatisticDataService _ageService = ServiceProvider.GetService<IStatisticDataService>();
    /// <summary>
    /// Builds the grid source for STRATIFY results from the body rows, with the header row already
    /// inserted at index 0.
    /// </summary>
    private readonly IStratifyService _stratifyService = ServiceProvider.GetService<IStratifyService>();
    /// <summary>
    /// Localized names of the statistic columns. A display column whose name starts with one of
    /// these counts as a computed value rather than a grouping key. GetIndexColumnsNoSum and the
    /// double-click handler both rely on this prefix test. The order of the list does not matter,
    /// because any single match is enough.
    /// </summary>
    private readonly List<string> _preColumns = [Languages.Common_SUM, Languages.Common_AVERAGE, Languages.Common_MIN,
                                                Languages.Common_MAX, Languages.Common_TOTALPERCENTAGE, Languages.Common_PERCENTAGECASES,
                                                Languages.Common_STANDARDDEVIATION,Languages.Common_COUNTS, Languages.Common_SummaryMedian,
                                                Languages.Common_SummaryQ25, Languages.Common_SummaryQ75, Languages.Common_SummaryMode,
                                                Languages.Common_NUMBERRATIO];
    /// <summary>
    /// Filled only when a SUMMARIZE result is shown TO SCREEN with more than the header row. Its
    /// Body then starts with the inserted header row. Until that happens Body stays empty, and the
    /// double-click handler's Body?.Count &gt; 0 test blocks any drill-down.
    /// </summary>
    private DataToTable _summarize = new();
    /// <summary>
    /// The CROSSTAB counterpart of _summarize. It is set under the same conditions, and its
    /// OldColumnNames decide which columns can be clicked for a drill-down.
    /// </summary>
    private DataToTable _crosstab = new();
    private DataToTable _deviation = new();

    /// <summary>
    /// Opens the filtered SUMMARIZE preview tab when a key cell of the summary grid is
    /// double-clicked.
    /// </summary>
    private readonly ISummaryService summaryService = ServiceProvider.GetService<ISummaryService>();
    /// <summary>
    /// Opens the filtered CROSSTAB preview tab in the same way for crosstab results.
    /// </summary>
    private readonly ICrossTotalService crossTabTotalService = ServiceProvider.GetService<ICrossTotalService>();

    /// <summary>
    /// The full, untruncated command text that SetCommandContent last received. The copy menu reads
    /// it.
    /// </summary>
    private string _rawCommandContent = string.Empty;
    /// <summary>
    /// Initializes a new instance of the <see cref="MIVENORLogDetail"/> class.
    /// </summary>
    public MIVENORLogDetail()
    {
        // Builds the designer controls and wires the Load, double-click and cell painting
        // handlers. No log data is read here, so ListLogDetail can still be assigned after
        // construction.
        InitializeComponent();
    }

    /// <summary>
    /// Context menu for lblStatusDetails. It is filled in the Load handler, and its Copy item
    /// copies whatever the status label shows at the time of the click.
    /// </summary>
    private readonly ContextMenuStrip _contextMenuStatusDetail = new();
    /// <summary>
    /// MIVENOR_Load
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void MIVENORLogDetail_Load(object sender, EventArgs e)
    {
        // The Copy item copies the status label's current text, which ShowInforCommand and the
        // import helpers may have replaced several times during loading.
        _contextMenuStatusDetail.Items.Add(Languages.Common_Copy, null, HandleCopyTextStatusDetail);
        lblStatusDetails.ContextMenuStrip = _contextMenuStatusDetail;
        // With mnemonics turned off, an ampersand in a status or error message is shown as a
        // literal character instead of underlining the next letter.
        lblStatusDetails.UseMnemonic = false;
        // All labels and grids are filled from ListLogDetail here. A null or empty list throws,
        // because ShowInforCommand dereferences ListLogDetail and calls Last on it.
        ShowInforCommand();
        dataGridView.SetDoubleBuffer(true);
        // The command label gets its own menu, so copying the command never picks up the status
        // text.
        _contextMenuCommand.Items.Add(Languages.Common_Copy, null, HandleCopie);
        lblCmd.ContextMenuStrip = _contextMenuCommand;
    }

    /// <summary>
    /// Puts the complete command on the clipboard. For example, a 40,000-character command is
    /// displayed as 32,000 characters plus "...", yet all 40,000 characters are copied.
    /// </summary>
    private void HandleCopie(object? sender, EventArgs e)
    {
        Clipboard.SetDataObject(_rawCommandContent);
    }
    /// <summary>
    /// Keeps the full command text for copying and shows a possibly shortened version in lblCmd.
    /// </summary>
    private void SetCommandContent(string command)
    {
        // The raw text is stored before any truncation, so the copy menu always sees the whole
        // command.
        _rawCommandContent = command;

        // Display is capped at 32,000 characters. A longer command shows its first 32,000
        // characters followed by "...", 32,003 characters in all. Checks made later against
        // lblCmd.Text, such as the "TO SCREEN" test, therefore see only the shortened text.
        if (command.Length > 32000)
        {
            lblCmd.Text = command[..32000] + "...";
        }
        else
        {
            lblCmd.Text = command;
        }
    }
    /// <summary>
    /// ShowInforCommand
    /// </summary>
    private void ShowInforCommand()
    {
        // The reference information is set from this run's entries before any label is filled. The
        // same call is made again before reopening a dialog and before a drill-down.
        FunctionUtils.SetReferenceInfoByListLogDetail(ListLogDetail);
        // The bodies of every entry are joined with newlines. A JOIN with three entries therefore
        // shows three command lines. The null-forgiving operator makes a null list throw at this
        // point.
        SetCommandContent(string.Join("\n", ListLogDetail!.Select(l => l.Body)));
        // The time comes from the last entry, converted to local time.
        lblTime.Text = ListLogDetail?.Last().CreatedAt.ToLocalTime().ToString();
        // The ?? operator binds tighter than ?:, so this reads as (Status ?? false) ? success :
        // failure. A null list therefore shows the failure text.
        lblStatus.Text = ListLogDetail?.Last().Status ?? false ? Languages.Common_StatusSuccess : Languages.Common_StatusFalse;
        // The record count comes from the first entry. An empty or null RecordNum shows nothing. A
        // value that parses to 1 is shown as "0". Any other value is shown as stored, for example
        // "250" stays "250". Text that is not a number makes long.Parse throw.
        lblRecordNumber.Text = string.IsNullOrEmpty(ListLogDetail?.FirstOrDefault()?.RecordNum) ? string.Empty : long.Parse(ListLogDetail!.FirstOrDefault()!.RecordNum!.ToString()) == 1 ? "0" : ListLogDetail?.FirstOrDefault()?.RecordNum ?? string.Empty;
        // DOCUMENT runs bypass the 1-to-0 rule. The raw RecordNum is shown, and "0" is shown only
        // when it is null.
        if (ListLogDetail?.FirstOrDefault()?.Command == "DOCUMENT")
        {
            lblRecordNumber.Text = ListLogDetail?.FirstOrDefault()?.RecordNum != null ? ListLogDetail?.FirstOrDefault()?.RecordNum : "0";
        }

        // The target table is filled only when the first entry is an OPEN. JOIN, FUZZYJOIN,
        // APPEND, COMPLEMENT and KEYWORDEXTRACT overwrite this label in the switch below.
        lblTargetTable.Text = ListLogDetail?.First().Command == "OPEN" ? FunctionUtils.GetDisplayTableName(ListLogDetail?.First().SourceTable) : string.Empty;

        // The filter comes from the last entry. Several branches below replace it with the
        // FilterCondition from the command options, but only when this label is already non-empty.
        if (ListLogDetail?.Last().FilterCondition != null)
        {
            lblFilters.Text = ListLogDetail?.Last().FilterCondition;
        }
        else
        {
            lblFilters.Text = string.Empty;
        }
        // Stays empty unless StatusParam holds a JSON array. With an empty list,
        // SetStatusDetailIfError looks up the message without format arguments.
        var paramError = new List<string>();
        // ステータス詳細の表示
        if (!string.IsNullOrEmpty(ListLogDetail?.Last().StatusParam) && ListLogDetail?.Last().StatusParam != "020020-124")
        {
            // StatusParam is parsed as a JSON array of strings that become format arguments for
            // the error message. The one StatusParam value excluded by the condition above is not
            // parsed; the IMPORT branch checks for that exact value and appends a fixed text
            // instead. Text that is not valid JSON makes Deserialize throw.
            paramError = JsonSerializer.Deserialize<List<string>>(ListLogDetail?.Last().StatusParam ?? string.Empty, new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping, WriteIndented = true })!;
        }
        // Failed run. If StatusDetail is present, the message is resolved through
        // SetStatusDetailIfError. If it is absent, a fixed resource text is shown and the record
        // count is cleared. Both outcomes are the same whether or not CommandOptions is present.
        if (ListLogDetail?.Last().Status == false)
        {
            if (ListLogDetail?.Last().CommandOptions == null)
            {
                if (ListLogDetail?.Last().StatusDetail != null)
                {
                    SetStatusDetailIfError(paramError);
                }
                else
                {
                    // With no StatusDetail there is no message key to look up, so a fixed resource
                    // entry is shown. The record number is cleared because a failed run has no
                    // meaningful count.
                    lblStatusDetails.Text = Languages.ResourceManager.GetString("020020-230");
                    lblRecordNumber.Text = string.Empty;
                }
            }
            else
            {
                if (ListLogDetail?.Last().StatusDetail == null)
                {
                    // Same fallback as the branch without options: a fixed resource text and an
                    // empty record count.
                    lblStatusDetails.Text = Languages.ResourceManager.GetString("020020-230");
                    lblRecordNumber.Text = string.Empty;
                }
                else if (ListLogDetail?.Last().StatusDetail != null)
                {
                    // An error with a detail key is formatted with the parsed parameters, when
                    // there are any.
                    SetStatusDetailIfError(paramError);
                }
            }
        }
        else
        {
            // Successful run. A null RecordNum counts as "0", and the value is then parsed as a
            // long. For example, "1200" produces the LogStatusDetail text with 1200. Text that is
            // not a number throws.
            var recordNum = ListLogDetail?.Last().RecordNum != null ? ListLogDetail?.Last().RecordNum.ToString()! : "0";
            // ステータス詳細の表示
            lblStatusDetails.Text = string.Format(Languages.LogStatusDetail, long.Parse(recordNum) == 0 ? 0 : long.Parse(recordNum));
        }
        // Second pass. Each command below replaces the generic labels set above. A command with no
        // case keeps those generic texts.
        var command = ListLogDetail?.Last().Command;
        switch (command)
        {
            // OPEN has no filter to show, so the filter label is cleared.
            case "OPEN":
                lblFilters.Text = string.Empty;
                // A count below 1 is shown as "0". For example, "-1" becomes "0", while "5" keeps
                // the generic text set earlier.
                if (!string.IsNullOrEmpty(ListLogDetail?.Last().RecordNum))
                {
                    if (long.Parse(ListLogDetail?.Last().RecordNum!) < 1)
                    {
                        lblStatusDetails.Text = string.Format(Languages.LogStatusDetail, "0");
                    }
                }
                // ステータス詳細の表示
                if (ListLogDetail?.Last().Status == false && ListLogDetail?.Last().StatusDetail != null)
                {
                    // The error text is applied again, so that the count-based text above cannot
                    // hide a failure.
                    SetStatusDetailIfError(paramError);
                }
                break;
            // AGE results are drawn only when options and model data are both present and the
            // options ask for screen output. Otherwise the grid stays empty.
            case "AGE":
                if (ListLogDetail?.Last().CommandOptions != null)
                {
                    // isFieldBefore is true only when the parsed model lists at least one key
                    // statistic. The converter receives it together with the data.
                    var analyzeAgeOptions = JsonSerializer.Deserialize<CommandOptionsAgeModel>(ListLogDetail?.Last().CommandOptions!);
                    var isFieldBefore = analyzeAgeOptions!.ParsedModel?.KeyStatistics?.Count > 0;
                    // Requires stored model data, a parsed model and ToScreen all at once. If any
                    // of these is missing, only the generic labels are shown.
                    if (ListLogDetail?.Last().ModelData != null && analyzeAgeOptions.ParsedModel != null && analyzeAgeOptions.ToScreen)
                    {
                        DataTableAgeModel? dataTable = null;
                        // A subtotal field selects the grouped conversion, which also receives the
                        // IsStatistics flag. Without one, the ungrouped conversion is used.
                        dataTable = analyzeAgeOptions.SubtotalField != null ? _ageService.ConvertDataAgeToDataTable(ListLogDetail?.Last().ModelData, analyzeAgeOptions.ParsedModel, isFieldBefore, analyzeAgeOptions.ParsedModel.IsStatistics) : _ageService.ConvertDataAgeToDataTableNoGroup(ListLogDetail?.Last().ModelData, analyzeAgeOptions.ParsedModel, isFieldBefore);
                        // Storing the model turns on the AGE-specific row styling in
                        // dataGridView_CellPainting.
                        _dataTableAgeModel = dataTable;
                        // The converter supplies its own header rows inside Data, so the grid's
                        // column headers are hidden.
                        dataGridView.DataSource = dataTable.Data;
                        dataGridView.ColumnHeadersVisible = false;
                        // The last two columns of the converted table are hidden; the two lines
                        // below use index-from-end access. The table must therefore have at least
                        // two columns.
                        dataGridView.Columns[^1].Visible = false;
                        dataGridView.Columns[^2].Visible = false;
                        // The grid itself is the result, so the status detail is cleared.
                        lblStatusDetails.Text = string.Empty;
                    }
                }
                break;
            // EVALUATE results are tables in ModelData. A blank or whitespace value leaves the
            // grid empty.
            case "EVALUATE":
                if (!string.IsNullOrWhiteSpace(ListLogDetail?.Last().ModelData))
                {
                    var dataTableEvaluate = JsonSerializer.Deserialize<DataToTable>(ListLogDetail?.Last().ModelData!);
                    // A table with at most two columns is read as label and value pairs, so the
                    // first cell of each row is translated. Wider tables have their column names
                    // translated instead. A null Columns list makes the comparison false, which
                    // selects the wide-table path.
                    if (dataTableEvaluate!.Columns?.Count <= 2)
                    {
                        for (var i = 0; i < dataTableEvaluate.Body!.Count; i++)
                        {
                            // Only the first cell of each row is translated. For example, a row
                            // whose first cell is "COUNT" gets the localized count label, and the
                            // values are left as they are.
                            dataTableEvaluate.Body[i][0] = ConvertMultiLanguageFieldName(dataTableEvaluate.Body[i][0]);
                        }
                    }
                    else
                    {
                        for (var i = 0; i < dataTableEvaluate.DisplayColumns!.Count; i++)
                        {
                            // Column names are translated in place before being inserted as row 0
                            // below.
                            dataTableEvaluate.DisplayColumns[i] = ConvertMultiLanguageFieldName(dataTableEvaluate.DisplayColumns[i]);
                        }

                    }

                    // The display column names become row 0 of the body, so the converter receives
                    // the header and the data in a single list.
                    dataTableEvaluate.Body!.Insert(0, dataTableEvaluate.DisplayColumns!);
                    dataGridView.DataSource = FunctionUtils.ConvertDataToDataTable(dataTableEvaluate.Body!,
                                                true, false, 0, true, false, false);

                    // Grid column 0 has no header text. FormatDataGridView keeps it narrow and
                    // frozen.
                    dataGridView.Columns[0].HeaderText = string.Empty;

                    if (dataTableEvaluate.Columns?.Count <= 2)
                    {
                        // Tables of two columns or fewer show their labels in the first column, so
                        // the column headers are hidden and widths are fitted to the header text.
                        dataGridView.ColumnHeadersVisible = false;
                        AutoSizeColumns();
                    }
                    else
                    {
                        // For wide tables, the first cell of the last grid row is labelled with
                        // the localized SUM text.
                        dataGridView[0, dataGridView.RowCount - 1].Value = Languages.Common_SUM;
                    }
                    // The DataToTable Count is shown, with negative values replaced by 0.
                    lblStatusDetails.Text = string.Format(Languages.LogStatusDetail, dataTableEvaluate.Count > 0 ? dataTableEvaluate.Count : 0);
                    FormatDataGridView();
                }
                break;
            // SIZE results are shown without column headers. Their first column holds translated
            // labels.
            case "SIZE":
                if (!string.IsNullOrWhiteSpace(ListLogDetail?.Last().ModelData))
                {
                    var dataTableSize = JsonSerializer.Deserialize<DataToTable>(ListLogDetail?.Last().ModelData!);

                    // When the command text contains MONETARY, the last body row is dropped before
                    // display. For example, five stored rows show as four.
                    if (ListLogDetail?.Last().Body!.Contains("MONETARY") == true)
                    {
                        dataTableSize!.Body!.RemoveAt(dataTableSize.Body.Count - 1);
                    }

                    for (var i = 0; i < dataTableSize!.Body!.Count; i++)
                    {
                        // Only the first cell of each row is translated. Row 0 is still a data row
                        // at this point, because the header row is inserted after this loop.
                        dataTableSize.Body[i][0] = ConvertMultiLanguageFieldName(dataTableSize.Body[i][0]);
                    }

                    dataTableSize.Body.Insert(0, dataTableSize.DisplayColumns!);
                    dataGridView.DataSource = FunctionUtils.ConvertDataToDataTable(dataTableSize.Body!,
                                                true, false, 0, true, false, false);
                    // Headers are hidden because row 0 of the bound data already holds the column
                    // names.
                    dataGridView.ColumnHeadersVisible = false;
                    if (dataTableSize.Body.Count > 0)
                    {
                        FormatDataGridView();
                        AutoSizeColumns();
                    }
                }

                // The status detail is cleared for SIZE whether or not model data existed.
                lblStatusDetails.Text = string.Empty;
                break;
            // JOIN needs at least two entries. The first entry's options name the primary table
            // and the entry at index 1 names the secondary table. The block braces keep
            // modelPrimary and modelSecond local to this case.
            case "JOIN":
                {
                    // The options are read as ModelDataJoinCommand, whose PathTable holds the
                    // table path that GetDisplayTableName turns into a display name.
                    var modelPrimary = JsonSerializer.Deserialize<ModelDataJoinCommand>(ListLogDetail!.First().CommandOptions!);
                    var modelSecond = JsonSerializer.Deserialize<ModelDataJoinCommand>(ListLogDetail[1].CommandOptions!);
                    var str = Languages.Common_Join_PrimaryTable + " : ";
                    str += FunctionUtils.GetDisplayTableName(modelPrimary!.PathTable);
                    str += "\n";
                    str += Languages.Common_Join_SecondaryTable + " : ";
                    str += FunctionUtils.GetDisplayTableName(modelSecond!.PathTable);

                    // The target label shows two lines, the primary table and then the secondary
                    // table, replacing anything set earlier.
                    lblTargetTable.Text = str;
                    if (ListLogDetail?.Last().CommandOptions != null)
                    {
                        // Options are read only when a filter was already logged, and the logged
                        // text is then replaced by the options' FilterCondition. A null condition
                        // clears the label.
                        if (lblFilters.Text != string.Empty)
                        {
                            var analyzeJoinOptions = JsonSerializer.Deserialize<CommandOptionsJoinModel>(ListLogDetail?.Last().CommandOptions!);
                            lblFilters.Text = analyzeJoinOptions!.FilterCondition ?? string.Empty;
                        }
                    }

                    // Set text to Alignment
                    lblRecordNumber.TextAlign = ContentAlignment.MiddleLeft;
                    // The record label lists both tables' counts on two lines, taken from entries
                    // 0 and 1, and is left-aligned to match.
                    lblRecordNumber.Text = $"{Languages.Common_Join_PrimaryTable} : {ListLogDetail?.First().RecordNum} \n{Languages.Common_Join_SecondaryTable} : {ListLogDetail?[1].RecordNum}";

                    if (ListLogDetail?.Last().Status == false && ListLogDetail?.Last().StatusDetail != null)
                    {
                        // A failed JOIN shows the error text instead of the generic status.
                        SetStatusDetailIfError(paramError);
                    }

                    break;
                }
            // SORT shows no grid. Only the filter and the error text are adjusted.
            case "SORT":
                if (ListLogDetail?.Last().CommandOptions != null)
                {
                    if (lblFilters.Text != string.Empty)
                    {
                        var sortOptions = JsonSerializer.Deserialize<CommandOptionsSortModel>(ListLogDetail?.Last().CommandOptions!);
                        // The FilterCondition from the options replaces the logged filter. A null
                        // condition clears it.
                        lblFilters.Text = sortOptions!.FilterCondition ?? string.Empty;
                    }
                }

                if (ListLogDetail?.Last().Status == false && ListLogDetail?.Last().StatusDetail != null)
                {
                    SetStatusDetailIfError(paramError);
                }
                break;
            // SUMMARIZE first adjusts the filter and the count text, then draws the result grid
            // from ModelData, and finally shows any error text.
            case "SUMMARIZE":
                if (ListLogDetail?.Last().CommandOptions != null)
                {
                    if (lblFilters.Text != string.Empty)
                    {
                        var summaryOptions = JsonSerializer.Deserialize<CommandOptionsSummaryModel>(ListLogDetail?.Last().CommandOptions!);
                        // The filter is taken from the summary options when the log already had
                        // one.
                        lblFilters.Text = summaryOptions!.FilterCondition ?? string.Empty;
                    }
                }
                // The count text is set only for a successful run with a stored count.
                if (ListLogDetail?.Last().Status == true && ListLogDetail?.Last().RecordNum != null)
                {
                    // With a source table, the count is shown as stored, and values of 0 or less
                    // show "0".
                    if (ListLogDetail?.Last().SourceTable != null)
                    {
                        // ステータス詳細の表示
                        lblStatusDetails.Text = string.Format(Languages.LogStatusDetail,
                            long.Parse(ListLogDetail?.Last().RecordNum!) <= 0
                                ? "0"
                                : ListLogDetail?.Last().RecordNum ?? "0");
                    }
                    else
                    {
                        // ステータス詳細の表示
                        lblStatusDetails.Text = string.Format(Languages.LogStatusDetail,
                            long.Parse(ListLogDetail?.Last().RecordNum!) <= 1
                                ? "0"
                                : (long.Parse(ListLogDetail?.Last().RecordNum!) - 1).ToString());
                    }
                }

                if (!string.IsNullOrWhiteSpace(ListLogDetail?.Last().ModelData))
                {
                    // The stored result table supplies both the column names and the rows. The
                    // column names are translated before they are inserted as row 0.
                    var dataTable = JsonSerializer.Deserialize<DataToTable>(ListLogDetail?.Last().ModelData!);
                    for (var i = 0; i < dataTable!.DisplayColumns!.Count; i++)
                    {
                        dataTable.DisplayColumns[i] = ConvertMultiLanguageFieldName(dataTable.DisplayColumns[i]);
                    }
                    dataTable.Body!.Insert(0, dataTable.DisplayColumns!);
                    dataGridView.DataSource = FunctionUtils.ConvertDataToDataTable(dataTable.Body!,
                                                true, false, 0, true, false, false);

                    // Grid column 0 carries no header. Every display column index i therefore
                    // appears in grid column i + 1.
                    dataGridView.Columns[0].HeaderText = string.Empty;

                    // A count above 1 means at least one data row exists besides the inserted
                    // header row.
                    if (dataTable.Body.Count > 1)
                    {
                        // Results sent TO SCREEN can be drilled into. The command label turns
                        // blue, the table is kept in _summarize, and each key column is underlined
                        // in blue so that it looks clickable.
                        if (lblCmd.Text.Contains("TO SCREEN"))
                        {
                            lblCmd.ForeColor = Color.Blue;
                            _summarize = dataTable;
                            for (int i = 0; i < GetIndexColumnsNoSum(dataTable).Count; i++)
                            {
                                // Key columns are found again on every iteration. Their cell in
                                // the last grid row is blanked, because that row is relabelled as
                                // the SUM row below.
                                dataGridView[GetIndexColumnsNoSum(dataTable)[i] + 1, dataGridView.RowCount - 1].Value = string.Empty;
                                dataGridView.Columns[GetIndexColumnsNoSum(dataTable)[i] + 1].DefaultCellStyle.Font = new Font(dataGridView.DefaultCellStyle.Font, FontStyle.Underline);
                                dataGridView.Columns[GetIndexColumnsNoSum(dataTable)[i] + 1].DefaultCellStyle.ForeColor = Color.Blue;
                            }
                        }
                        else
                        {
                            for (int i = 0; i < GetIndexColumnsNoSum(dataTable).Count; i++)
                            {
                                // Without TO SCREEN, only the last-row key cells are blanked, and
                                // no column is marked as clickable.
                                dataGridView[GetIndexColumnsNoSum(dataTable)[i] + 1, dataGridView.RowCount - 1].Value = string.Empty;
                            }
                        }

                        // The first cell of the last row gets the SUM label, so that row reads as
                        // the totals row.
                        dataGridView[0, dataGridView.RowCount - 1].Value = Languages.Common_SUM;
                        FormatDataGridView();
                    }
                    else
                    {
                        // A table with only its header row is fitted to the header widths instead
                        // of being formatted.
                        AutoSizeColumns();
                    }
                }

                if (ListLogDetail?.Last().Status == false && ListLogDetail?.Last().StatusDetail != null)
                {
                    SetStatusDetailIfError(paramError);
                }
                break;
            // CROSSTAB follows the same steps as SUMMARIZE, but the clickable columns are taken
            // from OldColumnNames instead of the statistic prefixes.
            case "CROSSTAB":
                if (ListLogDetail?.Last().CommandOptions != null)
                {
                    if (lblFilters.Text != string.Empty)
                    {
                        var crossTotOptions = JsonSerializer.Deserialize<CommandOptionsCrosstabModel>(ListLogDetail?.Last().CommandOptions!);
                        lblFilters.Text = crossTotOptions!.FilterCondition ?? string.Empty;
                    }
                }
                // The count text is set only for a successful run with a stored count.
                if (ListLogDetail?.Last().Status == true && ListLogDetail?.Last().RecordNum != null)
                {
                    if (!string.IsNullOrWhiteSpace(ListLogDetail?.Last().ModelData))
                    {
                        // When model data exists, one is subtracted from the count. For example,
                        // "8" shows 7, and "1" shows 0.
                        lblStatusDetails.Text = string.Format(Languages.LogStatusDetail,
                            long.Parse(ListLogDetail?.Last().RecordNum!) <= 1
                                ? "0"
                                : (long.Parse(ListLogDetail?.Last().RecordNum!) - 1).ToString());
                    }
                    else
                    {
                        // Without model data, the count is shown as stored, and values of 0 or
                        // less show "0".
                        lblStatusDetails.Text = string.Format(Languages.LogStatusDetail,
                            long.Parse(ListLogDetail?.Last().RecordNum!) <= 0
                                ? "0"
                                : long.Parse(ListLogDetail?.Last().RecordNum!).ToString());
                    }
                }

                if (!string.IsNullOrWhiteSpace(ListLogDetail?.Last().ModelData))
                {
                    var dataTable = JsonSerializer.Deserialize<DataToTable>(ListLogDetail?.Last().ModelData!);
                    for (var i = 0; i < dataTable!.DisplayColumns!.Count; i++)
                    {
                        // Both translations are applied in order. The prefix translation maps a
                        // leading statistic name, and the second maps a trailing BLANK part.
                        dataTable.DisplayColumns[i] = ConvertMultiLanguageFieldName(dataTable.DisplayColumns[i]);
                        dataTable.DisplayColumns[i] = ConvertMultiLanguageFieldNameBefore(dataTable.DisplayColumns[i]);
                    }
                    dataTable.Body!.Insert(0, dataTable.DisplayColumns!);
                    dataGridView.DataSource = FunctionUtils.ConvertDataToDataTable(dataTable.Body!,
                                                true, false, 0, true, false, false);
                    dataGridView.Columns[0].HeaderText = string.Empty;

                    if (dataTable.Body.Count > 1)
                    {
                        if (lblCmd.Text.Contains("TO SCREEN"))
                        {
                            lblCmd.ForeColor = Color.Blue;
                            // The crosstab table is kept for the drill-down double-click. Its
                            // DisplayColumns are the translated names, and they are compared with
                            // OldColumnNames to find the key columns.
                            _crosstab = dataTable;
                            for (int i = 0; i < GetIndexColumnsNoSumCrosstab(dataTable).Count; i++)
                            {
                                // The last-row key cells are blanked and their columns marked. The
                                // + 1 offset skips the grid's leading column 0.
                                dataGridView[GetIndexColumnsNoSumCrosstab(dataTable)[i] + 1, dataGridView.RowCount - 1].Value = string.Empty;
                                dataGridView.Columns[GetIndexColumnsNoSumCrosstab(dataTable)[i] + 1].DefaultCellStyle.Font = new Font(dataGridView.DefaultCellStyle.Font, FontStyle.Underline);
                                dataGridView.Columns[GetIndexColumnsNoSumCrosstab(dataTable)[i] + 1].DefaultCellStyle.ForeColor = Color.Blue;
                            }
                        }
                        else
                        {
                            for (int i = 0; i < GetIndexColumnsNoSumCrosstab(dataTable).Count; i++)
                            {
                                dataGridView[GetIndexColumnsNoSumCrosstab(dataTable)[i] + 1, dataGridView.RowCount - 1].Value = string.Empty;
                            }
                        }

                        // The last row is labelled as the totals row, the same as in SUMMARIZE.
                        dataGridView[0, dataGridView.RowCount - 1].Value = Languages.Common_SUM;
                        FormatDataGridView();
                    }
                    else
                    {
                        AutoSizeColumns();
                    }
                }
                if (ListLogDetail?.Last().Status == false && ListLogDetail?.Last().StatusDetail != null)
                {
                    SetStatusDetailIfError(paramError);
                }
                break;
            // EXTRACT has two forms. An EXCELINFO export shows a result table and the export path.
            // A normal extract only adjusts the filter and the error text.
            case "EXTRACT":
                if (ListLogDetail?.Last().Body.StartsWith("EXTRACT EXCELINFO") == true)
                {
                    // Export excel info only
                    if (!string.IsNullOrWhiteSpace(ListLogDetail?.Last().ModelData))
                    {
                        // The options are read only as the source of the exported file path.
                        var cOModel = JsonSerializer.Deserialize<CommandOptionsExtractExcelInfoModel>(ListLogDetail?.Last().CommandOptions!);
                        if (cOModel != null)
                        {
                            // On success the status shows the export message with the full file
                            // path. On failure the earlier status text is kept.
                            lblStatusDetails.Text = (ListLogDetail?.Last().Status ?? false) ? string.Format(Languages.ResourceManager.GetString("Common.ExportLogStatus")!, cOModel.FullPathFile) : lblStatusDetails.Text;
                        }

                        var dataTable = JsonSerializer.Deserialize<DataToTable>(ListLogDetail?.Last().ModelData!);
                        // The header row is inserted as row 0 for the converter. These column
                        // names are not translated.
                        dataTable!.Body!.Insert(0, dataTable.DisplayColumns!);
                        dataGridView.DataSource = FunctionUtils.ConvertDataToDataTable(dataTable.Body!,
                                                    true, false, 0, true, false, false);
                        dataGridView.Columns[0].HeaderText = string.Empty;

                        // A count above 3 means at least three data rows besides the header row.
                        // Only then is the grid formatted.
                        if (dataTable.Body.Count > 3)
                        {
                            FormatDataGridView();
                        }
                    }
                }
                else
                {
                    if (ListLogDetail?.Last().CommandOptions != null
                        && lblFilters.Text != string.Empty)
                    {
                        // The FilterCondition from the options replaces the logged filter only
                        // when a filter was logged.
                        var extractOptions = JsonSerializer.Deserialize<CommandOptionsExtractModel>(ListLogDetail?.Last().CommandOptions!);
                        lblFilters.Text = extractOptions!.FilterCondition ?? string.Empty;
                    }
                    if (ListLogDetail?.Last().Status == false && ListLogDetail?.Last().StatusDetail != null)
                    {
                        SetStatusDetailIfError(paramError);
                    }
                }
                break;
            // IMPORT adds a fixed message for the StatusParam value that was kept out of JSON
            // parsing, then applies the error or count rules.
            case "IMPORT":
                if (ListLogDetail?.Last().StatusParam == "020020-124")
                {
                    // The fixed message is appended to the status text rather than replacing it.
                    lblStatusDetails.Text += Languages._020020_124;
                }

                if (ListLogDetail?.Last().Status == false && ListLogDetail?.Last().StatusDetail != null)
                {
                    SetStatusDetailIfError(paramError);
                }

                if (ListLogDetail?.Last().Status == true)
                {
                    // On success the raw count of the first entry is shown. This overrides the
                    // earlier rule that showed a stored 1 as "0".
                    lblRecordNumber.Text = ListLogDetail?.FirstOrDefault()?.RecordNum ?? string.Empty;
                }

                break;
            // APPEND shows every table named in its options as the target. Its failure codes are
            // mapped as described below.
            case "APPEND":
                if (ListLogDetail?.Last().CommandOptions != null)
                {
                    var commandOption = JsonSerializer.Deserialize<CommandOptionsAppendModel>(ListLogDetail?.Last().CommandOptions!);
                    var targetTable = commandOption!.TableNameList;
                    // The table names are joined with single spaces on one line. A null
                    // TableNameList throws because of the null-forgiving operator.
                    lblTargetTable.Text = string.Join(" ", targetTable!);
                }

                if (ListLogDetail?.Last().Status == false && ListLogDetail?.Last().StatusDetail != null)
                {
                    // Three specific StatusDetail codes all show the same resource message. Any
                    // other code goes through SetStatusDetailIfError.
                    if (ListLogDetail?.Last().StatusDetail != null && ListLogDetail?.Last().StatusDetail == "040-002")
                    {
                        lblStatusDetails.Text = Languages.ResourceManager.GetString("02005-012");
                    }
                    else if (ListLogDetail?.Last().StatusDetail != null)
                    {
                        if (ListLogDetail?.Last().StatusDetail == "040-001"
                            || ListLogDetail?.Last().StatusDetail == "040-004")
                        {
                            lblStatusDetails.Text = Languages.ResourceManager.GetString("02005-012");
                        }
                        else
                        {
                            SetStatusDetailIfError(paramError);
                        }
                    }
                }

                break;
            // For IMPORT FOLDER, AddDetailLogImportFolder replaces StatusDetail with the number of
            // failed files, and the failure branch below reads that number.
            case "IMPORT FOLDER":
                if (ListLogDetail?.Last().CommandOptions != null)
                {
                    // AddDetailLogImportFolder runs before the failure check because it rewrites
                    // StatusDetail, and the check depends on the rewritten value.
                    AddDetailLogImportFolder();
                }

                if (ListLogDetail?.Last().Status == false && ListLogDetail?.Last().StatusDetail != null)
                {
                    if (ListLogDetail?.Last().StatusDetail != null && ListLogDetail?.Last().StatusDetail == "040-002")
                    {
                        // One specific code shows a fixed resource message instead of a count of
                        // failed files.
                        lblStatusDetails.Text = Languages.ResourceManager.GetString("020020-229");
                    }
                    else
                    {
                        {
                            // The earlier status text stays if StatusDetail is not numeric. That
                            // can happen when CommandOptions was null and AddDetailLogImportFolder
                            // did not run to replace it.
                            var detailF = ListLogDetail?.Last().StatusDetail != null ? ListLogDetail?.Last().StatusDetail!.ToString() : "0";
                            // A numeric StatusDetail produces the failure-count message. For
                            // example, "3" gives the LogStatusDetailFailure text with 3.
                            lblStatusDetails.Text = int.TryParse(detailF, out var folderFailed) ? string.Format(Languages.LogStatusDetailFailure, folderFailed) : lblStatusDetails.Text;
                        }
                    }
                }

                break;
            // TEMPLATE IMPORT uses the same pattern as IMPORT FOLDER. AddDetailLogTemplateImport
            // builds the result grid and replaces StatusDetail with the failure count.
            case "TEMPLATE IMPORT":
                if (ListLogDetail?.Last().CommandOptions != null)
                {
                    AddDetailLogTemplateImport();
                }

                if (ListLogDetail?.Last().Status == false && ListLogDetail?.Last().StatusDetail != null)
                {
                    if (ListLogDetail?.Last().StatusDetail != null && ListLogDetail?.Last().StatusDetail == "040-002")
                    {
                        lblStatusDetails.Text = Languages.ResourceManager.GetString("020020-229");
                    }
                    else
                    {
                        {
                            var detailF = ListLogDetail?.Last().StatusDetail != null ? ListLogDetail?.Last().StatusDetail!.ToString() : "0";
                            // A numeric failure count is formatted into the failure message. Text
                            // that is not a number leaves the status as it was.
                            lblStatusDetails.Text = int.TryParse(detailF, out var templateFailed) ? string.Format(Languages.LogStatusDetailFailure, templateFailed) : lblStatusDetails.Text;
                        }
                    }
                }

                break;
            // EXPORT shows its filter, a count or success message, and an optional preview table
            // from ModelData.
            case "EXPORT":
                if (ListLogDetail?.Last().CommandOptions != null)
                {
                    if (lblFilters.Text != string.Empty)
                    {
                        var exportOptions = JsonSerializer.Deserialize<CommandOptionsExportModel>(ListLogDetail?.Last().CommandOptions!);
                        lblFilters.Text = exportOptions!.FilterCondition ?? string.Empty;
                    }
                }
                if (!string.IsNullOrWhiteSpace(ListLogDetail?.Last().ModelData))
                {
                    var dataTable = JsonSerializer.Deserialize<DataToTable>(ListLogDetail?.Last().ModelData!);
                    dataTable!.Body!.Insert(0, dataTable.DisplayColumns!);
                    // The count text is written first, and the EXPORT check below then replaces it
                    // on success.
                    lblStatusDetails.Text = string.Format(Languages.LogStatusDetail, ListLogDetail?.Last().RecordNum ?? "0");

                    if (ListLogDetail!.Last().Command.Equals("EXPORT"))
                    {
                        // A successful export shows the export message with SourceTable as its
                        // argument. A failed one keeps the count text until the error check at the
                        // end of this case.
                        lblStatusDetails.Text = ListLogDetail!.Last().Status ? string.Format(Languages.ResourceManager.GetString("Common.ExportLogStatus")!, ListLogDetail!.Last().SourceTable) : lblStatusDetails.Text;
                    }

                    dataGridView.DataSource = FunctionUtils.ConvertDataToDataTable(dataTable.Body!,
                                                true, false, 0, true, false, false);
                    dataGridView.Columns[0].HeaderText = string.Empty;

                    // The grid is formatted only when at least three data rows follow the header
                    // row.
                    if (dataTable.Body.Count > 3)
                    {
                        FormatDataGridView();
                    }
                }

                if (ListLogDetail?.Last().Status == false && ListLogDetail?.Last().StatusDetail != null)
                {
                    SetStatusDetailIfError(paramError);
                }
                break;
            // COMPLEMENT shows its table name as the target and maps its failure codes the same
            // way APPEND does.
            case "COMPLEMENT":
                if (ListLogDetail?.Last().CommandOptions != null)
                {
                    var compOptions = JsonSerializer.Deserialize<CommandOptionsComplementModel>(ListLogDetail?.Last().CommandOptions!);
                    var tableName = compOptions!.TableName;
                    lblTargetTable.Text = string.Join(" ", tableName);
                }

                if (ListLogDetail?.Last().Status == false && ListLogDetail?.Last().StatusDetail != null)
                {
                    if (ListLogDetail?.Last().StatusDetail != null && ListLogDetail?.Last().StatusDetail == "040-002")
                    {
                        // The same code-to-message mapping as APPEND: three specific codes share
                        // one resource message.
                        lblStatusDetails.Text = Languages.ResourceManager.GetString("02005-012");
                    }
                    else if (ListLogDetail?.Last().StatusDetail != null)
                    {
                        if (ListLogDetail?.Last().StatusDetail == "040-001"
                            || ListLogDetail?.Last().StatusDetail == "040-004")
                        {
                            lblStatusDetails.Text = Languages.ResourceManager.GetString("02005-012");
                        }
                        else
                        {
                            SetStatusDetailIfError(paramError);
                        }
                    }
                }
                break;
            // GROUPSUM only adjusts the filter and, on failure, the error text.
            case "GROUPSUM":
                if (ListLogDetail?.Last().CommandOptions != null)
                {
                    if (lblFilters.Text != string.Empty)
                    {
                        var groupSumOptions = JsonSerializer.Deserialize<CommandOptionGroupSumModel>(ListLogDetail?.Last().CommandOptions!);
                        lblFilters.Text = groupSumOptions!.FilterCondition ?? string.Empty;
                    }
                }
                if (ListLogDetail?.Last().Status == false && ListLogDetail?.Last().StatusDetail != null)
                {
                    SetStatusDetailIfError(paramError);
                }
                break;
            // GAPS, SEQUENCE and BENFORD share one display path. The column names are translated
            // twice, the header row is inserted as row 0, and the grid is formatted when data rows
            // exist.
            case "GAPS":
            case "SEQUENCE":
            case "BENFORD":
                if (!string.IsNullOrWhiteSpace(ListLogDetail?.Last().ModelData))
                {
                    var dataTable = JsonSerializer.Deserialize<DataToTable>(ListLogDetail?.Last().ModelData!);
                    for (var i = 0; i < dataTable!.DisplayColumns!.Count; i++)
                    {
                        dataTable.DisplayColumns[i] = ConvertMultiLanguageFieldName(dataTable.DisplayColumns[i]);
                        dataTable.DisplayColumns[i] = ConvertMultiLanguageFieldNameBefore(dataTable.DisplayColumns[i]);
                    }
                    dataTable.Body!.Insert(0, dataTable.DisplayColumns!);
                    dataGridView.DataSource = FunctionUtils.ConvertDataToDataTable(dataTable.Body!,
                                                true, false, 0, true, false, false);

                    dataGridView.Columns[0].HeaderText = string.Empty;

                    // With data rows the grid is formatted. A header row alone only gets its
                    // widths fitted.
                    if (dataTable.Body.Count > 1)
                    {
                        FormatDataGridView();
                    }
                    else
                    {
                        AutoSizeColumns();
                    }
                }
                break;
            // DUPLICATES shows its count in a duplicate-specific message. A null RecordNum shows
            // "0".
            case "DUPLICATES":
                {
                    var strRecordNumber1 = ListLogDetail?.Last().RecordNum != null ? ListLogDetail?.Last().RecordNum!.ToString() : "0";
                    lblStatusDetails.Text = string.Format(Languages.Duplicate_result, strRecordNumber1!);
                    // The optional duplicate table is displayed the same way as the GAPS results.
                    if (!string.IsNullOrWhiteSpace(ListLogDetail?.Last().ModelData))
                    {
                        var dataTable = JsonSerializer.Deserialize<DataToTable>(ListLogDetail?.Last().ModelData!);
                        for (var i = 0; i < dataTable!.DisplayColumns!.Count; i++)
                        {
                            dataTable.DisplayColumns[i] = ConvertMultiLanguageFieldName(dataTable.DisplayColumns[i]);
                            dataTable.DisplayColumns[i] = ConvertMultiLanguageFieldNameBefore(dataTable.DisplayColumns[i]);
                        }
                        dataTable.Body!.Insert(0, dataTable.DisplayColumns!);
                        dataGridView.DataSource = FunctionUtils.ConvertDataToDataTable(dataTable.Body!,
                                                    true, false, 0, true, false, false);
                        dataGridView.Columns[0].HeaderText = string.Empty;

                        if (dataTable.Body.Count > 1)
                        {
                            FormatDataGridView();
                        }
                        else
                        {
                            AutoSizeColumns();
                        }
                    }

                    break;
                }
            // VERIFY shows the count followed by a fixed text, then the optional result table.
            case "VERIFY":
                {
                    var strRecordNumber2 = ListLogDetail?.Last().RecordNum != null ? ListLogDetail?.Last().RecordNum!.ToString() : "0";
                    // The count and the fixed text are joined with a single space. For example,
                    // "4" gives "4 " followed by the text.
                    lblStatusDetails.Text = strRecordNumber2!.ToString() + " " + Languages._020020_478;
                    if (!string.IsNullOrWhiteSpace(ListLogDetail?.Last().ModelData))
                    {
                        var dataTable = JsonSerializer.Deserialize<DataToTable>(ListLogDetail?.Last().ModelData!);
                        for (var i = 0; i < dataTable!.DisplayColumns!.Count; i++)
                        {
                            dataTable.DisplayColumns[i] = ConvertMultiLanguageFieldName(dataTable.DisplayColumns[i]);
                            dataTable.DisplayColumns[i] = ConvertMultiLanguageFieldNameBefore(dataTable.DisplayColumns[i]);
                        }
                        dataTable.Body!.Insert(0, dataTable.DisplayColumns!);
                        dataGridView.DataSource = FunctionUtils.ConvertDataToDataTable(dataTable.Body!,
                                                    true, false, 0, true, false, false);
                        dataGridView.Columns[0].HeaderText = string.Empty;

                        if (dataTable.Body.Count > 1)
                        {
                            FormatDataGridView();
                        }
                        else
                        {
                            AutoSizeColumns();
                        }
                    }

                    break;
                }
            case "FUZZYDUP":
                if (!string.IsNullOrWhiteSpace(ListLogDetail?.Last().ModelData))
                {
                    var dataTable = JsonSerializer.Deserialize<DataToTable>(ListLogDetail?.Last().ModelData!);
                    for (var i = 0; i < dataTable!.DisplayColumns!.Count; i++)
                    {
                        dataTable.DisplayColumns[i] = ConvertMultiLanguageFieldName(dataTable.DisplayColumns[i]);
                        dataTable.DisplayColumns[i] = ConvertMultiLanguageFieldNameBefore(dataTable.DisplayColumns[i]);
                    }
                }
                break;
            // FUZZYJOIN labels its primary and secondary tables in the same way as JOIN. It does
            // not read a filter from the options.
            case "FUZZYJOIN":
                {
                    // Entries 0 and 1 must both have options, otherwise Deserialize receives null
                    // and throws.
                    var modelPrimary = JsonSerializer.Deserialize<ModelDataJoinCommand>(ListLogDetail!.First().CommandOptions!);
                    var modelSecond = JsonSerializer.Deserialize<ModelDataJoinCommand>(ListLogDetail[1].CommandOptions!);
                    var str = Languages.Common_Join_PrimaryTable + " : ";
                    str += FunctionUtils.GetDisplayTableName(modelPrimary!.PathTable);
                    str += "\n";
                    str += Languages.Common_Join_SecondaryTable + " : ";
                    str += FunctionUtils.GetDisplayTableName(modelSecond!.PathTable);

                    lblTargetTable.Text = str;

                    // Set text to Alignment
                    lblRecordNumber.TextAlign = ContentAlignment.MiddleLeft;
                    // The counts of both tables are listed on two left-aligned lines.
                    lblRecordNumber.Text = $"{Languages.Common_Join_PrimaryTable} : {ListLogDetail?.First().RecordNum} \n{Languages.Common_Join_SecondaryTable} : {ListLogDetail?[1].RecordNum}";
                    if (ListLogDetail?.Last().Status == false && ListLogDetail?.Last().StatusDetail != null)
                    {
                        SetStatusDetailIfError(paramError);
                    }

                    break;
                }
            // GROUPEXTRACT shows only a count message. A null count is read as "0", and values of
            // 0 or less show "0".
            case "GROUPEXTRACT":
                // ステータス詳細の表示
                lblStatusDetails.Text = string.Format(Languages.LogStatusGroupExtractDetail,
                    long.Parse(ListLogDetail?.Last().RecordNum ?? "0") <= 0
                        ? "0"
                        : ListLogDetail?.Last().RecordNum ?? "0");
                break;
            // DEVIATION chooses its count rule by SourceTable. With one, the count is shown as
            // stored. Without one, one is subtracted, so "6" shows 5 and "1" shows 0.
            case "DEVIATION":
                if (ListLogDetail?.Last().SourceTable != null)
                {
                    // ステータス詳細の表示
                    lblStatusDetails.Text = string.Format(Languages.LogStatusDetail,
                        long.Parse(ListLogDetail?.Last().RecordNum ?? "0") <= 0
                            ? "0"
                            : ListLogDetail?.Last().RecordNum ?? "0");
                }
                else
                {
                    // ステータス詳細の表示
                    lblStatusDetails.Text = string.Format(Languages.LogStatusDetail,
                        long.Parse(ListLogDetail?.Last().RecordNum ?? "0") <= 1
                            ? "0"
                            : (long.Parse(ListLogDetail?.Last().RecordNum ?? "0") - 1).ToString());
                }

                // The deviation table is shown with both name translations applied, using the
                // shared formatting rules.
                if (!string.IsNullOrWhiteSpace(ListLogDetail?.Last().ModelData))
                {
                    var dataTable = JsonSerializer.Deserialize<DataToTable>(ListLogDetail?.Last().ModelData!);

                    for (var i = 0; i < dataTable!.DisplayColumns!.Count; i++)
                    {
                        dataTable.DisplayColumns[i] = ConvertMultiLanguageFieldName(dataTable.DisplayColumns[i]);
                        dataTable.DisplayColumns[i] = ConvertMultiLanguageFieldNameBefore(dataTable.DisplayColumns[i]);
                    }
                    dataTable.Body!.Insert(0, dataTable.DisplayColumns!);
                    dataGridView.DataSource = FunctionUtils.ConvertDataToDataTable(dataTable.Body!,
                                                true, false, 0, true, false, false);

                    dataGridView.Columns[0].HeaderText = string.Empty;

                    if (dataTable.Body.Count > 1)
                    {
                        FormatDataGridView();
                    }
                    else
                    {
                        AutoSizeColumns();
                    }
                }
                break;
            // KEYWORDEXTRACT shows its table name as the target. Its failure codes map the same
            // way as APPEND and COMPLEMENT.
            case "KEYWORDEXTRACT":
                if (ListLogDetail?.Last().CommandOptions != null)
                {
                    var model = JsonSerializer.Deserialize<CommandOptionsKeywordExtractModel>(ListLogDetail?.Last().CommandOptions!);
                    var tableName = model!.TableName;
                    // The table name from the options replaces any target set from an OPEN entry.
                    lblTargetTable.Text = string.Join(" ", tableName);
                }

                if (ListLogDetail?.Last().Status == false && ListLogDetail?.Last().StatusDetail != null)
                {
                    if (ListLogDetail?.Last().StatusDetail != null && ListLogDetail?.Last().StatusDetail == "040-002")
                    {
                        lblStatusDetails.Text = Languages.ResourceManager.GetString("02005-012");
                    }
                    else if (ListLogDetail?.Last().StatusDetail != null)
                    {
                        if (ListLogDetail?.Last().StatusDetail == "040-001"
                            || ListLogDetail?.Last().StatusDetail == "040-004")
                        {
                            lblStatusDetails.Text = Languages.ResourceManager.GetString("02005-012");
                        }
                        else
                        {
                            SetStatusDetailIfError(paramError);
                        }
                    }
                }
                break;
            // HISTOGRAM uses the same translation, header insertion and formatting steps as the
            // GAPS group.
            case "HISTOGRAM":
                if (!string.IsNullOrWhiteSpace(ListLogDetail?.Last().ModelData))
                {
                    var dataTable = JsonSerializer.Deserialize<DataToTable>(ListLogDetail?.Last().ModelData!);
                    for (var i = 0; i < dataTable!.DisplayColumns!.Count; i++)
                    {
                        dataTable.DisplayColumns[i] = ConvertMultiLanguageFieldName(dataTable.DisplayColumns[i]);
                        dataTable.DisplayColumns[i] = ConvertMultiLanguageFieldNameBefore(dataTable.DisplayColumns[i]);
                    }
                    dataTable.Body!.Insert(0, dataTable.DisplayColumns!);
                    dataGridView.DataSource = FunctionUtils.ConvertDataToDataTable(dataTable.Body!,
                                                true, false, 0, true, false, false);

                    dataGridView.Columns[0].HeaderText = string.Empty;

                    if (dataTable.Body.Count > 1)
                    {
                        FormatDataGridView();
                    }
                    else
                    {
                        AutoSizeColumns();
                    }

                }
                break;
            // STRATIFY differs from the GAPS group only in the converter. Its rows go through the
            // stratify service, which receives the header row at index 0.
            case "STRATIFY":
                if (!string.IsNullOrWhiteSpace(ListLogDetail?.Last().ModelData))
                {
                    var dataTable = JsonSerializer.Deserialize<DataToTable>(ListLogDetail?.Last().ModelData!);
                    for (var i = 0; i < dataTable!.DisplayColumns!.Count; i++)
                    {
                        dataTable.DisplayColumns[i] = ConvertMultiLanguageFieldName(dataTable.DisplayColumns[i]);
                        dataTable.DisplayColumns[i] = ConvertMultiLanguageFieldNameBefore(dataTable.DisplayColumns[i]);
                    }
                    dataTable.Body!.Insert(0, dataTable.DisplayColumns!);
                    // The stratify service builds the grid source, in place of
                    // FunctionUtils.ConvertDataToDataTable.
                    dataGridView.DataSource = _stratifyService.ConvertDataStratifyToDataTable(dataTable.Body!);

                    dataGridView.Columns[0].HeaderText = string.Empty;

                    if (dataTable.Body.Count > 1)
                    {
                        FormatDataGridView();
                    }
                    else
                    {
                        AutoSizeColumns();
                    }

                }
                break;
            // TEXTSPLIT reads its options as the extract model, only to get FilterCondition. The
            // filter is replaced only when one was already logged.
            case "TEXTSPLIT":
                if (ListLogDetail?.Last().CommandOptions != null
                    && lblFilters.Text != string.Empty)
                {
                    var textSplitOptions = JsonSerializer.Deserialize<CommandOptionsExtractModel>(ListLogDetail?.Last().CommandOptions!);
                    lblFilters.Text = textSplitOptions!.FilterCondition ?? string.Empty;
                }
                if (ListLogDetail?.Last().Status == false && ListLogDetail?.Last().StatusDetail != null)
                {
                    SetStatusDetailIfError(paramError);
                }
                break;
            // VSTACK adjusts the filter and the error text in the same way as TEXTSPLIT.
            case "VSTACK":
                if (ListLogDetail?.Last().CommandOptions != null
                && lblFilters.Text != string.Empty)
                {
                    var hStackOptions = JsonSerializer.Deserialize<CommandOptionsExtractModel>(ListLogDetail?.Last().CommandOptions!);
                    lblFilters.Text = hStackOptions!.FilterCondition ?? string.Empty;
                }
                if (ListLogDetail?.Last().Status == false && ListLogDetail?.Last().StatusDetail != null)
                {
                    SetStatusDetailIfError(paramError);
                }
                break;
        }
    }

    /// <summary>
    /// Resolves the error message for the last entry. StatusDetail is used as a resource key, and
    /// when parameters were parsed from StatusParam they become the format arguments.
    /// </summary>
    private void SetStatusDetailIfError(List<string>? paramError)
    {
        // With parameters, the resource text is formatted with them. A missing resource becomes an
        // empty format string, which leaves the label empty. A resource with more placeholders
        // than parameters makes string.Format throw a FormatException.
        if (paramError != null && paramError.Any())
        {
            // The spread creates an argument array from the parameter list. For example, ["A",
            // "B"] fills {0} with A and {1} with B.
            lblStatusDetails.Text = string.Format(Languages.ResourceManager.GetString(ListLogDetail!.Last().StatusDetail!) ?? "", [.. paramError]);
        }
        else
        {
            // One fixed key has its own message. Any other key is looked up as a resource, and the
            // raw StatusDetail text is shown when no resource exists.
            if (ListLogDetail?.Last().StatusDetail == "IGNORE_CONFIRM_SOCKET")
            {
                lblStatusDetails.Text = Languages._020020_128;
            }
            else
            {
                lblStatusDetails.Text = Languages.ResourceManager.GetString(ListLogDetail?.Last().StatusDetail!) ?? ListLogDetail?.Last().StatusDetail;
            }
        }
    }
    /// <summary>
    /// Add detail log when IMPORT FOLDER
    /// </summary>
    private void AddDetailLogImportFolder()
    {
        // The caption of the record column changes to a file count, since a folder import reports
        // per-file results rather than a record count.
        label3.Text = Languages.NumberOfTargetFiles;
        // Model data is a JSON list of strings, one per imported file. Without it, the labels keep
        // their earlier values and StatusDetail is not rewritten.
        if (ListLogDetail!.Last().ModelData != null)
        {
            var listResult = JsonSerializer.Deserialize<List<string>>(ListLogDetail!.Last().ModelData!);
            // The record label shows how many result lines were logged. For example, five files
            // show 5.
            lblRecordNumber.Text = listResult!.Count.ToString();
            List<TableFolderInfo> list = [];
            var count = 0;
            foreach (var item in listResult!)
            {
                // Each line is split on Common.SEPARATOR. Part 0 is the file name and part 1 is
                // either OK or a cause. A line without the separator throws an index error.
                var strResult = item.Split(Common.SEPARATOR, StringSplitOptions.None)[1].Trim() == "OK" ? Languages.Common_Success : Languages.Common_Failure;
                // A successful file has an empty cause. Otherwise the trimmed part 1 is kept and
                // translated by the checks below.
                var strCause = item.Split(Common.SEPARATOR, StringSplitOptions.None)[1].Trim() == "OK" ? "" : item.Split(Common.SEPARATOR, StringSplitOptions.None)[1].Trim();
                // The first two checks match substrings anywhere in the cause. The later ones
                // match the whole cause exactly.
                if (strCause.Contains("empty"))
                {
                    strCause = Languages.Common_DelimiterCharacter_QuotationMark_different;
                }
                else if (strCause.Contains("decode"))
                {
                    strCause = Languages.Common_Character_encoding_different;
                }
                else if (strCause == "No_Sheet")
                {
                    // A missing sheet uses part 2 of the line as the format argument, so such
                    // lines must have at least three parts.
                    strCause = string.Format(Languages.Cause_NoSheet, item.Split(Common.SEPARATOR, StringSplitOptions.None)[2].Trim());
                }
                else if (strCause == "Start_Line_Exceeded")
                {
                    strCause = Languages.Cause_StartLineExceeded;
                }
                else if (strCause == "Empty_Data")
                {
                    strCause = Languages._999_999_100049;
                }
                else if (strCause == "Cannot_Access_File")
                {
                    strCause = Languages.Cannot_Access_File;
                }
                else if (strCause == "Import_File_Excel_Invalid")
                {
                    strCause = Languages.Import_File_Excel_Invalid;
                }

                // The number of failed files becomes the new StatusDetail, which ShowInforCommand
                // later formats.
                if (strResult == Languages.Common_Failure)
                {
                    count++;
                }

                // TableFolderInfo is reused as a row type. FileType holds the localized success or
                // failure text and SubFolder holds the cause.
                var resultModel = new TableFolderInfo()
                {
                    FileName = item.Split(Common.SEPARATOR, StringSplitOptions.None)[0],
                    FileType = strResult,
                    SubFolder = strCause
                };
                list.Add(resultModel);
            }

            // A separate grid is created for these rows, and the designer grid is hidden so that
            // the two never show at once.
            DataGridView dgv = new()
            {
                DataSource = list,
                Dock = DockStyle.Fill
            };
            dataGridView.Dock = DockStyle.None;
            dataGridView.Visible = false;

            // panel2 is undocked, given a 20-pixel top padding and docked to fill again. The new
            // grid, filling panel2, then sits below that gap.
            panel2.Dock = DockStyle.None;
            panel2.Padding = new Padding(0, 20, 0, 0);
            panel2.Dock = DockStyle.Fill;
            panel2.Controls.Add(dgv);

            // Header texts are assigned by position, so they depend on the column order generated
            // from TableFolderInfo. The grid has been added to panel2 by this point.
            dgv.Columns[0].HeaderText = Languages.Common_SubFolder;
            dgv.Columns[1].HeaderText = Languages.Common_Status;
            dgv.Columns[2].HeaderText = Languages.Common_Cause;
            dgv.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgv.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgv.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgv.EnableHeadersVisualStyles = false;
            dgv.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dgv.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(76, 92, 129);
            dgv.ColumnHeadersDefaultCellStyle.Padding = new Padding(0, 0, 0, 0);
            dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            // The header height is 25 pixels passed through GetPixel for this control.
            dgv.ColumnHeadersHeight = FunctionUtils.GetPixel(25, this);
            dgv.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
            dgv.RowHeadersVisible = false;
            dgv.BackgroundColor = SystemColors.ControlLightLight;
            // The selection colours are set to the normal cell colours, so selecting a row shows
            // no highlight.
            dgv.DefaultCellStyle.SelectionBackColor = dgv.DefaultCellStyle.BackColor;
            dgv.DefaultCellStyle.SelectionForeColor = dgv.DefaultCellStyle.ForeColor;
            dgv.ReadOnly = true;
            // The formatter turns the status column red-orange on failed rows.
            dgv.CellFormatting += DataGridView_CellFormatting;

            // The shared Log entry is changed in place. For example, two failed files out of five
            // set StatusDetail to "2", which the IMPORT FOLDER branch then formats.
            ListLogDetail!.Last().StatusDetail = count.ToString();
        }
    }

    /// <summary>
    /// Add detail log when template import
    /// </summary>
    private void AddDetailLogTemplateImport()
    {
        // Same caption change and grid swap as the folder import, but each result line here
        // carries template and file details.
        label3.Text = Languages.NumberOfTargetFiles;
        if (ListLogDetail!.Last().ModelData != null)
        {
            // Model data is a JSON list of strings, one per template file. Without it, nothing is
            // built and StatusDetail stays unchanged.
            var listResult = JsonSerializer.Deserialize<List<string>>(ListLogDetail!.Last().ModelData!);
            lblRecordNumber.Text = listResult!.Count.ToString();
            int count = 0;
            List<List<string>> list = [];
            foreach (var item in listResult!)
            {
                // Each line is split on '|'. Parts 0 to 2 are copied into the row, and part 3
                // holds the file result.
                var arrItem = item.Split('|');

                // Lines with fewer than four pipe parts are skipped without counting, and so are
                // result parts without Common.SEPARATOR.
                if (arrItem.Length > 3)
                {
                    // Part 3 is split on Common.SEPARATOR. Part 0 is the file name, part 1 the
                    // result code, and any later parts are message arguments.
                    var arrItemValue = arrItem[3].Split(Common.SEPARATOR, StringSplitOptions.None);

                    if (arrItemValue.Length > 1)
                    {
                        var strResult = arrItemValue[1];
                        // A file counts as failed unless part 3 contains Common.SEPARATOR directly
                        // followed by OK. Failed files raise the count and have their code
                        // translated below.
                        if (!arrItem[3].Contains($"{Common.SEPARATOR}OK"))
                        {
                            count++;

                            // A missing sheet is described using part 2 when it exists. Without
                            // part 2, the raw code falls through to the last else and gets the
                            // generic template error.
                            if (strResult == Common.NO_SHEET && arrItemValue.Length > 2)
                            {
                                strResult = string.Format(Languages.Error_Template_0, arrItemValue[2]);
                            }
                            else if (strResult == "File_Not_Exists")
                            {
                                strResult = Languages.Error_Template_1;
                            }
                            else if (strResult == "File_Not_Relative_Path")
                            {
                                strResult = Languages.Template_import_not_relative_path;
                            }
                            else if (strResult == "Import_File_Excel_Invalid")
                            {
                                strResult = Languages.Common_Failure + ": " + Languages.Import_File_Excel_Invalid;
                            }
                            else if (strResult == Common.FILE_STATUS_ERROR)
                            {
                                // Invalid file
                                if (arrItemValue.Length > 2)
                                {
                                    // An invalid file appends its part 2 detail to the message.
                                    // Without it, the raw code stays in the result cell.
                                    strResult = Languages.Error_Template_2 + ": " + arrItemValue[2];
                                }
                            }
                            else if (strResult == Common.START_LINE_EXCEEDED)
                            {
                                // Surpasser start linge
                                strResult = Languages.Common_Failure + ": " + Languages.Cause_StartLineExceeded;
                            }
                            else if (strResult == Common.MIVENOR_EXCEPTION)
                            {
                                // Exception results need part 2 as the message key. With fewer
                                // parts, the raw result code is kept.
                                if (arrItemValue.Length > 2)
                                {
                                    // One specific exception code drops the failure prefix, and
                                    // every other code keeps it.
                                    var continueStr = arrItemValue[2] == Common._999_999_100097_CODE ? string.Empty : Languages.Common_Failure + ": ";
                                    // A base-file error nests two messages. Part 4 is the inner
                                    // key, with arguments from part 5 onward, and the outer
                                    // message receives part 3 together with the inner text. Fewer
                                    // than five parts leave the raw code.
                                    if (arrItemValue[2] == "BASE_FILE_ERROR")
                                    {
                                        if (arrItemValue.Length > 4)
                                        {
                                            // When part 4 is the last part, null is passed in
                                            // place of an argument array.
                                            string result100024 = ServiceProvider.GetService<ILanguageService>().GetMessage(@arrItemValue[4],
                                            arrItemValue.Length > 5 ? [.. arrItemValue.Skip(5)] : null);

                                            strResult = continueStr
                                                        + ServiceProvider.GetService<ILanguageService>()
                                                            .GetMessage("Base_File_Error", [@arrItemValue[3], result100024]);
                                        }
                                    }
                                    else
                                    {
                                        // Any other exception code is used directly as the message
                                        // key, with the parts after it as arguments.
                                        strResult = continueStr
                                                + ServiceProvider.GetService<ILanguageService>()
                                                    .GetMessage(@arrItemValue[2],
                                                        arrItemValue.Length > 3 ? [.. arrItemValue.Skip(3)] : null);
                                    }
                                }
                            }
                            else if (strResult == "Empty_Data")
                            {
                                strResult = Languages.Common_Failure + ": " + Languages._999_999_100049;
                            }
                            else
                            {
                                strResult = Languages.Error_Template_2;
                            }
                        }
                        else
                        {
                            // A successful file shows the success label in its result cell.
                            strResult = Languages.Success_Label;
                        }

                        // Every row has five cells: the three pipe parts, the file name and the
                        // translated result. The template formatter reads column 4 as the result
                        // column.
                        var templateFileElements = new List<string>() { arrItem[0], arrItem[1], arrItem[2], arrItemValue[0], strResult };
                        list.Add(templateFileElements);
                    }
                }
            }
            // The header row is read from a JSON list stored as a localized resource, and inserted
            // as row 0.
            List<string> columns = JsonSerializer.Deserialize<List<string>>(Languages.Columns_Preview_Template_Import)!;
            list.Insert(0, columns);
            // The converter receives the header row and the data rows in one list. The first
            // column of the produced table is removed before binding.
            var dataTable = FunctionUtils.ConvertDataToDataTable(list, true);
            if (dataTable.Columns.Count > 0)
            {
                dataTable.Columns.RemoveAt(0);
            }

            DataGridView dgv = new()
            {
                DataSource = dataTable,
                Dock = DockStyle.Fill
            };

            dataGridView.Dock = DockStyle.None;
            dataGridView.Visible = false;

            panel2.Dock = DockStyle.None;
            panel2.Padding = new Padding(0, 20, 0, 0);
            panel2.Dock = DockStyle.Fill;
            panel2.Controls.Add(dgv);

            // Every column is set to fill, so the five visible columns share the width of the
            // grid.
            for (var i = 0; i < dgv.Columns.Count; i++)
            {
                dgv.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }

            dgv.AllowUserToAddRows = false;
            dgv.EnableHeadersVisualStyles = false;
            dgv.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dgv.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(76, 92, 129);
            dgv.ColumnHeadersDefaultCellStyle.Padding = new Padding(0, 0, 0, 0);
            dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dgv.ColumnHeadersHeight = FunctionUtils.GetPixel(25, this);
            dgv.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
            dgv.RowHeadersVisible = false;
            dgv.BackgroundColor = SystemColors.ControlLightLight;
            dgv.DefaultCellStyle.SelectionBackColor = dgv.DefaultCellStyle.BackColor;
            dgv.DefaultCellStyle.SelectionForeColor = dgv.DefaultCellStyle.ForeColor;
            dgv.ReadOnly = true;
            dgv.CellFormatting += DataGridView_CellFormatting_Template;
            // As with the folder import, the failure count replaces StatusDetail on the shared Log
            // entry. For example, one failure sets it to "1".
            ListLogDetail!.Last().StatusDetail = count.ToString();
        }
    }

    /// <summary>
    /// Colours the status column of the folder import grid. Only cells whose text equals the
    /// localized failure text are recoloured.
    /// </summary>
    private void DataGridView_CellFormatting(object? sender, DataGridViewCellFormattingEventArgs e)
    {
        // A row index of -1 is the header row, which is left alone.
        if (e.RowIndex >= 0)
        {
            // status
            if (e.ColumnIndex == 1)
            {
                if (Languages.Common_Failure == e.Value.ToString())
                {
                    e.CellStyle.ForeColor = Color.FromArgb(252, 109, 78);
                }
            }
        }
    }

    /// <summary>
    /// Colours the result column, index 4, of the template import grid.
    /// </summary>
    private void DataGridView_CellFormatting_Template(object? sender, DataGridViewCellFormattingEventArgs e)
    {
        // Header cells are skipped. Data cells are turned red when the result begins with the
        // failure text, the generic template error or one specific exception message.
        if (e.RowIndex >= 0)
        {
            // status
            if (e.ColumnIndex == 4)
            {
                if (e.Value.ToString()!.StartsWith(Languages.Common_Failure) || e.Value.ToString()!.StartsWith(Languages.Error_Template_2) || e.Value.ToString()!.StartsWith(Languages._999_999_100097))
                {
                    e.CellStyle.ForeColor = Color.Red;
                }
            }
        }

    }

    /// <summary>
    /// Returns the positions of display columns that are grouping keys, meaning columns whose name
    /// does not start with any statistic name in _preColumns. For example, with [Dept, SUM_Amount,
    /// COUNTS] in localized form, the result is [0].
    /// </summary>
    private List<int> GetIndexColumnsNoSum(DataToTable dataTable)
    {
        List<int> indexes = [];
        for (var i = 0; i < dataTable.DisplayColumns!.Count; i++)
        {
            var exist = false;
            foreach (var s in _preColumns)
            {
                // Contains is tested first, so a name shorter than the prefix never reaches the
                // range slice. Together the two tests make an ordinal starts-with check.
                if (dataTable.DisplayColumns[i].Contains(s) && dataTable.DisplayColumns[i][..s.Length] == s)
                {
                    exist = true;
                }
            }
            // A column is returned only when no prefix matched. The returned positions are display
            // indexes, so callers add 1 to get grid column indexes.
            if (!exist)
            {
                indexes.Add(i);
            }
        }
        return indexes;
    }

    /// <summary>
    /// Returns the positions of display columns whose name exactly equals an entry of
    /// OldColumnNames. These are the crosstab's key columns. OldColumnNames must not be null.
    /// </summary>
    private List<int> GetIndexColumnsNoSumCrosstab(DataToTable dataTable)
    {
        List<int> indexes = [];
        for (var i = 0; i < dataTable.DisplayColumns!.Count; i++)
        {
            var exist = false;
            foreach (var s in dataTable.OldColumnNames)
            {
                // The match is exact and case-sensitive, so a name changed by the earlier
                // translation no longer matches its old name.
                if (dataTable.DisplayColumns[i].Equals(s))
                {
                    exist = true;
                }
            }
            // Unlike GetIndexColumnsNoSum, a column is included here when it did match.
            if (exist)
            {
                indexes.Add(i);
            }
        }
        return indexes;
    }

    /// <summary>
    /// Translates a leading statistic token into its localized label and keeps the rest of the
    /// name. A set of fixed names is replaced by a localized label in full.
    /// </summary>
    private static string ConvertMultiLanguageFieldName(string name)
    {
#pragma warning disable IDE0066 // Convert switch statement to expression
        // The token is the text before the first underscore. For example, "SUM_Amount" gives
        // "SUM", and a name without any underscore is used whole.
        var indexText = name.Split("_", StringSplitOptions.None)[0];
        // The remainder keeps its leading underscore. For example, "SUM_Amount" becomes the
        // localized SUM text followed by "_Amount".
        var text = name.Remove(0, indexText.Length);

        switch (indexText)
        {
            case "SUM":
                return Languages.Common_SUM + text;

            case "AVERAGE":
                return Languages.Common_AVERAGE + text;

            case "MIN":
                return Languages.Common_MIN + text;

            case "MAX":
                return Languages.Common_MAX + text;

            // PERCENTAGE and TOTALPERCENTAGE both map to the same total percentage label.
            case "PERCENTAGE":
                return Languages.Common_TOTALPERCENTAGE + text;

            case "PERCENTAGECASES":
                return Languages.Common_PERCENTAGECASES + text;

            case "TOTALPERCENTAGE":
                return Languages.Common_TOTALPERCENTAGE + text;

            case "STANDARDDEVIATION":
                return Languages.Common_STANDARDDEVIATION + text;

            case "COUNTS":
                return Languages.Common_COUNTS + text;

            case "COUNT":
                return Languages.Common_COUNT + text;

            // These fixed names return only the localized label, so any suffix after an underscore
            // is dropped.
            case "サンプルサイズ":
                return Languages.Lbl_SampleSize;

            case "間隔値":
                return Languages.Lbl_IntervalValue;

            case "棄却域":
                return Languages.Lbl_RejectionArea;

            case "項目の計上金額":
                return Languages.Lbl_RecordedAmountOfItem;

            case "誤謬金額":
                return Languages.Lbl_ErroneousAmount;

            case "推定誤謬金額":
                return Languages.Lbl_EstimatedErrorAmount;

            case "推定上限誤謬金額":
                return Languages.Lbl_EstimatedUpperLimitErrorAmount;

            case "テスト結果":
                return Languages.Common_TestResults;

            case "差異額":
                return Languages.Common_DifferenceAmount;

            case "推定上限逸脱率":
                return Languages.Sampling_DeviationRateLbl;

            default:
                break;
        }
#pragma warning restore IDE0066 // Convert switch statement to expression
        // A name with an unknown token is returned unchanged.
        return name;
    }
    /// <summary>
    /// Replaces a trailing BLANK part with its localized text. For example, "Amount_BLANK" becomes
    /// "Amount_" followed by the localized blank text.
    /// </summary>
    private static string ConvertMultiLanguageFieldNameBefore(string name)
    {
        // The token is the text after the last underscore. A name without an underscore is a
        // single token, so "BLANK" becomes just the localized text.
        var indexText = name.Split("_", StringSplitOptions.None)[^1];

        // The text before the token keeps its trailing underscore.
        var text = name.Remove(name.Length - indexText.Length, indexText.Length);

        if (indexText == "BLANK")
        {
            return text + Languages.Common_BLANK;
        }

        return name;
    }
    /// <summary>
    /// Applies the shared grid layout. Column 0 is a narrow, frozen, centred column with no header,
    /// and data columns are made unsortable and given computed widths.
    /// </summary>
    private void FormatDataGridView()
    {
        dataGridView.ReadOnly = true;
        // Column 0 is 40 pixels passed through GetPixel, so the first grid column must exist
        // before this call.
        dataGridView.Columns[0].Width = FunctionUtils.GetPixel(40, dataGridView);
        dataGridView.Columns[0].HeaderText = string.Empty;
        dataGridView.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
        dataGridView.Columns[0].Frozen = true;

        // With no rows, only the column 0 settings are applied.
        if (dataGridView.Rows.Count != 0)
        {
            foreach (DataGridViewColumn column in dataGridView.Columns)
            {
                // Marking every column NotSortable also makes dataGridView_CellPainting skip its
                // custom header drawing, so formatted grids keep the default header painting.
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            //design width  width of columns
            dataGridView.SetWidthColumnDataGridView(true, false, 30);

            //  resize height cel of row and header
            var heightRow = FunctionUtils.GetPixel(dataGridView.RowTemplate.Height, dataGridView);
            // The template height is passed through GetPixel and also used as the column header
            // height, which keeps header and rows the same height.
            dataGridView.RowTemplate.Height = heightRow;
            dataGridView.ColumnHeadersHeight = heightRow;
        }

    }

    /// <summary>
    /// LblCmd_DoubleClick
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private async void LblCmd_DoubleClick(object? sender, EventArgs e)
    {
        // sourceTableSecond stays empty unless exactly three entries exist. JoinForm and
        // CompileForm receive it as the second table.
        var sourceTableSecond = string.Empty;
        // Only successful runs with stored options can be reopened. Other runs ignore the
        // double-click.
        if (ListLogDetail?.Last().CommandOptions != null && ListLogDetail.Last().Status)
        {
            // Open table project workspace
            var tableForderPathProject = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath)!, Common.Table_folder_name);
            // The reference information is set from the entries before any table lookup.
            FunctionUtils.SetReferenceInfoByListLogDetail(ListLogDetail);

            Table? tableData = null;
            // The table check runs only for runs with two or more entries, and chart data,
            // relation and refresh commands skip it. Single-entry runs reach the switch with
            // tableData still null.
            if (ListLogDetail.Count >= 2
                && ListLogDetail.First().Command != "CREATE DATA CHART"
                && ListLogDetail.First().Command != "DEFINE RELATION CHART"
                && ListLogDetail.First().Command != "REFRESH DATA CHART")
            {
                // The path is made relative by removing the project table folder and a backslash.
                // For example, "<project dir>\<table folder>\sales.x" becomes "sales.x" before the
                // lookup.
                tableData = await _tableService.GetTableInfoByPath(ListLogDetail.First().SourceTable!.Replace(tableForderPathProject + "\\", ""), isGetTablePrimary: true);
                var filePath = ListLogDetail.First().SourceTable;
                // When the path lookup fails or the file is gone, a lookup by file name without
                // extension is tried. If that also fails, an error is shown and nothing opens.
                if ((tableData == null
                    || !File.Exists(ListLogDetail.First().SourceTable)))
                {
                    tableData = await _tableService.GetTableByTableName(Path.GetFileNameWithoutExtension(filePath));
                    if (tableData == null)
                    {
                        MessageUtil.ShowErrorMessage(string.Format(Languages._020020_024, Path.GetFileNameWithoutExtension(ListLogDetail.First().SourceTable)));
                        return;
                    }
                }

                // With exactly three entries, the entry at index 1 is the secondary table and goes
                // through the same two lookups.
                if (ListLogDetail.Count == 3)
                {
                    sourceTableSecond = ListLogDetail[1].SourceTable;
                    if (( await _tableService.GetTableInfoByPath(ListLogDetail[1].SourceTable!.Replace(tableForderPathProject + "\\", ""), isGetTablePrimary: false)) == null
                        || !File.Exists(ListLogDetail[1].SourceTable))
                    {
                        if (await _tableService.GetTableByTableName(Path.GetFileNameWithoutExtension(sourceTableSecond)) == null)
                        {
                            MessageUtil.ShowErrorMessage(string.Format(Languages._020020_024, Path.GetFileNameWithoutExtension(ListLogDetail[1].SourceTable!)));
                            return;
                        }
                    }
                }
            }
            // Each case deserializes the last entry's options into the model of its dialog and
            // opens it modally. Commands without a case do nothing.
            var command = ListLogDetail.Last().Command;
            switch (command)
            {
                case "OPEN":
                    // OPEN runs the logged script again through OpenTable instead of opening a
                    // dialog.
                    OpenTable(ListLogDetail.Last());
                    break;
                case "IMPORT":
                    {
                        var importOptions = JsonSerializer.Deserialize<CommandOptionsImportModel>(ListLogDetail.Last().CommandOptions!);
                        var isDownload = false;

                        // An online import can be reopened only if the command body has a DOWNLOAD
                        // token. Otherwise an error is shown and no dialog opens.
                        if (importOptions!.IsOnlineImport)
                        {
                            // The body is split on single spaces and compared token by token, so
                            // DOWNLOAD must stand as a separate word.
                            isDownload =
                                ListLogDetail.Last().Body
                                    .Split(" ", StringSplitOptions.None).Contains("DOWNLOAD");
                            if (!isDownload)
                            {
                                MessageUtil.ShowErrorMessage(Languages.Drive_CannotImportClearedCacheFile);
                                break;
                            }
                        }
                        ImportForm importForm = new() { CommandOptions = importOptions, IsOnlineImport = importOptions.IsOnlineImport, IsDownload = isDownload };
                        importForm.ShowDialog(this);
                        break;
                    }
                case "IMPORT FOLDER":
                    {
                        var importOptions = JsonSerializer.Deserialize<CommandOptionsImportModel>(ListLogDetail.Last().CommandOptions!);
                        var isDownload = false;

                        if (importOptions!.IsOnlineImport)
                        {
                            isDownload =
                                ListLogDetail.Last().Body
                                    .Split(" ", StringSplitOptions.None).Contains("DOWNLOAD");
                            if (!isDownload)
                            {
                                MessageUtil.ShowErrorMessage(Languages.Drive_CannotImportClearedCacheFile);
                                break;
                            }
                        }
                        var strCommand = ListLogDetail.Last().Body;
                        var importFileType = TypeOfFileImport.CSV;
                        // The file type comes from the start of the body, compared in upper case.
                        // EXCEL and EMAIL have their own prefixes, and anything else is treated as
                        // CSV.
                        if (strCommand.ToUpper().StartsWith("IMPORT FOLDER TYPE EXCEL"))
                        {
                            importFileType = TypeOfFileImport.EXCEL;
                        }
                        else if (strCommand.ToUpper().StartsWith("IMPORT FOLDER EMAIL"))
                        {
                            importFileType = TypeOfFileImport.EMAIL;
                        }

                        FolderImportForm importFolderForm = new()
                        {
                            CommandOptions = importOptions,
                            ImportFileType = importFileType,
                            IsOnlineImportFolder = importOptions!.IsOnlineImport,
                            IsDownloadOnlineFolder = isDownload
                        };
                        importFolderForm.ShowDialog(this);
                        break;
                    }
                case "TEMPLATE IMPORT":
                    {
                        var importTemplateOptions =
                            JsonSerializer.Deserialize<CommandOptionsTemplateImportModel>(ListLogDetail.Last().CommandOptions!);
                        TemplateImportForm importTemplateFrom = new()
                        {
                            CommandOptions = importTemplateOptions!
                        };
                        importTemplateFrom.ShowDialog(this);
                        break;
                    }
                case "SUMMARIZE":
                    {
                        var commandOptions =
                            JsonSerializer.Deserialize<CommandOptionsSummaryModel>(ListLogDetail.Last().CommandOptions!);
                        SummaryForm summaryForm = new()
                        {
                            TableObj = tableData!,
                            CommandOptions = commandOptions!
                        };
                        summaryForm.ShowDialog(this);
                        break;
                    }
                case "CROSSTAB":
                    {
                        var crossTotOptions =
                            JsonSerializer.Deserialize<CommandOptionsCrosstabModel>(ListLogDetail.Last().CommandOptions!);
                        CrossTotalForm crossTotalForm = new()
                        {
                            TableObj = tableData!,
                            CommandOptions = crossTotOptions!
                        };
                        crossTotalForm.ShowDialog(this);

                        break;
                    }
                case "SORT":
                    {
                        var sortOptions =
                            JsonSerializer.Deserialize<CommandOptionsSortModel>(ListLogDetail.Last().CommandOptions!);
                        global::Forms.SortForm sortForm = new()
                        {
                            TableObj = tableData!,
                            CommandOptions = sortOptions!
                        };
                        sortForm.ShowDialog(this);
                        break;
                    }
                case "EXTRACT":
                    {
                        // EXCELINFO extracts reopen the Excel information dialog with the stored
                        // folder path. Other extracts open ExtractForm on the resolved table.
                        if (ListLogDetail.Last().Body.StartsWith("EXTRACT EXCELINFO"))
                        {
                            // Export excel info only
                            var extractOptions = JsonSerializer.Deserialize<CommandOptionsExtractExcelInfoModel>(ListLogDetail.Last().CommandOptions!);
                            global::Forms.ExtractExcelInformationForm formExtract = new() { SourcePath = extractOptions!.FolderPath, CommandOptions = extractOptions! };
                            formExtract.ShowDialog(this);
                        }
                        else
                        {
                            var extractOptions =
                                JsonSerializer.Deserialize<CommandOptionsExtractModel>(ListLogDetail.Last().CommandOptions!);
                            ExtractForm extractForm = new()
                            {
                                TableObj = tableData!,
                                CommandOptions = extractOptions!
                            };
                            extractForm.ShowDialog(this);
                        }

                        break;
                    }
                case "APPEND":
                    {
                        var commandOption = JsonSerializer.Deserialize<CommandOptionsAppendModel>(ListLogDetail.Last().CommandOptions!);
                        AppendForm appendForm = new()
                        {
                            CommandOptions = commandOption!
                        };
                        appendForm.ShowDialog(this);
                        break;
                    }
                case "JOIN":
                    {
                        var tableNameSecond = ListLogDetail[1].SourceTable;

                        var analyzeJoinOptions = JsonSerializer.Deserialize<CommandOptionsJoinModel>(ListLogDetail.Last().CommandOptions!);
                        JoinForm joinForm = new()
                        {
                            TableObj = tableData!,
                            SecondTablePath = sourceTableSecond,
                            CommandOptions = analyzeJoinOptions!
                        };
                        joinForm.ShowDialog(this);
                        break;
                    }
                case "EXPORT":
                    {
                        var exportOptions = JsonSerializer.Deserialize<CommandOptionsExportModel>(ListLogDetail.Last().CommandOptions!);
                        ExportForm exportForm = new()
                        {
                            TableObj = tableData!,
                            CommandOptions = exportOptions!
                        };
                        exportForm.ShowDialog(this);
                        break;
                    }
                // DEFINE reads the parsed_model property from the raw options JSON. GetProperty
                // throws if that property is missing.
                case "DEFINE":
                    {
                        var doc = JsonDocument.Parse(ListLogDetail.Last().CommandOptions!);
                        var root = doc.RootElement;
                        var parsedModelJson = root.GetProperty("parsed_model");
                        LogDefineFieldModel parsedModel = JsonSerializer.Deserialize<LogDefineFieldModel>(parsedModelJson.GetRawText())!;
                        // The target field is found by display name. Its schema index plus 1 is
                        // passed as the column to select. A field that is not found opens the
                        // table without a selection.
                        var targetField = tableData!.Schemas!.FirstOrDefault(f => f.DisplayName! == parsedModel.TargetField)?.Index;
                        if (targetField != null && targetField >= 0)
                        {
                            var columnIndex = targetField + 1;
                            MaintainTableForm maintainTableForm = new(tableData.FileFullPath ?? string.Empty, true, (int)columnIndex)
                            {
                                _checkUpdateLog = true
                            };
                            // The maintenance form is opened modeless with Show, unlike the modal
                            // dialogs in the other cases.
                            maintainTableForm.Show();
                        }
                        else
                        {
                            MaintainTableForm maintainTableForm = new(tableData.FileFullPath ?? string.Empty, false, 0);
                            maintainTableForm.Show();
                        }

                        break;
                    }
                case "AGE":

                    {
                        var analyzeAgeOptions = JsonSerializer.Deserialize<CommandOptionsAgeModel>(ListLogDetail.Last().CommandOptions!);
                        StatisticDataForm formAge = new() { TableObj = tableData!, CommandOptions = analyzeAgeOptions! };
                        formAge.ShowDialog(this);
                        break;
                    }
                case "SAMPLE":
                    {
                        var sampleOptions = JsonSerializer.Deserialize<CommandOptionsSampleModel>(ListLogDetail.Last().CommandOptions!);
                        SampleForm frmSampling = new() { TableObj = tableData!, CommandOptions = sampleOptions! };
                        frmSampling.ShowDialog(this);
                        break;
                    }
                case "EVALUATE":
                    {
                        var evaluationOptions = JsonSerializer.Deserialize<CommandOptionsSampleEvaluationModel>(ListLogDetail.Last().CommandOptions!);
                        SampleEvaluationForm frmEvaluation = new() { TableObj = tableData!, CommandOptions = evaluationOptions! };
                        frmEvaluation.ShowDialog(this);

                        break;
                    }
                case "COMPILE":
                    {
                        var analyzeCompileOptions = JsonSerializer.Deserialize<CommandOptionsCompileModel>(ListLogDetail.Last().CommandOptions!);
                        CompileForm compileForm = new()
                        {
                            TableObj = tableData!,
                            CommandOptions = analyzeCompileOptions!,
                            SecondTablePath = sourceTableSecond
                        };
                        compileForm.ShowDialog(this);
                        break;
                    }
                case "SIZE":
                    {
                        var commandOptions =
                            JsonSerializer.Deserialize<CommandOptionsSampleSizeModel>(ListLogDetail.Last().CommandOptions!);

                        // Options started from the evaluation screen reopen the evaluation form,
                        // and all others reopen the sampling form. TypeRecord true selects type
                        // index 0, false selects index 1.
                        if (commandOptions?.FormParent?.FormStart == ObjectType.Evaluation.ToString())
                        {
                            SampleEvaluationForm formEvaluation = new()
                            {
                                TableObj = tableData!,
                                SelectedTypeIndex = commandOptions.TypeRecord ? 0 : 1,
                                ColumnTarget = commandOptions?.FormParent?.ColumnTarget,
                                CommandOptionsSize = commandOptions,
                                IsTriggerSampleSize = true
                            };
                            formEvaluation.ShowDialog(this);
                        }
                        else
                        {
                            SampleForm formSampling = new()
                            {
                                TableObj = tableData!,
                                SelectedIndexType = commandOptions!.TypeRecord ? 0 : 1,
                                ColumnTarget = commandOptions?.FormParent?.ColumnTarget,
                                CommandOptionsSize = commandOptions,
                                IsTriggerSampleSize = true
                            };
                            formSampling.ShowDialog(this);
                        }
                        break;
                    }
                case "COMPLEMENT":
                    {
                        var commandOptions =
                           JsonSerializer.Deserialize<CommandOptionsComplementModel>(ListLogDetail.Last().CommandOptions!);
                        ComplementForm form = new()
                        {
                            TableObj = tableData!,
                            CommandOptions = commandOptions!
                        };
                        form.ShowDialog(this);
                        break;
                    }
                case "KEYWORDEXTRACT":
                    {
                        var commandOptions =
                           JsonSerializer.Deserialize<CommandOptionsKeywordExtractModel>(ListLogDetail.Last().CommandOptions!);
                        KeywordExtractForm form = new()
                        {
                            TableObj = tableData!,
                            CommandOptions = commandOptions!
                        };
                        form.ShowDialog(this);
                        break;
                    }
                case "GROUPSUM":
                    {
                        var commandOptions =
                            JsonSerializer.Deserialize<CommandOptionGroupSumModel>(ListLogDetail.Last().CommandOptions!);
                        GroupSumForm form = new()
                        {
                            TableObj = tableData!,
                            CommandGroupSumOptions = commandOptions!
                        };
                        form.ShowDialog(this);
                        break;
                    }
                case "GAPS":
                    {
                        var commandOptions =
                            JsonSerializer.Deserialize<CommandOptionsGapsModel>(ListLogDetail.Last().CommandOptions!);
                        GapsForm form = new()
                        {
                            TableObj = tableData!,
                            CommandOptions = commandOptions!
                        };
                        form.ShowDialog(this);
                        break;
                    }
                case "SEQUENCE":
                    {
                        var sortOptions =
                            JsonSerializer.Deserialize<CommandOptionsSortModel>(ListLogDetail.Last().CommandOptions!);
                        global::Forms.SequenceForm form = new()
                        {
                            TableObj = tableData!,
                            CommandOptions = sortOptions!
                        };
                        form.ShowDialog(this);
                        break;
                    }
                case "BENFORD":
                    {
                        var commandOptions =
                            JsonSerializer.Deserialize<CommandOptionsBenfordModel>(ListLogDetail.Last().CommandOptions!);
                        BenfordForm form = new()
                        {
                            TableObj = tableData!,
                            CommandOptions = commandOptions!
                        };
                        form.ShowDialog(this);
                        break;
                    }
                case "VERIFY":
                    {
                        var commandOptions =
                            JsonSerializer.Deserialize<CommandOptionsVerifyModel>(ListLogDetail.Last().CommandOptions!);
                        global::Forms.VerifyForm form = new()
                        {
                            TableObj = tableData!,
                            CommandOptions = commandOptions!
                        };
                        form.ShowDialog(this);
                        break;
                    }
                case "DOCUMENT":
                    {
                        //Document
                        var fuzzydupOptions =
                            JsonSerializer.Deserialize<CommandOptionsDocumentModel>(ListLogDetail.Last().CommandOptions!);
                        DocumentForm analysisForm = new()
                        {
                            CommandOptions = fuzzydupOptions!
                        };
                        analysisForm.ShowDialog(this);
                        break;
                    }
                case "DUPLICATES":
                    {
                        var commandOptions =
                            JsonSerializer.Deserialize<CommandOptionsDuplicatesModel>(ListLogDetail.Last().CommandOptions!);
                        DuplicatesForm form = new()
                        {
                            TableObj = tableData!,
                            CommandOptions = commandOptions!
                        };
                        form.ShowDialog(this);
                        break;
                    }
                case "FUZZYDUP":
                    {
                        var commandOptions =
                            JsonSerializer.Deserialize<CommandOptionsFuzzydupModel>(ListLogDetail.Last().CommandOptions!);
                        FuzzydupForm form = new()
                        {
                            TableObj = tableData!,
                            CommandOptions = commandOptions!
                        };
                        form.ShowDialog(this);
                        break;
                    }
                case "FUZZYJOIN":
                    {
                        var tableNameSecond = ListLogDetail[1].SourceTable;

                        var analyzeJoinOptions =
                            JsonSerializer.Deserialize<CommandOptionsFuzzyJoinModel>(ListLogDetail.Last().CommandOptions!);

                        JoinForm form = new()
                        {
                            TableObj = tableData!,
                            SecondTablePath = sourceTableSecond,
                            CommandOptionsFuzzyJoin = analyzeJoinOptions!
                        };
                        form.ShowDialog(this);
                        break;
                    }
                case "FOLDEREXPORT":
                    {
                        var commandOptions =
                            JsonSerializer.Deserialize<CommandOptionsFolderExportModel>(ListLogDetail.Last().CommandOptions!)!;
                        // The stored folder export name is resolved. With an extension, the folder
                        // lies under the named project's table folder. Without one, it lies under
                        // the current project's table folder.
                        var (extension, tableName, projectName) = await Common.ParseAndResolveTableNameAsync(commandOptions!.FolderExport!, true);
                        string tableForderPath = string.Empty;
                        if (!string.IsNullOrEmpty(extension))
                        {
                            tableForderPath = Path.Combine(Path.GetDirectoryName(projectName) ?? string.Empty, Common.Table_folder_name, tableName);
                        }
                        else
                        {
                            tableForderPath = Path.Combine(tableForderPathProject, commandOptions!.FolderExport!);
                        }
                        // A missing folder shows an error and the dialog is not opened.
                        if (!Directory.Exists(tableForderPath))
                        {
                            MessageUtil.ShowErrorMessage(string.Format(Languages._020020_231, Path.GetFileNameWithoutExtension(tableForderPath)));
                            return;
                        }
                        FolderExportForm exportForm = new()
                        {
                            CommandOptions = commandOptions
                        };
                        exportForm.ShowDialog(this);
                        break;
                    }
                case "GROUPEXTRACT":
                    {
                        var commandOptions =
                           JsonSerializer.Deserialize<CommandOptionsGroupExtractModel>(ListLogDetail.Last().CommandOptions!);
                        global::Forms.GroupExtractForm form = new()
                        {
                            TableObj = tableData!,
                            CommandOptions = commandOptions!
                        };
                        form.ShowDialog(this);
                        break;
                    }
                case "DEVIATION":
                    {
                        var analyzeAgeOptions = JsonSerializer.Deserialize<CommandOptionsDeviationModel>(ListLogDetail.Last().CommandOptions!);
                        DeviationForm formAge = new() { TableObj = tableData!, CommandOptions = analyzeAgeOptions! };
                        formAge.ShowDialog(this);
                        break;
                    }
                case "HISTOGRAM":
                    {
                        var commandOptions =
                            JsonSerializer.Deserialize<CommandOptionsHistogramModel>(ListLogDetail.Last().CommandOptions!);
                        global::Forms.HistogramForm form = new()
                        {
                            TableObj = tableData!,
                            CommandOptions = commandOptions!
                        };
                        form.ShowDialog(this);
                        break;
                    }
                case "STRATIFY":
                    {
                        var commandOptions =
                            JsonSerializer.Deserialize<CommandOptionsStratifyModel>(ListLogDetail.Last().CommandOptions!);
                        global::Forms.StratifyForm form = new()
                        {
                            TableObj = tableData!,
                            CommandOptions = commandOptions!
                        };
                        form.ShowDialog(this);
                        break;
                    }
                case "TEXTSPLIT":
                    {
                        var commandOptions =
                            JsonSerializer.Deserialize<CommandOptionsTextSplitModel>(ListLogDetail?.Last().CommandOptions!);
                        global::Forms.TextSplitForm form = new()
                        {
                            TableObj = tableData!,
                            CommandOptions = commandOptions!
                        };
                        form.ShowDialog(this);
                        break;
                    }
                case "VSTACK":
                    {
                        var commandOptions =
                            JsonSerializer.Deserialize<CommandOptionsVStackModel>(ListLogDetail?.Last()!.CommandOptions!);
                        global::Forms.VStackForm form = new()
                        {
                            TableObj = tableData!,
                            CommandOptions = commandOptions!
                        };
                        form.ShowDialog(this);
                        break;
                    }
                case "CREATE CHART":
                case "DEFINE RELATION CHART":
                    {
                        var commandOptions =
                            JsonSerializer.Deserialize<CommandOptionsCreateChartModel>(ListLogDetail?.Last()!.CommandOptions!);
                        // Chart commands do not open a dialog. An existing chart file is passed to
                        // LogDetailActionRequested. A missing file shows an error, and an empty
                        // path does nothing.
                        if (!string.IsNullOrEmpty(commandOptions?.PathChart))
                        {
                            var filePath = commandOptions.PathChart;
                            if (File.Exists(filePath))
                            {
                                RequestAction("OpenChartFile", filePath);
                            }
                            else
                            {
                                MessageUtil.ShowErrorMessage(string.Format(Languages._021020_024, Path.GetFileNameWithoutExtension(filePath)));
                                return;
                            }
                        }
                        break;
                    }
                case "CHART EXPORT":
                    {
                        var commandOptions =
                            JsonSerializer.Deserialize<CommandOptionsChartFileExportModel>(ListLogDetail?.Last()!.CommandOptions!);
                        if (!string.IsNullOrEmpty(commandOptions?.PathChartToExport))
                        {
                            var filePath = commandOptions.PathChartToExport;
                            if (File.Exists(filePath))
                            {
                                RequestAction("OpenChartFile", filePath);
                            }
                            else
                            {
                                MessageUtil.ShowErrorMessage(string.Format(Languages._021020_024, Path.GetFileNameWithoutExtension(filePath)));
                                return;
                            }
                        }
                        break;

                    }
                case "REFRESH":
                case "CREATE DATA CHART":
                    {
                        var commandOptions =
                            JsonSerializer.Deserialize<CommandOptionsImportTableToChartModel>(ListLogDetail?.Last()!.CommandOptions!);
                        if (!string.IsNullOrEmpty(commandOptions?.OutputPath))
                        {
                            var filePath = commandOptions.OutputPath;
                            if (File.Exists(filePath))
                            {
                                RequestAction("OpenChartFile", filePath);
                            }
                            else
                            {
                                MessageUtil.ShowErrorMessage(string.Format(Languages._021020_024, Path.GetFileNameWithoutExtension(filePath)));
                                return;
                            }
                        }
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Raises LogDetailActionRequested with an action name and a detail, here a file path. With no
    /// subscriber, nothing happens.
    /// </summary>
    private void RequestAction(string action, string detail)
    {
        LogDetailActionRequested?.Invoke(action, detail);
    }

    /// <summary>
    /// Lets the host act on requests such as opening a chart file, with the action name first and
    /// its detail second.
    /// </summary>
    public event Action<string, string>? LogDetailActionRequested;
    /// <summary>
    /// OpenTable
    /// </summary>
    /// <param name="log"></param>
    private async void OpenTable(Log log)
    {
        // Runs the logged OPEN script again after checking that the table and its file exist. A
        // missing table becomes a ServiceException, which is caught below and shown as a message.
        string script;
        try
        {
            Table tableData;
            script = string.Empty;

            // The parent form's loading indicator is shown before the lookup and hidden in
            // finally.
            ParentForm.ShowLoading(false);
            tableData = await _tableService.GetTableByTableName(Path.GetFileNameWithoutExtension(log.SourceTable!));
            // Check table exist
            if (tableData != null)
            {
                var fullPathFile = "";
                // A reference table keeps its stored full path. Any other table's path is joined
                // under the current project's table folder with a backslash.
                if (tableData.IsReferenceTable)
                {
                    fullPathFile = tableData.FileFullPath;
                }
                else
                {
                    var tableForderPath =
                Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath)!,
                    Common.Table_folder_name);
                    fullPathFile = tableForderPath + "\\" + tableData!.FileFullPath;
                }
                if (!File.Exists(fullPathFile))
                {
                    throw new ServiceException(new MIVENORResError
                    {
                        Detail = "020020-004",
                        ErrorParam = [Path.GetFileNameWithoutExtension(log.SourceTable)]
                    });
                }
            }
            else
            {
                throw new ServiceException(new MIVENORResError
                {
                    Detail = "020020-004",
                    ErrorParam = [Path.GetFileNameWithoutExtension(log.SourceTable)]
                });
            }

            // The SECONDARY keyword, with its leading space, is removed before the script is run
            // again.
            script = log.Body.Replace(" SECONDARY", "");

            var reqModel = new ExecuteScriptReqModel
            {
                Command = script,
                ProjectPath = AppSettingUtils.LastProjectPath,
            };

            // The script runs with isIgnoreCommand set to true, against the last project path.
            await _scriptService.ExecuteScript(script: reqModel, isIgnoreCommand: true);
        }
        catch (ServiceException ex)
        {
            ParentForm.HideLoading();
            // Only a ServiceException is turned into an error message here.
            MessageUtil.ShowErrorMessage(ex.GetMessage());
            return;
        }
        finally
        {
            ParentForm.HideLoading();
        }
    }
    /// <summary>
    /// Sets every column's width from its header text only. The width is the text measured in a
    /// 9-point font plus GetPixel(30). For example, a header measuring 60 pixels gets 60 plus that
    /// padding.
    /// </summary>
    private void AutoSizeColumns()
    {
        Graphics gr = dataGridView.CreateGraphics();
        foreach (DataGridViewColumn col in dataGridView.Columns)
        {
            // The column switches to AllCells and then to None before the explicit width is set,
            // so the final width does not depend on the cell contents.
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

            var width = (int)gr.MeasureString(col.HeaderText.ToString(), new Font("Yu Gothic UI", 9)).Width + FunctionUtils.GetPixel(30, dataGridView);
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;

            col.Width = width;
        }
    }

    /// <summary>
    /// Paints AGE results with header-row colours and merged-looking groups, and draws centred
    /// header text for sortable columns.
    /// </summary>
    private void dataGridView_CellPainting(object? sender, DataGridViewCellPaintingEventArgs e)
    {
        // The AGE styling runs on every cell paint while an AGE model is loaded, recolouring each
        // listed row again each time.
        if(_dataTableAgeModel != null)
        {
            foreach (var item in _dataTableAgeModel.IndexRowHeader)
            {
                dataGridView.Rows[item].DefaultCellStyle.BackColor = Color.FromArgb(76, 92, 129);
                dataGridView.Rows[item].DefaultCellStyle.ForeColor = Color.White;
            }

            foreach(var item in _dataTableAgeModel.IndexRowField)
            {
                dataGridView.Rows[item].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            }

            foreach(var item in _dataTableAgeModel.IndexRowKeyField)
            {
                dataGridView.Rows[item].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            }
            // Borders are removed only while the grid is visible, and only for rows that
            // IsTheSameCellValue picks out.
            if (dataGridView.Visible)
            {
                if (e.RowIndex != -1 && IsTheSameCellValue(e.RowIndex, dataGridView))
                {
                    e.AdvancedBorderStyle.All = DataGridViewAdvancedCellBorderStyle.None;
                }
            }
        }

        // Only column header cells of sortable columns are drawn here. FormatDataGridView makes
        // every column unsortable, so formatted grids fall back to default painting.
        if (e is { RowIndex: -1, ColumnIndex: >= 0 } && dataGridView.Columns[e.ColumnIndex].SortMode != DataGridViewColumnSortMode.NotSortable)
        {
            // Get the column header cell bounds
            var oRect = e.CellBounds;

            // The background is painted first, then the text is drawn in black inside a 3-pixel
            // inset, centred both ways.
            e.PaintBackground(e.CellBounds, false);

            // Get the column header text bounds
            var oTxt = new Rectangle(oRect.X + 3, oRect.Y + 3, oRect.Width - 6, oRect.Height - 6);

            // Set the alignment
            using var oSb = new StringFormat();
            // Both alignments are centred, so wrapped or short header text sits in the middle of
            // the cell.
            oSb.Alignment = StringAlignment.Center;
            oSb.LineAlignment = StringAlignment.Center;
            e.Graphics.DrawString(e.FormattedValue.ToString(), e.CellStyle.Font, Brushes.Black, oTxt, oSb);
            e.Handled = true;
        }
    }
    /// <summary>
    /// Decides which AGE rows lose their borders. A row qualifies when it is directly above a field
    /// or key-field row, when it is such a row itself, or when it is the last row. For example,
    /// IndexRowField [3, 7] marks rows 2, 3, 6, 7 and the last row.
    /// </summary>
    private bool IsTheSameCellValue(int row, DataGridView dataGridView)
    {
        if (_dataTableAgeModel != null)
        {
            // The selection mode is switched to cell selection as a side effect whenever an AGE
            // model is loaded.
            dataGridView.SelectionMode = DataGridViewSelectionMode.CellSelect;
            if (_dataTableAgeModel.IndexRowField.Count > 0)
            {
                foreach (var item in _dataTableAgeModel.IndexRowField)
                {
                    if (row == (item - 1))
                    {
                        return true;
                    }
                }
            }

            if (_dataTableAgeModel.IndexRowKeyField.Count > 0)
            {
                foreach (var item in _dataTableAgeModel.IndexRowKeyField)
                {
                    if (row == (item - 1))
                    {
                        return true;
                    }
                }
            }

            // Rows listed in either index list, and the final grid row, also qualify.
            if (_dataTableAgeModel.IndexRowField.Contains(row) || _dataTableAgeModel.IndexRowKeyField.Contains(row) || row == (dataGridView.Rows.Count - 1))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Mouse double click on to row of datagridview table Substitute fixed aggregate results
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private async void dataGridView_CellDoubleClick(object? sender, DataGridViewCellEventArgs e)
    {
        // click header or click 1 cell header
        if (e.RowIndex == -1 || e.ColumnIndex == 0)
        {
            // Header clicks and clicks on the leading column 0 are ignored, since that column
            // holds no data value.
            return;
        }

        // A drill-down is possible only when the displayed command text contains TO SCREEN, the
        // same test used when the key columns were marked.
        if (lblCmd.Text.Contains("TO SCREEN"))
        {
            FunctionUtils.SetReferenceInfoByListLogDetail(ListLogDetail);
            try
            {
                // For SUMMARIZE, clicking a key column builds one condition for each key column
                // from grid column 1 up to the clicked column, using values from the clicked row.
                if (ListLogDetail!.Last().Command == "SUMMARIZE")
                {
                    if (_summarize.Body?.Count > 0)
                    {
                        var checkSummarize = false;
                        foreach (var item in _preColumns)
                        {
                            // A click on a statistic column, whose header starts with a
                            // _preColumns name, does nothing.
                            if (dataGridView.Columns[e.ColumnIndex].HeaderText.StartsWith(item))
                            {
                                checkSummarize = true;
                                break;
                            }
                        }
                        var colIndexList = GetIndexColumnsNoSum(_summarize);
                        if (!checkSummarize)
                        {
                            List<string> ifStms = [];
                            // The source table comes from the stored summary options. A missing
                            // table or a missing file shows an error, and no preview opens.
                            _tableData = await GetDataTable();
                            if (_tableData == null)
                            {
                                MessageUtil.ShowErrorMessage(string.Format(Languages._020020_024, lblTargetTable.Text));
                                return;
                            }

                            string fullPathFile;
                            // Reference tables are located under their own project's table folder,
                            // and all other tables under the current project's table folder.
                            if (_tableData.IsReferenceTable)
                            {
                                fullPathFile = Path.Combine(Path.GetDirectoryName(_tableData.MivenorPath)!,
                                    Common.Table_folder_name, _tableData.FileFullPath!);
                            }
                            else
                            {
                                fullPathFile = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath)!,
                                    Common.Table_folder_name, _tableData.FileFullPath!);
                            }
                            if (!File.Exists(fullPathFile))
                            {
                                MessageUtil.ShowErrorMessage(string.Format(Languages._020020_024, lblTargetTable.Text));
                                return;
                            }

                            if (lblFilters.Text != string.Empty)
                            {
                                // The logged filter, wrapped in parentheses, becomes the first
                                // condition.
                                ifStms.Add("(" + lblFilters.Text + ")");
                            }

                            // Display index i maps to grid column i + 1. Clicking grid column 3,
                            // for example, checks display indexes 0 to 2, which are grid columns 1
                            // to 3.
                            for (var i = 0; i < e.ColumnIndex; i++)
                            {
                                if (colIndexList.Contains(i))
                                {
                                    var value = dataGridView.Rows[e.RowIndex].Cells[i + 1].Value.ToString();
                                    var columnName = dataGridView.Columns[i + 1].HeaderText.ToString();
                                    var condition = string.Empty;

                                    // A column is matched to the schema by display name. A column
                                    // with no schema entry adds no condition.
                                    var schemaTemp = _tableData.Schemas?.FirstOrDefault(s => s.DisplayName == columnName);

                                    if (schemaTemp != null)
                                    {
                                        if (schemaTemp.Category == "N" || schemaTemp.Category == "F")
                                        {
                                            // (char)91 and (char)93 are the square brackets around
                                            // the column name. Numeric values lose their commas,
                                            // so "1,200" becomes [Col] = 1200.
                                            condition = $"{(char)91}{columnName}{(char)93} = " + value!.Replace(",", "");
                                        }
                                        else
                                        {
                                            if (schemaTemp.Category == "D")
                                            {
                                                var datetimeTemp = string.Empty;
                                                const string space = "`";
                                                datetimeTemp = space;
                                                // DATETIME type needs to be converted 
                                                datetimeTemp += FunctionUtils.convertDatetimeStringToCondition(value.ToString(), schemaTemp.DisplayFormat);
                                                // A date condition is enclosed in backquotes and
                                                // wrapped in parentheses, giving ([Col] = `converted
                                                // value`).
                                                datetimeTemp = datetimeTemp + space + ")";
                                                condition = $"(" + ($"{(char)91}{columnName}{(char)93} = " + datetimeTemp);
                                            }
                                            else
                                            {
                                                // Text values are quoted, with backslashes and
                                                // double quotes escaped. For example, a"b becomes
                                                // [Col] = "a\"b".
                                                condition = $@"{(char)91}{columnName}{(char)93} = ""{value.ToString().Replace("\\", "\\\\").Replace("\"", "\\\"")}""";
                                            }
                                        }

                                        ifStms.Add(condition);
                                    }
                                }
                            }

                            // All conditions are joined with AND and wrapped in parentheses. The
                            // result is sent as a preview, with the command set to SUMMARIZE.
                            if (ifStms.Any())
                            {
                                var exec = new SummaryExecResModel
                                {
                                    Ifstm = "(" + string.Join(" AND ", ifStms) + ")",
                                    TableObj = _tableData,
                                    ParsedModel = new ParsedModel
                                    {
                                        Command = Common.SUMMARIZE
                                    },
                                    IsPreview = true
                                };
                                summaryService.HandleSummaryOpenTab(exec);
                            }
                            else
                            {
                                // table not exists
                                MessageUtil.ShowErrorMessage(string.Format(Languages._020020_024, lblTargetTable.Text));
                                return;
                            }
                        }
                    }
                }

                // CROSSTAB follows the same steps, but its key columns are the names listed in
                // OldColumnNames.
                if (ListLogDetail!.Last().Command == "CROSSTAB")
                {
                    if (_crosstab.Body?.Count > 0)
                    {
                        var checkCrosstab = false;
                        foreach (var item in _preColumns)
                        {
                            if (dataGridView.Columns[e.ColumnIndex].HeaderText.StartsWith(item))
                            {
                                checkCrosstab = true;
                                break;
                            }
                        }

                        var colIndexList = GetIndexColumnsNoSumCrosstab(_crosstab);
                        if (!checkCrosstab)
                        {
                            List<string> ifStms = [];
                            // The source table comes from the stored crosstab options. The
                            // existence checks are the same as for SUMMARIZE.
                            _tableData = await GetDataTable();
                            if (_tableData == null)
                            {
                                MessageUtil.ShowErrorMessage(string.Format(Languages._020020_024, lblTargetTable.Text));
                                return;
                            }
                            string fullPathFile;
                            if (_tableData.IsReferenceTable)
                            {
                                fullPathFile = Path.Combine(Path.GetDirectoryName(_tableData.MivenorPath)!,
                                    Common.Table_folder_name, _tableData.FileFullPath!);
                            }
                            else
                            {
                                fullPathFile = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath)!,
                                    Common.Table_folder_name, _tableData.FileFullPath!);
                            }
                            if (!File.Exists(fullPathFile))
                            {
                                MessageUtil.ShowErrorMessage(string.Format(Languages._020020_024, lblTargetTable.Text));
                                return;
                            }

                            if (lblFilters.Text != string.Empty)
                            {
                                ifStms.Add("(" + lblFilters.Text + ")");
                            }

                            for (var i = 0; i < e.ColumnIndex; i++)
                            {
                                if (colIndexList.Contains(i))
                                {
                                    var value = dataGridView.Rows[e.RowIndex].Cells[i + 1].Value.ToString();
                                    var columnName = dataGridView.Columns[i + 1].HeaderText.ToString();
                                    var condition = string.Empty;

                                    var schemaTemp = _tableData.Schemas?.FirstOrDefault(s => s.DisplayName == columnName);

                                    if (schemaTemp != null)
                                    {
                                        if (schemaTemp.Category == "N" || schemaTemp.Category == "F")
                                        {
                                            condition = $"{(char)91}{columnName}{(char)93} = " + value!.Replace(",", "");
                                        }
                                        else
                                        {
                                            if (schemaTemp.Category == "D")
                                            {
                                                var datetimeTemp = string.Empty;
                                                const string space = "`";
                                                datetimeTemp = space;
                                                // DATETIME type  need convert 
                                                datetimeTemp += FunctionUtils.convertDatetimeStringToCondition(value.ToString(), schemaTemp.DisplayFormat);
                                                datetimeTemp = datetimeTemp + space + ")";
                                                condition = $@"(" + ($"{(char)91}{columnName}{(char)93} = " + datetimeTemp);
                                            }
                                            else
                                            {
                                                condition = $@"{(char)91}{columnName}{(char)93} = ""{value.ToString().Replace("\\", "\\\\").Replace("\"", "\\\"")}""";
                                            }
                                        }

                                        ifStms.Add(condition);
                                    }
                                }
                            }

                            // The joined conditions go to the crosstab service as a preview, with
                            // the command set to CROSSTAB.
                            if (ifStms.Any())
                            {
                                var exec = new CrossTotalExecResModel
                                {
                                    Ifstm = "(" + string.Join(" AND ", ifStms) + ")",
                                    TableObj = _tableData,
                                    ParsedModel = new ParsedModel
                                    {
                                        Command = Common.CROSSTAB
                                    },
                                    IsPreview = true
                                };
                                crossTabTotalService.HandleCrossTotalOpenTab(exec);
                            }
                            else
                            {
                                // table or file not exists
                                MessageUtil.ShowErrorMessage(string.Format(Languages._020020_024, lblTargetTable.Text));
                                return;
                            }
                        }
                    }
                }
            }
            catch (FormatException)
            {
                // A FormatException from anywhere in the drill-down shows a single fixed error
                // message.
                MessageUtil.ShowErrorMessage(Languages._020020_229);
            }
        }
    }
    /// <summary>
    /// Resolves the source table of the last SUMMARIZE or CROSSTAB entry from its stored options,
    /// then fetches it fresh by name. Any other command returns null.
    /// </summary>
    private async Task<Table?> GetDataTable()
    {
        var lastLog = ListLogDetail?.Last();
        if (lastLog == null)
        {
            return null;
        }

        Table? sourceTable = null;
        switch (lastLog.Command)
        {
            case "SUMMARIZE":
                {
                    var commandOptions = JsonSerializer.Deserialize<CommandOptionsSummaryModel>(lastLog.CommandOptions!);
                    sourceTable = commandOptions?.SourceTableObject;
                    break;
                }
            case "CROSSTAB":
                {
                    var commandOptions = JsonSerializer.Deserialize<CommandOptionsCrosstabModel>(lastLog.CommandOptions!);
                    sourceTable = commandOptions?.SourceTableObject;
                    break;
                }
        }

        if (sourceTable == null)
        {
            return null;
        }

        // As a side effect, the global reference flags are set from the source table before the
        // lookup. A table from another project sets the flag and that project's name, and a local
        // table clears both.
        if (sourceTable.IsReferenceTable)
        {
            AppSettingUtils.IsReferencePrimaryTable = true;
            AppSettingUtils.ReferenceProjectNamePrimaryTable = sourceTable.ReferenceProjectName ?? string.Empty;
        }
        else
        {
            AppSettingUtils.IsReferencePrimaryTable = false;
            AppSettingUtils.ReferenceProjectNamePrimaryTable = string.Empty;
        }

        var tableName = sourceTable.Name;
        // A source table without a name returns null, and the caller then shows its table-missing
        // error.
        if (string.IsNullOrEmpty(tableName))
        {
            return null;
        }

        return await _tableService.GetTableByTableName(tableName);
    }

    /// <summary>
    /// Event when double-clicking the mouse on the message box of the status details
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void LblStatusDetail_Click(object? sender, EventArgs e)
    {
        // Wired to the status label's double-click. It opens the error window only for failed runs
        // or runs without options.
        var logTemp = ListLogDetail!.Last();

        if (logTemp.CommandOptions == null || logTemp.Status == false)
        {
            // The window receives the status text exactly as displayed, including any count or
            // message formatting applied during loading.
            ShowLogErrorCommandForm frmLogError = new()
            {
                _txtStatusDetail = lblStatusDetails.Text.ToString(),
            };
            frmLogError.ShowDialog();
        }
    }

    /// <summary>
    /// Handle Copy Text
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void HandleCopyTextStatusDetail(object? sender, EventArgs e)
    {
        // Copies the status text exactly as displayed.
        Clipboard.SetDataObject(lblStatusDetails.Text);
    }

    /// <summary>
    /// JSON shape of the options stored with each JOIN and FUZZYJOIN entry. The properties map to
    /// snake_case names, and only PathTable, read from hdf5_name, is used, to build the table
    /// labels.
    /// </summary>
    private class ModelDataJoinCommand
    {
        [JsonPropertyName("command")]
        public string? Command { get; set; }

        [JsonPropertyName("table_name")]
        public string? TableName { get; set; }

        [JsonPropertyName("open_mode")]
        public string? OpenMode { get; set; }

        [JsonPropertyName("hdf5_name")]
        public string? PathTable { get; set; }
    }
}

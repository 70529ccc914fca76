using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Drawing.Spreadsheet;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Text.Json;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Forms;
using GarbeRa.UI.Utils;
using A = DocumentFormat.OpenXml.Drawing;
using S = DocumentFormat.OpenXml.Spreadsheet;

namespace TalraRen.Chart
{
    public partial class MIVENORChart : UserControl
    {
        private const string CHART_FORDER_IN_PROJECT = "06_chart";
        private Log? _chartDefineRelationsLog = null;
        private const int MAX_LAYOUT_WIDTH = 1600;
        private const int MAX_LAYOUT_HEIGHT = 950;
        private const string EXPORT_IN_PROJECT = "05_export";
        private WebView2? _exportWebView;
        private const double _pixelsPerInch = 96;
        private static readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);
        public string ChartConfigPath { get; set; }
        public string FilePath { get; set; }
        public string ExportTypeByScript { get; set; }
        public List<string> TabNames { get; set; }
        private readonly IChartService _chartService = ServiceProvider.GetService<IChartService>();
        private readonly ITableService _tableService = ServiceProvider.GetService<ITableService>();
        private readonly ILogService _logService = ServiceProvider.GetService<ILogService>();
        private readonly IHandleLogService _handleLogService = ServiceProvider.GetService<IHandleLogService>();
        private readonly IStopScriptService _stopScriptService = ServiceProvider.GetService<IStopScriptService>();
        private readonly IEventBusService _eventBusService = ServiceProvider.GetService<IEventBusService>();
        private bool _isNeedToCheckChartFileStatus = true;
        private bool _isNeedToRefreshDataChart = true;
        private bool _isDoneInitWinForm = false;
        private bool _isCloseFormOnCancelSaveChartFile = false;
        private const int LIMIT_SHOW_TABLE = 1000;

        public event Action<bool>? NeedToCheckChartFileStatusChanged;
        public event EventHandler? FormClosingProcessCancelled;
        public Models.ScriptErrorModel ScriptErrModel { get; set; } = new Models.ScriptErrorModel();

        public MIVENORChart()
        {
            InitializeComponent();
        }

        private async void MIVENORChart_Load(object sender, EventArgs e)
        {
            CoreWebView2Environment env;
            try
            {
                env = await CoreWebView2Environment.CreateAsync(null, null,
                    new CoreWebView2EnvironmentOptions("--disable-web-security"));
                await webView.EnsureCoreWebView2Async(env);
            }
            catch (DllNotFoundException ex)
            {
                // No WebView2 runtime (under Mono: WebView2Loader.dll). The renderer that did not start is
                // hidden (painting it calls user32 BeginPaint, which throws under Mono), and the chart page
                // never loads, so there is nothing to save and the window may close.
                log4net.LogManager.GetLogger(typeof(MIVENORChart)).Error(ex.Message + "\n" + ex.StackTrace);
                webView.Visible = false;
                IsNeedToCheckChartFileStatus = false;
                return;
            }
            webView.CoreWebView2.NavigationStarting += (s, args) =>
            {
                if (args.Uri.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                {
                    args.Cancel = true;
                }
            };
#if DEBUG
            await webView.CoreWebView2.ExecuteScriptAsync("localStorage.setItem('is_debug_chart', true)");
            webView.CoreWebView2.OpenDevToolsWindow();
#endif

            webView.CoreWebView2.Settings.AreBrowserAcceleratorKeysEnabled = false;
            webView.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
            webView.Source = new Uri(Path.Combine(Application.StartupPath, "TalraRen\\Chart\\html\\index.html"));
            webView.CoreWebView2.DOMContentLoaded += CoreWebView2_DOMContentLoaded;
            webView.WebMessageReceived += WebView_WebMessageReceived;
            _exportWebView = new WebView2();
            _exportWebView.Width = 1;
            _exportWebView.Height = 1;
            _exportWebView.Visible = false;
            Controls.Add(_exportWebView);

            await _exportWebView.EnsureCoreWebView2Async(env);
        }

        private void MIVENORScriptEditor_DevToolsProtocolEventReceived(object? sender, CoreWebView2DevToolsProtocolEventReceivedEventArgs e)
        {
            if (e != null && e.ParameterObjectAsJson != null)
            {
                Console.WriteLine("WebView2:" + e.ParameterObjectAsJson);
            }
        }

        private async Task getListTablesFromHdf5()
        {
            await ExecuteScriptSafeAsync("loading()");
            AppSettingUtils.IsReferencePrimaryTable = false;
            AppSettingUtils.ReferenceProjectNamePrimaryTable = string.Empty;
            var tables = new List<Table>();
            var tableForderPathProject = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
            var pathHdf5Files = System.IO.Directory.GetFiles(tableForderPathProject, "*.hdf5", SearchOption.AllDirectories).ToList();

            foreach (var path in pathHdf5Files)
            {
                var tableInfo = await _tableService.GetTableInfoByPath(path.Replace(tableForderPathProject + "\\", ""), true, true);
                if (tableInfo != null)
                {
                    tables.Add(tableInfo);
                }
            }

            var tablesReference = await _tableService.GetListTableReference(null);
            tables.AddRange(tablesReference);

            var jsonTables = JsonSerializer.Serialize(tables);
            await ExecuteScriptSafeAsync($"document.querySelector('diagram-sidebar').setListTablesFromHdf5({jsonTables});");
            if (tables.Count == 0)
            {
                await ExecuteScriptSafeAsync("hideLoading()");
            }
        }

        private async void CoreWebView2_DOMContentLoaded(object? sender, CoreWebView2DOMContentLoadedEventArgs e)
        {
            try
            {
                await ExecuteScriptSafeAsync("loading()");
                if (!string.IsNullOrEmpty(ChartConfigPath))
                {
                    await ExecuteScriptSafeAsync($"document.querySelector('diagram-container').loadInitForm();");
                    string chartConfigInfo = await GetTableFromDuckdb();

                    await ExecuteScriptSafeAsync($"initWinform(`{chartConfigInfo.Replace("\\", "\\\\")}|||||{AppSettingUtils.Language}`)");
                    await ExecuteScriptSafeAsync($"document.querySelector('diagram-sidebar').reloadSideBarUI();");
                    string pathJson = JsonSerializer.Serialize(ChartConfigPath);
                    string languageJson = JsonSerializer.Serialize(AppSettingUtils.Language);
                    string script = $"window.dispatchEvent(new CustomEvent('receiveChartDataUpdated', {{ detail: {{ data: {chartConfigInfo}, path: {pathJson}, lang: {languageJson} }}}}));";
                    await ExecuteScriptSafeAsync(script);
                    if (!string.IsNullOrEmpty(ExportTypeByScript) && FilePath != null)
                    {
                        if (!Path.IsPathRooted(FilePath))
                            FilePath = Path.Combine(AppSettingUtils.LastProjectInfo.Path, EXPORT_IN_PROJECT) + "\\" + FilePath;

                        var jsonTabNames = JsonSerializer.Serialize(TabNames);
                        if (ExportTypeByScript == "PDF")
                        {
                            await ExecuteScriptSafeAsync($"exportChart('PDF',true,{jsonTabNames});");
                        }
                        else
                        {
                            await ExecuteScriptSafeAsync($"exportChart('EXCEL',true,{jsonTabNames});");
                        }
                    }
                }
                else
                {
                    await ExecuteScriptSafeAsync($"initWinform(`{string.Empty}|||||{AppSettingUtils.Language}`)");
                    await ExecuteScriptSafeAsync($"document.querySelector('diagram-sidebar').reloadSideBarUI();");
                }
            }
            catch (ServiceException se)
            {
                await _stopScriptService.Stop();
                MessageUtil.ShowErrorMessage(se.GetMessage());
                ParentForm?.BeginInvoke(new Action(() =>
                {
                    if (ParentForm != null && !ParentForm.IsDisposed)
                    {
                        ParentForm?.Close();
                    }
                }));
                ScriptErrModel.ErrorMessage = se.GetMessage();
                _eventBusService.PostEvent(ScriptErrModel, "ShowErrorInScript");
            }
            catch (Exception ex)
            {
                ParentForm?.BeginInvoke(new Action(() =>
                       {
                           if (ParentForm != null && !ParentForm.IsDisposed)
                           {
                               ParentForm?.Close();
                           }
                       }));
                if (!(MIVENORCancellationToken.GetInstance().IsUserCancel &&
                (ex is ObjectDisposedException
                 || ex is System.Runtime.InteropServices.COMException
                 || ex is NullReferenceException
                 || ex is InvalidOperationException)))
                {
                    await _stopScriptService.Stop();
                    await ExecuteScriptSafeAsync("cancelLoading()");
                    if (ex.Message != "stop api cpp" && ex.Message != "stop command cpp")
                    {
                        MessageUtil.ShowErrorMessage("Internal error!");
                        ScriptErrModel.ErrorMessage = "Internal error!";
                        _eventBusService.PostEvent(ScriptErrModel, "ShowErrorInScript");
                    }
                }
            }
            finally
            {
                _isDoneInitWinForm = true;
            }

        }

        private async Task ExecuteScriptSafeAsync(string script)
        {
            if (webView == null || webView.IsDisposed || webView.CoreWebView2 == null)
                return;

            try
            {
                await webView.CoreWebView2.ExecuteScriptAsync(script);
            }
            catch (ObjectDisposedException)
            {
                // COM object đã bị release
            }
            catch (InvalidOperationException)
            {
                // WebView2 chưa siñ sàng
            }
        }

        /// <summary>
        /// Cancels and cleans up all asynchronous operations.
        /// </summary>
        public void CancelAllOperations()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(CancelAllOperations));
                return;
            }

            try
            {
                if (webView != null && !webView.IsDisposed && webView.CoreWebView2 != null)
                {
                    webView.CoreWebView2.DOMContentLoaded -= CoreWebView2_DOMContentLoaded;
                    webView.WebMessageReceived -= WebView_WebMessageReceived;
                    webView.CoreWebView2.Stop();
                }
            }
            catch { }

            try
            {
                if (_exportWebView != null && !_exportWebView.IsDisposed && _exportWebView.CoreWebView2 != null)
                {
                    _exportWebView.CoreWebView2.Stop();
                }
                _exportWebView?.Dispose();
                _exportWebView = null;
            }
            catch { }

            _isNeedToCheckChartFileStatus = false;
            _isNeedToRefreshDataChart = false;
            _isDoneInitWinForm = false;
        }

        private async void WebView_WebMessageReceived(object? sender, CoreWebView2WebMessageReceivedEventArgs e)
        {
            await _semaphore.WaitAsync();
            try
            {
                if (ParentForm != null && ParentForm.IsHandleCreated && !ParentForm.IsDisposed && !ParentForm.Disposing)
                {
                    ((Form)ParentForm).ShowLoading(false);
                    var action = e.TryGetWebMessageAsString().Split("|||||");

                    switch (action[0])
                    {
                        case "handleOnScrollPageChart":
                            await HandleOnScrollPageChart(action[1]);
                            break;
                        case "getDataPreviewTable":
                            await GetDataPreviewTableInRelationship(action[1], action[2], action[3]);
                            break;
                        case "getDataPreviewTableFromDuckdb":
                            await GetDataPreviewTableInRelationshipFromDuckdb(action[1]);
                            break;
                        case "handleSelectedDatasetInChart":
                            await HandleSelectedDatasetInChart(action[1]);
                            break;
                        case "handleSelectedSlicerItem":
                            await HandleSelectedSlicerItem(action[1]);
                            break;
                        case "changeSortChart":
                            await HandleChangeSortChart(action[1]);
                            break;
                        case "refreshDataCharts":
                            await RefreshDataCharts(action[1]);
                            break;
                        case "changeFieldsChart":
                            await HandleChangeFieldsChart(action[1]);
                            break;
                        case "closeFormHidden":
                            HandleCloseFormHidden();
                            break;
                        case "showError":
                            var resError = JsonSerializer.Deserialize<MIVENORResError>(action[1]);
                            MessageUtil.ShowErrorMessage(ServiceProvider.GetService<ILanguageService>().GetMessage(resError.ErrorCode, resError.ErrorParam));
                            break;
                        case "showErrorString":
                            var inputMessage = action[1];
                            await _handleLogService.CreateLogErrorFile(action[1], AppConstant.APPLICATION_VERSION);
                            await _handleLogService.SendUserLog(LogFolder.LogProject.ToString());
                            MessageUtil.ShowErrorMessage(GarbeRa.UI.Properties.Languages._020020_230);
                            break;
                        case "closeForm":
                            await HandleCloseForm(action);
                            break;
                        case "saveSvg":
                            await SaveSvg(action[1], action[2]);
                            break;
                        case "saveAll":
                            await HandleSaveAll(action);
                            break;
                        case "getListTablesFromHdf5":
                            await getListTablesFromHdf5();
                            break;
                        case "validateRelationShip":
                            await ValidateRelationShip(action[1]);
                            break;
                        case "SaveFilePathToExport":
                            await SaveFilePathToExport(action[1], action[2]);
                            break;
                        case "exportChartDataToCSV":
                            await HandleExportChartDataToCSV(action[1], action[2]);
                            break;
                        case "refreshDiagram":
                            await RefreshDiagramRelationShip(action[1]);
                            break;
                    }
                }
            }
            catch (ServiceException se)
            {
                await _stopScriptService.Stop();
                MessageUtil.ShowErrorMessage(se.GetMessage());
                await ExecuteScriptSafeAsync("cancelLoading()");
                ScriptErrModel.ErrorMessage = se.GetMessage();
                _eventBusService.PostEvent(ScriptErrModel, "ShowErrorInScript");
            }
            catch (Exception ex)
            {
                if (!(MIVENORCancellationToken.GetInstance().IsUserCancel &&
                (ex is ObjectDisposedException
                 || ex is System.Runtime.InteropServices.COMException
                 || ex is NullReferenceException
                 || ex is InvalidOperationException)))
                {
                    await _stopScriptService.Stop();
                    await ExecuteScriptSafeAsync("cancelLoading()");
                    if (ex.Message != "stop api cpp" && ex.Message != "stop command cpp")
                    {
                        MessageUtil.ShowErrorMessage("Internal error!");
                        ScriptErrModel.ErrorMessage = "Internal error!";
                        _eventBusService.PostEvent(ScriptErrModel, "ShowErrorInScript");
                    }
                }
            }
            finally
            {
                ((Form)ParentForm)?.HideLoading();
                _semaphore.Release();
            }
        }

        private async Task HandleSaveAll(string[] action)
        {
            //Four action necessary need to run: file, diagram, chart config, chart data
            //If new chart file, save path and result DB
            if (string.IsNullOrEmpty(ChartConfigPath) || !File.Exists(ChartConfigPath))
            {
                var saveFileDialog = new SaveFileDialog
                {
                    Title = GarbeRa.UI.Properties.Languages._020020_001,
                    Filter = "(*.duckdb)|*.duckdb",
                    FilterIndex = 0,
                    InitialDirectory = Path.Combine(AppSettingUtils.LastProjectInfo.Path, CHART_FORDER_IN_PROJECT),
                };

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string invalidCharacter = FunctionUtils.GetInvalidCharacter(Path.GetFileNameWithoutExtension(saveFileDialog.FileName));
                    if (!string.IsNullOrEmpty(invalidCharacter))
                    {
                        ChartConfigPath = string.Empty;
                        var err = new MIVENORResError
                        {
                            ErrorCode = "Message_Error_Special_Char",
                            ErrorParam = new List<string>() { invalidCharacter }
                        };
                        MessageUtil.ShowErrorMessage(ServiceProvider.GetService<ILanguageService>().GetMessage(err.ErrorCode, err.ErrorParam));
                        return;
                    }
                    if (!saveFileDialog.FileName.ValidatePathLength(isDirectory: false))
                        return;
                    ChartConfigPath = saveFileDialog.FileName;
                    AppSettingUtils.OpeningChartFilePath = ChartConfigPath;
                }
                else
                {
                    return;
                }
            }

            var commandGenFiles = new List<Log>();
            var commands = new List<string>();
            if (!string.IsNullOrEmpty(action[1]) || (action.Length == 6 && action.Skip(1).Take(5).All(string.IsNullOrEmpty)))
            {
                var (_, diagramLogs) = await HandleSaveDiagram(action[1], action[2]);
                if (diagramLogs.Count > 0)
                {
                    foreach (var log in diagramLogs)
                    {
                        commands.Add(log.Body);
                        commandGenFiles.Add(log);
                    }
                }
            }

            if (!string.IsNullOrEmpty(action[4]))
            {
                var (_, logChartConfigs) = await HandleSaveChart(action[3], action[4], action[5]);
                if (logChartConfigs.Count > 0)
                {
                    foreach (var log in logChartConfigs)
                    {
                        commands.Add(log.Body);
                        commandGenFiles.Add(log);
                    }
                }
            }
            if (_chartDefineRelationsLog != null)
            {
                commands.Add(_chartDefineRelationsLog.Body);
                commandGenFiles.Add(_chartDefineRelationsLog);
            }
            if (commands.Count > 0 && AppSettingUtils.IsSaveAutoLogScript && MessageUtil.ShowConfirmMessage(GarbeRa.UI.Properties.Languages.ExportLog_Confirm_Message) == DialogResult.Yes)
            {
                var form = new ExportLogScriptForm
                {
                    TextCommandLogs = commands,
                    CommandLogs = commandGenFiles,
                    IsAddEmptyLineCommand = true,
                };
                form.ShowDialog();
            }
            MessageUtil.ShowSuccessMessage(ServiceProvider.GetService<ILanguageService>().GetMessage("060025-0021"));
        }

        private async Task<(string, List<Log>)> HandleSaveChart(string configChartJsonPath, string chartDataJson, string chartLogsJson)
        {
            var folderChartConfigPath = Directory.GetParent(ChartConfigPath)!.ToString();
            var nameChartConfig = Path.GetFileNameWithoutExtension(ChartConfigPath);
            var pathJson = Path.Combine(folderChartConfigPath, nameChartConfig + ".json");
            if (!string.IsNullOrEmpty(configChartJsonPath))
            {
                var fullFolder = Path.GetFullPath(folderChartConfigPath);
                var candidatePath = Path.GetFullPath(Path.Combine(fullFolder, configChartJsonPath));
                if (IsJsonFileInsideFolder(fullFolder, candidatePath))
                {
                    pathJson = candidatePath;
                }
            }

            //save file json to bin
            File.WriteAllText(pathJson, chartDataJson);

            //insert data to Duckdb 
            var logs = JsonSerializer.Deserialize<List<ChartInfoLog>>(chartLogsJson);
            var (chartConfigModelJson, logChartConfigs) = await _chartService.SaveChartConfig(ChartConfigPath, pathJson, logs);

            File.Delete(pathJson);

            return (chartConfigModelJson, logChartConfigs);
        }

        private static bool IsJsonFileInsideFolder(string folder, string filePath)
        {
            if (!string.Equals(Path.GetExtension(filePath), ".json", StringComparison.OrdinalIgnoreCase))
                return false;
            var relative = Path.GetRelativePath(folder, filePath);
            return relative != "."
                && !Path.IsPathRooted(relative)
                && relative != ".."
                && !relative.StartsWith(".." + Path.DirectorySeparatorChar)
                && !relative.StartsWith(".." + Path.AltDirectorySeparatorChar);
        }

        private async Task HandleCloseForm(string[] action)
        {
            if (!string.IsNullOrEmpty(action[1]) || !string.IsNullOrEmpty(action[4]))
            {
                Forms.MIVENORFunctionsForm.ConfirmAddConditionsForm confirmAddConditionsForm = new Forms.MIVENORFunctionsForm.ConfirmAddConditionsForm
                {
                    Message = GarbeRa.UI.Properties.Languages.Common_SaveFileChart,
                };
                DialogResult res = confirmAddConditionsForm.ShowDialog();
                switch (res)
                {
                    case DialogResult.No:
                        break;
                    case DialogResult.Yes:
                        try
                        {
                            _isNeedToRefreshDataChart = false;
                            await HandleSaveAll(action);
                        }
                        catch
                        {
                            FormClosingProcessCancelled?.Invoke(this, EventArgs.Empty);
                            return;
                        }
                        break;
                    case DialogResult.Cancel:
                        FormClosingProcessCancelled?.Invoke(this, EventArgs.Empty);
                        if (!_isCloseFormOnCancelSaveChartFile)
                            return;
                        break;
                }
            }

            IsNeedToCheckChartFileStatus = false;

            ParentForm?.Close();
        }

        public async Task HandleCheckChartStatusWhenCloseForm(bool isCloseFormOnCancelSaveChartFile = false)
        {
            if (!_isDoneInitWinForm)
            {
                FormClosingProcessCancelled?.Invoke(this, EventArgs.Empty);
                return;
            }

            if (webView.CoreWebView2 != null)
            {
                _isCloseFormOnCancelSaveChartFile = isCloseFormOnCancelSaveChartFile;

                await ExecuteScriptSafeAsync($"closeForm()");
            }
        }

        public bool IsNeedToCheckChartFileStatus
        {
            get => _isNeedToCheckChartFileStatus;

            set
            {
                if (_isNeedToCheckChartFileStatus != value)
                {
                    _isNeedToCheckChartFileStatus = value;
                    NeedToCheckChartFileStatusChanged?.Invoke(value);
                }
            }
        }

        private async Task HandleChangeFieldsChart(string param)
        {
            await ExecuteScriptSafeAsync("loading()");
            var paramsChart = JsonSerializer.Deserialize<ParamChartModel>(param);
            HandleHightlightParamApplyFilter(paramsChart!);
            paramsChart.Path = ChartConfigPath ?? string.Empty;
            var result = await _chartService.Execute(new ChartModel { PathExport = Path.GetFileNameWithoutExtension(ChartConfigPath), Params = paramsChart }, CallbackExecute);
            await _logService.DeleteChartLog();
            await ExecuteScriptSafeAsync($"resChangeFieldsChart(`{result.Replace("\\", "\\\\")}`, `{paramsChart.Action}`)");
        }

        private ParamChartModel HandleHightlightParamApplyFilter(ParamChartModel? param)
        {
            if (param != null
                && param.HighlightChart?.Count > 0)
            {
                param.HighlightChart = param.HighlightChart.Where(s => s.IsApplyFilter == true).ToList();
            }
            return param;
        }

        private async Task HandleOnScrollPageChart(string param)
        {
            var paramsChart = JsonSerializer.Deserialize<ParamChartModel>(param);
            HandleHightlightParamApplyFilter(paramsChart!);
            var result = await _chartService.Execute(new ChartModel { Params = paramsChart, PathExport = Path.GetFileNameWithoutExtension(ChartConfigPath), Page = paramsChart.OriginChart.ChartPage }, CallbackExecute);
            await _logService.DeleteChartLog();
            await ExecuteScriptSafeAsync($"resHandleOnScrollPageChart(`{result.Replace("\\", "\\\\")}`,`{paramsChart.OriginChart.ChartId}`,`{paramsChart.Action}`)");
        }

        private async Task GetDataPreviewTableInRelationship(string param, string tableName, string referenceProJectName)
        {
            try
            {
                await ExecuteScriptSafeAsync("loading()");
                var tableInfo = await _tableService.GetDataPreviewChart(int.Parse(param), tableName, referenceProJectName);
                var tableHeader = await _tableService.GetTableInfoByPath(tableName + ".hdf5", true, true);
                if (tableInfo.Count == 0)
                {
                    if (!string.IsNullOrEmpty(referenceProJectName))
                    {
                        tableName = referenceProJectName + ":" + tableName;
                    }
                    var errRes = new MIVENORResError
                    {
                        ErrorCode = "020020-154",
                        ErrorParam = new List<string>() { tableName }
                    };
                    if (tableHeader?.Schemas == null || !tableHeader.Schemas.Any())
                    {
                        errRes.ErrorCode = "020020-052";
                    }
                    MessageUtil.ShowErrorMessage(ServiceProvider.GetService<ILanguageService>().GetMessage(errRes.ErrorCode, errRes.ErrorParam));
                }
                string tableJson = JsonSerializer.Serialize(tableInfo);
                AppSettingUtils.IsReferencePrimaryTable = false;
                AppSettingUtils.ReferenceProjectNamePrimaryTable = string.Empty;
                var tableHeaderJson = JsonSerializer.Serialize(tableHeader);
                var script = $"window.dispatchEvent(new CustomEvent('receiveDataPreviewTable', {{ detail: {{ tableId: {param}, data: {tableJson} , tableHeader:{tableHeaderJson} }} }}));";
                await ExecuteScriptSafeAsync(script);
            }
            catch (IOException ex)
            {
                MessageUtil.ShowErrorMessage(ex.ToString());
            }
            finally
            {
                await ExecuteScriptSafeAsync("cancelLoading()");
            }
        }

        private async Task GetDataPreviewTableInRelationshipFromDuckdb(string tableName)
        {
            var tableInfoResult = await _chartService.GetDataPreviewChartFromDuckDb(ChartConfigPath, tableName);
            var tableResult = JsonSerializer.Serialize(new { payload = tableName, tableInfo = tableInfoResult });
            var script = "window.dispatchEvent(new CustomEvent('receiveDataPreviewTable', { detail: " + tableResult + " }));";
            await ExecuteScriptSafeAsync(script);
        }

        private async Task HandleSelectedDatasetInChart(string param)
        {
            await ExecuteScriptSafeAsync("loading()");
            var datasetParam = JsonSerializer.Deserialize<ParamChartModel>(param);
            HandleHightlightParamApplyFilter(datasetParam!);
            datasetParam.Path = ChartConfigPath ?? string.Empty;
            var result = await _chartService.GetDataWhenSelectDatasetChart(datasetParam, CallbackExecute);
            await ExecuteScriptSafeAsync($"resSelectedDatasetInChart(`{result.Replace("\\", "\\\\")}|||||{datasetParam.Action}`)");
        }

        private async Task ValidateRelationShip(string param)
        {
            await ExecuteScriptSafeAsync("loading()");
            var relationship = JsonSerializer.Deserialize<GarbeRa.Services.Models.API.RelationshipModel>(param);
            relationship.Path = ChartConfigPath ?? string.Empty;
            var resultJson = await _chartService.ValidateRelationShip(relationship);
            var result = JsonSerializer.Deserialize<ErrorRelationModel>(resultJson);
            var languageSrv = ServiceProvider.GetService<ILanguageService>();
            var param1 = new List<string>() { result!.FieldError, result.TableError, result.ValueError };
            var errorMess = languageSrv.GetMessage("060025-0014", param1);
            if (!string.IsNullOrEmpty(result.ErrorCode) && result.ErrorCode.Equals("060025-0027"))
            {
                param1 = new List<string>() { result!.FieldError, result.TableError, result.SecondaryFieldError, result.SecondaryTableError };
                errorMess = languageSrv.GetMessage(result.ErrorCode, param1);
            }
            var script = $"window.dispatchEvent(new CustomEvent('handleValidateRelationShip', {{ detail: {{ data: {resultJson}, errorMessage: \"{errorMess}\" }} }}));";
            await ExecuteScriptSafeAsync(script);
        }

        private async Task RefreshDiagramRelationShip(string param)
        {
            if (!string.IsNullOrEmpty(ChartConfigPath))
            {
                await ExecuteScriptSafeAsync("loading(true)");
                var definedInfor = JsonSerializer.Deserialize<RefreshTableModel>(param);
                definedInfor.Path = ChartConfigPath ?? string.Empty;
                if (definedInfor.TableNames?.Count >= 0)
                {
                    if (definedInfor.TableNames?.Count > 0)
                    {
                        await _chartService.RefreshDiagramRelationShip(definedInfor, CallbackExecute);
                    }
                    await ExecuteScriptSafeAsync($"refreshDataChart()");
                    if (!string.IsNullOrEmpty(ChartConfigPath))
                    {
                        await ExecuteScriptSafeAsync($"document.querySelector('diagram-container').loadInitForm();");
                        string chartConfigInfo = await GetTableFromDuckdb();
                        string pathJson = JsonSerializer.Serialize(ChartConfigPath);
                        string languageJson = JsonSerializer.Serialize(AppSettingUtils.Language);
                        var script = $"window.dispatchEvent(new CustomEvent('refreshTable', {{ detail: {{ data: {chartConfigInfo}, path: {pathJson}, lang: {languageJson} }}}}));";
                        var script1 = $"window.dispatchEvent(new CustomEvent('receiveChartDataUpdated', {{ detail: {{ data: {chartConfigInfo}, path: {pathJson}, lang: {languageJson} }}}}));";
                        await ExecuteScriptSafeAsync(script);
                        await ExecuteScriptSafeAsync(script1);
                    }
                }
                await ExecuteScriptSafeAsync("hideLoading()");
            }
        }

        private async Task HandleSelectedSlicerItem(string param)
        {
            await ExecuteScriptSafeAsync("loading()");
            var datasetParam = JsonSerializer.Deserialize<ParamChartModel>(param);
            HandleHightlightParamApplyFilter(datasetParam!);
            datasetParam.Path = ChartConfigPath ?? string.Empty;
            var result = await _chartService.GetDataWhenSelectSlicerItem(datasetParam, CallbackExecute);
            await ExecuteScriptSafeAsync($"resSelectedDatasetInChart(`{result.Replace("\\", "\\\\")}|||||{datasetParam.Action}`)");
        }

        private async Task HandleChangeSortChart(string param)
        {
            await ExecuteScriptSafeAsync("loading()");
            var paramsChart = JsonSerializer.Deserialize<ParamChartModel>(param);
            paramsChart.Path = ChartConfigPath ?? string.Empty;
            var result = await _chartService.Execute(new ChartModel { PathExport = Path.GetFileNameWithoutExtension(ChartConfigPath), Params = paramsChart }, CallbackExecute);
            await _logService.DeleteChartLog();
            await ExecuteScriptSafeAsync($"resChangeFieldsChart(`{result.Replace("\\", "\\\\")}`, `{paramsChart.Action}`)");
            await ExecuteScriptSafeAsync("hideLoading()");
        }

        private async Task RefreshDataCharts(string param)
        {
            if (!string.IsNullOrEmpty(ChartConfigPath))
            {
                await ExecuteScriptSafeAsync("loading()");
                var datasetParam = JsonSerializer.Deserialize<ParamChartModel>(param);
                datasetParam.Path = ChartConfigPath ?? string.Empty;
                var result = await _chartService.GetDataWhenSelectSlicerItem(datasetParam, CallbackExecute);
                await ExecuteScriptSafeAsync($"resRefreshDataCharts(`{result.Replace("\\", "\\\\")}|||||{datasetParam.Action}`)");
            }
            else
            {
                await ExecuteScriptSafeAsync("hideLoading()");
            }
        }

        private async Task<(string, List<Log>)> HandleSaveDiagram(string diagramModelJson, string diagramUpdateModelJson)
        {
            await ExecuteScriptSafeAsync("loading(true)");
            var diagram = string.IsNullOrEmpty(diagramModelJson) ? new DiagramModel() : JsonSerializer.Deserialize<DiagramModel>(diagramModelJson);
            diagram.Path = ChartConfigPath!;

            var diagramUpdate = string.IsNullOrEmpty(diagramUpdateModelJson) ? new DiagramUpdateModel() : JsonSerializer.Deserialize<DiagramUpdateModel>(diagramUpdateModelJson);
            diagram.DiagramUpdateModel = diagramUpdate;
            var (chartConfigJson, logDiagrams) = await _chartService.SaveDiagram(diagram, CallbackExecute);

            if (diagram?.EdegRelationship?.Count == 0 && chartConfigJson == string.Empty)
            {
                await _chartService.RemoveRelationship(diagram, null);
            }
            else
            {
                var diagramChart = JsonSerializer.Deserialize<ChartDataResultModel>(chartConfigJson);
                if (diagramChart != null && diagramChart.TableInfo != null && diagramChart.TableInfo.Count > 0)
                {
                    await ExecuteScriptSafeAsync($"resSelectFieldModalDropdown(`{JsonSerializer.Serialize(diagramChart?.TableInfo)}`)");
                }
            }

            // save the table position into the database
            if (diagram?.TableInfoModel?.Count > 0)
            {
                await _chartService.SaveRelationTablePosition(diagram, null);
            }
            await GetTableFromDuckdb();
            if (_isNeedToRefreshDataChart)
                await ExecuteScriptSafeAsync($"refreshDataChart()");
            await ExecuteScriptSafeAsync("cancelLoading()");
            return (chartConfigJson, logDiagrams);
        }

        private async Task<string> GetTableFromDuckdb()
        {
            if (!string.IsNullOrEmpty(ChartConfigPath))
            {
                var _listTableInfoFromDuckdb = new List<Table>();
                var chartConfigInfo = await _chartService.GetChartConfig(ChartConfigPath);
                var chartTableInfo = JsonSerializer.Deserialize<ChartDataResultModel>(chartConfigInfo);
                if (chartTableInfo.TableInfo != null)
                {
                    for (int j = 0; j < chartTableInfo.TableInfo.Count(); j++)
                    {
                        var schemas = new List<Schema>();
                        for (int i = 0; i < chartTableInfo.TableInfo[j].Fields.Count(); i++)
                        {
                            var schema = new Schema
                            {
                                DisplayName = chartTableInfo.TableInfo[j].Fields[i].FieldName,
                                Id = i + 1,
                            };
                            schemas.Add(schema);
                        }
                        var table = new Table
                        {
                            Name = chartTableInfo.TableInfo[j].TableName,
                            Id = j + 1,
                            Schemas = schemas
                        };
                        _listTableInfoFromDuckdb.Add(table);
                    };
                }

                string listTablesInfo = JsonSerializer.Serialize(_listTableInfoFromDuckdb);
                await ExecuteScriptSafeAsync($"document.querySelector('diagram-container').setListTables({listTablesInfo});");
                return chartConfigInfo;
            }
            return "";
        }

        private async Task HandleExportChartDataToCSV(string chartParam, string fileName)
        {
            if (fileName != "SHOW_TABLE" && fileName != "SHOW_TABLE_CHANGE_AXIS_FIELD")
            {
                var saveFileDialog = new SaveFileDialog
                {
                    Title = GarbeRa.UI.Properties.Languages._020020_001,
                    Filter = "(*.csv)|*.csv",
                    FilterIndex = 0,
                    InitialDirectory = Path.Combine(AppSettingUtils.LastProjectInfo.Path, EXPORT_IN_PROJECT),
                    FileName = fileName + ".csv"
                };
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string selectedFileName = saveFileDialog.FileName;
                    if (!saveFileDialog.FileName.ValidatePathLength(isDirectory: false))
                        return;
                    await ExecuteScriptSafeAsync("loading()");
                    var param = JsonSerializer.Deserialize<ParamChartModel>(chartParam);
                    if (param == null) return;
                    param.OutputPath = selectedFileName;
                    param.ExportLimit = AppSettingUtils.ExportChartDataQueryLimit;
                    HandleHightlightParamApplyFilter(param);
                    param.Path = ChartConfigPath ?? string.Empty;
                    param.IsExportCsv = true;
                    await _chartService.ExportChartDataToCSV(param, CallbackExecute);
                    await ExecuteScriptSafeAsync("hideLoading()");
                    ServiceProvider.GetService<IEventBusService>().PostEvent(false, "RefreshTreeNode");
                }
            }
            else
            {
                var datasetParam = JsonSerializer.Deserialize<ParamChartModel>(chartParam);
                datasetParam.OutputPath = Path.Combine(Application.StartupPath, "ChartTemp") + "\\" + "SHOW_TABLE_temp.csv";
                datasetParam.ExportLimit = LIMIT_SHOW_TABLE;
                datasetParam.IsExportCsv = false;
                HandleHightlightParamApplyFilter(datasetParam);
                datasetParam.Path = ChartConfigPath ?? string.Empty;
                await _chartService.ExportChartDataToCSV(datasetParam, CallbackExecute);
                try
                {
                    using (StreamReader reader = new StreamReader(datasetParam.OutputPath))
                    using (CsvHelper.CsvReader csv = new CsvHelper.CsvReader(reader, CultureInfo.InvariantCulture))
                    {
                        var dataRes = new
                        {
                            data = csv.GetRecords<dynamic>().ToList(),
                        };
                        var jsonOptions = new JsonSerializerOptions
                        {
                            PropertyNamingPolicy = JsonNamingPolicy.CamelCase
                        };
                        var json = JsonSerializer.Serialize(dataRes, jsonOptions);
                        await ExecuteScriptSafeAsync($"responShowData(`{json.Replace("\\", "\\\\")}|||||{datasetParam.OriginChart.ChartId}|||||{fileName}`)");
                    }
                }
                catch (Exception ex)
                {
                    MessageUtil.ShowErrorMessage(ex.ToString());
                }
                finally
                {
                    if (File.Exists(datasetParam.OutputPath))
                    {
                        try
                        {
                            File.Delete(datasetParam.OutputPath);
                        }
                        catch (IOException ex)
                        {
                            MessageUtil.ShowErrorMessage(ex.ToString());
                        }
                    }
                }
            }
        }

        private async Task CallbackExecute(CallbackExecuteRes model)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(async () =>
                {
                    await CallbackExecute(model);
                }));
            }
            else
            {
                if (model.Percentage is not null and > 0)
                {
                    await ExecuteScriptSafeAsync($"addProgessbarInfo({JsonSerializer.Serialize(model)})");
                }
            }
        }

        private async Task SaveFilePathToExport(string typeFile, string tabNames)
        {
            List<string> tabNamesToExport = new List<string>();

            var json = JsonDocument.Parse(tabNames).RootElement;

            var element = json.GetProperty("tabNames");

            tabNamesToExport = element.EnumerateArray()
                                      .Select(x => x.GetString())
                                      .ToList();
            if (typeFile == "PDF")
            {
                var saveFileDialog = new SaveFileDialog
                {
                    Title = GarbeRa.UI.Properties.Languages._020020_001,
                    Filter = "(*.pdf)|*.pdf",
                    FilterIndex = 0,
                    InitialDirectory = Path.Combine(AppSettingUtils.LastProjectInfo.Path, EXPORT_IN_PROJECT)
                };
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    if (!saveFileDialog.FileName.ValidatePathLength(isDirectory: false))
                        return;
                    FilePath = saveFileDialog.FileName;

                    await HandleSaveSVGLog(typeFile, tabNamesToExport);
                    await ExecuteScriptSafeAsync($"exportChart('PDF',false)");
                }
                else return;
            }
            else
            {
                var saveFileDialog = new SaveFileDialog
                {
                    Title = GarbeRa.UI.Properties.Languages._020020_001,
                    Filter = "Excel Workbook (*.xlsx)|*.xlsx",
                    FilterIndex = 0,
                    InitialDirectory = Path.Combine(AppSettingUtils.LastProjectInfo.Path, EXPORT_IN_PROJECT)
                };
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    FilePath = saveFileDialog.FileName;
                    if (!saveFileDialog.FileName.ValidatePathLength(isDirectory: false))
                        return;

                    await HandleSaveSVGLog(typeFile, tabNamesToExport);
                    await ExecuteScriptSafeAsync($"exportChart('EXCEL',false)");
                }
            }
        }

        private async Task HandleSaveSVGLog(string typeFile, List<string> tabNamesToExport)
        {
            List<Log> logEvents = await _chartService.CreateChartLogWhenExportChart(tabNamesToExport, ChartConfigPath, FilePath, typeFile);
            var commands = new List<string>();
            foreach (var log in logEvents)
            {
                commands.Add(log.Body);
            }
            if (commands.Count > 0 && AppSettingUtils.IsSaveAutoLogScript && MessageUtil.ShowConfirmMessage(GarbeRa.UI.Properties.Languages.ExportLog_Confirm_Message) == DialogResult.Yes)
            {
                var form = new ExportLogScriptForm
                {
                    TextCommandLogs = commands,
                    CommandLogs = logEvents,
                    IsAddEmptyLineCommand = true,
                };
                form.ShowDialog();
            }
        }

        private async Task SaveSvg(string svgTextJson, string typeFile)
        {
            var dataChart = JsonSerializer.Deserialize<Dictionary<string, List<ChartSvg>>>(svgTextJson);
            if (dataChart == null) return;
            await BuildExportFile(typeFile, dataChart);
        }

        private async Task BuildExportFile(string typeFile, Dictionary<string, List<ChartSvg>> dataChart)
        {
            if (typeFile == "PDF")
            {
                if (Path.GetExtension(FilePath)?.ToLower() != ".pdf")
                {
                    FilePath += ".pdf";
                }
                await ExecuteScriptSafeAsync("showLoading()");
                var files = new List<string>();
                foreach (var kvp in dataChart)
                {
                    string tab = kvp.Key;
                    string html = BuildTabHtml(
                        kvp.Value,
                        out int maxWidth,
                        out int maxHeight);

                    string pdf = await ExportTabToPdf(html, tab, maxWidth, maxHeight);

                    files.Add(pdf);
                }
                MergePdfFiles(files, FilePath);
                CleanupTempFiles(files);
                files = null;

            }
            else
            {
                if (Path.GetExtension(FilePath)?.ToLower() != ".xlsx")
                {
                    FilePath += ".xlsx";
                }
                await ExecuteScriptSafeAsync("showLoading()");
                SpreadsheetDocument? spreadsheetDocument = null;
                try
                {
                    if (File.Exists(FilePath))
                    {
                        spreadsheetDocument = SpreadsheetDocument.Open(FilePath, true);
                    }
                    else
                    {
                        spreadsheetDocument = SpreadsheetDocument.Create(FilePath, SpreadsheetDocumentType.Workbook);
                        var workbookPart2 = spreadsheetDocument.AddWorkbookPart();
                        workbookPart2.Workbook = new S.Workbook();
                        workbookPart2.Workbook.AppendChild(new S.Sheets());
                    }
                }
                catch (IOException)
                {
                    spreadsheetDocument?.Dispose();
                    var err = new MIVENORResError
                    {
                        ErrorCode = "060026-0043"
                    };
                    MessageUtil.ShowErrorMessage(ServiceProvider.GetService<ILanguageService>().GetMessage(err.ErrorCode, err.ErrorParam));
                    await ExecuteScriptSafeAsync("hideLoading()");
                    return;
                }
                using (spreadsheetDocument)
                {
                    var workbookPart = spreadsheetDocument.WorkbookPart;
                    var usedTabNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                    foreach (var kvp in dataChart)
                    {
                        string originalTabName = kvp.Value[0].tabPageName;

                        // cắt Excel limit
                        string tabName = originalTabName.Length > 31
                            ? originalTabName.Substring(0, 31)
                            : originalTabName;

                        if (usedTabNames.Contains(tabName))
                        {
                            int counter = 2;
                            string baseName = tabName;

                            while (usedTabNames.Contains(tabName))
                            {
                                string suffix = $" ({counter})";
                                int maxBase = 31 - suffix.Length;
                                string trimmedBase = baseName.Length > maxBase
                                    ? baseName.Substring(0, maxBase)
                                    : baseName;
                                tabName = trimmedBase + suffix;
                                counter++;
                            }
                        }

                        usedTabNames.Add(tabName);

                        var charts = kvp.Value;

                        var existingSheet =
                            workbookPart.Workbook.Descendants<S.Sheet>()
                                               .FirstOrDefault(s => s.Name == tabName);

                        if (existingSheet != null)
                        {
                            var oldPart = (WorksheetPart)workbookPart.GetPartById(existingSheet.Id);
                            workbookPart.DeletePart(oldPart);
                            existingSheet.Remove();
                        }

                        // Tạo worksheet
                        var worksheetPart = workbookPart.AddNewPart<WorksheetPart>();
                        worksheetPart.Worksheet = new S.Worksheet(new S.SheetData());

                        var sheets = workbookPart.Workbook.Sheets;

                        uint sheetId = sheets == null
                            ? 1
                            : (uint)(sheets.Elements<S.Sheet>()
                                        .Select(s => s.SheetId?.Value ?? 0)
                                        .DefaultIfEmpty(0u)
                                        .Max() + 1);

                        var sheet = new S.Sheet()
                        {
                            Id = workbookPart.GetIdOfPart(worksheetPart),
                            SheetId = sheetId,
                            Name = tabName
                        };

                        workbookPart.Workbook.Sheets?.Append(sheet);

                        // thêm ảnh
                        foreach (var c in charts)
                        {
                            if (!string.IsNullOrEmpty(c.image))
                            {
                                byte[] imageBytes = Convert.FromBase64String(
                                    c.image.Contains(",") ? c.image.Split(',')[1] : c.image);

                                AddImageToSheet(worksheetPart, imageBytes);
                            }
                        }
                    }

                    workbookPart.Workbook.Save();
                }
            }
            ServiceProvider.GetService<IEventBusService>().PostEvent(false, "RefreshTreeNode");
            await ExecuteScriptSafeAsync("hideLoading()");
            if (string.IsNullOrEmpty(ExportTypeByScript))
            {
                MessageUtil.ShowSuccessMessage(ServiceProvider.GetService<ILanguageService>().GetMessage("060025-0021"));
            }
        }

        private void AddImageToSheet(WorksheetPart worksheetPart, byte[] imageBytes)
        {
            // 1. Tạo hoặc lấy DrawingsPart
            var drawingsPart = worksheetPart.DrawingsPart
                               ?? worksheetPart.AddNewPart<DrawingsPart>();

            // 2. Gắn <Drawing> vào Worksheet nếu chưa
            if (!worksheetPart.Worksheet.ChildElements
                             .OfType<S.Drawing>().Any())
            {
                worksheetPart.Worksheet.Append(new S.Drawing { Id = worksheetPart.GetIdOfPart(drawingsPart) });
            }

            // 3. Tạo WorksheetDrawing nếu chưa
            if (drawingsPart.WorksheetDrawing == null)
            {
                drawingsPart.WorksheetDrawing = new DocumentFormat.OpenXml.Drawing.Spreadsheet.WorksheetDrawing();
            }

            // 4. Thêm ImagePart (PNG)
            var imagePart = drawingsPart.AddNewPart<ImagePart>("image/png", null);
            using (var imageStream = new MemoryStream(imageBytes))
            {
                imagePart.FeedData(imageStream);
                imageStream.Position = 0;

                // Lấy kích thước ảnh (pixel)
                using var img = Image.FromStream(imageStream);
                long width = img.Width;
                long height = img.Height;

                // Convert pixel -> EMU
                long cx = width * 9525;
                long cy = height * 9525;

                // 5. AbsoluteAnchor theo EMU
                string imageId = drawingsPart.GetIdOfPart(imagePart);
                uint uniqueId = (uint)new Random().Next(1, 999999);

                var anchor = new AbsoluteAnchor(
                    new Position { X = 0, Y = 0 },
                    new Extent { Cx = cx, Cy = cy },
                    new Picture(
                        new NonVisualPictureProperties(
                            new NonVisualDrawingProperties
                            {
                                Id = uniqueId,
                                Name = "Chart " + uniqueId.ToString()
                            },
                            new NonVisualPictureDrawingProperties(
                                new A.PictureLocks { NoChangeAspect = true })
                        ),
                        new BlipFill(
                            new A.Blip
                            {
                                Embed = imageId,
                                CompressionState = A.BlipCompressionValues.Print
                            },
                            new A.Stretch(new A.FillRectangle())
                        ),
                        new ShapeProperties(
                            new A.Transform2D(
                                new A.Offset { X = 0, Y = 0 },
                                new A.Extents { Cx = cx, Cy = cy }),
                            new A.PresetGeometry
                            {
                                Preset = A.ShapeTypeValues.Rectangle
                            })
                    ),
                    new ClientData()
                );

                drawingsPart.WorksheetDrawing.Append(anchor);
            }
        }

        private static string BuildTabHtml(
        IEnumerable<ChartSvg> charts,
        out int maxWidth,
        out int maxHeight)
        {
            var sb = new StringBuilder();
            maxWidth = MAX_LAYOUT_WIDTH;
            maxHeight = MAX_LAYOUT_HEIGHT;

            foreach (var chart in charts)
            {
                if (string.IsNullOrEmpty(chart.svg) || string.IsNullOrEmpty(chart.location))
                    continue;

                var parts = chart.location.Split('_');
                if (parts.Length < 4)
                    continue;

                // Tọa độ gốc (top-left)
                int x = int.Parse(parts[0]);
                int y = int.Parse(parts[1]);
                int width = int.Parse(parts[2]);
                int height = int.Parse(parts[3]);

                int right = x + width;
                int bottom = y + height;

                if (right > maxWidth) maxWidth = right;
                if (bottom > maxHeight) maxHeight = bottom;

                sb.Append($@"
            <div class='chart'
                style='left:{x}px; top:{y}px;
                       width:{width}px; height:{height}px'>
                {chart.svg}
            </div>");
            }

            return $@"
                <html>
                <head>
                    <meta charset='UTF-8'>
                    <style>
                        body {{ margin:0; position:relative; }}
                        .chart {{ position:absolute; background:white;}}
                    </style>
                </head>
                <body>
                    {sb}
                </body>
                </html>";
        }

        private async Task<string> ExportTabToPdf(
            string html,
            string tabId,
            int maxWidth,
            int maxHeight)
        {
            int padding = 10;

            string tempFile = Path.Combine(
                Path.GetTempPath(),
                $"export_{tabId}_{Guid.NewGuid()}.html");

            File.WriteAllText(tempFile, html);

            var navigationTask = WaitForNavigation();

            _exportWebView.Source = new Uri(tempFile);

            await navigationTask;

            var pdfFolder = Path.Combine(Application.StartupPath, "ChartTemp");
            Directory.CreateDirectory(pdfFolder);

            string pdfFile = Path.Combine(
                pdfFolder,
                "tab_" + tabId + ".pdf");

            var settings =
                _exportWebView.CoreWebView2.Environment.CreatePrintSettings();

            settings.ShouldPrintBackgrounds = true;
            settings.ShouldPrintHeaderAndFooter = false;

            settings.PageWidth = (maxWidth + padding) / _pixelsPerInch;
            settings.PageHeight = (maxHeight + padding) / _pixelsPerInch;

            settings.MarginTop = 0;
            settings.MarginBottom = 0;
            settings.MarginLeft = 0;
            settings.MarginRight = 0;

            await _exportWebView.CoreWebView2.PrintToPdfAsync(pdfFile, settings);

            return pdfFile;
        }

        private Task WaitForNavigation()
        {
            var tcs = new TaskCompletionSource<bool>();

            EventHandler<CoreWebView2NavigationCompletedEventArgs> handler = null;

            handler = (s, e) =>
            {
                _exportWebView.CoreWebView2.NavigationCompleted -= handler;
                tcs.TrySetResult(true);
            };

            _exportWebView.CoreWebView2.NavigationCompleted += handler;

            return tcs.Task;
        }

        private static void MergePdfFiles(
             List<string> files,
             string output)
        {
            using var outputDoc = new PdfDocument();

            if (files == null || files.Count == 0)
            {
                // tạo file trắng
                outputDoc.AddPage();
                outputDoc.Save(output);
                return;
            }

            foreach (var file in
                     files.OrderBy(f =>
                     {
                         var name = Path.GetFileNameWithoutExtension(f);
                         return int.Parse(name.Split('_')[1]);
                     }))
            {
                using var input = PdfReader.Open(
                    file,
                    PdfDocumentOpenMode.Import);

                for (int i = 0; i < input.PageCount; i++)
                {
                    outputDoc.AddPage(input.Pages[i]);
                }
            }
            try
            {
                outputDoc.Save(output);
            }
            catch (IOException)
            {
                MIVENORResError err = new MIVENORResError
                {
                    ErrorCode = "020021-802",
                };
                MessageUtil.ShowErrorMessage(ServiceProvider.GetService<ILanguageService>().GetMessage(err.ErrorCode, err.ErrorParam));
                return;
            }
        }

        private static void CleanupTempFiles(List<string> files)
        {
            foreach (var file in files)
            {
                if (File.Exists(file))
                    File.Delete(file);
            }
        }

        private void HandleCloseFormHidden()
        {
            IsNeedToCheckChartFileStatus = false;
            ParentForm.Close();
        }
    }
}

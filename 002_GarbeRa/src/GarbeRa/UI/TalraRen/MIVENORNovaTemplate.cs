/*
 * Hosts a WebView2 chat page inside a WinForms control and passes messages both ways between that
 * page and the app's services. On load it creates the WebView2 environment, restricts navigation
 * and new windows, and opens a local or debug page chosen by language and by the agent-mode flag;
 * in agent mode it also pushes API settings into the page after each successful load. Messages
 * from the page arrive as JSON strings, are routed by their "type" to handlers that call
 * NovaService, and each non-null result is posted back through window.postMessage, with failures
 * turned into error messages. The host app pushes selected tables, the room mode and the active
 * table name, which wait on a readiness task that the first successful navigation completes; the
 * active table name is also held back until the panel is visible.
 */
using log4net;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using GarbeRa.UI.Properties;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Impl;
using GarbeRa.Services.Models.Nova;
using GarbeRa.Services.Utils;

namespace GarbeRa.UI.TalraRen
{
    public class MIVENORNovaTemplate : UserControl
    {
        /// <summary>
        /// Guards the Load handler so that initialization runs once, whether it is reached through
        /// the Load event or through PreloadWebView.
        /// </summary>
        private bool _isAlreadyLoaded = false;

        /// <summary>
        /// Built with the agent-mode flag, so the service and this control agree on which protocol
        /// the page speaks.
        /// </summary>
        private readonly NovaService _novaService = new NovaService(APIUrl.NOVA_AGENT_MODE);
        private readonly GarbeRa.Services.ITableService _tableService = ServiceProvider.GetService<GarbeRa.Services.ITableService>();
        /// <summary>
        /// Read once when the type is first used; it picks the start page, whether initApiConfig is
        /// sent after navigation, and which message set ProcessWebMessageAsync accepts.
        /// </summary>
        private static readonly bool AGENT_MODEL = APIUrl.NOVA_AGENT_MODE;
        /// <summary>
        /// Completed with true on the first successful navigation and never faulted or cancelled,
        /// so awaiting it blocks until the page has loaded at least once.
        /// RunContinuationsAsynchronously keeps awaiting code from running inline inside the
        /// NavigationCompleted handler that calls TrySetResult.
        /// </summary>
        private readonly TaskCompletionSource<bool> _webReadyTcs
            = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

        private readonly Action<object, EventArgs> _closeFunc;
        private readonly Action<object, EventArgs> _popupFunc;
        private readonly Action<string> _onModeChanged;
        private readonly Action<string> _onOpenTable;
        /// <summary>
        /// Last name sent as table_active; SendTableActiveAsync compares against it so the same
        /// table is not posted twice in a row.
        /// </summary>
        private string _lastSentTableName;
        /// <summary>
        /// Holds only the most recent table name that arrived while the page was not ready or the
        /// panel was hidden; it is cleared when flushed.
        /// </summary>
        private string _pendingTableName;
        /// <summary>
        /// The page opened at startup; the navigation filter allows files in its folder, or pages
        /// with its scheme, host and port.
        /// </summary>
        private Uri _startUri;
        /// <summary>
        /// Static, so one count-1 lock is shared by every instance of this control; it serializes
        /// custom-message writes and the repeat check for table_active.
        /// </summary>
        private static readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Kept apart from the label so that a title set before Load finishes is reapplied by Load
        /// instead of being overwritten.
        /// </summary>
        private string _initialTitle = Languages.label_btnNovaAi;
        public Panel HeaderPanelControl => panelHeaderNova;

        private IContainer components = null;
        private Label lblTitleNova;
        private Panel panel1;
        private Panel panel2;
        private Panel panelHeaderNova;
        private FlowLayoutPanel NovaButtons;
        private PictureBox btnRefeshChat;
        private PictureBox btnNewChat;
        private WebView2 webView;
        private PictureBox btnCloseChat;
        private PictureBox btnShowPopup;

        /// <summary>Gán nhãn tiêu đề header Nova (vd. khi đổi mode Manual).</summary>
        public void SetLabelBtnNova(string text)
        {
            // Stored first because Load later copies _initialTitle into the label after its first
            // await.
            _initialTitle = text;
            lblTitleNova.Text = text;
        }

        /// <summary>Ánh xạ roomMode (manual/analysis/help) sang tiêu đề header.</summary>
        public static string TitleOf(string roomMode)
        {
            // A null or unmatched mode falls to the default, so "analysis" and null both give
            // label_btnNovaAi.
            switch (roomMode)
            {
                case "manual": return Languages.label_btnNovaAiUserScenario;
                case "help": return Languages.label_btnNovaAiHelp;
                default: return Languages.label_btnNovaAi;
            }
        }

        private readonly IProjectService _projectService = ServiceProvider.GetService<IProjectService>();


        /// <summary>
        /// Supplies the page paths, debug flags, folder names and paging defaults used throughout
        /// this class.
        /// </summary>
        private readonly NovaTemplateConfig _config = new NovaTemplateConfig();

        /// <summary>
        /// The close and popup callbacks are run by the header buttons; onModeChanged runs after a
        /// mode switch from the page or after tables are sent, and onOpenTable runs for
        /// "tab_control" messages. Every callback is invoked through ?., so any of them may be
        /// null.
        /// </summary>
        public MIVENORNovaTemplate(
            Action<object, EventArgs> _closeFunc,
            Action<object, EventArgs> _popupFunc,
            Action<string> onModeChanged = null,
            Action<string> onOpenTable = null)
        {
            this._closeFunc = _closeFunc;
            this._popupFunc = _popupFunc;
            _onModeChanged = onModeChanged;
            _onOpenTable = onOpenTable;
            InitializeComponent();

            // Registers under the names of the two public handlers below; the single Unregister
            // call in OnHandleDestroyed removes this instance again.
            EventBusService.Instance.Register(this, nameof(UpdateUITreeView));
            EventBusService.Instance.Register(this, nameof(HandleScriptSuccess));
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Stops bus events from reaching a control whose window is gone, since both handlers
            // post into webView.
            EventBusService.Instance.Unregister(this);
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Setup order matters: the UID refresh and title come first, then the environment and
        /// CoreWebView2 are created, then settings and handlers are attached, and only then is
        /// Source set. The method is async void, so every failure must be caught inside it.
        /// </summary>
        private async void MIVENORNovaTemplate_Load(object sender, EventArgs e)
        {
            try
            {
                if (_isAlreadyLoaded)
                    return;

                // Set before the first await, so a second call made while setup is still running
                // returns at once.
                _isAlreadyLoaded = true;

                await _novaService.RefeshUID();
                lblTitleNova.Text = _initialTitle;

                var options = new CoreWebView2EnvironmentOptions(_config.WebViewOptions);
                // Null browser and user-data folders make WebView2 use the installed runtime and
                // its default data location, with only the configured options applied.
                var env = await CoreWebView2Environment.CreateAsync(null, null, options);
                // CoreWebView2 stays null until this completes, and every line below relies on it.
                await webView.EnsureCoreWebView2Async(env);

                if (_config.IsDebug)
                {
                    // Debug mode replaces the global API URL, which WebView_NavigationCompleted
                    // later hands to the page.
                    APIUrl.NOVA_AI_URL = _config.DebugApiUrl;
                    await webView.CoreWebView2.CallDevToolsProtocolMethodAsync("Log.enable", "{}");
                    webView.CoreWebView2.OpenDevToolsWindow();
                }
                // Turns off zoom, browser shortcut keys and the default right-click menu, so the
                // page behaves as part of the app and not as a browser.
                webView.CoreWebView2.Settings.IsZoomControlEnabled = false;
                webView.CoreWebView2.Settings.AreBrowserAcceleratorKeysEnabled = false;
                webView.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
                // Both guards are attached before Source is set, so the very first navigation
                // already passes through the filter.
                webView.CoreWebView2.NavigationStarting += CoreWebView2_NavigationStarting;
                webView.CoreWebView2.NewWindowRequested += CoreWebView2_NewWindowRequested;

                if (!AGENT_MODEL)
                {
                    // Only "ja" gets the Japanese page; every other language uses the default
                    // index.
                    if (AppSettingUtils.Language == "ja")
                    {
                        _startUri = new Uri(_config.IndexJaPath);
                        webView.Source = _startUri;
                    }
                    else
                    {
                        _startUri = new Uri(_config.IndexPath);
                        webView.Source = _startUri;
                    }
                }
                else
                {
                    // Only agent mode subscribes to the control-level event that sends
                    // initApiConfig, and it does so after every successful navigation, not only
                    // the first.
                    webView.NavigationCompleted += WebView_NavigationCompleted;

                    if (_config.IsDebug)
                    {
                        _startUri = new Uri(_config.DebugReactUrl);
                        webView.Source = _startUri;
                    }
                    else
                    {
                        _startUri = new Uri(_config.ReactIndexPath);
                        webView.Source = _startUri;
                    }
                }
                // Runs in both modes on every navigation. The first success completes the
                // readiness task, and later TrySetResult calls change nothing; a table name queued
                // before then is flushed here if the panel is already visible.
                webView.CoreWebView2.NavigationCompleted += async (_, f) =>
                {
                    if (f.IsSuccess)
                    {
                        _webReadyTcs.TrySetResult(true);
                        if (_isNovaVisible && !string.IsNullOrEmpty(_pendingTableName))
                        {
                            var pending = _pendingTableName;
                            _pendingTableName = null;
                            await SendTableActiveAsync(pending);
                        }
                    }
                };
                // Page messages are accepted only after everything above is in place.
                webView.WebMessageReceived += WebView_WebMessageReceived;
            }
            catch (Exception ex)
            {
                // No WebView2 runtime (under Mono: DllNotFoundException). The renderer that did not start is
                // hidden: painting it calls user32 BeginPaint, which under Mono throws and ends the main window.
                LogManager.GetLogger(typeof(MIVENORNovaTemplate)).Error(ex.Message + "\n" + ex.StackTrace);
                // Any failure in the steps above ends up here, not only a missing runtime;
                // _isAlreadyLoaded stays true, so no later call retries setup.
                webView.Visible = false;
            }
        }

        /// <summary>
        /// Builds a call to the page's initApiConfig with five string arguments: API URL, decrypted
        /// access token, user id, language and project UUID. Each value is JSON-serialized so it
        /// becomes a valid JavaScript string literal with quotes escaped, and a null becomes an
        /// empty string.
        /// </summary>
        private async void WebView_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            if (e.IsSuccess)
            {
                string uri = APIUrl.NOVA_AI_URL;
                string accessToken = MIVENOREncryption.DecryptString(AppSettingUtils.AccessToken);
                string lang = AppSettingUtils.Language;
                string userId = AppSettingUtils.UserID;
                
                var projectUid = await _projectService.GetProjectUuid();
                string script = $"initApiConfig({JsonSerializer.Serialize(uri ?? "")}, {JsonSerializer.Serialize(accessToken ?? "")}, {JsonSerializer.Serialize(userId ?? "")}, {JsonSerializer.Serialize(lang ?? "")}, {JsonSerializer.Serialize(projectUid ?? "")})";
                await webView.CoreWebView2.ExecuteScriptAsync(script);
            }
        }
        private void CoreWebView2_NavigationStarting(object sender, CoreWebView2NavigationStartingEventArgs e)
        {
            // An allow-list: each accepted case returns early, and anything that reaches the end
            // is cancelled.
            var expectedStart = _startUri;
            var navigatedTo = e.Uri ?? string.Empty;

            // Allow internal about: pages
            if (navigatedTo.StartsWith("about:", StringComparison.OrdinalIgnoreCase))
            {
                return; // Allow about: URLs (like about:blank)
            }

            // A relative or unparseable address is cancelled outright.
            if (!Uri.TryCreate(navigatedTo, UriKind.Absolute, out var target))
            {
                e.Cancel = true;
                return;
            }

            if (target.IsFile)
            {
                // Thêm điều kiện cho phép load index.html
                string htmlFolder = GetHtmlFolderPath();
                // Compares the full local path to the two index files, ignoring case; an empty
                // configured folder skips this check.
                if (!string.IsNullOrEmpty(htmlFolder)
                    && (string.Equals(target.LocalPath, Path.Combine(htmlFolder, _config.IndexFileName), StringComparison.OrdinalIgnoreCase)
                        || string.Equals(target.LocalPath, Path.Combine(htmlFolder, _config.IndexJaFileName), StringComparison.OrdinalIgnoreCase)))
                {
                    return;
                }

                // Allow local file access within the specific HTML folder
                if (IsPathInFolder(target.LocalPath, htmlFolder))
                {
                    return; // Allow local file access
                }

                // Allow local file access within the folder of the start page
                if (expectedStart != null && expectedStart.IsFile
                    && IsPathInFolder(target.LocalPath, Path.GetDirectoryName(expectedStart.LocalPath)))
                {
                    return;
                }
            }
            else if (expectedStart != null && !expectedStart.IsFile
                     && Uri.Compare(target, expectedStart, UriComponents.SchemeAndServer, UriFormat.Unescaped, StringComparison.OrdinalIgnoreCase) == 0)
            {
                // Allow pages from the same origin as the start page
                return;
            }

            // Reached by file paths outside both allowed folders, by web pages whose scheme, host
            // or port differ from the start page, and by every web page when the start page is a
            // file.
            e.Cancel = true;
        }

        /// <summary>
        /// Both paths go through GetFullPath, so ".." segments are resolved before the prefix test.
        /// The trailing separator stops a folder such as C:\web from matching C:\website\x. Empty
        /// input returns false.
        /// </summary>
        private static bool IsPathInFolder(string path, string folder)
        {
            if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(folder))
                return false;

            string root = Path.GetFullPath(folder);
            if (!Path.EndsInDirectorySeparator(root))
                root += Path.DirectorySeparatorChar;

            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        // Allow navigation to local web folder
        private string GetHtmlFolderPath()
        {
            // May be empty, and then both folder checks in the navigation filter fail.
            return _config.HtmlFolderPath;
        }

        private void CoreWebView2_NewWindowRequested(object sender, CoreWebView2NewWindowRequestedEventArgs e)
        {
            // Marking the request handled without supplying a new window means no popup or
            // external browser opens for window.open or target links.
            e.Handled = true;
        }

        /// <summary>
        /// The page posts a string that holds JSON, so WebMessageAsJson is that string JSON-encoded
        /// once more; it is decoded to a string first and then parsed into WebViewInput. A page
        /// that posts an object instead makes the first step throw, and the catch then reports an
        /// error with null ids.
        /// </summary>
        private async void WebView_WebMessageReceived(object sender, CoreWebView2WebMessageReceivedEventArgs e)
        {
            WebViewInput inputData = null;

            try
            {
                var rowResponse = JsonSerializer.Deserialize<string>(e.WebMessageAsJson);
                inputData = JsonSerializer.Deserialize<WebViewInput>(rowResponse);

                // A message without a type is dropped silently, with no reply.
                if (inputData?.Type == null)
                    return;

                var responseData = await ProcessWebMessageAsync(inputData);
                // Handlers return null when nothing should be sent back, such as a mode switch, a
                // tab request or a declined delete.
                if (responseData != null)
                {
                    await SendResponseToWebViewAsync(responseData);
                }
            }
            catch (Exception ex)
            {
                // Parse and handler failures are reported the same way; the ids are whatever was
                // parsed before the failure, and null if parsing itself failed.
                await HandleExceptionAsync(ex, inputData?.RoomId, inputData?.MessageUuid, inputData?.Type);
            }
        }

        /// <summary>
        /// Mode switches and tab requests are handled the same way in both modes and produce no
        /// reply. The remaining types go to the normal or the agent set, and an unknown type gets
        /// an ErrorResponse whose TypeError echoes the type that was received.
        /// </summary>
        private async Task<IWebViewResponse> ProcessWebMessageAsync(WebViewInput input) {
            if (input.Type == "switch_mode_room")
            {
                // The header title is updated before the host callback, so the host sees the new
                // title already in place.
                SetLabelBtnNova(TitleOf(input.RoomMode));
                _onModeChanged?.Invoke(input.RoomMode);
                return null;
            }
            if (input.Type == "tab_control")
            {
                _onOpenTable?.Invoke(input.TablePath);
                return null;
            }

            // get_history uses configured paging defaults when index or size is missing.
            // send_message counts as a retry only when IsRetry is exactly 1. send_quickly never
            // retries and carries no message id. execute_script here never sets auto-execute.
            if (!AGENT_MODEL) {
                return input.Type switch
                {
                    "get_list_models" => await HandleGetListModelsAsync(),
                    "get_list_rooms" => await HandleGetListRoomsAsync(),
                    "get_table_directory" => await HandleGetTableDirectory(input.PathFolder, input.IsSubFolder),
                    "rename_room" => await HandleRenameRoomAsync(input.RoomId, input.RoomName),
                    "delete_room" => await HandleDeleteRoomAsync(input.RoomId, input.RoomName),
                    "get_history" => await HandleGetHistoryAsync(input.RoomId, input.PageIndex ?? _config.DefaultPageIndex, input.PageSize ?? _config.DefaultPageSize),
                    "new_room" => await HandleNewRoomAsync(),
                    "send_message" => await HandleSendMessageAsync(input.Messages ?? string.Empty, input.TablesMivenor, input.TypeNova,
                                                                  input.ModelName, input.RoomId, input.IsRetry == 1, input.MessageUuid),
                    "send_quickly" => await HandleSendMessageAsync(input.Messages ?? string.Empty, input.TablesMivenor, input.TypeNova, input.ModelName, input.RoomId, false, null),
                    "execute_script" => await HandleExecuteScriptAsync(input.MivenorScript, input.RoomId, input.MessageUuid, input.ExecutionId, isManualScenario: input.IsManualScenario ?? false, clientTimestamp: input.ClientTimestamp),
                    "user_reaction" => await HandleSendFeedBackAsync(input.RoomId, input.Feedback, input.MessageUuid),
                    "message_custom" => await HandleSendMessageCustom(input.Content, input.TypeMessage, input.RoomId, input.MessageUuid),
                    "delete_message_custom" => await HandleDeleteMessageCustomAsync(input.IdMessageCustom, input.RoomId),
                    "edit_message_custom" => await HandleEditMessageCustomAsync(input.IdMessageCustom, input.Content, input.RoomId),
                    _ => new ErrorResponse
                    {
                        Type = "error",
                        RoomId = input.RoomId,
                        MessageId = input.MessageUuid,
                        TypeError = input.Type,
                        Message = "Unknown message type"
                    }
                };
            }

            // The agent-mode set is smaller; execute_script here also passes IsAutoExecute, and
            // get_table_info defaults a missing scenario to an empty string and a missing manual
            // flag to false.
            return input.Type switch
            {
                "get_table_directory" => await HandleGetTableDirectory(input.PathFolder, input.IsSubFolder),
                "execute_script" => await HandleExecuteScriptAsync(input.MivenorScript, input.RoomId, input.MessageUuid, input.ExecutionId,
                                                                    input.IsAutoExecute ?? false, input.IsManualScenario ?? false, input.ClientTimestamp),
                "auth_token_expired" => await HandleAuthTokenExpiredAsync(),
                "get_table_info" => await HandleTalbeNameAsync(input.TablesMivenor, input.ScenarioCustom ?? "", input.IsManualAnalysis ?? false),
                _ => new ErrorResponse
                {
                    Type = "error",
                    RoomId = input.RoomId,
                    MessageId = input.MessageUuid,
                    TypeError = input.Type,
                    Message = "Unknown message type"
                }
            };
        }

        /// <summary>
        /// Empty or missing input and input whose entries are all empty give the same empty reply;
        /// otherwise each path is shortened to the part after the table-folder marker and sent to
        /// the service for details. RoomMode is "manual" when isManualAnalysis is set and "default"
        /// otherwise.
        /// </summary>
        private async Task<SendTablesFromAppResponseAgent> HandleTalbeNameAsync(List<string> tables, string customSceanrio, bool isManualAnalysis)
        {
            if (tables == null || tables.Count == 0)
            {
                return new SendTablesFromAppResponseAgent
                {
                    Type = "get_table_info",
                    Tables = new List<TableMIVENOR>(),
                    CustomScenario = customSceanrio,
                    IsSkipSuggestions = isManualAnalysis,
                    RoomMode = isManualAnalysis ? "manual" : "default"
                };
            }
            // Cat phan duong dan truoc va ca marker thu muc bang, giu phan con lai lam path tuong doi.
            // Giu nguyen neu path khong chua marker.
            string marker = _config.TableFolderMarker;
            List<string> tablesConvert = tables
                .Where(path => !string.IsNullOrEmpty(path))
                .Select(path =>
                {
                    int idx = path.IndexOf(marker, StringComparison.OrdinalIgnoreCase);
                    // Under Mono the listed paths have '/' (Directory.GetFiles), so the marker is sought with it too.
                    if (idx < 0 && Path.DirectorySeparatorChar == '/') idx = path.IndexOf(marker.Replace('\\', '/'), StringComparison.OrdinalIgnoreCase);
                    // The first match is used, ignoring case; with a marker \T\ the path
                    // D:\P\T\sub\a becomes sub\a, and a path without the marker is passed on
                    // unchanged.
                    return idx >= 0 ? path.Substring(idx + marker.Length) : path;
                })
                .ToList();

            // Reached when every entry was null or empty, so the service is not called.
            if (tablesConvert.Count == 0)
            {
                return new SendTablesFromAppResponseAgent
                {
                    Type = "get_table_info",
                    Tables = new List<TableMIVENOR>(),
                    CustomScenario = customSceanrio,
                    IsSkipSuggestions = isManualAnalysis,
                    RoomMode = isManualAnalysis ? "manual" : "default"
                };
            }

            List<TableMIVENOR> tableInfos = await _novaService.GetInfoTableByPath(tablesConvert);
            return new SendTablesFromAppResponseAgent
            {
                Type = "get_table_info",
                Tables = tableInfos,
                CustomScenario = customSceanrio,
                IsSkipSuggestions = isManualAnalysis,
                RoomMode = isManualAnalysis ? "manual" : "default"
            };
        }

        /// <summary>
        /// Keeps the non-blank model ids in their received order; a null response or null data
        /// gives an empty list and null permissions.
        /// </summary>
        private async Task<GetListModelsResponse> HandleGetListModelsAsync()
        {
            var modelListResponse = await _novaService.GetListModelsAsync();
            List<string> modelNames = new List<string>();

            if (modelListResponse?.Data?.Models != null)
            {
                foreach (var model in modelListResponse.Data.Models)
                {
                    if (!string.IsNullOrWhiteSpace(model.Id))
                    {
                        modelNames.Add(model.Id);
                    }
                }
            }

            return new GetListModelsResponse
            {
                Type = "get_list_models",
                Models = modelNames,
                Permissions = modelListResponse?.Data?.Permissions
            };
        }

        private async Task<GetListRoomsResponse> HandleGetListRoomsAsync()
        {
            var listRooms = await _novaService.GetRoomsByUidAsync();
            return new GetListRoomsResponse
            {
                Type = "get_list_rooms",
                Rooms = listRooms
            };
        }

        private async Task<RenameRoomResponse> HandleRenameRoomAsync(string roomId, string roomName)
        {
            var renamedRoom = await _novaService.RenameRoomAsync(roomId, roomName);
            return new RenameRoomResponse
            {
                Type = "rename_room",
                Result = renamedRoom
            };
        }

        private async Task<GetTableDirectoryResponse> HandleGetTableDirectory(string pathFolder, bool isSubFolder)
        {
            // Only the Tables part of the service result is forwarded to the page.
            var listTables = await _novaService.GetTableDirectory(pathFolder, isSubFolder);

            return new GetTableDirectoryResponse
            {
                Type = "get_table_directory",
                Tables = listTables.Tables
            };
        }

        /// <summary>
        /// Event-bus handler: only results whose object type is TABLE trigger a refresh of the
        /// page's table tree.
        /// </summary>
        public async void UpdateUITreeView(Services.Models.API.BaseDirectoryExecResModel resExecute)
        {
            if (resExecute?.ObjectType == Services.Constants.ObjectType.TABLE)
            {
                await RefreshTableDirectoryAsync();
            }
        }

        /// <summary>Handle script execution success.</summary>
        public async void HandleScriptSuccess(Services.Models.API.BaseHandleScriptSuccess paramExecute)
        {
            // Any non-null executed object triggers a refresh, whatever its kind.
            if (paramExecute?.ObjectExec == null) return;
            await RefreshTableDirectoryAsync();
        }

        /// <summary>
        /// Pushes the root listing, with an empty path and no sub-folders, just as a page request
        /// would. It returns early while CoreWebView2 is still null, before setup ends or after it
        /// failed, and swallows errors so bus events never throw into the caller.
        /// </summary>
        private async Task RefreshTableDirectoryAsync()
        {
            if (webView.CoreWebView2 == null) return;

            try
            {
                var updatedResponse = await HandleGetTableDirectory(string.Empty, false);
                await SendResponseToWebViewAsync(updatedResponse);
            }
            catch { }
        }

        public async Task<GetFeedBackResponse> HandleSendFeedBackAsync(string roomId, MessageReactionPayload feedback, string messageUuid)
        {
            var feedBackResult = await _novaService.SendFeedBackAsync(roomId, feedback, messageUuid);
            return new GetFeedBackResponse
            {
                Type = "user_reaction",
                RoomID = roomId,
                ReactionResponse = feedBackResult,
                MessageUuid = messageUuid
            };
        }

        public async Task<GetMessageCustom> HandleSendMessageCustom(string content, string typeMessage, string roomId, string messageUuid)
        {
            // Shares the static lock with SendTableActiveAsync, so custom-message writes from
            // every instance run one at a time; the finally block releases it even when the
            // service throws.
            await _semaphore.WaitAsync();
            try
            {
                var dbMessageCustom = await _novaService.AddMessageCustomAsync(content, typeMessage, roomId, messageUuid);
                // Id and TypeMessage come from the stored record, while Content, room and message
                // id echo the input.
                return new GetMessageCustom
                {
                    Type = "message_custom",
                    Id = dbMessageCustom.Id,
                    TypeMessage = dbMessageCustom.Type,
                    Content = content,
                    RoomID = roomId,
                    MessageUuid = messageUuid
                };
            }
            finally
            {
                _semaphore.Release();
            }
        }

        public async Task<DeleteMessageCustom> HandleDeleteMessageCustomAsync(int idMessageCustom, string roomId)
        {
            // The reply echoes the ids whether or not anything was deleted, as long as the service
            // call does not throw.
            await _novaService.DeleteMessageCustomAsync(idMessageCustom, roomId);
            return new DeleteMessageCustom
            {
                Type = "delete_message_custom",
                Id = idMessageCustom,
                RoomID = roomId
            };
        }

        public async Task<EditMessageCustom> HandleEditMessageCustomAsync(int idMessageCustom, string content, string roomId)
        {
            await _novaService.EditMessageCustomAsync(idMessageCustom, content, roomId);

            return new EditMessageCustom
            {
                Type = "edit_message_custom",
                Id = idMessageCustom,
                RoomID = roomId,
                Content = content
            };
        }

        private async Task<DeleteRoomResponse> HandleDeleteRoomAsync(string roomId, string roomName)
        {
            var uiService = ServiceProvider.GetService<IUIService>();
            // A modal confirm with the room name as its argument; any answer other than Yes
            // returns null, so the page receives nothing.
            var confirmDialog = uiService.ShowConfirmMessage("Nova_Message_Delete_History", new List<string> { roomName });
            if (confirmDialog != DialogResult.Yes)
            {
                return null;
            }

            bool result = await _novaService.DeleteRoomAsync(roomId);
            // A false result from the service also sends nothing back.
            if (!result)
            {
                return null;
            }

            return new DeleteRoomResponse
            {
                Type = "delete_room",
                Result = result,
                RoomId = roomId
            };
        }

        private async Task<GetHistoryResponse> HandleGetHistoryAsync(string roomId, int pageIndex, int pageSize)
        {
            var paginatedHistory = await _novaService.GetChatHistoryAsync(roomId, pageIndex, pageSize);
            // PageCurrent echoes the requested index and PageEnd is the service's total page
            // count, so the page can tell when to stop loading older history.
            return new GetHistoryResponse
            {
                Type = "get_history",
                History = paginatedHistory.Items,
                RoomId = roomId,
                PageCurrent = pageIndex,
                PageEnd = paginatedHistory.TotalPages,
                TablePaths = paginatedHistory.TablePaths
            };
        }

        private async Task<NewRoomResponse> HandleNewRoomAsync()
        {
            return new NewRoomResponse
            {
                Type = "new_room",
                RoomId = await _novaService.RefeshUID()
            };
        }

        /// <summary>
        /// When table paths are given, their details are looked up first; an empty lookup returns
        /// no_table_info without contacting the chat service. The reply type is "retry" only on the
        /// retry branch and "chat" otherwise.
        /// </summary>
        private async Task<ChatResponse> HandleSendMessageAsync(string messages, List<string> pathTables, string type, string modelName, string roomId, bool isRetry = false, string messageUuid = null)
        {
            string typeAction = "chat";
            NovaChatResponseDto response;
            List<TableMIVENOR> tableInfos = null;

            if (pathTables != null && pathTables.Any())
            {
                tableInfos = await _novaService.GetInfoTableByPath(pathTables);
                if (tableInfos == null || !tableInfos.Any())
                {
                    return new ChatResponse
                    {
                        Type = "no_table_info",
                        RoomId = roomId
                    };
                }
            }

            // A retry needs both the flag and a message id; a retry without an id falls through to
            // an ordinary send of type "chat".
            if (isRetry && !string.IsNullOrEmpty(messageUuid))
            {
                typeAction = "retry";
                response = await _novaService.RetryResponseFromNovaAsync(roomId, messageUuid, messages, type, modelName);
            }
            else if (type == "USER_SCENARIO")
            {
                // The USER_SCENARIO type goes to the two-turn call; every other type uses the
                // single-call path.
                response = await _novaService.GetResponseFromNova2TurnAsync(roomId, messages, pathTables, modelName, tableInfos);
            }
            else
            {
                response = await _novaService.GetResponseFromNovaAsync(roomId, messages, pathTables, type, modelName, tableInfos);
            }
            return new ChatResponse
            {
                Type = typeAction,
                Message = response,
                RoomId = roomId,
                MessageId = messageUuid,
                TablePaths = pathTables
            };
        }

        /// <summary>
        /// Refreshes the token, then reads and decrypts the stored value again to send it to the
        /// page. An empty token or any exception becomes an auth_error reply, so this handler never
        /// throws into the dispatcher.
        /// </summary>
        private async Task<IWebViewResponse> HandleAuthTokenExpiredAsync()
        {
            try
            {
                await _novaService.RefreshTokenAuthen();

                string newAccessToken = MIVENOREncryption.DecryptString(AppSettingUtils.AccessToken);
                string userId = AppSettingUtils.UserID;

                if (string.IsNullOrEmpty(newAccessToken))
                {
                    return new ErrorResponse
                    {
                        Type = "auth_error",
                        Message = Languages.Error_Message_Nova_Error
                    };
                }

                // Send new token back to React frontend
                return new AuthTokenResponse
                {
                    Type = "auth_token",
                    Token = newAccessToken,
                    UserId = userId ?? string.Empty
                };
            }
            catch (Exception ex)
            {
                // If refresh fails, return error response to React frontend
                return new ErrorResponse
                {
                    Type = "auth_error",
                    Message = ex.Message ?? Languages.Error_Message_Nova_Error
                };
            }
        }

        private async Task<ExecuteScriptResponse> HandleExecuteScriptAsync(string script, string roomId, string messageId, string executionId, bool isAutoExecute = false, bool isManualScenario = false, string clientTimestamp = null)
        {
            // The service result's Detail becomes Message; ExecutionId echoes the page's id so the
            // page can match the reply to its request.
            var rs = await _novaService.NovaExecuteScriptAsync(script, roomId, messageId, isAutoExecute, isManualScenario, clientTimestamp);
            return new ExecuteScriptResponse
            {
                Type = "execute_script",
                Message = rs.Detail,
                Code = rs.Code,
                RoomId = roomId,
                ExecutionId = executionId,
                TableOutputMetadata = rs.TableOutputMetadata
            };
        }

        private async Task SendResponseToWebViewAsync(IWebViewResponse responseData)
        {
            // Serializes with the runtime type; with the declared interface type, only the
            // interface's members would be written.
            var responseJson = JsonSerializer.Serialize(responseData, responseData.GetType());
            // JSON is a valid JavaScript object literal, so the page receives an object, not a
            // string, in its message event; target origin "*" accepts any origin of the current
            // page.
            string script = "window.postMessage(" + responseJson + ", '*');";
            await webView.CoreWebView2.ExecuteScriptAsync(script);
        }

        /// <summary>
        /// The default is a generic "error". A ServiceException, thrown directly or as the inner
        /// exception, with ErrorCode "Access denied" becomes "error_denied". Otherwise its Message
        /// is parsed as JSON, and a table-limit error with detail.limit 5 yields the limit message
        /// formatted with 5. A parse failure or a missing property keeps the generic text.
        /// </summary>
        private async Task HandleExceptionAsync(Exception ex, string roomId = null, string messageId = null, string typeError = null)
        {
            var typeError2 = "error";
            var message2 = Languages.Error_Message_Nova_Error;
            var exService = ex as ServiceException ?? ex.InnerException as ServiceException;
            if (exService != null)
            {
                if(exService.ErrorCode == "Access denied")
                {
                    message2 = Languages.Warning_Message_Unavailable_Nova;
                    typeError2 = "error_denied";
                }
                else
                {
                    try
                    {
                        using var doc = JsonDocument.Parse(exService.Message);
                        var root = doc.RootElement;
                        if (root.GetProperty("error").GetString() == "NOVA_ERROR_TABLE_LIMIT_EXCEEDED")
                        {
                            var detail = root.GetProperty("detail");
                            var limit = detail.GetProperty("limit").GetInt32();
                            message2 = string.Format(Languages.Error_Message_Nova_Table_Limit_Exceeded, limit);
                        }
                    }
                    catch { }
                }
            }

            var errorResponse = new ErrorResponse
            {
                Type = typeError2,
                Message = message2,
                RoomId = roomId,
                MessageId = messageId,
                TypeError = typeError
            };
            await SendResponseToWebViewAsync(errorResponse);
        }

        public void PreloadWebView()
        {
            // Starts the load early; the guard flag makes the later Load event a no-op. The call
            // returns at the first await, before setup finishes.
            MIVENORNovaTemplate_Load(this, EventArgs.Empty);
        }

        public async void LoadModel()
        {
            try
            {
                // Asks the page to request its model list; any failure, including a view that is
                // not yet initialized, is ignored.
                await webView.CoreWebView2.ExecuteScriptAsync("getListModels();");
            }
            catch (Exception ex)
            {
            }
        }

        private async void btnRefreshChat_Click(object sender, EventArgs e)
        {
            try
            {
                // A new UID is fetched before the page is cleared; the script removes every child
                // of chatMessages except the first, and errors are ignored.
                await _novaService.RefeshUID();
                await webView.CoreWebView2.ExecuteScriptAsync(@"
                    var chatMessages = document.getElementById('chatMessages');
                    while (chatMessages.children.length > 1) {
                        chatMessages.removeChild(chatMessages.lastChild);
                    }
                ");
            }
            catch (Exception ex)
            {
            }
        }

        private void btnCloseChat_Click(object sender, EventArgs e)
        {
            _closeFunc?.Invoke(this, EventArgs.Empty);
        }

        private void btnShowPopup_Click(object sender, EventArgs e)
        {
            _popupFunc?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Send selected tables from App to Nova app (React)
        /// </summary>
        public async Task SendTablesToNovaAsync(IEnumerable<NovaTableRef> tables, string roomMode)
        {
            // Help mode sends nothing and does not invoke the mode callback.
            if (roomMode == "help")
            {
                return;
            }
            var isSkipSuggestions = roomMode == "manual";
            if (!AGENT_MODEL)
            {
                // Waits for the page before filtering anything; a null sequence returns only after
                // that wait.
                await _webReadyTcs.Task;
                if (tables == null) return;

                var tableList = new List<TablePathRef>();
                foreach (var t in tables)
                {
                    if (string.IsNullOrWhiteSpace(t?.Path)) continue;
                    // Paths that are blank or whose table no longer exists are skipped; the rest
                    // are made relative to the project's table folder, so P\T\a\b with project P
                    // and folder T becomes a\b.
                    if (!await _tableService.CheckTableExistByPath(t.Path)) continue;
                    tableList.Add(new TablePathRef
                    {
                        Name = t.Name,
                        Path = Path.GetRelativePath(
                                Path.Combine(AppSettingUtils.LastProjectInfo.Path, _config.TableFolderName),
                                t.Path)
                    });
                }

                // With nothing valid to send, the method returns without invoking the mode
                // callback.
                if (tableList.Count == 0) return;

                var response = new SendTablesFromAppResponse
                {
                    Type = "send_tables_from_app",
                    Tables = tableList,
                    IsSkipSuggestions = isSkipSuggestions,
                    RoomMode = roomMode
                };

                await SendResponseToWebViewAsync(response);
            }
            else
            {
                // Agent mode sends full table details looked up by the same relative paths instead
                // of name-and-path pairs.
                await _webReadyTcs.Task;
                if (tables == null) return;

                var tableList = new List<string>();
                foreach (var t in tables)
                {
                    if (string.IsNullOrWhiteSpace(t?.Path)) continue;
                    if (!await _tableService.CheckTableExistByPath(t.Path)) continue;
                    tableList.Add(Path.GetRelativePath(
                                Path.Combine(AppSettingUtils.LastProjectInfo.Path, _config.TableFolderName),
                                t.Path));
                }

                if (tableList.Count == 0) return;

                var tableInfos = await _novaService.GetInfoTableByPath(tableList);

                var response = new SendTablesFromAppResponseAgent
                {
                    Type = "send_tables_from_app",
                    Tables = tableInfos,
                    IsSkipSuggestions = isSkipSuggestions,
                    RoomMode = roomMode
                };

                await SendResponseToWebViewAsync(response);
            }

            // Reached only after a response was posted in either branch.
            _onModeChanged?.Invoke(roomMode);
        }

        public async Task SendRoomModeAsync(string roomMode)
        {
            // Waits for the page; "manual" sets IsSkipSuggestions, and every other mode clears it.
            await _webReadyTcs.Task;
            var response = new SkipSuggestionsResponse
            {
                Type = "skip_suggestions",
                IsSkipSuggestions = roomMode == "manual",
                RoomMode = roomMode
            };
            await SendResponseToWebViewAsync(response);
        }

        public async Task OnTableChanged(string tablename = null)
        {
            if (string.IsNullOrEmpty(tablename))
            {
                return;
            }
            // Only the bare file name is kept, so "a/b.mivenor" becomes "b".
            string cleanTableName = Path.GetFileNameWithoutExtension(tablename);
            // While the page is not ready or the panel is hidden, only the latest name is kept;
            // OnNovaVisibilityChanged or the NavigationCompleted handler flushes it later.
            if (!_webReadyTcs.Task.IsCompleted || !_isNovaVisible)
            {
                _pendingTableName = cleanTableName;
                return;
            }
            await SendTableActiveAsync(cleanTableName);
        }

        private async Task SendTableActiveAsync(string cleanTableName)
        {
            // The check and update of the last name happen under the lock, while the post happens
            // after release, so it does not hold the shared lock.
            await _semaphore.WaitAsync();
            try
            {
                // Repeating the table name that was sent last posts nothing.
                if (cleanTableName == _lastSentTableName) return;
                _lastSentTableName = cleanTableName;
            }
            finally { _semaphore.Release(); }

            var response = new TableActive
            {
                Type = "table_active",
                TableName = cleanTableName
            };
            await SendResponseToWebViewAsync(response);
        }

        /// <summary>
        /// Set only by OnNovaVisibilityChanged; starts false, so table names queue until the host
        /// reports that the panel is visible.
        /// </summary>
        private bool _isNovaVisible = false;

        public async Task OnNovaVisibilityChanged(bool isVisible)
        {
            _isNovaVisible = isVisible;
            // A queued name is flushed only when the panel becomes visible and the page has
            // already loaded; otherwise the NavigationCompleted handler flushes it later.
            if (isVisible
                && _webReadyTcs.Task.IsCompleted
                && !string.IsNullOrEmpty(_pendingTableName))
            {
                var pending = _pendingTableName;
                _pendingTableName = null;
                await SendTableActiveAsync(pending);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The header panel is docked on top and holds the title label, whose right-docked child
        /// panel carries the popup and close buttons; the web view fills the rest. The header is
        /// added after the web view so it is docked first, and the Fill view takes the space below
        /// it. The Load handler is wired at the end.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MIVENORNovaTemplate));
            lblTitleNova = new Label();
            panel2 = new Panel();
            btnShowPopup = new PictureBox();
            btnCloseChat = new PictureBox();
            panel1 = new Panel();
            webView = new WebView2();
            panelHeaderNova = new Panel();
            NovaButtons = new FlowLayoutPanel();
            btnRefeshChat = new PictureBox();
            btnNewChat = new PictureBox();
            lblTitleNova.SuspendLayout();
            panel2.SuspendLayout();
            ((ISupportInitialize)btnShowPopup).BeginInit();
            ((ISupportInitialize)btnCloseChat).BeginInit();
            panel1.SuspendLayout();
            ((ISupportInitialize)webView).BeginInit();
            panelHeaderNova.SuspendLayout();
            NovaButtons.SuspendLayout();
            ((ISupportInitialize)btnRefeshChat).BeginInit();
            ((ISupportInitialize)btnNewChat).BeginInit();
            SuspendLayout();
            // 
            // lblTitleNova
            // 
            lblTitleNova.Controls.Add(panel2);
            lblTitleNova.Cursor = Cursors.Hand;
            lblTitleNova.Dock = DockStyle.Fill;
            lblTitleNova.ForeColor = Color.White;
            lblTitleNova.ImeMode = ImeMode.NoControl;
            lblTitleNova.Location = new Point(0, 0);
            lblTitleNova.Margin = new Padding(2, 0, 2, 0);
            lblTitleNova.Name = "lblTitleNova";
            lblTitleNova.Size = new Size(638, 30);
            lblTitleNova.TabIndex = 0;
            lblTitleNova.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panel2
            // 
            panel2.Controls.Add(btnShowPopup);
            panel2.Controls.Add(btnCloseChat);
            panel2.Dock = DockStyle.Right;
            panel2.Location = new Point(573, 0);
            panel2.Name = "panel2";
            panel2.Padding = new Padding(0, 0, 8, 0);
            panel2.Size = new Size(65, 30);
            panel2.TabIndex = 0;
            // 
            // btnShowPopup
            // 
            btnShowPopup.Cursor = Cursors.Hand;
            btnShowPopup.Dock = DockStyle.Left;
            btnShowPopup.Image = (Image)resources.GetObject("btnShowPopup.Image");
            btnShowPopup.ImeMode = ImeMode.NoControl;
            btnShowPopup.Location = new Point(0, 0);
            btnShowPopup.Margin = new Padding(2);
            btnShowPopup.Name = "btnShowPopup";
            btnShowPopup.Size = new Size(28, 30);
            btnShowPopup.SizeMode = PictureBoxSizeMode.CenterImage;
            btnShowPopup.TabIndex = 9;
            btnShowPopup.TabStop = false;
            btnShowPopup.Click += btnShowPopup_Click;
            // 
            // btnCloseChat
            // 
            btnCloseChat.Cursor = Cursors.Hand;
            btnCloseChat.Dock = DockStyle.Right;
            btnCloseChat.Image = (Image)resources.GetObject("btnCloseChat.Image");
            btnCloseChat.ImeMode = ImeMode.NoControl;
            btnCloseChat.Location = new Point(39, 0);
            btnCloseChat.Margin = new Padding(2);
            btnCloseChat.Name = "btnCloseChat";
            btnCloseChat.Size = new Size(18, 30);
            btnCloseChat.SizeMode = PictureBoxSizeMode.CenterImage;
            btnCloseChat.TabIndex = 7;
            btnCloseChat.TabStop = false;
            btnCloseChat.Click += btnCloseChat_Click;
            // 
            // panel1
            // 
            panel1.Controls.Add(webView);
            panel1.Controls.Add(panelHeaderNova);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(638, 619);
            panel1.TabIndex = 1;
            // 
            // webView
            // 
            webView.AllowExternalDrop = true;
            webView.CreationProperties = null;
            webView.DefaultBackgroundColor = Color.White;
            webView.Dock = DockStyle.Fill;
            webView.Location = new Point(0, 30);
            webView.Name = "webView";
            webView.Size = new Size(638, 589);
            webView.TabIndex = 4;
            webView.ZoomFactor = 1D;
            // 
            // panelHeaderNova
            // 
            panelHeaderNova.BackColor = Color.FromArgb(76, 92, 129);
            panelHeaderNova.Controls.Add(NovaButtons);
            panelHeaderNova.Controls.Add(lblTitleNova);
            panelHeaderNova.Dock = DockStyle.Top;
            panelHeaderNova.Location = new Point(0, 0);
            panelHeaderNova.Margin = new Padding(2);
            panelHeaderNova.Name = "panelHeaderNova";
            panelHeaderNova.Size = new Size(638, 30);
            panelHeaderNova.TabIndex = 5;
            // 
            // NovaButtons
            // 
            NovaButtons.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            NovaButtons.Controls.Add(btnRefeshChat);
            NovaButtons.Controls.Add(btnNewChat);
            NovaButtons.FlowDirection = FlowDirection.RightToLeft;
            NovaButtons.Location = new Point(1960, 0);
            NovaButtons.Margin = new Padding(2);
            NovaButtons.Name = "NovaButtons";
            NovaButtons.Size = new Size(84, 6);
            NovaButtons.TabIndex = 1;
            // 
            // btnRefeshChat
            // 
            btnRefeshChat.Location = new Point(-19, 3);
            btnRefeshChat.Name = "btnRefeshChat";
            btnRefeshChat.Size = new Size(100, 50);
            btnRefeshChat.TabIndex = 0;
            btnRefeshChat.TabStop = false;
            // 
            // btnNewChat
            // 
            btnNewChat.Cursor = Cursors.Hand;
            btnNewChat.Image = (Image)resources.GetObject("btnNewChat.Image");
            btnNewChat.ImeMode = ImeMode.NoControl;
            btnNewChat.Location = new Point(66, 58);
            btnNewChat.Margin = new Padding(2);
            btnNewChat.Name = "btnNewChat";
            btnNewChat.Size = new Size(16, 16);
            btnNewChat.SizeMode = PictureBoxSizeMode.CenterImage;
            btnNewChat.TabIndex = 1;
            btnNewChat.TabStop = false;
            // 
            // MIVENORNovaTemplate
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(panel1);
            Name = "MIVENORNovaTemplate";
            Size = new Size(638, 619);
            Load += MIVENORNovaTemplate_Load;
            lblTitleNova.ResumeLayout(false);
            panel2.ResumeLayout(false);
            ((ISupportInitialize)btnShowPopup).EndInit();
            ((ISupportInitialize)btnCloseChat).EndInit();
            panel1.ResumeLayout(false);
            ((ISupportInitialize)webView).EndInit();
            panelHeaderNova.ResumeLayout(false);
            NovaButtons.ResumeLayout(false);
            ((ISupportInitialize)btnRefeshChat).EndInit();
            ((ISupportInitialize)btnNewChat).EndInit();
            ResumeLayout(false);
        }
    }
}

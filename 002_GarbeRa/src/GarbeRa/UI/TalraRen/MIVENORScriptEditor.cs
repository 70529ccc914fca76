/*
 * Hosts a script editor page inside WebView2 and connects it to the script, document and event-bus
 * services. On load it starts WebView2 and opens index-ja.html when the app language is "ja",
 * otherwise index.html. On DOMContentLoaded it pushes the file text into the page through
 * showEditor. After that the page sends "||||"-separated web messages, which
 * WebView_WebMessageReceived dispatches, and the host drives the page with ExecuteScriptAsync
 * calls. Runs save the script, stop at the next breakpoint and report per-line progress through
 * CallbackExecute. The flags _loading, _loadingStop, _loadingDocument, _isMaintainingMatch and
 * IsCloseByLastCommand coordinate these async handlers.
 */
using DocumentFormat.OpenXml;
using Microsoft.Web.WebView2.Core;
using Microsoft.Win32;
using Models;
using CsvHelper;
using CsvHelper.Configuration;
using GarbeRa.Services.Impl;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Text.RegularExpressions;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Forms;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen.CustomControl;
using GarbeRa.UI.Utils;
using static GarbeRa.UI.Utils.FunctionUtils;
using GarbeRa.Services.Core;
using Forms.MIVENORFunctionsForm;
using TalraRen.CustomControl;
using MIVENORMaintainForm = TalraRen.CustomControl.MIVENORMaintainForm;

namespace GarbeRa.UI.TalraRen
{
    public class MIVENORScriptEditor : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer? components;
        private Microsoft.Web.WebView2.WinForms.WebView2 webView;
        /// <summary>The editor's web view, as the tab control reads it.</summary>
        internal Microsoft.Web.WebView2.WinForms.WebView2 _webView2 => webView;
        /// <summary>
        /// File the editor loads from and saves to; when null, the page is filled from the Content
        /// property instead.
        /// </summary>
        private string? _scriptPath;
        /// <summary>
        /// Set by GetStartEndScript to the first breakpoint after the run's start line, or null
        /// when there is none.
        /// </summary>
        private System.Nullable<int> _currentBreakpoint;
        /// <summary>
        /// Last progress result from CallbackExecute, kept so a failed report on the same line can
        /// reuse its parsed data.
        /// </summary>
        private CallbackExecuteRes _executeRes;
        /// <summary>
        /// True while an execute or step_execute run is in progress; it gates stop confirmations,
        /// SaveScript and MaintainMatch.
        /// </summary>
        private bool _loading; 
        /// <summary>
        /// True while StopScript runs, so the run handlers' finally blocks leave the page's loading
        /// overlay for StopScript to clear.
        /// </summary>
        private bool _loadingStop;
        /// <summary>
        /// Answer from the most recent SaveScript call, which is also its return value.
        /// </summary>
        private DialogResult _result;
        /// <summary>
        /// Guards previewDocument against a second preview starting while one is open.
        /// </summary>
        private bool _loadingDocument;
        /// <summary>
        /// Guards MaintainMatch against re-entry; HideMaintainMatchLoading clears it.
        /// </summary>
        private bool _isMaintainingMatch;
        public event MIVENOROnBtnSubmitSuccessEventHandler OnExecuteSuccess;
        public delegate void MIVENOROnBtnSubmitSuccessEventHandler(object sender, EventArgs e);
        // Ép Cursor luôn visible sau các dialog ContextHiddenCursor / modal trên Windows.
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern int ShowCursor(bool bShow);
        /// <summary>
        /// Raises the Windows cursor display counter until the cursor shows, then brings it back
        /// down to zero if it overshot.
        /// </summary>
        private static void EnsureCursorVisible()
        {
            int cnt;
            try
            {
                // ShowCursor returns the new counter, and the cursor is drawn only while that
                // counter is zero or more.
                cnt = ShowCursor(true);
            }
            catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
            {
                // No user32 (Mono on Linux): the cursor has no display counter to raise.
                return;
            }
            // Up to ten more raises. Starting at -3, the first call gives -2, then the loop gives
            // -1 and 0 and stops.
            for (int i = 0; i < 10 && cnt < 0; i++) cnt = ShowCursor(true);
            // If the counter was already 0, the first call leaves it at 1, and this call lowers it
            // back to 0 so later hides still work.
            if (cnt > 0) ShowCursor(false);
        }
        /// <summary>
        /// Initial script text, used by CoreWebView2_DOMContentLoaded only when no file path was
        /// given.
        /// </summary>
        public string Content { get; set; }
        /// <summary>
        /// Set by CallbackExecute before it asks the page to save after the last command. The
        /// resulting "save" message then writes without a dialog and clears the flag.
        /// </summary>
        public bool IsCloseByLastCommand { get; set; }
        public event Action? OnWebViewReady;
        /// <summary>
        /// Read-only view of the current file path, which ChangeFilePath can change after
        /// construction.
        /// </summary>
        public string? PathScript => _scriptPath;
        private readonly IScriptService? _scriptService = ServiceProvider.GetService<IScriptService>();
        private readonly IDocumentService? _documentService = ServiceProvider.GetService<IDocumentService>();
        private readonly IEventBusService? _eventBusService = ServiceProvider.GetService<IEventBusService>();
        private List<int> _breakpoints = new();
        private string _tabpageName = string.Empty;
        private string _script = string.Empty;
        /// <summary>
        /// Step-run state: -1 in StepCommandNextLine means no step is pending, so a step run
        /// without an explicit line starts from 0.
        /// </summary>
        private StepCommandModel _stepCommandModel = new()
        {
            IsStepCommand = true,
            StepCommandNextLine = -1,
            StepCommandStartLine = -1
        };

        public MIVENORScriptEditor(string path)
        {
            _scriptPath = path;
            InitializeComponent();
        }

        public MIVENORScriptEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Changes only the path used for later loads and saves; the text already shown in the page
        /// stays as it is.
        /// </summary>
        public void ChangeFilePath(string value)
        {
            _scriptPath = value;
        }

        /// <summary>
        /// Fire-and-forget toggle of the page's loading overlay; it does nothing before WebView2
        /// has started.
        /// </summary>
        public async void ShowLoadingScriptEditor(bool value)
        {
            if (webView.CoreWebView2 == null) return;
            var script = value ? "loading(true)" : "loading(false)";
            await webView.CoreWebView2.ExecuteScriptAsync(script);
        }

        /// <summary>
        /// Navigate to a specific line number in the script editor and optionally highlight text
        /// </summary>
        public async Task NavigateToLine(int lineNumber, string? textToSearch = null)
        {
            if (webView.CoreWebView2 == null) return;
            // Lines are 1-based, so zero or negative requests go to the first line.
            if (lineNumber < 1) lineNumber = 1;

            // Wait until editor has been initialized by showEditor.
            while (true)
            {
                // restoreCursor and window.editor exist only after showEditor has run. The loop
                // polls every 50 ms and returns only once the page reports both.
                var ready = await webView.CoreWebView2.ExecuteScriptAsync("typeof restoreCursor === 'function' && window.editor != null");
                if (ready == "true") break;
                await Task.Delay(50);
            }

            await webView.CoreWebView2.ExecuteScriptAsync($"restoreCursor({lineNumber}, 1);");

            // After navigating to the line, open Find widget with the text if provided.
            if (!string.IsNullOrWhiteSpace(textToSearch))
            {
                // Serializing to JSON yields a quoted, escaped JavaScript string literal, so
                // quotes or backslashes in the search text cannot break the call.
                var escapedText = System.Text.Json.JsonSerializer.Serialize(textToSearch);
                await webView.CoreWebView2.ExecuteScriptAsync($"openFindWithText({escapedText});");
            }
        }

        public async Task HighlightText(string text, bool shouldScroll = false)
        {
            if (webView.CoreWebView2 == null) return;
            // bool.ToString gives "True"/"False", which is lower-cased here to a valid JavaScript
            // literal.
            await webView.CoreWebView2.ExecuteScriptAsync($"highlightText({JsonSerializer.Serialize(text)}, {shouldScroll.ToString().ToLower()});");
        }

        private async void MIVENORScriptEditor_Load(object sender, EventArgs e)
        {
            try
            {
                // Registers this instance for ShowErrorInScript through the event bus, so errors
                // raised elsewhere can mark this editor.
                EventBusService.Instance.Register(this, nameof(ShowErrorInScript));
                webView.CoreWebView2InitializationCompleted += WebView_CoreWebView2InitializationCompleted;
                // The option string is passed to the browser process as a command-line argument
                // for this editor's environment.
                var options = new CoreWebView2EnvironmentOptions("--disable-web-security");
                var cwv2Environment = await CoreWebView2Environment.CreateAsync(null, null, options);
                // The environment must be created before EnsureCoreWebView2Async. After this
                // await, CoreWebView2 is non-null and the settings below can be applied.
                await webView.EnsureCoreWebView2Async(cwv2Environment);
                // Receives browser console log entries; they arrive only after the Log.enable call
                // below.
                webView.CoreWebView2.GetDevToolsProtocolEventReceiver("Log.entryAdded").DevToolsProtocolEventReceived +=
                    MIVENORScriptEditor_DevToolsProtocolEventReceived;
                // Turning off browser accelerator keys and the default context menu leaves
                // keyboard shortcuts and right-click to the editor page.
                webView.CoreWebView2.Settings.AreBrowserAcceleratorKeysEnabled = false;
                webView.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
                await webView.CoreWebView2.CallDevToolsProtocolMethodAsync("Log.enable", "{}");
                if (AppSettingUtils.Language == "ja")
                {
                    webView.Source = new Uri(Path.Combine(Application.StartupPath,
                        @"TalraRen\ScriptEditor\html\index-ja.html"));
                }
                else
                {
                    webView.Source = new Uri(Path.Combine(Application.StartupPath,
                        @"TalraRen\ScriptEditor\html\index.html"));
                }

                // Handlers are attached after Source is set, but navigation completes
                // asynchronously, so the first DOMContentLoaded still reaches them.
                webView.CoreWebView2.DOMContentLoaded += CoreWebView2_DOMContentLoaded;
                webView.WebMessageReceived += WebView_WebMessageReceived;
                // Fires OnWebViewReady on every DOMContentLoaded, including after any reload of
                // the page.
                webView.CoreWebView2.DOMContentLoaded += async (_, __) =>
                {
                    OnWebViewReady?.Invoke();
                };
            }
            catch
            {
                // No WebView2 runtime (under Mono): the renderer that did not start is hidden, as it throws when painted.
                webView.Visible = false;
            }
        }

        /// <summary>
        /// Writes each open editor's live page text to its own file, skipping tabs that are not
        /// editors or whose WebView2 never started.
        /// </summary>
        public static async Task SaveAllTabs(List<TabItem> tabs)
        {
            foreach (var tab in tabs)
            {
                // An editor whose web view never started (no WebView2 runtime) holds no edits.
                if (tab.Content is not MIVENORScriptEditor editor || editor.webView.CoreWebView2 == null)
                {
                    continue;
                }

                var content = await editor.GetCurrentContent();
                content = Regex.Replace(content, @"　(?=([^""]*""[^""]*"")*[^""]*$)", " ");
                // Same quote-aware rule, replacing a full-width low line with an ASCII underscore.
                content = Regex.Replace(content, @"＿(?=([^""]*""[^""]*"")*[^""]*$)", "_");
                await editor._scriptService.SaveScriptContent(editor._scriptPath, content);
            }
        }

        /// <summary>
        /// Get script content from webview
        /// </summary>
        /// <returns>Current content of webview</returns>
        public async Task<string> GetCurrentContent()
        {
            // ExecuteScriptAsync returns the JavaScript result JSON-encoded, so a string comes
            // back wrapped in quotes with escapes. This call assumes WebView2 has started.
            var content = await webView.CoreWebView2.ExecuteScriptAsync($"getCurrentEditorContent()");
            // Undoes backslash escapes, so a returned `"a\nb"` becomes a real newline between a
            // and b.
            content = Regex.Unescape(content);
            // Strips the surrounding quotes only when both are present and the text is at least
            // two characters long.
            if (content.Length >= 2 && content[0] == '"' && content[content.Length - 1] == '"')
            {
                content = content.Substring(1, content.Length - 1 - 1);
            }
            return content;
        }

        public async Task ReloadContentScriptFile()
        {
            if (webView.CoreWebView2 == null) return;
            try
            {
                var content = await _scriptService!.GetScriptContent(_scriptPath);
                // The text goes inside a JavaScript template literal. Backslashes are doubled,
                // "${" is escaped so it is not interpolated, and backticks become "~~~~" so they
                // cannot close the literal early.
                var scriptContent = "showEditor(`" + content.Replace("\\", "\\\\").Replace("`", "~~~~").Replace("${", "\\${");
                var obj = scriptContent + "`)";
                await webView.CoreWebView2.ExecuteScriptAsync(obj);
            }
            catch (ServiceException se)
            {
                MessageUtil.ShowErrorMessage(se.GetMessage());
            }
        }

        /// <summary>
        /// Save content script to file
        /// </summary>
        /// <returns></returns>
        public async Task SaveScriptFile()
        {
            if (webView.CoreWebView2 == null) return;
            try
            {
                var content = await GetCurrentContent();
                // Same quote-aware full-width to ASCII normalisation that every save path applies
                // before writing.
                content = Regex.Replace(content, @"　(?=([^""]*""[^""]*"")*[^""]*$)", " ");
                content = Regex.Replace(content, @"＿(?=([^""]*""[^""]*"")*[^""]*$)", "_");
                await _scriptService!.SaveScriptContent(_scriptPath, content);
            }
            catch (ServiceException se)
            {
                MessageUtil.ShowErrorMessage(se.GetMessage());
            }
        }

        /// <summary>
        /// Save script to file
        /// </summary>
        public async Task<DialogResult> SaveScript(string tabName, bool isRequireConfirm = true)
        {
            _tabpageName = tabName;
            // A running script is stopped before saving, unless a stop is already under way.
            if (_loading)
            {
                if (!_loadingStop)
                {
                    await StopScript();
                    this.ParentForm.HideLoading();
                }
            }
            // Yields once so the stop and loading updates above can be processed before the page
            // is queried.
            await Task.Yield();
            if (webView == null) return DialogResult.No;
            if (webView.CoreWebView2 == null) return DialogResult.No;
            // The page answers with "changed||||script" as a JSON string. For `"true||||X"` the
            // unescaped, unquoted text is `true||||X`, and the first field is the change flag.
            var result1 = await webView.CoreWebView2.ExecuteScriptAsync("doSaveByCloseTab()");
            var scriptChange= Regex.Unescape(result1).Substring(1, Regex.Unescape(result1).Length - 2).Split("||||")
                [0];
            // Only unsaved changes prompt. An unchanged editor counts as Yes, meaning closing can
            // go ahead.
            if (scriptChange == "true")
            {
                var formMessage = new ConfirmAddConditionsForm
                {
                    Message = string.Format(Languages.ResourceManager.GetString("Common.SaveFileScript"), _tabpageName)
                };
                DialogResult resultMessage;
                // Callers that pass isRequireConfirm false, such as bulk saves, get Yes without a
                // dialog.
                if (!isRequireConfirm)
                {
                    resultMessage = DialogResult.Yes;
                }
                else
                {
                    // The confirmation is modal, so the cursor is made visible first.
                    EnsureCursorVisible();
                    resultMessage = formMessage.ShowDialog();
                }
                if (resultMessage == DialogResult.Yes)
                {
                    // The script is everything after the first separator, so any "||||" inside
                    // the script text is kept.
                    var unescapedResult = Regex.Unescape(result1).Substring(1, Regex.Unescape(result1).Length - 2);
                    // IndexOf finds the first separator, and the +4 skips its four characters.
                    var script= unescapedResult.Substring(unescapedResult.IndexOf("||||") + 4);
                    script = Regex.Replace(script, @"　(?=([^""]*""[^""]*"")*[^""]*$)", " ");
                    script = Regex.Replace(script, @"＿(?=([^""]*""[^""]*"")*[^""]*$)", "_");
                    // The file is saved before the answer is recorded, so a save failure
                    // propagates to the caller before _result becomes Yes.
                    await _scriptService!.SaveScriptContent(_scriptPath, script);
                    _result = DialogResult.Yes;
                    // Save script and close app
                    if (Program.closeAppOnSave)
                    {
                        (this.FindForm() as MainForm).Hide();
                        // When the app is set to close on save, the close is logged and the user
                        // log is sent before the process exits.
                        var handleLogService = ServiceProvider.GetService<IHandleLogService>();
                        AppSettingUtils.AppEndTime = DateTime.UtcNow.ToFileTimeUtc().ToString();
                        handleLogService?.WriteUserLogFile(LogActionType.CLOSE_APP.ToString(), new LogCommandModel(), "");
                        await handleLogService.SendUserLog(LogFolder.LogProject.ToString());
                        System.Windows.Forms.Application.Exit();
                    }
                }
                else if(resultMessage == DialogResult.No)
                {
                    _result = DialogResult.No;
                }
                else if(resultMessage == DialogResult.Cancel)
                {
                    _result = DialogResult.Cancel;
                }
                else
                {
                    _result = DialogResult.Cancel;
                }
            }
            else
            {
                _result = DialogResult.Yes;
            }

            return _result;
        }

        /// <summary>
        /// Show breakpoints and message when error when run script
        /// </summary>
        /// <param name="scriptErrorModel">Error position and message</param>
        public async Task ShowErrorInScript(ScriptErrorModel scriptErrorModel)
        {
            // Does nothing without an error model or before WebView2 has started.
            if (scriptErrorModel == null) return;
            if (webView.CoreWebView2 == null) return;
            // The whole model is passed as JSON to the page's showErrorBreakpoint, which marks the
            // failing position.
            var obj = "showErrorBreakpoint(" + JsonSerializer.Serialize(scriptErrorModel) + ")";
            await webView.CoreWebView2.ExecuteScriptAsync(obj);
        }
        
        private async void WebView_WebMessageReceived(object? sender, CoreWebView2WebMessageReceivedEventArgs e)
        {
            // Every page message is "command||||arg1||||arg2…"; field 0 selects the branch below,
            // and unknown commands are ignored.
            var data = e.TryGetWebMessageAsString().Split("||||");

            // The page asks for this when its own UI has hidden the cursor.
            if (data[0].Equals("showCursor"))
            {
                EnsureCursorVisible();
            }
            else if (data[0].Equals("save"))
            {
                try
                {
                    // Expected fields are command, content, status and cursor JSON. Script text
                    // that itself contains "||||" produces extra fields and is rejected with this
                    // error.
                    if (data.Length > 4)
                    {
                        throw new ServiceException(new MIVENORResError()
                        {
                            Detail = "020020-466"
                        });
                    }
                    // bool.Parse accepts only "true" or "false" in any letter case; anything else
                    // throws a FormatException, which the ServiceException handler below does not
                    // catch.
                    var status = bool.Parse(data[2]);
                    if (status)
                    {
                        var content = data[1];
                        // Interactive saves ask first. A save triggered by CallbackExecute after
                        // the last command skips straight to the silent write below.
                        if (!IsCloseByLastCommand)
                        {
                            var formMessage = new ConfirmAddConditionsForm()
                            {
                                Message = string.Format(Languages.ResourceManager.GetString("Common.SaveFileScript"),
                                    _tabpageName),
                            };
                            using (formMessage)
                            {
                                EnsureCursorVisible();
                                var resultMessage = formMessage.ShowDialog();
                                if (resultMessage == DialogResult.Yes)
                                {
                                    content = Regex.Replace(content, @"　(?=([^""]*""[^""]*"")*[^""]*$)", " ");
                                    content = Regex.Replace(content, @"＿(?=([^""]*""[^""]*"")*[^""]*$)", "_");
                                    await _scriptService!.SaveScriptContent(_scriptPath, content);
                                    // After saving, the file is read back and re-rendered, so the
                                    // page shows exactly what was stored; the cursor and
                                    // breakpoints are then restored.
                                    content = await _scriptService!.GetScriptContent(_scriptPath);
                                    var scriptContent = "showEditor(`" + content.Replace("\\", "\\\\").Replace("`", "~~~~").Replace("${", "\\${");
                                    var obj = scriptContent + "`)";
                                    await webView.CoreWebView2.ExecuteScriptAsync(obj);
                                    CursorPosition cursorPosition;
                                    try
                                    {
                                        // data[3] may be missing or malformed, and either case
                                        // falls back to a default CursorPosition.
                                        cursorPosition =
                                            System.Text.Json.JsonSerializer.Deserialize<CursorPosition>(
                                                data[3]) ?? new CursorPosition();
                                    }
                                    catch
                                    {
                                        cursorPosition = new CursorPosition();
                                    }
                                    await webView.CoreWebView2.ExecuteScriptAsync(
                                        $"restoreCursor({cursorPosition.LineNumber}, {cursorPosition.Column});");
                                    await ShowBreakpoints();
                                }
                                else if (resultMessage == DialogResult.No)
                                {
                                    return;
                                }
                                else if (resultMessage == DialogResult.Cancel)
                                {
                                    return;
                                }

                                // No, Cancel and any other answer leave the file unsaved, and no
                                // branch reaches the silent write below.
                                return;
                            }
                        }
                        content = Regex.Replace(content, @"　(?=([^""]*""[^""]*"")*[^""]*$)", " ");
                        content = Regex.Replace(content, @"＿(?=([^""]*""[^""]*"")*[^""]*$)", "_");
                        await _scriptService!.SaveScriptContent(_scriptPath, content);
                        // Clears the flag so the next save from the page asks for confirmation
                        // again.
                        IsCloseByLastCommand = false;
                    }
                }
                catch (ServiceException se)
                {
                    // These two error codes are dropped without a message; validation errors use
                    // their own form, and everything else shows a plain message box.
                    if (se.ErrorCode != "020020-045" && se.ErrorCode != "999999999999")
                    {
                        if (se.IsForValidate())
                        {
                            se.ShowFormValidate();
                        }
                        else
                        {
                            MessageUtil.ShowErrorMessage(se.GetMessage());
                        }
                    }
                }
            }
            else if (data[0].Equals("execute"))
            {
                // Expected fields are command, script, start line and an optional end line.
                var mainForm = this.FindForm() as MainForm;
                try
                {
                    _loading = true;
                    // Passing false tells the main form a script is now running; the finally block
                    // passes true again.
                    mainForm.HandleScriptIsRunning(false);
                    await webView.CoreWebView2.ExecuteScriptAsync("loading(true)");
                    data[1] = Regex.Replace(data[1], @"　(?=([^""]*""[^""]*"")*[^""]*$)", " ");
                    data[1] = Regex.Replace(data[1], @"＿(?=([^""]*""[^""]*"")*[^""]*$)", "_");
                    // The current text is saved before the field count is checked, so even a
                    // rejected message still writes the file.
                    await _scriptService!.SaveScriptContent(_scriptPath, data[1]);
                    if (data.Length != 3 && data.Length != 4)
                    {
                        throw new ServiceException(new MIVENORResError()
                        {
                            Detail = "020020-466"
                        });
                    }

                    // The tab control is found among the grandparent's controls, and saving every
                    // tab gives the run the current text of all open scripts.
                    var tabcontroller = this.Parent.Parent.Controls.OfType<MIVENORTabControlV2>().FirstOrDefault();
                    if (tabcontroller != null)
                    {
                        await SaveAllTabs(tabcontroller.ListTab);
                    }
                    // The optional fourth field is an upper line limit; it is combined with
                    // breakpoints in GetStartEndScript.
                    int? day = data.ElementAtOrDefault(3) == null ? null : int.Parse(data.ElementAtOrDefault(3)!);
                    var FileRunParent = day;
                    var fileParent = GetStartEndScript(int.Parse(data[2]), FileRunParent);
                    var scriptName = Path.GetFileNameWithoutExtension(_scriptPath);
                    await _scriptService.ExecuteScript(new ExecuteScriptReqModel()
                    {
                        Command = data[1],
                        ProjectPath = AppSettingUtils.LastProjectPath,
                        IsScript = true,
                        ScriptName = scriptName
                    }, CallbackExecute, fileParent.Start, true, fileParent.End, false,
                                                    false, Parent?.Text?.Trim() ?? "", true);

                    // After a run that may have stopped at a breakpoint, the tab hosting this
                    // editor is selected again, matched by its page text.
                    if (_breakpoints.Count != 0 && this.Parent?.Parent is TabControl tabControl)
                    {
                        TabPage parentTabPage = this.Parent as TabPage;
                        if (parentTabPage != null)
                        {
                            foreach (TabPage tabPage in tabControl.TabPages)
                            {
                                if (!string.IsNullOrEmpty(tabPage.Text) && tabPage.Text == parentTabPage.Text)
                                {
                                    tabControl.SelectedTab = parentTabPage;
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (ServiceException se)
                {
                    if (se.ErrorCode != "020020-045" && se.ErrorCode != "999999999999")
                    {
                        if (se.IsForValidate())
                        {
                            se.ShowFormValidate();
                        }
                        else
                        {
                            MessageUtil.ShowErrorMessage(se.GetMessage());
                        }
                        // Besides the message, the error location is sent to this editor or to the
                        // tab of the script where it occurred.
                        openFileScriptShowErrorWhenRunDo(se);
                    }
                }
                finally
                {
                    // Always clears the run state. The page's overlay is hidden here unless
                    // StopScript is active, because StopScript hides it itself.
                    _loading = false;
                    AppSettingUtils.IsRunScript = false;
                    if (webView.CoreWebView2 != null)
                    {
                        if (!_loadingStop)
                        {
                            await webView.CoreWebView2.ExecuteScriptAsync("loading(false)");
                        }

                        await webView.ExecuteScriptAsync("stopExecute()");
                    }

                    // This assumes the control sits inside MainForm; FindForm returning another
                    // form would leave mainForm null.
                    mainForm.HandleScriptIsRunning(true);
                }
            }
            else if (data[0].Equals("step_execute"))
            {
                var mainForm = this.FindForm() as MainForm;
                try
                {
                    _loading = true;
                    mainForm.HandleScriptIsRunning(false);
                    await webView.CoreWebView2.ExecuteScriptAsync("loading(true)");
                    data[1] = Regex.Replace(data[1], @"　(?=([^""]*""[^""]*"")*[^""]*$)", " ");
                    data[1] = Regex.Replace(data[1], @"＿(?=([^""]*""[^""]*"")*[^""]*$)", "_");
                    await _scriptService!.SaveScriptContent(_scriptPath, data[1]);
                    // A step run takes the script and an optional current line, so two or three
                    // fields.
                    if (data.Length > 3 || data.Length < 2)
                    {
                        throw new ServiceException(new MIVENORResError()
                        {
                            Detail = "020020-466"
                        });
                    }
                    var start = 0;
                    if (data.Length == 3)
                    {
                        // An explicit line from the page wins; a non-numeric value leaves start at
                        // 0.
                        if (int.TryParse(data[2], out var outCurLine))
                        {
                            start = outCurLine;
                        }
                    }
                    else
                    {
                        // Otherwise the step resumes one before the stored next line:
                        // StepCommandNextLine 5 gives start 4. The -1 sentinel keeps 0.
                        if (_stepCommandModel.StepCommandNextLine != -1)
                        {
                            start = _stepCommandModel.StepCommandNextLine - 1;
                        }
                    }
                    var scriptName = Path.GetFileNameWithoutExtension(_scriptPath);
                    await _scriptService.ExecuteScript(new ExecuteScriptReqModel()
                    {
                        Command = data[1],
                        ProjectPath = AppSettingUtils.LastProjectPath,
                        IsScript = true,
                        ScriptName = scriptName
                    }, CallbackExecute, start, true, null, false, true, Parent?.Text?.Trim() ?? "", true);

                    if (this.Parent?.Parent is TabControl tabControl)
                    {
                        TabPage parentTabPage = this.Parent as TabPage;
                        if (parentTabPage != null)
                        {
                            foreach (TabPage tabPage in tabControl.TabPages)
                            {
                                if (!string.IsNullOrEmpty(tabPage.Text) && tabPage.Text == parentTabPage.Text)
                                {
                                    tabControl.SelectedTab = parentTabPage;
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (ServiceException se)
                {
                    if (se.ErrorCode != "020020-045" && se.ErrorCode != "999999999999")
                    {
                        if (se.IsForValidate())
                        {
                            se.ShowFormValidate();
                        }
                        else
                        {
                            MessageUtil.ShowErrorMessage(se.GetMessage());
                        }
                    }
                }
                finally
                {
                    _loading = false;
                    // Breakpoint markers are redrawn after each step, since the decorations may
                    // have replaced them.
                    await ShowBreakpoints();
                    if (webView.CoreWebView2 != null)
                    {
                        if (!_loadingStop)
                        {
                            await webView.CoreWebView2.ExecuteScriptAsync("loading(false)");
                        }

                        await webView.ExecuteScriptAsync("stopExecute()");
                    }

                    mainForm.HandleScriptIsRunning(true);
                }
            }
            else if (data[0].Equals("addBreakpoints"))
            {
                // Toggles a breakpoint on the given line number.
                AddBreakpoints(int.Parse(data[1]));
            }
            else if (data[0].Equals("updateBreakpoints"))
            {
                // The page sends its full breakpoint list as a JSON array, which replaces the
                // local list sorted ascending.
                _breakpoints = JsonSerializer.Deserialize<List<int>>(data[1])!.OrderBy(item => item).ToList();
            }
            else if (data[0].Equals("stopExecute"))
            {
                var hasUserConfirmed = DialogResult.None;
                // Confirmation is asked only while a run is active and no stop is in progress;
                // Invoke shows it on the UI thread.
                if (_loading)
                {
                    if (!_loadingStop)
                    {
                        Invoke(new Action(() =>
                        {
                            hasUserConfirmed =
                                MessageUtil.ShowConfirmMessage(Languages.ConfirmStopScript, "GARBERA");
                        }));
                    }
                }
                // In every other case, including declined, or no run to stop, the page is told to
                // undo its stop request.
                if (hasUserConfirmed == DialogResult.Yes)
                {
                    // Marks the cancellation as user-initiated on the shared cancellation token
                    // before stopping.
                    MIVENORCancellationToken.GetInstance().IsUserCancel = true;
                    await StopScript();
                }
                else
                {
                    await webView.CoreWebView2.ExecuteScriptAsync("stopCancel()");
                    return;
                }

            }
            else if (data[0].Equals("onClick"))
            {
                ServiceProvider.GetService<IEventBusService>().PostEvent(null, "OnClickEditorWebview");
            }
            else if (data[0].Equals("showDialogTable"))
            {
                List<TabItem> tableTabPages = FieldSelectFilterForm.GetTableTabPages();
                // Without any table tabs there is nothing to pick, so the dialog is not shown.
                if (tableTabPages.Count == 0) return;
                // Fields are command, text length, 1-based index, text and a fragment whose length
                // is used; index is made 0-based for ReplaceTextInFilter.
                var index = int.Parse(data[2]);
                var lengthText = int.Parse(data[1]);
                var dialogFilters = new FieldSelectFilterForm(tableTabPages);
                EnsureCursorVisible();
                if (dialogFilters.ShowDialog(this) == DialogResult.OK)
                {
                    // Selected field names are joined with single spaces before being spliced into
                    // the filter text.
                    var text = string.Join(" ", dialogFilters.SelectedFieldName);
                    ReplaceTextModel resultReplaceConnect = FunctionUtils.ReplaceTextInFilter(text, data[3], data[4].Length, index -1);
                    if (!string.IsNullOrEmpty(text))
                    {
                        // Arguments to replaceEditor are joined by " ||||| " inside one template
                        // literal; here backticks are escaped, not swapped for "~~~~".
                        var script = $"replaceEditor(`{resultReplaceConnect.Text.Replace("\\", "\\\\").Replace("`", "\\`").Replace("${", "\\${")} ||||| {lengthText} ||||| {resultReplaceConnect.IndexColumn + 1}`)";
                        await webView.CoreWebView2.ExecuteScriptAsync(script);
                    }
                }
            }
            else if (data[0].Equals("previewDocument"))
            {
                try
                {
                    // A second preview request is ignored while one is loading or open.
                    if (_loadingDocument)
                    {
                        return;
                    }

                    if (data.Length < 2)
                    {
                        return;
                    }
                    _loadingDocument = true;
                    if (this.Parent.Parent is TabControl tabControl)
                    {
                        foreach (TabPage tabPage in tabControl.TabPages)
                        {
                            // Every editor tab showing a file with the same name stem, this one
                            // included, is saved so the preview reads current text.
                            var controlEdit = tabPage.Controls[0];
                            if (controlEdit is MIVENORScriptEditor editor && Path.GetFileNameWithoutExtension(_scriptPath) == Path.GetFileNameWithoutExtension(editor._scriptPath))
                            {
                                var content = await editor.GetCurrentContent();
                                content = Regex.Replace(content, @"　(?=([^""]*""[^""]*"")*[^""]*$)", " ");
                                content = Regex.Replace(content, @"＿(?=([^""]*""[^""]*"")*[^""]*$)", "_");
                                await editor._scriptService!.SaveScriptContent(editor._scriptPath, content);
                            }
                        }
                    }
                    // data[1] is the preview index handed to the document service.
                    var index = int.Parse(data[1]);
                    var dataPreview = await _documentService.GetDataPreviewDocument(_scriptPath, index);
                    var formPreviewDocet = new PreviewDocumentForm()
                    {
                        _dataPreview = dataPreview
                    };
                    formPreviewDocet.ShowDialog();
                    // The guard is cleared only after the modal preview closes, or in the
                    // ServiceException handler.
                    _loadingDocument = false;
                }
                catch (ServiceException se)
                {
                    _loadingDocument = false;
                    MessageUtil.ShowErrorMessage(se.GetMessage());
                }
            }
            else if (data[0].Equals("maintainMatch"))
            {
                // The fields after the command are joined back with "||||", so script text
                // containing the separator reaches MaintainMatch unchanged.
                await MaintainMatch(string.Join("||||", data.Skip(1)));
            }
        }

        /// <summary>
        /// Rewrites match commands in the given script text and shows what changed; it is refused
        /// while a run or another maintenance is active.
        /// </summary>
        private async Task MaintainMatch(string script)
        {
            if (_loading || _isMaintainingMatch)
            {
                return;
            }
            if (MessageUtil.ShowConfirmMessage(Languages.MatchMaintenance_ScriptEditorConfirm, "GARBERA") != DialogResult.Yes)
            {
                return;
            }
            // Set before any await so a second maintainMatch message arriving meanwhile is
            // ignored.
            _isMaintainingMatch = true;
            MIVENORMaintainForm.MatchScriptResultForm? form = null;
            try
            {
                await webView.CoreWebView2.ExecuteScriptAsync("loading(true)");
                var res = new MigrateMatchScriptResModel();
                var language = AppSettingUtils.Language;
                // The migration runs off the UI thread and fills res with the counts and items it
                // reports.
                var converted = await Task.Run(() => MatchScriptMigrator.MigrateText(script, language, res));
                // The page text is replaced only when at least one command was converted; items
                // alone still produce the result form.
                if (res.Converted > 0)
                {
                    await webView.CoreWebView2.ExecuteScriptAsync(
                        $"applyMaintainMatch({JsonSerializer.Serialize(converted)})");
                }
                if (res.Items.Count > 0)
                {
                    // The summary line appears only when something was converted. With
                    // res.Converted 3, it is the result text formatted with 3.
                    var summary = res.Converted > 0
                        ? string.Format(Languages.MatchMaintenance_ScriptEditorResult, res.Converted)
                        : string.Empty;
                    form = new MIVENORMaintainForm.MatchScriptResultForm(summary, res.Items);
                }
            }
            catch (Exception ex)
            {
                // On failure the overlay and guard are cleared before the message, since the
                // dialog path is never reached.
                await HideMaintainMatchLoading();
                MessageUtil.ShowErrorMessage(ex.Message);
                return;
            }
            if (form == null)
            {
                await HideMaintainMatchLoading();
                MessageUtil.ShowInforMessage(Languages.MatchMaintenance_ScriptEditorNoChange);
                return;
            }
            using (form)
            {
                // The overlay stays until the result form is actually shown, then it and the guard
                // are cleared.
                form.Shown += async (_, __) => await HideMaintainMatchLoading();
                form.ShowDialog(this);
            }
        }

        private async Task HideMaintainMatchLoading()
        {
            _isMaintainingMatch = false;
            if (webView.CoreWebView2 != null)
            {
                await webView.CoreWebView2.ExecuteScriptAsync("loading(false)");
            }
        }

        /// <summary>
        /// Splices text into content at a 1-based selectionStart, replacing textSelected, and sends
        /// the result with the new caret position to replaceEditor.
        /// </summary>
        private async void ChangeTextScript(string text, int lineTextInScript, int selectionStart, string content,
            string textSelected)
        {
            int positionScript;
            // When the selection is the whole content, it is replaced outright and the caret goes
            // after the new text.
            if (textSelected.Length == content.Length)
            {
                content = text;
                positionScript = text.Length;
            }
            else if (textSelected.Length > 0)
            {
                // For content "abcdef", start 3 and selection "cd", str2 is "ef" and str1 is "ab".
                // Inserting "XY" gives "abXYef" with caret 5.
                var str2 = content.Substring(selectionStart + textSelected.Length - 1);
                var str1 = content.Substring(0, selectionStart - 1);
                positionScript = (str1 + text).Length + 1;
                content = str1 + text + str2;
            }
            else if (selectionStart < content.Length)
            {
                // With no selection, inserting "XY" into "abcdef" at 3 gives "abXYcdef", caret 5.
                var str2 = content.Substring(selectionStart - 1);
                var str1 = content.Substring(0, selectionStart - 1);
                positionScript = (str1 + text).Length + 1;
                content = str1 + text + str2;
            }
            else
            {
                // A start at or past the end appends, and the caret goes one past the new length.
                content += text;
                positionScript = content.Length + 1;
            }

            // An empty insertion sends nothing to the page.
            if (!string.IsNullOrEmpty(text))
            {
                var script =
                    $"replaceEditor(`{content.Replace("\\", "\\\\").Replace("`", "\\`").Replace("${", "\\${")} ||||| {lineTextInScript} ||||| {positionScript}`)";
                await webView.CoreWebView2.ExecuteScriptAsync(script);
            }
        }

        private async void CoreWebView2_DOMContentLoaded(object? sender, CoreWebView2DOMContentLoadedEventArgs e)
        {
            // Without a file path the editor shows the text given through Content.
            if (_scriptPath == null)
            {
                _script = Content;
            }
            else
            {
                try
                {
                    _script = await _scriptService!.GetScriptContent(_scriptPath);
                }
                catch (ServiceException se)
                {
                    MessageUtil.ShowErrorMessage(se.GetMessage());
                    // A file that cannot be read closes its tab through the event bus rather than
                    // leaving an empty editor open.
                    _eventBusService!.PostEvent(_scriptPath, "TriggerCloseTab");
                    return;
                }
                catch (InvalidDataException ex)
                {
                    MessageUtil.ShowErrorMessage(ex.Message);
                    _eventBusService!.PostEvent(_scriptPath, "TriggerCloseTab");
                    return;
                }
            }


            // Same template-literal escaping as ReloadContentScriptFile, with backticks sent as
            // "~~~~".
            var scriptContent = "showEditor(`" + _script.Replace("\\", "\\\\").Replace("`", "~~~~").Replace("${", "\\${");
            var obj = scriptContent + "`)";
            await webView.CoreWebView2.ExecuteScriptAsync(obj);
        }

        /// <summary>
        /// Writes each browser console entry, received after Log.enable, to standard output as
        /// JSON.
        /// </summary>
        private void MIVENORScriptEditor_DevToolsProtocolEventReceived(object? sender,
            CoreWebView2DevToolsProtocolEventReceivedEventArgs e)
        {
            if (e != null && e.ParameterObjectAsJson != null)
                Console.WriteLine("WebView2:" + e.ParameterObjectAsJson);
        }

        /// <summary>
        /// Progress callback from ExecuteScript. It re-enters itself on the UI thread when needed,
        /// then updates the line decorations.
        /// </summary>
        private async Task CallbackExecute(CallbackExecuteRes model)
        {
            if (InvokeRequired)
            {
                Invoke(new Action(async () =>
                {
                    await CallbackExecute(model);
                }));
            }
            else
            {
                // A failed report for the same line as the previous one keeps the previous
                // ExecScriptData and Parsed, so the decoration still has them.
                if (!model.Status && model.Line == _executeRes?.Line)
                {
                    model.ExecScriptData = _executeRes.ExecScriptData;
                    model.Parsed = _executeRes.Parsed;
                }

                _executeRes = model;

                // On the last command a normal run clears decorations and the pending step. A step
                // run marks where the next step starts and stores that line.
                if(model.IsLastCommand)
                {
                    if (!model.IsStepCommand)
                    {
                        _stepCommandModel.StepCommandNextLine = -1;
                        var script = "addDecorations(null)";
                        if (webView.CoreWebView2 != null)
                        {
                            await webView.CoreWebView2.ExecuteScriptAsync(script);
                        }
                    }
                    else
                    {
                        model.Line = model.StepCommandNextLine;
                        _stepCommandModel.StepCommandNextLine = model.StepCommandNextLine;
                        var script = "addDecorations(" + JsonSerializer.Serialize(model) + ")";
                        if (webView.CoreWebView2 != null)
                        {
                            await webView.CoreWebView2.ExecuteScriptAsync(script);
                        }
                    }

                    // The page's doSave answers with a "save" message. Setting
                    // IsCloseByLastCommand first makes that save skip the confirmation dialog.
                    var scriptSaveEditor = $"doSave()";
                    IsCloseByLastCommand = true;
                    if (webView.CoreWebView2 != null)
                    {
                        await webView.CoreWebView2.ExecuteScriptAsync(scriptSaveEditor);
                    }

                }
                else
                {
                    // Each intermediate report records the next step line and redraws decorations
                    // for the reported model.
                    _stepCommandModel.StepCommandNextLine = model.StepCommandNextLine;
                    var script = "addDecorations(" + JsonSerializer.Serialize(model) + ")";
                    if (webView.CoreWebView2 != null)
                    {
                        await webView.CoreWebView2.ExecuteScriptAsync(script);
                    }
                }
            }
        }

        /// <summary>
        /// Toggles the line: an existing breakpoint is removed, otherwise it is added. The list
        /// stays ascending and the page is redrawn.
        /// </summary>
        private async void AddBreakpoints(int line)
        {
            if (_breakpoints.Contains(line))
            {
                _breakpoints = _breakpoints.Where(item => item != line).ToList();
                _breakpoints = _breakpoints.OrderBy(item => item).ToList();
            }
            else
            {
                _breakpoints.Add(line);
                _breakpoints = _breakpoints.OrderBy(item => item).ToList();
            }

            await ShowBreakpoints();
        }

        private async Task ShowBreakpoints()
        {
            if (webView.CoreWebView2 == null) return;
            // The page receives the full sorted list as a JSON array.
            var obj = "showBreakpoints(" + JsonSerializer.Serialize(_breakpoints) + ")";
            await webView.CoreWebView2.ExecuteScriptAsync(obj);
        }

        /// <summary>
        /// get index start and index end in script
        /// </summary>
        private ModelDebug GetStartEndScript(int start = 0, int? end = null)
        {
            // With breakpoints [3, 8, 12] and start 5, the first later breakpoint is 8. End is 8,
            // or min(end, 8) when an end is given, so end 10 gives 8.
            if (_breakpoints.Count > 0)
            {
                var b = _breakpoints.FirstOrDefault(x => x > start); 
                // FirstOrDefault yields 0 when no breakpoint lies after start, and 0 is read as
                // none. End then falls back to the given end, or null.
                _currentBreakpoint = b == 0 ? null : b;
                return new ModelDebug()
                {
                    Start = start,
                    End = end == null ? _currentBreakpoint : Math.Min(end.Value, _currentBreakpoint ?? end.Value)
                };
            }

            return new ModelDebug()
            {
                Start = start,
                End = end
            };
        }

        /// <summary>
        /// Stops the running script through the stop service while _loadingStop tells the run
        /// handlers not to touch the overlay.
        /// </summary>
        private async Task StopScript()
        {
            var StopScriptService = ServiceProvider.GetService<IStopScriptService>();
            try
            {
                _loadingStop = true;
                AppSettingUtils.IsRunScript = false;
                this.ParentForm.ShowLoading(false);
                await webView.CoreWebView2.ExecuteScriptAsync("loading(true)");
                await StopScriptService.Stop();
                // After stopping, cached drive files and folders are cleared.
                ServiceProvider.GetService<ITGDDriveService>().ClearCacheFolderAndFile();
            }
            finally
            {
                // The finally resets flags and page state even if the stop fails: overlay hidden,
                // decorations cleared, chart forms asked to close.
                this.ParentForm.HideLoading();
                AppSettingUtils.IsRunScript = false;
                _loadingStop = false;
                await webView.CoreWebView2.ExecuteScriptAsync("loading(false)");
                await webView.CoreWebView2.ExecuteScriptAsync("addDecorations(null)");
                ServiceProvider.GetService<IEventBusService>().PostEvent(null, "HandleCloseChartForm");
            }
        }

        private void WebView_CoreWebView2InitializationCompleted(object? sender,
            CoreWebView2InitializationCompletedEventArgs e)
        {
            if (e.IsSuccess)
            {
                // Clipboard-read permission requests from the page are granted automatically;
                // other permission kinds keep WebView2's default handling.
                webView.CoreWebView2.PermissionRequested+= (s, args) =>
                {
                    if (args.PermissionKind ==
                        CoreWebView2PermissionKind.ClipboardRead)
                    {
                        args.State = CoreWebView2PermissionState.Allow;
                    }
                };
            }
        }
        
        /// <summary>
        /// Sends a run error either to this editor or, when it came from another script, to that
        /// script's tab through the event bus.
        /// </summary>
        private async void openFileScriptShowErrorWhenRunDo(ServiceException se)
        {
            var path = _scriptPath;
            var isShowError = false;
            var tabCurrent = Path.GetFileNameWithoutExtension(_scriptPath).Trim();
            // Scripts are compared by file name stem, trimmed and ignoring case. An error without
            // a file name is treated as this script's.
            var tabError = string.IsNullOrWhiteSpace(se.FileName) ? tabCurrent : Path.GetFileNameWithoutExtension(se.FileName).Trim();

            if (string.Equals(tabCurrent, tabError, StringComparison.OrdinalIgnoreCase))
            {
                isShowError = true;
            }
            else
            {
                // Other scripts are searched recursively under the "01_script" folder beside the
                // project path. The first file named "<stem>.scp" is used, and path is null if
                // none matches.
                string directory = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "01_script");
                const string extension = ".scp";
                string targetFileName = tabError + extension;

                path = Directory.GetFiles(directory, "*" + extension, SearchOption.AllDirectories)
                                        .FirstOrDefault(file => Path.GetFileName(file).Equals(targetFileName, StringComparison.OrdinalIgnoreCase));
            }

            var scriptErrorModel = new ScriptErrorModel()
            {
                LineError = se.IndexLineError,
                ErrorIndex = se.ErrorIndex,
                ErrorLength = se.SelectionLength,
                ErrorLine = se.ErrorLine,
                Cmd = se.MessageError ?? "",
                ErrorMessage = se.GetMessage(),
                ScriptPath = path
            };

            // Errors from other scripts are posted as "OpenScriptFileAndShowError" so their tab
            // can open and show them.
            if (!isShowError)
            {
                _eventBusService.PostEvent(scriptErrorModel, "OpenScriptFileAndShowError");
            }
            else
            {
                // For this script, error markers are drawn in the page only for this error code;
                // other codes got only the message box in the execute handler.
                if (se.ErrorCode == "020020-503")
                {
                   await ShowErrorInScript(scriptErrorModel);
                }
            }
        }
        
        #region Designer

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds designer-created components and is disposed only on explicit
            // disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            webView = new Microsoft.Web.WebView2.WinForms.WebView2();
            ((System.ComponentModel.ISupportInitialize)webView).BeginInit();
            SuspendLayout();
            // 
            // webView
            // 
            webView.AllowExternalDrop = true;
            webView.CreationProperties = null;
            webView.DefaultBackgroundColor = System.Drawing.Color.White;
            webView.Dock = DockStyle.Fill;
            webView.Location = new System.Drawing.Point(0, 0);
            webView.Name = "webView";
            webView.Size = new System.Drawing.Size(740, 440);
            webView.TabIndex = 0;
            webView.ZoomFactor = 1D;
            // 
            // MIVENORScriptEditor
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(webView);
            Name = "MIVENORScriptEditor";
            Size = new System.Drawing.Size(740, 440);
            Load += MIVENORScriptEditor_Load;
            ((System.ComponentModel.ISupportInitialize)webView).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}

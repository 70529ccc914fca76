/*
 * A WinForms TabControl that draws its own headers and hosts one page per opened item: script
 * editors, table views, charts, log views, log detail views and command result previews. TabIds is
 * a list kept in step with TabPages, so the id at index i belongs to page i; the open, close, swap
 * and rename paths update both lists together. _indexActive follows the selected page, and most
 * selection changes end by raising OnSelectedTabChanged with the page's tree node, or null when no
 * page is open or a log detail page is active. A TabScroller child placed inside the control's
 * window supplies previous, next, page list, open, close and close-all actions. Closing a script
 * page through the close glyph or close-all first asks its editor to save, and while
 * AppSettingUtils.IsRunScript is set, user clicks, drags and tab switches are ignored.
 */
using Models;
using System.Diagnostics;
using log4net.Repository.Hierarchy;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Impl;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.TalraRen.Treeview;
using GarbeRa.UI.Utils;
using GarbeRa.UI.Properties;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.Json;
using TalraRen.Chart;
using TalraRen.CustomControl;
using GarbeRa.UI.Forms;
using Microsoft.EntityFrameworkCore;
using GarbeRa.Services.Database;

namespace GarbeRa.UI.TalraRen.CustomControl
{
    class MIVENORTabControl : TabControl
    {
        /// <summary>
        /// Header height in unscaled units. FunctionUtils.GetPixel converts it for this control,
        /// and OnPaint uses the converted value for both the header band and the size of the close
        /// glyph.
        /// </summary>
        public const int TAB_HEADER_HEIGHT = 30;

        /// <summary>
        /// Used only for the initial ItemSize in the constructor, because OnCreateControl replaces
        /// the width with 0.
        /// </summary>
        private const int TAB_HEADER_WIDTH = 96;

        #region Variable

        private readonly StringFormat CenterSringFormat = new()
        {
            Alignment = StringAlignment.Near,
            LineAlignment = StringAlignment.Center
        };

        /// <summary>
        /// Colour of the 2 pixel frame that OnPaint draws around the whole control.
        /// </summary>
        private readonly Color _borderColor = Color.White;

        /// <summary>
        /// Set only after close-all has removed every page. WndProc then drops the next message it
        /// receives and clears the flag again.
        /// </summary>
        private bool _isCloseAllTabPage;

        /// <summary>
        /// Index of the page this control treats as active. It is -1 after close-all or after
        /// closing the last page, and the close methods use it to choose which page to select next.
        /// </summary>
        private int _indexActive;

        /// <summary>
        /// Child control that provides the previous, next, page list and close-all buttons.
        /// OnHandleCreated moves it into this control's window, and OnResize keeps it at the right
        /// edge of the header.
        /// </summary>
        private readonly TabScroller _scroller = new();

        /// <summary>
        /// Used only by GetProjectNameByTabPage, which looks up log entries by command text.
        /// </summary>
        private readonly ILogService _logService;

        #endregion

        public delegate void MIVENOROnBtnSubmitSuccessEventHandler(object sender, EventArgs e);

        /// <summary>
        /// The node is null when no page remains or when the active page is a log detail page whose
        /// tag is a Log.
        /// </summary>
        public delegate void MIVENORTabSelectedEventHandler(MIVENORTreeNode? node);

        #region Properties

        /// <summary>
        /// Background of the header band, and fill colour of the selected tab rectangle before
        /// OnPaint paints it white.
        /// </summary>
        public Color HeaderColor { get; set; } = Color.FromArgb(76, 92, 129);

        public Color ActiveColor { get; set; } = Color.FromArgb(247, 238, 153);

        /// <summary>
        /// Text colour of the selected tab. Unselected tabs use TextColor.
        /// </summary>
        public Color SelectedTextColor { get; set; } = Color.Black;

        /// <summary>
        /// Applied to the selected page's BackColor and used to fill the body area below the
        /// headers.
        /// </summary>
        public Color BackTabColor { get; set; } = Color.LightGray;

        public Color TextColor { get; set; } = Color.FromArgb(255, 255, 255);

        /// <summary>
        /// Ids of the open pages, in the same order as TabPages. Tree node pages store NodeType.Id,
        /// and log detail pages store MIVENOREncryption.GetHashCode of the entry's CreatedAt
        /// formatted to milliseconds. A page is found by its id through IndexOf, so two pages with
        /// the same id cannot both be located.
        /// </summary>
        public List<int> TabIds { get; set; } = new List<int>();

        /// <summary>
        /// Wraps the native up-down child that the tab control creates when its tabs overflow.
        /// WndProc captures it, and Dispose releases it.
        /// </summary>
        private NativeUpDown UpDown;
        #endregion

        public event MIVENORTabSelectedEventHandler? OnSelectedTabChanged;

        /// <summary>
        /// Raised with a boxed true as the sender whenever a script editor opened here reports a
        /// successful execution.
        /// </summary>
        public event MIVENOROnBtnSubmitSuccessEventHandler OnBtnSubmitSuccess;

        /// <summary>
        /// Passes on the action and detail strings raised by any log detail view opened through
        /// OpenTabDetailLog.
        /// </summary>
        public event Action<string, string> TabControlActionRequested;

        public MIVENORTabControl()
        {
            // With UserPaint and AllPaintingInWmPaint set, OnPaint does all of the header drawing.
            // ResizeRedraw repaints the whole control whenever its size changes.
            SetStyle(
                ControlStyles.UserPaint |
                ControlStyles.ResizeRedraw |
                ControlStyles.OptimizedDoubleBuffer |
                ControlStyles.AllPaintingInWmPaint, true);
            DoubleBuffered = true;
            SizeMode = TabSizeMode.Normal;
            ItemSize = new Size(FunctionUtils.GetPixel(TAB_HEADER_WIDTH, this), FunctionUtils.GetPixel(TAB_HEADER_HEIGHT, this));
            AllowDrop = true;

            // The close-glyph handler is attached to the MouseDown event, so it runs from inside
            // base.OnMouseDown in the OnMouseDown override below, after the drag candidate has
            // been recorded.
            MouseDown += MIVENORTabControl_MouseDown;
            _scroller.ScrollLeft += Scroller_ScrollLeft;
            _scroller.ScrollRight += Scroller_ScrollRight;
            _scroller.TabClose += Scroller_TabClose;
            _scroller.ShowTabpages += Scroller_ShowTabpages;
            _scroller.OpenTabpage += Scroller_OpenTabpage;
            _scroller.CloseTabpage += Scroller_CloseTabpage;
            Selecting += MIVENORTabControl_Selecting;
            AllowDrop = true;
            // Resolved once when the control is constructed, then kept for log lookups.
            _logService = ServiceProvider.GetService<ILogService>();
        }

        /// <summary>
        /// Returns the selected columns of the table view on the active page. The result is an
        /// empty list when there is no active page, no pages at all, or no MIVENORTableDataView
        /// directly on that page.
        /// </summary>
        public List<int> GetSelectedColumns()
        {
            if (_indexActive < 0)
            {
                return new List<int>();
            }
            if (TabPages.Count > 0)
            {
                foreach (var controll in TabPages[_indexActive].Controls)
                {
                    if (controll.GetType() == typeof(MIVENORTableDataView))
                    {
                        return ((MIVENORTableDataView)controll).GetSelectedColumns();
                    }
                }
            }

            return new List<int>();
        }


        public int GetCountColumn(string openingTablePath)
        {
            if (TabPages.Count > 0)
            {
                // This lookup finds a page only when the id stored in TabIds equals
                // MIVENOREncryption.GetHashCode of the given path. That is the same scheme
                // UpdateTabId uses when it assigns ids to renamed pages.
                int hashId = MIVENOREncryption.GetHashCode(openingTablePath);

                if (TabIds.Contains(hashId))
                {
                    int index = TabIds.IndexOf(hashId);
                    foreach (var controll in TabPages[index].Controls)
                    {
                        if (controll.GetType() == typeof(MIVENORTableDataView))
                        {
                            return ((MIVENORTableDataView)controll).GetCountColumn();
                        }
                    }
                }
            }
            // -1 means either the table is not open or its page holds no table view.
            return -1;
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Detaches this control from the event bus before the window handle is gone.
            EventBusService.Instance.Unregister(this);
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// While a script runs, tab switching by the user is cancelled. Code that must switch tabs
        /// during a run clears IsRunScript around the assignment, as CloseTabPage(MIVENORTreeNode)
        /// does.
        /// </summary>
        private void MIVENORTabControl_Selecting(object sender, TabControlCancelEventArgs e)
        {
            if (AppSettingUtils.IsRunScript) e.Cancel = true;
        }

        public void ShowLoadingScriptEditor(bool value)
        {
            // Nothing happens unless some page is active, but once it runs the change reaches
            // every page, not just the active one.
            if (TabPages.Count == 0 || _indexActive < 0)
            {
                return;
            }

            foreach (var tabPage in TabPages)
            {
                foreach (var control in ((TabPage)tabPage).Controls)
                {
                    if (control is MIVENORScriptEditor miveNorScriptEditor)
                    {
                        miveNorScriptEditor.ShowLoadingScriptEditor(value);
                        // Only the first script editor found on each page is updated.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Lets outside code raise OnSelectedTabChanged for a node without changing the selected
        /// page.
        /// </summary>
        public void MIVENORTabControl_ClickControl(MIVENORTreeNode node)
        {
            OnSelectedTabChanged?.Invoke(node);
        }

        public void SwitchToTabIfOpen(MIVENORTreeNode node)
        {
            // Has no effect when the node has no open page. When it does have one, the page is
            // selected and listeners are notified with the node that was passed in.
            if (TabIds.Any(s => s.Equals(node.NodeType.Id)))
            {
                _indexActive = TabIds.IndexOf(node.NodeType.Id);
                SelectedIndex = _indexActive;
                OnSelectedTabChanged?.Invoke(node);
            }
        }

        public string CheckTabOpenTable(string pathNode)
        {
            // The path is built from the folder that holds the project file plus "04_table" and
            // the relative name. For example, a project at C:\p\a.prj and pathNode x.tbl gives
            // C:\p\04_table\x.tbl, which is then hashed and looked up in TabIds.
            int hashId = MIVENOREncryption.GetHashCode(Path.Combine(Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table"), pathNode));

            if (TabIds.Contains(hashId))
            {
                int index = TabIds.IndexOf(hashId);
                foreach (var controll in TabPages[index].Controls)
                {
                    if (controll.GetType() == typeof(MIVENORTableDataView))
                    {
                        return ((MIVENORTableDataView)controll).Filter;
                    }
                }
            }
            // Null means the table is not open, or its page has no table view to read the filter
            // from.
            return null;
        }

        public void SetUrlTableView(MIVENORTreeNode node)
        {
            foreach (TabPage tabPage in TabPages)
            {
                // Pages are matched by node id rather than by node instance, so a different node
                // object that carries the same id still updates the open view.
                if (tabPage.Tag is MIVENORTreeNode tabNode && tabNode.NodeType.Id == node.NodeType.Id)
                {
                    foreach (MIVENORTableDataView tableView in tabPage.Controls.OfType<MIVENORTableDataView>())
                    {
                        tableView.SetPathTableDataView(node.NodeType.Url);
                    }
                }
            }
        }

        public async Task SaveAllScript()
        {
            // The flag is set before any script is saved and read only after all the saves, so the
            // application exits only if the flag is still true at that point.
            Program.closeAppOnSave = true;
            foreach (TabPage tabPage in TabPages)
            {
                if (tabPage.Tag != null)
                {
                    object tag = tabPage.Tag;
                    if (tag.GetType() == typeof(MIVENORTreeNode))
                    {
                        MIVENORTreeNode node = (MIVENORTreeNode)tag;
                        if (node.NodeType.ObjectType == ObjectType.SCRIPT)
                        {
                            foreach (Control control in tabPage.Controls)
                            {
                                if (control.GetType() == typeof(MIVENORScriptEditor))
                                {
                                    // Each script page's editor is saved with confirmation
                                    // enabled, using the file name without its extension.
                                    await ((MIVENORScriptEditor)control).SaveScript(Path.GetFileNameWithoutExtension(node.NodeType.Url), true);
                                }
                            }
                        }
                    }
                }
            }

            if (Program.closeAppOnSave)
            {
                (FindForm() as MainForm).Hide();
                IHandleLogService handleLogService = ServiceProvider.GetService<IHandleLogService>();
                AppSettingUtils.AppEndTime = DateTime.UtcNow.ToFileTimeUtc().ToString();
                handleLogService?.WriteUserLogFile(LogActionType.CLOSE_APP.ToString(), new LogCommandModel(), "");
                await handleLogService.SendUserLog(LogFolder.LogProject.ToString());
                Application.Exit();
            }
        }

        /// <summary>
        /// Works in two modes. When isSeletedTabByClickNode is false, it opens a page for the node
        /// or switches to its existing page. When it is true, it only switches to an already open
        /// script, log or table page. A two-item tuple of (int, string) in node.Tag gives the line
        /// number and search text for a newly opened script editor.
        /// </summary>
        public async void OpenTabByType(MIVENORTreeNode node, bool isSeletedTabByClickNode = false, ScriptErrorModel? scriptErrorModel = null, int? lineNumber = null)
        {
            int? lineToNavigate = null;
            string textToSearch = null;
            if (node.Tag is ITuple tuple && tuple.Length == 2 && tuple[0] is int line && tuple[1] is string text)
            {
                lineToNavigate = line;
                textToSearch = text;
            }

            if (!isSeletedTabByClickNode)
            {
                // Only these four types reuse an existing page. The preview cases below do not
                // check TabIds, so each call for them adds another page.
                if (node.NodeType.ObjectType == ObjectType.SCRIPT || node.NodeType.ObjectType == ObjectType.LOG
                    || node.NodeType.ObjectType == ObjectType.TABLE || node.NodeType.ObjectType == ObjectType.CHART)
                {
                    if (TabIds.Any(s => s.Equals(node.NodeType.Id)))
                    {
                        _indexActive = TabIds.IndexOf(node.NodeType.Id);
                        SelectedIndex = _indexActive;
                        // lineNumber is used only when the script is already open. A new editor
                        // instead navigates to the line from the tuple once its web view is ready.
                        if (node.NodeType.ObjectType == ObjectType.SCRIPT && lineNumber.HasValue)
                        {
                            TabPage page = TabPages[_indexActive];
                            foreach (Control control in page.Controls)
                            {
                                if (control is MIVENORScriptEditor scriptEditor)
                                {
                                    await scriptEditor.NavigateToLine(lineNumber.Value, textToSearch);
                                    break;
                                }
                            }
                        }
                        return;
                    }
                }

                switch (node.NodeType.ObjectType)
                {
                    case ObjectType.SCRIPT:
                        {
                            if (TabIds.Any(s => s.Equals(node.NodeType.Id))) break;
                            MIVENORScriptEditor editor = new(node.NodeType.Url);
                            editor.OnExecuteSuccess += (o, args) =>
                            {
                                OnBtnSubmitSuccess?.Invoke(true, EventArgs.Empty);
                            };
                            AddTab(editor, node);
                            // The handler is attached after AddTab has placed the editor on its
                            // page. It jumps to the requested line first, then marks any errors
                            // from scriptErrorModel.
                            editor.OnWebViewReady += async () =>
                            {
                                if (lineToNavigate.HasValue)
                                {
                                    await editor.NavigateToLine(lineToNavigate.Value, textToSearch);
                                }
                                await editor.ShowErrorInScript(scriptErrorModel);
                            };
                            break;
                        }
                    case ObjectType.CHART:
                        {
                            if (TabIds.Any(s => s.Equals(node.NodeType.Id))) break;
                            MIVENORChart chart = new() { ChartConfigPath = node.NodeType.Url };
                            AddTab(chart, node);
                            break;
                        }
                    case ObjectType.LOG:
                        {
                            // The log view sits inside a scrolling, double-buffered panel.
                            // Clicking its tree opens a log detail page through OpenTabDetailLog.
                            CustomPanel panel = new()
                            {
                                Dock = DockStyle.Fill,
                                AutoScroll = true,
                                BackColor = Color.White,
                                Padding = new Padding(0)
                            };
                            UIExtension.SetDoubleBuffer(panel, true);
                            MIVENORLogView logView = new(node.NodeType.Url, false)
                            {
                                BorderStyle = BorderStyle.None,
                                LogTreeClickEvent = OpenTabDetailLog,
                                Scrollable = true,
                                Dock = DockStyle.Fill
                            };
                            panel.Controls.Add(logView);
                            AddTab(panel, node);
                            break;
                        }
                    case ObjectType.TABLE:
                        {
                            TableSourceInfo tableSource = new()
                            {
                                TablePath = node.NodeType.Url,
                                IsReferenceTable = node.NodeType.IsReference,
                                ProjectName = node.NodeType.ProjectName
                            };
                            MIVENORTableDataView tableView = new(node.NodeType.Url, node.columnsHidden, tableSource, node.NodeType.IfStm);
                            AddTab(tableView, node);
                            // IfStm is cleared once the view has been built, so the filter applies
                            // only to this opening of the table.
                            node.NodeType.IfStm = "";
                            break;
                        }
                    case ObjectType.SUMMARIZE:
                        {
                            // Each preview case casts node.Tag to its own result model. A Tag of
                            // any other non-null type throws InvalidCastException. IsPreviewScreen
                            // makes AddTab notify listeners with this node directly.
                            MIVENORCmdResultPreview preview = new((SummaryExecResModel)node.Tag);
                            node.IsPreviewScreen = true;
                            AddTab(preview, node, node.IsPreviewScreen);
                            break;
                        }
                    case ObjectType.AGE:
                        {
                            MIVENORCmdResultPreview preview = new((AgeExecResModel)node.Tag);
                            node.IsPreviewScreen = true;
                            AddTab(preview, node, node.IsPreviewScreen);
                            break;
                        }
                    case ObjectType.EVALUATE:
                        {
                            MIVENORCmdResultPreview preview = new((SampleEvaluationExecResModel)node.Tag);
                            node.IsPreviewScreen = true;
                            AddTab(preview, node, node.IsPreviewScreen);
                            break;
                        }
                    case ObjectType.SAMPLE:
                        {
                            MIVENORCmdResultPreview preview = new((SampleExecResModel)node.Tag);
                            node.IsPreviewScreen = true;
                            AddTab(preview, node, node.IsPreviewScreen);
                            break;
                        }
                    case ObjectType.CROSSTAB:
                        {
                            MIVENORCmdResultPreview preview = new((CrossTotalExecResModel)node.Tag);
                            node.IsPreviewScreen = true;
                            AddTab(preview, node, node.IsPreviewScreen);
                            break;
                        }
                    case ObjectType.EXTRACT_EXCELINFO:
                        {
                            MIVENORCmdExtractExcelInfoPreview preview = new((ExtractExcelInformationExecResModel)node.Tag);
                            AddTab(preview, node);
                            break;
                        }
                    case ObjectType.EXPORT:
                        {
                            // With a result model in Tag, a preview page is shown. Without one, an
                            // existing file at the node's Url is opened in its shell default
                            // application, and no page is added.
                            if (node.Tag != null)
                            {
                                MIVENORCmdExportPreview preview = new((ExportExecResModel)node.Tag);
                                AddTab(preview, node);
                                break;
                            }
                            if (File.Exists(node.NodeType.Url))
                            {
                                Process.Start(new ProcessStartInfo { FileName = node.NodeType.Url ?? "", UseShellExecute = true });
                            }
                            break;
                        }
                    case ObjectType.FOLDER_EXPORT:
                        {
                            if (node.Tag != null)
                            {
                                MIVENORCmdExportPreview preview = new((FolderExportExecResModel)node.Tag);
                                AddTab(preview, node);
                                break;
                            }
                            if (File.Exists(node.NodeType.Url))
                            {
                                Process.Start(new ProcessStartInfo { FileName = node.NodeType.Url ?? "", UseShellExecute = true });
                            }
                            break;
                        }
                    case ObjectType.SOURCE:
                        {
                            // Source nodes never get a page here. The file is only handed to the
                            // shell, and only if it exists.
                            if (File.Exists(node.NodeType.Url))
                            {
                                Process.Start(new ProcessStartInfo { FileName = node.NodeType.Url ?? "", UseShellExecute = true });
                            }
                            break;
                        }
                    case ObjectType.GAPS:
                        {
                            MIVENORCmdResultPreview preview = new((GapsExecuteModel)node.Tag);
                            node.IsPreviewScreen = true;
                            AddTab(preview, node, node.IsPreviewScreen);
                            break;
                        }
                    case ObjectType.SEQUENCE:
                        {
                            MIVENORCmdResultPreview preview = new((SequenceExecResModel)node.Tag);
                            node.IsPreviewScreen = true;
                            AddTab(preview, node, node.IsPreviewScreen);
                            break;
                        }
                    case ObjectType.BENFORD:
                        {
                            MIVENORCmdResultPreview preview = new((BenfordExecuteModel)node.Tag);
                            node.IsPreviewScreen = true;
                            AddTab(preview, node, node.IsPreviewScreen);
                            break;
                        }
                    case ObjectType.VERIFY:
                        {
                            MIVENORCmdResultPreview preview = new((VerifyExecResModel)node.Tag);
                            node.IsPreviewScreen = true;
                            AddTab(preview, node, node.IsPreviewScreen);
                            break;
                        }
                    case ObjectType.DOCUMENT:
                        {
                            MIVENORCmdExportPreview preview = new((DocumentExecuteModel)node.Tag);
                            AddTab(preview, node);
                            break;
                        }
                    case ObjectType.DUPLICATES:
                        {
                            MIVENORCmdResultPreview preview = new((DuplicatesExecResModel)node.Tag);
                            node.IsPreviewScreen = true;
                            AddTab(preview, node, node.IsPreviewScreen);
                            break;
                        }
                    case ObjectType.TEMPLATE_IMPORT:
                        {
                            MIVENORCmdResultPreview preview = new((TemplateImportExecResModel)node.Tag);
                            node.IsPreviewScreen = true;
                            AddTab(preview, node, node.IsPreviewScreen);
                            break;
                        }
                    case ObjectType.HISTOGRAM:
                        {
                            MIVENORCmdResultPreview preview = new((HistogramExecResModel)node.Tag);
                            node.IsPreviewScreen = true;
                            AddTab(preview, node, node.IsPreviewScreen);
                            break;
                        }
                    case ObjectType.DEVIATION:
                        {
                            MIVENORCmdResultPreview preview = new((DeviationExecResModel)node.Tag);
                            node.IsPreviewScreen = true;
                            AddTab(preview, node, node.IsPreviewScreen);
                            break;
                        }
                    case ObjectType.STRATIFY:
                        {
                            MIVENORCmdResultPreview preview = new((StratifyExecResModel)node.Tag);
                            node.IsPreviewScreen = true;
                            AddTab(preview, node, node.IsPreviewScreen);
                            break;
                        }
                    default:
                        break;
                }
                return;
            }

            // Selection-only mode: the page is selected only if it is already open, and
            // OnSelectedTabChanged is not raised here.
            if (node.NodeType.ObjectType == ObjectType.SCRIPT || node.NodeType.ObjectType == ObjectType.LOG || node.NodeType.ObjectType == ObjectType.TABLE)
            {
                if (TabIds.Any(s => s.Equals(node.NodeType.Id)))
                {
                    _indexActive = TabIds.IndexOf(node.NodeType.Id);
                    SelectedIndex = _indexActive;
                }
            }
        }

        /// <summary>
        /// Handles clicks on the close glyph of a tab. When no glyph is hit, the click just syncs
        /// _indexActive to the tab the control selected and notifies listeners.
        /// </summary>
        private async void MIVENORTabControl_MouseDown(object sender, MouseEventArgs e)
        {
            if (AppSettingUtils.IsRunScript) return;
            bool isCheckClosePage = false;
            for (int i = 0; i < TabPages.Count; i++)
            {
                Rectangle tabRect = GetTabRect(i);
                Bitmap closeIconn = Resources.icon_close;

                // Hit box for the close glyph, using the bitmap's own size against the tab's right
                // edge and centred vertically. For example, a tab with Right 200, Top 0 and Height
                // 30, and a 16x16 bitmap, gives the box (184, 7, 16, 16).
                Rectangle closeIconRect = new(
                    tabRect.Right - closeIconn.Width,
                    tabRect.Top + (tabRect.Height - closeIconn.Height) / 2,
                    closeIconn.Width,
                    closeIconn.Height);

                object tag = new();
                if (closeIconRect.Contains(e.Location))
                {
                    if (TabPages[i].Tag != null)
                    {
                        tag = TabPages[i].Tag;
                    }
                    if (TabPages[i].Tag.GetType() == typeof(MIVENORTreeNode))
                    {
                        MIVENORTreeNode node = (MIVENORTreeNode)TabPages[i].Tag;
                        if (node.NodeType.ObjectType == ObjectType.SCRIPT)
                        {
                            DialogResult dResult;
                            foreach (Control control in TabPages[i].Controls)
                            {
                                if (control.GetType() == typeof(MIVENORScriptEditor))
                                {
                                    // Editors whose web view has not finished loading are skipped,
                                    // so the page closes without a save prompt.
                                    if (((MIVENORScriptEditor)control)._webView2 == null || ((MIVENORScriptEditor)control)._webView2.CoreWebView2 == null)
                                    {
                                        continue;
                                    }
                                    dResult = await ((MIVENORScriptEditor)control).SaveScript(Path.GetFileNameWithoutExtension(node.NodeType.Url), true);
                                    // Cancel from the save prompt stops the whole close, leaving
                                    // the page, its id and the selection unchanged.
                                    if (dResult == DialogResult.Cancel) return;
                                }
                            }
                        }
                        else if (node.NodeType.ObjectType == ObjectType.LOG)
                        {
                            CustomPanel? panel = TabPages[i].Controls.OfType<CustomPanel>().FirstOrDefault();
                            MIVENORLogView? logView = panel?.Controls.OfType<MIVENORLogView>().FirstOrDefault();
                            // The log view's tree is cleared before its page is removed.
                            logView?.ClearTreeNode();
                        }
                    }

                    TabPage page = TabPages[i];
                    TabPages.Remove(TabPages[i]);
                    isCheckClosePage = true;
                    // The id to remove is rebuilt from the tag in the same way GetTabPageID does
                    // it: a hashed string, a hashed Log timestamp, or otherwise the tree node's
                    // id.
                    if (tag != null)
                    {
                        if (tag.GetType() == typeof(string))
                        {
                            TabIds.Remove(MIVENOREncryption.GetHashCode(tag.ToString()));
                        }
                        else if (tag.GetType() == typeof(Log))
                        {
                            Log tagLog = (Log)tag;
                            TabIds.Remove(MIVENOREncryption.GetHashCode(tagLog.CreatedAt.ToString("yyyy-MM-dd HH:mm:ss.fff")));
                        }
                        else
                        {
                            TabIds.Remove(((MIVENORTreeNode)tag).NodeType.Id);
                        }
                    }
                    page.Dispose();
                    break;
                }

            }

            if (isCheckClosePage)
            {
                if (TabPages.Count == 0)
                {
                    OnSelectedTabChanged?.Invoke(null);
                }
                else
                {
                    // Choosing the next page: with one page left, that page is selected. With
                    // more, _indexActive is kept but clamped to the last index, and when it is 0
                    // the first page is selected. For example, with 4 pages, the active index at
                    // 3, and page 3 closed, the clamp gives 2.
                    if (TabPages.Count == 1)
                    {
                        SelectedTab = TabPages[0];
                    }
                    else
                    {
                        if (_indexActive > 0)
                        {
                            if (_indexActive != 0)
                            {
                                if (_indexActive >= TabPages.Count)
                                {
                                    _indexActive = TabPages.Count - 1;
                                }
                                SelectedTab = TabPages[_indexActive];
                            }
                        }
                        else
                        {
                            SelectedTab = TabPages[0];
                        }

                    }
                    _indexActive = SelectedIndex;

                    // The cast gives null for log detail pages, so listeners receive null for
                    // them.
                    MIVENORTreeNode? node = SelectedTab.Tag as MIVENORTreeNode;
                    OnSelectedTabChanged?.Invoke(node);
                }
            }
            else
            {
                // No close happened, so the control's own selection is taken as the active page.
                _indexActive = SelectedIndex;
                if (_indexActive < 0) return;
                SelectedTab = TabPages[_indexActive];
                if (SelectedTab?.Tag != null)
                {
                    // Log detail pages report null because their tag is a Log, not a tree node.
                    if (SelectedTab.Tag.GetType() == typeof(GarbeRa.Services.Database.Models.Log))
                    {
                        OnSelectedTabChanged?.Invoke(null);
                    }
                    else
                    {
                        OnSelectedTabChanged?.Invoke((MIVENORTreeNode)SelectedTab.Tag);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the view as a new last page, selects it, and records the node's id at the matching
        /// position in TabIds. The title comes from ConvertTitleTabPage, with the node's project
        /// name as its prefix.
        /// </summary>
        private void AddTab<T>(T tabView, MIVENORTreeNode node, bool IsPreviewScreen = false) where T : Control
        {
            Font font = Font;
            TabPage tabPage = new(ConvertTitleTabPage(node.NodeType.Url, node.NodeType.ProjectName))
            {
                Tag = node,
                Font = font,
            };

            tabView.Dock = DockStyle.Fill;
            tabPage.Controls.Add(tabView);
            this.Controls.Add(tabPage);
            SelectedIndex = TabPages.Count - 1;
            _indexActive = SelectedIndex;

            // The id is added after the page, so the id's index in TabIds matches the page's index
            // in TabPages.
            TabIds.Add(node.NodeType.Id);
            if (!IsPreviewScreen)
            {
                OnSelectedTabChanged?.Invoke((MIVENORTreeNode)SelectedTab.Tag);
            }
            else
            {
                OnSelectedTabChanged?.Invoke(node);
            }

        }

        /// <summary>
        /// Opens a detail page for a list of log entries, using the last entry for both the title
        /// and the id. The id is the hash of its CreatedAt formatted to milliseconds, so opening
        /// the same entry again switches to its page instead of adding another.
        /// </summary>
        private void OpenTabDetailLog(List<Log> logNode)
        {
            TabPage tabPage = new TabPage($"      {logNode.Last().Command} {logNode.Last().CreatedAt.ToLocalTime()}        ")
            {
                Tag = logNode.Last(),
            };

            MIVENORLogDetail logDetailControl = new()
            {
                Dock = DockStyle.Fill,
                ListLogDetail = logNode
            };
            if (TabIds.Any(s => s.Equals(MIVENOREncryption.GetHashCode(logNode.Last().CreatedAt.ToString("yyyy-MM-dd HH:mm:ss.fff")))))
            {
                _indexActive = TabIds.IndexOf(MIVENOREncryption.GetHashCode(logNode.Last().CreatedAt.ToString("yyyy-MM-dd HH:mm:ss.fff")));
                SelectedIndex = _indexActive;
                return;
            }
            logDetailControl.LogDetailActionRequested += (action, detail) =>
            {
                TabControlActionRequested?.Invoke(action, detail);
            };
            tabPage.Controls.Add(logDetailControl);
            Controls.Add(tabPage);
            SelectedIndex = TabPages.Count - 1;
            _indexActive = SelectedIndex;

            TabIds.Add(MIVENOREncryption.GetHashCode(logNode.Last().CreatedAt.ToString("yyyy-MM-dd HH:mm:ss.fff")));

            OnSelectedTabChanged?.Invoke(null);
        }

        /// <summary>
        /// Only the header height is set at this point. The width here is 0, replacing the width
        /// set in the constructor.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            ItemSize = new Size(0, FunctionUtils.GetPixel(TAB_HEADER_HEIGHT, this));
        }

        /// <summary>
        /// Paints the header band, then each tab's background, title, type icon and close glyph,
        /// and finally the body area and outer frame.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            int heightHeader = FunctionUtils.GetPixel(TAB_HEADER_HEIGHT, this);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            g.Clear(HeaderColor);
            // White is painted below the header first, and is later covered by the BackTabColor
            // body fill inside the loop.
            g.FillRectangle(Brushes.White, new Rectangle(0, heightHeader, Width, Height));

            if (SelectedTab == null) return;
            SelectedTab.BackColor = BackTabColor;
            SelectedTab.BorderStyle = BorderStyle.None;
            for (int i = 0; i <= TabCount - 1; i++)
            {
                Rectangle rect = GetTabRect(i);
                // Every tab is drawn shifted 2 pixels to the right of the rectangle the control
                // reports.
                Rectangle rectNew = new Rectangle(new Point(rect.Location.X + 2, rect.Location.Y), new Size(rect.Width, rect.Height));
                Rectangle iconTab = new Rectangle(rectNew.Location, new Size(rectNew.Width, rectNew.Height));
                // Measured before any padding below, and used only to centre the text vertically.
                SizeF stringSizeTextTab = g.MeasureString(TabPages[i].Text, Font);
                if (i == SelectedIndex)
                {
                    g.FillRectangle(new SolidBrush(HeaderColor), iconTab);
                    g.FillRectangle(new SolidBrush(Color.White), new Rectangle(i == 0 ? rectNew.X : rectNew.X, rectNew.Y, rectNew.Width, rectNew.Height + 5));
                    Size txtTabSize = TextRenderer.MeasureText(TabPages[i].Text, Font);
                    using (Graphics graphics = CreateGraphics())
                    {
                        SizeF sizeText = graphics.MeasureString(TabPages[i].Text, Font);
                        // Compares the GDI+ text width with the TextRenderer width. If GDI+ is
                        // wider, or the TextRenderer width is larger by more than 1 but less than
                        // 12 pixels, seven spaces are added to the title itself. For example,
                        // widths of 95 and 100 give a gap of 5, so the title grows.
                        if (sizeText.Width > txtTabSize.Width || (txtTabSize.Width - sizeText.Width > 1 && (txtTabSize.Width - sizeText.Width) < 12))
                        {
                            TabPages[i].Text = TabPages[i].Text + "       ";
                        }
                    }

                    // The text is centred in the header: y = rect.Height / 2 - textHeight / 2. For
                    // example, a height of 30 and a text height of 16 give y = 7. The leading
                    // spaces from ConvertTitleTabPage leave room for the icon.
                    g.DrawString(TabPages[i].Text, Font, new SolidBrush(SelectedTextColor), iconTab.X, iconTab.Height / 2 - stringSizeTextTab.Height / 2);
                }
                else
                {
                    g.DrawString(TabPages[i].Text, Font, new SolidBrush(TextColor), iconTab.X, iconTab.Height / 2 - stringSizeTextTab.Height / 2);
                }
                // Pages without a tree node tag, such as log detail pages, keep the log icon.
                var iconFileFolder = Resources.icon_log;
                if (TabPages[i].Tag != null && TabPages[i].Tag.GetType() == typeof(MIVENORTreeNode))
                {
                    // The icon is chosen first from the object type and the extension of the node
                    // name. A result model in the node's Tag then replaces it, and some models
                    // replace it only when the object type matches as well.
                    iconFileFolder = FunctionUtils.GetIconFile(((MIVENORTreeNode)TabPages[i].Tag).NodeType.ObjectType, Path.GetExtension(((MIVENORTreeNode)TabPages[i].Tag).NodeType.Name ?? string.Empty), this, false);
                    var nodeTag = (MIVENORTreeNode)TabPages[i].Tag;
                    if (nodeTag.Tag != null)
                    {
                        if (nodeTag.Tag.GetType() == typeof(SummaryExecResModel))
                        {
                            if (nodeTag.NodeType.ObjectType == ObjectType.SUMMARIZE)
                            {
                                iconFileFolder = Resources.icon_summary;
                            }
                        }
                        else if (nodeTag.Tag.GetType() == typeof(CrossTotalExecResModel))
                        {
                            iconFileFolder = Resources.icon_crosstab;
                        }
                        else if (nodeTag.Tag.GetType() == typeof(ExportExecResModel))
                        {
                            iconFileFolder = Resources.icon_export;
                        }
                        else if (nodeTag.Tag.GetType() == typeof(GapsExecuteModel))
                        {
                            iconFileFolder = Resources.icon_gap;
                        }
                        else if (nodeTag.Tag.GetType() == typeof(BenfordExecuteModel))
                        {
                            iconFileFolder = Resources.icon_benford;
                        }
                        else if (nodeTag.Tag.GetType() == typeof(SequenceExecResModel))
                        {
                            iconFileFolder = Resources.icon_sequence;
                        }
                        else if (nodeTag.Tag.GetType() == typeof(VerifyExecResModel))
                        {
                            iconFileFolder = Resources.icon_verify;
                        }
                        else if (nodeTag.Tag.GetType() == typeof(SampleEvaluationExecResModel))
                        {
                            iconFileFolder = Resources.Evaluation_of_samples;
                        }
                        else if (nodeTag.Tag.GetType() == typeof(AgeExecResModel))
                        {
                            if (nodeTag.NodeType.ObjectType == ObjectType.AGE)
                            {
                                iconFileFolder = Resources.icon_age;
                            }
                        }
                        else if (nodeTag.Tag.GetType() == typeof(DuplicatesExecResModel))
                        {
                            if (nodeTag.NodeType.ObjectType == ObjectType.DUPLICATES)
                            {
                                iconFileFolder = Resources.icon_duplicate;
                            }
                        }
                        else if (nodeTag.Tag.GetType() == typeof(DocumentExecuteModel))
                        {
                            iconFileFolder = Resources.icon_document;
                        }
                        else if (nodeTag.Tag.GetType() == typeof(FolderExportExecResModel))
                        {
                            iconFileFolder = Resources.icon_export_folder;
                        }
                        else if (nodeTag.Tag.GetType() == typeof(TemplateImportExecResModel))
                        {
                            iconFileFolder = Resources.icon_template_import;
                        }
                        else if (nodeTag.Tag.GetType() == typeof(ExtractExcelInformationExecResModel))
                        {
                            iconFileFolder = Resources.icon_extract_excel_information;
                        }
                        else if (nodeTag.Tag.GetType() == typeof(HistogramExecResModel))
                        {
                            if (nodeTag.NodeType.ObjectType == ObjectType.HISTOGRAM)
                            {
                                iconFileFolder = Resources.icon_histogram;
                            }
                        }
                        else if (nodeTag.Tag.GetType() == typeof(DeviationExecResModel))
                        {
                            iconFileFolder = Resources.icon_deviation;
                        }
                        else if (nodeTag.Tag.GetType() == typeof(StratifyExecResModel))
                        {
                            if (nodeTag.NodeType.ObjectType == ObjectType.STRATIFY)
                            {
                                iconFileFolder = Resources.icon_stratify;
                            }
                        }
                        else if (nodeTag.NodeType.ObjectType == ObjectType.CHART)
                        {
                            iconFileFolder = Resources.icon_benford;
                        }
                    }
                }
                g.DrawImage(iconFileFolder, iconTab.Left + 2, iconTab.Height / 2 - stringSizeTextTab.Height / 2);
                var icon_close = Resources.icon_close;
                // The close glyph is a square half the header height wide, 2 pixels in from the
                // right edge. For example, a 30 pixel header gives 15x15 at (right-17, 7). The
                // click hit test in MIVENORTabControl_MouseDown uses the bitmap's own size instead.
                g.DrawImage(icon_close, rectNew.Right - heightHeader / 2 - 2, heightHeader / 4, heightHeader / 2, heightHeader / 2);

                // The body fill begins at header height, so it does not cover the headers already
                // drawn.
                g.FillRectangle(new SolidBrush(BackTabColor), new Rectangle(0, heightHeader, Width, Height - heightHeader));
                g.DrawRectangle(new Pen(_borderColor, 2.0F), new Rectangle(0, 0, Width, Height));
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            }
        }

        /// <summary>
        /// A middle click closes the tab under the pointer and returns before base.OnMouseDown, so
        /// the MouseDown close-glyph handler does not run for it.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (AppSettingUtils.IsRunScript) return;
            if (e.Button == MouseButtons.Middle)
            {
                for (int i = 0; i < TabCount; i++)
                {
                    if (GetTabRect(i).Contains(e.Location))
                    {
                        CloseTabPage(TabPages[i]);
                        return;
                    }
                }
            }
            // Remembers the tab under the pointer as the drag candidate. OnMouseUp clears it, and
            // OnMouseMove starts the drag from it.
            _predraggedTab = GetPointedTab();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            _predraggedTab = null;
            base.OnMouseUp(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (AppSettingUtils.IsRunScript) return;
            var tab = GetPointedTab();
            Cursor.Current = Cursors.Hand;
            // The hand cursor shows over any tab. WndProc drops WM_SETCURSOR, so the default
            // handling does not reset this choice.
            Cursor.Current = tab != null ? Cursors.Hand : Cursors.Default;
            if (e.Button == MouseButtons.Left && _predraggedTab != null)
            {
                // DoDragDrop places the page itself in the data, so OnDragOver can read it back by
                // type.
                DoDragDrop(_predraggedTab, DragDropEffects.Move);
            }
            base.OnMouseMove(e);
        }

        private TabPage _predraggedTab;

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            TabPage? draggedTab = drgevent.Data?.GetData(typeof(TabPage)) as TabPage;
            var tab = GetPointedTab();
            // Only a drag of the page this control recorded is accepted. Pages are swapped live as
            // the pointer passes over other tabs.
            if (draggedTab == _predraggedTab && tab != null)
            {
                drgevent.Effect = DragDropEffects.Move;
                if (tab != draggedTab)
                {
                    SwapTabPages(draggedTab, tab);
                }
            }
            base.OnDragOver(drgevent);
        }

        /// <summary>
        /// For a node with children, each child that has an open page is saved; otherwise only the
        /// node itself is. Only script editors on those pages are saved, and isRequireConfirm is
        /// passed straight to SaveScript.
        /// </summary>
        public async Task SaveScriptTabPage(MIVENORTreeNode node, bool isRequireConfirm = true)
        {
            List<ProjectDirectoryInfo> listPathDir = new();
            if (node.NodeType != null && node.NodeType.Childrents != null && node.NodeType.Childrents.Count > 0)
            {
                foreach (var dirInfo in node.NodeType.Childrents)
                {
                    listPathDir.Add(new ProjectDirectoryInfo { Id = dirInfo.Id, Url = dirInfo.Url });
                }
            }
            else
            {
                // A node without NodeType has nothing to look up, so the method returns without
                // saving.
                if (node.NodeType == null) return;
                listPathDir.Add(new ProjectDirectoryInfo { Id = node.NodeType.Id, Url = node.NodeType.Url });
            }

            foreach (var nodeType in listPathDir)
            {
                int index = TabIds.IndexOf(nodeType.Id);
                if (index >= 0)
                {
                    foreach (Control control in TabPages[index].Controls)
                    {
                        if (control is MIVENORScriptEditor script)
                        {
                            await script.SaveScript(Path.GetFileNameWithoutExtension(nodeType.Url), isRequireConfirm);
                        }
                    }
                }
            }
        }

        public void HideDropDownTabPage()
        {
            _scroller.HideDropDownTabPages();
        }

        /// <summary>
        /// First closes the reference project's table pages, which are matched by their title
        /// prefix, then its other pages, which are matched through their result models. After that
        /// it syncs the selection once.
        /// </summary>
        public async void HandleCloseTabPageReference(string projectNameRef)
        {
            if (string.IsNullOrEmpty(projectNameRef)) return;

            await CloseTabPageReference(projectNameRef, true);
            await CloseTabPageReference(projectNameRef, false);
            

            _indexActive = SelectedIndex;
            MIVENORTreeNode node = SelectedTab?.Tag as MIVENORTreeNode;
            OnSelectedTabChanged?.Invoke(node);
        }

        public async Task CloseTabPageReference(string projectNameRef, bool isTableReference)
        {
            if (string.IsNullOrEmpty(projectNameRef)) return;

            // Pages are matched by project name through GetProjectNameByTabPage, and only those
            // still listed in TabIds are removed. The selection is not changed here; callers sync
            // it afterwards.
            var listTabPage = await GetListTabPageReference(projectNameRef, isTableReference);
            foreach (var tabPage in listTabPage)
            {
                if (tabPage.Tag is MIVENORTreeNode node && TabIds.Contains(node.NodeType.Id))
                {
                    TabIds.Remove(node.NodeType.Id);
                    TabPages.Remove(tabPage);
                    tabPage.Dispose();
                }
            }
        }

        public async void UpdateTabPageTableReference(CommandOptionsReferenceProjectModel obj)
        {
            // Both the old and the new name must be present, or nothing changes.
            if (string.IsNullOrEmpty(obj?.ReferenceProjectNameNew) || string.IsNullOrEmpty(obj?.ReferenceProjectNameOld)) return;

            // This uses the default table mode, so only table pages whose title carries the old
            // project prefix are renamed. Their nodes take the new project name as well.
            var listTabPage = await GetListTabPageReference(obj.ReferenceProjectNameOld);
            foreach (var tabPage in listTabPage)
            {
                if (tabPage.Tag is MIVENORTreeNode node)
                {
                    tabPage.Text = ConvertTitleTabPage(node.NodeType.Url, obj.ReferenceProjectNameNew);
                    node.NodeType.ProjectName = obj.ReferenceProjectNameNew;
                }
            }

            // Non-table pages that belong to the old project name are closed instead of renamed.
            await CloseTabPageReference(obj.ReferenceProjectNameOld, false);
            _indexActive = SelectedIndex;
            MIVENORTreeNode selectedNode = SelectedTab?.Tag as MIVENORTreeNode;
            OnSelectedTabChanged?.Invoke(selectedNode);
        }

        public void UpdateTabId(string oldPath, string newPath, bool isDir, ObjectType objType)
        {
            // The open page is found by the hash of the old path, so only pages whose id was built
            // from that path can be renamed.
            int index = TabIds.FindIndex(x => MIVENOREncryption.GetHashCode(oldPath) == x);
            if (index < 0) return;

            int id = MIVENOREncryption.GetHashCode(newPath);

            // The new title has no project prefix, and the tag is replaced by a new node built
            // only from the given path, type and directory flag.
            TabPages[index].Text = ConvertTitleTabPage(newPath);
            TabPages[index].Tag = new MIVENORTreeNode()
            {
                NodeType = new ProjectDirectoryInfo
                {
                    IsDirectory = isDir,
                    ObjectType = objType,
                    Url = newPath,
                    Id = id,
                }
            };

            foreach (Control control in TabPages[index].Controls)
            {
                if (control is MIVENORScriptEditor script)
                {
                    script.ChangeFilePath(newPath);
                }
                // The loop ends after its first pass, so only the page's first control is checked
                // for a script editor.
                break;
            }

            // The id is updated last, keeping TabIds aligned with the renamed page.
            TabIds[index] = id;
        }

        public void CloseTabPagesSameName(List<string> listTableName)
        {
            if (listTableName is null) return;

            foreach (string tablePath in listTableName)
            {
                string tableName = Path.GetFileNameWithoutExtension(tablePath);
                if (string.IsNullOrEmpty(tableName)) continue;
                // For each name, only the first open table page whose node name has the same file
                // name without extension is closed. A null list or an empty name does nothing.
                var nodeTable = TabPages.OfType<TabPage>().Select(tp => tp.Tag as MIVENORTreeNode)
                                        .FirstOrDefault(node => node is not null
                                        && node.NodeType.ObjectType == ObjectType.TABLE
                                        && Path.GetFileNameWithoutExtension(node.NodeType.Name) == tableName);
                if (nodeTable is not null)
                {
                    CloseTabPage(nodeTable);
                }
            }
        }

        /// <summary>
        /// Closes the page of a node found by its id, first copying the table view's hidden columns
        /// back to the node so a later opening can use them. The next page is then selected
        /// according to where the closed page stood relative to _indexActive.
        /// </summary>
        public void CloseTabPage(MIVENORTreeNode node)
        {
            bool isClosed = false;
            int oldIndex = -1;
            if (TabIds.Contains(node.NodeType.Id))
            {
                int index = TabIds.IndexOf(node.NodeType.Id);
                oldIndex = index;
                //save column hidden
                foreach (Control control in TabPages[index].Controls)
                {
                    if (control.GetType() == typeof(MIVENORTableDataView))
                    {
                        var tableView = (MIVENORTableDataView)control;
                        node.columnsHidden = tableView._tableView._columnsHidden;
                    }

                }

                TabPage removedPage = TabPages[index];
                TabPages.Remove(removedPage);
                removedPage.Dispose();
                TabIds.Remove(node.NodeType.Id);
                isClosed = true;
            }

            if (!isClosed) return;

            int newCount = TabPages.Count;

            // If the active page was left of the closed one, its index is unchanged and it is
            // selected again. If the active page was the one closed and one page remains, index 0
            // is selected. The last branch covers an active page to the right of the closed one,
            // or the active page closed with more than one page left, and it selects index
            // _indexActive - 1. For example, with pages 0 to 4 active at 3 and page 1 closed, the
            // active page shifts to 2 and is selected there.
            if (_indexActive < oldIndex)
            {
                if (AppSettingUtils.IsRunScript)
                {
                    AppSettingUtils.IsRunScript = false;
                    SelectedTab = TabPages[_indexActive];
                    AppSettingUtils.IsRunScript = true;
                }
                else
                {
                    SelectedTab = TabPages[_indexActive];
                }
            }
            else if (_indexActive == oldIndex && newCount == 0)
            {
                OnSelectedTabChanged?.Invoke(null);
                return;
            }
            else if (_indexActive == oldIndex && newCount == 1)
            {
                if (oldIndex == 0)
                {
                    if (AppSettingUtils.IsRunScript)
                    {
                        AppSettingUtils.IsRunScript = false;
                        SelectedTab = TabPages[0];
                        AppSettingUtils.IsRunScript = true;
                    }
                    else
                    {
                        SelectedTab = TabPages[0];
                    }
                }
                else
                {
                    if (AppSettingUtils.IsRunScript)
                    {
                        AppSettingUtils.IsRunScript = false;
                        SelectedTab = TabPages[oldIndex - 1];
                        AppSettingUtils.IsRunScript = true;
                    }
                    else
                    {
                        SelectedTab = TabPages[oldIndex - 1];
                    }
                }
            }
            else
            {
                // When the active first tab was closed, the control has already moved the
                // selection, so the active index is synced to it and only listeners are notified.
                if (_indexActive == 0)
                {
                    if (newCount > 1)
                    {
                        _indexActive = SelectedIndex;
                    }

                    if (typeof(Log) !=  SelectedTab.Tag.GetType())
                    {
                        OnSelectedTabChanged?.Invoke((MIVENORTreeNode)SelectedTab.Tag);
                    }
                    
                    return;
                }
                else
                {
                    if (AppSettingUtils.IsRunScript)
                    {
                        AppSettingUtils.IsRunScript = false;
                        SelectedTab = TabPages[_indexActive - 1];
                        AppSettingUtils.IsRunScript = true;
                    }
                    else
                    {
                        SelectedTab = TabPages[_indexActive - 1];
                    }
                }
            }

            _indexActive = SelectedIndex;
            // Listeners are not called when the newly selected page is a log detail page.
            if (typeof(Log) != SelectedTab.Tag.GetType())
            {
                OnSelectedTabChanged?.Invoke((MIVENORTreeNode)SelectedTab.Tag);
            }
        }


        #region WinprocessTabControl
        private int ScrollPosition
        {
            get
            {
                var pos = -1;
                Rectangle rect;
                do
                {
                    rect = GetTabRect(pos + 1);
                    pos++;
                } while (rect.Left < 0 && pos < TabCount);
                return pos;
            }
        }
        /// <summary>
        /// Captures the native up-down child when the tab control creates it, and filters some
        /// messages before the default handling. Any exception thrown while processing a message is
        /// caught and discarded here.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            try
            {
                // WM_PARENTNOTIFY carries the child event in the low word of WParam and the child
                // window handle in LParam.
                if (m.Msg == WM_PARENTNOTIFY)
                    if ((m.WParam.ToInt32() & 0xffff) == WM_Create)
                    {
                        char[] className = new char[64];
                        // A 64-character buffer with a limit of 63. The return value is the number
                        // of characters copied, and the string is built from exactly that many.
                        int result = GetClassName(m.LParam, className, 63);
                        string s = new string(className, 0, result);
                        System.Text.StringBuilder sb = new System.Text.StringBuilder(16);
                        RealGetWindowClass(m.LParam, sb, 16);
                        if (s == "msctls_updown32")
                        {
                            // An earlier wrapper is released before the new handle is assigned, so
                            // only one native window is wrapped at a time.
                            if (UpDown != null)
                                UpDown.ReleaseHandle();
                            UpDown = new NativeUpDown();
                            UpDown.AssignHandle(m.LParam);
                        }
                    }
                // These two message numbers are dropped without reaching the default handling.
                if (m.Msg == 49818 || m.Msg == 49946) return;
                const int WM_SETCURSOR = 32;
                if (m.Msg == WM_SETCURSOR) return;
                // After close-all, one message is swallowed and the flag is cleared.
                if (_isCloseAllTabPage)
                {
                    _isCloseAllTabPage = false;
                    return;
                }
                base.WndProc(ref m);
            }
            catch { }


        }

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern int GetClassName(IntPtr hwnd, char[] className, int maxCount);
        [DllImport("User32", CallingConvention = CallingConvention.Cdecl)]
        static extern int RealGetWindowClass(IntPtr hwnd, System.Text.StringBuilder pszType, int cchType);

        /// <summary>
        /// In single-line mode the scroller uses the Marlett symbol font, 5 pixels larger than the
        /// control font, and is moved into this control's window so it sits over the header.
        /// OnFontChanged then sizes and positions it.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (!Multiline)
            {
                _scroller.Font = new Font("Marlett", Font.Size + 5,
                    FontStyle.Regular, GraphicsUnit.Pixel, Font.GdiCharSet);
                SetParent(_scroller.Handle, Handle);

            }
            OnFontChanged(EventArgs.Empty);

        }

        protected override void OnFontChanged(EventArgs e)
        {
            int margin = 4;
            // The scroller is sized from the header height. For example, ItemSize.Height 30 gives
            // (3 × 30 − 12) by (30 − 4), which is 78 by 26.
            _scroller.Size = new Size(ItemSize.Height * 3 - margin * 3,
                ItemSize.Height - margin);
            OnResize(EventArgs.Empty);
            var hFont = Font.ToHfont();
            // Passes the control font's handle to the native control. The nonzero last argument
            // asks it to redraw.
            SendMessage(Handle, WM_SETFONT, hFont, (IntPtr)(-1));
            SendMessage(Handle, WM_FONTCHANGE, IntPtr.Zero, IntPtr.Zero);
            UpdateStyles();
        }

        /// <summary>
        /// Repaints the control and its children, then pins the scroller to the right edge, 2
        /// pixels from the top or from the bottom depending on Alignment. For example, a width of
        /// 800 and a scroller 78 wide give x = 722.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate(true);
            if (Multiline) return;
            if (Alignment == TabAlignment.Top)
                _scroller.Location = new Point(Width - _scroller.Width, 2);
            else
                _scroller.Location = new Point(Width - _scroller.Width,
                    Height - _scroller.Height - 2);
        }

        /// <summary>
        /// Moves to the previous tab without wrapping. Nothing happens with fewer than two tabs or
        /// when the first tab is already selected.
        /// </summary>
        private void Scroller_ScrollLeft(object? sender, EventArgs e)
        {
            if (TabCount < 2) return;
            var selectedIndex = SelectedIndex - 1;
            if (selectedIndex < 0 || selectedIndex >= TabCount) return;
            SelectedTab = TabPages[selectedIndex];
            _indexActive = SelectedIndex;
            MIVENORTreeNode node = TabPages[_indexActive].Tag as MIVENORTreeNode;
            OnSelectedTabChanged?.Invoke(node);
        }

        /// <summary>
        /// Moves to the next tab without wrapping, and stops at the last tab.
        /// </summary>
        private void Scroller_ScrollRight(object? sender, EventArgs e)
        {
            if (TabCount < 2) return;
            var selectedIndex = SelectedIndex + 1;
            if (selectedIndex < 0 || selectedIndex >= TabCount) return;
            SelectedTab = TabPages[selectedIndex];
            _indexActive = SelectedIndex;
            MIVENORTreeNode node = TabPages[_indexActive].Tag as MIVENORTreeNode;
            OnSelectedTabChanged?.Invoke(node);
        }

        /// <summary>
        /// Close-all. After a Yes to the confirmation, each script page is saved with its own
        /// prompt, but the answers do not stop the close. Listeners get null, the selection is
        /// cleared, every page and its child controls are disposed, and TabIds is emptied.
        /// </summary>
        private async void Scroller_TabClose(object? sender, EventArgs e)
        {
            if (AppSettingUtils.IsRunScript) return;
            if (TabPages.Count > 0)
            {
                //Show dialog confirm
                DialogResult result = MessageUtil.ShowConfirmMessage(Languages.Confirm_CloseAllTab, "GARBERA");
                if (result == DialogResult.Yes)
                {
                    object tag = new();
                    //Save before close all tabs
                    foreach (TabPage tp in TabPages)
                    {
                        if (tp.Tag != null)
                        {
                            tag = tp.Tag;

                            if (tag.GetType() == typeof(MIVENORTreeNode))
                            {
                                MIVENORTreeNode node = (MIVENORTreeNode)tag;
                                if (node.NodeType.ObjectType == ObjectType.SCRIPT)
                                {
                                    DialogResult dResult;
                                    foreach (Control control in tp.Controls)
                                    {
                                        if (control.GetType() == typeof(MIVENORScriptEditor))
                                        {
                                            dResult = await ((MIVENORScriptEditor)control).SaveScript(Path.GetFileNameWithoutExtension(node.NodeType.Url), true);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    //Unselect active tab
                    OnSelectedTabChanged?.Invoke(null);

                    //Close tabs
                    try
                    {
                        SelectedIndex = -1;
                        SelectedTab = null;
                        _indexActive = -1;

                        foreach (TabPage item in TabPages)
                        {
                            Control[] children = item.Controls.Cast<Control>().ToArray();
                            // Children are detached before their page is removed, and then
                            // disposed on their own along with the page.
                            item.Controls.Clear();
                            TabPages.Remove(item);
                            foreach (Control child in children)
                            {
                                child.Dispose();
                            }
                            item.Dispose();
                        }
                        TabIds.Clear();
                        _isCloseAllTabPage = true;
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Pads the file name with six spaces on each side, adding a "name: " prefix when a project
        /// name is given. For example, C:\x\sales.tbl with RefA gives "      RefA: sales      ".
        /// GetProjectNameByTabPage relies on this prefix.
        /// </summary>
        private string ConvertTitleTabPage(string path, string referenceProjectName = null)
        {
            string refName = !string.IsNullOrEmpty(referenceProjectName) ? $"{referenceProjectName}: " : "";
            return ("      " + refName + Path.GetFileNameWithoutExtension(path) + "      ").ToString();
        }

        private void Scroller_ShowTabpages(object? sender, EventArgs e)
        {
            // The drop-down list is refilled from the current pages each time it is shown.
            if (AppSettingUtils.IsRunScript || TabPages.Count == 0) return;
            if (_scroller.DropDownTabPages != null)
            {
                _scroller.DropDownTabPages.LoadValue(TabPages.Cast<TabPage>().ToList());
                _scroller.ShowDropDownTabPages();
            }
        }

        private void Scroller_OpenTabpage(object sender, TabPage tabPage)
        {
            if (tabPage == null) return;
            SelectedTab = tabPage;
            _indexActive = SelectedIndex;
            MIVENORTreeNode node = TabPages[_indexActive].Tag as MIVENORTreeNode;
            OnSelectedTabChanged?.Invoke(node);
        }

        /// <summary>
        /// After closing a page from the drop-down, the list is refilled, or hidden if no pages
        /// remain.
        /// </summary>
        private void Scroller_CloseTabpage(object sender, TabPage tabPage)
        {
            CloseTabPage(tabPage);
            if (_scroller.DropDownTabPages == null) return;
            if (TabPages.Count > 0)
            {
                _scroller.DropDownTabPages.LoadValue(TabPages.Cast<TabPage>().ToList());
            }
            else
            {
                HideDropDownTabPage();
            }
        }

        /// <summary>
        /// Closes a page given directly, as used by middle click and the drop-down. A page is
        /// ignored while a script runs, when it has no tag, or when its id is 0 or not listed in
        /// TabIds.
        /// </summary>
        private void CloseTabPage(TabPage tabPage)
        {
            if (AppSettingUtils.IsRunScript) return;
            if (tabPage == null || tabPage.Tag == null) return;
            int pageId = GetTabPageID(tabPage);
            if (pageId == 0 || !TabIds.Contains(pageId))
            {
                return;
            }

            CustomPanel? panel = tabPage.Controls.OfType<CustomPanel>().FirstOrDefault();
            MIVENORLogView? logView = panel?.Controls.OfType<MIVENORLogView>().FirstOrDefault();
            logView?.ClearTreeNode();
            TabPages.Remove(tabPage);
            tabPage.Dispose();
            // The index is read from TabIds before the id is removed. Because the two lists are
            // aligned, it is the position the page held.
            int removeIndex = TabIds.IndexOf(pageId);
            TabIds.Remove(pageId);
            if (TabCount < 1)
            {
                _indexActive = -1;
                OnSelectedTabChanged?.Invoke(null);
                return;
            }

            // If the active page was closed, its left neighbour is selected, or index 0 when it
            // was first: Math.Max(0 - 1, 0) = 0. Otherwise only _indexActive is synced to the
            // control's selection.
            if (_indexActive == removeIndex)
            {
                var selectedIndex = Math.Max((_indexActive - 1), 0);
                SelectedIndex = selectedIndex;
                _indexActive = SelectedIndex;
                MIVENORTreeNode node = TabPages[_indexActive].Tag as MIVENORTreeNode;
                OnSelectedTabChanged?.Invoke(node);
            }
            else
            {
                _indexActive = SelectedIndex;
            }
        }

        /// <summary>
        /// Rebuilds a page's id using the same schemes the open paths use. 0 means no tag or an
        /// unknown tag type, and callers treat 0 as not tracked.
        /// </summary>
        private int GetTabPageID(TabPage tabPage)
        {
            object? tag = tabPage?.Tag;
            if (tag == null) return 0;
            return tag switch
            {
                string strVal => MIVENOREncryption.GetHashCode(strVal),
                Log logVal => MIVENOREncryption.GetHashCode(logVal.CreatedAt.ToString("yyyy-MM-dd HH:mm:ss.fff")),
                MIVENORTreeNode nodeVal => nodeVal.NodeType.Id,
                _ => 0
            };
        }
        /// <summary>
        /// Pages are checked one at a time, each awaiting its own name lookup, and only non-empty
        /// names equal to projectName are kept.
        /// </summary>
        private async Task<List<TabPage>> GetListTabPageReference(string projectName, bool isTableReference = true)
        {
            var result = new List<TabPage>();
            foreach (TabPage tabPage in this.TabPages)
            {
                string nameProject = await GetProjectNameByTabPage(tabPage, isTableReference);
                if (!string.IsNullOrEmpty(nameProject) && nameProject == projectName)
                {
                    result.Add(tabPage);
                }
            }
            return result;
        }
        #endregion


        #region Get project name reference

        /// <summary>
        /// In table mode the name is the part of a table page's title before ':', and the trimmed
        /// title must split into exactly two parts. In the other mode it comes from a folder
        /// export's FolderName split the same way, or else from the first log entry for the result
        /// model's command when that entry's Command is OPEN. In that case the name is read from
        /// its JSON CommandOptions. An empty string means no match.
        /// </summary>
        private async Task<string> GetProjectNameByTabPage(TabPage tabPage, bool isTableReference = true)
        {
            string result = "";
            MIVENORTreeNode node = tabPage?.Tag as MIVENORTreeNode;
            if (node != null)
            {
                if (node.NodeType.ObjectType == ObjectType.TABLE && isTableReference)
                {
                    string[] arrStr = tabPage.Text.Trim().Split(':');
                    if (arrStr.Length == 2)
                    {
                        result = arrStr[0].Trim();
                    }
                }
                else
                {
                    if (node.Tag != null && isTableReference == false)
                    {
                        var folderExecNodeType = node.Tag as FolderExportExecResModel;
                        if (folderExecNodeType != null)
                        {
                            string[] arrStr = folderExecNodeType?.FolderName?.Trim().Split(':');
                            if (arrStr != null && arrStr.Length == 2)
                            {
                                result = arrStr[0].Trim();
                            }
                        }
                        else
                        {
                            var command = GetCommand(node.Tag);
                            if (!string.IsNullOrEmpty(command))
                            {
                                var lstLog = await _logService.GetLogByCommand(command);
                                var log = lstLog?.FirstOrDefault();
                                if (log?.Command == "OPEN")
                                {
                                    result = JsonSerializer.Deserialize<BaseParsedScript>(log.CommandOptions)?.ReferenceProjectName ?? "";
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        #endregion



        #region Drag & Drop TabPage
        /// <summary>
        /// Uses the current cursor position rather than an event's location, so it also works while
        /// a drag is in progress.
        /// </summary>
        private TabPage? GetPointedTab()
        {
            for (int i = 0; i < TabPages.Count; i++)
            {
                if (GetTabRect(i).Contains(PointToClient(Cursor.Position)))
                {
                    return TabPages[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Swaps two pages and their ids so both lists stay aligned, and moves the selection with
        /// the page it was on. For example, pages A, B, C with A selected, swapped with C, give C,
        /// B, A with index 2 selected.
        /// </summary>
        private void SwapTabPages(TabPage src, TabPage dst)
        {
            if (null == src || null == dst)
            {
                return;
            }

            int srcIndex = TabPages.IndexOf(src);
            int dstIndex = TabPages.IndexOf(dst);

            if (-1 == srcIndex || -1 == dstIndex)
            {
                return;
            }

            int srcId = TabIds[srcIndex];
            int dstId = TabIds[dstIndex];
            TabIds[dstIndex] = srcId;
            TabIds[srcIndex] = dstId;

            TabPages[dstIndex] = src;
            TabPages[srcIndex] = dst;


            if (SelectedIndex == srcIndex)
            {
                SelectedIndex = dstIndex;
            }
            else if (SelectedIndex == dstIndex)
            {
                SelectedIndex = srcIndex;
            }
            _indexActive = SelectedIndex;
            Refresh();
        }
        #endregion

        #region Windowns process
        protected override void Dispose(bool disposing)
        {
            // The native up-down handle is released before the base disposal runs.
            if (disposing && UpDown != null)
                UpDown.ReleaseHandle();
            base.Dispose(disposing);
        }
        [DllImport("user32")]
        private static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        private const int WM_Create = 1, WM_PARENTNOTIFY = 0x210, WM_SETCURSOR = 0x20,
            WM_SETFONT = 0x30, WM_FONTCHANGE = 0x1d;

        #endregion
        /// <summary>
        /// Returns the Cmd text of the result models that carry one, and null for any other tag, in
        /// which case GetProjectNameByTabPage skips the log lookup.
        /// </summary>
        private string GetCommand(object tag)
        {
            return tag switch
            {
                HistogramExecResModel x => x.Cmd,
                DeviationExecResModel x => x.Cmd,
                StratifyExecResModel x => x.Cmd,
                SummaryExecResModel x => x.Cmd,
                AgeExecResModel x => x.Cmd,
                SampleEvaluationExecResModel x => x.Cmd,
                CrossTotalExecResModel x => x.Cmd,
                GapsExecuteModel x => x.Cmd,
                SampleExecResModel x => x.Cmd,
                SequenceExecResModel x => x.Cmd,
                BenfordExecuteModel x => x.Cmd,
                VerifyExecResModel x => x.Cmd,
                DuplicatesExecResModel x => x.Cmd,
                ExportExecResModel x => x.Cmd,
                _ => null
            };
        }

    }
}

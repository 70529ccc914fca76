/*
 * Draws a custom tab strip and hosts each tab's content control inside ContentPanel, where every
 * open tab's control stays docked and SelectTab brings the chosen one to the front. OpenTabByType
 * turns a tree node into a script editor, table view, log view or result preview and passes it to
 * AddTabTreeNode, which appends a TabItem and selects it. SelectTab, RecalcLayout and
 * EnsureTabVisible then keep the header scroll offset and each tab's Bounds in step. The mouse,
 * keyboard and drag handlers hit-test against those Bounds, and pinned tabs are kept as a leading
 * run of _tabs that is mirrored in _tabsPined. The close paths run CleanupAfterTabPageClose, which
 * saves scripts or clears table filters, before they dispose the content, and the constructor
 * registers the control with the event bus under names that match several public methods here.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Forms;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Impl;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using Models;
using GarbeRa.UI.Forms;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen.Treeview;
using GarbeRa.UI.Utils;
using TalraRen.CustomControl;

namespace GarbeRa.UI.TalraRen.CustomControl;

public class MIVENORTabControlV2 : Control
{
    /// <summary>
    /// Signature of OnBtnSubmitSuccess, which is raised with a boolean true as the sender when a
    /// script editor created by OpenTabByType reports a successful execution.
    /// </summary>
    public delegate void MIVENOROnBtnSubmitSuccessEventHandler(object sender, EventArgs e);

    /// <summary>
    /// Signature of OpenNode, which asks a subscriber to open a node; OpenScriptFileAndShowError
    /// raises it with IsClickByUser false and passes the error model along so the error can be
    /// marked once the script is open.
    /// </summary>
    public delegate void MIVENORTreeviewEventHandle(MIVENORTreeNode node, bool IsClickByUser = true, bool IsSeletedTabByClickNode = false, ScriptErrorModel scriptErrorModel = null);

    // Outer panel: TabHeader + ContentPanel
    public Panel ContentPanel { get; } = new() { Dock = DockStyle.Fill };

    /// <summary>
    /// Windows message that SelectTab sends to the content's parent to switch its repainting off
    /// and on around the z-order swap.
    /// </summary>
    private const int WM_SETREDRAW = 0x000B;
    /// <summary>
    /// Strip background; it is also used to repaint the action-button zone and to clear the whole
    /// control at the start of OnPaint.
    /// </summary>
    private readonly Color _colorStrip = Color.FromArgb(76, 92, 129);
    private readonly Color _colorActive = Color.White;
    private readonly Color _colorHover = Color.FromArgb(110, 126, 165);
    /// <summary>
    /// Same value as the strip colour, so inactive tabs blend into the strip and only the hovered
    /// tab and the white active tab stand out.
    /// </summary>
    private readonly Color _colorInactive = Color.FromArgb(76, 92, 129);
    /// <summary>
    /// Dark text is drawn only on the active tab, whose background is white; inactive tabs use the
    /// light colour below.
    /// </summary>
    private readonly Color _colorText = Color.FromArgb(32, 33, 36);
    private readonly Color _colorTextInact = Color.FromArgb(240, 240, 240);
    /// <summary>
    /// Display order of the tabs, from left to right. The pinned tabs always occupy indexes 0 to
    /// _tabsPined.Count - 1, and layout, dragging and keyboard navigation all read this order.
    /// </summary>
    private readonly List<TabItem> _tabs = [];
    /// <summary>
    /// The item order set in InitTabContextMenu matters, because UpdateTabContextMenu toggles items
    /// by index 0, 1 and 2.
    /// </summary>
    private ContextMenuStrip _tabContextMenu;

    /// <summary>
    /// The tab whose content is in front. It is null only when no tabs are open or after
    /// CloseAllTabs.
    /// </summary>
    private TabItem _activeTab;
    /// <summary>
    /// The tab under the cursor at the last right click. The context menu actions act on this tab,
    /// not on _activeTab.
    /// </summary>
    private TabItem _rightClickedTab;
    private TabItem _hoverTab;
    /// <summary>
    /// Set only when the cursor is inside the close glyph of a tab; DrawCloseButton then paints a
    /// tinted circle behind that glyph.
    /// </summary>
    private TabItem _closeHoverTab;
    // Tab
    private const int TAB_MIN_WIDTH = 90;
    /// <summary>
    /// Logical sizes such as this one are passed through FunctionUtils.GetPixel before use, so
    /// every drawn size follows that scaling.
    /// </summary>
    private const int TAB_HEIGHT = 31;
    private const int TAB_GAP = 2;
    private const int CLOSE_BTN_SIZE = 16;
    private const int CLOSE_BTN_MARGIN = 8;
    /// <summary>
    /// A radius of 0 makes RoundedTopRect return a plain rectangle, so tabs are currently drawn
    /// square.
    /// </summary>
    private const int CORNER_RADIUS = 0;
    private const int ICON_SIZE = 16;

    // Vùng ACTION BUTTONS (Zone 2)
    private const int ACTION_ZONE_WIDTH = 130;
    private const int ACTION_BTN_W = 28;
    private const int ACTION_BTN_H = 28;
    /// <summary>
    /// 1 means Previous, 2 Next, 3 the tab list and 4 Close all; -1 means no action button is
    /// hovered. OnMouseDown, the painter and the tooltip all read this value.
    /// </summary>
    private int _hoverActionBtnIdx = -1;

    // Scroll tab
    private int _scrollOffset;
    /// <summary>
    /// Hit rectangles of the four action buttons. RecalcLayout recomputes them on every layout,
    /// even when no tabs are open.
    /// </summary>
    private Rectangle _btnPrev, _btnNext, _btnList, _btnCloseAll;

    // Kéo tab
    private bool _dragging;
    /// <summary>
    /// The tab being dragged. OnPaint skips it in the normal passes and draws a ghost copy at the
    /// cursor instead.
    /// </summary>
    private TabItem _dragTab;
    private int _dragCurrentX;
    /// <summary>
    /// Distance from the tab's left edge to the point where it was grabbed. For example, a grab at
    /// x=130 on a tab starting at x=100 gives 30, so the ghost is drawn at cursor X minus 30.
    /// </summary>
    private int _dragTabOffset;

    // tooltip
    private ToolTip _toolTip = new ToolTip { InitialDelay = 500 };
    // pin
    private readonly List<TabItem> _tabsPined = [];
    /// <summary>
    /// Set when the cursor is inside a tab's pin glyph; DrawPinIcon paints a tinted circle behind
    /// it.
    /// </summary>
    private TabItem _pinnedHoverTab;
    /// <summary>
    /// Stroke colour for the chevrons and the X drawn by DrawIconAction.
    /// </summary>
    private readonly Color _colorScrollBtn = Color.FromArgb(255, 255, 255);

    /// <summary>
    /// Declared with a bool return type; only the side effect is used, to toggle redraw on a window
    /// handle.
    /// </summary>
    [DllImport("user32.dll")]
    private static extern bool SendMessage(IntPtr hWnd, int msg, bool wParam, int lParam);

    public TabItem SelectedTab => _activeTab;
    /// <summary>
    /// Returns the internal list itself, not a copy, so callers see the live order and can change
    /// it.
    /// </summary>
    public List<TabItem> ListTab => _tabs;
    /// <summary>
    /// Raised with the tab and a flag that SelectTab passes through as fromNavigator. It is raised
    /// with a null tab when the last tab closes, when all tabs are closed, and after a log detail
    /// tab opens.
    /// </summary>
    public event EventHandler<(TabItem Tab, bool FromNavigator)> TabSelected;
    public event MIVENOROnBtnSubmitSuccessEventHandler OnBtnSubmitSuccess;
    public event MIVENORTreeviewEventHandle OpenNode;
    public event EventHandler<TabItem> TabClosed;
    /// <summary>
    /// Forwards the action and detail strings raised by MIVENORLogDetail views that
    /// OpenTabDetailLog creates.
    /// </summary>
    public event Action<string, string> TabControlActionRequested;

    public MIVENORTabControlV2()
    {
        // User painting combined with optimized double buffering lets OnPaint draw the whole strip
        // itself. ResizeRedraw repaints it on every size change.
        SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        // Selectable lets the control take focus when clicked, and OnKeyDown depends on that
        // focus.
        SetStyle(ControlStyles.Selectable, true);
        BackColor = _colorStrip;
        Font = new Font("Segoe UI", 9f);
        ContentPanel.BackColor = Color.White;
        ContentPanel.Font = new Font("Segoe UI", 9f);
        // Hooks MouseDown on the panel and on every descendant, so a click anywhere inside tab
        // content raises TabSelected for the active tab.
        RegisterContentPanelEvents(ContentPanel);
        _tabContextMenu = new ContextMenuStrip();
        InitTabContextMenu();
        EnableDoubleBuffering(ContentPanel);
        // Registers this control under the names GetInfoTabPages, TriggerSaveFileScp,
        // TriggerSaveAllScriptFile, TriggerReloadFileScp, TriggerRemoveExistChartIdFileScp,
        // TriggerCloseTab and OpenScriptFileAndShowError, which are the names of public methods in
        // this class.
        EventBusService.Instance.Register(this, "GetInfoTabPages");
        EventBusService.Instance.Register(this, "TriggerSaveFileScp");
        EventBusService.Instance.Register(this, "TriggerSaveAllScriptFile");
        EventBusService.Instance.Register(this, "TriggerReloadFileScp");
        EventBusService.Instance.Register(this, "TriggerRemoveExistChartIdFileScp");
        EventBusService.Instance.Register(this, "TriggerCloseTab");
        EventBusService.Instance.Register(this, "OpenScriptFileAndShowError");
    }

    /// <summary>
    /// Walks the control tree recursively. It also subscribes to ControlAdded, so children added
    /// later, such as a view that builds its controls lazily, get the same MouseDown hook.
    /// </summary>
    private void RegisterContentPanelEvents(Control control)
    {
        control.MouseDown += ContentPanel_MouseDown;
        control.ControlAdded += ContentPanel_ControlAdded;
        control.ControlRemoved += ContentPanel_ControlRemoved;

        foreach (Control child in control.Controls)
        {
            RegisterContentPanelEvents(child);
        }
    }

    /// <summary>
    /// Extends the hooks to a control that has just been added anywhere under ContentPanel,
    /// together with its existing children.
    /// </summary>
    private void ContentPanel_ControlAdded(object? sender, ControlEventArgs e)
    {
        RegisterContentPanelEvents(e.Control);
    }

    private void ContentPanel_ControlRemoved(object? sender, ControlEventArgs e)
    {
        UnregisterContentPanelEvents(e.Control);
    }

    /// <summary>
    /// Exact mirror of RegisterContentPanelEvents. It runs when a control leaves the tree and from
    /// Dispose, so removed controls no longer call back into this tab control.
    /// </summary>
    private void UnregisterContentPanelEvents(Control control)
    {
        control.MouseDown -= ContentPanel_MouseDown;
        control.ControlAdded -= ContentPanel_ControlAdded;
        control.ControlRemoved -= ContentPanel_ControlRemoved;

        foreach (Control child in control.Controls)
        {
            UnregisterContentPanelEvents(child);
        }
    }

    /// <summary>
    /// Any mouse press inside the content re-announces the active tab through TabSelected with
    /// FromNavigator false. The value passed is null when no tab is open.
    /// </summary>
    private void ContentPanel_MouseDown(object? sender, MouseEventArgs e)
    {
        MIVENORTabControl_ClickControl(_activeTab);
    }

    /// <summary>
    /// DoubleBuffered is protected on Control, so it is set through reflection; if the property
    /// lookup returns null, nothing is changed.
    /// </summary>
    private static void EnableDoubleBuffering(Control control)
    {
        var prop = typeof(Control).GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance);
        prop?.SetValue(control, true);
    }

    /// <summary>
    /// Finds the open tab whose Id equals the hash of the given table path and returns that table
    /// view's column count. It returns -1 when no tabs are open, when no tab matches, or when the
    /// matching tab's content is not a MIVENORTableDataView.
    /// </summary>
    public int GetCountColumn(string openingTablePath)
    {
        if (_tabs.Count > 0)
        {
            var tabId = MIVENOREncryption.GetHashCode(openingTablePath);
            if (_tabs.Any(s => s.Id == tabId))
            {
                var indexTab = _tabs.FindIndex(s => s.Id == tabId);
                if (indexTab == -1) return -1;

                if (_tabs[indexTab].Content is MIVENORTableDataView dataView)
                {
                    return dataView.GetCountColumn();
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// Opens or focuses the tab for a tree node. When isSeletedTabByClickNode is false it reuses an
    /// existing tab for SCRIPT, LOG, TABLE and PREVIEW nodes, or builds new content by object type.
    /// When it is true it only focuses an existing SCRIPT, LOG or TABLE tab and never creates one.
    /// </summary>
    public async void OpenTabByType(MIVENORTreeNode node, bool isClickByUser, bool isSeletedTabByClickNode = false, ScriptErrorModel? scriptErrorModel = null, int? lineNumber = null)
    {
        int? lineToNavigate = null!;
        string? textToSearch = null;

        // A node whose Tag is an (int?, string) tuple carries a line and a search text. A new
        // script editor uses them once its web view is ready.
        if (node.Tag is ValueTuple<int?, string> tuple)
        {
            lineToNavigate = tuple.Item1;
            textToSearch = tuple.Item2;
        }

        if (!isSeletedTabByClickNode)
        {
            // These four types allow one tab per node Id. Every other type falls through and opens
            // a new tab on each call.
            if (node.NodeType.ObjectType == ObjectType.SCRIPT || node.NodeType.ObjectType == ObjectType.LOG ||
                node.NodeType.ObjectType == ObjectType.TABLE || node.NodeType.ObjectType == ObjectType.PREVIEW)
            {
                // Mỗi node chỉ có một Tab duy nhất
                if (_tabs.Any(s => s.Id == node.NodeType.Id))
                {
                    var openedTab = _tabs.FindIndex(s => s.Id == node.NodeType.Id);
                    var tab = _tabs[openedTab];
                    // Focuses the existing tab. If a lineNumber argument was given for a script,
                    // the editor jumps there. This path uses the lineNumber parameter, while a
                    // newly created editor uses the line taken from the Tag tuple.
                    SelectTab(tab, isClickByUser);

                    if (node.NodeType.ObjectType == ObjectType.SCRIPT && lineNumber.HasValue)
                    {
                        if (_activeTab != null && _activeTab.Content is MIVENORScriptEditor editorTab)
                        {
                            await editorTab.NavigateToLine(lineNumber.Value, textToSearch);
                        }
                    }

                    return;
                }
            }

            // Builds the tab title as "Project: fileName" when the node has a project name,
            // otherwise just the file name without its extension.
            var titleName = ConvertTitleTabPage(node.NodeType.Url, node.NodeType.ProjectName);
            switch (node.NodeType.ObjectType)
            {
                case ObjectType.SCRIPT:
                {
                    if (!_tabs.Any(s => s.Id == node.NodeType.Id))
                    {
                        var editor = new MIVENORScriptEditor(node.NodeType.Url);
                        // Re-raises the editor's execution success as OnBtnSubmitSuccess, with
                        // true as the sender.
                        editor.OnExecuteSuccess += (o, e) =>
                        {
                            OnBtnSubmitSuccess?.Invoke(true, EventArgs.Empty);
                        };
                        AddTabTreeNode(titleName, node, editor, Resources.icon_script, isClickByUser);

                        // Line navigation and error marking wait for OnWebViewReady because the
                        // editor content lives in a web view. ShowErrorInScript is called even
                        // when scriptErrorModel is null.
                        editor.OnWebViewReady += async () =>
                        {
                            if (lineToNavigate.HasValue)
                            {
                                await editor.NavigateToLine(lineToNavigate.Value, textToSearch);
                            }
                            await editor.ShowErrorInScript(scriptErrorModel);
                        };
                    }
                    break;
                }
                case ObjectType.LOG:
                {
                    // Sử dụng CustomPanel và container MIVENORLogView
                    var panel = new CustomPanel
                    {
                        Dock = DockStyle.Fill,
                        AutoScroll = true,
                        BackColor = Color.White,
                        Padding = new Padding(0)
                    };
                    // Đệm (buffering)
                    panel.SetDoubleBuffer(true);

                    // LogTreeClickEvent routes clicks on log entries to OpenTabDetailLog, which
                    // opens or focuses a separate detail tab for each entry group.
                    var logView = new MIVENORLogView(node.NodeType.Url, false)
                    {
                        BorderStyle = BorderStyle.None,
                        LogTreeClickEvent = OpenTabDetailLog,
                        Scrollable = true,
                        Dock = DockStyle.Fill
                    };
                    panel.Controls.Add(logView);

                    AddTabTreeNode(titleName, node, panel, Resources.icon_log, isClickByUser);

                    break;
                }
                case ObjectType.PREVIEW:
                {
                    // A preview node opens the file with the shell's default application and
                    // creates no tab. If the file does not exist, the switch ends without opening
                    // anything.
                    if (File.Exists(node.NodeType.Url))
                    {
                        Process.Start(new ProcessStartInfo
                        {
                            FileName = node.NodeType.Url,
                            UseShellExecute = true
                        });
                        return;
                    }

                    break;
                }
                case ObjectType.TABLE:
                {
                    var sourceInfo = new TableSourceInfo
                    {
                        TablePath = node.NodeType.Url,
                        IsReferenceTable = node.NodeType.IsReference,
                        ProjectName = node.NodeType.ProjectName
                    };

                    // The node's IfStm filter is handed to the new view and then cleared on the
                    // node, so a later open of the same node reads the table without that filter.
                    var file = new MIVENORTableDataView(node.NodeType.Url, node.columnsHidden, sourceInfo, node.NodeType.IfStm);
                    AddTabTreeNode(titleName, node, file, Resources.icon_table, isClickByUser);
                    node.NodeType.IfStm = ""; // clear if to not affect to next read
                    break;
                }
                case ObjectType.SUMMARIZE:
                {
                    // Each result-preview case casts node.Tag to a fixed model type. The Tag must
                    // hold that exact model, or the cast throws before any tab is created.
                    var resView = new MIVENORCmdResultPreview((SummaryExecResModel)node.Tag!);
                    // Marks the node as a preview screen before its tab is added.
                    node.IsPreviewScreen = true;
                    AddTabTreeNode(titleName, node, resView, Resources.icon_summary, isClickByUser);
                    break;
                }
                case ObjectType.AGE:
                {
                    var resView = new MIVENORCmdResultPreview((AgeExecResModel)node.Tag!);
                    node.IsPreviewScreen = true;
                    AddTabTreeNode(titleName, node, resView, Resources.icon_age, isClickByUser);
                    break;
                }
                case ObjectType.EVALUATE:
                {
                    var resView = new MIVENORCmdResultPreview((SampleEvaluationExecResModel)node.Tag!);
                    node.IsPreviewScreen = true;
                    AddTabTreeNode(titleName, node, resView, Resources.Evaluation_of_samples, isClickByUser);
                    break;
                }
                case ObjectType.SAMPLE:
                {
                    var resView = new MIVENORCmdResultPreview((SampleExecResModel)node.Tag!);
                    node.IsPreviewScreen = true;
                    AddTabTreeNode(titleName, node, resView, Resources.Evaluation_of_samples, isClickByUser);
                    break;
                }
                case ObjectType.CROSSTAB:
                {
                    var resView = new MIVENORCmdResultPreview((CrossTotalExecResModel)node.Tag!);
                    node.IsPreviewScreen = true;
                    AddTabTreeNode(titleName, node, resView, Resources.icon_crosstab, isClickByUser);
                    break;
                }
                case ObjectType.EXTRACT_EXCELINFO:
                {
                    // Unlike the other result previews, this case does not set IsPreviewScreen on
                    // the node.
                    var resView = new MIVENORCmdExtractExcelInfoPreview((ExtractExcelInformationExecResModel)node.Tag!);
                    AddTabTreeNode(titleName, node, resView, Resources.icon_extract_excel_information, isClickByUser);
                    break;
                }
                case ObjectType.EXPORT:
                {
                    // With a result model in Tag, the export is shown as a preview tab. Without
                    // one, the node's file is opened with the shell and no tab is created.
                    if (node.Tag != null)
                    {
                        var resView = new MIVENORCmdExportPreview((ExportExecResModel)node.Tag!);
                        AddTabTreeNode(titleName, node, resView, Resources.icon_export, isClickByUser);
                    }
                    else
                    {
                        if (File.Exists(node.NodeType.Url))
                        {
                            Process.Start(new ProcessStartInfo
                            {
                                FileName = node.NodeType.Url,
                                UseShellExecute = true
                            });
                            return;
                        }
                    }

                    break;
                }
                case ObjectType.FOLDER_EXPORT:
                {
                    if (node.Tag != null)
                    {
                        var resView = new MIVENORCmdExportPreview((FolderExportExecResModel)node.Tag!);
                        AddTabTreeNode(titleName, node, resView, Resources.icon_export_folder, isClickByUser);
                    }
                    else
                    {
                        if (File.Exists(node.NodeType.Url))
                        {
                            Process.Start(new ProcessStartInfo
                            {
                                FileName = node.NodeType.Url,
                                UseShellExecute = true
                            });
                            return;
                        }
                    }

                    break;
                }
                case ObjectType.GAPS:
                {
                    var resView = new MIVENORCmdResultPreview((GapsExecuteModel)node.Tag!);
                    node.IsPreviewScreen = true;
                    AddTabTreeNode(titleName, node, resView, Resources.icon_gap, isClickByUser);
                    break;
                }
                case ObjectType.SEQUENCE:
                {
                    var resView = new MIVENORCmdResultPreview((SequenceExecResModel)node.Tag!);
                    node.IsPreviewScreen = true;
                    AddTabTreeNode(titleName, node, resView, Resources.icon_sequence, isClickByUser);
                    break;
                }
                case ObjectType.BENFORD:
                {
                    var resView = new MIVENORCmdResultPreview((BenfordExecuteModel)node.Tag!);
                    node.IsPreviewScreen = true;
                    AddTabTreeNode(titleName, node, resView, Resources.icon_benford, isClickByUser);
                    break;
                }
                case ObjectType.VERIFY:
                {
                    var resView = new MIVENORCmdResultPreview((VerifyExecResModel)node.Tag!);
                    node.IsPreviewScreen = true;
                    AddTabTreeNode(titleName, node, resView, Resources.icon_verify, isClickByUser);
                    break;
                }
                case ObjectType.DOCUMENT:
                {
                    var resView = new MIVENORCmdExportPreview((DocumentExecuteModel)node.Tag!);
                    AddTabTreeNode(titleName, node, resView, Resources.icon_document, isClickByUser);
                    break;
                }
                case ObjectType.DUPLICATES:
                {
                    var resView = new MIVENORCmdResultPreview((DuplicatesExecResModel)node.Tag!);
                    node.IsPreviewScreen = true;
                    AddTabTreeNode(titleName, node, resView, Resources.icon_duplicate, isClickByUser);
                    break;
                }
                case ObjectType.TEMPLATE_IMPORT:
                {
                    var resView = new MIVENORCmdResultPreview((TemplateImportExecResModel)node.Tag!);
                    node.IsPreviewScreen = true;
                    AddTabTreeNode(titleName, node, resView, Resources.icon_template_import, isClickByUser);
                    break;
                }
                case ObjectType.HISTOGRAM:
                {
                    var resView = new MIVENORCmdResultPreview((HistogramExecResModel)node.Tag!);
                    node.IsPreviewScreen = true;
                    AddTabTreeNode(titleName, node, resView, Resources.icon_histogram, isClickByUser);
                    break;
                }
                case ObjectType.DEVIATION:
                {
                    var resView = new MIVENORCmdResultPreview((DeviationExecResModel)node.Tag!);
                    node.IsPreviewScreen = true;
                    AddTabTreeNode(titleName, node, resView, Resources.icon_deviation, isClickByUser);
                    break;
                }
                case ObjectType.STRATIFY:
                {
                    var resView = new MIVENORCmdResultPreview((StratifyExecResModel)node.Tag!);
                    node.IsPreviewScreen = true;
                    AddTabTreeNode(titleName, node, resView, Resources.icon_stratify, isClickByUser);
                    break;
                }
                // Any object type not listed above opens nothing.
                default: return;
            }
        }
        else
        {
            // Đi tới Tab đang mở
            if (node.NodeType.ObjectType == ObjectType.SCRIPT || node.NodeType.ObjectType == ObjectType.LOG ||
                node.NodeType.ObjectType == ObjectType.TABLE)
            {
                // This is the focus-only path, so no content is created and nothing happens if the
                // node's tab is not already open.
                if (_tabs.Any(s => s.Id == node.NodeType.Id))
                {
                    var oldTab = _tabs.FindIndex(s => s.Id == node.NodeType.Id);
                    var tab = _tabs[oldTab];
                    SelectTab(tab, isClickByUser);
                }
            }
        }
    }
    // =====================================================
    // RECEIVER
    // =====================================================
    public void AddTabTreeNode(string title, object node, Control? content = null, Image? icon = null, bool isClickByUser = false)
    {
        // A missing content control is replaced by a plain white panel, so every TabItem has a
        // control that can be docked.
        content ??= new Panel { BackColor = Color.White };
        content.Dock = DockStyle.Fill;
        ContentPanel.Controls.Add(content);
        content.BringToFront();
        var tabItem = new TabItem(title, content, icon, node);
        _tabs.Add(tabItem);
        SelectTab(tabItem, isClickByUser);
        RecalcLayout();
        Invalidate();
    }

    /// <summary>
    /// Points the first table view whose Id equals the node's Id at the node's current Url. Other
    /// views are left unchanged.
    /// </summary>
    public void SetUrlTableView(MIVENORTreeNode node)
    {
        foreach (var view in ContentPanel.Controls.OfType<MIVENORTableDataView>())
        {
            if (node.NodeType.Id != view.Id) continue;
            view.SetPathTableDataView(node.NodeType.Url);
            break;
        }
    }

    public void HideDropDownTabPage()
    {
        if (_tabContextMenu?.Visible == true)
        {
            _tabContextMenu.Close();
        }
    }

    /// <summary>
    /// Raises TabSelected for the given tab with FromNavigator false. Callers pass _activeTab,
    /// which may be null.
    /// </summary>
    public void MIVENORTabControl_ClickControl(TabItem node)
    {
        TabSelected?.Invoke(this, (node, false));
    }
    /// <summary>
    /// The second parameter is passed as SelectTab's fromNavigator flag, not as a condition.
    /// Nothing happens when no tab holds a tree node with the same Id.
    /// </summary>
    public void SwitchToTabIfOpen(MIVENORTreeNode node, bool SwitchToTabIfOpen)
    {
        var tab = _tabs.FirstOrDefault(tab =>
        tab.Node is MIVENORTreeNode treeNode
        && treeNode.NodeType.Id == node.NodeType.Id);
        if (tab != null)
        {
            SelectTab(tab, SwitchToTabIfOpen);
        }
    }

    /// <summary>
    /// Ids are compared with each tab's tree node NodeType.Id. Tabs whose Node is not a
    /// MIVENORTreeNode, such as log detail tabs, are never closed here.
    /// </summary>
    public async Task CloseTabPage(List<int> tabIds)
    {
        if (tabIds == null || tabIds.Count == 0) return;

        var tabsToClose = _tabs
            .Where(tab => tab.Node is MIVENORTreeNode treeNode && tabIds.Contains(treeNode.NodeType.Id))
            .ToList();

        await CloseMultipleTabs(tabsToClose);
    }

    /// <summary>
    /// Applies the loading cover only to the first script editor in tab order, and only while some
    /// tab is active.
    /// </summary>
    public void ShowLoadingScriptEditor(bool value = true)
    {
        if (_tabs.Count == 0 || _activeTab == null) return;

        foreach (var v in _tabs)
        {
            if (v.Content is MIVENORScriptEditor editor)
            {
                editor.ShowLoadingScriptEditor(value);
                return;
            }
        }
    }

    /// <summary>
    /// Shows or hides the loading cover of the script tab open on one file (the navigator does
    /// this while it renames that script).
    /// </summary>
    public void ShowLoadingScriptEditor(bool value, string filePath)
    {
        if (string.IsNullOrEmpty(filePath)) return;
        // The file path is compared with the node's Url without regard to case, so a match does
        // not depend on letter case.
        var tab = _tabs.FirstOrDefault(t => t.Node is MIVENORTreeNode node && node.NodeType != null && string.Equals(node.NodeType.Url, filePath, StringComparison.OrdinalIgnoreCase));
        if (tab?.Content is MIVENORScriptEditor editor)
        {
            editor.ShowLoadingScriptEditor(value);
        }
    }

    /// <summary>
    /// Hàm để Dùng trong trường hợp chuột phải vào mở ra tab Page
    /// </summary>
    /// <param name="node"></param>
    public void ExpandNodeTabPage(MIVENORTreeNode node)
    {
        foreach (var tab in _tabs)
        {
            if (tab.Id == node.NodeType.Id)
            {
                node.EnsureVisible();
                return;
            }
        }
    }
    /// <summary>
    /// Lưu tất cả file Script bao gồm những file được là con của file khác
    /// </summary>
    /// <returns></returns>
    public async Task SaveAllScript()
    {
        // The flag is set before the saves and read again after them. Only if it is still true
        // does the application hide the main form, log the end of work and exit.
        Program.closeAppOnSave = true;
        foreach (var tab in _tabs)
        {
            // The exact type test skips tabs whose Node is a log entry or any subclass of
            // MIVENORTreeNode.
            if (tab.Node == null || tab.Node.GetType() != typeof(MIVENORTreeNode))
                continue;

            var node = (MIVENORTreeNode)tab.Node;

            // chỉ lưu script
            if (node.NodeType.ObjectType != ObjectType.SCRIPT)
                continue;

            if (tab.Content is MIVENORScriptEditor editor)
            {
                await editor.SaveScript(Path.GetFileNameWithoutExtension(node.NodeType.Url));
            }
        }

        if (Program.closeAppOnSave == true)
        {
            (FindForm() as MainForm)?.Hide();
            var logService = ServiceProvider.GetService<IHandleLogService>();
            // Stores the end time as a UTC Windows file time converted to a string.
            AppSettingUtils.AppEndTime = DateTime.UtcNow.ToFileTimeUtc().ToString();
            logService?.WriteUserLogFile(nameof(LogActionType.CompletedWork), new LogCommandModel());
            // The user log is sent before Application.Exit. logService is dereferenced here
            // without the null check used on the line above.
            await logService.SendUserLog(nameof(LogFolder.LogProject));
            Application.Exit();
        }
    }

    // GET INFO CÁC TAB PAGE
    public (List<TabItem>, TabItem) GetInfoTabPages()
    {
        return (_tabs, _activeTab);
    }

    // Khi chạy Button Run All hoặc RUn Step by Step sẽ tính năng lưu tất cả 
    public async void TriggerSaveAllScriptFile(object obj)
    {
        await MIVENORScriptEditor.SaveAllTabs(_tabs);
    }

    public async void TriggerCloseTab(string fullPathClose)
    {
        if (string.IsNullOrEmpty(fullPathClose))
            return;

        // Normalises to a full path before hashing, so relative or differently formed paths hash
        // like the full paths used as tab Ids.
        fullPathClose = Path.GetFullPath(fullPathClose);
        await CloseTabPage([MIVENOREncryption.GetHashCode(fullPathClose)]);
    }

    /// <summary>
    /// Matches editors by file name without extension only. A path ending in report.txt would
    /// reload the first open editor whose file is named report, whatever its folder or extension.
    /// </summary>
    public async void TriggerReloadFileScp(string path)
    {
        var contentReloadScriptName = Path.GetFileNameWithoutExtension(path);
        foreach (var tabItem in _tabs)
        {
            var editor = tabItem.Content as MIVENORScriptEditor;
            if (editor != null)
            {
                var tabPath = Path.GetFileNameWithoutExtension(editor.PathScript);
                if (!string.IsNullOrEmpty(contentReloadScriptName) && tabPath == contentReloadScriptName)
                {
                    await editor.ReloadContentScriptFile();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// obj must expose path and data members, which are read dynamically. The matching editor is
    /// saved first, the data is appended to the file, and then the editor reloads so it shows the
    /// appended text.
    /// </summary>
    public async void TriggerSaveFileScp(object obj)
    {
        string path = ((dynamic)obj).path; // path script
        string data = ((dynamic)obj).data; // content script
        var contentReloadScriptName = Path.GetFileNameWithoutExtension(path);

        MIVENORScriptEditor editor = null;
        // Lưu file tab script editor
        foreach (var tabItem in _tabs)
        {
            var tabEditor = tabItem.Content as MIVENORScriptEditor;
            if (tabEditor != null)
            {
                var tabPath = Path.GetFileNameWithoutExtension(tabEditor.PathScript);
                if (!string.IsNullOrEmpty(contentReloadScriptName) && tabPath == contentReloadScriptName)
                {
                    editor = tabEditor;
                    break;
                }
            }
        }

        if (editor != null)
        {
            await editor.SaveScriptFile();
        }

        // Save log
        var fileInfo = new FileInfo(path);
        // A newline is written first only when the file already has content, so appended data
        // starts on its own line without leaving a blank first line in an empty file.
        if (fileInfo.Length > 0)
        {
            await Task.Run(() =>
            {
                File.AppendAllText(path, Environment.NewLine);
            });
        }

        await Task.Run(() =>
        {
            File.AppendAllText(path, data);
        });

        // Load lại nội dung tabpage editor
        if (editor != null)
        {
            await editor.ReloadContentScriptFile();
        }
    }

    /// <summary>
    /// Same lookup and order as TriggerSaveFileScp, except that data replaces the whole file
    /// instead of being appended.
    /// </summary>
    public async Task TriggerRemoveExistChartIdFileScp(object obj)
    {
        string filePath = ((dynamic)obj).path;
        string data = ((dynamic)obj).data;
        var contentReloadScriptName = Path.GetFileNameWithoutExtension(filePath);

        MIVENORScriptEditor editor = null;
        // Lưu file tab script
        foreach (var tabItem in _tabs)
        {
            var tabEditor = tabItem.Content as MIVENORScriptEditor;
            if (tabEditor != null)
            {
                var tabPath = Path.GetFileNameWithoutExtension(tabEditor.PathScript);
                if (!string.IsNullOrEmpty(contentReloadScriptName) && tabPath == contentReloadScriptName)
                {
                    editor = tabEditor;
                    break;
                }
            }
        }

        if (editor != null)
        {
            await editor.SaveScriptFile();
        }

        // handle update file
        await File.WriteAllTextAsync(filePath, data);

        // Load lại nội dung tabpage editor
        if (editor != null)
        {
            await editor.ReloadContentScriptFile();
        }
    }

    /// <summary>
    /// Mở file script và bôi đỏ lỗi theo LineErrorStart, ColumnStart, LineErrorEnd, ColumnEnd
    /// </summary>
    public void OpenScriptFileAndShowError(ScriptErrorModel scriptErrorModel)
    {
        // An empty or null file name ends the call without opening anything.
        var contentReloadScriptName = Path.GetFileNameWithoutExtension(scriptErrorModel.ScriptPath);
        if (string.IsNullOrEmpty(contentReloadScriptName))
        {
            return;
        }

        foreach (var tabItem in _tabs)
        {
            if (tabItem.Content is not MIVENORScriptEditor editor)
            {
                continue;
            }

            var tabPath = Path.GetFileNameWithoutExtension(editor.PathScript);
            if (contentReloadScriptName == tabPath)
            {
                // If the script is already open, its tab is selected and the error is marked. The
                // loop returns at the first editor whose file name matches.
                SelectTab(tabItem);
                editor?.ShowErrorInScript(scriptErrorModel);
                return;
            }
        }

        // For a script that is not open, a minimal tree node is built with Id set to the hash of
        // ScriptPath exactly as given. The path is not normalised first, unlike in
        // TriggerCloseTab.
        var node = new MIVENORTreeNode
        {
            NodeType = new ProjectDirectoryInfo
            {
                IsDirectory = false,
                ObjectType = ObjectType.SCRIPT,
                Url = scriptErrorModel.ScriptPath,
                Id = MIVENOREncryption.GetHashCode(scriptErrorModel.ScriptPath)
            }
        };
        OpenNode?.Invoke(node, false, false, scriptErrorModel);
    }

    /// <summary>
    /// Looks for an open tab on a table under the "04_table" folder next to the last project file
    /// and returns that view's Filter, or null. For example, a project file in folder P with
    /// pathNode "t1" looks up the hash of P\04_table\t1.
    /// </summary>
    public string CheckTabOpenTable(string pathNode)
    {
        var tables = Path.Combine(
            Path.GetDirectoryName(AppSettingUtils.LastProjectPath),
            "04_table"
        );
        var tabId = MIVENOREncryption.GetHashCode(Path.Combine(tables, pathNode));

        if (_tabs.Any(t => t.Id == tabId))
        {
            int indexTab = _tabs.FindIndex(t => t.Id == tabId);
            TabItem currentTab = _tabs[indexTab];
            if (currentTab != null)
                if (currentTab.Content is MIVENORTableDataView tableDataView)
                {
                    return tableDataView.Filter;
                }
        }
        return null;
    }

    /// <summary>
    /// Returns the selected columns of the active tab only when it is a table view; every other
    /// case returns an empty list.
    /// </summary>
    public List<int> GetSelectedColumns()
    {
        if (_activeTab == null) return [];

        if (_tabs.Count > 0)
        {
            if (_activeTab.Content is MIVENORTableDataView dataView)
            {
                return dataView.GetSelectedColumns();
            }
        }
        return [];
    }

    /// <summary>
    /// Re-targets the tab opened on oldPath after a rename or move. The title, node and content
    /// path follow the new node, and the Id is replaced last with the new node's Id.
    /// </summary>
    public void UpdateTabId(string oldPath, MIVENORTreeNode newNode)
    {
        // oldPath is normalised before hashing so it matches Ids built from full paths.
        oldPath = System.IO.Path.GetFullPath(oldPath);
        var index = _tabs.FindIndex(x => MIVENOREncryption.GetHashCode(oldPath) == x.Id);
        if (index < 0)
            return;

        var path = newNode.NodeType.Url;
        if (string.IsNullOrEmpty(path))
            return;

        // The new title has no project prefix, because ConvertTitleTabPage is called here without
        // a project name.
        _tabs[index].Title = ConvertTitleTabPage(path);
        _tabs[index].Node = newNode;

        var content = _tabs[index].Content;
        if (content is MIVENORScriptEditor)
        {
            ((MIVENORScriptEditor)content).ChangeFilePath(path);
        }
        else if(content is MIVENORTableDataView)
        {
            ((MIVENORTableDataView)content).SetPathTableDataView(path);
        }

        _tabs[index].Id = newNode.NodeType.Id;
        RecalcLayout();
        Invalidate();
    }

    /// <summary>
    /// When the node has children, only the child tabs are saved and the node's own tab is not. A
    /// node without children saves its own tab, and a null NodeType does nothing.
    /// </summary>
    public async Task SaveScriptTabPage(MIVENORTreeNode node, bool isRequireConfirm = true)
    {
        List<ProjectDirectoryInfo> nodes = [];
        if (node.NodeType != null && node.NodeType.Childrents != null && node.NodeType.Childrents.Count > 0)
        {
            foreach (var item in node.NodeType.Childrents)
            {
                nodes.Add(new ProjectDirectoryInfo { Id = item.Id, Url = item.Url });
            }
        }
        else if (node.NodeType != null)
        {
            nodes.Add(new ProjectDirectoryInfo { Id = node.NodeType.Id, Url = node.NodeType.Url });
        }
        else
        {
            return;
        }

        foreach (var nodeType in nodes)
        {
            // Child nodes without an open tab, or whose tab is not a script editor, are skipped
            // silently.
            int indexTabPage = _tabs.FindIndex(t => t.Id == nodeType.Id);
            if (indexTabPage >= 0)
            {
                if (_tabs[indexTabPage].Content is MIVENORScriptEditor editor)
                {
                    await editor.SaveScript(Path.GetFileNameWithoutExtension(nodeType.Url), isRequireConfirm);
                }

            }
        }
    }

    public List<int> GetAllTabIds()
    {
        return _tabs.Select(t => t.Id).ToList();
    }

    /// <summary>
    /// Closes one tab unless a script run is in progress. Cleanup, which can save a script, runs
    /// before the content is removed and disposed.
    /// </summary>
    public async void CloseTab(TabItem tab)
    {
        if (AppSettingUtils.IsRunScript)
        {
            return;
        }
        if (!_tabs.Contains(tab)) return;
        int idx = _tabs.IndexOf(tab);

        if (idx != -1)
        {
            await CleanupAfterTabPageClose(tab);
        }

        ContentPanel.Controls.Remove(tab.Content);

        tab.Content?.Dispose();
        _tabs.Remove(tab);
        _tabsPined.Remove(tab);

        if (_activeTab == tab)
        {
            // The selection moves to the tab that now sits at the closed tab's index, or to the
            // new last tab. For example, closing index 3 of 4 tabs selects the new index 2.
            if (_tabs.Count > 0)
                SelectTab(_tabs[Math.Min(idx, _tabs.Count - 1)]);
            else
                _activeTab = null;
        }

        // TabClosed is raised after the tab has left both lists, so handlers see the updated
        // state.
        TabClosed?.Invoke(this, tab);

        if (_tabs.Count == 0)
        {
            // A null selection tells listeners that nothing is open any more.
            TabSelected?.Invoke(this, (null, false));
        }

        RecalcLayout();
        Invalidate();
    }

    /// <summary>
    /// Closes several tabs in two passes. Every tab is cleaned up, which may save it, before any
    /// tab is removed, and tabs that are not in _tabs are ignored.
    /// </summary>
    public async Task CloseMultipleTabs(List<TabItem> tabs)
    {
        if (AppSettingUtils.IsRunScript)
        {
            return;
        }
        var tabsToClose = tabs.Where(t => _tabs.Contains(t)).ToList();

        if (tabsToClose.Count == 0)
            return;

        foreach (var tab in tabsToClose)
        {
            if (_tabs.IndexOf(tab) != -1)
            {
                await CleanupAfterTabPageClose(tab);
            }
        }

        // The fallback index comes from the first tab in the caller's list, which need not be the
        // leftmost of the closed tabs.
        int startIndex = _tabs.IndexOf(tabsToClose[0]);

        foreach (var tab in tabsToClose)
        {

            ContentPanel.Controls.Remove(tab.Content);
            tab.Content?.Dispose();
            _tabs.Remove(tab);
            _tabsPined.Remove(tab);
            TabClosed?.Invoke(this, tab);
        }

        // The selection moves only when the active tab was among those closed; it goes to the tab
        // now at startIndex, or to the new last tab.
        if (tabsToClose.Contains(_activeTab))
        {
            if (_tabs.Count > 0)
            {
                int newIndex = Math.Min(startIndex, _tabs.Count - 1);
                SelectTab(_tabs[newIndex]);
            }
            else
            {
                _activeTab = null;
            }
        }

        if (_tabs.Count == 0)
        {
            TabSelected?.Invoke(this, (null, false));
        }

        RecalcLayout();
        Invalidate();
    }

    /// <summary>
    /// Reloads each open table tab whose file name, compared without regard to case, matches one of
    /// paths, and re-points it to the matched path.
    /// </summary>
    public async Task ReloadDataTableView(List<string> paths, bool needOpenTabPage, string condition = "")
    {
        if (!paths.Any())
            return;

        var needSaveLog = false;
        // 1. Tìm tất cả các tab đang mở chính xác theo ID (Node ID)
        foreach (var tab in _tabs)
        {
            if (tab.Node is not MIVENORTreeNode node) continue;
            if (tab.Content is not MIVENORTableDataView dataView) continue;

            /// Chỉ xử lý những tab đang mở table
            if (node.NodeType.ObjectType != ObjectType.TABLE) continue;

            // Chương trình lưu bảng sẽ lưu tên riêng
            var tableName = Path.GetFileNameWithoutExtension(node.NodeType.Url);

            /// Tìm vị trí của giá trị tìm thấy trong 1 list
            var indexTabPath = paths.FindIndex(p =>
                string.Equals(
                    Path.GetFileNameWithoutExtension(p),
                    tableName,
                    StringComparison.OrdinalIgnoreCase
                )
            );

            // needSaveLog becomes needOpenTabPage only when the match is the last element of
            // paths. Once set to true it stays true for any table tab processed later in this
            // loop.
            if (indexTabPath >= 0)
            {
                var newPath = paths[indexTabPath];
                if (indexTabPath == (paths.Count - 1)) needSaveLog = needOpenTabPage;

                // --- BƯỚC MỚI: Đồng bộ ID, Title và Node properties ---
                node.NodeType.Url = Path.GetFullPath(newPath);
                tab.Id = MIVENOREncryption.GetHashCode(node.NodeType.Url);
                tab.Title = Path.GetFileNameWithoutExtension(newPath);
                node.NodeType.Id = tab.Id;
                node.NodeType.Name = Path.GetFileName(newPath);
                node.Text = tab.Title;

                await dataView.ReloadTableDataView(newPath, node, needSaveLog, condition);
            }
        }
    }

    /// <summary>
    /// Closes every table tab whose file no longer exists on disk, using the two-pass close in
    /// CloseMultipleTabs.
    /// </summary>
    public async Task CloseTabPageInvalid()
    {
        var tabsClose = new List<TabItem>();
        foreach (var tab in _tabs)
        {
            if (tab.Node is MIVENORTreeNode treeNode &&
                treeNode.NodeType.ObjectType == ObjectType.TABLE &&
                !File.Exists(treeNode.NodeType.Url))
            {
                tabsClose.Add(tab);
            }
        }
        await CloseMultipleTabs(tabsClose);
    }

    /// <summary>
    /// Asks for confirmation, then cleans up, removes and disposes every tab, pinned ones included,
    /// and resets the scroll offset.
    /// </summary>
    public async void CloseAllTabs()
    {
        if (_tabs.Count == 0) return;
        if (MessageUtil.ShowConfirmMessage(Languages.Confirm_CloseAllTab, "GARBERA") != DialogResult.Yes)
        {
            return;
        }

        // Iterates over a copy while the cleanup awaits, and clears the real lists only after the
        // loop.
        var tabs = new List<TabItem>(_tabs);
        foreach (var tab in tabs)
        {
            await CleanupAfterTabPageClose(tab);
            ContentPanel.Controls.Remove(tab.Content);
            tab.Content?.Dispose();
        }

        _tabs.Clear();
        _tabsPined.Clear();
        _activeTab = null;
        _scrollOffset = 0;

        TabSelected?.Invoke(this, (null, false));
        RecalcLayout();
        Invalidate();
    }

    /// <summary>
    /// Renames the reference project in table tab titles and nodes from the old name to the new
    /// one, then closes every tab whose resolved reference name is still the old one.
    /// </summary>
    public async Task UpdateTabReference(CommandOptionsReferenceProjectModel objectRef)
    {
        if (string.IsNullOrEmpty(objectRef?.ReferenceProjectNameNew) || string.IsNullOrEmpty(objectRef?.ReferenceProjectNameOld))
        {
            return;
        }

        foreach (var tab in _tabs)
        {
            if (await GetProjectNameReferenceByTabPage(tab) == objectRef.ReferenceProjectNameOld)
            {
                if (tab.Node is MIVENORTreeNode node)
                {
                    if (node.NodeType.ObjectType == ObjectType.TABLE)
                    {
                        tab.Title = ConvertTitleTabPage(node.NodeType.Url, objectRef.ReferenceProjectNameNew);
                        node.NodeType.ProjectName = objectRef.ReferenceProjectNameNew;
                    }
                }
            }
        }

        // The table tabs renamed above now resolve to the new name and stay open. Other tabs whose
        // name still resolves to the old one, for example through their Tag or a log entry, are
        // closed.
        await CloseTabReference(objectRef.ReferenceProjectNameOld);

        MIVENORTabControl_ClickControl(_activeTab);
        RecalcLayout();
        Invalidate();
    }

    /// <summary>
    /// Matching tabs are collected before closing, because CloseTab removes entries from _tabs.
    /// </summary>
    public async Task CloseTabReference(string projectNameRef)
    {
        if (string.IsNullOrEmpty(projectNameRef))
        {
            return;
        }

        var tabsClose = new List<TabItem>();
        foreach (var tab in _tabs)
        {
            if (await GetProjectNameReferenceByTabPage(tab) == projectNameRef)
            {
                tabsClose.Add(tab);
            }
        }

        foreach (var closeTab in tabsClose)
        {
            CloseTab(closeTab);
        }
    }

    /// <summary>
    /// Does nothing for a null tab, a tab not in _tabs, or the tab that is already active. In those
    /// cases TabSelected is not raised either.
    /// </summary>
    public void SelectTab(TabItem tab, bool fromNavigator = false)
    {
        if (tab == null || !_tabs.Contains(tab))
            return;

        // Nếu tab vừa chọn chính là tab đang active thì bỏ qua
        if (_activeTab == tab)
            return;

        var oldTab = _activeTab?.Content;
        _activeTab = tab;
        var newTab = _activeTab.Content;

        // Tìm Control cha chung (chứa các Tab)
        var parent = newTab.Parent;

        // Repainting of the parent is turned off while the old content is sent back and the new
        // content brought forward, so the two z-order changes appear as one update.
        if (parent != null)
            SendMessage(parent.Handle, WM_SETREDRAW, false, 0); // Tắt vẽ trên parent

        // The finally block turns repainting back on and forces a full repaint even if the z-order
        // calls throw.
        try
        {
            // Đưa tab cũ xuống và đưa tab mới lên
            oldTab?.SendToBack();
            newTab.BringToFront();
        }
        finally
        {
            // Bật vẽ trên parent
            if (parent != null)
            {
                SendMessage(parent.Handle, WM_SETREDRAW, true, 0);
                parent.Invalidate(true);
                parent.Update();
            }
        }

        // Cuộn Tab Header sang trái phải
        EnsureTabVisible(tab);

        // Sự kiện khi chọn
        TabSelected?.Invoke(this, (tab, fromNavigator));

        Invalidate();
    }


    /// <summary>
    /// Left and Right are treated as input keys so they reach OnKeyDown instead of being used for
    /// focus navigation.
    /// </summary>
    protected override bool IsInputKey(Keys keyData)
    {
        Keys key = keyData & Keys.KeyCode;

        if (key == Keys.Left || key == Keys.Right)
            return true; // Báo cho WinForms biết phím Left/Right thuộc về Control này

        return base.IsInputKey(keyData);
    }

    /// <summary>
    /// Left and Right move the selection by one tab and stop at the ends. Ctrl+T closes the active
    /// tab.
    /// </summary>
    protected override void OnKeyDown(KeyEventArgs e)
    {
        base.OnKeyDown(e);

        if (_activeTab == null) return;

        int idx = _tabs.IndexOf(_activeTab);
        switch (e.KeyCode)
        {
            case Keys.Left:
                if (idx > 0)
                {
                    SelectTab(_tabs[idx - 1]);
                }
                e.Handled = true;
                break;
            case Keys.Right:
                if (idx < _tabs.Count - 1)
                {
                    SelectTab(_tabs[idx + 1]);
                }
                e.Handled = true;
                break;
            case Keys.T when e.Control:
                if (_activeTab != null)
                {
                    CloseTab(_activeTab);
                }
                e.Handled = true;
                break;
        }
    }

    // =====================================================
    // RENDERER
    // =====================================================

    protected override void OnPaint(PaintEventArgs e)
    {
        // Paints the inactive tabs first, then the dragged ghost, then the active tab, so the
        // active tab overlaps its neighbours. The action zone is painted last, on top.
        Graphics g = e.Graphics;
        g.SmoothingMode = SmoothingMode.AntiAlias;
        g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
        g.Clear(_colorStrip);

        // 1. Vẽ Tab (ở vùng bên trái)
        int tabAreaRight = Width - FunctionUtils.GetPixel(ACTION_ZONE_WIDTH, this);
        Region oldClip = g.Clip;
        // Clips tab drawing to the area left of the action zone, so scrolled tabs never draw under
        // the buttons.
        g.SetClip(new Rectangle(0, 0, tabAreaRight, Height));

        foreach (var tab in _tabs)
        {
            // Vẽ tab KHÔNG active và KHÔNG đang kéo trước
            if (tab != _activeTab && tab != _dragTab)
                DrawTab(g, tab);
        }

        if (_dragging && _dragTab != null)
        {
            // The ghost follows the cursor with the grab offset kept. An unpinned ghost cannot go
            // left of the last pinned tab: with the last pinned tab ending at x=300, a computed x
            // of 250 is drawn at 300.
            int dragX = _dragCurrentX - _dragTabOffset;
            if (!_dragTab.Pinned)
            {
                dragX = Math.Max(dragX, _tabsPined?.LastOrDefault()?.Bounds.Right ?? 0);
            }
            // The ghost is a temporary TabItem with no content and is drawn in the active style.
            var ghostTab = new TabItem(_dragTab.Title, null, _dragTab.Icon)
            {
                Bounds = new Rectangle(dragX, _dragTab.Bounds.Y,
                                       _dragTab.Bounds.Width, _dragTab.Bounds.Height)
            };
            DrawTabShape(g, ghostTab, active: true, hover: false, ghost: false);
            DrawTabLabel(g, ghostTab, active: true);
        }

        // During a drag the active tab is the dragged tab, so it is drawn only as the ghost.
        if (_activeTab != null && _activeTab != _dragTab)
            DrawTab(g, _activeTab);

        g.Clip = oldClip;

        // 2. Vẽ Khu vực 2: Nút thao tác tab
        DrawActionButtonsZone(g);

        // Vẽ đường viền dưới cùng
        g.DrawLine(new Pen(Color.FromArgb(218, 220, 224)), 0, Height - 1, Width, Height - 1);
    }

    // =====================================================
    // MOUSE
    // =====================================================

    protected override void OnMouseMove(MouseEventArgs e)
    {
        base.OnMouseMove(e);
        Point pt = e.Location;

        // Action buttons are tested first. The tooltip and a repaint are triggered only when the
        // hovered button changes.
        var oldHover = _hoverActionBtnIdx;
        //Kiểm tra hover lên các nút thao tác
        if (_btnPrev.Contains(pt)) _hoverActionBtnIdx = 1;
        else if (_btnNext.Contains(pt)) _hoverActionBtnIdx = 2;
        else if (_btnList.Contains(pt)) _hoverActionBtnIdx = 3;
        else if (_btnCloseAll.Contains(pt)) _hoverActionBtnIdx = 4;
        else _hoverActionBtnIdx = -1;
        if (oldHover != _hoverActionBtnIdx)
        {
            ShowTooltipActionButton();
            Invalidate();
        }


        // While the cursor is over an action button, tab hover and dragging are not updated.
        if (_hoverActionBtnIdx != -1) return;

        // --- KÉO THẢ ---
        if (_dragging && _dragTab != null)
        {
            _dragCurrentX = pt.X;
            HandleDragMove(pt.X);
            Invalidate();
            return;
        }

        // --- HOVER ---
        TabItem newHover = null, newCloseHover = null, newPinnedHover = null;
        // Takes the first tab containing the point and records whether the point is also inside
        // its close glyph or pin glyph.
        foreach (var tab in _tabs)
        {
            if (tab.Bounds.Contains(pt))
            {
                newHover = tab;
                if (GetCloseRect(tab).Contains(pt)) newCloseHover = tab;
                if (GetPinRect(tab).Contains(pt))
                {
                    newPinnedHover = tab;
                    break;
                }
                break;
            }
        }

        // Repaints only when one of the three hover states actually changed, which avoids
        // redrawing on every mouse move.
        if (_hoverTab != newHover || _closeHoverTab != newCloseHover || _pinnedHoverTab != newPinnedHover)
        {
            _hoverTab = newHover;
            _closeHoverTab = newCloseHover;
            _pinnedHoverTab = newPinnedHover;
            Invalidate();
        }
    }

    /// <summary>
    /// Handles action buttons first, then the tab under the cursor. A middle click closes it, a
    /// right click selects it and opens the context menu, and a left click closes, pins or selects
    /// it and starts a drag.
    /// </summary>
    protected override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);
        Point pt = e.Location;

        // Đưa chuột vào để WinForms có quyền nhận sự kiện phím
        this.Focus();

        //Check script đang check
        if (AppSettingUtils.IsRunScript)
        {
            return;
        }

        // Nút cuộn trái
        if (_hoverActionBtnIdx == 1 || _btnPrev.Contains(pt))
        {
            NavigateTab(-1);
            return;
        }

        // Nút cuộn phải
        if (_hoverActionBtnIdx == 2 || _btnNext.Contains(pt))
        {
            NavigateTab(+1);
            return;
        }

        // Nút hiển thị danh sách các tab page đang mở
        if (_hoverActionBtnIdx == 3 || _btnList.Contains(pt))
        {
            ShowTabsContextMenu();
            return;
        }

        // Nút đóng tất cả các tab pages
        if (_hoverActionBtnIdx == 4 || _btnCloseAll.Contains(pt))
        {
            CloseAllTabs();
            return;
        }

        foreach (var tab in _tabs)
        {
            if (!tab.Bounds.Contains(pt)) continue;

            if (e.Button == MouseButtons.Middle)
            {
                CloseTab(tab);
                return;
            }

            if (e.Button == MouseButtons.Right)
            {
                _rightClickedTab = tab;
                SelectTab(tab);
                UpdateTabContextMenu();
                _tabContextMenu.Show(this, pt);
                return;
            }

            if (e.Button == MouseButtons.Left)
            {
                // The close glyph is checked before the pin glyph, and both are checked before
                // selection, so clicking a glyph does not start a drag.
                if (GetCloseRect(tab).Contains(pt)) { CloseTab(tab); return; }
                if (GetPinRect(tab).Contains(pt)) { TogglePinTab(tab); return; }
                SelectTab(tab);
                _dragging = true;
                _dragTab = tab;
                _dragCurrentX = pt.X;
                _dragTabOffset = pt.X - tab.Bounds.X;
                // Capturing the mouse keeps move and up events coming to this control when the
                // cursor leaves it during a drag.
                Capture = true;
            }
            return;
        }
    }

    /// <summary>
    /// Ends a drag and recomputes the layout so the ghost is replaced by the tab in its new slot.
    /// </summary>
    protected override void OnMouseUp(MouseEventArgs e)
    {
        base.OnMouseUp(e);
        if (_dragging)
        {
            _dragging = false;
            _dragTab = null;
            Capture = false;

            // Cập nhật lại layout sau khi sắp xếp lại vị trí tab
            RecalcLayout();
            Invalidate();
        }
    }

    /// <summary>
    /// Clears every hover state and the tooltip so no highlight stays after the cursor leaves.
    /// </summary>
    protected override void OnMouseLeave(EventArgs e)
    {
        base.OnMouseLeave(e);
        _hoverTab = null;
        _closeHoverTab = null;
        _hoverActionBtnIdx = -1;
        _pinnedHoverTab = null;
        _toolTip.Hide(this);
        Invalidate();
    }
    /// <summary>
    /// Each wheel event scrolls 60 pixels, whatever the size of the delta. A negative delta scrolls
    /// towards later tabs.
    /// </summary>
    protected override void OnMouseWheel(MouseEventArgs e)
    {
        base.OnMouseWheel(e);

        //Check script đang check
        if (AppSettingUtils.IsRunScript)
        {
            return;
        }

        // Tính toán tổng chiều rộng của tất cả các tab
        int totalTabWidth = 0;
        foreach (var tab in _tabs)
        {
            // This total includes a gap after the last tab, so it is larger than the one
            // RecalcLayout uses. With five 150-pixel tabs and 2-pixel gaps it is 760, against 758
            // there, and RecalcLayout clamps the offset again.
            totalTabWidth += CalculateTabWidth(tab) + FunctionUtils.GetPixel(TAB_GAP, this);
        }

        // Vùng nhìn thấy của TabHeader (trừ đi vùng nút thao tác)
        int visibleHeaderWidth = this.Width - FunctionUtils.GetPixel(ACTION_ZONE_WIDTH, this);

        // Giới hạn cuộn: 0 đến (Tổng độ rộng - Phần nhìn thấy)
        int maxScroll = Math.Max(0, totalTabWidth - visibleHeaderWidth);

        // Cập nhật Offset cuộn
        _scrollOffset = Math.Clamp(_scrollOffset + (e.Delta < 0 ? 60 : -60), 0, maxScroll);

        RecalcLayout();
        Invalidate();
    }

    protected override void OnResize(EventArgs e)
    {
        base.OnResize(e);
        RecalcLayout();
        Invalidate();
    }

    // =====================================================
    // HELPER METHOD
    // =====================================================
    private void InitTabContextMenu()
    {
        var closeThisTab = new ToolStripMenuItem(Languages.TabPageContextMenuCloseThisTab, null, (s, e) =>
        {
            if (_rightClickedTab != null) CloseTab(_rightClickedTab);
        });


        var closeOtherTabs = new ToolStripMenuItem(Languages.TabPageContextMenuCloseOtherTabs, null, (s, e) =>
        {
            if (_rightClickedTab == null) return;
            // Walks from the end of the list, so indexes still to be visited stay valid as
            // CloseTab removes tabs.
            for (int i = _tabs.Count - 1; i >= 0; i--)
                if (_tabs[i] != _rightClickedTab) CloseTab(_tabs[i]);
        });

        var closeAllTabs = new ToolStripMenuItem(Languages.TabPageContextMenuCloseAllTabs, null, (s, e) => CloseAllTabs());

        var pinThisTab = new ToolStripMenuItem(Languages.TabPageContextMenuPinTab, null, (s, e) =>
        {
            if (_rightClickedTab == null) return;
            this.PinedTab(_rightClickedTab);
        })
        { Visible = false };
        var unPinThisTab = new ToolStripMenuItem(Languages.TabPageContextMenuUnPinTab, null, (s, e) =>
        {
            if (_rightClickedTab == null) return;
            this.UnPinTab(_rightClickedTab);
        })
        { Visible = false };

        var closeAllButPinned = new ToolStripMenuItem(Languages.TabPageContextMenuCloseAllButPinned, null, (s, e) =>
        {
            // Closes every tab whose Pinned flag is false, also walking from the end.
            for (int i = _tabs.Count - 1; i >= 0; i--)
            {
                if (!_tabs[i].Pinned) CloseTab(_tabs[i]);
            }
        });


        _tabContextMenu.Items.AddRange([pinThisTab, unPinThisTab, closeAllButPinned, closeThisTab, closeOtherTabs, new ToolStripSeparator(), closeAllTabs]);
    }

    /// <summary>
    /// Hides any earlier tooltip, then shows the text for the hovered button just below it, offset
    /// by one tab height.
    /// </summary>
    private void ShowTooltipActionButton()
    {
        _toolTip.Hide(this);
        switch (_hoverActionBtnIdx)
        {
            case 1:
                // Nút cuộn trái
                _toolTip.Show(Languages.TabPage_Btn_Left_Tooltip, this, (int)_btnPrev.Location.X, (int)_btnPrev.Location.Y + FunctionUtils.GetPixel(TAB_HEIGHT, this));
                break;
            case 2:
                // Nút cuộn phải
                _toolTip.Show(Languages.TabPage_Btn_Right_Tooltip, this, (int)_btnNext.Location.X, (int)_btnNext.Location.Y + FunctionUtils.GetPixel(TAB_HEIGHT, this));
                break;
            case 3:
                // Hiển thị danh sách các tab page đang mở
                _toolTip.Show(Languages.TabPage_Btn_Show_Tabpage_Tooltip, this, (int)_btnList.Location.X, (int)_btnList.Location.Y + FunctionUtils.GetPixel(TAB_HEIGHT, this));
                break;
            case 4:
                // Nút đóng toàn bộ tab page
                _toolTip.Show(Languages.TabPage_Btn_Close_All_Tooltip, this, (int)_btnCloseAll.Location.X, (int)_btnPrev.Location.Y + FunctionUtils.GetPixel(TAB_HEIGHT, this));
                break;
            default: break;
        }
    }
    /// <summary>
    /// logNode must not be empty, because the last entry supplies the lookup key, the title and the
    /// Node. An existing detail tab is matched by the hash of that entry's timestamp formatted to
    /// milliseconds.
    /// </summary>
    private void OpenTabDetailLog(List<Log> logNode)
    {
        if (_tabs.Any(s => s.Id.Equals(MIVENOREncryption.GetHashCode(logNode.Last().CreatedAt.ToString("yyyy-MM-dd HH:mm:ss.fff")))))
        {
            int indexTab = _tabs.FindIndex(s => s.Id.Equals(MIVENOREncryption.GetHashCode(logNode.Last().CreatedAt.ToString("yyyy-MM-dd HH:mm:ss.fff"))));
            TabItem tabItem = _tabs[indexTab];
            this.SelectTab(tabItem);
        }
        else
        {
            var logDetail = new MIVENORLogDetail
            {
                Dock = DockStyle.Fill,
                ListLogDetail = logNode,
            };
            // Re-raises the detail view's action requests through TabControlActionRequested for
            // the host.
            logDetail.LogDetailActionRequested += (action, detail) =>
            {
                // Bắn ngược sự kiện ra lớn hơn
                TabControlActionRequested?.Invoke(action, detail);
            };
            // The title is the last entry's command followed by its timestamp in local time.
            var title = $"{logNode.Last().Command} {logNode.Last().CreatedAt.ToLocalTime()}";
            AddTabTreeNode(title, logNode.Last(), logDetail, Resources.icon_log);
            // Không có tab nào được focus
            TabSelected?.Invoke(this, (null, false));
        }
    }

    /// <summary>
    /// Prefixes the project name with a colon when one is given. For example, a path ending in
    /// sales.dat with project "Ref" gives "Ref: sales".
    /// </summary>
    private string ConvertTitleTabPage(string path, string referenceProjectName = null)
    {
        return (!string.IsNullOrEmpty(referenceProjectName) ? referenceProjectName + ": " : "") + Path.GetFileNameWithoutExtension(path);
    }

    /// <summary>
    /// Measures the title with a temporary Graphics and adds the padding, icon, close glyph and pin
    /// glyph widths. With GetPixel returning its argument, a 60-pixel title with an icon gives
    /// 12+24+60+36+21+5 = 158, and the result is never below TAB_MIN_WIDTH.
    /// </summary>
    private int CalculateTabWidth(TabItem tab)
    {
        using Graphics g = CreateGraphics();
        var textSize = g.MeasureString(tab.Title, Font);

        int paddingLeft = FunctionUtils.GetPixel(12, this);
        int iconWidth = tab.Icon != null ? FunctionUtils.GetPixel(ICON_SIZE, this) + 8 : 0;
        int buttonSize = FunctionUtils.GetPixel(CLOSE_BTN_MARGIN, this) + FunctionUtils.GetPixel(CLOSE_BTN_SIZE, this) + paddingLeft;

        // Pin button
        int pinnedIconWidth = FunctionUtils.GetPixel(21, this);

        // Tổng độ rộng tối thiểu của tên tab + Pin icon
        int naturalWidth = paddingLeft + iconWidth + (int)Math.Ceiling(textSize.Width) + buttonSize + pinnedIconWidth + 5;

        return Math.Max(naturalWidth, FunctionUtils.GetPixel(TAB_MIN_WIDTH, this));
    }

    /// <summary>
    /// Tính toán và phân bổ lại vị trí (X) + kích thước (Width) của tất cả Tab
    /// </summary>
    private void RecalcLayout()
    {
        // Cấu hình các nút thao tác
        int actionBtnW = FunctionUtils.GetPixel(28, this);
        int actionBtnH = FunctionUtils.GetPixel(28, this);
        int startX = Width - 6;
        int actionBtnY = (Height - actionBtnH) / 2;

        // Zone 2
        _btnCloseAll = new Rectangle(startX - actionBtnW, actionBtnY, actionBtnW, actionBtnH); startX -= (actionBtnW + 4);
        _btnList = new Rectangle(startX - actionBtnW, actionBtnY, actionBtnW, actionBtnH); startX -= (actionBtnW + 4);
        _btnNext = new Rectangle(startX - actionBtnW, actionBtnY, actionBtnW, actionBtnH); startX -= (actionBtnW + 4);
        _btnPrev = new Rectangle(startX - actionBtnW, actionBtnY, actionBtnW, actionBtnH);

        // With no tabs only the button rectangles are refreshed, and the scroll offset is left
        // unchanged.
        if (_tabs.Count == 0) return;

        // Tổng độ rộng tất cả tab
        int totalW = 0;
        for (int i = 0; i < _tabs.Count; i++)
        {
            totalW += CalculateTabWidth(_tabs[i]);
            if (i < _tabs.Count - 1) totalW += FunctionUtils.GetPixel(TAB_GAP, this);
        }
        int availW = Width - FunctionUtils.GetPixel(ACTION_ZONE_WIDTH, this);
        int maxScroll = Math.Max(0, totalW - availW);
        // Pulls the offset back when tabs were closed or the control grew, so no empty space is
        // left after the last tab.
        if (_scrollOffset > maxScroll) _scrollOffset = maxScroll;

        // Tính toạ độ bắt đầu của tab đầu tiên
        int startTabX = 4 - _scrollOffset;

        for (int i = 0; i < _tabs.Count; i++)
        {
            int width = CalculateTabWidth(_tabs[i]);
            // Every tab sits 2 pixels from the top. Its width comes from CalculateTabWidth and its
            // height from the scaled TAB_HEIGHT.
            _tabs[i].Bounds = new Rectangle(startTabX, 2, width, FunctionUtils.GetPixel(TAB_HEIGHT, this));
            startTabX += width + FunctionUtils.GetPixel(TAB_GAP, this);
        }
    }

    /// <summary>
    /// Cuộn Offset sao cho Tab X luôn nằm trong vùng nhìn thấy
    /// </summary>
    /// <param name="tab"></param>
    private void EnsureTabVisible(TabItem tab)
    {
        RecalcLayout();
        var r = tab.Bounds;
        int availableWidth = this.Width - FunctionUtils.GetPixel(ACTION_ZONE_WIDTH, this);

        if (r.Left < 4)
            _scrollOffset = Math.Max(0, _scrollOffset + r.Left - 4);
        else if (r.Right > availableWidth)
            _scrollOffset += r.Right - availableWidth;
        RecalcLayout();
    }

    /// <summary>
    /// Vẽ Tab phía header
    /// </summary>
    /// <param name="g"></param>
    /// <param name="tab"></param>
    private void DrawTab(Graphics g, TabItem tab)
    {
        bool active = tab == _activeTab;
        bool hover = tab == _hoverTab;

        DrawTabShape(g, tab, active, hover, ghost: false);
        DrawTabLabel(g, tab, active);
        DrawPinIcon(g, tab, active, hover);
        DrawCloseButton(g, tab, active, hover);
    }

    /// <summary>
    /// Vẽ background Tab
    /// </summary>
    private void DrawTabShape(Graphics g, TabItem tab, bool active, bool hover, bool ghost)
    {
        using var path = RoundedTopRect(tab.Bounds, CORNER_RADIUS);

        // Active tabs are white, hovered tabs use the hover colour, and all others use the
        // inactive colour, which equals the strip colour.
        Color bg = active ? _colorActive : hover ? _colorHover : _colorInactive;

        // The ghost flag draws the background with an alpha of 180, so it is semi-transparent.
        using var brush = new SolidBrush(ghost ? Color.FromArgb(180, bg) : bg);
        g.FillPath(brush, path);
    }

    /// <summary>
    /// Vẽ title và icon của tab page
    /// </summary>
    private void DrawTabLabel(Graphics g, TabItem tab, bool active)
    {
        var r = tab.Bounds;
        int paddingLeft = r.X + FunctionUtils.GetPixel(12, this);
        var iconSize = FunctionUtils.GetPixel(ICON_SIZE, this);

        if (tab.Icon != null)
        {
            int iconY = r.Y + (r.Height - iconSize) / 2;
            g.DrawImage(tab.Icon, new Rectangle(paddingLeft, iconY, iconSize, iconSize));
            paddingLeft += iconSize + FunctionUtils.GetPixel(8, this);
        }

        int buttonSize = FunctionUtils.GetPixel(ICON_SIZE, this) + (FunctionUtils.GetPixel(CLOSE_BTN_MARGIN, this)) + FunctionUtils.GetPixel(10, this);
        // Space is kept free at the right for the glyphs. If nothing is left for the text, the
        // label is not drawn, although an icon may already have been drawn.
        int maxW = r.Right - buttonSize - paddingLeft;

        if (maxW <= 0) return;

        var textRect = new Rectangle(paddingLeft, r.Y, maxW, r.Height);
        // NoWrap keeps a long title on one line, and it is clipped at the edge of the text
        // rectangle.
        using var sf = new StringFormat { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Center, FormatFlags = StringFormatFlags.NoWrap };

        using var brush = new SolidBrush(active ? _colorText : _colorTextInact);
        g.DrawString(tab.Title, Font, brush, textRect, sf);
    }

    /// <summary>
    /// Vẽ nút pin
    /// </summary>
    private void DrawPinIcon(Graphics g, TabItem tab, bool active, bool hover)
    {
        var closeSize = FunctionUtils.GetPixel(CLOSE_BTN_SIZE, this);
        var r = tab.Bounds;
        int cy = r.Y + (r.Height / 2);
        // The pin glyph sits 5 pixels left of the close glyph. With Right=200, margin 8 and size
        // 16, its centre is 163, so it spans 155 to 171, while the close glyph spans 176 to 192.
        // GetPinRect must use the same formula for clicks to match.
        int leftCenter = r.Right - FunctionUtils.GetPixel(CLOSE_BTN_MARGIN, this) - closeSize - 5 - closeSize / 2;
        var closeRect = new Rectangle(leftCenter - closeSize / 2, cy - closeSize / 2, closeSize, closeSize);

        if (tab == _pinnedHoverTab)
        {
            using var backHover = new SolidBrush(Color.FromArgb(40, 240, 80, 80));
            g.FillEllipse(backHover, closeRect);
        }

        // A pinned tab always shows the filled pin. An unpinned tab shows the outline pin only
        // while hovered or active.
        if (tab.Pinned)
        {
            g.DrawImage(Resources.icon_pin_filled, closeRect);
        }
        else if (hover || active)
        {
            g.DrawImage(Resources.icon_pin_outline, closeRect);
        }
    }

    /// <summary>
    /// Vẽ nút đóng
    /// </summary>
    private void DrawCloseButton(Graphics g, TabItem tab, bool active, bool hover)
    {
        var closeSize = FunctionUtils.GetPixel(CLOSE_BTN_SIZE, this);
        var r = tab.Bounds;
        int cy = r.Y + (r.Height / 2);
        // Uses the same placement as GetCloseRect, so the drawn glyph and the clickable area
        // coincide.
        int centerX = r.Right - FunctionUtils.GetPixel(CLOSE_BTN_MARGIN, this) - (closeSize / 2);

        var closeRect = new Rectangle(centerX - (closeSize / 2), cy - (closeSize / 2), closeSize, closeSize);

        if (tab == _closeHoverTab)
        {
            using var backHover = new SolidBrush(Color.FromArgb(40, 240, 80, 80));
            g.FillEllipse(backHover, closeRect);
        }
        g.DrawImage(Resources.icon_close, closeRect);
    }

    /// <summary>
    /// Khu vực chữ > (Nút phải)
    /// </summary>
    private void DrawActionButtonsZone(Graphics g)
    {
        // Repaints the action zone in the strip colour before the buttons are drawn.
        using var stripBrush = new SolidBrush(_colorStrip);
        int startZone = FunctionUtils.GetPixel(ACTION_ZONE_WIDTH, this);
        g.FillRectangle(stripBrush, Width - startZone, 0, startZone, Height);

        DrawIconAction(g, _btnPrev, IconActionType.Previous, _hoverActionBtnIdx == 1);
        DrawIconAction(g, _btnNext, IconActionType.Next, _hoverActionBtnIdx == 2);
        DrawIconAction(g, _btnList, IconActionType.ShowDropDown, _hoverActionBtnIdx == 3);
        DrawIconAction(g, _btnCloseAll, IconActionType.Close, _hoverActionBtnIdx == 4);
    }

    private void DrawIconAction(Graphics g, Rectangle r, IconActionType type, bool isHover)
    {
        // Vẽ nền nút khi hover
        if (isHover)
        {
            using var brushSb = new SolidBrush(Color.FromArgb(40, 255, 255, 255));
            g.FillRectangle(brushSb, r);
        }

        // Cấu hình nét vẽ
        using var penIcon = new Pen(_colorScrollBtn, 2f);
        // The glyph insets are fractions of the button size. For a 28-pixel button, m is 11.2 and
        // pT is 8.4, so each chevron spans the middle of the button.
        float m = r.Width * 0.4f; 
        float pT = r.Height * 0.3f; // Phục vụ biên trên dưới của hình

        switch (type)
        {
            case IconActionType.Previous: // Vẽ mũi tên <
                PointF pTop = new PointF(r.Right - m, r.Top + pT);
                PointF pLeft = new PointF(r.Left + m, r.Top + (r.Height / 2f));
                PointF pBot = new PointF(r.Right - m, r.Bottom - pT);
                g.DrawLines(penIcon, [pTop, pLeft, pBot]);
                break;

            case IconActionType.Next: // Vẽ mũi tên >
                PointF pTopL = new PointF(r.Left + m, r.Top + pT);
                PointF pRight = new PointF(r.Right - m, r.Top + (r.Height / 2f));
                PointF pBotL = new PointF(r.Left + m, r.Bottom - pT);
                g.DrawLines(penIcon, [pTopL, pRight, pBotL]);
                break;

            case IconActionType.ShowDropDown: // Vẽ mũi tên mở danh sách v
                PointF pTopV1 = new PointF(r.Left + pT, r.Top + m);
                PointF pBotV = new PointF(r.Left + (r.Width / 2f), r.Bottom - m);
                PointF pTopV2 = new PointF(r.Right - pT, r.Top + m);
                g.DrawLines(penIcon, [pTopV1, pBotV, pTopV2]);
                break;

            case IconActionType.Close: // Vẽ dấu X
                // The Close case changes the smoothing and pixel offset modes on the shared
                // Graphics. Those modes stay in effect for the rest of this paint.
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                float p = r.Width * 0.32f;
                g.DrawLine(penIcon, r.Left + p, r.Top + p, r.Right - p, r.Bottom - p);
                g.DrawLine(penIcon, r.Right - p, r.Top + p, r.Left + p, r.Bottom - p);
                break;
        }
    }

    /// <summary>
    /// Xử lý di chuyển Tab khi kéo nó (so sánh mouseX)
    /// </summary>
    /// <param name="mouseX"></param>
    private void HandleDragMove(int mouseX)
    {
        if (_dragTab == null) return;
        int oldIndex = _tabs.IndexOf(_dragTab);
        int newIndex = oldIndex;

        // Vị trí X hiện tại
        int x = 4 - _scrollOffset;
        for (int i = 0; i < _tabs.Count; i++)
        {
            int w = CalculateTabWidth(_tabs[i]) + FunctionUtils.GetPixel(TAB_GAP, this);

            if (mouseX > x && mouseX < x + w)
            {
                newIndex = i;
                break;
            }
            x += w;
        }
        // An unpinned tab cannot enter the pinned run, so the move is dropped while the cursor is
        // over a pinned slot.
        if (!_dragTab.Pinned && newIndex < _tabsPined.Count)//Trường hợp kéo Tab không ghim mà nằm trong vùng tab ghim
        {
            return;
        }

        // Dragging a pinned tab past the pinned run unpins it. It is removed from _tabsPined and
        // its flag is cleared before it is reinserted.
        if (_dragTab.Pinned && newIndex >= _tabsPined.Count)//Trường hợp kéo Tab đã ghim mà nằm trong vùng tab không ghim
        {
            _tabsPined?.Remove(_dragTab);
            _tabs[oldIndex].Pinned = false;
        }
        if (oldIndex != newIndex && newIndex >= 0 && newIndex < _tabs.Count)
        {
            // Remove followed by Insert at the target index shifts the tabs in between by one
            // place. For example, dragging index 0 to slot 2 moves the old tabs 1 and 2 one place
            // left.
            _tabs.RemoveAt(oldIndex);
            _tabs.Insert(newIndex, _dragTab);
        }

        RecalcLayout();
    }

    private Rectangle GetCloseRect(TabItem tab)
    {
        int closeSize = FunctionUtils.GetPixel(CLOSE_BTN_SIZE, this);

        var r = tab.Bounds;
        int cy = r.Y + (r.Height / 2);
        int centerX = r.Right - FunctionUtils.GetPixel(CLOSE_BTN_MARGIN, this) - (closeSize / 2);

        return new Rectangle(centerX - (closeSize / 2), cy - (closeSize / 2), closeSize, closeSize);
    }

    private Rectangle GetPinRect(TabItem tab)
    {
        int closeSize = FunctionUtils.GetPixel(CLOSE_BTN_SIZE, this);
        var r = tab.Bounds;
        int cy = r.Y + (r.Height / 2);
        int leftCenter = r.Right - FunctionUtils.GetPixel(CLOSE_BTN_MARGIN, this) - closeSize - 5 - closeSize / 2;
        return new Rectangle(leftCenter - closeSize / 2, cy - closeSize / 2, closeSize, closeSize);
    }

    /// <summary>
    /// Only the top two corners are rounded, and the bottom edge is a straight line. A radius of 0
    /// or less returns a plain rectangle.
    /// </summary>
    private static GraphicsPath RoundedTopRect(Rectangle r, int radius)
    {
        var path = new GraphicsPath();
        if (radius <= 0)
        {
            path.AddRectangle(r);
            return path;
        }

        path.AddArc(r.X, r.Y, radius * 2, radius * 2, 180, 90);
        path.AddArc(r.Right - radius * 2, r.Y, radius * 2, radius * 2, 270, 90);
        path.AddLine(r.Right, r.Bottom, r.X, r.Bottom);

        path.CloseFigure();
        return path;
    }

    /// <summary>
    /// Hành động chuyển tab khi bấm nút cuộn trái hoặc phải
    /// </summary>
    /// <param name="direction"></param>
    private void NavigateTab(int direction)
    {
        if (_tabs.Count <= 1 || _activeTab == null) return;

        var idx = _tabs.IndexOf(_activeTab) + direction;
        if (idx < 0 || idx >= _tabs.Count) return;

        SelectTab(_tabs[idx]);
    }

    /// <summary>
    /// Hành động hiển thị Dropdown thao tác với tab (Bấm nút nút dropdown)
    /// </summary>
    private void ShowTabsContextMenu()
    {
        if (AppSettingUtils.IsRunScript || _tabs.Count == 0) return;

        // 1. Khởi tạo Form
        Form popupMenu = new Form
        {
            FormBorderStyle = FormBorderStyle.None,
            StartPosition = FormStartPosition.Manual,
            ShowInTaskbar = false,
            BackColor = Color.White,
            Padding = new Padding(1)
        };

        // 2. Vẽ viền bao quanh Menu
        popupMenu.Paint += (s, e) =>
        {
            e.Graphics.DrawRectangle(Pens.LightGray, 0, 0, popupMenu.Width - 1, popupMenu.Height - 1);
        };

        // 3. Đóng Menu khi mất Focus
        popupMenu.Deactivate += (s, e) =>
        {
            // Focus is returned through BeginInvoke, after the popup has finished closing.
            popupMenu.Close();
            BeginInvoke(new Action(() => this.Focus()));
        };

        // 4. Tính toán kích thước
        int menuItemWidth = FunctionUtils.GetPixel(220, this);
        int scrollBarWidth = SystemInformation.VerticalScrollBarWidth;
        int maxVisibleHeight = FunctionUtils.GetPixel(300, this); // Chiều cao tối đa (khoảng 10 tab)
        int itemHeight = FunctionUtils.GetPixel(30, this);

        // Chiều cao thực tế của danh sách tab
        int tabsHeight = _tabs.Count * itemHeight;
        // The list is limited to 300 scaled pixels. For example, 12 rows of 30 pixels would need
        // 360, so the panel is 300 high, scrolls, and is widened by the scrollbar width.
        int listViewHeight = Math.Min(tabsHeight, maxVisibleHeight);

        // Chiều rộng vùng cuộn
        int listViewWidth = menuItemWidth + 4;
        if (tabsHeight > maxVisibleHeight)
        {
            listViewWidth += scrollBarWidth; // Cộng thêm nếu có thanh cuộn
        }

        // 5. Tạo Panel sơn nền trắng
        Panel listViewPanel = new Panel
        {
            AutoScroll = true,
            Width = listViewWidth,
            Height = listViewHeight,
            Location = new Point(1, 1),
            BackColor = Color.White
        };
        // Layout is suspended while one row per tab is added at i times the item height.
        listViewPanel.SuspendLayout();

        // 6. Duyệt danh sách tab
        for (int i = 0; i < _tabs.Count; i++)
        {
            TabItem tab = _tabs[i];
            bool isActive = tab == _activeTab;

            TabMenuItemControl menuItemControl = new TabMenuItemControl(tab, isActive, menuItemWidth);
            menuItemControl.Location = new Point(0, i * itemHeight);

            // Sự kiện: Chọn tab
            menuItemControl.OnTabSelected += (s, e) =>
            {
                SelectTab(tab);
                popupMenu.Close();
            };

            // Sự kiện: Đóng tab
            menuItemControl.OnTabClosed += (s, e) =>
            {
                CloseTab(tab);
                popupMenu.Close();
            };

            listViewPanel.Controls.Add(menuItemControl);
        }
        listViewPanel.ResumeLayout(false);

        // 7. Thêm Panel vào Form
        popupMenu.Controls.Add(listViewPanel);

        // 8. Đường kẻ phân cách Separator
        Panel separator = new Panel
        {
            BackColor = Color.LightGray,
            Size = new Size(listViewWidth, 1),
            Location = new Point(1, listViewHeight + 4)
        };
        popupMenu.Controls.Add(separator);

        // 9. Nút "Đóng tất cả các tab đang mở"
        Button btnCloseAll = new Button
        {
            Text = Languages.TabPageContextMenuCloseAllTabs,
            Size = new Size(listViewWidth - 10, 28),
            Location = new Point(5, listViewHeight + 8),
            FlatStyle = FlatStyle.Flat,
            ForeColor = Color.Red,
            Font = new Font(this.Font.FontFamily, 9f),
            TextAlign = ContentAlignment.MiddleLeft,
            Cursor = Cursors.Hand
        };
        btnCloseAll.FlatAppearance.BorderSize = 0;
        btnCloseAll.FlatAppearance.MouseOverBackColor = Color.FromArgb(254, 242, 242);
        popupMenu.Controls.Add(btnCloseAll);

        btnCloseAll.Click += (s, e) =>
        {
            popupMenu.Close();
            // The popup is closed first, and CloseAllTabs, which asks for confirmation, runs
            // afterwards through BeginInvoke.
            BeginInvoke(new Action(() => CloseAllTabs()));
        };

        // 10. Tổng kích thước Menu
        popupMenu.Size = new Size(listViewWidth + 2, (listViewHeight + 40));

        // 11. Định vị ngay phía dưới nút Dropdown
        var pos = PointToScreen(new Point(_btnList.X, _btnList.Bottom));

        // Điều chỉnh tránh tràn màn hình phải/dưới
        Rectangle screen = Screen.FromPoint(pos).WorkingArea;
        // If the popup would run past the right edge of the working area, it is shifted left. If
        // it would run past the bottom, it is placed above the list button.
        if (pos.X + popupMenu.Width > screen.Right) pos.X = screen.Right - popupMenu.Width;
        if (pos.Y + popupMenu.Height > screen.Bottom) pos.Y = PointToScreen(new Point(_btnList.X, _btnList.Y)).Y - popupMenu.Height;

        popupMenu.Location = pos;

        // Hiển thị Menu
        popupMenu.Show();
    }

    /// <summary>
    /// Disposes the tooltip and removes the recursive content hooks before base disposal.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            _toolTip?.Dispose();
            UnregisterContentPanelEvents(ContentPanel);
        }
        base.Dispose(disposing);
    }

    private void UpdateTabContextMenu()
    {
        // Indexes 0, 1 and 2 are the pin, unpin and close-all-but-pinned items added by
        // InitTabContextMenu. Close all but pinned is shown only while some tab is pinned.
        _tabContextMenu.Items[2].Visible = _tabsPined.Count > 0;
        if (_rightClickedTab != null)
        {
            if (_rightClickedTab.Pinned)
            {
                _tabContextMenu.Items[0].Visible = false;
                _tabContextMenu.Items[1].Visible = true;
                return;
            }
            _tabContextMenu.Items[0].Visible = true;
            _tabContextMenu.Items[1].Visible = false;
        }
    }

    /// <summary>
    /// Trigger tab pined
    /// </summary>
    /// <param name="tab"></param>
    private void TogglePinTab(TabItem tab)
    {
        if (tab.Pinned)
        {
            this.UnPinTab(tab);
        }
        else
        {
            this.PinedTab(tab);
        }
    }

    /// <summary>
    /// Un pined Tab
    /// </summary>
    /// <param name="tab"></param>
    private void UnPinTab(TabItem tab)
    {
        // Không được phép thao tác UI khi script Run All đang chạy
        if (AppSettingUtils.IsRunScript)
            return;

        // Không có tab pined => Return
        if (!_tabsPined.Contains(tab))
            return;

        // It is removed from _tabsPined first, so the Count used as the insert index already
        // excludes it.
        _tabsPined.Remove(tab);
        _tabs.Remove(tab);
        _tabs.Insert(_tabsPined.Count, tab);
        int indexTab = _tabs.IndexOf(tab);
        this._tabs[indexTab].Pinned = false;

        RecalcLayout();
        Invalidate();
        this.EnsureTabVisible(this._tabs[indexTab]);
    }

    /// <summary>
    /// Moves the tab to the end of the pinned run, adds it to _tabsPined and sets its flag, then
    /// scrolls it into view. It does nothing during a script run or for a tab that is not open.
    /// </summary>
    private void PinedTab(TabItem tab)
    {
        // Không được phép thao tác UI khi script Run All đang chạy
        if (AppSettingUtils.IsRunScript)
            return;

        // Không tìm thấy tab => Return
        if (!_tabs.Contains(tab))
            return;

        _tabs.Remove(tab);
        int insertIndex = _tabsPined.Count;
        _tabs.Insert(insertIndex, tab);
        _tabsPined.Add(tab);
        int indexTab = _tabs.IndexOf(tab);
        this._tabs[indexTab].Pinned = true;

        RecalcLayout();
        Invalidate();
        this.EnsureTabVisible(this._tabs[indexTab]);
    }

    /// <summary>
    /// Prepares a tab for closing according to its node type: table nodes lose their IfStm filter,
    /// scripts whose file still exists are saved, and log panels clear their tree. Tabs without a
    /// tree node are skipped.
    /// </summary>
    private async Task CleanupAfterTabPageClose(TabItem tab)
    {
        if (tab.Node is not MIVENORTreeNode treeNode) return;

        if (treeNode.NodeType.ObjectType == ObjectType.TABLE)
        {
            treeNode.NodeType.IfStm = string.Empty;
            return;
        }

        if (treeNode.NodeType.ObjectType == ObjectType.SCRIPT)
        {
            var editor = tab.Content as MIVENORScriptEditor;
            if (editor != null)
            {
                // A script whose file is gone is not saved. An error message is shown only when
                // the tab is active and the run-from-script flag is set.
                if (!File.Exists(treeNode.NodeType.Url))
                {
                    if (_activeTab == tab)
                    {
                        if (AppSettingUtils.IsRunFromScript) MessageUtil.ShowErrorMessage(string.Format(Languages._020020_464, ""));
                    }
                    return;
                }
                await editor.SaveScript(Path.GetFileNameWithoutExtension(treeNode.NodeType.Url));
                return;
            }
        }

        if (tab.Content is CustomPanel customRentOut)
        {
            var logView = customRentOut.Controls
            .OfType<MIVENORLogView>()
            .FirstOrDefault();

            logView?.ClearTreeNode();
        }
    }

    /// <summary>
    /// Resolves the reference project a tab belongs to. It returns an empty string for tabs without
    /// a tree node and for non-reference tables, otherwise the node's ProjectName when it is set.
    /// </summary>
    private async Task<string> GetProjectNameReferenceByTabPage(TabItem tab)
    {
        var referenceProjectName = string.Empty;
        if (tab.Node is not MIVENORTreeNode node)
            return referenceProjectName;

        if (!node.NodeType.IsReference && node.NodeType.ObjectType == ObjectType.TABLE)
        {
            return referenceProjectName;
        }

        referenceProjectName = node.NodeType.ProjectName;
        if (!string.IsNullOrEmpty(referenceProjectName))
        {
            return referenceProjectName;
        }

        // A folder export stores "Project: folder" in FolderName. Only a value that splits into
        // exactly two parts on ':' yields a project; "Ref: out" yields "Ref".
        if (node.Tag is FolderExportExecResModel folderExportExecResModel)
        {
            var data = folderExportExecResModel?.FolderName?.Trim()?.Split(':');
            if (data != null && data.Length == 2)
            {
                return data[0].Trim();
            }
            return referenceProjectName;
        }

        // For other result tabs, the command string is used to find the first matching log entry.
        // Only an OPEN command has its options deserialized to read the reference project name.
        var commandString = GetCommand(node.Tag);
        if (string.IsNullOrEmpty(commandString))
        {
            return referenceProjectName;
        }

        var log = (await ServiceProvider.GetService<ILogService>().GetLogByCommand(commandString))?.FirstOrDefault();
        if (log?.Command == nameof(COMMAND_TYPE_CPP.OPEN))
        {
            return JsonSerializer.Deserialize<BaseParsedScript>(log.CommandOptions)?.ReferenceProjectName ?? referenceProjectName;
        }

        return referenceProjectName;
    }

    /// <summary>
    /// Maps each listed result model type to its Cmd string. Any other Tag, including a null Tag,
    /// yields null, and the caller then returns an empty name.
    /// </summary>
    private string GetCommand(object tag)
    {
        return tag switch
        {
            HistogramExecResModel => ((HistogramExecResModel)tag)?.Cmd,
            DeviationExecResModel => ((DeviationExecResModel)tag)?.Cmd,
            StratifyExecResModel => ((StratifyExecResModel)tag)?.Cmd,
            SummaryExecResModel => ((SummaryExecResModel)tag)?.Cmd,
            AgeExecResModel => ((AgeExecResModel)tag)?.Cmd,
            SampleEvaluationExecResModel => ((SampleEvaluationExecResModel)tag)?.Cmd,
            CrossTotalExecResModel => ((CrossTotalExecResModel)tag)?.Cmd,
            GapsExecuteModel => ((GapsExecuteModel)tag)?.Cmd,
            SampleExecResModel => ((SampleExecResModel)tag)?.Cmd,
            SequenceExecResModel => ((SequenceExecResModel)tag)?.Cmd,
            BenfordExecuteModel => ((BenfordExecuteModel)tag)?.Cmd,
            VerifyExecResModel => ((VerifyExecResModel)tag)?.Cmd,
            DuplicatesExecResModel => ((DuplicatesExecResModel)tag)?.Cmd,
            ExportExecResModel => ((ExportExecResModel)tag)?.Cmd,
            _ => null
        };
    }
    #region Classes & Enums
    /// <summary>
    /// Selects the glyph that DrawIconAction draws for each action button.
    /// </summary>
    private enum IconActionType
    {
        Previous,
        Next,
        ShowDropDown,
        Close
    }
    #endregion
}

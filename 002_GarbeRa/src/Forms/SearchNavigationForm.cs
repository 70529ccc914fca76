/*
 * Shows a borderless popup search palette over a parent window: the user types in a text box, and
 * an owner-drawn list below it shows matching files, script tables, recent history or a two-row
 * picker of search kinds. Each text change runs FilterCommands. It reads an '@' or '#' prefix or
 * the locked mode, fills the list from the search service, then calls ResizeCommandList so the
 * form height fits the rows. Enter or a click runs ExecuteSelectedCommand, which either locks a
 * search mode or asks the parent MainForm to open the result, saves it to history and hides the
 * palette. Drawing, tooltip hit-testing and the history delete hit-test each work out the same
 * column and icon geometry from Scale, so a layout change has to be made in all three. When the
 * palette loses focus it goes back to its unlocked state and hides.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GarbeRa.Services;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Forms;
using GarbeRa.UI.Properties;

namespace Forms
{
    /// <summary>
    /// The palette window. InitializeComponent builds it in code. ShowPalette shows it again and
    /// again, and the code hides it rather than closing it, so its fields and search service last
    /// across uses.
    /// </summary>
    public class SearchNavigationForm : Form
    {
        private System.ComponentModel.IContainer? components = null;

        /// <summary>
        /// Workspace folder given to the search service, both when it is initialized and when
        /// history is loaded.
        /// </summary>
        private string _workspaceRoot;
        /// <summary>
        /// Supplies the reference project list that SearchFiles and LoadSearchHistory receive.
        /// </summary>
        private readonly IProjectService _projectService = ServiceProvider.GetService<IProjectService>();
        /// <summary>
        /// Starts empty and is replaced once the load handler's await finishes, so a file search
        /// typed before then passes an empty list.
        /// </summary>
        private List<ReferenceProject> _listReferenceProject = new List<ReferenceProject>();

        /// <summary>
        /// Set around programmatic edits of searchBox.Text, so that SearchBox_TextChanged skips the
        /// filter the edit would otherwise raise.
        /// </summary>
        private bool _isInternalChanging = false;
        /// <summary>
        /// Shared by every search, history read, history save and history delete in this form.
        /// </summary>
        private ISearchNavigationServices _searchService = ServiceProvider.GetService<ISearchNavigationServices>()!;
        /// <summary>
        /// The mode the current list was built for. FilterCommands works it out again on each call
        /// from the prefix or from lockedMode.
        /// </summary>
        private SearchNavigationModel.SearchMode currentMode = SearchNavigationModel.SearchMode.All;
        /// <summary>
        /// The mode chosen from the picker rows. It stays until ResetWorkspace sets it back to All
        /// when the palette loses focus; a typed prefix overrides it for one filter without
        /// changing it.
        /// </summary>
        private SearchNavigationModel.SearchMode lockedMode = SearchNavigationModel.SearchMode.All;

        // --- Properties & Fields ---
        private float _dpiScale = 1f;
        /// <summary>
        /// Row under the mouse, or -1 for none. DrawItem reads it for the hover background and for
        /// the X icon's hover fill.
        /// </summary>
        private int _hoveredIndex = -1;
        private const int DWMWA_NCRENDERING_POLICY = 2;
        private const int DWMNCRP_ENABLED = 2;

        /// <summary>
        /// Win32 edit-control message that sets the grey placeholder (cue banner) text. The
        /// constructor sends it once.
        /// </summary>
        private const int EM_SETCUEBANNER = 0x1501;

        /// <summary>
        /// Panel framing the text box. Its Bottom anchors both the list's position and the
        /// collapsed form height.
        /// </summary>
        private Panel searchWrapper = null!;
        private TextBox searchBox = null!;
        /// <summary>
        /// Owner-drawn list of SearchResultItem rows. A row's flags (IsSearch, IsFile, IsTable,
        /// IsHistory) decide both how it is drawn and what Enter does with it.
        /// </summary>
        private DoubleBufferedListBox commandList = null!;
        private ToolTip? _commandListToolTip;
        /// <summary>
        /// Window the palette centers on. Results open only when it is a MainForm.
        /// </summary>
        private Form? parentForm;

        // --- WinAPI & Interoperability ---

        [System.Runtime.InteropServices.DllImport("Gdi32.dll", EntryPoint = "CreateRoundRectRgn")]
        private static extern IntPtr CreateRoundRectRgn(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect, int nWidthEllipse, int nHeightEllipse);

        /// <summary>
        /// Frees a GDI region handle once Region.FromHrgn has made its copy.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("Gdi32.dll", EntryPoint = "DeleteObject")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Declared with a string lParam so the cue banner text is marshalled as a wide string.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern int SendMessage(IntPtr hWnd, int msg, int wParam, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string? lParam);

        // --- KẾT THÚC PHÉP THUẬT API ---

        public SearchNavigationForm(Form parent, string workspaceRoot)
        {
            parentForm = parent;
            _workspaceRoot = workspaceRoot;
            InitializeComponent();
            InitializeToolTip();
            // searchBox exists only after InitializeComponent, so this must come after it. wParam
            // 1 keeps the placeholder visible while the box has focus, and the palette focuses the
            // box at once.
            SendMessage(searchBox.Handle, EM_SETCUEBANNER, 1, Languages.Search_File_Or_Table);
        }

        /// <summary>
        /// Runs when the form is first shown. It clips the window to rounded corners and measures
        /// DPI, then waits for the reference projects before loading history with that list.
        /// </summary>
        private async void SearchNavigationForm_Load(object? sender, EventArgs e)
        {
            // --- 3. ÉP BO GÓC ---
            try
            {
                // The region is one pixel larger than the form on the right and bottom because
                // CreateRoundRectRgn leaves out its far edges. 8 is the corner ellipse size.
                this.Region = System.Drawing.Region.FromHrgn(
                             CreateRoundRectRgn(0, 0, this.Width + 1, this.Height + 1, 8, 8)
                         );
            }
            catch (DllNotFoundException)
            {
                // No Gdi32 under Mono: the palette keeps square corners.
            }

            // Measured here because CreateGraphics needs the window. Scale falls back to this
            // value where DeviceDpi is missing.
            InitDpiScale();
            searchBox.Focus();
            _listReferenceProject = await _projectService.GetAllReferenceProject();

            this._searchService.Initialize(_workspaceRoot, new[]
                           {
                                ".scp", ".log", ".xlsx", ".xls", ".xlsm", ".csv", ".pst", ".ost", ".msg", ".hdf5", ".duckdb"
                           });
            _searchService.LoadSearchHistory(_workspaceRoot, _listReferenceProject);
        }

        #region NAVIGATION
        // --- 1. VẼ DATA TỪNG HÀNG (CỘT 60% | 40% VÀ SCALE ICON) ---
        private void CommandList_DrawItem(object? sender, DrawItemEventArgs e)
        {
            // --- NƠI SCALE ICON ---
            int iconSize = Scale(16);      // Kích thước thuần bằng Scale
            int iconSpacing = Scale(6); // Khoảng cách icon
            // ----------------------

            if (e.Index < 0) return;
            // A row that is not a SearchResultItem is left undrawn.
            var item = commandList.Items[e.Index] as SearchNavigationModel.SearchResultItem;
            if (item == null) return;

            // Chừa chỗ trống cho icon nếu là lịch sử
            int rightPadding = item.IsHistory ? iconSize + iconSpacing : 0;

            // A selected row wins over a hovered one: it stays blue even under the mouse.
            bool isSelected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
            bool isHovered = e.Index == _hoveredIndex;

            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // Background
            Color bgColor = isSelected ? Color.FromArgb(210, 230, 255) : (isHovered ? Color.FromArgb(242, 242, 242) : Color.White);
            using (SolidBrush bgBrush = new SolidBrush(bgColor))
            {
                g.FillRectangle(bgBrush, e.Bounds);
            }

            // These speed settings cover the text stage. The X icon code below turns antialiasing
            // back on for its diagonal strokes.
            e.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighSpeed;
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;

            // --- TÍNH TOÁN TEXT --
            int leftPadding = 15;
            int rightMargin = 10; // Khoảng cách từ lề phải mép trong
            int paddingVertical = 20;
            // Top of a one-line text box centered in the row. Example: row Y 70, row height 35 and
            // font height 15 give 70 + (35 - 15) / 2 = 80.
            int centerY = e.Bounds.Y + (e.Bounds.Height - e.Font!.Height) / 2;

            Color textColor = isSelected ? Color.FromArgb(0, 50, 120) : Color.FromArgb(30, 30, 30);
            Color subTextColor = isSelected ? Color.FromArgb(120, 120, 120) : Color.FromArgb(150, 150, 150);

            // Text space splits 60/40 after fixed, unscaled insets of 15, 10 and 20 px. Example: a
            // 578 px row leaves 533, so the right column is (int)(533 * 0.4) = 213 and the left
            // 320. UpdateTooltip repeats this arithmetic and has to stay in step.
            int availableWidth = e.Bounds.Width - leftPadding - rightMargin - paddingVertical;
            int rightColumnWidth = (int)(availableWidth * 0.4);
            int leftColumnWidth = availableWidth - rightColumnWidth;

            // --- VẼ ---
            if (item.IsTable)
            {
                string keyword = item.Keyword;
                // Table rows show the keyword on the left and the file name with the line on the
                // right, e.g. "orders.scp:42".
                string rightText = $"{Path.GetFileName(item.FullPath)}:{item.LineNumber}";

                Rectangle leftRect = new Rectangle(e.Bounds.X + leftPadding, centerY, leftColumnWidth, e.Font.Height);
                TextRenderer.DrawText(g, keyword, e.Font, leftRect, textColor,
                    TextFormatFlags.Top | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPadding);

                // Căn lề phải dùng rightColumnWidth (đã trừ rightPadding cho icon)
                int drawRightWidth = rightColumnWidth - rightPadding;
                // On history rows the right column shrinks by iconSize + iconSpacing, e.g. 213 -
                // 22 = 191 px at 96 DPI. If 10 px or less remains, the right text is not drawn at
                // all.
                if (drawRightWidth > 10)
                {
                    // The rectangle starts at the full right column's left edge but is narrowed by
                    // the icon space, so right-aligned text ends before the X.
                    Rectangle rightRectPath = new Rectangle(e.Bounds.Right - rightMargin - rightColumnWidth, centerY, drawRightWidth, e.Font.Height);
                    TextRenderer.DrawText(g, rightText, e.Font, rightRectPath, subTextColor,
                        TextFormatFlags.Top | TextFormatFlags.EndEllipsis | TextFormatFlags.Right | TextFormatFlags.NoPadding);
                }
            }
            else if (item.IsFile)
            {
                string leftText = item.Keyword;
                string rightText = item.RelativePath;

                Rectangle leftRect = new Rectangle(e.Bounds.X + leftPadding, centerY, leftColumnWidth, e.Font.Height);
                TextRenderer.DrawText(g, leftText, e.Font, leftRect, textColor,
                    TextFormatFlags.Top | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPadding);

                int drawRightWidth = rightColumnWidth - rightPadding;
                // File rows also skip the right column when RelativePath is empty.
                if (!string.IsNullOrEmpty(rightText) && drawRightWidth > 10)
                {
                    Rectangle rightRectPath = new Rectangle(e.Bounds.Right - rightMargin - rightColumnWidth, centerY, drawRightWidth, e.Font.Height);
                    TextRenderer.DrawText(g, rightText, e.Font, rightRectPath, subTextColor,
                        TextFormatFlags.Top | TextFormatFlags.EndEllipsis | TextFormatFlags.Right | TextFormatFlags.NoPadding);
                }
            }
            else
            {
                // Picker rows and the no-result row end up here and show only the keyword in the
                // left column.
                string leftText = item.Keyword;
                Rectangle leftRect = new Rectangle(e.Bounds.X + leftPadding, centerY, leftColumnWidth, e.Font.Height);
                TextRenderer.DrawText(g, leftText, e.Font, leftRect, textColor,
                    TextFormatFlags.Top | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPadding);
            }

            // ====================================================
            // VẼ ICON X (ĐÃ SCALE CHUẨN GỐC 1080P)
            // ====================================================
            if (item.IsHistory)
            {
                // The X sits 12 px (scaled) in from the row's right edge and is centered
                // vertically. CommandList_MouseDown builds this same rectangle for its hit test.
                int iconPaddingRight = Scale(12);
                Rectangle xRect = new Rectangle(
                    e.Bounds.Right - iconPaddingRight - iconSize,
                    e.Bounds.Y + (e.Bounds.Height - iconSize) / 2,
                    iconSize,
                    iconSize
                );

                Color xHoverBgColor = isHovered ? Color.FromArgb(230, 230, 230) : Color.FromArgb(245, 245, 245);

                // The grey square behind the X appears only on the row under the mouse.
                if (item.IsHistory && isHovered)
                {
                    using (SolidBrush xBgBrush = new SolidBrush(xHoverBgColor))
                    {
                        g.FillRectangle(xBgBrush, xRect);
                    }
                }

                // Both strokes are inset 5 px (scaled) from the icon box, so at 96 DPI the X spans
                // 6 px of the 16 px box.
                int crossPadding = Scale(5);
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                using (Pen xPen = new Pen(Color.FromArgb(120, 120, 120), 1.2f))
                {
                    g.DrawLine(xPen, xRect.Left + crossPadding, xRect.Top + crossPadding, xRect.Right - crossPadding, xRect.Bottom - crossPadding);
                    g.DrawLine(xPen, xRect.Left + crossPadding, xRect.Bottom - crossPadding, xRect.Right - crossPadding, xRect.Top + crossPadding);
                }
            }
        }

        // --- TOOLTIP CHUẨN WINFORMS (CUSTOM LOGIC) ---
        private void InitializeToolTip()
        {
            // Created once in the constructor and reused. UpdateTooltip changes its text on the
            // one list control rather than per row.
            _commandListToolTip = new ToolTip();
            _commandListToolTip.AutoPopDelay = 5000;  // Hiện trong 5s
            _commandListToolTip.InitialDelay = 500;   // Đợi 500ms
            _commandListToolTip.ReshowDelay = 100;    // Hiện lại nhanh khi di chuyển
        }

        // --- TẠO DANH SÁCH LỆNH  ---
        private void FilterCommands(string filter)
        {
            // BeginUpdate must be paired with EndUpdate on every return path below. Each early
            // return calls EndUpdate and then ResizeCommandList for this reason.
            // The selection goes before the rows: Mono's ListBox repaints the selected rows after
            // they are gone and throws.
            commandList.ClearSelected();
            commandList.BeginUpdate();
            commandList.Items.Clear();

            // With no prefix, the keyword is the whole text and the mode is the locked one.
            string keyword = filter;
            SearchNavigationModel.SearchMode targetMode = lockedMode;

            // '@name' forces a file search and '#name' a table search for this call only, with the
            // prefix stripped. Example: "#orders" searches tables for "orders" even while
            // lockedMode is File.
            if (filter.StartsWith("@"))
            {
                targetMode = SearchNavigationModel.SearchMode.File;
                keyword = filter.Substring(1);
            }
            else if (filter.StartsWith("#"))
            {
                targetMode = SearchNavigationModel.SearchMode.Table;
                keyword = filter.Substring(1);
            }

            currentMode = targetMode;

            // In unlocked mode an empty box shows the two picker rows, and any typed text without
            // a prefix searches tables.
            if (currentMode == SearchNavigationModel.SearchMode.All)
            {
                if (string.IsNullOrWhiteSpace(keyword))
                {
                    commandList.Items.Add(new SearchNavigationModel.SearchResultItem { Keyword = Languages.Search_Table_in_Script, IsSearch = true });
                    commandList.Items.Add(new SearchNavigationModel.SearchResultItem { Keyword = Languages.Search_File_Name, IsSearch = true });
                }
                else
                {
                    PopulateResultsFromService(SearchNavigationModel.SearchMode.Table, keyword);
                }

                commandList.EndUpdate();
                ResizeCommandList();
                return;
            }

            // In a locked or prefixed mode, an empty keyword (e.g. just "@") lists that mode's
            // history instead of searching.
            if (string.IsNullOrWhiteSpace(keyword))
            {
                ShowSearchHistory(currentMode);
                commandList.EndUpdate();
                ResizeCommandList();
                return;
            }

            PopulateResultsFromService(currentMode, keyword);

            commandList.EndUpdate();
            ResizeCommandList();

            // Only live results get a preselected first row, so Enter opens it. History and picker
            // lists start with no selection. (Selected after EndUpdate and after the list has its
            // height: Mono's ListBox cannot repaint a selected row while an update is open, and
            // throws when a row is selected at 0 px height.)
            if (commandList.Items.Count > 0)
            {
                commandList.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Turns service results into list rows for one mode. An empty result becomes one row with
        /// no flags set, and ExecuteSelectedCommand does nothing for such a row.
        /// </summary>
        private void PopulateResultsFromService(SearchNavigationModel.SearchMode mode, string keyword)
        {
            if (mode == SearchNavigationModel.SearchMode.File)
            {
                var results = _searchService.SearchFiles(keyword, _listReferenceProject);
                if (!results.Any())
                {
                    commandList.Items.Add(new SearchNavigationModel.SearchResultItem { Keyword = Languages.No_Result });
                    return;
                }

                foreach (var item in results)
                {
                    // File rows carry the reference-project data that ExecuteSelectedCommand
                    // writes to AppSettingUtils before opening.
                    commandList.Items.Add(new SearchNavigationModel.SearchResultItem
                    {
                        Keyword = item.Keyword,
                        FullPath = item.FullPath,
                        RelativePath = item.RelativePath,
                        IsFile = true,
                        IsReferenceTable = item.IsReferenceTable,
                        ReferenceProjectName = item.ReferenceProjectName
                    });
                }
            }
            else if (mode == SearchNavigationModel.SearchMode.Table)
            {
                // The table search is given only the keyword, not the reference project list.
                var results = _searchService.SearchFilesByKeyword(keyword);

                if (!results.Any())
                {
                    commandList.Items.Add(new SearchNavigationModel.SearchResultItem { Keyword = Languages.No_Result });
                    return;
                }

                foreach (var item in results)
                {
                    commandList.Items.Add(new SearchNavigationModel.SearchResultItem
                    {
                        Keyword = item.Keyword,
                        FullPath = item.FullPath,
                        LineNumber = item.LineNumber,
                        IsTable = true
                    });
                }
            }
        }

        /// <summary>
        /// Acts on the selected row according to its flags. Picker rows lock a mode; file and table
        /// rows open in the parent MainForm, are saved to history, and hide the palette.
        /// </summary>
        private void ExecuteSelectedCommand()
        {
            if (commandList.SelectedItem is not SearchNavigationModel.SearchResultItem item)
                return;

            // Nếu là item search -> khóa chế độ tìm kiếm tương ứng
            if (item.IsSearch)
            {
                // Stops the TextChanged filter while the text is cleared, so the list is rebuilt
                // exactly once below under the new lockedMode.
                _isInternalChanging = true;

                string type = item.Keyword;

                // Picker rows are told apart by their display text, so these strings must match
                // the ones FilterCommands adds.
                if (type == Languages.Search_File_Name)
                {
                    lockedMode = SearchNavigationModel.SearchMode.File;
                }
                else if (type == Languages.Search_Table_in_Script)
                {
                    lockedMode = SearchNavigationModel.SearchMode.Table;
                }

                searchBox.Text = string.Empty;
                _isInternalChanging = false;
                // With an empty keyword and a locked mode, this shows that mode's history.
                FilterCommands("");
                searchBox.Focus();
                searchBox.SelectionStart = searchBox.Text.Length;
                return;
            }

            if (item.IsFile)
            {
                if (parentForm is MainForm mf)
                {
                    // These shared settings are written before OpenTableBySearchResultItem is
                    // called on the parent.
                    AppSettingUtils.IsReferencePrimaryTable = item.IsReferenceTable;
                    AppSettingUtils.ReferenceProjectNamePrimaryTable = item.ReferenceProjectName;
                    mf.OpenTableBySearchResultItem(item, false);
                    _searchService.SaveToHistory(
                         item.Keyword,
                         SearchNavigationModel.SearchMode.File.ToString(),
                         item.FullPath,
                         item.RelativePath,
                         0, item.IsReferenceTable, item.ReferenceProjectName);
                    Hide();
                    return;
                }
            }
            else if (item.IsTable)
            {
                if (parentForm is MainForm form)
                {
                    form.OpenTableBySearchResultItem(item, true);
                    // Table hits are saved with their line number, no relative path and no
                    // reference project.
                    _searchService.SaveToHistory(
                        item.Keyword,
                        SearchNavigationModel.SearchMode.Table.ToString(),
                        item.FullPath,
                        "",
                        item.LineNumber,
                        false, "");
                    Hide();
                }
            }
        }

        private void CommandList_MouseMove(object? sender, MouseEventArgs e)
        {
            // IndexFromPoint returns -1 when the cursor is below the last row, which clears the
            // hover.
            int index = commandList.IndexFromPoint(e.Location);
            if (index != _hoveredIndex)
            {
                int oldIndex = _hoveredIndex;
                _hoveredIndex = index;

                // Chỉ Invalidate phần rect cũ và mới thay vì toàn bộ list
                if (oldIndex >= 0 && oldIndex < commandList.Items.Count)
                    commandList.Invalidate(commandList.GetItemRectangle(oldIndex));

                if (_hoveredIndex >= 0 && _hoveredIndex < commandList.Items.Count)
                    commandList.Invalidate(commandList.GetItemRectangle(_hoveredIndex));
            }

            // Runs on every move, even within one row, because the column under the cursor can
            // change.
            UpdateTooltip(e.Location, index);
        }

        /// <summary>
        /// Shows the full text of a cell only when the cursor is over that cell and the text is
        /// wider than its column; otherwise it hides the tooltip.
        /// </summary>
        private void UpdateTooltip(Point mouseLocation, int index)
        {
            if (index < 0 || index >= commandList.Items.Count)
            {
                _commandListToolTip!.Hide(commandList);
                return;
            }

            var item = commandList.Items[index] as SearchNavigationModel.SearchResultItem;
            if (item == null)
            {
                _commandListToolTip!.Hide(commandList);
                return;
            }

            Rectangle itemRect = commandList.GetItemRectangle(index);

            // --- COPY CHÍNH XÁC TỪ HÀM VẼ ---
            // --- NƠI SCALE ICON ---
            int iconSize = Scale(16);
            int iconSpacing = Scale(6);
            // ----------------------

            int rightPadding = item.IsHistory ? iconSize + iconSpacing : 0;
            int leftPadding = 15;       // Lề trái chữ
            int rightMargin = 10;       // Khoảng cách lề phải của hàng
            int paddingVertical = 20;   // Khoảng hụt chiều rộng

            // Same 60/40 split as DrawItem. The hit rectangles here span the whole row height, not
            // just the text line.
            int availableWidth = itemRect.Width - leftPadding - rightMargin - paddingVertical;
            int rightColumnWidth = (int)(availableWidth * 0.4);
            int leftColumnWidth = availableWidth - rightColumnWidth;
            // -----------------------------------------

            // Tạo vùng chữ bên trái
            Rectangle leftTextRect = new Rectangle(
                itemRect.X + leftPadding,
                itemRect.Y,
                leftColumnWidth,
                itemRect.Height
            );

            // Tạo vùng chữ bên phải (trừ chỗ cho icon)
            Rectangle rightTextRect = new Rectangle(
                itemRect.Right - rightMargin - rightColumnWidth,
                itemRect.Y,
                rightColumnWidth - rightPadding,
                itemRect.Height
            );

            string toolTipText = "";

            // 1. CHECK CỘT TRÁI
            if (leftTextRect.Contains(mouseLocation))
            {
                string text = item.Keyword;
                // The left cell is checked against the full left column width, as DrawItem lays it
                // out.
                if (IsTextTruncated(text, leftColumnWidth, commandList.Font))
                {
                    toolTipText = text;
                }
            }
            // 2. CHECK CỘT PHẢI
            else if (rightTextRect.Contains(mouseLocation) && rightTextRect.Width > 10)
            {
                string text = "";
                // The right cell text is built the same way DrawItem builds it. Picker rows and
                // the no-result row have none, so they never get a right-column tooltip.
                if (item.IsTable)
                    text = $"{Path.GetFileName(item.FullPath)}:{item.LineNumber}";
                else if (item.IsFile && !string.IsNullOrEmpty(item.RelativePath))
                    text = item.RelativePath;

                if (!string.IsNullOrEmpty(text) && IsTextTruncated(text, rightTextRect.Width, commandList.Font))
                {
                    toolTipText = text;
                }
            }

            if (!string.IsNullOrEmpty(toolTipText))
            {
                // SetToolTip is called only when the text differs, so the same text is not set
                // again on each mouse move.
                if (_commandListToolTip!.GetToolTip(commandList) != toolTipText)
                {
                    // Giao lại cho WinForms tự lo việc vẽ tooltip
                    _commandListToolTip.SetToolTip(commandList, toolTipText);
                }
            }
            else
            {
                _commandListToolTip!.Hide(commandList);
            }
        }

        /// <summary>
        /// Measures the text with Graphics.MeasureString in the given font and reports whether it
        /// is wider than the given width. Empty text never counts as cut.
        /// </summary>
        private bool IsTextTruncated(string text, int availableWidth, Font font)
        {
            if (string.IsNullOrEmpty(text)) return false;
            using (Graphics g = commandList.CreateGraphics())
            {
                SizeF textSize = g.MeasureString(text, font);
                return textSize.Width > availableWidth;
            }
        }

        /// <summary>
        /// Clears the hover so the last row loses its highlight once the cursor leaves the list.
        /// </summary>
        private void CommandList_MouseLeave(object? sender, EventArgs e)
        {
            if (_hoveredIndex != -1)
            {
                int oldIndex = _hoveredIndex;
                _hoveredIndex = -1;

                if (oldIndex >= 0 && oldIndex < commandList.Items.Count)
                    commandList.Invalidate(commandList.GetItemRectangle(oldIndex));
            }
        }

        /// <summary>
        /// Wired to the text box's KeyDown, so the list is driven from the keyboard while focus
        /// stays in the box. Down from no selection (-1) picks row 0, Up stops at row 0, and both
        /// keys are marked handled.
        /// </summary>
        private void SearchBox_PreviewKeyDown(object? sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                if (commandList.SelectedIndex < commandList.Items.Count - 1)
                    commandList.SelectedIndex++;
                e.Handled = true;
                return;
            }

            if (e.KeyCode == Keys.Up)
            {
                if (commandList.SelectedIndex > 0)
                    commandList.SelectedIndex--;
                e.Handled = true;
                return;
            }

            if (e.KeyCode == Keys.Enter)
            {
                ExecuteSelectedCommand();
                e.Handled = true;
                // SuppressKeyPress also drops the KeyPress for Enter, so the text box does not
                // receive the key.
                e.SuppressKeyPress = true;
                return;
            }

            if (e.KeyCode == Keys.Escape)
            {
                Hide();
                return;
            }
        }

        /// <summary>
        /// Deletes a history row when the press lands on its X. The service drops the entry, the
        /// row is removed in place, and the form shrinks to fit. Presses elsewhere do nothing here.
        /// </summary>
        private void CommandList_MouseDown(object? sender, MouseEventArgs e)
        {
            int iconSize = Scale(16);
            int iconPaddingRight = Scale(12);

            int index = commandList.IndexFromPoint(e.Location);
            if (index < 0) return;

            var item = commandList.Items[index] as SearchNavigationModel.SearchResultItem;
            if (item == null) return;

            if (!item.IsHistory) return;

            Rectangle itemRect = commandList.GetItemRectangle(index);
            // This hit box for the X is computed here on its own, from the same scaled size and
            // right padding as the drawing code.
            Rectangle xRect = new Rectangle(
                itemRect.Right - iconPaddingRight - iconSize,
                itemRect.Y + (itemRect.Height - iconSize) / 2,
                iconSize,
                iconSize
            );

            if (xRect.Contains(e.Location))
            {
                _searchService.RemoveHistoryItem(item);
                commandList.Items.RemoveAt(index);
                commandList.Invalidate();
                ResizeCommandList();
                return;
            }
        }

        /// <summary>
        /// Asks the service for entries of one mode, passing a count of 10, and adds them as
        /// history rows. The mode sets IsFile or IsTable, which decides how each row is drawn and
        /// opened.
        /// </summary>
        private void ShowSearchHistory(SearchNavigationModel.SearchMode mode)
        {
            var historyByMode = _searchService.GetByMode(mode, 10);

            foreach (var h in historyByMode)
            {
                string display = h.DisplayName;

                commandList.Items.Add(new SearchNavigationModel.SearchResultItem
                {
                    HistoryId = h.Id,
                    Keyword = display,
                    FullPath = h.FullPath,
                    RelativePath = h.RelativePath,
                    LineNumber = h.LineNumber,
                    IsHistory = true,
                    IsFile = mode == SearchNavigationModel.SearchMode.File,
                    IsTable = mode == SearchNavigationModel.SearchMode.Table,
                    IsReferenceTable = h.IsReferenceTable,
                    ReferenceProjectName = h.ReferenceProjectName
                });
            }
        }

        /// <summary>
        /// Public entry point for showing the palette. It centers the palette horizontally on a
        /// visible parent, 50 px below the parent's top, rebuilds the list for an empty query, then
        /// shows it on top and focuses the box. Example: a parent at X 100 and 1200 px wide with a
        /// 600 px palette gives X 400.
        /// </summary>
        public void ShowPalette(SearchNavigationModel.SearchMode mode)
        {
            currentMode = mode;

            // Căn giữa form so với MainForm (Tham số parent.Width child )
            if (parentForm != null && parentForm.Visible)
            {
                this.Location = new Point(
                      parentForm.Location.X + (parentForm.Width - this.Width) / 2,
                      parentForm.Location.Y + 50
                );
            }

            // Reset text & list
            searchBox.Text = "";
            FilterCommands("");

            this.Show();

            this.TopMost = true;
            this.BringToFront();
            searchBox.Focus();
        }

        /// <summary>
        /// Fits the list and the form to the row count, capped at ten rows or 45% of the screen's
        /// working height, whichever is smaller. It then clips the rounded region again at the new
        /// size. Example: 3 rows of 35 px give 105 px; 20 rows on a 1040 px working area give
        /// min(350, 468) = 350 px, and the list scrolls.
        /// </summary>
        private void ResizeCommandList()
        {
            int count = commandList.Items.Count;

            if (count == 0)
            {
                // With no rows, the form collapses to the search box plus a 12 px margin.
                commandList.Height = 0;
                this.Height = searchWrapper.Bottom + 12;

                try
                {
                    // FromHrgn copies the region, so the GDI handle is deleted here.
                    IntPtr hRgn = CreateRoundRectRgn(0, 0, this.Width + 1, this.Height + 1, 8, 8);
                    this.Region = System.Drawing.Region.FromHrgn(hRgn);
                    DeleteObject(hRgn);
                }
                catch (DllNotFoundException)
                {
                    // No Gdi32 under Mono: the palette keeps square corners.
                }
                this.Invalidate();
                return;
            }

            int itemsHeight = count * commandList.ItemHeight;

            int maxHeight = Math.Min(
                10 * commandList.ItemHeight,
                (int)(Screen.FromControl(this).WorkingArea.Height * 0.45)
            );

            commandList.Height = Math.Min(itemsHeight, maxHeight);
            this.Height = commandList.Bottom + 12;

            try
            {
                // The region keeps the size it was made with, so it is rebuilt after every height
                // change.
                IntPtr hRgn = CreateRoundRectRgn(0, 0, this.Width + 1, this.Height + 1, 8, 8);
                this.Region = System.Drawing.Region.FromHrgn(hRgn);
                DeleteObject(hRgn);
            }
            catch (DllNotFoundException)
            {
                // No Gdi32 under Mono: the palette keeps square corners.
            }
            this.Invalidate();
        }

        private void SearchBox_TextChanged(object? sender, EventArgs e)
        {
            if (_isInternalChanging) return;// không filter khi đang tự đổi text nội bộ
            FilterCommands(searchBox.Text);
        }

        /// <summary>
        /// A click acts on the row the click selected, the same way Enter does.
        /// </summary>
        private void CommandList_MouseClick(object? sender, MouseEventArgs e)
        {
            ExecuteSelectedCommand();
        }
        #endregion

        #region DESIGN

        private struct MARGINS { public int Left, Right, Top, Bottom; }

        // --- 2. VẼ VIỀN NGOÀI CÙNG ---
        private void SearchWrapper_Paint(object? sender, PaintEventArgs e)
        {
            // Bỏ hoàn toàn DashStyle để ép thành viền liền
            var rect = new Rectangle(0, 0, searchWrapper.Width - 1, searchWrapper.Height - 1);
            // The 1 px border is drawn one pixel inside the width and height, since DrawRectangle
            // covers Width + 1 pixels.
            using (var pen = new Pen(Color.FromArgb(0, 122, 204), 1))
            {
                e.Graphics.DrawRectangle(pen, rect);
            }
        }
        #endregion

        #region Public Function
        /// <summary>
        /// Sets the palette back to its unlocked, empty state. OnDeactivate calls it when the
        /// palette loses focus.
        /// </summary>
        private void ResetWorkspace()
        {
            lockedMode = SearchNavigationModel.SearchMode.All;
            currentMode = SearchNavigationModel.SearchMode.All;

            // The selection goes before the rows: Mono's ListBox repaints the selected rows after
            // they are gone and throws.
            commandList.ClearSelected();
            commandList.BeginUpdate();
            commandList.Items.Clear();
            commandList.EndUpdate();

            searchBox.Clear();
            ResizeCommandList();
        }
        #endregion

        #region utils

        /// <summary>
        /// Stores the screen DPI as a factor of 96, e.g. 1.5 at 144 DPI. Scale uses it only as a
        /// fallback.
        /// </summary>
        private void InitDpiScale()
        {
            using (Graphics g = this.CreateGraphics())
            {
                _dpiScale = g.DpiX / 96f;
            }
        }

        /// <summary>
        /// Converts a size designed at 96 DPI to the current DPI, e.g. Scale(16) is 24 at 144 DPI
        /// and Scale(35) is 52 (52.5 truncated). Until InitDpiScale runs, the fallback factor is 1,
        /// so sizes stay unscaled there.
        /// </summary>
        private int Scale(int value)
        {
            int deviceDpi;
            try
            {
                deviceDpi = GetDeviceDpi();
            }
            catch (MissingMethodException)
            {
                // Mono's Control has no DeviceDpi: the DPI measured by InitDpiScale stands in.
                deviceDpi = (int)(96 * _dpiScale);
            }
            return (int)(value * deviceDpi / 96.0);
        }

        /// <summary>Reads DeviceDpi in a method of its own, so that where it is missing the call throws.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int GetDeviceDpi() => this.DeviceDpi;

        /// <summary>
        /// The form has no border style, so it draws its own 1 px rounded outline inside the client
        /// area.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            var rect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);

            using (Pen pen = new Pen(Color.FromArgb(0, 128, 255), 1))
            using (var path = GetRoundedPath(rect, 8)) // 8px bo góc
            {
                e.Graphics.DrawPath(pen, path);
            }
        }

        /// <summary>
        /// Builds a closed outline from four quarter arcs of diameter 2 × radius, going clockwise
        /// from the top-left. The caller owns and disposes the path.
        /// </summary>
        private System.Drawing.Drawing2D.GraphicsPath GetRoundedPath(Rectangle rect, int radius)
        {
            var graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
            int diameter = radius * 2;

            // Topleft
            graphicsPath.AddArc(rect.X, rect.Y, diameter, diameter, 180, 90);
            // Topright
            graphicsPath.AddArc(rect.Right - diameter, rect.Y, diameter, diameter, 270, 90);
            // BottomRight
            graphicsPath.AddArc(rect.Right - diameter, rect.Bottom - diameter, diameter, diameter, 0, 90);
            // BottomLeft
            graphicsPath.AddArc(rect.X, rect.Bottom - diameter, diameter, diameter, 90, 90);

            graphicsPath.CloseFigure();
            return graphicsPath;
        }

        #endregion

        #region CORE
        // KẾT THÚC THIẾT KẾ FORM

        // SỰ KIỆN TỰ ĐỘNG XÓA FILTER, CHỈNH TRẠNG THÁI FOCUS  
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
        }

        /// <summary>
        /// Clicking elsewhere resets the locked mode and the query, rebuilds the picker list and
        /// hides the palette, so the next ShowPalette starts fresh. If the box held text, Clear
        /// raises TextChanged, which runs FilterCommands("") too.
        /// </summary>
        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            ResetWorkspace();
            FilterCommands("");
            searchBox.Focus();

            if (this.Visible)
                this.Hide();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                _commandListToolTip?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the window in code: a borderless, manually placed form with a white search panel
        /// at the top and an owner-drawn, fixed-height list below it, all sized through Scale.
        /// IntegralHeight is off so ResizeCommandList can set any height, and KeyPreview lets the
        /// form see keys first.
        /// </summary>
        private void InitializeComponent()
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.Manual;
            this.Size = new Size(Scale(600), Scale(400));
            this.BackColor = Color.FromArgb(243, 243, 243);
            this.ShowInTaskbar = false;
            this.KeyPreview = true;
            this.TopMost = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;

            // Wrapper box tìm kiếm
            searchWrapper = new Panel
            {
                Location = new Point(Scale(10), Scale(10)),
                Size = new Size(this.ClientSize.Width - Scale(20), Scale(35)),
                BackColor = Color.White,
                Padding = new Padding(Scale(8), Scale(6), Scale(8), Scale(6))
            };

            // TextBox bên trong
            searchBox = new TextBox
            {
                Dock = DockStyle.Fill,
                BorderStyle = BorderStyle.None,
                Font = new Font("Segoe UI", 9F),
                ForeColor = Color.FromArgb(51, 51, 51),
                BackColor = Color.White
            };

            searchWrapper.Controls.Add(searchBox);

            // DoubleBufferedListBox (Phiên bản 1080p Native)
            commandList = new DoubleBufferedListBox
            {
                Location = new Point(1, searchWrapper.Bottom + Scale(10)),
                Size = new Size(this.ClientSize.Width, this.ClientSize.Height - searchWrapper.Bottom - Scale(10)),
                BorderStyle = BorderStyle.None,
                BackColor = Color.White,
                Font = new Font("Segoe UI", 9F),
                DrawMode = DrawMode.OwnerDrawFixed,
                ItemHeight = Scale(35),
                Cursor = Cursors.Hand,
                IntegralHeight = false,
                ScrollAlwaysVisible = false,
                Width = this.ClientSize.Width - 2,
                Height = this.ClientSize.Height - searchWrapper.Bottom - Scale(5) - 2 // Cách viền 5px
            };

            searchBox.TextChanged += SearchBox_TextChanged;
            commandList.MouseClick += CommandList_MouseClick;
            searchBox.KeyDown += SearchBox_PreviewKeyDown;
            commandList.DrawItem += CommandList_DrawItem;
            commandList.MouseDown += CommandList_MouseDown;
            commandList.DrawMode = DrawMode.OwnerDrawFixed;
            commandList.MouseMove += CommandList_MouseMove;
            commandList.MouseLeave += CommandList_MouseLeave;


            Controls.Add(searchWrapper);
            Controls.Add(commandList);

            searchWrapper.Paint += SearchWrapper_Paint;
            Load += SearchNavigationForm_Load;
        }

        #endregion
    }

}

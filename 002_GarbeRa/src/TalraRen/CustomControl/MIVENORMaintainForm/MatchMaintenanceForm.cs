/*
 * Converts the MATCH settings of the given tables one table at a time on a background task, saves
 * each table's changed settings through the table service, and then switches the same window to a
 * summary screen. The constructor builds the running panel, the done panel and the footer with DPI
 * scaling, then releases the scaler. OnShown runs WorkAsync through Task.Run, and throttled
 * progress comes back through a Progress object so UpdateUi runs on the UI thread. The worker adds
 * each table's rows to _results under a lock, and ShowDone copies them out, fills Summary, and
 * either closes at once or shows the grid and writes and sends the CSV log. The cancel button
 * holds the worker at the next table boundary while the confirmation dialog is open.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Properties;

namespace TalraRen.CustomControl.MIVENORMaintainForm
{
    /// <summary>
    /// MATCH設定の一括変換ウィンドウ（メンテナンス機能）。
    /// 選んだテーブルの設定を順に読み込んで変換し、DBへ保存して閉じます。
    /// </summary>
    /// <remarks>
    /// 進捗バーの残り時間は、実際に変換した件数の所要時間から出します。
    ///   残り時間 = 経過時間（処理済）÷ 処理済件数 × 残り件数
    ///
    /// 変換処理は裏のスレッドで動かし、画面の件数の表示は 50 ms 以上の間隔で描き直します。
    /// </remarks>
    public sealed class MatchMaintenanceForm : Form
    {
        #region 紙の設計（寸法は 96 dpi の値。実行時に DpiScaler で合わせる）

        private const int FormWidth = 640;
        /// <summary>
        /// Also used as the height of one-line labels and code boxes, so changing the margin
        /// changes those heights too.
        /// </summary>
        private const int Margin_ = 24;
        private const int ContentWidth = FormWidth - Margin_ - Margin_; // = 592
        /// <summary>
        /// Height of the running and done panels before the measured note growth is added; the
        /// footer starts at BodyHeight + _noteExtra.
        /// </summary>
        private const int BodyHeight = 368;
        /// <summary>
        /// MeasureNoteExtra returns only the height the wrapped note needs above this value, so the
        /// note panel never gets shorter than it.
        /// </summary>
        private const int NoteMinHeight = 76;
        private const int FooterHeight = 64;

        #endregion

        /// <summary>件数の表示を描き直す最小間隔(ms)。数字が読めない速さで変わらないように</summary>
        private const int ReportIntervalMs = 50;

        /// <summary>
        /// Kept as given, not copied; WorkAsync reads it by index on the worker thread.
        /// </summary>
        private readonly IList<FormulaTableSummary> _tables;
        /// <summary>
        /// Sum of SchemaCount over all tables; it is the denominator for the count, the percentage
        /// and the remaining-time estimate, and it can be 0.
        /// </summary>
        private readonly int _total;
        /// <summary>
        /// Called once per schema on the worker thread and may change the schema in place; a return
        /// above 0 marks the schema as converted and queues it for saving.
        /// </summary>
        private readonly Func<FormulaSchemaModel, int> _convert;

        #region 進捗

        /// <summary>
        /// True from the start of OnShown until WorkAsync ends; OnCancelClick and OnFormClosing
        /// check it.
        /// </summary>
        private bool _running;
        /// <summary>
        /// Extra note height in 96-dpi units; every element below the note is moved down by it.
        /// </summary>
        private int _noteExtra;
        /// <summary>
        /// Written by the worker thread when it sees the token, and read by ShowDone after the
        /// await has finished.
        /// </summary>
        private bool _cancelled;
        /// <summary>
        /// Written only as WorkAsync's last step, so it stays TimeSpan.Zero when WorkAsync throws.
        /// </summary>
        private TimeSpan _elapsed;

        #endregion

        #region 実行中の画面の部品

        /// <summary>
        /// Used only while the constructor builds the controls; it is disposed and set to null
        /// afterwards, so any method that uses it must run during construction.
        /// </summary>
        private DpiScaler _s;
        /// <summary>
        /// Owned by this form and released in Dispose after the controls that use them.
        /// </summary>
        private Font _fBase, _fBold, _fTitle, _fCount, _fSmall, _fCode, _fStat;
        private ToolTip _tip;

        private Panel _pnlRunning;
        private Panel _pnlDone;
        private Panel _pnlFooter;
        private Button _btnCancel, _btnLog, _btnOk;

        private Label _lblTitle;
        private Label _lblCount;
        private Label _lblElapsed;
        private Label _lblRemaining;
        private Label _lblCurrentTable;
        private Label _lblCurrent;
        private Label _lblBefore;
        private Label _lblAfter;
        private FlatProgressBar _bar;
        private Label _lblDoneTitle;
        private Label _lblDoneCount;
        private Label _lblDoneTime;
        private Label _lblStatTotal;
        private Label _lblStatOk;
        private Label _lblStatNg;
        private Label _lblFailMsg;
        private FlatProgressBar _doneBar;
        private DataGridView _gridResults;
        private ContextMenuStrip _menuResults;

        #endregion

        /// <summary>閉じた後に参照される結果</summary>
        public MaintenanceSummary Summary { get; private set; }

        /// <summary>処理結果（スレッドから書きため、完了時に一覧へ反映する）</summary>
        private readonly List<MaintenanceResult> _results = new List<MaintenanceResult>();

        /// <summary>キャンセル要求。テーブルの区切りごとに確認する</summary>
        private readonly CancellationTokenSource _cts = new CancellationTokenSource();

        /// <summary>キャンセル確認の間だけ止めるゲート</summary>
        private readonly ManualResetEventSlim _pauseGate = new ManualResetEventSlim(true);

        /// <summary>
        /// Resolved when the field initializers run, before the constructor body.
        /// </summary>
        private readonly ITableService _tableService =
            ServiceProvider.GetService<ITableService>();

        #region コンストラクター

        /// <param name="tables">変換対象のテーブル</param>
        /// <param name="convert">設定 1 個分の変換処理。戻り値は変換した回数</param>
        public MatchMaintenanceForm(IList<FormulaTableSummary> tables, Func<FormulaSchemaModel, int> convert)
        {
            // Both arguments are required; _total and the worker depend on them.
            if (tables == null) throw new ArgumentNullException(nameof(tables));
            if (convert == null) throw new ArgumentNullException(nameof(convert));

            _tables = tables;
            // For example, tables with 3 and 5 schemas give 8; an empty list gives 0.
            _total = tables.Sum(t => t.SchemaCount);
            _convert = convert;

            // Paired with ResumeLayout(false) at the end of the constructor, so the controls are
            // not laid out one by one while they are added.
            SuspendLayout();

            // Turned off so WinForms does not scale the controls again on top of the sizes already
            // computed by DpiScaler.
            AutoScaleMode = AutoScaleMode.None;
            _s = new DpiScaler(this);

            Text = Languages.MatchMaintenance_FormTitle;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            BackColor = Color.White;

            CreateFonts();
            // CreateFonts must run before MeasureNoteExtra, which measures the note with _fBase.
            Font = _fBase;

            // 注記の文章は幅で折り返すので、折り返しの高さを計ってウィンドウとパネルをまとめて広げる
            _noteExtra = MeasureNoteExtra(ContentWidth);
            // The window grows by the same _noteExtra that the panels and the footer position use,
            // so the three line up.
            ClientSize = _s.Sz(FormWidth, BodyHeight + _noteExtra + FooterHeight);

            _tip = new ToolTip();

            BuildRunningPanel();
            BuildDonePanel();
            BuildFooter();

            // The running and done panels share the origin; the done panel stays hidden until
            // ShowDone swaps them.
            Controls.Add(_pnlRunning);
            Controls.Add(_pnlDone);
            Controls.Add(_pnlFooter);

            // Every build method has run by now, so the scaler is no longer needed.
            _s.Dispose();
            _s = null;

            ResumeLayout(false);
        }

        /// <summary>画面で使うフォントを作る</summary>
        private void CreateFonts()
        {
            const string face = "Meiryo UI";
            _fBase = new Font(face, 9.75f);
            _fBold = new Font(face, 9.75f, FontStyle.Bold);
            _fTitle = new Font(face, 12.5f, FontStyle.Bold);
            _fCount = new Font(face, 11f, FontStyle.Bold);
            _fSmall = new Font(face, 9f);
            _fCode = new Font("Consolas", 9.5f);
            _fStat = new Font(face, 16f, FontStyle.Bold);
        }

        /// <summary>注記の文章を折り返したとき、最小の高さから増える分を返す</summary>
        private int MeasureNoteExtra(int noteWidth)
        {
            // The wrap width is the note width less Margin_, which matches the 12 + 12 padding of
            // the note label (592 − 24 = 568), converted to device pixels.
            Size s = TextRenderer.MeasureText(
                Languages.MatchMaintenance_Note, _fBase,
                new Size(_s.Px(noteWidth - Margin_), int.MaxValue),
                TextFormatFlags.WordBreak | TextFormatFlags.NoPadding);
            // Scales the measured pixel height back to 96-dpi units using the ratio 100 / Px(100),
            // then adds the 8 + 8 vertical padding and 4 more. If Px(100) returns 150 and the text
            // is 90 px tall: ceil(90 × 100 / 150) = 60, and 60 + 16 + 4 = 80.
            int h = (int)Math.Ceiling(s.Height * 100.0 / _s.Px(100)) + 16 + 4;
            // From the example above, 80 − 76 gives 4 extra; text shorter than the minimum gives 0
            // instead of a negative value.
            return Math.Max(0, h - NoteMinHeight);
        }

        #endregion

        #region 実行中の画面

        /// <summary>
        /// Positions are fixed 96-dpi offsets; the note starts at y 56, and every y after it adds e
        /// so the lower block moves down with the wrapped note.
        /// </summary>
        private void BuildRunningPanel()
        {
            _pnlRunning = new Panel
            {
                Location = new Point(0, 0),
                Size = _s.Sz(FormWidth, BodyHeight + _noteExtra),
                BackColor = Color.White
            };
            Panel p = _pnlRunning;
            int x = Margin_;
            int w = ContentWidth;
            int e = _noteExtra;

            // Kept in a field because OnCancelClick replaces the title text once a cancel is
            // confirmed.
            _lblTitle = Theme.AddLabel(_s, p, Languages.MatchMaintenance_RunningTitle,
                x, 18, w, 28, _fTitle, Theme.Text, ContentAlignment.MiddleLeft);

            // 注記
            Panel note = new Panel
            {
                Location = _s.Pt(x, 56),
                Size = _s.Sz(w, NoteMinHeight + e),
                BackColor = Theme.NoteBg
            };
            note.Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                Padding = _s.Pad(12, 8, 12, 8),
                Font = _fBase,
                ForeColor = Theme.NoteText,
                BackColor = Theme.NoteBg,
                UseMnemonic = false,
                Text = Languages.MatchMaintenance_Note
            });
            p.Controls.Add(note);

            Theme.AddLabel(_s, p, Languages.MatchMaintenance_Progress,
                x, 144 + e, 100, Margin_, _fBold, Theme.Text, ContentAlignment.MiddleLeft);
            // Starts at x + 150, so it cannot overlap the 100-wide caption to its left.
            _lblCount = Theme.AddLabel(_s, p, "", x + 150, 142 + e, w - 150, 26,
                _fCount, Theme.Text, ContentAlignment.MiddleRight);

            // Maximum is at least 1 so the bar stays valid when the tables hold no schemas;
            // UpdateCount clamps Value to it.
            _bar = new FlatProgressBar
            {
                Location = _s.Pt(x, 172 + e),
                Size = _s.Sz(w, 10),
                BackColor = Color.White,
                BarColor = Theme.Blue,
                Maximum = Math.Max(1, _total)
            };
            p.Controls.Add(_bar);

            // Shows 00:00:00 until the first progress report arrives.
            _lblElapsed = Theme.AddLabel(_s, p, string.Format(Languages.MatchMaintenance_Elapsed, Fmt(TimeSpan.Zero)),
                x, 188 + e, 240, 20, _fSmall, Theme.SubText, ContentAlignment.MiddleLeft);
            _lblRemaining = Theme.AddLabel(_s, p, Languages.MatchMaintenance_RemainingCalculating,
                x + w - 240, 188 + e, 240, 20, _fSmall, Theme.SubText, ContentAlignment.MiddleRight);

            Theme.AddLine(_s, p, x, 218 + e, w);

            // The caption column is 130 wide; the value column starts 10 further right and takes
            // the rest of the content width.
            const int checkWidth = 130;
            int checkX = x + checkWidth + 10;
            int checkW = w - checkWidth - 10;
            Theme.AddLabel(_s, p, Languages.MatchMaintenance_CurrentTable,
                x, 232 + e, checkWidth, Margin_, _fBase, Theme.SubText, ContentAlignment.MiddleLeft);
            _lblCurrentTable = Theme.AddLabel(_s, p, "-",
                checkX, 232 + e, checkW, Margin_, _fBold, Theme.Text, ContentAlignment.MiddleLeft);

            Theme.AddLabel(_s, p, Languages.MatchMaintenance_CurrentField,
                x, 264 + e, checkWidth, Margin_, _fBase, Theme.SubText, ContentAlignment.MiddleLeft);
            _lblCurrent = Theme.AddLabel(_s, p, "-",
                checkX, 264 + e, checkW, Margin_, _fBold, Theme.Red, ContentAlignment.MiddleLeft);

            Theme.AddLabel(_s, p, Languages.MatchMaintenance_Before,
                x, 296 + e, checkWidth, Margin_, _fBase, Theme.SubText, ContentAlignment.MiddleLeft);
            // The before and after boxes differ only in background colour; UpdateUi fills both.
            _lblBefore = AddCodeBox(p, checkX, 296 + e, checkW, Theme.CodeBg);

            Theme.AddLabel(_s, p, Languages.MatchMaintenance_After,
                x, 328 + e, checkWidth, Margin_, _fBase, Theme.SubText, ContentAlignment.MiddleLeft);
            _lblAfter = AddCodeBox(p, checkX, 328 + e, checkW, Theme.CodeNewBg);

            // With done 0 neither remaining-time branch in UpdateCount runs, so the remaining
            // label keeps its "calculating" text.
            UpdateCount(0, TimeSpan.Zero);
        }

        /// <summary>MATCH の式を 1 行で見せる枠（長いときは省略して表示）</summary>
        private Label AddCodeBox(Control parent, int x, int y, int w, Color bg)
        {
            // AutoEllipsis shortens long text in the label, while UpdateUi puts the full text in a
            // tooltip; UseMnemonic false shows '&' as written.
            Label lbl = new Label
            {
                Location = _s.Pt(x, y),
                Size = _s.Sz(w, Margin_),
                Font = _fCode,
                ForeColor = Theme.Text,
                BackColor = bg,
                Padding = _s.Pad(6, 0, 6, 0),
                TextAlign = ContentAlignment.MiddleLeft,
                AutoEllipsis = true,
                UseMnemonic = false
            };
            parent.Controls.Add(lbl);
            return lbl;
        }

        #endregion

        #region 完了画面

        /// <summary>
        /// The summary area uses fixed y values with no note offset, and only the grid height grows
        /// by _noteExtra, so the grid fills the taller panel.
        /// </summary>
        private void BuildDonePanel()
        {
            _pnlDone = new Panel
            {
                Location = new Point(0, 0),
                Size = _s.Sz(FormWidth, BodyHeight + _noteExtra),
                BackColor = Color.White,
                Visible = false
            };
            Panel p = _pnlDone;
            int x = Margin_;
            int w = ContentWidth;

            _lblDoneTitle = Theme.AddLabel(_s, p, "", x, 18, w, 28,
                _fTitle, Theme.Text, ContentAlignment.MiddleLeft);

            // 進捗バー … 終わりは緑にして「終わった」ことが伝わるように
            _doneBar = new FlatProgressBar
            {
                Location = _s.Pt(x, 58),
                Size = _s.Sz(w, 10),
                BackColor = Color.White,
                BarColor = Theme.Green
            };
            p.Controls.Add(_doneBar);

            _lblDoneCount = Theme.AddLabel(_s, p, "", x, 74, 360, 20, _fSmall, Theme.SubText, ContentAlignment.MiddleLeft);
            _lblDoneTime = Theme.AddLabel(_s, p, "", x + w - 220, 74, 220, 20, _fSmall, Theme.SubText, ContentAlignment.MiddleRight);

            // 件数の区分（全体 / 成功 / 失敗）
            _lblStatTotal = AddStat(p, 0, Languages.MatchMaintenance_StatTotal, Theme.NoteBg, Theme.SubText, Theme.Text);
            // AddStat places the boxes by index: 0, 1, 2 from left to right.
            _lblStatOk = AddStat(p, 1, Languages.MatchMaintenance_StatSucceeded, Theme.GreenBg, Theme.GreenCap, Theme.Green);
            _lblStatNg = AddStat(p, 2, Languages.MatchMaintenance_StatFailed, Theme.OrangeBg, Theme.OrangeCap, Theme.Orange);

            _lblFailMsg = Theme.AddLabel(_s, p, "", x, 182, w, 22, _fBase, Theme.NoteText, ContentAlignment.MiddleLeft);

            // Placed at y 208 with height 142 + e, so it ends at 350 + e, inside the 368 + e
            // panel.
            _gridResults = CreateResultGrid(x, 208, w, 142 + _noteExtra);
            p.Controls.Add(_gridResults);
        }

        /// <summary>
        /// Adds six columns in this order: table, field, status, before, after, note;
        /// FillResultGrid's CreateCells arguments and its status cell index 2 depend on that order.
        /// </summary>
        private DataGridView CreateResultGrid(int x, int y, int w, int h)
        {
            DataGridView g = new DataGridView
            {
                Location = _s.Pt(x, y),
                Size = _s.Sz(w, h),
                Font = _fBase,

                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                AllowUserToOrderColumns = false,
                RowHeadersVisible = false,

                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = true,
                ScrollBars = ScrollBars.Both,

                BackgroundColor = Color.White,
                BorderStyle = BorderStyle.FixedSingle,
                CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal,
                GridColor = Theme.Line,
                EnableHeadersVisualStyles = false,
                ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single,
                ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing,
                ColumnHeadersHeight = _s.Px(26),
                ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText,
                StandardTab = true
            };

            // Rows are 24 units tall, scaled to device pixels like the rest of the layout.
            g.RowTemplate.Height = _s.Px(24);

            g.ColumnHeadersDefaultCellStyle.BackColor = Theme.NoteBg;
            g.ColumnHeadersDefaultCellStyle.ForeColor = Theme.SubText;
            g.ColumnHeadersDefaultCellStyle.SelectionBackColor = Theme.NoteBg;
            g.ColumnHeadersDefaultCellStyle.SelectionForeColor = Theme.SubText;
            g.ColumnHeadersDefaultCellStyle.Padding = _s.Pad(4, 0, 4, 0);
            g.DefaultCellStyle.ForeColor = Theme.Text;
            // Selected rows use the same background as the after code box, and the text colour
            // stays the same.
            g.DefaultCellStyle.SelectionBackColor = Theme.CodeNewBg;
            g.DefaultCellStyle.SelectionForeColor = Theme.Text;
            g.DefaultCellStyle.Padding = _s.Pad(4, 0, 4, 0);
            g.DefaultCellStyle.WrapMode = DataGridViewTriState.False;

            g.Columns.Add(new DataGridViewTextBoxColumn
            {
                HeaderText = Languages.MatchMaintenance_ColumnTable,
                Width = _s.Px(120),
                SortMode = DataGridViewColumnSortMode.NotSortable
            });
            g.Columns.Add(new DataGridViewTextBoxColumn
            {
                HeaderText = Languages.Common_FieldName,
                Width = _s.Px(120),
                SortMode = DataGridViewColumnSortMode.NotSortable
            });
            DataGridViewTextBoxColumn statusColumn = new DataGridViewTextBoxColumn
            {
                HeaderText = Languages.Common_Status,
                Width = _s.Px(64),
                SortMode = DataGridViewColumnSortMode.NotSortable
            };
            // The status column is centred and bold; FillResultGrid also colours each status cell.
            statusColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            statusColumn.DefaultCellStyle.Font = _fBold;
            g.Columns.Add(statusColumn);

            // With w = 592: (592 − 304 − 20) / 2 = 134 units for each formula column.
            int flex = (w - 120 - 120 - 64 - (2 + 2 + 16)) / 2; // 枠＋スクロールバーの幅を見込む
            // AllCells lets the column grow past its minimum width to fit long formulas, and
            // ScrollBars.Both then allows horizontal scrolling.
            g.Columns.Add(new DataGridViewTextBoxColumn
            {
                HeaderText = Languages.MatchMaintenance_Before,
                AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells,
                MinimumWidth = _s.Px(flex),
                SortMode = DataGridViewColumnSortMode.NotSortable
            });
            g.Columns.Add(new DataGridViewTextBoxColumn
            {
                HeaderText = Languages.MatchMaintenance_After,
                AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells,
                MinimumWidth = _s.Px(flex),
                SortMode = DataGridViewColumnSortMode.NotSortable
            });
            g.Columns.Add(new DataGridViewTextBoxColumn
            {
                HeaderText = Languages.MatchMaintenance_ColumnNote,
                AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells,
                MinimumWidth = _s.Px(160),
                SortMode = DataGridViewColumnSortMode.NotSortable
            });

            _menuResults = new ContextMenuStrip { Font = _fBase };
            // The "Ctrl+C" text is only shown in the menu; the key itself is handled by the grid's
            // ClipboardCopyMode.
            ToolStripMenuItem miCopy = new ToolStripMenuItem(Languages.Common_Copy, null, (s, e) => CopyResultRows(false)) { ShortcutKeyDisplayString = "Ctrl+C" };
            ToolStripMenuItem miCopyAll = new ToolStripMenuItem(Languages.MatchMaintenance_CopyAll, null, (s, e) => CopyResultRows(true));
            _menuResults.Items.Add(miCopy);
            _menuResults.Items.Add(miCopyAll);
            // Copy is enabled only when at least one row is selected; Copy all always stays
            // enabled.
            _menuResults.Opening += (s, e) => miCopy.Enabled = g.SelectedRows.Count > 0;
            g.ContextMenuStrip = _menuResults;
            // A right click on a row outside the selection selects only that row, so the menu acts
            // on it; a right click inside a multi-row selection leaves the selection as it is.
            // Header clicks (RowIndex −1) are ignored.
            g.CellMouseDown += (s, e) =>
            {
                if (e.Button != MouseButtons.Right || e.RowIndex < 0) return;
                if (!g.Rows[e.RowIndex].Selected)
                {
                    g.ClearSelection();
                    g.Rows[e.RowIndex].Selected = true;
                }
            };

            return g;
        }

        /// <summary>
        /// Each box starts at 24 + index × 202: index 2 starts at 428 and ends at 616, the right
        /// content edge (640 − 24). The returned label is the value that ShowDone fills in.
        /// </summary>
        private Label AddStat(Control parent, int index, string caption, Color bg, Color capColor, Color valColor)
        {
            Panel box = new Panel
            {
                Location = _s.Pt(Margin_ + index * (188 + 14), 104),
                Size = _s.Sz(188, 64),
                BackColor = bg
            };
            Theme.AddLabel(_s, box, caption, 12, 8, 164, 18, _fSmall, capColor, ContentAlignment.MiddleLeft);
            Label val = Theme.AddLabel(_s, box, "0", 12, 26, 164, 32, _fStat, valColor, ContentAlignment.MiddleLeft);
            parent.Controls.Add(box);
            return val;
        }

        #endregion

        #region 下部のボタン

        /// <summary>
        /// Cancel and OK share one position; ShowDone hides Cancel and shows OK and Show log.
        /// </summary>
        private void BuildFooter()
        {
            _pnlFooter = new Panel
            {
                Location = _s.Pt(0, BodyHeight + _noteExtra),
                Size = _s.Sz(FormWidth, FooterHeight),
                BackColor = Theme.FooterBg
            };
            Theme.AddLine(_s, _pnlFooter, 0, 0, FormWidth);

            int right = FormWidth - Margin_;

            _btnCancel = Theme.MakeButton(_s, Languages.MatchMaintenance_ButtonCancel, false, _fBase);
            _btnCancel.Location = _s.Pt(right - 112, 12);
            _btnCancel.Click += OnCancelClick;

            _btnOk = Theme.MakeButton(_s, Languages.MessageBox_ButtonOkText, true, _fBase);
            // Same location as the cancel button; only one of the two is visible at any time.
            _btnOk.Location = _s.Pt(right - 112, 12);
            _btnOk.Visible = false;
            // By then _running is false, so OnFormClosing lets this close through.
            _btnOk.Click += (s, e) => { DialogResult = DialogResult.OK; Close(); };

            _btnLog = Theme.MakeButton(_s, Languages.MatchMaintenance_ButtonShowLog, false, _fBase);
            // Placed left of OK: 616 − 112 − 112 − 10 = 382.
            _btnLog.Location = _s.Pt(right - 112 - 112 - 10, 12);
            _btnLog.Visible = false;
            _btnLog.Click += OnShowLogClick;

            _pnlFooter.Controls.Add(_btnCancel);
            _pnlFooter.Controls.Add(_btnOk);
            _pnlFooter.Controls.Add(_btnLog);
        }

        #endregion

        #region 変換処理（バックグラウンド）

        /// <summary>
        /// Runs after the window is visible, so progress is drawn from the start. The Progress
        /// object is created here on the UI thread, so UpdateUi runs on that thread. ShowDone runs
        /// whether WorkAsync finishes or throws, using whatever results were collected.
        /// </summary>
        protected override async void OnShown(EventArgs e)
        {
            base.OnShown(e);

            _running = true;
            Progress<ProgressInfo> progress = new Progress<ProgressInfo>(UpdateUi);
            try
            {
                // Task.Run with an async lambda waits for the whole of WorkAsync, including its
                // awaits.
                await Task.Run(() => WorkAsync(progress, _cts.Token));
            }
            catch (Exception ex)
            {
                // An exception that escapes the per-table catch ends the run here; the rows
                // collected so far still reach the summary screen.
                MessageBox.Show(this,
                    Languages.MatchMaintenance_UnexpectedError + "\r\n" + ex.Message,
                    Languages.Common_MessageError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Cleared before ShowDone so that OK can close the form and later cancel clicks are
            // ignored.
            _running = false;
            ShowDone();
        }

        /// <summary>進捗情報（変換スレッドから画面の描き直しを依頼するときに使う）</summary>
        private sealed class ProgressInfo
        {
            /// <summary>
            /// A snapshot of one table's last row plus the counts, passed to the UI thread and
            /// never changed afterwards.
            /// </summary>
            public ProgressInfo(int done, string tableName, string fieldName, string before, string after, TimeSpan elapsed)
            {
                Done = done;
                TableName = tableName;
                FieldName = fieldName;
                Before = before;
                After = after;
                Elapsed = elapsed;
            }

            public int Done { get; private set; }
            public string TableName { get; private set; }
            public string FieldName { get; private set; }
            public string Before { get; private set; }
            public string After { get; private set; }
            public TimeSpan Elapsed { get; private set; }
        }

        /// <summary>
        /// For each table: load it, record the text of every schema before conversion, convert each
        /// schema, save only the schemas that changed, then mark all of the table's rows as
        /// succeeded. A failure in any step marks every row of that table as failed, with a message
        /// naming the step.
        /// </summary>
        private async Task WorkAsync(IProgress<ProgressInfo> progress, CancellationToken token)
        {
            // Measures the whole loop; its time goes into progress reports and into _elapsed.
            Stopwatch sw = Stopwatch.StartNew();

            // Starting at −50 makes ms − lastReport at least 50 on the first table, so the first
            // table is always reported.
            long lastReport = -ReportIntervalMs; // 初回は必ず出す
            int done = 0;
            for (int i = 0; i < _tables.Count; i++)
            {
                // キャンセル確認の間は次のテーブルへ進まない
                _pauseGate.Wait();
                // Checked after the gate, so a cancel confirmed while the dialog was open stops
                // the run before the next table starts; the current table always finishes.
                if (token.IsCancellationRequested)
                {
                    _cancelled = true;
                    break;
                }

                FormulaTableSummary summary = _tables[i];
                List<MaintenanceResult> tableResults = new List<MaintenanceResult>();
                // Updated just before each step so the catch can say whether loading, converting
                // or saving failed; the text gets ex.Message as its {0}.
                string failedStep = Languages.MatchMaintenance_LoadFailed;
                try
                {
                    // 取得(1) → 設定ごとに変換した設定群を作る(2) → 1 テーブルずつ保存(3)
                    FormulaTableModel full = await _tableService.GetFormulaTable(summary.TableId, "MATCH");

                    // 変換前の式・初期値を先に控えておく（後で式が書き換わる）
                    foreach (FormulaSchemaModel s in full.Schemas)
                    {
                        // Row k belongs to Schemas[k]; the conversion loop indexes tableResults
                        // the same way, so the rows must be added in schema order.
                        tableResults.Add(new MaintenanceResult
                        {
                            TableId = summary.TableId,
                            TableName = summary.TableName ?? "",
                            FieldName = s.DisplayName ?? "",
                            Before = Describe(s)
                        });
                    }

                    failedStep = Languages.MatchMaintenance_ConvertFailed;
                    // A new model that carries only the table id and the schemas that changed, so
                    // schemas that were left alone are not written back.
                    FormulaTableModel toSave = new FormulaTableModel { TableId = full.TableId };
                    for (int k = 0; k < full.Schemas.Count; k++)
                    {
                        FormulaSchemaModel schema = full.Schemas[k];
                        // _convert may change the schema in place, so Describe after it gives the
                        // new text, while Before was captured earlier.
                        tableResults[k].ConvertedCount = _convert(schema);
                        tableResults[k].NewFormula = Describe(schema);
                        // 変換しなかった設定は保存しない
                        if (tableResults[k].ConvertedCount > 0) toSave.Schemas.Add(schema);
                    }

                    failedStep = Languages.MatchMaintenance_SaveFailed;
                    // The save covers one table at a time, with TableVersion.MatchArgOrder passed
                    // along.
                    await _tableService.UpdateFormulaTables(
                        new List<FormulaTableModel> { toSave }, TableVersion.MatchArgOrder);

                    // Rows are marked as succeeded only after the save returns; until then they
                    // keep their default Success value.
                    tableResults.ForEach(r =>
                    {
                        r.Success = true;
                    });
                }
                catch (Exception ex)
                {
                    // Only a load failure leaves the list empty; the placeholder row keeps the
                    // table in the results and gives the progress report a row to show.
                    if (tableResults.Count == 0)
                    {
                        // 設定の取得に失敗したときは、テーブルの行を 1 行残しておく
                        tableResults.Add(new MaintenanceResult
                        {
                            TableId = summary.TableId,
                            TableName = summary.TableName ?? "",
                            FieldName = "",
                            Before = ""
                        });
                    }
                    foreach (MaintenanceResult r in tableResults)
                    {
                        r.Success = false;
                        // Cleared because conversion may already have filled it before a later
                        // step failed; failed rows show no new formula.
                        r.NewFormula = null;
                        r.ErrorMessage = string.Format(failedStep, ex.Message);
                    }
                }

                // Locked because ShowDone copies the list under the same lock.
                lock (_results) { _results.AddRange(tableResults); }

                // Adds the larger of the expected count and the rows produced: a table listed with
                // 5 schemas that loads 7 adds 7, and a load failure (1 row) still adds 5. The
                // report clamps the total to _total.
                done += Math.Max(summary.SchemaCount, tableResults.Count);
                long ms = sw.ElapsedMilliseconds;
                // The last table is always reported, so the final counts are drawn even within the
                // 50 ms interval.
                bool last = (i == _tables.Count - 1);
                if (ms - lastReport >= ReportIntervalMs || last)
                {
                    lastReport = ms;
                    // Only the table's last row is shown; earlier rows of the same table are not
                    // displayed during the run.
                    MaintenanceResult last0 = tableResults[tableResults.Count - 1];
                    progress.Report(new ProgressInfo(
                        Math.Min(done, _total),
                        last0.TableName, last0.FieldName, last0.Before,
                        last0.Success ? last0.NewFormula : null,
                        sw.Elapsed));
                }
            }

            // Set only after the loop ends, whether it completed or was cancelled.
            _elapsed = sw.Elapsed;
        }

        /// <summary>表示用の文字列（条件 → 値 を 1 行ずつ並べ、最後の行に初期値を置く）</summary>
        private static string Describe(FormulaSchemaModel schema)
        {
            // Two computeds "A"→"1" and "B"→"2" with default "0" give "A → 1\nB → 2\n0"; with no
            // computeds only the default line remains, and a null default becomes an empty last
            // line.
            var lines = schema.Computeds
                .Select(c => c.Condition + " → " + c.Value)
                .ToList();
            lines.Add(schema.DefaultValue ?? "");
            return string.Join("\n", lines);
        }

        /// <summary>
        /// The labels show the text on one line, and the tooltips hold the full multi-line text; a
        /// null After means the table failed, shown as "not converted" in orange.
        /// </summary>
        private void UpdateUi(ProgressInfo p)
        {
            UpdateCount(p.Done, p.Elapsed);
            _lblCurrentTable.Text = string.IsNullOrEmpty(p.TableName) ? "-" : p.TableName;
            _lblCurrent.Text = string.IsNullOrEmpty(p.FieldName) ? "-" : p.FieldName;
            _lblBefore.Text = OneLine(p.Before);
            _lblAfter.Text = p.After != null ? OneLine(p.After) : Languages.MatchMaintenance_NotConverted;
            _lblAfter.ForeColor = (p.After == null) ? Theme.Orange : Theme.Text;
            _tip.SetToolTip(_lblBefore, p.Before);
            _tip.SetToolTip(_lblAfter, p.After ?? "");
        }

        /// <summary>進捗バー・件数・経過時間・残り時間を描き直す（UI スレッドから）</summary>
        private void UpdateCount(int done, TimeSpan elapsed)
        {
            int total = _total;
            // Multiplies in long to avoid overflow: done 37 of 120 gives 3700 / 120 = 30
            // (truncated). A total of 0 counts as 100%.
            int percent = (total == 0) ? 100 : (int)(done * 100L / total);
            _bar.Value = Math.Min(done, _bar.Maximum);
            _lblCount.Text = string.Format(Languages.MatchMaintenance_Count, done, total, percent);
            _lblElapsed.Text = string.Format(Languages.MatchMaintenance_Elapsed, Fmt(elapsed));

            if (done > 0 && done < total)
            {
                // Average ticks per finished item times the items left: 12 s for 40 of 100 gives
                // 0.3 s × 60 = 18 s. When done is 0 neither branch runs, so the label keeps its
                // previous text.
                TimeSpan remain = TimeSpan.FromTicks(elapsed.Ticks / done * (total - done));
                _lblRemaining.Text = string.Format(Languages.MatchMaintenance_RemainingAbout, Fmt(remain));
            }
            else if (done >= total && total > 0)
            {
                // Reaching the total shows zero remaining; when the total is 0 this branch is
                // skipped as well.
                _lblRemaining.Text = string.Format(Languages.MatchMaintenance_Remaining, Fmt(TimeSpan.Zero));
            }
        }

        /// <summary>
        /// Resetting the gate before opening the dialog holds the worker at its next table boundary
        /// while the user decides; the table being processed keeps running.
        /// </summary>
        private void OnCancelClick(object sender, EventArgs e)
        {
            if (!_running) return; // 終わった後のクリックは受け付けない

            _pauseGate.Reset();
            bool ok;
            using (CancelConfirmForm form = new CancelConfirmForm(_fBase, _fTitle))
            {
                ok = (form.ShowDialog(this) == DialogResult.Yes);
            }
            if (ok)
            {
                // Cancelled before the gate opens again, so the waiting worker sees the request as
                // soon as it resumes. The button is disabled so the request is made only once.
                _cts.Cancel();
                _btnCancel.Enabled = false;
                _lblTitle.Text = Languages.MatchMaintenance_CancellingTitle;
            }
            // Opened again in both cases; if the user declines, the run simply continues.
            _pauseGate.Set();
        }

        #endregion

        /// <summary>
        /// Only closes caused by the user are blocked while running; Close() from ShowDone and
        /// closes with other reasons go through.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // 実行中はユーザーの操作では閉じない
            if (_running && e.CloseReason == CloseReason.UserClosing) e.Cancel = true;
            base.OnFormClosing(e);
        }

        private void ShowDone()
        {
            List<MaintenanceResult> all;
            // A copy under the lock; everything after works on this snapshot.
            lock (_results) { all = _results.ToList(); }

            // 報告対象の結果だけを数える
            List<MaintenanceResult> reported = all.Where(r => r.IsReported).ToList();

            int total = _total;
            // Counts every row, including rows that IsReported filters out; the difference becomes
            // Unchanged.
            int processed = all.Count;
            int ok = reported.Count(r => r.Success);
            int ng = reported.Count - ok;
            bool cancelled = _cancelled;
            // Based on all rows against _total: 150 rows of 200 give 75%.
            int percent = (total == 0) ? 100 : (int)(processed * 100L / total);

            // Set before the early close below, so the caller can read it in either path.
            Summary = new MaintenanceSummary
            {
                Total = total,
                Processed = processed,
                Succeeded = ok,
                Failed = ng,
                Unchanged = processed - reported.Count,
                Cancelled = cancelled,
                Elapsed = _elapsed,
                Results = reported.AsReadOnly()
            };

            // In this path the done screen, the CSV log and the upload are all skipped.
            if (reported.Count == 0 && !cancelled)
            {
                // 報告する結果がなく、キャンセルもしていなければ完了画面を出さずに閉じる
                DialogResult = DialogResult.OK;
                Close();
                return;
            }

            _lblDoneTitle.Text = cancelled
                ? Languages.MatchMaintenance_CancelledTitle
                : Languages.MatchMaintenance_DoneTitle;

            _doneBar.Maximum = Math.Max(1, total);
            // With a total of 0, Value 1 of Maximum 1 draws a full bar.
            _doneBar.Value = (total == 0) ? 1 : Math.Min(processed, _doneBar.Maximum);
            _doneBar.BarColor = cancelled ? Theme.Orange : Theme.Green;

            _lblDoneCount.Text = string.Format(Languages.MatchMaintenance_Count, processed, total, percent)
                                 + (cancelled ? Languages.MatchMaintenance_CancelledSuffix : "");
            _lblDoneTime.Text = string.Format(Languages.MatchMaintenance_ProcessingTime, Fmt(_elapsed));

            _lblStatTotal.Text = reported.Count.ToString("N0");
            _lblStatOk.Text = ok.ToString("N0");
            _lblStatNg.Text = ng.ToString("N0");

            FillResultGrid(reported);

            // Failures take priority over cancellation, which takes priority over the
            // all-succeeded or nothing-changed text.
            if (ng > 0)
            {
                _lblFailMsg.Text = Languages.MatchMaintenance_FailedMessage;
            }
            else if (cancelled)
            {
                _lblFailMsg.Text = Languages.MatchMaintenance_CancelledMessage;
            }
            else
            {
                _lblFailMsg.Text = (reported.Count > 0)
                    ? Languages.MatchMaintenance_AllSucceeded
                    : Languages.MatchMaintenance_NothingChanged;
            }

            // Hidden when there are no reported rows, which happens here only after a cancel.
            _gridResults.Visible = (reported.Count > 0);

            _pnlRunning.Visible = false;
            _pnlDone.Visible = true;
            _btnCancel.Visible = false;
            _btnLog.Visible = true;
            _btnOk.Visible = true;
            // Enter now triggers OK, and OK has the focus.
            AcceptButton = _btnOk;
            _btnOk.Focus();
            // Clears the grid's default selection so no row is highlighted when the screen
            // appears.
            _gridResults.ClearSelection();
            _gridResults.CurrentCell = null;

            // Runs last because BuildLogCsv reads Summary, which is set above.
            SendLogToAws();
        }

        /// <summary>失敗した行を上にして一覧へ表示する。行を入れる間は列の AutoSize を切って、行ごとの測り直しを避ける</summary>
        private void FillResultGrid(List<MaintenanceResult> results)
        {
            // AutoSize is turned off while rows are added and turned back on afterwards, so the
            // widths are measured once instead of once per row.
            DataGridView g = _gridResults;
            var autoCols = g.Columns.Cast<DataGridViewColumn>()
                            .Where(c => c.AutoSizeMode == DataGridViewAutoSizeColumnMode.AllCells)
                            .ToList();
            autoCols.ForEach(c => c.AutoSizeMode = DataGridViewAutoSizeColumnMode.None);

            var rows = new List<DataGridViewRow>(results.Count);
            // false sorts before true, so failed rows come first; OrderBy is stable, so each group
            // keeps the worker's order.
            foreach (MaintenanceResult r in results.OrderBy(r => r.Success)) // 失敗を上に
            {
                DataGridViewRow row = new DataGridViewRow();
                row.CreateCells(g,
                    r.TableName, r.FieldName, r.Success ? "OK" : "NG",
                    OneLine(r.Before),
                    r.Success ? OneLine(r.NewFormula) : "",
                    r.Success ? "" : r.ErrorMessage);
                var statusStyle = row.Cells[2].Style;
                // The selected colour is set to the same value so the OK/NG colour stays visible
                // on a selected row.
                statusStyle.ForeColor = statusStyle.SelectionForeColor = r.Success ? Theme.Green : Theme.Orange;
                rows.Add(row);
            }

            g.SuspendLayout();
            g.Rows.Clear();
            g.Rows.AddRange(rows.ToArray());
            // Turning AllCells back on measures the widths again over all the new rows.
            autoCols.ForEach(c => c.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells);
            g.ResumeLayout();
        }

        /// <summary>選んだ行（または全行）をタブ区切りでクリップボードへコピーする</summary>
        private void CopyResultRows(bool all)
        {
            // Sorting by Index copies rows in grid order, whatever order they were selected in;
            // null cells become empty text.
            var lines = (all ? _gridResults.Rows.Cast<DataGridViewRow>() : _gridResults.SelectedRows.Cast<DataGridViewRow>())
                        .OrderBy(r => r.Index)
                        .Select(r => string.Join("\t", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value?.ToString() ?? "")));
            string text = string.Join(Environment.NewLine, lines);
            // Clipboard.SetText rejects an empty string, so nothing is copied when no rows are
            // chosen.
            if (text.Length == 0) return;
            try { Clipboard.SetText(text); } catch (ExternalException) { /* 他のアプリが握っているだけ */ }
        }

        /// <summary>
        /// Asks for a path, writes the CSV there, and opens it with the program associated with
        /// .csv; a failure in either step shows a warning and the form stays open.
        /// </summary>
        private void OnShowLogClick(object sender, EventArgs e)
        {
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.Filter = "CSV (*.csv)|*.csv";
                // The name carries the local time to the second, so each export gets its own name
                // by default.
                sfd.FileName = "MATCH_convert_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".csv";
                sfd.OverwritePrompt = true;
                sfd.InitialDirectory = AppSettingUtils.LastProjectInfo.Path;
                if (sfd.ShowDialog(this) != DialogResult.OK) return;

                try
                {
                    // new UTF8Encoding(true) writes a byte order mark at the start of the file.
                    File.WriteAllText(sfd.FileName, BuildLogCsv(), new UTF8Encoding(true));
                    Process.Start(new ProcessStartInfo(sfd.FileName) { UseShellExecute = true });
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this,
                        Languages.MatchMaintenance_ShowLogError + "\r\n" + ex.Message,
                        Languages.Common_MessageError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        #region ログの送出とファイル操作

        /// <summary>
        /// 変換ログをファイルに書き出し、裏で送信する
        /// </summary>
        private void SendLogToAws()
        {
            // Summary is always set by ShowDone before this runs; with no reported rows there is
            // nothing to log.
            if (Summary.Results.Count == 0) return; // 出す物がない

            try
            {
                IHandleLogService logService = ServiceProvider.GetService<IHandleLogService>();

                // 変換ログをファイルに書き出す
                logService.CreateLogUpdateFormulaFile(BuildLogCsv());

                // 送信は UI スレッドを止めない
                Task.Run(async () =>
                {
                    try
                    {
                        await logService.SendUserLog(LogFolder.LogProject.ToString());
                    }
                    catch (Exception)
                    {
                        // 送信の失敗は無視する
                    }
                });
            }
            catch (Exception)
            {
                // 送出は付加情報。変換の完了画面を止めない
            }
        }

        /// <summary>今回の結果を CSV のテキストにする</summary>
        private string BuildLogCsv()
        {
            StringBuilder sb = new StringBuilder();
            AppendCsvRow(sb, string.Format(Languages.MatchMaintenance_LogHeader, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
            // The cancelled flag is written with the Yes/No button texts, and the elapsed time
            // with Fmt.
            AppendCsvRow(sb, string.Format(Languages.MatchMaintenance_LogSummary, Summary.Total, Summary.Processed, Summary.Succeeded, Summary.Failed, Summary.Cancelled ? Languages.MessageBox_ButtonYesText : Languages.MessageBox_ButtonNoText, Fmt(Summary.Elapsed), Summary.Unchanged));
            sb.AppendLine();

            AppendCsvRow(sb, Languages.MatchMaintenance_ColumnTable, Languages.Common_FieldName, Languages.MatchMaintenance_Before, Languages.MatchMaintenance_After, Languages.Common_Status, Languages.MatchMaintenance_ColumnNote);
            foreach (MaintenanceResult r in Summary.Results)
            {
                AppendCsvRow(sb, r.TableName, r.FieldName, OneLine(r.Before), r.Success ? OneLine(r.NewFormula) : "", r.Success ? "OK" : "NG", r.Success ? "" : r.ErrorMessage);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Each field goes through CsvField, and the fields are joined with commas into one line.
        /// </summary>
        private static void AppendCsvRow(StringBuilder sb, params string[] fields)
        {
            sb.AppendLine(string.Join(",", fields.Select(CsvField)));
        }

        /// <summary>
        /// CSV の 1 欄
        /// </summary>
        /// <remarks>
        /// = + - @ で始まる値は表計算ソフトで式と読まれないよう、先頭へ ' を付ける。
        /// </remarks>
        private static string CsvField(string value)
        {
            // Null and empty values both become an empty field.
            if (string.IsNullOrEmpty(value)) return "";
            // "=SUM(A1)" becomes "'=SUM(A1)"; only the first character is checked.
            if ("=+-@".IndexOf(value[0]) >= 0) value = "'" + value;
            // The quote check runs after the prefix is added: a,b becomes "a,b" in quotes, and a"b
            // becomes "a""b" in quotes.
            if (value.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) >= 0)
            {
                value = "\"" + value.Replace("\"", "\"\"") + "\"";
            }
            return value;
        }

        private static string OneLine(string s)
        {
            if (string.IsNullOrEmpty(s)) return "";
            // CRLF is replaced first so it becomes one marker rather than two: "A\r\nB" becomes "A
            // ↵ B".
            return s.Replace("\r\n", " ↵ ").Replace("\n", " ↵ ").Replace("\r", " ↵ ");
        }

        #endregion

        /// <summary>
        /// hh is the hours part only (0–23), so whole days are dropped: 1 day 2 hours prints
        /// 02:00:00.
        /// </summary>
        private static string Fmt(TimeSpan t) => t.ToString("hh\\:mm\\:ss");

        protected override void Dispose(bool disposing)
        {
            // The controls are disposed first, then the fonts they used, the tooltip, the menu and
            // the synchronization objects.
            base.Dispose(disposing);
            if (disposing)
            {
                _tip?.Dispose();
                _menuResults?.Dispose();
                _cts.Dispose();
                _pauseGate.Dispose();
                foreach (Font f in new[] { _fBase, _fBold, _fTitle, _fCount, _fSmall, _fCode, _fStat })
                {
                    f?.Dispose();
                }
            }
        }
    }
}

/*
 * Shows the outcome of a match script conversion as a sortable, filterable table with counts and
 * CSV export. The constructor turns each result item into an immutable ResultRow once. It then
 * builds the grid, the header and the footer, and only after that fills the table. The grid runs
 * in virtual mode: _view holds the filtered and sorted rows, and each cell value is pulled from it
 * through _getValues, whose entries line up with the columns by index. The warning-only checkbox
 * and header clicks both rebuild _view from _rows through FillGrid, while CSV export always writes
 * every row in its original order.
 */
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;

namespace TalraRen.CustomControl.MIVENORMaintainForm {
    /// <summary>
    /// マッチスクリプト変換の適用結果画面。
    /// </summary>
    public sealed class MatchScriptResultForm : Form {

        /// <summary>フォームの幅。</summary>
        private const int FormWidth = 1100;
        /// <summary>フォームの高さ。</summary>
        private const int FormHeight = 620;
        /// <summary>左右の余白。</summary>
        private const int Margin_ = 16;
        /// <summary>フッターの高さ。</summary>
        private const int FooterHeight = 64;

        /// <summary>結果表の 1 行（注意行の判定はコード識別子）。</summary>
        private sealed class ResultRow {
            /// <summary>行番号。</summary>
            public int Line { get; init; }
            /// <summary>適用結果（OK/注意/未適用 の表示名）。</summary>
            public string Status { get; init; } = string.Empty;
            /// <summary>適用結果のコード識別子（CONVERTED/UNSURE_CONVERTED/UNSURE_SKIPPED）。注意行の判定はこれで行う。</summary>
            public string StatusKey { get; init; } = string.Empty;
            /// <summary>行が注意行か。</summary>
            public bool IsWarning { get => StatusKey != "CONVERTED"; }
            /// <summary>Before（変更前）</summary>
            public string Before { get; init; } = string.Empty;
            /// <summary>After（変更後）</summary>
            public string After { get; init; } = string.Empty;
            /// <summary>備考</summary>
            public string Note { get; init; } = string.Empty;
        }

        /// <summary>描画・出力に使う行データ。</summary>
        private readonly List<ResultRow> _rows;
        /// <summary>表示中の行集合（フィルタ反映後）。</summary>
        private List<ResultRow> _view = [];
        /// <summary>仮想モードの列値を返す関数（列の並びと同じ）。ソートキーを兼ねる。</summary>
        private readonly List<Func<ResultRow, object>> _getValues = [];
        /// <summary>現在のソート列（-1 はソートなし）。</summary>
        private int _sortColumn = -1;
        /// <summary>ソートが昇順かどうか。</summary>
        private bool _sortAscending = true;

        /// <summary>DPI 換算。</summary>
        private DpiScaler _s;
        /// <summary>本文フォント。</summary>
        private Font _fBase;
        /// <summary>太字フォント。</summary>
        private Font _fBold;
        /// <summary>結果の一覧表。</summary>
        private DataGridView _grid;
        /// <summary>注意のみの表示を切り替えるチェックボックス。</summary>
        private CheckBox _chkWarningOnly;

        /// <summary>適用結果一覧を表示する。</summary>
        /// <param name="message">完了メッセージ。空の場合は表示しない。</param>
        /// <param name="items">適用結果一覧。</param>
        public MatchScriptResultForm(string message, IEnumerable<MigrateMatchScriptItemModel> items) {
            // Status and Note are both derived from the raw code, which StatusKey keeps, so counts
            // and warning checks never depend on translated text. For example, an unknown code "X"
            // shows as "X" with an empty note and still counts as a warning, because IsWarning is
            // true for anything other than CONVERTED.
            _rows = items
                .Select(item => new ResultRow {
                    Line = item.Line,
                    StatusKey = item.Status,
                    Status = GetStatusText(item.Status),
                    Before = item.Before,
                    After = item.After,
                    Note = GetNote(item.Status)
                })
                .ToList();
            SuspendLayout();
            AutoScaleMode = AutoScaleMode.None;
            // The scaler is needed only while the controls are being built; it is released before
            // the constructor ends.
            _s = new DpiScaler(this);

            Text = Languages.MatchMaintenance_ResultTitle;
            FormBorderStyle = FormBorderStyle.Sizable;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            BackColor = Color.White;
            ClientSize = _s.Sz(FormWidth, FormHeight);
            MinimumSize = _s.Sz(700, 400);
            // The form creates and owns these two fonts and releases them in Dispose.
            _fBase = new Font("Meiryo UI", 9.75f);
            _fBold = new Font("Meiryo UI", 9.75f, FontStyle.Bold);
            Font = _fBase;

            // The Fill-docked grid is added before the Top header and the Bottom footer, so under
            // WinForms docking order it takes only the space left between them. BuildHeader must
            // run before FillGrid because FillGrid reads _chkWarningOnly.
            BuildGrid();
            BuildHeader(message);
            BuildFooter();
            // After this, _s is null, so AddColumn and the Build methods only work during
            // construction; null! just silences the nullable warning.
            _s.Dispose(); _s = null!;
            ResumeLayout(false);
            // The grid is populated last, once the checkbox exists, with no filter and no sort.
            FillGrid();
        }

        /// <summary>リソースを解放する。</summary>
        /// <param name="disposing">マネージド解放を行うか。</param>
        protected override void Dispose(bool disposing) {
            // Only the fonts are released here; child controls such as the grid are disposed
            // through base.Dispose.
            if (disposing) {
                _fBase?.Dispose();
                _fBold?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>適用結果のコード識別子を表示名へ変換する。</summary>
        /// <param name="status">適用結果のコード識別子。</param>
        /// <returns>表示名。</returns>
        private static string GetStatusText(string status) {
            // Codes that are not recognised fall through unchanged as their own display text.
            return status switch {
                "CONVERTED" => Languages.MatchMaintenance_StatusOk,
                "UNSURE_CONVERTED" => Languages.MatchMaintenance_StatusWarning,
                "UNSURE_SKIPPED" => Languages.MatchMaintenance_StatusSkipped,
                _ => status
            };
        }

        /// <summary>コード識別子から備考文を取得する。</summary>
        /// <param name="status">適用結果のコード識別子。</param>
        /// <returns>備考文。</returns>
        private static string GetNote(string status) {
            // CONVERTED and unknown codes get an empty note.
            return status switch {
                "UNSURE_CONVERTED" => Languages.MatchMaintenance_NoteUnsureConverted,
                "UNSURE_SKIPPED" => Languages.MatchMaintenance_NoteUnsureSkipped,
                _ => string.Empty
            };
        }

        /// <summary>ヘッダーブロック（メッセージ・件数一覧・注意のみチェックボックス）を構築する。</summary>
        /// <param name="message">完了メッセージ。空の場合は表示しない。</param>
        private void BuildHeader(string message) {
            DpiScaler s = _s;
            // Only the three known codes are counted, so the three numbers can add up to less than
            // the total number of rows.
            string counts = string.Format(
                Languages.MatchMaintenance_ResultCount,
                _rows.Count(r => r.StatusKey == "CONVERTED"),
                _rows.Count(r => r.StatusKey == "UNSURE_CONVERTED"),
                _rows.Count(r => r.StatusKey == "UNSURE_SKIPPED"));

            Panel header = new Panel {
                Dock = DockStyle.Top,
                Padding = s.Pad(16, 12, 16, 8),
                BackColor = Color.White
            };
            FlowLayoutPanel stack = new FlowLayoutPanel {
                Dock = DockStyle.Fill,
                FlowDirection = FlowDirection.TopDown,
                WrapContents = false,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink
            };
            // The wrap width comes from the design width, 1100 minus 16 on each side (1068 units
            // scaled), not from the current form width, so the message wraps at the same place
            // after a resize.
            int wrapWidth = s.Px(1100 - 16 - 16);
            // A null, empty or whitespace-only message adds no label at all.
            if (!string.IsNullOrWhiteSpace(message)) {
                stack.Controls.Add(new Label {
                    Text = message,
                    AutoSize = true,
                    MaximumSize = new Size(wrapWidth, 0),
                    Font = _fBase,
                    ForeColor = Theme.Text,
                    UseMnemonic = false,
                    Margin = s.Pad(0, 0, 0, 6)
                });
            }
            stack.Controls.Add(new Label {
                Text = counts,
                AutoSize = true,
                Font = _fBold,
                ForeColor = Theme.Text,
                UseMnemonic = false,
                Margin = s.Pad(0, 0, 0, 6)
            });
            // The checkbox is disabled when no row is a warning, since checking it would then
            // empty the table.
            _chkWarningOnly = new CheckBox {
                Text = Languages.MatchMaintenance_ResultWarningOnly,
                AutoSize = true,
                Font = _fBase,
                ForeColor = Theme.SubText,
                Enabled = _rows.Any(r => r.IsWarning),
                Margin = s.Pad(0, 0, 0, 0)
            };
            // Toggling re-runs the filter and keeps the current sort column and direction.
            _chkWarningOnly.CheckedChanged += (_, __) => FillGrid();
            stack.Controls.Add(_chkWarningOnly);
            header.Controls.Add(stack);
            // A Top-docked panel does not size itself, so its height is set to the stack's
            // preferred height at the wrap width plus the vertical padding (12 + 8, scaled).
            header.Height = stack.GetPreferredSize(new Size(wrapWidth, 0)).Height + header.Padding.Vertical;
            Controls.Add(header);
        }

        /// <summary>結果一覧の行番号・Before・After・備考を表示する表を構築する。</summary>
        private void BuildGrid() {
            DpiScaler s = _s;
            // In virtual mode the grid stores no cell data; RowCount is set by FillGrid, and
            // values arrive through OnCellValueNeeded.
            _grid = new DataGridView {
                Dock = DockStyle.Fill,
                VirtualMode = true,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                AutoGenerateColumns = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = true,
                BackgroundColor = Color.White,
                BorderStyle = BorderStyle.None,
                GridColor = Theme.Line,
                EnableHeadersVisualStyles = false,
                ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing,
                ColumnHeadersHeight = s.Px(32),
                AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None,
                ShowCellToolTips = true,
                ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithAutoHeaderText
            };
            // ダブルバッファを有効化する（行数が多い場合の描画を滑らかにする）
            _grid.SetDoubleBuffer(true);
            // Rows have a fixed height and do not wrap text, so long Before and After text is
            // clipped and can be read in full through cell tooltips.
            _grid.RowTemplate.Height = s.Px(28);
            _grid.ColumnHeadersDefaultCellStyle.BackColor = Theme.FooterBg;
            _grid.ColumnHeadersDefaultCellStyle.ForeColor = Theme.Text;
            _grid.ColumnHeadersDefaultCellStyle.Font = _fBold;
            _grid.ColumnHeadersDefaultCellStyle.SelectionBackColor = Theme.FooterBg;
            _grid.ColumnHeadersDefaultCellStyle.SelectionForeColor = Theme.Text;
            _grid.DefaultCellStyle.Font = _fBase;
            _grid.DefaultCellStyle.ForeColor = Theme.Text;
            _grid.DefaultCellStyle.WrapMode = DataGridViewTriState.False;
            _grid.DefaultCellStyle.SelectionBackColor = Theme.CodeNewBg;
            _grid.DefaultCellStyle.SelectionForeColor = Theme.Text;
            // AddColumn appends the column and its value function together, so column index i
            // always reads _getValues[i]. CreateCsv lists the same five headers separately and has
            // to be kept in the same order. The line column returns an int, so it sorts
            // numerically rather than as text.
            DataGridViewTextBoxColumn lineColumn = AddColumn(Languages.MatchMaintenance_ColumnLine, 60, 0f, r => r.Line);
            lineColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            AddColumn(Languages.MatchMaintenance_ColumnStatus, 100, 0f, r => r.Status);
            AddColumn(Languages.MatchMaintenance_ColumnBefore, 0, 40f, r => r.Before);
            AddColumn(Languages.MatchMaintenance_ColumnAfter, 0, 40f, r => r.After);
            AddColumn(Languages.MatchMaintenance_ColumnNote, 0, 20f, r => r.Note);
            _grid.CellValueNeeded += OnCellValueNeeded;
            _grid.CellFormatting += OnCellFormatting;
            // Header clicks drive the sorting by hand, because the columns use programmatic sort
            // mode and the data lives outside the grid.
            _grid.ColumnHeaderMouseClick += OnColumnHeaderMouseClick;
            // 表示時に先頭行の選択を解除する
            Shown += (_, __) => _grid.ClearSelection();
            Controls.Add(_grid);
        }

        /// <summary>結果表に列を 1 つ追加する。</summary>
        /// <param name="header">列見出し。</param>
        /// <param name="width">固定幅（px）。0 の場合は残り幅に合わせる。</param>
        /// <param name="fillWeight">残り幅へ合わせる際の比率。</param>
        /// <param name="getValue">列値を返す関数（ソート時のキーも兼ねる）。</param>
        /// <returns>追加した列。</returns>
        private DataGridViewTextBoxColumn AddColumn(string header, int width, float fillWeight, Func<ResultRow, object> getValue) {
            // Programmatic sort mode lets the column show a sort glyph without the grid trying to
            // sort the rows itself.
            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn {
                HeaderText = header,
                SortMode = DataGridViewColumnSortMode.Programmatic
            };
            // A positive width fixes the column at that width in scaled pixels. A width of 0 makes
            // it share the remaining width by weight, so Before, After and Note at 40, 40 and 20
            // split it 2:2:1, each at least 120 scaled pixels wide.
            if (width > 0) {
                column.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                column.Width = _s.Px(width);
            } else {
                column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                column.FillWeight = fillWeight;
                column.MinimumWidth = _s.Px(120);
            }
            _grid.Columns.Add(column);
            // Value functions must be added in the same order as the columns, because they are
            // looked up by ColumnIndex.
            _getValues.Add(getValue);
            return column;
        }

        /// <summary>仮想モードの要求に応じて表示中の行から列値を返す。</summary>
        /// <param name="sender">送信元。</param>
        /// <param name="e">イベント引数。</param>
        private void OnCellValueNeeded(object? sender, DataGridViewCellValueEventArgs e) {
            // The grid can ask for rows outside _view, for example while RowCount is changing, so
            // those requests are ignored.
            if (e.RowIndex < 0 || e.RowIndex >= _view.Count) {
                return;
            }
            // The value function doubles as the sort key, so what is shown and what is sorted
            // always match.
            e.Value = _getValues[e.ColumnIndex](_view[e.RowIndex]);
        }

        /// <summary>警告行の表示色を設定する。</summary>
        /// <param name="sender">送信元。</param>
        /// <param name="e">イベント引数。</param>
        private void OnCellFormatting(object? sender, DataGridViewCellFormattingEventArgs e) {
            // This uses the same bounds guard as OnCellValueNeeded.
            if (e.RowIndex < 0 || e.RowIndex >= _view.Count || e.CellStyle is null) {
                return;
            }
            // The event fires once per cell, so every cell of a warning row gets the orange
            // colours and the whole row stands out.
            if (_view[e.RowIndex].IsWarning) {
                e.CellStyle.BackColor = Theme.OrangeBg;
                e.CellStyle.ForeColor = Theme.OrangeCap;
            }
        }

        /// <summary>列見出しの左クリックで列によるソートを切り替える。</summary>
        /// <param name="sender">送信元。</param>
        /// <param name="e">イベント引数。</param>
        private void OnColumnHeaderMouseClick(object? sender, DataGridViewCellMouseEventArgs e) {
            // Right clicks and clicks outside a column header are ignored.
            if (e.Button != MouseButtons.Left || e.ColumnIndex < 0) {
                return;
            }
            // A new column always starts ascending; clicking the same column again flips the
            // direction. Trace: with no sort, clicking column 2 gives ascending, clicking 2 again
            // gives descending, and then clicking 3 gives ascending on column 3.
            _sortAscending = _sortColumn != e.ColumnIndex || !_sortAscending;
            _sortColumn = e.ColumnIndex;
            // Only the active column shows a glyph; every other column is cleared.
            foreach (DataGridViewColumn column in _grid.Columns) {
                column.HeaderCell.SortGlyphDirection = column.Index == _sortColumn
                    ? (_sortAscending ? SortOrder.Ascending : SortOrder.Descending)
                    : SortOrder.None;
            }
            // The view is rebuilt from _rows, so the current warning-only filter still applies.
            FillGrid();
        }

        /// <summary>フッター（閉じる・CSV 出力）を構築する。</summary>
        private void BuildFooter() {
            DpiScaler s = _s;
            Panel footer = new Panel {
                Dock = DockStyle.Bottom,
                Size = s.Sz(1100, 64),
                BackColor = Theme.FooterBg
            };
            // The one-pixel rule is not scaled, so it stays one pixel thick at any DPI.
            footer.Controls.Add(new Panel { Dock = DockStyle.Top, Height = 1, BackColor = Theme.Line });
            const int ClientMargin = 16;
            // These are unscaled design units. The close button sits at 1084 − 112 = 972, and the
            // export button at 1084 − 112 − 10 − 112 = 850. Anchoring both to the right keeps them
            // aligned when the form is resized.
            int rightEdge = 1100 - ClientMargin;
            Button closeButton = Theme.MakeButton(s, Languages.MessageBox_ButtonOkText, true, _fBase);
            closeButton.Location = s.Pt(rightEdge - 112, 12);
            closeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            closeButton.Click += (_, __) => {
                DialogResult = DialogResult.OK;
                Close();
            };
            Button exportButton = Theme.MakeButton(s, Languages.MatchMaintenance_ButtonExportCsv, false, _fBase);
            exportButton.Location = s.Pt(rightEdge - 112 - 10 - 112, 12);
            exportButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // With no result rows there is nothing to export, so the button is disabled.
            exportButton.Enabled = _rows.Count > 0;
            exportButton.Click += OnExportCsvClick;
            footer.Controls.Add(closeButton);
            footer.Controls.Add(exportButton);
            Controls.Add(footer);
            // Enter and Esc both go through the close button, so every way of dismissing the form
            // through it returns OK.
            AcceptButton = closeButton;
            CancelButton = closeButton;
        }

        /// <summary>表示を現在の注意のみ指定・ソート指定に合わせて更新する。</summary>
        private void FillGrid() {
            // When the box is unchecked every row passes; when it is checked only rows whose code
            // is not CONVERTED remain.
            bool isWarningOnly = _chkWarningOnly.Checked;
            IEnumerable<ResultRow> view = _rows.Where(r => !isWarningOnly || r.IsWarning);
            // Enumerable.OrderBy is stable, so rows with equal keys keep their original order from
            // _rows.
            if (_sortColumn >= 0) {
                Func<ResultRow, object> keySelector = _getValues[_sortColumn];
                view = _sortAscending
                    ? view.OrderBy(keySelector)
                    : view.OrderByDescending(keySelector);
            }
            // The query is materialised so that cell requests index a fixed list instead of
            // re-running the filter and sort.
            _view = view.ToList();
            // 行数を一度 0 にしてから再設定し、選択・描画状態を確実にリセットする
            _grid.RowCount = 0;
            _grid.RowCount = _view.Count;
            // Selection is cleared after every refill so no row looks selected after filtering or
            // sorting.
            _grid.ClearSelection();
        }

        /// <summary>結果を CSV に出力する（見出し + 全行）。BOM 付き UTF-8。</summary>
        /// <param name="sender">送信元。</param>
        /// <param name="e">イベント引数。</param>
        private void OnExportCsvClick(object? sender, EventArgs e) {
            using SaveFileDialog dialog = new SaveFileDialog {
                Filter = "CSV (*.csv)|*.csv",
                FileName = $"MATCH_convert_{DateTime.Now:yyyyMMdd_HHmmss}.csv",
                OverwritePrompt = true,
                InitialDirectory = AppSettingUtils.LastProjectInfo.Path
            };
            // If the save dialog is cancelled, nothing is written.
            if (dialog.ShowDialog(this) != DialogResult.OK) {
                return;
            }
            try {
                // UTF8Encoding(true) writes a byte order mark. Any failure, such as a locked file
                // or an inaccessible path, is caught and reported in a warning box with the
                // exception message.
                File.WriteAllText(dialog.FileName, CreateCsv(), new System.Text.UTF8Encoding(true));
                MessageBox.Show(this, string.Format(Languages.MatchMaintenance_ExportCsvDone, dialog.FileName),
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            } catch (Exception ex) {
                MessageBox.Show(this, $"{Languages.MatchMaintenance_ExportCsvError}\r\n{ex.Message}",
                    Languages.Common_MessageError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>結果行を CSV 文字列にする（見出し + 全行）。</summary>
        /// <returns>CSV 文字列。</returns>
        private string CreateCsv() {
            System.Text.StringBuilder builder = new();
            string[] headers = [
                Languages.MatchMaintenance_ColumnLine,
                Languages.MatchMaintenance_ColumnStatus,
                Languages.MatchMaintenance_ColumnBefore,
                Languages.MatchMaintenance_ColumnAfter,
                Languages.MatchMaintenance_ColumnNote];
            // The header row passes through the same escaping as the data rows.
            builder.AppendLine(string.Join(",", headers.Select(EscapeCsv)));
            // Every row in _rows is exported in its original order, whatever filter or sort is
            // currently shown.
            foreach (ResultRow row in _rows) {
                string[] values = [row.Line.ToString(), row.Status, row.Before, row.After, row.Note];
                builder.AppendLine(string.Join(",", values.Select(EscapeCsv)));
            }
            return builder.ToString();
        }

        /// <summary>CSV のフィールドを必要に応じて引用符で囲む。</summary>
        /// <param name="value">フィールド値。</param>
        /// <returns>エスケープ後の値。</returns>
        private static string EscapeCsv(string value) {
            // Fields are quoted only when they contain a comma, a double quote, CR or LF. For
            // example, a"b,c contains a comma, so its quote is doubled and the whole field is
            // wrapped, giving "a""b,c".
            if (value.IndexOfAny([',', '"', '\r', '\n']) < 0) {
                return value;
            }
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}

/*
 * Downloads a list of drive file entries into an output folder and shows each file's name, path,
 * status and progress in a grid, plus an overall count and progress bar. The constructor sets up
 * the grid, binds the list and hides Next and Back. The Load handler then runs up to three
 * downloads at a time, with up to three attempts per file, and repaints the grid from worker
 * threads through RefreshGrid. A shared cancellation manager links the Cancel button to the
 * running loop. Once the loop ends, the host is told which way to go through BackClickEvent or
 * NextClickEvent.
 */
using GarbeRa.Services;
using GarbeRa.Services.Core;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Impl;
using GarbeRa.Services.Models.API;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;
using System.ComponentModel;

namespace TalraRen.CustomControl.MIVENORImportForm
{
    /// <summary>
    /// ドライブaからダウンロード ・ ユーザーコントロール
    /// </summary>
    public partial class MIVENORDriveDownloadForm : UserControl
    {
        /// <summary>
        /// Google Drive サービス。
        /// Get  ・ Set drive サービス
        /// </summary>
        private ITGDDriveService _driveService { get; set; }

        /// <summary>
        /// BindingList
        /// </summary>
        private BindingList<MIVENORDriveFileInfo> _files;

        /// <summary>
        /// ダウンロード - image パス
        /// </summary>
        private string _outputPath;

        #region Event G-Drive戻る(バックボタン)
        /// <summary>
        /// 一つ前の画面に戻る event
        /// </summary>
        public Action BackClickEvent { get; set; }

        /// <summary>
        /// 下書きキャンセル　event
        /// </summary>
        public Action CancelClickEvent { get; set; }

        /// <summary>
        /// 次へ event
        /// </summary>
        public Action NextClickEvent { get; set; }
        #endregion

        /// <summary>
        /// Caps how many downloads Parallel.ForEachAsync runs at once; with 10 files, at most 3 are
        /// in flight at any moment.
        /// </summary>
        private int _maxParallel = 3;       // 並行処理制限
        /// <summary>
        /// Time of the last progress-driven repaint, shared by all downloads, so the throttle in
        /// CallbackExecute applies across files, not per file; MinValue makes the first callback
        /// always repaint.
        /// </summary>
        private DateTime _lastRefresh = DateTime.MinValue;    // 最終更新時間

        /// <summary>
        /// constructor: MIVENORDriveDownloadForm
        /// </summary>
        /// <param name="driveFiles"> ドライブaパス</param>
        /// <param name="outputPath"> ダウンロード - image パス</param>
        public MIVENORDriveDownloadForm(List<MIVENORDriveFileInfo> driveFiles, string outputPath)
        {
            // Must run first so that dgvView and the buttons exist before the grid is configured
            // and bound.
            InitializeComponent();

            // Columns are added, with AutoGenerateColumns off, before DataSource is set, so only
            // the four defined columns appear.
            InitDataGridView();

            _driveService = ServiceProvider.GetService<ITGDDriveService>();

            // The grid shows these same file objects, whose Status and Progress the download loop
            // changes before calling RefreshGrid.
            _files = new BindingList<MIVENORDriveFileInfo>(driveFiles);

            dgvView.DataSource = _files;

            // Passed to DownloadFile for every file.
            _outputPath = outputPath;

            // Next and Back stay hidden while downloads run; Load shows both when it finishes, and
            // the cancel handler shows Back.
            this.btnNext.Visible = false;
            btnBack.Visible = false;
        }

        /// <summary>
        /// DataGridViewの初期化
        /// </summary>
        private void InitDataGridView()
        {
            dgvView.Dock = DockStyle.Fill;

            // Overrides the designer's row height of 25, because this runs after
            // InitializeComponent.
            dgvView.RowTemplate.Height = 32;

            // 行追加  ・ 移動  ・編集  ・ ヘッダ 非表示
            dgvView.AllowUserToAddRows = false;
            dgvView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvView.MultiSelect = false;
            dgvView.ReadOnly = true;
            dgvView.RowHeadersVisible = false;
            dgvView.CellBorderStyle = DataGridViewCellBorderStyle.None;
            dgvView.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            dgvView.AutoGenerateColumns = false;
            dgvView.ScrollBars = ScrollBars.Both;
            dgvView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            dgvView.EnableHeadersVisualStyles = false;
            dgvView.ColumnHeadersDefaultCellStyle.BackColor = Color.White;
            dgvView.ColumnHeadersDefaultCellStyle.ForeColor = Color.Black;
            dgvView.ColumnHeadersDefaultCellStyle.SelectionBackColor = Color.White;
            dgvView.ColumnHeadersDefaultCellStyle.SelectionForeColor = Color.Black;

            // ボーダー  ・ 背景色  ・ Padding  ・ Font
            dgvView.BackgroundColor = Color.White;
            // Later assignment wins, so headers end up WhiteSmoke rather than the White set above.
            dgvView.ColumnHeadersDefaultCellStyle.BackColor = Color.WhiteSmoke;
            dgvView.ColumnHeadersDefaultCellStyle.ForeColor = Color.Black;
            dgvView.ColumnHeadersDefaultCellStyle.Font = new Font("Segoe UI", 10, FontStyle.Bold);
            dgvView.EnableHeadersVisualStyles = false;
            dgvView.DefaultCellStyle.SelectionBackColor = Color.LightGray;
            dgvView.DefaultCellStyle.SelectionForeColor = Color.Black;
            dgvView.AllowUserToResizeRows = false;

            // データグリッドビュー カラム設定
            dgvView.Columns.Add(new DataGridViewTextBoxColumn
            {
                HeaderText = Languages.Drive_Header_FileName,
                DataPropertyName = nameof(MIVENORDriveFileInfo.Name)
            });

            dgvView.Columns.Add(new DataGridViewTextBoxColumn
            {
                HeaderText = Languages.Drive_Header_Path,
                DataPropertyName = nameof(MIVENORDriveFileInfo.Path)
            });

            dgvView.Columns.Add(new DataGridViewTextBoxColumn
            {
                HeaderText = Languages.Drive_Header_Status,
                DataPropertyName = nameof(MIVENORDriveFileInfo.Status)
            });

            // Draws Progress as a bar with percentage text, so Progress is expected to be a
            // percent from 0 to 100.
            dgvView.Columns.Add(new DataGridViewProgressColumn
            {
                HeaderText = Languages.Drive_Header_Progress,
                DataPropertyName = nameof(MIVENORDriveFileInfo.Progress)
            });

            // 列幅 固定  ・ ディスプレイ幅 に自動調整
            dgvView.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            // Column indexes follow the Add order above (Name, Path, Status, Progress): Name fills
            // the leftover width, and the other three stay at fixed widths.
            dgvView.Columns[1].Width = 250;
            dgvView.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvView.Columns[2].Width = 100;
            dgvView.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvView.Columns[3].Width = 150;
            dgvView.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
        }

        /// <summary>
        /// load - ドライブaからダウンロード
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void MIVENORDriveDownloadForm_Load(object sender, EventArgs e)
        {
            // Singleton manager; the cancel button calls Stop on this same instance to cancel the
            // token used by the loop below.
            var TokenManager = MIVENORCancellationToken.GetInstance();
            var cancelToken = TokenManager.Add().value.Token;
            // Set only when the run was canceled, so finally skips Stop, which the cancel handler
            // has already called.
            var isCanceled = false;

            try
            {
                // A null or empty list skips downloading and goes straight to showing Next and
                // Back.
                if(_files?.Count > 0)
                {
                    // One step per file, so the bar is full when every file has finished, whether
                    // it succeeded or failed.
                    progressTotal.Maximum = _files.Count;
                    progressTotal.Value = 0;

                    // Shared by all parallel workers, so it is only changed through
                    // Interlocked.Increment.
                    int completed = 0; // 完了数

                    // When the token is canceled, the loop throws OperationCanceledException,
                    // which the catch below handles.
                    await Parallel.ForEachAsync(_files, new ParallelOptions
                    {
                        MaxDegreeOfParallelism = _maxParallel,
                        CancellationToken = cancelToken
                    }, async (file, token) =>
                    {
                        int triedTimes = 0;
                        file.Status = Languages.Drive_Status_Downloading;
                        file.Progress = 0;
                        // Called from a worker thread; RefreshGrid marshals the repaint to the UI
                        // thread.
                        RefreshGrid();

                        // At most three attempts: other exceptions retry, while success and
                        // ServiceException end the loop at the break below.
                        while (triedTimes < 3)
                        {
                            try
                            {
                                var parsedCmd = new ParsedCmd();

                                // DownloadFile gets the output path, the file, the loop's token
                                // and CallbackExecute for progress updates; the wrapped call is
                                // awaited.
                                await _driveService.TryWrapForScriptActionAsync(_driveService.DownloadFile(_outputPath, file, token, CallbackExecute), parsedCmd);

                                // Forced to 100 on success, whatever the last reported progress
                                // was.
                                file.Progress = 100;
                                file.Status = Languages.Drive_Status_Completed;
                            }
                            catch (ServiceException ex)
                            {
                                // The service's message becomes the row status, with no retry.
                                file.Status = ex.Message;
                            }
                            catch
                            {
                                // Example: two failures then a success leave triedTimes at 2 and
                                // the status Completed; three failures set the error status.
                                triedTimes++;
                                if (triedTimes == 3)
                                {
                                    file.Status = Languages.Drive_Status_Error;
                                    break;
                                }

                                continue;
                            }
                            break;
                        }

                        // Counts every file, including failed ones; done is the count after this
                        // file.
                        int done = Interlocked.Increment(ref completed);

                        // Progress bar and label belong to the UI thread, so they are updated
                        // through Invoke, for example "3 / 10" followed by the completed text.
                        Invoke(new Action(() =>
                        {
                            progressTotal.Value = done;
                            lblTotal.Text = $"{done} / {_files.Count} {Languages.Drive_Status_Completed}";
                        }));
                    });
                }

                // Final repaint so the last statuses appear, since the callback throttle may have
                // skipped them.
                RefreshGrid();

                // Downloads are over: Next and Back become usable, and Cancel no longer applies.
                btnNext.Visible = true;
                btnBack.Visible = true;
                btnCancelDownload.Visible = false;
            }
            catch(OperationCanceledException)
            {
                isCanceled = true;

                MessageUtil.ShowInforMessage(Languages.Drive_UserCanceled);
            }
            finally
            {
                // Runs after normal completion as well, so the manager is stopped exactly once per
                // run.
                if(!isCanceled)
                {
                    TokenManager.Stop();
                }
            }
        }

        /// <summary>
        /// 非同期実行コールバック
        /// </summary>
        /// <param name="model"> ドライブファイル 情報モデル</param>
        /// <returns></returns>
        private Task CallbackExecute(MIVENORDriveFileInfo model)
        {
            // Throttles repaints to one per 250 ms: with the last refresh at 1000 ms, callbacks at
            // 1100 and 1240 skip, and the one at 1260 repaints.
            if ((DateTime.Now - _lastRefresh).TotalMilliseconds >= 250)
            {
                _lastRefresh = DateTime.Now;
                RefreshGrid();
            }

            // Nothing to await, so a completed task is returned.
            return Task.CompletedTask;
        }

        /// <summary>
        /// DataGridViewを再表示
        /// </summary>
        private void RefreshGrid()
        {
            // Called both from download workers and from the UI thread, so it only marshals when
            // needed.
            if (InvokeRequired)
            {
                Invoke(new Action(() => dgvView.Refresh()));
            }
            else
            {
                dgvView.Refresh();
            }
        }

        /// <summary>
        /// 一つ前の画面に戻る button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBack_Click(object sender, EventArgs e)
        {
            BackClickEvent?.Invoke();
        }

        /// <summary>
        /// ダウンロードキャンセル button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancelDownload_Click(object sender, EventArgs e)
        {
            var TokenManager = MIVENORCancellationToken.GetInstance();
            // Cancels the token held by the running Load loop, which then goes to its
            // OperationCanceledException branch.
            TokenManager.Stop();

            // キャンセルボタン非表示
            btnCancelDownload.Hide();
            // Back lets the user leave the canceled screen; Next stays hidden.
            btnBack.Show();
        }

        /// <summary>
        /// 次へ button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNext_Click(object sender, EventArgs e)
        {
            NextClickEvent?.Invoke();
        }
    }
}

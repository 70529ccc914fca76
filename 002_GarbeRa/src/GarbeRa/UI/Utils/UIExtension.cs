/*
 * Adds shared WinForms behaviour: grid column sizing from measured text, a loading overlay that
 * blocks input and the close box while work runs, closing on Esc, and a Ctrl+Shift+P keyboard
 * hook. ShowLoading adds a TransparentPanel named panelLoading and a button named stop, greys the
 * system-menu close item, and registers the form with GlobalLoadingFilter. That filter swallows
 * mouse messages for the form except those aimed at the stop button. HideLoading undoes each step
 * by control name and unregisters the form. IsFormProcessing and the saved minimise/maximise flags
 * are static and shared by all forms, so a second non-main form showing loading overwrites the
 * first form's saved flags.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using GarbeRa.Services;
using GarbeRa.Services.Core;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Forms;

namespace GarbeRa.UI.Utils
{
    public static class UIExtension
    {

        /// <summary>
        /// Minimise and maximise flags saved by ShowLoading for a non-main form and put back by
        /// HideLoading; being static, they hold only the most recently saved form's values.
        /// </summary>
        static bool _isMinimizeBox;
        static bool _isMaximizeBox;
        /// <summary>
        /// Win32 Close system command, passed to EnableMenuItem with MF_GRAYED or MF_ENABLED to
        /// grey or restore the close item of a form's system menu.
        /// </summary>
        const int SC_CLOSE = 0xF060;
        const int MF_GRAYED = 0x00000001;
        const int MF_ENABLED = 0x00000000;
        #region スクロール中のすべてのボタンがクリックされないように修正
        /// <summary>
        /// Sent to every button before the overlay appears, so a button under the cursor drops its
        /// hover look.
        /// </summary>
        const uint WM_MOUSELEAVE = 0x02A3;
        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
        #endregion
        [DllImport("user32.dll")]
        static extern IntPtr GetSystemMenu(IntPtr HwmdValue, bool revert);

        [DllImport("user32.dll")]
        static extern IntPtr EnableMenuItem(IntPtr Menu, int targetItem, int targetstatus);



        /// <summary>
        /// Sets the protected DoubleBuffered property through reflection. The member is looked up
        /// on DataGridView, so a target that is not a DataGridView makes the call fail.
        /// </summary>
        public static void SetDoubleBuffer(this Control dgv, bool doubleBuffered)
        {
            typeof(DataGridView)
               .InvokeMember("DoubleBuffered",
               BindingFlags.SetProperty | BindingFlags.Instance | BindingFlags.NonPublic, null,
               dgv, new object[] { doubleBuffered });
        }

        /// <summary>
        /// Mirrors a child form's state onto its parent. Minimising the child minimises the parent.
        /// Restoring the child maximises a MainForm parent, restores any other parent, and restores
        /// each form the child owns. A null parent changes nothing, and a maximised child is not
        /// handled.
        /// </summary>
        public static void SetWindowState(this Form formChildren, Form? formParent)
        {
            if (formChildren.WindowState == FormWindowState.Minimized)
            {
                if (formParent != null)
                {
                    formParent.WindowState = FormWindowState.Minimized;
                    formChildren.Visible = true;
                }
            }
            else if (formChildren.WindowState == FormWindowState.Normal)
            {
                if (formParent != null)
                {
                    // This is an exact type match, so a subclass of MainForm takes the Normal
                    // branch.
                    if (typeof(MainForm) == formParent.GetType())
                    {
                        formParent.WindowState = FormWindowState.Maximized;
                    }
                    else
                    {
                        formParent.WindowState = FormWindowState.Normal;
                    }

                    if (formChildren.OwnedForms.Count() > 0)
                    {
                        foreach (var item in formChildren.OwnedForms)
                        {
                            item.WindowState = FormWindowState.Normal;
                        }
                    }

                    formChildren.Visible = true;
                }
            }
        }
        private static List<int> _columnsWidth = new();
        // 列幅自動調整
        public static void SetWidthColumnDataGridView(this DataGridView dgv, bool IsComboboxHeader = false, bool IsUseDefaultHeader = false, int displayRows = 100, bool isUseForImportForm = true)
        {
            // Widths come from measuring cell and header text with this Graphics in 9pt Yu Gothic
            // UI, plus padding scaled by FunctionUtils.GetPixel. The Graphics is disposed at the
            // end, and column 0 is never measured in any mode.
            var g = dgv.CreateGraphics();

            // In combobox-header mode, each column after the first takes the widest of several
            // measures: header plus 30, row 0 plus 27, row 1 plus 27, and each short cell in the
            // scanned rows plus 15. Cells over 64 characters act as an upper limit instead.
            if (IsComboboxHeader)
            {
                dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
                List<int> lstWidth = new();
                // Only the first displayRows rows are scanned; for example, 250 rows with the
                // default 100 scans rows 0 to 99.
                var rCount = dgv.Rows.Count < displayRows
                    ? dgv.Rows.Count
                    : displayRows;
                List<int> lstCellWidths = new();

                for (int i = 0; i < dgv.Columns.Count; i++)
                {
                    lstWidth.Clear();
                    lstCellWidths.Clear();

                    if (i == 0)
                    {
                        dgv.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
                        dgv.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                        // The first column gets a fixed width of 40 scaled pixels and is not
                        // sortable.
                        dgv.Columns[0].Width = FunctionUtils.GetPixel(40, dgv);
                        continue;
                    }

                    dgv.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                    // Row 0 is read without a null check, so the grid needs at least one row with
                    // a value in every column after the first.
                    int w3 = (int)g.MeasureString(dgv.Rows[0].Cells[i].Value.ToString(), new Font("Yu Gothic UI", 9)).Width + FunctionUtils.GetPixel(27, dgv);
                    if (dgv.Rows.Count > 1)
                    {
                        int w2 = (int)g.MeasureString(dgv.Rows[1].Cells[i].Value.ToString(), new Font("Yu Gothic UI", 9)).Width + FunctionUtils.GetPixel(27, dgv);
                        lstWidth.Add(w2);
                        if (dgv.Rows[1].Cells.Count > i)
                        {
                            int w5 = (int)g.MeasureString((dgv.Rows[1].Cells[i].Value)?.ToString() ?? "", new Font("Yu Gothic UI", 9)).Width + FunctionUtils.GetPixel(27, dgv);
                            lstWidth.Add(w5);
                        }

                    }

                    int wHeader = (int)g.MeasureString(dgv.Columns[i].HeaderText.ToString(), new Font("Yu Gothic UI", 9)).Width + FunctionUtils.GetPixel(30, dgv);
                    lstWidth.Add(wHeader);
                    lstWidth.Add(w3);
                    for (int j = 0; j < rCount; ++j)
                    {
                        int w = 0;
                        // A long cell is measured on its first 63 characters with no padding. That
                        // measure is raised to at least the larger of the header and row-0 widths,
                        // then collected as a limit rather than a candidate.
                        if (dgv.Rows[j].Cells[i].Value.ToString().Length > 64)
                        {
                            w = (int)g.MeasureString(dgv.Rows[j].Cells[i].Value.ToString().Substring(0, 63), new Font("Yu Gothic UI", 9)).Width;
                            if (w < Math.Max(wHeader, w3))
                            {
                                w = Math.Max(wHeader, w3);
                            }
                            lstCellWidths.Add(w);
                        }
                        else
                        {
                            w = (int)g.MeasureString(dgv.Rows[j].Cells[i].Value.ToString(), new Font("Yu Gothic UI", 9)).Width + FunctionUtils.GetPixel(15, dgv);
                            lstWidth.Add(w);
                        }


                    }

                    dgv.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    int width;
                    if (lstCellWidths.Count > 0)
                    {
                        // When any long cell exists, the smaller maximum wins. For example, a
                        // short-text max of 300 and a long-cell max of 250 gives 250, while 200
                        // and 250 gives 200.
                        width = lstWidth.Max() > lstCellWidths.Max() ? lstCellWidths.Max() : lstWidth.Max();
                    }
                    else
                    {
                        width = lstWidth.Max();
                    }

                    // The 1000-pixel cap is applied as is, without GetPixel scaling.
                    dgv.Columns[i].Width = width > 1000 ? 1000 : width;
                    if (isUseForImportForm)
                    {
                        // With isUseForImportForm set, the last column is widened to at least 220
                        // scaled pixels.
                        if (i == dgv.Columns.Count - 1)
                        {
                            dgv.Columns[i].Width = (dgv.Columns[i].Width > FunctionUtils.GetPixel(220, dgv)) ? dgv.Columns[i].Width : FunctionUtils.GetPixel(220, dgv);
                        }
                    }
                }
            }
            else
            {
                dgv.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
                // Outside combobox mode, widths come only from header text (IsUseDefaultHeader) or
                // only from row 0. There is no 1000 cap, and no other rows are read.
                if (IsUseDefaultHeader)
                {
                    for (int i = 1; i < dgv.Columns.Count; ++i)
                    {
                        dgv.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                        int width;
                        if (dgv.Columns[i].HeaderText.Length > 64)
                        {
                            width = (int)g.MeasureString(dgv.Columns[i].HeaderText.Substring(0, 63), new Font("Yu Gothic UI", 9)).Width;
                        }
                        else
                        {
                            width = (int)g.MeasureString(dgv.Columns[i].HeaderText, new Font("Yu Gothic UI", 9)).Width + FunctionUtils.GetPixel(15, dgv);
                        }

                        dgv.Columns[i].Width = width;
                    }
                }
                else
                {
                    for (int i = 1; i < dgv.Columns.Count; ++i)
                    {
                        dgv.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                        int width;
                        // As in the other mode, row 0 must exist and have a value in each measured
                        // column.
                        if (dgv.Rows[0].Cells[i].Value.ToString().Length > 64)
                        {
                            width = (int)g.MeasureString(dgv.Rows[0].Cells[i].Value.ToString().Substring(0, 63), new Font("Yu Gothic UI", 9)).Width;
                        }
                        else
                        {
                            width = (int)g.MeasureString(dgv.Rows[0].Cells[i].Value.ToString(), new Font("Yu Gothic UI", 9)).Width + FunctionUtils.GetPixel(8, dgv);
                        }
                        dgv.Columns[i].Width = width;
                    }
                }
            }

            g.Dispose();
        }
        /// <summary>
        /// A hidden, disabled marker control records that the FormClosing handler is attached, so
        /// repeat calls add no second handler. The handler cancels closing while a control named
        /// panelLoading is on the form, which is while ShowLoading's overlay is present.
        /// </summary>
        public static void BlockCloseOnLoading(this Form form)
        {
            if (form.Controls["LOADING_BLOCK_CLOSE_ADDED"] == null)
            {
                form.Controls.Add(new Control()
                {
                    Name = "LOADING_BLOCK_CLOSE_ADDED",
                    Visible = false,
                    Enabled = false
                });

                form.FormClosing += (s, e) =>
                {
                    if (form.Controls["panelLoading"] != null)
                        e.Cancel = true;
                };
            }
        }

        /// <summary>
        /// Shared by all forms. ShowLoading sets it, and HideLoading and AddCloseWhenPressESC clear
        /// it. The Esc handler reads it to ignore Esc while loading.
        /// </summary>
        public static bool IsFormProcessing = false;
        /// <summary>
        /// Builds the overlay through Invoke, so it can be called from a worker thread; Invoke
        /// waits until the work is done on the form's UI thread. The stop button is always created
        /// but is added only when isShowCancelButton is true. Its click runs BtnStop_Click, which
        /// stops the running script and hides the overlay.
        /// </summary>
        public static void ShowLoading(this Form form, bool isShowCancelButton = false)
        {
            if (form == null) return;
            form.Invoke(new Action(() =>
            {
                // Reset hover state of buttons before showing loading to prevent them staying in hover state when loading covers them
                ResetAllButtonHover(form);
                
                // Clear active control focus to prevent hover effects on buttons when loading starts
                form.ActiveControl = null;
                
                // A non-main form loses its minimise and maximise boxes. MainForm instead disables
                // every top-level control except pnContent, which is left to the overlay and the
                // message filter.
                if (typeof(MainForm) != form.GetType())
                {
                    _isMinimizeBox = form.MinimizeBox;
                    _isMaximizeBox = form.MaximizeBox;
                    form.MinimizeBox = false;
                    form.MaximizeBox = false;
                }
                else
                {
                    foreach (Control item in form.Controls)
                    {
                        if (item.Name != "pnContent")
                        {
                            item.Enabled = false;
                        }
                    }
                }
                try
                {
                    // Greying the close item of the system menu also greys the title-bar close box
                    // until HideLoading enables it again.
                    EnableMenuItem(GetSystemMenu(form.Handle, false), SC_CLOSE, MF_GRAYED);
                }
                catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
                {
                    // No user32 (Mono on Linux): the close box of the system menu stays as it is.
                }

                int size = FunctionUtils.GetPixel(100, form);
                var panelLoading = new TransparentPanel()
                {
                    Name = "panelLoading",
                    Dock = DockStyle.Fill,
                };

                // The icon is centred on the form and raised by 20 scaled pixels. For example, on
                // a 1000×600 form, if GetPixel returns 100 and 20 unchanged, the icon sits at
                // (450, 230).
                var picLoading = new PictureBox()
                {
                    Image = Properties.Resources.icon_loading,
                    Width = size,
                    Height = size,
                    SizeMode = PictureBoxSizeMode.Zoom,
                    Location = new Point((form.Width / 2) - (size / 2), (form.Height / 2) - (size / 2) - FunctionUtils.GetPixel(20, form))
                };
                // The button text follows the saved language setting, Japanese only for "ja". Its
                // Name "stop" is how HideLoading finds and removes it.
                var btnStop = new System.Windows.Forms.Button()
                {
                    Width = picLoading.Width,
                    Name = "stop",
                    AutoSize = true,
                    BackColor = Color.FromArgb(76, 92, 129),
                    ForeColor = Color.White,
                    Text = AppSettingUtils.Language == "ja" ? "キャンセル" : "Cancel",
                    Location = new Point(picLoading.Location.X, picLoading.Location.Y + picLoading.Height),
                    Cursor = Cursors.Hand
                };

                panelLoading.Controls.Add(picLoading);

                form.Controls.Add(panelLoading);

                if (isShowCancelButton)
                {
                    // On a form named MainForm, the button sits one icon height lower, less 12
                    // scaled pixels.
                    if (form.Name == "MainForm")
                        btnStop.Location = new Point(picLoading.Location.X, picLoading.Location.Y + (picLoading.Height * 2) - FunctionUtils.GetPixel(12, form));
                    form.Controls.Add(btnStop);
                    btnStop.Click += BtnStop_Click;
                }
                // The overlay and the button are siblings on the form, so z-order puts the overlay
                // above existing controls and the button above the overlay.
                panelLoading.BringToFront();
                if (isShowCancelButton)
                {
                    btnStop.BringToFront();
                }

                // The filter passes mouse input only to btnStop and its children. When the button
                // was not added, nothing on the form gets mouse messages until HideLoading.
                GlobalLoadingFilter.RegisterForm(form, btnStop);
                IsFormProcessing = true;
            }));
        }
        /// <summary>
        /// Builds the same overlay as the other overload, but the cancel button is always shown.
        /// Its click only cancels the given token source; the overlay and button stay until
        /// HideLoading is called.
        /// </summary>
        public static void ShowLoading(this Form form, CancellationTokenSource cancellationTokenSource)
        {
            if (form == null) return;
            form.Invoke(new Action(() =>
            {
                // Reset hover state of buttons before showing loading to prevent them staying in hover state when loading covers them
                ResetAllButtonHover(form);
                
                // Clear active control focus to prevent hover effects on buttons when loading starts
                form.ActiveControl = null;
                
                if (typeof(MainForm) != form.GetType())
                {
                    _isMinimizeBox = form.MinimizeBox;
                    _isMaximizeBox = form.MaximizeBox;
                    form.MinimizeBox = false;
                    form.MaximizeBox = false;
                }
                else
                {
                    foreach (Control item in form.Controls)
                    {
                        if (item.Name != "pnContent")
                        {
                            item.Enabled = false;
                        }
                    }
                }
                try
                {
                    EnableMenuItem(GetSystemMenu(form.Handle, false), SC_CLOSE, MF_GRAYED);
                }
                catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
                {
                    // No user32 (Mono on Linux): the close box of the system menu stays as it is.
                }

                int size = FunctionUtils.GetPixel(100, form);
                var panelLoading = new TransparentPanel()
                {
                    Name = "panelLoading",
                    Dock = DockStyle.Fill,
                };

                var picLoading = new PictureBox()
                {
                    Image = Properties.Resources.icon_loading,
                    Width = size,
                    Height = size,
                    SizeMode = PictureBoxSizeMode.Zoom,
                    Location = new Point((form.Width / 2) - (size / 2), (form.Height / 2) - (size / 2) - FunctionUtils.GetPixel(20, form))
                };
                var btnStop = new System.Windows.Forms.Button()
                {
                    Width = picLoading.Width,
                    Name = "stop",
                    AutoSize = true,
                    BackColor = Color.FromArgb(76, 92, 129),
                    ForeColor = Color.White,
                    Text = AppSettingUtils.Language == "ja" ? "キャンセル" : "Cancel",
                    Location = new Point(picLoading.Location.X, picLoading.Location.Y + picLoading.Height),
                    Cursor = Cursors.Hand
                };

                panelLoading.Controls.Add(picLoading);

                form.Controls.Add(panelLoading);
                form.Controls.Add(btnStop);
                // This handler captures cancellationTokenSource and is not the shared
                // BtnStop_Click, so IsRunScript and the stop service are untouched.
                btnStop.Click += (s, e) =>
                {
                    cancellationTokenSource.Cancel();
                };
                panelLoading.BringToFront();
                btnStop.BringToFront();
                IsFormProcessing = true;

                GlobalLoadingFilter.RegisterForm(form, btnStop);
            }));
        }


        /// <summary>
        /// Walks the Parent chain starting from the control itself and returns the first control
        /// that is a T, or null if none is found.
        /// </summary>
        public static T? FindForm<T>(this Control control) where T : Control
        {
            Control? ctrl = control;
            while (ctrl != null && ctrl is not T)
            {
                ctrl = ctrl.Parent;
            }
            return ctrl as T;
        }
        /// <summary>
        /// Only buttons whose handle already exists get the message, since reading Handle on the
        /// others would create one.
        /// </summary>
        private static void ResetAllButtonHover(Form form)
        {
            foreach (Control c in GetAllControls(form))
            {
                if (c is Button btn && btn.IsHandleCreated)
                {
                    SendMessage(btn.Handle, WM_MOUSELEAVE, IntPtr.Zero, IntPtr.Zero);
                }
            }
        }
        /// <summary>
        /// Yields lazily and depth-first, each control before its descendants.
        /// </summary>
        private static IEnumerable<Control> GetAllControls(Control parent)
        {
            foreach (Control ctrl in parent.Controls)
            {
                yield return ctrl;
                foreach (Control c in GetAllControls(ctrl))
                {
                    yield return c;
                }
            }
        }
        /// <summary>
        /// Clears IsRunScript and hides the button so it cannot be clicked again, then awaits the
        /// stop service. In finally, the overlay is hidden even when Stop throws.
        /// </summary>
        private async static void BtnStop_Click(object? sender, EventArgs e)
        {
            AppSettingUtils.IsRunScript = false;
            var btn = (Button)sender!;
            btn.Visible = false;
            var stopService = ServiceProvider.GetService<IStopScriptService>();
            try
            {
                await stopService.Stop();
            }
            catch (Exception)
            {

                throw;
            }
            finally
            {
                // The cast holds because ShowLoading adds the button directly to the form, making
                // the form its parent.
                HideLoading((Form)btn.Parent);
            }
        }

        /// <summary>
        /// Undoes ShowLoading on the UI thread. A form with no handle is skipped entirely,
        /// including unregistering from GlobalLoadingFilter and clearing IsFormProcessing.
        /// </summary>
        public static void HideLoading(this Form form)
        {
            if (form == null) return;

            if (form.IsHandleCreated)
            {
                form.Invoke(new Action(() =>
                {
                    form.ActiveControl = null;
                    try
                    {
                        EnableMenuItem(GetSystemMenu(form.Handle, false), SC_CLOSE, MF_ENABLED);
                    }
                    catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
                    {
                        // No user32 (Mono on Linux): the close box of the system menu stays as it is.
                    }
                    if (typeof(MainForm) != form.GetType())
                    {
                        // MaintainTableForm always gets both boxes back. Other non-main forms get
                        // the flags last saved by ShowLoading.
                        if (typeof(MaintainTableForm) == form.GetType())
                        {
                            form.MinimizeBox = true;
                            form.MaximizeBox = true;
                        }
                        else
                        {
                            form.MinimizeBox = _isMinimizeBox;
                            form.MaximizeBox = _isMaximizeBox;
                        }
                    }
                    else
                    {
                        foreach (Control item in form.Controls)
                        {
                            if (item.Name != "pnContent")
                            {
                                item.Enabled = true;
                            }
                        }
                    }


                    // RemoveByKey takes the controls off the form without disposing them.
                    if (form.Controls["stop"] != null)
                    {
                        form.Controls.RemoveByKey("stop");
                    }

                    if (form.Controls["panelLoading"] != null)
                    {
                        form.Controls.RemoveByKey("panelLoading");
                    }
                    
                    // Use safe unregister that removes from global filter if no forms left
                    GlobalLoadingFilter.UnregisterForm(form);
                    IsFormProcessing = false;
                }));

            }
        }

        /// <summary>
        /// Turns on KeyPreview so the form sees Esc before its child controls. Calling it also
        /// resets the shared IsFormProcessing flag.
        /// </summary>
        public static void AddCloseWhenPressESC(this Form form)
        {
            form.KeyPreview = true;
            IsFormProcessing = false;
            form.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Escape)
                {
                    if (!IsFormProcessing)
                    {
                        e.SuppressKeyPress = false;
                        e.Handled = true;
                        // Setting DialogResult after the key event completes closes a form shown
                        // with ShowDialog. Esc is ignored while any overlay has IsFormProcessing
                        // set.
                        form.BeginInvoke(new Action(() =>
                        {
                            form.DialogResult = DialogResult.Cancel;
                        }));
                    }
                }
            };
        }
    }

    /// <summary>
    /// Panel that covers a form without painting a background. An extra extended style bit is added
    /// at window creation, and OnPaintBackground draws nothing, so only child controls such as the
    /// loading picture are drawn.
    /// </summary>
    public class TransparentPanel : Panel
    {
        #region [Approach]

        protected override System.Windows.Forms.CreateParams CreateParams
        {
            get
            {
                System.Windows.Forms.CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x20;
                return cp;
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        #endregion
    }

    /// <summary>
    /// Application-wide message filter that swallows mouse messages for forms in loading state,
    /// except messages aimed at that form's allowed control or its children. It is installed when
    /// the first form registers and removed when the last one unregisters.
    /// </summary>
    public class GlobalLoadingFilter : IMessageFilter
    {
        /// <summary>
        /// Maps each loading form to the one control still allowed mouse input, and doubles as the
        /// lock for register and unregister. A form registered twice keeps its first allowed
        /// control.
        /// </summary>
        private static readonly Dictionary<Form, Control> ActiveLoadingForms = new();
        private static bool _isRegistered = false;
        // We keep a reference to the instance so we can remove it when not needed
        private static GlobalLoadingFilter? _messageFilter;
        public static void RegisterForm(Form form, Control allowedControl)
        {
            if (form == null) return;

            lock (ActiveLoadingForms)
            {
                if (!ActiveLoadingForms.ContainsKey(form))
                {
                    ActiveLoadingForms.Add(form, allowedControl);
                }

                // _isRegistered keeps at most one instance of the filter installed at a time.
                if (!_isRegistered)
                {
                    _messageFilter = new GlobalLoadingFilter();
                    Application.AddMessageFilter(_messageFilter);
                    _isRegistered = true;
                }
            }
        }

        public static void UnregisterForm(Form form)
        {
            if (form == null) return;

            lock (ActiveLoadingForms)
            {
                if (ActiveLoadingForms.ContainsKey(form))
                {
                    ActiveLoadingForms.Remove(form);
                }

                // If no forms are loading anymore, remove this global filter
                // to avoid performance impact on the whole application.
                if (ActiveLoadingForms.Count == 0 && _messageFilter != null)
                {
                    // The filter is removed only when the dictionary becomes empty, so one form
                    // hiding its overlay leaves other loading forms blocked.
                    Application.RemoveMessageFilter(_messageFilter);
                    _messageFilter = null;
                    _isRegistered = false;
                }
            }
        }

        /// <summary>
        /// Returning true drops the message before it reaches its control. The target form is found
        /// from the window handle in the message. Messages for handles that belong to no WinForms
        /// control, or for forms not in loading state, pass through.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            // Mouse (512-521), and other mouse messages (160)
            if ((m.Msg >= 0x200 && m.Msg <= 0x209) ||
                m.Msg == 0xA0)
            {
                Control? target = Control.FromHandle(m.HWnd);
                if (target == null) return false;

                var form = target.FindForm();
                if (form != null && ActiveLoadingForms.TryGetValue(form, out var allowedControl))
                {
                    // Allow if it's the allowed control or one of its children
                    if (target == allowedControl || allowedControl.Contains(target))
                    {
                        return false; // Allow it
                    }
                    
                    return true; // Block it
                }
            }
            return false; // Process everything else for forms not loading or not our controls
        }
    }
    #region [Shortcuts]

    /// <summary>
    /// Global keyboard filter for catching custom shortcuts
    /// </summary>
    public class GlobalKeyboardShortcutFilter : IMessageFilter, IDisposable
    {
        /// <summary>
        /// Run when Ctrl+Shift+P is seen; the constructor rejects null.
        /// </summary>
        private readonly Action _onShortcutPressed;
        private bool _disposed;
        /// <summary>
        /// Modifier state is tracked only from the key-down and key-up messages that pass through
        /// this filter.
        /// </summary>
        private bool _ctrlPressed;
        private bool _shiftPressed;

        // Windows message constants
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_KEYUP = 0x0101;
        private const int WM_SYSKEYDOWN = 0x0104;
        private const int WM_SYSKEYUP = 0x0105;

        public GlobalKeyboardShortcutFilter(Action onShortcutPressed)
        {
            _onShortcutPressed = onShortcutPressed ?? throw new ArgumentNullException(nameof(onShortcutPressed));
        }

        /// <summary>
        /// Filter incoming messages to catch keyboard shortcuts
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            if (_disposed)
                return false;

            // Handle key down messages
            if (m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN)
            {
                // For key messages, WParam holds the virtual-key code, which maps directly onto
                // Keys values.
                Keys keyCode = (Keys)m.WParam;

                // Track Ctrl key (Keys.Control, Keys.ControlKey, Keys.ControlLeft, Keys.ControlRight)
                if (keyCode == Keys.Control || keyCode == Keys.ControlKey ||
                    keyCode == Keys.LControlKey || keyCode == Keys.RControlKey)
                {
                    _ctrlPressed = true;
                }
                // Track Shift key (Keys.Shift, Keys.ShiftKey, Keys.ShiftLeft, Keys.ShiftRight)
                else if (keyCode == Keys.Shift || keyCode == Keys.ShiftKey ||
                         keyCode == Keys.LShiftKey || keyCode == Keys.RShiftKey)
                {
                    _shiftPressed = true;
                }
                // Check for Ctrl+Shift+P (P key pressed while both Ctrl and Shift are held)
                else if (keyCode == Keys.P && _ctrlPressed && _shiftPressed)
                {
                    // When called off its thread, the callback is marshalled to the first open
                    // form. With no open forms, it runs directly. The P key-down is then consumed,
                    // so the focused control never sees it.
                    var form =
                        Application.OpenForms.Count > 0
                        ? Application.OpenForms[0]
                        : null;
                    if (form != null && form.InvokeRequired)
                    {
                        form.BeginInvoke(_onShortcutPressed);
                    }
                    else
                    {
                        _onShortcutPressed();
                    }

                    // Prevent further processing of this message
                    return true;
                }
            }

            // Handle key up messages to reset state
            if (m.Msg == WM_KEYUP || m.Msg == WM_SYSKEYUP)
            {
                Keys keyCode = (Keys)m.WParam;

                if (keyCode == Keys.Control || keyCode == Keys.ControlKey ||
                    keyCode == Keys.LControlKey || keyCode == Keys.RControlKey)
                {
                    _ctrlPressed = false;
                }
                else if (keyCode == Keys.Shift || keyCode == Keys.ShiftKey ||
                         keyCode == Keys.LShiftKey || keyCode == Keys.RShiftKey)
                {
                    _shiftPressed = false;
                }
            }

            // Allow other messages to pass through
            return false;
        }

        /// <summary>
        /// Disposing only sets _disposed, after which PreFilterMessage passes every message
        /// through. The filter stays installed unless whoever added it removes it.
        /// </summary>
        public void Dispose()
        {
            if (!_disposed)
            {
                _disposed = true;
                // Note: We don't remove the message filter here because it might still be 
                // in use by other forms or shortcut registrations
            }
        }
    }
    #endregion
}

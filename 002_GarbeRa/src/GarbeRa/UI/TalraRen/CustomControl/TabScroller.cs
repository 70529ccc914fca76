using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GarbeRa.UI.TalraRen.CustomControl
{
    /// <summary>
    /// The strip of buttons drawn on the tab header of MIVENORTabControl in place of the native
    /// scroll arrows: previous tab, next tab, the list of open tabs, and close all. The list
    /// drops down below the strip.
    /// </summary>
    public class TabScroller : Control
    {
        private readonly Button _btnLeft;
        private readonly Button _btnRight;
        private readonly Button _btnList;
        private readonly Button _btnClose;
        private readonly ToolStripDropDown _dropDown;

        public event EventHandler ScrollLeft;
        public event EventHandler ScrollRight;
        public event EventHandler TabClose;
        public event EventHandler ShowTabpages;
        public event EventHandler<TabPage> OpenTabpage;
        public event EventHandler<TabPage> CloseTabpage;

        public TabScroller()
        {
            // Marlett glyphs: 3 left arrow, 4 right arrow, 6 down arrow, r cross.
            _btnLeft = MakeButton("3", (s, e) => ScrollLeft?.Invoke(this, EventArgs.Empty));
            _btnRight = MakeButton("4", (s, e) => ScrollRight?.Invoke(this, EventArgs.Empty));
            _btnList = MakeButton("6", (s, e) => ShowTabpages?.Invoke(this, EventArgs.Empty));
            _btnClose = MakeButton("r", (s, e) => TabClose?.Invoke(this, EventArgs.Empty));
            Controls.AddRange(new Control[] { _btnClose, _btnList, _btnRight, _btnLeft });

            DropDownTabPages = new MIVENORDropDownTabPages();
            DropDownTabPages.ClickTabPage += (s, page) =>
            {
                HideDropDownTabPages();
                OpenTabpage?.Invoke(this, page);
            };
            DropDownTabPages.CloseTabPage += (s, page) => CloseTabpage?.Invoke(this, page);
            _dropDown = new ToolStripDropDown { Padding = Padding.Empty, AutoClose = true };
            _dropDown.Items.Add(new ToolStripControlHost(DropDownTabPages) { Margin = Padding.Empty, Padding = Padding.Empty, AutoSize = false });
        }

        /// <summary>The list of open tab pages shown by the list button.</summary>
        public MIVENORDropDownTabPages DropDownTabPages { get; }

        private Button MakeButton(string glyph, EventHandler click)
        {
            var button = new Button
            {
                Text = glyph,
                Dock = DockStyle.Left,
                FlatStyle = FlatStyle.Flat,
                TabStop = false,
                Padding = Padding.Empty,
                Margin = Padding.Empty,
            };
            button.FlatAppearance.BorderSize = 0;
            button.Click += click;
            return button;
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            foreach (Control c in Controls)
            {
                c.Font = Font;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            int width = Math.Max(1, Width / 4);
            foreach (Control c in Controls)
            {
                c.Width = width;
            }
        }

        public void ShowDropDownTabPages()
        {
            var host = (ToolStripControlHost)_dropDown.Items[0];
            host.Size = DropDownTabPages.Size;
            _dropDown.Show(this, new Point(Width - DropDownTabPages.Width, Height));
        }

        public void HideDropDownTabPages()
        {
            _dropDown.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _dropDown.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Subclass of the native scroll arrows (msctls_updown32) that a single-line TabControl makes
    /// when its tabs overflow: the arrows are kept hidden, since TabScroller takes their place.
    /// </summary>
    public class NativeUpDown : NativeWindow
    {
        private const int WM_WINDOWPOSCHANGING = 0x46;
        private const int SWP_SHOWWINDOW = 0x40;
        private const int SWP_HIDEWINDOW = 0x80;

        [StructLayout(LayoutKind.Sequential)]
        private struct WINDOWPOS
        {
            public IntPtr hwnd;
            public IntPtr hwndInsertAfter;
            public int x;
            public int y;
            public int cx;
            public int cy;
            public int flags;
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_WINDOWPOSCHANGING && m.LParam != IntPtr.Zero)
            {
                var pos = (WINDOWPOS)Marshal.PtrToStructure(m.LParam, typeof(WINDOWPOS));
                pos.flags = (pos.flags & ~SWP_SHOWWINDOW) | SWP_HIDEWINDOW;
                Marshal.StructureToPtr(pos, m.LParam, false);
            }
            base.WndProc(ref m);
        }
    }
}

/*
 * Builds one tab header as a panel. It holds an optional 16-pixel icon, a bold-when-active title
 * label with ellipsis and tooltip, and a red-on-hover "✕" label at the right edge. Clicking the
 * title raises OnTabSelected, and clicking the "✕" raises OnTabClosed; clicks on the panel itself
 * raise neither. The active state is fixed in the constructor, so a change of active tab means
 * building a new item. Hover colours are applied on entering the panel or the title and restored
 * only when the cursor has really left the panel.
 */
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.TalraRen.CustomControl
{
    public class TabMenuItemControl : Panel
    {
        private readonly Color COLOR_ACTIVE = Color.FromArgb(76, 92, 129);
        /// <summary>
        /// Equal to COLOR_ACTIVE, so an active tab's background does not change on hover.
        /// </summary>
        private readonly Color COLOR_ACTIVE_HOVER = Color.FromArgb(76, 92, 129);
        private readonly Color COLOR_NORMAL = Color.White;
        private readonly Color COLOR_NORMAL_HOVER = Color.FromArgb(143, 171, 235);

        private readonly Color TEXT_ACTIVE = Color.White;
        private readonly Color TEXT_NORMAL = Color.Black;
        private readonly Color TEXT_HOVER = Color.White;

        private Label _lblTitle;
        private bool _isActive;

        public TabItem TargetTab { get; private set; }
        public event EventHandler OnTabSelected;
        public event EventHandler OnTabClosed;

        public TabMenuItemControl(TabItem tab, bool isActive, int width)
        {
            TargetTab = tab;
            _isActive = isActive;

            Width = width;
            Height = FunctionUtils.GetPixel(30, this);

            BackColor = _isActive ? COLOR_ACTIVE : COLOR_NORMAL;

            // Icon area: reserve space for icon, reduce text width and shift text right
            int iconAreaWidth = 8; // left padding when no icon
            int iconSize = FunctionUtils.GetPixel(16, this);

            if (tab.Icon != null)
            {
                var picIcon = new PictureBox
                {
                    Image = tab.Icon,
                    Size = new Size(iconSize, iconSize),
                    Location = new Point(8, 7),
                    SizeMode = PictureBoxSizeMode.StretchImage
                };
                Controls.Add(picIcon);
                // The 28-pixel offset places the title just past the icon, which starts at x 8 and
                // is GetPixel(16) wide.
                iconAreaWidth = 28; // icon area when icon present
            }

            _lblTitle = new Label
            {
                Text = tab.Title,
                Location = new Point(iconAreaWidth, 6),
                Size = new Size(width - iconAreaWidth - 30, 18),
                Font = isActive ? new Font(Font, FontStyle.Bold) : Font,
                TextAlign = ContentAlignment.MiddleLeft,
                ForeColor = isActive ? TEXT_ACTIVE : TEXT_NORMAL,
                AutoEllipsis = true,
                AutoSize = false
            };
            var toolTip = new ToolTip
            {
                InitialDelay = 500
            };
            toolTip.SetToolTip(_lblTitle, tab.Title);
            toolTip.SetToolTip(this, tab.Title); // tooltip بر روی پنل هم

            _lblTitle.Click += (s, e) => OnTabSelected?.Invoke(this, EventArgs.Empty);

            Controls.Add(_lblTitle);

            var closeButtonSize = FunctionUtils.GetPixel(22, this);

            // Close button
            var lblClose = new Label
            {
                Text = "✕",
                Font = new Font("Segoe UI", 8.5f, FontStyle.Regular),
                ForeColor = Color.Gray,
                Size = new Size(closeButtonSize, closeButtonSize),
                Location = new Point(width - 26, 4), // لبه راست
                TextAlign = ContentAlignment.MiddleCenter,
                Cursor = Cursors.Hand
            };
            lblClose.MouseEnter += (s, e) => lblClose.ForeColor = Color.Red;
            lblClose.MouseLeave += (s, e) => lblClose.ForeColor = Color.Gray;
            // The close label has no panel hover handlers. Moving onto it fires the panel's
            // MouseLeave, but the cursor is still inside the panel, so the hover colours stay.
            lblClose.Click += (s, e) => OnTabClosed?.Invoke(this, EventArgs.Empty);

            Controls.Add(lblClose);

            MouseEnter += Item_MouseEnter;
            _lblTitle.MouseEnter += Item_MouseEnter; // for label pass also

            MouseLeave += Item_MouseLeave;
            _lblTitle.MouseLeave += Item_MouseLeave;
        }

        private void Item_MouseEnter(object sender, EventArgs e)
        {
            BackColor = _isActive ? COLOR_ACTIVE_HOVER : COLOR_NORMAL_HOVER;
            _lblTitle.ForeColor = TEXT_HOVER;
        }

        /// <summary>
        /// Moving from the panel onto its own title label also raises the panel's MouseLeave. The
        /// bounds check keeps the hover colours until the cursor is outside the panel.
        /// </summary>
        private void Item_MouseLeave(object sender, EventArgs e)
        {
            if (!ClientRectangle.Contains(PointToClient(Cursor.Position)))
            {
                BackColor = _isActive ? COLOR_ACTIVE : COLOR_NORMAL;
                _lblTitle.ForeColor = _isActive ? TEXT_ACTIVE : TEXT_NORMAL;
            }
        }
    }

}

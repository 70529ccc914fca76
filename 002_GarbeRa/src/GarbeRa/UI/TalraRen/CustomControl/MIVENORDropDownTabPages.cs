/*
 * Shows a list of tab pages as an owner-drawn drop-down. Each row shows an icon and the trimmed
 * title, and the row under the pointer also gets a border and an X close mark. LoadValue binds the
 * list and sizes the control from the item count and the title widths. The mouse handlers keep
 * _hoverIndex current, and DrawItem and the tooltip both read it to decide which row is treated as
 * hovered. A click on a row raises ClickTabPage, while a click on its X raises CloseTabPage;
 * GetCloseRect serves both painting and hit-testing, so the drawn X and its clickable area
 * coincide.
 */
using System.Drawing;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen.Treeview;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.TalraRen.CustomControl
{
    public partial class MIVENORDropDownTabPages : UserControl
    {
        #region Constant
        private const int PADDING_VERTICLE_LISTBOX = 6;
        private const int PADDING_LEFT_ITEM_LISTBOX = 8;
        private const int PADDING_RIGHT_ITEM_LISTBOX = 30;
        private const int MIN_WIDTH_ITEM_LISTBOX = 150;
        private const int MAX_WIDTH_ITEM_LISTBOX = 250;
        private const int MAX_ITEM_VISIBLE_IN_LISTBOX = 10;
        private const int TOOLTIP_OFFSET_X = 10;
        private const int TOOLTIP_OFFSET_Y = 15;
        private const int TOOLTIP_DURATION_MS = 3000;
        private const int BUTTON_CLOSE_SIZE = 10;
        private const int ICON_TABPAGE_SIZE = 14;
        private const int PADDING_ITEM_TABPAGE = 6;
        private const int BORDER_INNER_CLOSE_BUTTON = 5;
        #endregion Constant

        /// <summary>
        /// Raised with the row's TabPage when the row is clicked anywhere outside its close mark.
        /// </summary>
        public event EventHandler<TabPage>? ClickTabPage;
        /// <summary>
        /// Raised when the X is clicked; the list itself is not changed here, so the owner must
        /// call LoadValue again for the row to go away.
        /// </summary>
        public event EventHandler<TabPage>? CloseTabPage;

        // Index item preview on mouse move
        private int _hoverIndex = -1;

        /// <summary>
        /// Disposed in the Designer's Dispose override, because it is not part of the components
        /// container.
        /// </summary>
        private ToolTip _toolTip = new ToolTip();

        public MIVENORDropDownTabPages()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The list is bound before resizing, because UpdateUIDropDown reads the bound item count;
        /// an empty list collapses the control to Size.Empty.
        /// </summary>
        public void LoadValue(List<TabPage> list)
        {
            listTabPages.DataSource = list;

            UpdateUIDropDown();
        }

        private void ListTabPages_MouseMove(object sender, MouseEventArgs e)
        {
            int newIndex = listTabPages.IndexFromPoint(e.Location);

            // Returning when the row is unchanged avoids repainting and re-showing the tooltip on
            // every pixel of movement within one row.
            if (_hoverIndex == newIndex)
            {
                return;
            }

            int oldIndex = _hoverIndex;
            _hoverIndex = newIndex;

            // Only the previous and new rows are repainted, so their hover look updates; the range
            // checks skip -1 (no row) and indexes beyond a shrunken list.
            if (oldIndex >= 0 && oldIndex < listTabPages.Items.Count)
            {
                listTabPages.Invalidate(listTabPages.GetItemRectangle(oldIndex));
            }
            if (newIndex >= 0 && newIndex < listTabPages.Items.Count)
            {
                listTabPages.Invalidate(listTabPages.GetItemRectangle(newIndex));
            }

            ShowTooltip(newIndex, e.Location);
        }

        private void CloseItem(TabPage tabPage)
        {
            if (tabPage == null) return;
            CloseTabPage?.Invoke(this, tabPage);
        }

        private void ClickItem(TabPage tabPage)
        {
            if (tabPage == null) return;
            ClickTabPage?.Invoke(this, tabPage);
        }

        private void ListTabPages_MouseDown(object sender, MouseEventArgs e)
        {
            int index = listTabPages.IndexFromPoint(e.Location);

            // Hover is cleared and the whole list repainted before the events fire, since a
            // handler may reload or hide the list.
            _hoverIndex = -1;
            listTabPages.Invalidate();

            if (index < 0 || index >= listTabPages.Items.Count)
                return;

            TabPage? tabPage = listTabPages.Items[index] as TabPage;
            if (tabPage == null) return;

            Rectangle bounds = listTabPages.GetItemRectangle(index);
            Rectangle closeRect = GetCloseRect(bounds);

            // Uses the same rectangle that DrawItem uses for the X, so only a click on the drawn
            // mark closes the page.
            if (closeRect.Contains(e.Location))
            {
                CloseItem(tabPage);
            }
            else
            {
                ClickItem(tabPage);
            }
        }

        private void ListTabPages_MouseLeave(object sender, EventArgs e)
        {
            int oldIndex = _hoverIndex;
            _hoverIndex = -1;
            _toolTip.Hide(listTabPages);

            if (oldIndex >= 0 && oldIndex < listTabPages.Items.Count)
            {
                listTabPages.Invalidate(listTabPages.GetItemRectangle(oldIndex));
            }
        }

        private void ListTabPages_DrawItem(object sender, DrawItemEventArgs e)
        {
            // DrawItem can arrive with index -1, and rows whose TabPage has no Tag get a null
            // model and are left unpainted.
            if (e.Index < 0) return;

            TabPageItemProperty? model = GetPropertyTagPage(e.Index);

            if (model == null)
            {
                return;
            }

            bool isHover = (e.Index == _hoverIndex);
            Graphics g = e.Graphics;
            Rectangle bounds = e.Bounds;

            using (var bgBrush = new SolidBrush(
                isHover ? Color.FromArgb(249, 249, 249) : Color.FromArgb(245, 245, 245)))
            {
                g.FillRectangle(bgBrush, bounds);
            }

            g.DrawImage(model.Icon,
                bounds.Left + PADDING_LEFT_ITEM_LISTBOX,
                bounds.Top + PADDING_ITEM_TABPAGE,
                ICON_TABPAGE_SIZE,
                ICON_TABPAGE_SIZE);

            // Text starts 10 px after the icon, at left + 8 + 14 + 10 = left + 32; the width takes
            // off 8, 30 and 14, so a 150 px row gives 98 px, and EndEllipsis cuts longer titles
            // short of the close mark.
            var textRect = new Rectangle(
                bounds.Left + PADDING_LEFT_ITEM_LISTBOX + ICON_TABPAGE_SIZE + 10,
                bounds.Top,
                bounds.Width
                    - PADDING_LEFT_ITEM_LISTBOX
                    - PADDING_RIGHT_ITEM_LISTBOX
                    - ICON_TABPAGE_SIZE,
                bounds.Height);
            TextRenderer.DrawText(g, model.Text, e.Font, textRect,
                SystemColors.ControlText,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter
                    | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);

            if (isHover)
            {
                using (var border = new Pen(Color.FromArgb(180, 180, 180)))
                {
                    // Inset 5 px on each side; the height is reduced by 1 so the bottom edge stays
                    // inside the row.
                    g.DrawRectangle(border,
                        bounds.Left + 5,
                        bounds.Top,
                        bounds.Width - 10,
                        bounds.Height - 1);
                }
            }

            // Vẽ nút Close khi hover
            if (isHover)
            {
                Rectangle closeRect = GetCloseRect(bounds);
                // Antialiasing applies only to the X strokes and is restored afterwards for the
                // rest of the drawing on this Graphics.
                var prevMode = g.SmoothingMode;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                using (var closePen = new Pen(Color.Gray, 2))
                {
                    g.DrawLine(closePen, closeRect.Left, closeRect.Top, closeRect.Right, closeRect.Bottom);
                    g.DrawLine(closePen, closeRect.Right, closeRect.Top, closeRect.Left, closeRect.Bottom);
                }
                g.SmoothingMode = prevMode;
            }
        }

        private void UpdateUIDropDown()
        {
            int count = listTabPages.Items.Count;
            if (count == 0)
            {
                Size = Size.Empty;
                return;
            }

            int itemHeight = listTabPages.ItemHeight;
            int visibleItems = Math.Min(count, MAX_ITEM_VISIBLE_IN_LISTBOX);
            // The extra 12 equals the top and bottom padding of 6 each: 3 rows give 3*24+12 = 84,
            // and 15 rows are capped at 10, giving 252.
            int height = visibleItems * itemHeight + 12;

            int width = CalculateDropDownPreferredWidth();

            Size = new Size(width, height);
            Padding = new Padding(0,
                PADDING_VERTICLE_LISTBOX,
                0,
                PADDING_VERTICLE_LISTBOX);
        }

        private int CalculateDropDownPreferredWidth()
        {
            int maxTextWidth = 0;
            foreach (var item in listTabPages.Items)
            {
                var tabPage = item as TabPage;
                if (tabPage == null) continue;

                var textSize = TextRenderer.MeasureText(tabPage.Text?.Trim() ?? "", listTabPages.Font,
                                    new Size(int.MaxValue, int.MaxValue),
                                    TextFormatFlags.SingleLine);
                maxTextWidth = Math.Max(maxTextWidth, textSize.Width);
            }

            // Widest trimmed title plus 8 and 30, clamped to 150..250; a 60 px title gives 98,
            // raised to 150, and a 300 px title gives 338, cut to 250.
            int preferredWidth = maxTextWidth + PADDING_LEFT_ITEM_LISTBOX + PADDING_RIGHT_ITEM_LISTBOX;
            preferredWidth = Math.Max(preferredWidth, MIN_WIDTH_ITEM_LISTBOX);
            preferredWidth = Math.Min(preferredWidth, MAX_WIDTH_ITEM_LISTBOX);

            // With more than 10 rows the list scrolls, so the scrollbar width is added after
            // clamping and the result can exceed 250.
            if (listTabPages.Items.Count > MAX_ITEM_VISIBLE_IN_LISTBOX)
            {
                preferredWidth += SystemInformation.VerticalScrollBarWidth;
            }

            return preferredWidth;
        }

        private void ShowTooltip(int index, Point location)
        {
            if (index < 0 || index >= listTabPages.Items.Count)
            {
                _toolTip.Hide(listTabPages);
                return;
            }

            TabPageItemProperty? model = GetPropertyTagPage(index);

            // The tooltip text is the trimmed title, so empty titles and rows without a Tag show
            // no tooltip.
            if (string.IsNullOrEmpty(model?.ToolTipText))
            {
                _toolTip.Hide(listTabPages);
                return;
            }

            // Placed 10 px right of and 15 px below the pointer for 3000 ms; it is refreshed only
            // when the hovered row changes.
            _toolTip.Show(model.ToolTipText, listTabPages,
                location.X + TOOLTIP_OFFSET_X,
                location.Y + TOOLTIP_OFFSET_Y,
                TOOLTIP_DURATION_MS);
        }

        private Rectangle GetCloseRect(Rectangle bounds)
        {
            // A 10x10 box whose right edge sits 11 px (6 + 5) in from the row's right edge; in a
            // 24 px row it is centred at y = top + 7.
            int x = bounds.Right
                    - BUTTON_CLOSE_SIZE
                    - PADDING_ITEM_TABPAGE
                    - BORDER_INNER_CLOSE_BUTTON;
            int y = bounds.Top + (bounds.Height - BUTTON_CLOSE_SIZE) / 2;
            return new Rectangle(x, y, BUTTON_CLOSE_SIZE, BUTTON_CLOSE_SIZE);
        }

        private TabPageItemProperty? GetPropertyTagPage(int index)
        {
            if (index < 0) return null;

            TabPage? tabPage = listTabPages.Items[index] as TabPage;
            // A null result makes DrawItem skip the row and ShowTooltip hide the tooltip.
            if (tabPage == null || tabPage.Tag == null) return null;

            var model = new TabPageItemProperty();
            model.Text = tabPage.Text?.Trim() ?? "";
            model.ToolTipText = model.Text;

            // A tree node supplies its own file icon, a Log gets the log icon, and any other Tag
            // gets the generic file icon.
            var xTreeNode = tabPage.Tag as MIVENORTreeNode;
            if (xTreeNode != null)
            {
                model.Icon = xTreeNode.GetIconFile();
            }
            else if (tabPage.Tag is GarbeRa.Services.Database.Models.Log)
            {
                model.Icon = Resources.icon_log;
            }
            else
            {
                model.Icon = Resources.icon_file;
            }

            return model;
        }
    }
}

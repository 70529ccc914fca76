using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.TalraRen
{
    /// <summary>
    /// TẠO JOIN COMBOBOX
    /// </summary>
    public partial class MIVENORJoinCombobox : UserControl
    {
        // Thành phần con
        private Panel _btnDropdown;
        private Form _popupForm;
        private ListBox _listBox;
        private NoScrollOnFocusPanel _panelContainer;
        private Panel _searchHeaderPanel;
        private TextBox _txtSearch;
        private System.Windows.Forms.Timer _searchTimer;
        private bool _isFiltering = false;
        private bool _isShowSearch = false;
        private string _displayMember;
        private string _valueMember;
        /// <summary>
        /// Holds the display member so it can be reapplied after FilterAndBindData resets
        /// DataSource to null.
        /// </summary>
        private List<OptionsCombobox> _originalItems = new List<OptionsCombobox>();
        private List<OptionsCombobox> _filteredList = new List<OptionsCombobox>();
        private string _text = "";


        [DllImport("user32.dll")]
        private static extern nint GetForegroundWindow();


        #region Event
        [Browsable(true)]
        public event EventHandler SelectedIndexChanged;
        protected virtual void OnSelectedIndexChanged(EventArgs e) => SelectedIndexChanged?.Invoke(this, e);


        [Browsable(true)]
        public event EventHandler DropDownClosed;
        protected virtual void OnDropDownClosed(EventArgs e) => DropDownClosed?.Invoke(this, e);


        [Browsable(true)]
        public event EventHandler DropDown;
        protected virtual void OnDropDown(EventArgs e) => DropDown?.Invoke(this, e);
        #endregion


        #region Properties
        [Browsable(true)]
        [AttributeProvider(typeof(IListSource))]
        public object DataSource
        {
            get => _listBox.DataSource;
            set
            {
                _listBox.DataSource = value;
                BackupOriginalItems();

                // Cập nhật text khi DataSource thay đổi
                if (value != null && _listBox.SelectedItem != null)
                {
                    // Text is set from the item the list selects after binding, or cleared when
                    // there is none.
                    Text = _listBox.GetItemText(_listBox.SelectedItem);
                }
                else
                {
                    Text = "";
                }

                UpdateHorizontalScrollbar();
            }
        }


        [Browsable(true)]
        public string DisplayMember
        {
            get => _listBox.DisplayMember;
            set
            {
                _displayMember = value;
                _listBox.DisplayMember = value;
                UpdateHorizontalScrollbar();

                // Cập nhật text nếu có selected item
                if (_listBox.SelectedItem != null)
                {
                    Text = _listBox.GetItemText(_listBox.SelectedItem);
                }
            }
        }


        [Browsable(true)]
        public string ValueMember
        {
            get => _listBox.ValueMember;
            set
            {
                _listBox.ValueMember = value;
                _valueMember = value;
            }
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ListBox.ObjectCollection Items => _listBox.Items;


        public object SelectedItem
        {
            get => _listBox.SelectedItem;
            set
            {
                _listBox.SelectedItem = value;

                // Cập nhật text display
                if (value != null)
                {
                    Text = _listBox.GetItemText(value);
                }
                else
                {
                    Text = "";
                }
            }
        }


        public object SelectedValue
        {
            get => _listBox.SelectedValue;
            set => _listBox.SelectedValue = value;
        }


        [Browsable(false)]
        public int SelectedIndex
        {
            get => _listBox.SelectedIndex;
            set
            {
                // Any out-of-range value, including -1, clears the selection and the shown text.
                if (value >= 0 && value < _listBox.Items.Count)
                {
                    _listBox.SelectedIndex = value;

                    // Cập nhật text display khi SelectedIndex được set từ bên ngoài
                    Text = _listBox.GetItemText(_listBox.Items[value]);
                }
                else
                {
                    _listBox.SelectedIndex = -1;
                    Text = "";
                }
            }
        }


        [Browsable(true)]
        public override string Text
        {
            get => _text;
            set
            {
                _text = value;
                Invalidate();
            }
        }


        [Browsable(false)]
        public string SelectedText
        {
            get => "";
            set { }
        }


        [Browsable(false)]
        public int SelectionStart
        {
            get => 0;
            set { }
        }


        [Browsable(false)]
        public int SelectionLength
        {
            get => 0;
            set { }
        }


        DateTime _lastClosedTime = DateTime.MinValue;


        [Browsable(false)]
        public bool DroppedDown
        {
            // Setting DroppedDown to true goes through the click handler, so the 200 ms reopen
            // guard and the filter reset apply. Setting it to false hides the popup without
            // raising DropDownClosed.
            get => _popupForm.Visible;
            set
            {
                if (value && !_popupForm.Visible)
                {
                    BtnDropdown_Click(this, EventArgs.Empty);
                }
                else if (!value)
                {
                    _popupForm.Hide();
                }
            }
        }


        [Browsable(true)]
        public DrawMode DrawMode
        {
            get => _listBox.DrawMode;
            set => _listBox.DrawMode = value;
        }


        [Browsable(true)]
        public int ItemHeight
        {
            get => _listBox.ItemHeight;
            set => _listBox.ItemHeight = value;
        }


        [Browsable(true)]
        public bool FormattingEnabled
        {
            get => true;
            set { }
        }


        [Browsable(true)]
        [DefaultValue(false)]
        public bool IsShowSearch
        {
            get => _isShowSearch;
            set
            {
                if (_isShowSearch != value)
                {
                    _isShowSearch = value;

                    // Nếu đang khởi tạo thì có thể chưa tạo _popupForm, cần check null để tránh lỗi
                    if (_popupForm != null)
                    {
                        if (_isShowSearch)
                        {
                            // Chỉ thêm nếu chưa tồn tại trong form
                            if (!_popupForm.Controls.Contains(_searchHeaderPanel))
                            {
                                _popupForm.Controls.Add(_searchHeaderPanel);
                            }
                        }
                        else
                        {
                            // Chỉ xóa nếu đang tồn tại
                            if (_popupForm.Controls.Contains(_searchHeaderPanel))
                            {
                                _popupForm.Controls.Remove(_searchHeaderPanel);
                            }
                        }

                        // Nếu Popup đang hiển thị thì phải update lại layout ngay lập tức
                        if (_popupForm.Visible)
                        {
                            UpdatePopupLayout();
                        }
                    }
                }
            }
        }

        #endregion //Properties


        #region Ctor & Overrides
        public MIVENORJoinCombobox()
        {
            // Cài đặt Styles: chống nhấp nháy, vẽ lại khi đổi kích thước
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
            // The height is DPI-scaled; the width of 150 is not.
            Size = new Size(150, FunctionUtils.GetPixel(22, this));
            this.Padding = new Padding(1);
            this.BackColor = Color.White;

            // Click vào Combobox (Text hoặc Border ngoài cùng) sẽ gọi hàm xử lý mở/đóng
            this.Click += BtnDropdown_Click;

            // Nút Dropdown (Custom hình tam giác)
            _btnDropdown = new Panel
            {
                Width = SystemInformation.HorizontalScrollBarArrowWidth,
                Dock = DockStyle.Right,
                BackColor = Color.LightGray
            };
            _btnDropdown.Paint += BtnDropdown_Paint;
            _btnDropdown.Click += (s, e) => this.OnClick(e);


            // ListBox chính: Tắt border mặc định của nó để tự vẽ theo ý muốn
            _listBox = new ListBox
            {
                Location = new Point(0, 0),
                BorderStyle = BorderStyle.None,
                HorizontalScrollbar = true,
            };
            _listBox.SelectedIndexChanged += ListBox_SelectedIndexChanged;
            _listBox.DrawItem += (s, e) => OnDrawItem(e);

            _panelContainer = new NoScrollOnFocusPanel()
            {
                BackColor = Color.White
            };

            // Thêm listBox vào panel
            _panelContainer.Controls.Add(_listBox);

            // Kế thừa MouseWheel từ Panel (Child) sang ControlCha (Parent)
            _listBox.MouseWheel += (s, e) => base.OnMouseWheel(e);

            #region Phần Search
            _searchHeaderPanel = new Panel
            {
                Height = FunctionUtils.GetPixel(28, this), // Chiều cao thanh tìm kiếm
                Padding = new Padding(4),
                BackColor = Color.FromArgb(245, 245, 245)
            };
            _txtSearch = new TextBox
            {
                Dock = DockStyle.Fill,
                BorderStyle = BorderStyle.FixedSingle,
                Font = this.Font
            };
            _txtSearch.TextChanged += TxtSearch_TextChanged;
            _txtSearch.KeyDown += TxtSearch_KeyDown;

            _searchHeaderPanel.Controls.Add(_txtSearch);

            _searchTimer = new System.Windows.Forms.Timer();
            _searchTimer.Interval = 200;
            _searchTimer.Tick += SearchTimer_Tick;
            #endregion //Phần Search


            // Form chứa dropdown (Popup)
            _popupForm = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                StartPosition = FormStartPosition.Manual,
                ShowInTaskbar = false,
                TopMost = true,
                BackColor = Color.White,
                AutoScroll = false
            };

            _popupForm.Controls.Add(_panelContainer);

            // This is always false while the constructor runs. The header is added later by the
            // IsShowSearch setter.
            if (_isShowSearch)
            {
                _popupForm.Controls.Add(_searchHeaderPanel); // Thêm header vào
            }

            _popupForm.Deactivate += PopupForm_Deactivate;

            this.Controls.Add(_btnDropdown);
            // This runs after the list exists, because the ItemHeight property writes to _listBox.
            ItemHeight = FunctionUtils.GetPixel(22, this);
            _popupForm.Paint += PopupForm_Paint; // Sự kiện vẽ viền cho Form popup
        }


        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);

            // Nếu bị Disable hoặc không có dữ liệu thì không làm gì cả
            if (!this.Enabled || _listBox.Items.Count == 0) return;

            // Kiểm tra nếu Popup đang mở (hiển thị danh sách)
            if (_popupForm.Visible)
            {
                // --- Xử lý SCROLL LÀM TRANG DANH SÁCH (POPUP OPEN) ---

                int scrollDirection = e.Delta > 0 ? -1 : 1; // -1 là cuộn lên, 1 là cuộn xuống
                int scrollAmount = _panelContainer.VerticalScroll.Value; // Giá trị scroll hiện tại
                // The fallback of 15 is used without DPI scaling, unlike the one in
                // UpdatePopupLayout.
                int itemHeight = _listBox.ItemHeight > 0 ? _listBox.ItemHeight : 15; // Đảm bảo ItemHeight hợp lệ

                // Thiết lập vị trí scroll mới cho `Panel` (vì listBox đang nằm trong panel)
                try
                {
                    // Each wheel notch moves the container by two item heights, clamped to the
                    // range 0 to Maximum. An out-of-range assignment raises an exception, which is
                    // swallowed here.
                    _panelContainer.VerticalScroll.Value = Math.Max(0, Math.Min(_panelContainer.VerticalScroll.Maximum, scrollAmount + scrollDirection * itemHeight * 2));
                }
                catch { }
            }
            else
            {
                // --- Logic Chuyển mục (POPUP CLOSE) ---
                int currentIndex = _listBox.SelectedIndex;

                // When the popup is closed the wheel steps the selection by one. It stops at
                // either end with no wrap, and raises SelectedIndexChanged through the list.
                if (e.Delta > 0)
                {
                    // Cuộn lên (Delta > 0)
                    if (currentIndex > 0)
                    {
                        SelectedIndex = currentIndex - 1;
                    }
                }
                else if (e.Delta < 0)
                {
                    // Cuộn xuống (Delta < 0)
                    if (currentIndex < _listBox.Items.Count - 1)
                    {
                        SelectedIndex = currentIndex + 1;
                    }
                }
            }
        }


        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            _btnDropdown.Invalidate(); // Yêu cầu vẽ lại nút dropdown (đổi màu nền)
            Invalidate(); // Yêu cầu vẽ lại combobox chính (đổi màu chữ/viền)
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Xác định màu nền dựa trên Enabled
            Color backColor = Enabled ? Color.White : SystemColors.Control;

            // Vẽ nền
            using (var b = new SolidBrush(backColor))
            {
                e.Graphics.FillRectangle(b, ClientRectangle);
            }

            // Xác định màu chữ
            Color textColor = Enabled ? ForeColor : SystemColors.GrayText;

            // Vẽ Text
            Rectangle textRect = new Rectangle(4, 1, Width - _btnDropdown.Width - 6, Height - 2);
            TextRenderer.DrawText(
                e.Graphics,
                Text,
                Font,
                textRect,
                textColor,
                backColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis
            );

            // Xác định màu Viền
            Color borderColor = Enabled ? Color.Gray : SystemColors.ControlDark;

            using (Pen p = new Pen(borderColor, 1))
            {
                e.Graphics.DrawRectangle(p, 0, 0, Width - 1, Height - 1);
            }
        }


        private void BtnDropdown_Paint(object sender, PaintEventArgs e)
        {
            // Tùy chỉnh màu nền của nút mũi tên dựa trên trạng thái Enabled
            if (Enabled)
            {
                _btnDropdown.BackColor = Color.LightGray;
            }
            else
            {
                _btnDropdown.BackColor = SystemColors.Control;
            }

            Brush arrowBrush = Enabled ? Brushes.Black : SystemBrushes.GrayText;

            Point[] arrow = new Point[]
            {
                new Point(_btnDropdown.Width / 2 - 4, _btnDropdown.Height / 2 - 2),
                new Point(_btnDropdown.Width / 2 + 4, _btnDropdown.Height / 2 - 2),
                new Point(_btnDropdown.Width / 2, _btnDropdown.Height / 2 + 3)
            };
            e.Graphics.FillPolygon(arrowBrush, arrow);
        }
        #endregion


        #region HANDLER EVENT
        private void BtnDropdown_Click(object sender, EventArgs e)
        {
            if (!Enabled) return;

            if (_popupForm.Visible)
            {
                _popupForm.Hide();

                // Ghi lại thời điểm popup vừa đóng
                _lastClosedTime = DateTime.Now;
                OnDropDownClosed(EventArgs.Empty);
                return;
            }

            // KIỂM TRA THỜI GIAN. Nếu popup vừa đóng trong vòng 200ms thì bỏ qua
            if ((DateTime.Now - _lastClosedTime).TotalMilliseconds < 200) return;

            // Logic HIỂN THỊ DROPDOWN
            Point point = this.PointToScreen(Point.Empty);
            // Y is one pixel above the bottom edge so the popup border overlaps the control
            // border. X and width match the control.
            _popupForm.Location = new Point(point.X, point.Y + Height - 1);
            _popupForm.Width = this.Width;

            // LƯU LẠI selectedIndex hiện tại
            object selectedItem = _listBox.SelectedItem;

            // The flag stops TxtSearch_TextChanged from restarting the debounce timer when the box
            // is cleared here.
            _isFiltering = true;
            _txtSearch.Text = string.Empty;
            _isFiltering = false;

            // Reset bộ lọc search
            FilterAndBindData(string.Empty);

            // KHÔI PHỤC selectedIndex
            int selectedIndex = selectedItem != null ? _listBox.Items.IndexOf(selectedItem) : -1;
            if (selectedIndex >= 0 && selectedIndex < _listBox.Items.Count)
            {
                _isFiltering = true;
                _listBox.SelectedIndex = selectedIndex;
                _isFiltering = false;
            }

            // Tính toán layout trước khi hiện để tránh nhấp nháy
            UpdatePopupLayout();

            OnDropDown(EventArgs.Empty); // Kích hoạt event DropDown

            _popupForm.Show();

            // Chuyển Focus vào Ô tìm kiếm
            _txtSearch.Focus();
        }


        /// <summary>
        /// A click outside the popup closes it. The close time is kept, so a click on the
        /// dropdown button that caused it does not reopen the popup at once.
        /// </summary>
        private void PopupForm_Deactivate(object sender, EventArgs e)
        {
            if (!_popupForm.Visible) return;
            _popupForm.Hide();
            _lastClosedTime = DateTime.Now;
            OnDropDownClosed(EventArgs.Empty);
        }

        private void PopupForm_Paint(object sender, PaintEventArgs e)
        {
            using (Pen pen = new Pen(Color.Gray, 1))
            {
                e.Graphics.DrawRectangle(pen, 0, 0, _popupForm.Width - 1, _popupForm.Height - 1);
            }
        }


        private void ListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Đảm bảo listBox có mục được chọn và nó là hợp lệ (SelectedIndex >= 0)
            if (_listBox.SelectedItem != null && _listBox.SelectedIndex >= 0 && _listBox.SelectedIndex < _listBox.Items.Count && !_isFiltering)
            {
                // Cập nhật giá trị hiển thị trên Textbox chính (dùng ItemString để lấy DisplayMember)
                Text = _listBox.GetItemText(_listBox.SelectedItem);

                // Đóng Popup sau khi chọn
                _popupForm.Hide();
                OnSelectedIndexChanged(EventArgs.Empty);
            }
        }
        #endregion


        // Hàm Backup dữ liệu gốc (Source)
        private void BackupOriginalItems()
        {
            // This skips the rebinds done by FilterAndBindData, so the unfiltered source is never
            // replaced by a filtered one.
            if (_isFiltering)
                return;

            _originalItems.Clear();

            // Kiểm tra nếu ListBox đang sử dụng DataSource (Binding)
            if (_listBox.DataSource != null)
            {
                // Ép kiểu DataSource về IEnumerable để duyệt qua các đối tượng trong đó
                if (_listBox.DataSource is IEnumerable dataSource)
                {
                    foreach (var item in dataSource)
                    {
                        if (item is OptionsCombobox option)
                        {
                            _originalItems.Add(option);
                        }
                    }
                }
            }
            else
            {
                // Không dùng DataSource thì lấy từ Items
                foreach (var item in _listBox.Items)
                {
                    if (item is OptionsCombobox option)
                    {
                        _originalItems.Add(option);
                    }
                }
            }
        }


        private void TxtSearch_TextChanged(object sender, EventArgs e)
        {
            if (_isFiltering)
                return; // Bỏ qua nếu đang xoá text nội bộ

            // Chống spam search (Debounce)
            // Reset lại đếm giờ mỗi khi gõ ký tự mới
            _searchTimer.Stop();
            _searchTimer.Start();
        }


        private void SearchTimer_Tick(object sender, EventArgs e)
        {
            // Ngưng đếm giờ
            _searchTimer.Stop();

            // Thực hiện Filter
            FilterAndBindData(_txtSearch.Text);
            UpdatePopupLayout();
            ResetScroll();
        }


        private void TxtSearch_KeyDown(object sender, KeyEventArgs e)
        {
        }


        private void FilterAndBindData(string keyword)
        {
            // This flag stays set until the end of the method. ListBox_SelectedIndexChanged and
            // BackupOriginalItems check it and skip their work during the rebind.
            _isFiltering = true;
            // Báo cho ListBox "Ngưng tự vẽ để chuẩn bị nhận dữ liệu"
            _listBox.BeginUpdate();

            // 1. Xử lý chuỗi tìm kiếm & Nội dung cần ẩn
            var normalizedKeyword = keyword.Normalize(NormalizationForm.FormC).Trim().ToLower();
            var lStringFilter = Languages.Common_SelectSecondaryTable;

            // 2. Logic lọc
            _filteredList.Clear();
            foreach (var item in _originalItems)
            {
                string itemText = _listBox.GetItemText(item).Normalize(NormalizationForm.FormC);

                // Any entry whose text equals this localized string, ignoring case, is always
                // hidden, even when the keyword is empty.
                if (string.Equals(itemText, lStringFilter, StringComparison.OrdinalIgnoreCase)) continue;
                if (string.IsNullOrEmpty(normalizedKeyword) || itemText.ToLower().Contains(normalizedKeyword)) _filteredList.Add(item);
            }

            // 3. Cập nhật lại DataSource
            _listBox.DataSource = null;
            _listBox.DisplayMember = _displayMember;
            _listBox.ValueMember = _valueMember;

            // Chỉ gán lại DataSource nếu có kết quả
            if (_filteredList.Count > 0)
            {
                _listBox.DataSource = _filteredList;
            }

            // báo cho ListBox "Hãy tính toán lại kích thước và vẽ lại"
            UpdateHorizontalScrollbar();

            _listBox.EndUpdate();
            _isFiltering = false;
        }


        private void UpdatePopupLayout()
        {
            // 1. Tính toán chiều cao
            int itemHeight = _listBox.ItemHeight > 0 ? _listBox.ItemHeight : FunctionUtils.GetPixel(15, this);
            // The list's ItemHeight is taken as-is, with no DPI scaling; only the fallback value
            // is scaled.
            int contentHeight = _listBox.Items.Count * itemHeight;

            int searchHeight = _isShowSearch ? _searchHeaderPanel.Height : 0;
            int maxHeight = FunctionUtils.GetPixel(200, this);
            // Room is left for a horizontal scrollbar when the widest text extent is wider than
            // the inner width, which is the popup width minus 2 for the border.
            int scrollBarHeight = _listBox.HorizontalExtent > (_popupForm.Width - 2) ? SystemInformation.HorizontalScrollBarHeight : 0;

            // Tính chiều cao danh sách dựng trên chiều cao của popup_form
            int lstHeight = _listBox.Items.Count == 0 ? FunctionUtils.GetPixel(30, this) : Math.Min(maxHeight, contentHeight + scrollBarHeight + 4);

            // Tính chiều cao popup_form dựa trên chiều cao danh sách + padding & chiều cao thanh tìm kiếm
            int totalFormHeight = lstHeight + searchHeight + 2;
            _popupForm.Height = totalFormHeight;

            // Thiết lập vị trí X, Y
            _searchHeaderPanel.Location = new Point(1, 1);
            _searchHeaderPanel.Width = _popupForm.Width - 2;

            // Thiết lập vị trí X, Y
            _panelContainer.Location = new Point(1, 1 + searchHeight);
            _panelContainer.Width = _popupForm.Width - 2;
            // The 3 subtracted here is the top border pixel plus two bottom pixels, so the panel
            // ends just inside the bottom border.
            _panelContainer.Height = _popupForm.Height - searchHeight - 3;
            _panelContainer.AutoScroll = false;

            // Thiết lập kích thước và cuộn cho ListBox
            _listBox.Height = _panelContainer.Height;
            _listBox.Width = _panelContainer.Width;

            // A vertical scrollbar is forced only when there are more items than fit in the list
            // height.
            if (_listBox.Items.Count == 0 || contentHeight < _listBox.Height)
            {
                _listBox.ScrollAlwaysVisible = false;
            }
            else
            {
                _listBox.ScrollAlwaysVisible = true;
            }
        }


        private void ResetScroll()
        {
            // Reset vị trí cuộn về đầu
            if (_panelContainer != null)
            {
                _panelContainer.AutoScrollPosition = new Point(0, 0);
            }
        }


        //Horizontal scroll bar
        private void UpdateHorizontalScrollbar()
        {
            // With no items the extent is reset, so a width left over from an earlier, wider list
            // cannot keep the scrollbar showing.
            if (_listBox.Items.Count == 0)
            {
                _listBox.HorizontalExtent = 0;
                _listBox.HorizontalScrollbar = false;
                return;
            }

            int maxWidth = 0;
            // Duyệt qua tất cả các item để tìm chuỗi dài nhất
            foreach (var item in _listBox.Items)
            {
                string text = _listBox.GetItemText(item);
                Size size = TextRenderer.MeasureText(text, _listBox.Font);
                if (size.Width > maxWidth) maxWidth = size.Width;
            }

            // Padding cộng thêm vào độ rộng
            int padding = 10;
            maxWidth += padding;

            // Chỉ bật nếu độ rộng văn bản thực sự lớn hơn vùng hiển thị
            // Kiểm tra: Nếu chiều rộng item lớn hơn chiều rộng ListBox hiện tại
            if (maxWidth > _listBox.ClientSize.Width)
            {
                _listBox.HorizontalScrollbar = true;
                // Sử dụng HorizontalExtent làm độ rộng cuộn tối đa
                _listBox.HorizontalExtent = maxWidth;
            }
            else
            {
                _listBox.HorizontalExtent = 0;
                _listBox.HorizontalScrollbar = false;
            }
        }


        protected virtual void OnDrawItem(DrawItemEventArgs e)
        {
            // 1. Kiểm tra biên cơ bản của Index
            if (e.Index < 0 || this._listBox.Items == null || e.Index >= this._listBox.Items.Count) return;

            try
            {
                // 2. KIỂM TRA AN TOÀN: Lấy đối tượng thô
                var rawItem = this._listBox.Items[e.Index];
                if (rawItem == null) return;

                // 3. XỬ LÝ MÀU SẮC
                bool isSelected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;

                Color bgColor = isSelected ? SystemColors.Highlight : _listBox.BackColor;
                Color fontColor = isSelected ? SystemColors.HighlightText : _listBox.ForeColor;

                using (SolidBrush bgBrush = new SolidBrush(bgColor))
                {
                    e.Graphics.FillRectangle(bgBrush, e.Bounds);
                }

                // LẤY TEXT AN TOÀN
                string text = _listBox.GetItemText(rawItem);

                // VẼ TEXT
                TextRenderer.DrawText(e.Graphics, text, this.Font, e.Bounds, fontColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);

                // VẼ VIỀN FOCUS (NẾU CẦN)
                if (isSelected)
                {
                    e.DrawFocusRectangle();
                }
            }
            catch (ArgumentOutOfRangeException) { } //TỰ NGĂN CHẶN ERROR_STACK CRASH APP
            catch (Exception) { }
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // --- Bước 1: Hủy Timer (QUAN TRỌNG) ---
                // Ngay lập tức dừng và hủy đăng ký sự kiện tick của Timer.
                if (_searchTimer != null)
                {
                    try
                    {
                        _searchTimer.Stop();
                        _searchTimer.Tick -= SearchTimer_Tick; // Hủy đăng ký sự kiện
                    }
                    catch { }
                    finally
                    {
                        _searchTimer.Dispose();
                        _searchTimer = null;
                    }
                }


                // --- Bước 2: Hủy đăng ký sự kiện của các control con ---
                if (_popupForm != null)
                {
                    _popupForm.Paint -= PopupForm_Paint;
                }

                if (_listBox != null)
                {
                    _listBox.SelectedIndexChanged -= ListBox_SelectedIndexChanged;
                }

                if (_txtSearch != null)
                {
                    _txtSearch.TextChanged -= TxtSearch_TextChanged;
                    _txtSearch.KeyDown -= TxtSearch_KeyDown;
                }


                // --- Bước 3: Hủy các Control con khác (Form Popup là quan trọng nhất) ---
                if (_popupForm != null && !_popupForm.IsDisposed)
                {
                    _popupForm.Dispose();
                    _popupForm = null;
                }
            }
            base.Dispose(disposing);
        }
    }
}

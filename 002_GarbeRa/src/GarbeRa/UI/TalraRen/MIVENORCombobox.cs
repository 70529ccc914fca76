/*
 * A UserControl that puts a flat, owner-drawn drop-down list inside a captioned group box and
 * fills it with OptionsCombobox items, showing each item's Display and using its Value to identify
 * the choice. The constructor loads a fixed set of join icons into an image list. When IsUseImage
 * is set, ComboBox_DrawItem paints the icon at the same position as each item beside its text and
 * highlights the selected row in blue. Each selection change widens the drop-down to fit the
 * longest item and then runs ChangeSelectedItemClick, while only user-committed choices run
 * ChangeSelectedItemCommittedClick.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.TalraRen
{
    /// <summary>
    /// Combobox tự thiết kế
    /// </summary>
    public class MIVENORCombobox : UserControl
    {
        private IContainer components;
        private GroupBox groupBox;
        private ComboBox comboBox;
        /// <summary>
        /// Holds the item icons; ComboBox_DrawItem picks one by item index, not by key.
        /// </summary>
        private ImageList imageList;

        public Action ChangeSelectedItemClick { get; set; }
        public Action ChangeSelectedItemCommittedClick { get; set; }
        public bool IsUseImage { get; set; }

        public string GroupBoxName
        {
            get
            {
                return groupBox.Text;
            }
            set
            {
                groupBox.Text = value;
                // An empty caption moves the combo box down by GetPixel(2, this) from its current
                // location, so each empty assignment adds to the shift.
                if (string.IsNullOrEmpty(value))
                {
                    comboBox.Location = new Point(comboBox.Location.X, comboBox.Location.Y + Utils.FunctionUtils.GetPixel(2, this));
                }
            }
        }

        /// <summary>
        /// Both the getter and the setter pass the height through FunctionUtils.GetPixel with this
        /// control.
        /// </summary>
        public int ItemHeightComboBox
        {
            get
            {
                return Utils.FunctionUtils.GetPixel(comboBox.ItemHeight, this);
            }
            set
            {
                comboBox.ItemHeight = Utils.FunctionUtils.GetPixel(value, this);
            }
        }

        public string SelectedItemValue
        {
            get
            {
                // Needs a selected OptionsCombobox: with no selection, reading Value throws, and
                // any other item type makes the cast throw.
                return ((OptionsCombobox)comboBox.SelectedItem).Value.ToString();
            }
            set
            {
                // Compares each item's Value as a string and selects the first match; if nothing
                // matches, the current selection stays.
                foreach (var item in comboBox.Items)
                {
                    if (item is OptionsCombobox o)
                    {
                        if (o.Value?.ToString() == value)
                        {
                            comboBox.SelectedItem = item;
                            break;
                        }
                    }
                }
            }
        }

        public List<OptionsCombobox> DataSource
        {
            set
            {
                // Write-only; binding makes the combo box show each item's Display and report its
                // Value.
                comboBox.DataSource = value;
                comboBox.DisplayMember = "Display";
                comboBox.ValueMember = "Value";
            }
        }

        /// <summary>
        /// gán tham số cho biến fontSize (float)
        /// </summary>
        public float FontSizeGroupBox { get; set; }=9;
        public float FontSizeComboBox { get; set; }=9;
        public int SelectedIndex
        {
            get
            {
                // Control.Invoke runs the read on the thread that owns the combo box and waits for
                // it, so this getter and the setter are only usable once a window handle exists.
                return (int)comboBox.Invoke(new Func<int>(() =>
                {
                    return comboBox.SelectedIndex;
                }));
            }
            set
            {
                comboBox.Invoke(() =>
                {
                    comboBox.SelectedIndex = value;
                });
            }
        }

        /// <summary>
        /// Trả về số phần tử lựa chọn trong combobox
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a",
                typeof(System.Drawing.Design.UITypeEditor)),
        Localizable(true),
        MergableProperty(false)]
        public ComboBox.ObjectCollection ItemsComboBox
        {
            get
            {
                return comboBox.Items;
            }
        }
        public MIVENORCombobox()
        {
            InitializeComponent();
            // Thêm hình ảnh vào ImageList
            imageList.Images.Add("rightJoin", Properties.Resources.icon_RightJoin);
            // The drawing code takes the image at the item's index, so with IsUseImage the n-th
            // item gets the n-th image added here: item 0 the right-join icon, item 6 the
            // inner-join icon again under its fuzzyJoin key.
            imageList.Images.Add("innerJoin", Properties.Resources.icon_InnerJoin);
            imageList.Images.Add("innerJoin2", Properties.Resources.icon_InnerJoin2);
            imageList.Images.Add("outjoin", Properties.Resources.icon_OutJoin);
            imageList.Images.Add("fulljoin", Properties.Resources.icon_FullJoin);
            imageList.Images.Add("leftJoin", Properties.Resources.icon_LeftJoin);
            imageList.Images.Add("fuzzyJoin", Properties.Resources.icon_InnerJoin);

            comboBox.EnabledChanged += MIVENORCombobox_EnabledChanged;
        }

        private void MIVENORCombobox_EnabledChanged(object? sender, EventArgs e)
        {
            // Reads this control's Enabled, not the combo box's; the colour set here is the one
            // ComboBox_DrawItem uses for text in unselected rows.
            if (!Enabled)
            {
                comboBox.ForeColor = Color.DarkGray;
            }
            else
            {
                comboBox.ForeColor = Color.Black;
            }
        }

        protected override void SetVisibleCore(bool value)
        {
            // GetPixel's CreateGraphics makes the handle before the parent has one. Mono moves it
            // under the parent only if it is visible when the parent is shown, so a box hidden
            // then gets its handle made again under the parent when it is first shown.
            if (value && !Created && IsHandleCreated && Parent != null && Parent.Created)
            {
                RecreateHandle();
            }
            base.SetVisibleCore(value);
        }

        private void MIVENORCombobox_Load(object sender, EventArgs e)
        {
            // FontSizeGroupBox is applied only here, so setting it after load does not change the
            // caption font.
            groupBox.Font = new System.Drawing.Font(groupBox.Font.FontFamily, FontSizeGroupBox, FontStyle.Regular);
            // Returns early on an empty list or no selection; otherwise it writes back the index
            // it read through the marshalled getter.
            if (comboBox.Items.Count == 0)
            {
                return;
            }
            if (SelectedIndex == -1)
            {
                return;
            }
            comboBox.SelectedIndex = SelectedIndex;
        }

        /// <summary>
        /// Vẽ màu nền cho combobox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBox_DrawItem(object? sender, DrawItemEventArgs e)
        {
            // The index is negative when there is no item to draw, so nothing is painted.
            if (e.Index < 0)
            {
                return;
            }
            var comboBox = sender as System.Windows.Forms.ComboBox;

            // Despite its name, backcolor is the text colour: the system foreground for a
            // highlighted row and the combo box's ForeColor otherwise.
            Color backcolor = e.ForeColor;
            // Only rows in the open list get the blue highlight; the closed box's edit area,
            // flagged ComboBoxEdit, gets the normal background even when it shows the selection.
            if (e.State.HasFlag(DrawItemState.Selected) && !e.State.HasFlag(DrawItemState.ComboBoxEdit))
            {
                using (SolidBrush backgroudBrush = new SolidBrush(System.Drawing.Color.FromArgb(68, 114, 196)))
                {
                    Rectangle futureRectangle = e.Bounds;
                    // With icons, the highlight starts Height + 2 pixels to the right so the icon
                    // square is left out; Inflate(1, 1) grows the rectangle by a pixel on each
                    // side to cover the row edges.
                    if(IsUseImage)
                    futureRectangle.X += (e.Bounds.Height + 2);
                    futureRectangle.Inflate(1, 1);
                    e.Graphics.FillRectangle(backgroudBrush, futureRectangle);
                }
            }
            else
            {
                using (SolidBrush backgroudBrush = new SolidBrush(comboBox.BackColor))
                {
                    Rectangle futureRectangle = e.Bounds;
                    futureRectangle.Inflate(1, 1);
                    e.Graphics.FillRectangle(backgroudBrush, futureRectangle);
                }
                backcolor = comboBox.ForeColor;
            }

            if (IsUseImage)
            {
                SizeF textSize = e.Graphics.MeasureString(comboBox.GetItemText(comboBox.Items[e.Index]), e.Font);
                e.Graphics.SmoothingMode = SmoothingMode.HighQuality;

                var pictureBoxLocation = e.Bounds;
                // The icon is a square with sides of Height + 1 pixels, drawn one pixel up and
                // left of the row; the PictureBox only carries the image and is never added to a
                // form.
                pictureBoxLocation.Location = new Point(pictureBoxLocation.X - 1, pictureBoxLocation.Y - 1);
                using Image itemImage = imageList.Images[e.Index];
                using PictureBox pictureBox = new PictureBox
                {
                    Name = "pictureBox",
                    Size = new Size(1, 1),
                    Image = itemImage,
                    SizeMode = PictureBoxSizeMode.StretchImage
                };
                e.Graphics.DrawImage(pictureBox.Image, new Rectangle(pictureBoxLocation.Location, new Size(e.Bounds.Height + 1, e.Bounds.Height + 1)));

                // Text starts just past the icon and is centred vertically: for a row 18 high and
                // text 15 high, Height / 2 is the integer 9, 9 - 7.5 = 1.5, truncated to a 1-pixel
                // offset.
                TextRenderer.DrawText(e.Graphics, comboBox.GetItemText(comboBox.Items[e.Index]), e.Font,
                new Point(e.Bounds.X + (e.Bounds.Height + 2), e.Bounds.Y + (int)(e.Bounds.Height / 2 - textSize.Height / 2)), backcolor);
            }
            else
            {
                // Without icons the text is drawn from the row's top-left corner with no centring.
                TextRenderer.DrawText(e.Graphics, comboBox.GetItemText(comboBox.Items[e.Index]), e.Font,
                    new Point(e.Bounds.X, e.Bounds.Y), backcolor);
            }
        }

        /// <summary>
        /// Tính toán lại độ dài cho ô combobox
        /// </summary>
        /// <param name="myCombo"></param>
        /// <returns></returns>
        private int DropDownWidth(ComboBox myCombo)
        {
            // Starts from the box's own width, so the drop-down is never narrower than the box:
            // with a 657-pixel box, a longest Display of 700 gives 720 after the 20 pixels of
            // padding, and items all under 637 leave 657.
            int maxWidth = comboBox.Width;
            foreach (var objs in myCombo.Items)
            {
                // OptionsCombobox items are measured by their Display, other items by ToString,
                // and null counts as an empty string.
                var item = objs.ToString() ?? "";
                if (objs is OptionsCombobox o)
                {
                    item = o?.Display?.ToString() ?? "";
                }
                int itemWidth = TextRenderer.MeasureText(item, myCombo.Font).Width + 20; // Add some padding
                if (itemWidth > maxWidth)
                {
                    maxWidth = itemWidth;
                }
            }
            return maxWidth;
        }

        private void ComboBox_SelectedIndexChanged(object? sender, EventArgs e)
        {
            // Recomputed on every selection change, including changes made in code or by binding,
            // before the caller's callback runs.
            comboBox.DropDownWidth = DropDownWidth(comboBox);
            this.ChangeSelectedItemClick?.Invoke();
        }

        private void comboBox_SelectionChangeCommitted(object? sender, EventArgs e)
        {
            // The combo box raises SelectionChangeCommitted only for user choices, so setting
            // SelectedIndex or SelectedItemValue in code does not reach this callback.
            this.ChangeSelectedItemCommittedClick?.Invoke();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds an owner-drawn DropDownList combo box with an item height of 18 inside a group
        /// box that fills the control, sets 32-bit icons of 32 by 32 pixels, and hooks DrawItem,
        /// both selection events and Load.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            groupBox = new GroupBox();
            comboBox = new ComboBox();
            imageList = new ImageList(components);
            groupBox.SuspendLayout();
            SuspendLayout();
            // 
            // groupBox
            // 
            groupBox.Controls.Add(comboBox);
            groupBox.Dock = DockStyle.Fill;
            groupBox.Font = new Font("Segoe UI", 7.5F, FontStyle.Regular, GraphicsUnit.Point);
            groupBox.Location = new Point(0, 0);
            groupBox.Name = "groupBox";
            groupBox.Padding = new Padding(2, 0, 2, 0);
            groupBox.Size = new Size(661, 50);
            groupBox.TabIndex = 0;
            groupBox.TabStop = false;
            groupBox.Text = "groupBox1";
            // 
            // comboBox
            // 
            comboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            comboBox.BackColor = SystemColors.Window;
            comboBox.Cursor = Cursors.Hand;
            comboBox.DrawMode = DrawMode.OwnerDrawVariable;
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox.DropDownWidth = 120;
            comboBox.FlatStyle = FlatStyle.Flat;
            comboBox.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point);
            comboBox.ForeColor = SystemColors.WindowText;
            comboBox.ItemHeight = 18;
            comboBox.Location = new Point(2, 14);
            comboBox.Name = "comboBox";
            comboBox.Size = new Size(657, 24);
            comboBox.TabIndex = 0;
            comboBox.DrawItem += ComboBox_DrawItem;
            comboBox.SelectedIndexChanged += ComboBox_SelectedIndexChanged;
            comboBox.SelectionChangeCommitted += comboBox_SelectionChangeCommitted;
            // 
            // imageList
            // 
            imageList.ColorDepth = ColorDepth.Depth32Bit;
            imageList.ImageSize = new Size(32, 32);
            imageList.TransparentColor = SystemColors.MenuHighlight;
            // 
            // MIVENORCombobox
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(groupBox);
            Name = "MIVENORCombobox";
            Size = new Size(661, 50);
            Load += MIVENORCombobox_Load;
            groupBox.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}

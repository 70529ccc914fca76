/*
 * A drop-down lookalike made of a group box that holds a label and a picture button, plus a list
 * box outside the group box that serves as the open list. Clicking the label or the picture
 * toggles the list. Opening shows the list, grows the control to GetPixel(300, this) and creates a
 * ClickOutsideDetector that is given SetTextLabel. Closing goes through SetTextLabel, which hides
 * the list, shrinks the control back to the group box height, writes the selected Display into the
 * label trimmed to fit and disposes the detector. Selection changes run ChangeSelectedItemClick
 * unless they are made through SelectedIndex, and each click in the list runs
 * ChangeSelectedItemCommittedClick.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.TalraRen
{
    /// <summary>
    /// Combobox tự thiết kế
    /// </summary>
    public class MIVENORCustomComboBox : UserControl
    {
        private ClickOutsideDetector _clickDetector;
        /// <summary>
        /// True only while the SelectedIndex setter runs, so changes made in code do not reach
        /// ChangeSelectedItemClick.
        /// </summary>
        private bool _suppressEvents;
        private IContainer components;
        private GroupBox groupBox;
        private ListBox listBox;
        private CustomControl.MIVENORLabel mivenorLabel;
        private PictureBox pictureBox;

        public Action ChangeSelectedItemClick { get; set; }
        public Action ChangeSelectedItemCommittedClick { get; set; }
        public MIVENORCustomComboBox()
        {
            InitializeComponent();
            this.Width = groupBox.Width;
            this.Load += MIVENORCustomComboBox_Load;
            pictureBox.Click += MIVENORPictureBox_Click;
            listBox.SelectedIndexChanged += ListBox_SelectedIndexChanged;
            listBox.Click += ListBox_SelectionChangeCommitted;
        }


        public string GroupBoxName
        {
            get
            {
                return groupBox.Text;
            }
            set
            {
                groupBox.Text = value;
            }
        }
        public List<OptionsCombobox> DataSource
        {
            set
            {
                listBox.DataSource = value;
                listBox.DisplayMember = "Display";
                listBox.ValueMember = "Value";
            }
        }
        public int SelectedIndex
        {
            get
            {
                // The getter always marshals through Invoke, so it needs a created handle, unlike
                // the setter.
                return (int)listBox.Invoke(new Func<int>(() =>
                {
                    return listBox.SelectedIndex;
                }));
            }
            set
            {
                _suppressEvents = true;
                try
                {
                    // Before the list has a handle the index is set directly; in both branches the
                    // label is refreshed and the list closed.
                    if (listBox.IsHandleCreated)
                    {
                        listBox.Invoke(() =>
                        {
                            listBox.SelectedIndex = value;
                            SetTextLabel();
                        });
                    }
                    else
                    {
                        listBox.SelectedIndex = value;
                        SetTextLabel();
                    }   
                }
                finally
                {
                    _suppressEvents = false;
                }
            }
        }
        private void MIVENORCustomComboBox_Load(object sender, EventArgs e)
        {
            if (listBox.Items.Count == 0)
            {
                return;
            }
            // With an empty list or no selection, the label keeps its resource text.
            if (SelectedIndex < 0)
            {
                return;
            }
            SetTextLabel();
        }

        private void MIVENORLabel_Click(object sender, EventArgs e)
        {
            ToggleListBoxVisibility();
        }
        private void MIVENORPictureBox_Click(object sender, EventArgs e)
        {
            ToggleListBoxVisibility();
        }

        private void ToggleListBoxVisibility()
        {   
            // Any earlier detector is disposed first, so at most one exists; SetTextLabel disposes
            // it again on close.
            _clickDetector?.Dispose();

            if (!listBox.Visible)
            {
                listBox.Visible = true;
                    // The control grows so the list fits below the group box; SetTextLabel later
                    // restores the group box height.
                    Height = Utils.FunctionUtils.GetPixel(300, this);
                _clickDetector = new ClickOutsideDetector(SetTextLabel, this, listBox);
            }
            else
            {
                SetTextLabel();
            }
        }

        private void MIVENORListBox_Click(object? sender, EventArgs e)
        {
            SetTextLabel();
        }

        private void SetTextLabel()
        {
            listBox.Visible = false;
            Height = groupBox.Height;
            if (listBox.SelectedItem is OptionsCombobox item)
            {
                string displayText = item.Display.ToString();
                // The text may use the group box width minus the picture button and GetPixel(2,
                // groupBox); AutoEllipsis is turned off because TrimTextToFit does the shortening.
                int maxWidth = groupBox.Width - pictureBox.Width - Utils.FunctionUtils.GetPixel(2, groupBox); // Subtract some padding if needed
                mivenorLabel.Text = TrimTextToFit(displayText, mivenorLabel.Font, maxWidth);
                mivenorLabel.AutoEllipsis = false;
                mivenorLabel.Height = mivenorLabel.Font.Height + Utils.FunctionUtils.GetPixel(4, groupBox);
            }
            _clickDetector?.Dispose();

        }

        private bool IsTextTooLong(string text, Font font, int maxWidth)
        {
            // Measures with Graphics.MeasureString, while the trimming loop measures with
            // TextRenderer, so the two can differ slightly for the same text.
            using (Graphics graphics = CreateGraphics())
            {
                SizeF textSize = graphics.MeasureString(text, font);
                return textSize.Width > maxWidth;
            }
        }

        private string TrimTextToFit(string text, Font font, int maxWidth)
        {
            if (!IsTextTooLong(text, font, maxWidth))
            {
                return text; // No trimming needed
            }

            string triple_dot = "";
            int good_dot = TextRenderer.MeasureText(triple_dot, font).Width;
            // The suffix width is held back from maxWidth. The loop then drops one character at a
            // time from the end and returns the longest prefix that fits, so a 10-character text
            // tries lengths 9, 8 and so on down to 1.
            int good_wid = maxWidth - good_dot;

            // Sử dụng chỉ số cuối cùng
            for (int ends = text.Length - 1; ends > 0; ends--)
            {
                string goodtext = text.Substring(0, ends);
                if (TextRenderer.MeasureText(goodtext, font).Width <= good_wid)
                {
                    return goodtext + triple_dot;
                }
            }
            // Reached when even one character is too wide, or when a one-character text is too
            // long, since then the loop never runs.
            return triple_dot; // Nếu không còn ký tự nào đậm lại, trả về dấu ba chấm
        }
        private void ListBox_SelectedIndexChanged(object? sender, EventArgs e)
        {    
            if (_suppressEvents) return;

            this.ChangeSelectedItemClick?.Invoke();
        }

        private void ListBox_SelectionChangeCommitted(object? sender, EventArgs e)
        {
            // Wired to the list's Click, so it runs for each click in the list, including a click
            // on the item already selected.
            this.ChangeSelectedItemCommittedClick?.Invoke();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                _clickDetector?.Dispose();
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sizes, positions and texts come from the resource file through ApplyResources; the list
        /// box is a direct child of this control, not of the group box.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MIVENORCustomComboBox));
            groupBox = new GroupBox();
            pictureBox = new PictureBox();
            mivenorLabel = new CustomControl.MIVENORLabel();
            listBox = new ListBox();
            groupBox.SuspendLayout();
            ((ISupportInitialize)pictureBox).BeginInit();
            SuspendLayout();
            // 
            // groupBox
            // 
            groupBox.Controls.Add(pictureBox);
            groupBox.Controls.Add(mivenorLabel);
            resources.ApplyResources(groupBox, "groupBox");
            groupBox.Name = "groupBox";
            groupBox.TabStop = false;
            // 
            // pictureBox
            // 
            resources.ApplyResources(pictureBox, "pictureBox");
            pictureBox.BackColor = SystemColors.ButtonFace;
            pictureBox.Cursor = Cursors.Hand;
            pictureBox.Name = "pictureBox";
            pictureBox.TabStop = false;
            // 
            // mivenorLabel
            // 
            mivenorLabel.AutoEllipsis = true;
            mivenorLabel.BackColor = Color.Transparent;
            mivenorLabel.ColorBoder = Color.Empty;
            mivenorLabel.Cursor = Cursors.Hand;
            resources.ApplyResources(mivenorLabel, "mivenorLabel");
            mivenorLabel.Name = "mivenorLabel";
            mivenorLabel.Click += MIVENORLabel_Click;
            // 
            // listBox
            // 
            resources.ApplyResources(listBox, "listBox");
            listBox.FormattingEnabled = true;
            listBox.Name = "listBox";
            // 
            // MIVENORCustomComboBox
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(listBox);
            Controls.Add(groupBox);
            Name = "MIVENORCustomComboBox";
            groupBox.ResumeLayout(false);
            ((ISupportInitialize)pictureBox).EndInit();
            ResumeLayout(false);
        }
    }
}

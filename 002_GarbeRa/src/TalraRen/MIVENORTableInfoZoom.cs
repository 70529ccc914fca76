/*
 * Shows one table's column list as a grid under a title bar that holds a numbered, ellipsized
 * table name and a close image. The host fills Columnlist and sets TablePath, then Index, before
 * the control loads. Load binds the grid to Columnlist and rewrites the title from Index and
 * TablePath. The number before the first dot of the title text is the only place Index is stored.
 * Selected grid rows map back to Columnlist entries by position, and the close image reports
 * TablePath through CloseTableEvent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GarbeRa.Services.Models;
using GarbeRa.UI.TalraRen.CustomControl;
using GarbeRa.UI.Utils;

namespace TalraRen
{
    public class MIVENORTableInfoZoom : UserControl
    {
        private System.ComponentModel.IContainer components;
        private Panel panel1;
        private MIVENORTableInfo mivenorTableInfo;
        private PictureBox PbClose;
        private Label lblTableName;
        private ToolTip toolTip;

        public List<TableColumnInfo> Columnlist = new List<TableColumnInfo>();
        public delegate void CloseTable(List<int> listindex, string tableName);
        public CloseTable CloseTableEvent { get; set; }
        public string TablePath { get; set; }
        /// <summary>
        /// Index is read back by parsing the title text up to its first dot, so the setter must run
        /// before anything reads it; Index 3 with TablePath C:\data\orders.csv gives "3.orders",
        /// which reads back as 3.
        /// </summary>
        public int Index
        {
            get
            {
                return int.Parse(lblTableName.Text.Split(".").ToList()[0]);
            }
            set
            {
                string ss = value.ToString() + "." + Path.GetFileNameWithoutExtension(Path.GetFileName(TablePath));
                lblTableName.Text = FunctionUtils.ConvertTextToThreeDot(ss, lblTableName, FunctionUtils.EllipsisFormat.End, 10);
            }
        }
        /// <summary>
        /// The assigned value is ignored: setting any value switches the column to Fill with weight
        /// 150, against 100 for each of the other two columns, so it takes 3/7 of the fill width.
        /// The getter returns the current rendered width.
        /// </summary>
        public int ColumnFirstWidth
        {
            get
            {
                return mivenorTableInfo.Columns[0].Width;
            }
            set
            {
                mivenorTableInfo.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                mivenorTableInfo.Columns[0].FillWeight = 150;
            }
        }
        public int ColumnSecondWidth
        {
            get
            {
                return mivenorTableInfo.Columns[1].Width;
            }
            set
            {
                mivenorTableInfo.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                mivenorTableInfo.Columns[1].FillWeight = 100;
            }
        }
        public int ColumnFormatWidth
        {
            get
            {
                return mivenorTableInfo.Columns[2].Width;
            }
            set
            {
                mivenorTableInfo.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                mivenorTableInfo.Columns[2].FillWeight = 100;
            }
        }
        public MIVENORTableInfoZoom()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Selected indexes are row positions, which match Columnlist positions because the grid is
        /// bound directly to that list; the result follows the order of SelectedIndex.
        /// </summary>
        public List<TableColumnInfo> GetSelectedColumn()
        {
            List<TableColumnInfo> columns = new List<TableColumnInfo>();
            for (int i = 0; i < mivenorTableInfo.SelectedIndex.Count; i++)
            {
                columns.Add(Columnlist[mivenorTableInfo.SelectedIndex[i]]);
            }
            return columns;
        }
        private void MIVENORTableInfoZoom_Load(object sender, EventArgs e)
        {
            mivenorTableInfo.DataSource = Columnlist;
            UIExtension.SetDoubleBuffer(mivenorTableInfo, true);
            // Reads Index from the title text set earlier, then replaces the title with that
            // number and the full path.
            HandleTableNameToThreeDot();
            panel1.BackColor = Color.FromArgb(76, 92, 129);
        }
        private void HandleTableNameToThreeDot()
        {
            string ss = Index.ToString() + ". " + TablePath;
            lblTableName.Text = FunctionUtils.ConvertTextToThreeDot(ss, lblTableName, FunctionUtils.EllipsisFormat.End, 10);
        }
        private void PbClose_Click(object sender, EventArgs e)
        {
            // The handler always receives an empty index list, and CloseTableEvent must be
            // assigned before the close image is clicked.
            List<int> indexlist = new List<int>();
            CloseTableEvent(indexlist, TablePath);
        }

        private void LblTableName_MouseHover(object sender, EventArgs e)
        {
            // The tooltip shows the number and file name without the truncation applied to the
            // label.
            toolTip.Show(Index.ToString() + "." + Path.GetFileNameWithoutExtension(Path.GetFileName(TablePath)), lblTableName);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MIVENORTableInfoZoom));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            panel1 = new Panel();
            PbClose = new PictureBox();
            lblTableName = new Label();
            mivenorTableInfo = new MIVENORTableInfo();
            toolTip = new ToolTip(components);
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)PbClose).BeginInit();
            ((System.ComponentModel.ISupportInitialize)mivenorTableInfo).BeginInit();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.BackColor = Color.Transparent;
            panel1.BorderStyle = BorderStyle.FixedSingle;
            panel1.Controls.Add(PbClose);
            panel1.Controls.Add(lblTableName);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(301, 25);
            panel1.TabIndex = 1;
            // 
            // PbClose
            // 
            PbClose.BackColor = Color.Transparent;
            PbClose.Cursor = Cursors.Hand;
            PbClose.Dock = DockStyle.Right;
            PbClose.Image = (Image)resources.GetObject("PbClose.Image");
            PbClose.ImeMode = ImeMode.NoControl;
            PbClose.Location = new Point(283, 0);
            PbClose.Name = "PbClose";
            PbClose.Size = new Size(16, 23);
            PbClose.SizeMode = PictureBoxSizeMode.Zoom;
            PbClose.TabIndex = 33;
            PbClose.TabStop = false;
            PbClose.Click += new EventHandler(PbClose_Click);
            // 
            // lblTableName
            // 
            lblTableName.BackColor = Color.Transparent;
            lblTableName.ForeColor = Color.White;
            lblTableName.Location = new Point(0, 0);
            lblTableName.Name = "lblTableName";
            lblTableName.Size = new Size(257, 25);
            lblTableName.TabIndex = 2;
            lblTableName.Tag = "asdasdasdasasdasd";
            lblTableName.Text = "label1";
            lblTableName.TextAlign = ContentAlignment.MiddleLeft;
            lblTableName.MouseHover += new EventHandler(LblTableName_MouseHover);
            // 
            // mivenorTableInfo
            // 
            mivenorTableInfo.AllowUserToAddRows = false;
            mivenorTableInfo.AllowUserToDeleteRows = false;
            mivenorTableInfo.AllowUserToResizeRows = false;
            mivenorTableInfo.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            mivenorTableInfo.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            mivenorTableInfo.BackgroundColor = Color.White;
            mivenorTableInfo.CheckboxVisible = false;
            mivenorTableInfo.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = Color.FromArgb(76, 92, 129);
            dataGridViewCellStyle1.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point);
            dataGridViewCellStyle1.ForeColor = Color.White;
            dataGridViewCellStyle1.SelectionBackColor = Color.FromArgb(76, 92, 129);
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            mivenorTableInfo.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            mivenorTableInfo.ColumnHeadersHeight = 25;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point);
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = Color.FromArgb(232, 234, 239);
            dataGridViewCellStyle2.SelectionForeColor = Color.Black;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            mivenorTableInfo.DefaultCellStyle = dataGridViewCellStyle2;
            mivenorTableInfo.Dock = DockStyle.Top;
            mivenorTableInfo.EnableHeadersVisualStyles = false;
            mivenorTableInfo.Functions = false;
            mivenorTableInfo.HasCheckbox = false;
            mivenorTableInfo.Location = new Point(0, 25);
            mivenorTableInfo.Name = "mivenorTableInfo";
            mivenorTableInfo.ReadOnly = true;
            mivenorTableInfo.RowHeadersVisible = false;
            mivenorTableInfo.RowTemplate.Height = 25;
            mivenorTableInfo.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            mivenorTableInfo.Size = new Size(301, 264);
            mivenorTableInfo.TabIndex = 2;
            // 
            // MIVENORTableInfoZoom
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(mivenorTableInfo);
            Controls.Add(panel1);
            Name = "MIVENORTableInfoZoom";
            Size = new Size(301, 290);
            Load += new EventHandler(MIVENORTableInfoZoom_Load);
            panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)PbClose).EndInit();
            ((System.ComponentModel.ISupportInitialize)mivenorTableInfo).EndInit();
            ResumeLayout(false);
        }
    }
}

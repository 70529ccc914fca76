using GarbeRa.Services.Models.API;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GarbeRa.UI.TalraRen.CustomControl;

namespace GarbeRa.UI.TalraRen
{
    partial class MIVENORTableTemplateImport
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            mivenorTableTemplateImportInfo = new MIVENORTableInfo();
            panel2 = new Panel();
            ((System.ComponentModel.ISupportInitialize)mivenorTableTemplateImportInfo).BeginInit();
            panel2.SuspendLayout();
            SuspendLayout();

            //
            // mivenorTableTemplateImportInfo
            //
            this.mivenorTableTemplateImportInfo.AllowUserToResizeRows = false;
            this.mivenorTableTemplateImportInfo.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.mivenorTableTemplateImportInfo.BackgroundColor = Color.White;
            this.mivenorTableTemplateImportInfo.CheckboxVisible = false;
            this.mivenorTableTemplateImportInfo.HasTemplate = true;
            this.mivenorTableTemplateImportInfo.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = Color.FromArgb(76, 92, 129);
            dataGridViewCellStyle4.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point);
            dataGridViewCellStyle4.ForeColor = Color.White;
            dataGridViewCellStyle4.SelectionBackColor = Color.FromArgb(76, 92, 129);
            dataGridViewCellStyle4.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
            this.mivenorTableTemplateImportInfo.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.mivenorTableTemplateImportInfo.ColumnHeadersHeight = 25;
            this.mivenorTableTemplateImportInfo.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = SystemColors.Window;
            dataGridViewCellStyle5.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point);
            dataGridViewCellStyle5.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle5.SelectionBackColor = Color.FromArgb(232, 234, 239);
            dataGridViewCellStyle5.SelectionForeColor = Color.Black;
            dataGridViewCellStyle5.WrapMode = DataGridViewTriState.False;
            this.mivenorTableTemplateImportInfo.DefaultCellStyle = dataGridViewCellStyle5;
            this.mivenorTableTemplateImportInfo.Dock = DockStyle.Fill;
            this.mivenorTableTemplateImportInfo.EnableHeadersVisualStyles = false;
            this.mivenorTableTemplateImportInfo.Functions = false;
            this.mivenorTableTemplateImportInfo.HasCheckbox = false;
            this.mivenorTableTemplateImportInfo.HasSort = false;
            this.mivenorTableTemplateImportInfo.IsSortFormUsed = false;
            this.mivenorTableTemplateImportInfo.IsUseAgeForm = false;
            this.mivenorTableTemplateImportInfo.Location = new Point(0, 0);
            this.mivenorTableTemplateImportInfo.Name = "mivenorTableTemplateImportInfo";
            this.mivenorTableTemplateImportInfo.ReadOnly = true;
            this.mivenorTableTemplateImportInfo.RowHeadersVisible = false;
            this.mivenorTableTemplateImportInfo.RowTemplate.Height = 25;
            this.mivenorTableTemplateImportInfo.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.mivenorTableTemplateImportInfo.Size = new Size(487, 245);
            this.mivenorTableTemplateImportInfo.TabIndex = 3;
            this.mivenorTableTemplateImportInfo.CellContentClick += mivenorTableTemplateImportInfo_CellContentClick;
            this.mivenorTableTemplateImportInfo.KeyDown += mivenorTableTemplateImportInfo_KeyDown;
            
            //
            // panel2
            //
            panel2.Controls.Add(mivenorTableTemplateImportInfo);
            panel2.Dock = DockStyle.Fill;
            panel2.Location = new Point(0, 0);
            panel2.Name = "panel2";
            panel2.Size = new Size(487, 245);
            panel2.TabIndex = 4;

            //
            // MIVENORTableTemplateImport
            //
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(panel2);
            Name = "MIVENORTableTemplateImport";
            Size = new Size(487, 245);
            Load += MIVENORTableJoin_Load;
            ((System.ComponentModel.ISupportInitialize)mivenorTableTemplateImportInfo).EndInit();
            panel2.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
        private MIVENORTableInfo mivenorTableTemplateImportInfo;
        private Panel panel2;
    }
}

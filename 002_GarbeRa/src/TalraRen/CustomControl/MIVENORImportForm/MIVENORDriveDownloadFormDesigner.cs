/*
 * Lays out the download screen: a body panel whose grid fills the area, and a 52-pixel footer
 * docked at the bottom. The footer holds the overall progress bar, the count label, and Back, Next
 * and Cancel buttons anchored bottom-right. Cancel overlaps Next's place, which works because the
 * constructor hides Next while downloads run. The Load event that starts downloading is wired
 * here.
 */
namespace TalraRen.CustomControl.MIVENORImportForm
{
    partial class MIVENORDriveDownloadForm
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            // Frees the designer component container only on explicit disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            pnlForm = new System.Windows.Forms.Panel();
            pnlBody = new System.Windows.Forms.Panel();
            dgvView = new System.Windows.Forms.DataGridView();
            pnlFooter = new System.Windows.Forms.Panel();
            btnBack = new System.Windows.Forms.Button();
            lblTotal = new System.Windows.Forms.Label();
            progressTotal = new System.Windows.Forms.ProgressBar();
            btnNext = new System.Windows.Forms.Button();
            btnCancelDownload = new System.Windows.Forms.Button();
            pnlForm.SuspendLayout();
            pnlBody.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvView).BeginInit();
            pnlFooter.SuspendLayout();
            SuspendLayout();
            // 
            // pnlForm
            // 
            pnlForm.Controls.Add(pnlBody);
            pnlForm.Controls.Add(pnlFooter);
            pnlForm.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlForm.Location = new System.Drawing.Point(0, 0);
            pnlForm.Name = "pnlForm";
            pnlForm.Size = new System.Drawing.Size(871, 425);
            pnlForm.TabIndex = 0;
            // 
            // pnlBody
            // 
            pnlBody.Controls.Add(dgvView);
            pnlBody.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlBody.Location = new System.Drawing.Point(0, 0);
            pnlBody.Name = "pnlBody";
            pnlBody.Size = new System.Drawing.Size(871, 373);
            pnlBody.TabIndex = 1;
            // 
            // dgvView
            // 
            dgvView.AllowUserToOrderColumns = true;
            dgvView.BackgroundColor = System.Drawing.Color.White;
            dgvView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvView.Dock = System.Windows.Forms.DockStyle.Fill;
            dgvView.Location = new System.Drawing.Point(0, 0);
            dgvView.Name = "dgvView";
            dgvView.RowTemplate.Height = 25;
            dgvView.Size = new System.Drawing.Size(871, 373);
            dgvView.TabIndex = 1;
            // 
            // pnlFooter
            // 
            pnlFooter.Controls.Add(btnBack);
            pnlFooter.Controls.Add(lblTotal);
            pnlFooter.Controls.Add(progressTotal);
            pnlFooter.Controls.Add(btnNext);
            pnlFooter.Controls.Add(btnCancelDownload);
            pnlFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            pnlFooter.Location = new System.Drawing.Point(0, 373);
            pnlFooter.Name = "pnlFooter";
            pnlFooter.Size = new System.Drawing.Size(871, 52);
            pnlFooter.TabIndex = 0;
            // 
            // btnBack
            // 
            btnBack.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btnBack.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
            btnBack.Cursor = System.Windows.Forms.Cursors.Hand;
            btnBack.ForeColor = System.Drawing.Color.White;
            btnBack.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            btnBack.Location = new System.Drawing.Point(629, 9);
            btnBack.Name = "btnBack";
            btnBack.Size = new System.Drawing.Size(98, 35);
            btnBack.TabIndex = 29;
            btnBack.Text = GarbeRa.UI.Properties.Languages.Common_Btnback;
            btnBack.UseVisualStyleBackColor = false;
            btnBack.Click += btnBack_Click;
            // 
            // lblTotal
            // 
            lblTotal.AutoSize = true;
            lblTotal.Location = new System.Drawing.Point(218, 24);
            lblTotal.Name = "lblTotal";
            lblTotal.Size = new System.Drawing.Size(38, 15);
            lblTotal.TabIndex = 27;
            lblTotal.Text = string.Empty;
            // 
            // progressTotal
            // 
            progressTotal.Location = new System.Drawing.Point(42, 18);
            progressTotal.Name = "progressTotal";
            progressTotal.Size = new System.Drawing.Size(170, 25);
            progressTotal.TabIndex = 26;
            // 
            // btnNext
            // 
            btnNext.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btnNext.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
            btnNext.Cursor = System.Windows.Forms.Cursors.Hand;
            btnNext.ForeColor = System.Drawing.Color.White;
            btnNext.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            btnNext.Location = new System.Drawing.Point(740, 9);
            btnNext.Name = "btnNext";
            btnNext.Size = new System.Drawing.Size(100, 35);
            btnNext.TabIndex = 24;
            btnNext.Text = GarbeRa.UI.Properties.Languages.Common_BtnNext;
            btnNext.UseVisualStyleBackColor = false;
            btnNext.Click += btnNext_Click;
            // 
            // btnCancelDownload
            // 
            btnCancelDownload.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btnCancelDownload.AutoSize = true;
            btnCancelDownload.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
            btnCancelDownload.Cursor = System.Windows.Forms.Cursors.Hand;
            btnCancelDownload.ForeColor = System.Drawing.Color.White;
            btnCancelDownload.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            btnCancelDownload.Location = new System.Drawing.Point(712, 8);
            btnCancelDownload.Name = "btnCancelDownload";
            btnCancelDownload.Size = new System.Drawing.Size(128, 35);
            btnCancelDownload.TabIndex = 28;
            btnCancelDownload.Text = GarbeRa.UI.Properties.Languages.Common_CancelDownload;
            btnCancelDownload.UseVisualStyleBackColor = false;
            btnCancelDownload.Click += btnCancelDownload_Click;
            // 
            // MIVENORDriveDownloadForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(pnlForm);
            Name = "MIVENORDriveDownloadForm";
            Size = new System.Drawing.Size(871, 425);
            Load += MIVENORDriveDownloadForm_Load;
            pnlForm.ResumeLayout(false);
            pnlBody.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)dgvView).EndInit();
            pnlFooter.ResumeLayout(false);
            pnlFooter.PerformLayout();
            ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.Panel pnlForm;
        private System.Windows.Forms.Panel pnlBody;
        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.DataGridView dgvView;
        private System.Windows.Forms.ProgressBar progressTotal;
        private System.Windows.Forms.Label lblTotal;
        private System.Windows.Forms.Button btnCancelDownload;
        private System.Windows.Forms.Button btnBack;
    }
}

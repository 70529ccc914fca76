namespace Forms
{
    partial class ChartDefaultSettingsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support -
        /// do not modify the content of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ChartDefaultSettingsForm));
            SuspendLayout();
            // 
            // ChartDefaultSettingsForm
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1434, 831);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "ChartDefaultSettingsForm";
            Text = GarbeRa.UI.Properties.Languages.ChartDefaultSettingsFormTitle;
            WindowState = FormWindowState.Maximized;
            FormClosing += ChartDefaultSettingsForm_FormClosing;
            ResumeLayout(false);
        }

        #endregion
    }
}

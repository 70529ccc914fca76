namespace Forms.ChartForm
{
    partial class ChartForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.mivenorChart = new global::TalraRen.Chart.MIVENORChart();
            this.SuspendLayout();
            // 
            // mivenorChart
            // 
            this.mivenorChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mivenorChart.Name = "mivenorChart";
            // 
            // ChartForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1280, 800);
            this.Controls.Add(this.mivenorChart);
            this.Name = "ChartForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ChartForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ChartForm_FormClosed);
            this.ResumeLayout(false);
        }

        #endregion

        private global::TalraRen.Chart.MIVENORChart mivenorChart;
    }
}

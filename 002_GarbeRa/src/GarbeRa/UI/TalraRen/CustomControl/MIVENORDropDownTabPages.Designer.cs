namespace GarbeRa.UI.TalraRen.CustomControl
{
    partial class MIVENORDropDownTabPages
    {
        private System.ComponentModel.IContainer? components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _toolTip?.Dispose();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            listTabPages = new ListBox();
            SuspendLayout();
            // 
            // listTabPages
            // 
            listTabPages.BackColor = Color.FromArgb(245, 245, 245);
            listTabPages.Dock = DockStyle.Fill;
            listTabPages.FormattingEnabled = true;
            listTabPages.DrawMode = DrawMode.OwnerDrawFixed;
            listTabPages.ItemHeight = 24;
            listTabPages.Location = new Point(0, 0);
            listTabPages.Name = "listTabPages";
            listTabPages.TabIndex = 0;
            listTabPages.IntegralHeight = false;
            listTabPages.BorderStyle = BorderStyle.None;
            listTabPages.DrawItem += ListTabPages_DrawItem;
            listTabPages.MouseMove += ListTabPages_MouseMove;
            listTabPages.MouseDown += ListTabPages_MouseDown;
            listTabPages.MouseLeave += ListTabPages_MouseLeave;
            // 
            // MIVENORDropDownTabPages
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(listTabPages);
            Name = "MIVENORDropDownTabPages";
            ResumeLayout(false);
        }

        #endregion

        private ListBox listTabPages;
    }
}

namespace TalraRen.CustomControl.MIVENORNovaForm;

partial class PopoutPanelForm
{
    private System.ComponentModel.IContainer? components = null;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PopoutPanelForm));
        SuspendLayout();
        // 
        // PopoutPanelForm
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(814, 497);
        Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
        Name = "PopoutPanelForm";
        StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        Text = "PopoutPanelForm";
        ResumeLayout(false);
    }
}

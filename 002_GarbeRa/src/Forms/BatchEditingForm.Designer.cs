namespace Forms;

partial class BatchEditingForm
{
    private System.ComponentModel.IContainer? components = null;

    private System.Windows.Forms.Panel pnlBody;
    private System.Windows.Forms.Panel pnlFooter;
    private System.Windows.Forms.Button btnConfirm;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Panel pnlContent;
    private System.Windows.Forms.Panel panel3;
    private System.Windows.Forms.Button btnDeleteTrigger;
    private System.Windows.Forms.Button btnAddTrigger;
    private System.Windows.Forms.Button btnEditTrigger;
    private System.Windows.Forms.Panel triggerPnl;
    private System.Windows.Forms.Label label1;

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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BatchEditingForm));
        pnlBody = new System.Windows.Forms.Panel();
        pnlContent = new System.Windows.Forms.Panel();
        panel3 = new System.Windows.Forms.Panel();
        btnDeleteTrigger = new System.Windows.Forms.Button();
        btnAddTrigger = new System.Windows.Forms.Button();
        btnEditTrigger = new System.Windows.Forms.Button();
        triggerPnl = new System.Windows.Forms.Panel();
        label1 = new System.Windows.Forms.Label();
        pnlFooter = new System.Windows.Forms.Panel();
        btnConfirm = new System.Windows.Forms.Button();
        btnCancel = new System.Windows.Forms.Button();
        pnlBody.SuspendLayout();
        pnlContent.SuspendLayout();
        panel3.SuspendLayout();
        pnlFooter.SuspendLayout();
        SuspendLayout();
        // 
        // pnlBody
        // 
        pnlBody.Controls.Add(pnlContent);
        resources.ApplyResources(pnlBody, "pnlBody");
        pnlBody.Name = "pnlBody";
        // 
        // pnlContent
        // 
        resources.ApplyResources(pnlContent, "pnlContent");
        pnlContent.Controls.Add(panel3);
        pnlContent.Controls.Add(triggerPnl);
        pnlContent.Controls.Add(label1);
        pnlContent.Name = "pnlContent";
        // 
        // panel3
        // 
        resources.ApplyResources(panel3, "panel3");
        panel3.Controls.Add(btnDeleteTrigger);
        panel3.Controls.Add(btnAddTrigger);
        panel3.Controls.Add(btnEditTrigger);
        panel3.Name = "panel3";
        // 
        // btnDeleteTrigger
        // 
        btnDeleteTrigger.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
        resources.ApplyResources(btnDeleteTrigger, "btnDeleteTrigger");
        btnDeleteTrigger.ForeColor = System.Drawing.Color.White;
        btnDeleteTrigger.Name = "btnDeleteTrigger";
        btnDeleteTrigger.UseVisualStyleBackColor = false;
        btnDeleteTrigger.Click += btnDeleteTrigger_Click;
        // 
        // btnAddTrigger
        // 
        btnAddTrigger.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
        btnAddTrigger.ForeColor = System.Drawing.Color.White;
        resources.ApplyResources(btnAddTrigger, "btnAddTrigger");
        btnAddTrigger.Name = "btnAddTrigger";
        btnAddTrigger.UseVisualStyleBackColor = false;
        btnAddTrigger.Click += btnAddTrigger_Click;
        // 
        // btnEditTrigger
        // 
        btnEditTrigger.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
        resources.ApplyResources(btnEditTrigger, "btnEditTrigger");
        btnEditTrigger.ForeColor = System.Drawing.Color.White;
        btnEditTrigger.Name = "btnEditTrigger";
        btnEditTrigger.UseVisualStyleBackColor = false;
        btnEditTrigger.Click += btnEditTrigger_Click;
        // 
        // triggerPnl
        // 
        resources.ApplyResources(triggerPnl, "triggerPnl");
        triggerPnl.Name = "triggerPnl";
        // 
        // label1
        // 
        resources.ApplyResources(label1, "label1");
        label1.Name = "label1";
        // 
        // pnlFooter
        // 
        pnlFooter.Controls.Add(btnConfirm);
        pnlFooter.Controls.Add(btnCancel);
        resources.ApplyResources(pnlFooter, "pnlFooter");
        pnlFooter.Name = "pnlFooter";
        // 
        // btnConfirm
        // 
        resources.ApplyResources(btnConfirm, "btnConfirm");
        btnConfirm.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
        btnConfirm.ForeColor = System.Drawing.Color.White;
        btnConfirm.Name = "btnConfirm";
        btnConfirm.UseVisualStyleBackColor = false;
        btnConfirm.Click += BtnConfirm_Click;
        // 
        // btnCancel
        // 
        resources.ApplyResources(btnCancel, "btnCancel");
        btnCancel.Name = "btnCancel";
        btnCancel.UseVisualStyleBackColor = true;
        btnCancel.Click += BtnCancel_Click;
        // 
        // BatchEditingForm
        // 
        resources.ApplyResources(this, "$this");
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        BackColor = System.Drawing.Color.White;
        Controls.Add(pnlBody);
        Controls.Add(pnlFooter);
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        Name = "BatchEditingForm";
        FormClosing += BatchEditingForm_FormClosing;
        Load += BatchEditingForm_Load;
        pnlBody.ResumeLayout(false);
        pnlContent.ResumeLayout(false);
        pnlContent.PerformLayout();
        panel3.ResumeLayout(false);
        pnlFooter.ResumeLayout(false);
        ResumeLayout(false);
    }
}

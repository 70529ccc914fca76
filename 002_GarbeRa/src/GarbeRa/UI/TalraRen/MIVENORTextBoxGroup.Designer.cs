namespace GarbeRa.UI.TalraRen
{
    partial class MIVENORTextBoxGroup
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            groupTextBox = new System.Windows.Forms.GroupBox();
            textBox = new System.Windows.Forms.TextBox();
            groupTextBox.SuspendLayout();
            SuspendLayout();
            // 
            // groupTextBox
            // 
            groupTextBox.BackColor = System.Drawing.Color.White;
            groupTextBox.Controls.Add(textBox);
            groupTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            groupTextBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            groupTextBox.Font = new System.Drawing.Font("Segoe UI", 7.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            groupTextBox.ForeColor = System.Drawing.Color.Black;
            groupTextBox.Location = new System.Drawing.Point(0, 0);
            groupTextBox.Name = "groupTextBox";
            groupTextBox.Size = new System.Drawing.Size(341, 42);
            groupTextBox.TabIndex = 1;
            groupTextBox.TabStop = false;
            groupTextBox.Text = "groupBox1";
            // 
            // textBox
            // 
            textBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            textBox.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            textBox.Location = new System.Drawing.Point(3, 17);
            textBox.Name = "textBox";
            textBox.Size = new System.Drawing.Size(335, 16);
            textBox.TabIndex = 0;
            textBox.TextChanged += new System.EventHandler(TextBox_TextChanged);
            textBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(TextBox_PreviewKeyDown);
            textBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(TextBox_KeyPress);
            // 
            // MIVENORTextBoxGroup
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(groupTextBox);
            Name = "MIVENORTextBoxGroup";
            Size = new System.Drawing.Size(341, 42);
            Load += new System.EventHandler(MIVENORTextBoxGroup_Load);
            Enter += new System.EventHandler(MIVENORTextBoxGroup_Enter);
            Leave += new System.EventHandler(MIVENORTextBoxGroup_Leave);
            groupTextBox.ResumeLayout(false);
            groupTextBox.PerformLayout();
            ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupTextBox;
        private System.Windows.Forms.TextBox textBox;
    }
}

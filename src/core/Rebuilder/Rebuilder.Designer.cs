namespace core.Rebuilder
{
    partial class Rebuilder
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
            this.RebuildButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // RebuildButton
            // 
            this.RebuildButton.Location = new System.Drawing.Point(12, 12);
            this.RebuildButton.Name = "RebuildButton";
            this.RebuildButton.Size = new System.Drawing.Size(200, 23);
            this.RebuildButton.TabIndex = 0;
            this.RebuildButton.Text = "Rebuild";
            this.RebuildButton.Click += new System.EventHandler(this.RebuildButton_Click);
            // 
            // Rebuilder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(224, 47);
            this.Controls.Add(this.RebuildButton);
            this.Name = "Rebuilder";
            this.Text = "Rebuilder";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button RebuildButton;
    }
}

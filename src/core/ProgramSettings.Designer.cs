namespace core
{
    partial class ProgramSettings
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
            this.H1TagPathLabel = new System.Windows.Forms.Label();
            this.H1TagPathBox = new System.Windows.Forms.TextBox();
            this.H2TagPathLabel = new System.Windows.Forms.Label();
            this.H2TagPathBox = new System.Windows.Forms.TextBox();
            this.SharedMapLabel = new System.Windows.Forms.Label();
            this.SharedMapBox = new System.Windows.Forms.TextBox();
            this.SPSharedMapLabel = new System.Windows.Forms.Label();
            this.SPSharedMapBox = new System.Windows.Forms.TextBox();
            this.MainMenuMapLabel = new System.Windows.Forms.Label();
            this.MainMenuMapBox = new System.Windows.Forms.TextBox();
            this.OverwriteBox = new System.Windows.Forms.CheckBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.CancelSettingsButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // H1TagPathLabel, H1TagPathBox
            // 
            this.H1TagPathLabel.Location = new System.Drawing.Point(12, 15);
            this.H1TagPathLabel.Size = new System.Drawing.Size(150, 20);
            this.H1TagPathLabel.Text = "HaloCE tag folder";
            this.H1TagPathBox.Location = new System.Drawing.Point(165, 12);
            this.H1TagPathBox.Size = new System.Drawing.Size(300, 20);
            // 
            // H2TagPathLabel, H2TagPathBox
            // 
            this.H2TagPathLabel.Location = new System.Drawing.Point(12, 44);
            this.H2TagPathLabel.Size = new System.Drawing.Size(150, 20);
            this.H2TagPathLabel.Text = "Halo2 tag folder";
            this.H2TagPathBox.Location = new System.Drawing.Point(165, 41);
            this.H2TagPathBox.Size = new System.Drawing.Size(300, 20);
            // 
            // SharedMapLabel, SharedMapBox
            // 
            this.SharedMapLabel.Location = new System.Drawing.Point(12, 73);
            this.SharedMapLabel.Size = new System.Drawing.Size(150, 20);
            this.SharedMapLabel.Text = "shared.map";
            this.SharedMapBox.Location = new System.Drawing.Point(165, 70);
            this.SharedMapBox.Size = new System.Drawing.Size(300, 20);
            // 
            // SPSharedMapLabel, SPSharedMapBox
            // 
            this.SPSharedMapLabel.Location = new System.Drawing.Point(12, 102);
            this.SPSharedMapLabel.Size = new System.Drawing.Size(150, 20);
            this.SPSharedMapLabel.Text = "single_player_shared.map";
            this.SPSharedMapBox.Location = new System.Drawing.Point(165, 99);
            this.SPSharedMapBox.Size = new System.Drawing.Size(300, 20);
            // 
            // MainMenuMapLabel, MainMenuMapBox
            // 
            this.MainMenuMapLabel.Location = new System.Drawing.Point(12, 131);
            this.MainMenuMapLabel.Size = new System.Drawing.Size(150, 20);
            this.MainMenuMapLabel.Text = "mainmenu.map";
            this.MainMenuMapBox.Location = new System.Drawing.Point(165, 128);
            this.MainMenuMapBox.Size = new System.Drawing.Size(300, 20);
            // 
            // OverwriteBox
            // 
            this.OverwriteBox.Location = new System.Drawing.Point(15, 160);
            this.OverwriteBox.Size = new System.Drawing.Size(300, 20);
            this.OverwriteBox.Text = "Overwrite existing tags";
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(345, 190);
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.Text = "OK";
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // CancelSettingsButton
            // 
            this.CancelSettingsButton.Location = new System.Drawing.Point(426, 190);
            this.CancelSettingsButton.Size = new System.Drawing.Size(75, 23);
            this.CancelSettingsButton.Text = "Cancel";
            this.CancelSettingsButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // ProgramSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(513, 225);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.H1TagPathLabel, this.H1TagPathBox,
            this.H2TagPathLabel, this.H2TagPathBox,
            this.SharedMapLabel, this.SharedMapBox,
            this.SPSharedMapLabel, this.SPSharedMapBox,
            this.MainMenuMapLabel, this.MainMenuMapBox,
            this.OverwriteBox, this.OKButton, this.CancelSettingsButton});
            this.Name = "ProgramSettings";
            this.Text = "Settings";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label H1TagPathLabel;
        private System.Windows.Forms.TextBox H1TagPathBox;
        private System.Windows.Forms.Label H2TagPathLabel;
        private System.Windows.Forms.TextBox H2TagPathBox;
        private System.Windows.Forms.Label SharedMapLabel;
        private System.Windows.Forms.TextBox SharedMapBox;
        private System.Windows.Forms.Label SPSharedMapLabel;
        private System.Windows.Forms.TextBox SPSharedMapBox;
        private System.Windows.Forms.Label MainMenuMapLabel;
        private System.Windows.Forms.TextBox MainMenuMapBox;
        private System.Windows.Forms.CheckBox OverwriteBox;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button CancelSettingsButton;
    }
}

namespace core
{
    partial class HaloForm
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(core.HaloForm));
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OpenHaloMapButton = new System.Windows.Forms.ToolStripMenuItem();
            this.OpenHaloMapDialog = new System.Windows.Forms.OpenFileDialog();
            this.MainMenu = new System.Windows.Forms.MenuStrip();
            this.tagsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadTagInPropertyGridToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadTagAndCompileToFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MetaTree = new System.Windows.Forms.TreeView();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.decompilemetatomapbutton = new System.Windows.Forms.ToolStripButton();
            this.decompilerecursive = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.compilemetatomapbutton = new System.Windows.Forms.ToolStripButton();
            this.ConvertButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.savemetabutton = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.MetaGrid = new System.Windows.Forms.PropertyGrid();
            this.sbspConvertContext = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.convertSBSPCollisionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.collConvertContext = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.MainMenu.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.sbspConvertContext.SuspendLayout();
            this.collConvertContext.SuspendLayout();
            this.SuspendLayout();
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OpenHaloMapButton});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.fileToolStripMenuItem.Text = "Files";
            // 
            // OpenHaloMapButton
            // 
            this.OpenHaloMapButton.Name = "OpenHaloMapButton";
            this.OpenHaloMapButton.Size = new System.Drawing.Size(111, 22);
            this.OpenHaloMapButton.Text = "Open";
            this.OpenHaloMapButton.Click += new System.EventHandler(this.OpenHaloMapButton_Click);
            // 
            // OpenHaloMapDialog
            // 
            this.OpenHaloMapDialog.Filter = "Map (*.map) | *.map";
            // 
            // MainMenu
            // 
            this.MainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.tagsToolStripMenuItem});
            this.MainMenu.Location = new System.Drawing.Point(198, 0);
            this.MainMenu.Name = "MainMenu";
            this.MainMenu.Size = new System.Drawing.Size(451, 24);
            this.MainMenu.TabIndex = 4;
            this.MainMenu.Text = "menuStrip1";
            // 
            // tagsToolStripMenuItem
            // 
            this.tagsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.loadTagInPropertyGridToolStripMenuItem,
            this.settingsToolStripMenuItem,
            this.loadTagAndCompileToFileToolStripMenuItem});
            this.tagsToolStripMenuItem.Name = "tagsToolStripMenuItem";
            this.tagsToolStripMenuItem.Size = new System.Drawing.Size(42, 20);
            this.tagsToolStripMenuItem.Text = "Tags";
            // 
            // loadTagInPropertyGridToolStripMenuItem
            // 
            this.loadTagInPropertyGridToolStripMenuItem.Name = "loadTagInPropertyGridToolStripMenuItem";
            this.loadTagInPropertyGridToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
            this.loadTagInPropertyGridToolStripMenuItem.Text = "Load Tag In Property Grid";
            this.loadTagInPropertyGridToolStripMenuItem.Click += new System.EventHandler(this.loadTagInPropertyGridToolStripMenuItem_Click);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
            this.settingsToolStripMenuItem.Text = "Settings";
            this.settingsToolStripMenuItem.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
            // 
            // loadTagAndCompileToFileToolStripMenuItem
            // 
            this.loadTagAndCompileToFileToolStripMenuItem.Name = "loadTagAndCompileToFileToolStripMenuItem";
            this.loadTagAndCompileToFileToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
            this.loadTagAndCompileToFileToolStripMenuItem.Text = "Load Tag And Compile To File";
            this.loadTagAndCompileToFileToolStripMenuItem.Click += new System.EventHandler(this.loadTagAndCompileToFileToolStripMenuItem_Click);
            // 
            // MetaTree
            // 
            this.MetaTree.Dock = System.Windows.Forms.DockStyle.Left;
            this.MetaTree.Location = new System.Drawing.Point(0, 0);
            this.MetaTree.Name = "MetaTree";
            this.MetaTree.Size = new System.Drawing.Size(198, 391);
            this.MetaTree.TabIndex = 5;
            this.MetaTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.MetaTree_AfterSelect);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButton1,
            this.ConvertButton,
            this.toolStripSeparator1,
            this.toolStripButton3,
            this.savemetabutton,
            this.toolStripButton1});
            this.toolStrip1.Location = new System.Drawing.Point(198, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(451, 25);
            this.toolStrip1.TabIndex = 6;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.decompilemetatomapbutton,
            this.decompilerecursive,
            this.toolStripButton2,
            this.compilemetatomapbutton});
            this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(68, 22);
            this.toolStripDropDownButton1.Text = "Decompile";
            // 
            // decompilemetatomapbutton
            // 
            this.decompilemetatomapbutton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.decompilemetatomapbutton.Image = ((System.Drawing.Image)(resources.GetObject("decompilemetatomapbutton.Image")));
            this.decompilemetatomapbutton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.decompilemetatomapbutton.Name = "decompilemetatomapbutton";
            this.decompilemetatomapbutton.Size = new System.Drawing.Size(59, 17);
            this.decompilemetatomapbutton.Text = "Decompile";
            this.decompilemetatomapbutton.Click += new System.EventHandler(this.decompilemetatomapbutton_Click);
            // 
            // decompilerecursive
            // 
            this.decompilerecursive.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.decompilerecursive.Image = ((System.Drawing.Image)(resources.GetObject("decompilerecursive.Image")));
            this.decompilerecursive.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.decompilerecursive.Name = "decompilerecursive";
            this.decompilerecursive.Size = new System.Drawing.Size(117, 17);
            this.decompilerecursive.Text = "Decompile Recursively";
            this.decompilerecursive.Click += new System.EventHandler(this.decompilerecursive_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(82, 17);
            this.toolStripButton2.Text = "Decompile Map";
            this.toolStripButton2.Click += new System.EventHandler(this.decompilemap_Click);
            // 
            // compilemetatomapbutton
            // 
            this.compilemetatomapbutton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.compilemetatomapbutton.Image = ((System.Drawing.Image)(resources.GetObject("compilemetatomapbutton.Image")));
            this.compilemetatomapbutton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.compilemetatomapbutton.Name = "compilemetatomapbutton";
            this.compilemetatomapbutton.Size = new System.Drawing.Size(176, 17);
            this.compilemetatomapbutton.Text = "Decompile And Compile Tag To File";
            this.compilemetatomapbutton.Click += new System.EventHandler(this.compilemetatomapbutton_Click);
            // 
            // ConvertButton
            // 
            this.ConvertButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ConvertButton.Enabled = false;
            this.ConvertButton.Image = ((System.Drawing.Image)(resources.GetObject("ConvertButton.Image")));
            this.ConvertButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ConvertButton.Name = "ConvertButton";
            this.ConvertButton.Size = new System.Drawing.Size(59, 22);
            this.ConvertButton.Text = "Convert";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton3.Image")));
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(56, 22);
            this.toolStripButton3.Text = "Rebuilder";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // savemetabutton
            // 
            this.savemetabutton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.savemetabutton.Image = ((System.Drawing.Image)(resources.GetObject("savemetabutton.Image")));
            this.savemetabutton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.savemetabutton.Name = "savemetabutton";
            this.savemetabutton.Size = new System.Drawing.Size(35, 22);
            this.savemetabutton.Text = "Save";
            this.savemetabutton.Click += new System.EventHandler(this.savemetabutton_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(199, 22);
            this.toolStripButton1.Text = "Decompile And Compile Tag To Map File";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // MetaGrid
            // 
            this.MetaGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MetaGrid.HelpVisible = false;
            this.MetaGrid.Location = new System.Drawing.Point(198, 24);
            this.MetaGrid.Name = "MetaGrid";
            this.MetaGrid.Size = new System.Drawing.Size(451, 367);
            this.MetaGrid.TabIndex = 3;
            // 
            // sbspConvertContext
            // 
            this.sbspConvertContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.convertSBSPCollisionToolStripMenuItem});
            this.sbspConvertContext.Name = "sbspConvertContext";
            this.sbspConvertContext.Size = new System.Drawing.Size(193, 26);
            // 
            // convertSBSPCollisionToolStripMenuItem
            // 
            this.convertSBSPCollisionToolStripMenuItem.Name = "convertSBSPCollisionToolStripMenuItem";
            this.convertSBSPCollisionToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.convertSBSPCollisionToolStripMenuItem.Text = "Convert SBSP Collision";
            this.convertSBSPCollisionToolStripMenuItem.Click += new System.EventHandler(this.convertSBSPCollisionToolStripMenuItem_Click);
            // 
            // collConvertContext
            // 
            this.collConvertContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1});
            this.collConvertContext.Name = "sbspConvertContext";
            this.collConvertContext.Size = new System.Drawing.Size(197, 26);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(196, 22);
            this.toolStripMenuItem1.Text = "Collision BSP Converter";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // HaloForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(649, 391);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.MetaGrid);
            this.Controls.Add(this.MainMenu);
            this.Controls.Add(this.MetaTree);
            this.Name = "HaloForm";
            this.Text = "HaloForm";
            this.MainMenu.ResumeLayout(false);
            this.MainMenu.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.sbspConvertContext.ResumeLayout(false);
            this.collConvertContext.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem OpenHaloMapButton;
        private System.Windows.Forms.OpenFileDialog OpenHaloMapDialog;
        private System.Windows.Forms.MenuStrip MainMenu;
        private System.Windows.Forms.TreeView MetaTree;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripDropDownButton ConvertButton;
        private System.Windows.Forms.PropertyGrid MetaGrid;
        private System.Windows.Forms.ContextMenuStrip sbspConvertContext;
        private System.Windows.Forms.ToolStripMenuItem convertSBSPCollisionToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ContextMenuStrip collConvertContext;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem tagsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadTagInPropertyGridToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton savemetabutton;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripMenuItem loadTagAndCompileToFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripButton decompilemetatomapbutton;
        private System.Windows.Forms.ToolStripButton decompilerecursive;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripButton compilemetatomapbutton;
    }
}

using ScreenArchitect.Properties;

namespace JALMENIA.ScreenArchitect.Core.Content
{
    partial class ProjectExplorer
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.treeViewImages = new System.Windows.Forms.ImageList(this.components);
            this.packageContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pasteScreenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newPackageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newScreenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.documentationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rtfDocumentationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.htmlDocumentationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.generatePrototypeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.regenerateDiagramsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewPackagePropertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deletePackageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.screenContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.editScreenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyScreenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.previewScreenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.prototypeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.regenerateDiagramToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewPropertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.renameToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteScreenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.addPackageToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.addScreenToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.generatePrototypeToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.previewScreenToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.generateRtfDocumentationToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.generateHtmlDocuemntationToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.treeView = new JALMENIA.ScreenArchitect.Core.Controls.ProjectTreeView();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.packageContextMenuStrip.SuspendLayout();
            this.screenContextMenuStrip.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeViewImages
            // 
            this.treeViewImages.Images.AddRange(new System.Drawing.Image[] { global::ScreenArchitect.Properties.Resources.ModelTreeViewIcon, global::ScreenArchitect.Properties.Resources.PackageTreeViewIcon, global::ScreenArchitect.Properties.Resources.ScreenTreeView });
            this.treeViewImages.TransparentColor = System.Drawing.Color.Magenta;
            this.treeViewImages.Images.SetKeyName(0, "ModelTreeViewIcon.bmp");
            this.treeViewImages.Images.SetKeyName(1, "PackageTreeViewIcon.bmp");
            this.treeViewImages.Images.SetKeyName(2, "ScreenTreeView.bmp");
            // 
            // packageContextMenuStrip
            // 
            this.packageContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pasteScreenToolStripMenuItem,
            this.addToolStripMenuItem,
            this.documentationToolStripMenuItem,
            this.toolStripMenuItem2,
            this.viewPackagePropertiesToolStripMenuItem,
            this.toolStripSeparator1,
            this.refreshToolStripMenuItem,
            this.renameToolStripMenuItem,
            this.deletePackageToolStripMenuItem});
            this.packageContextMenuStrip.Name = "contextMenuStrip";
            this.packageContextMenuStrip.Size = new System.Drawing.Size(158, 186);
            // 
            // pasteScreenToolStripMenuItem
            // 
            this.pasteScreenToolStripMenuItem.Name = "pasteScreenToolStripMenuItem";
            this.pasteScreenToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.pasteScreenToolStripMenuItem.Text = "&Paste";
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newPackageToolStripMenuItem,
            this.newScreenToolStripMenuItem});
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.addToolStripMenuItem.Text = "&Add";
            // 
            // newPackageToolStripMenuItem
            // 
            this.newPackageToolStripMenuItem.Image = global::ScreenArchitect.Properties.Resources.NewFolderHS;
            this.newPackageToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
            this.newPackageToolStripMenuItem.Name = "newPackageToolStripMenuItem";
            this.newPackageToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.newPackageToolStripMenuItem.Text = "Add &Package ...";
            // 
            // newScreenToolStripMenuItem
            // 
            this.newScreenToolStripMenuItem.Image = global::ScreenArchitect.Properties.Resources.NewDocumentHS;
            this.newScreenToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
            this.newScreenToolStripMenuItem.Name = "newScreenToolStripMenuItem";
            this.newScreenToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.newScreenToolStripMenuItem.Text = "Add &Screen ...";
            // 
            // documentationToolStripMenuItem
            // 
            this.documentationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.rtfDocumentationToolStripMenuItem,
            this.htmlDocumentationToolStripMenuItem});
            this.documentationToolStripMenuItem.Name = "documentationToolStripMenuItem";
            this.documentationToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.documentationToolStripMenuItem.Text = "&Documentation";
            // 
            // rtfDocumentationToolStripMenuItem
            // 
            this.rtfDocumentationToolStripMenuItem.Image = global::ScreenArchitect.Properties.Resources.GenerateRtfDocumentation;
            this.rtfDocumentationToolStripMenuItem.Name = "rtfDocumentationToolStripMenuItem";
            this.rtfDocumentationToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.rtfDocumentationToolStripMenuItem.Text = "&Rtf Documentation";
            // 
            // htmlDocumentationToolStripMenuItem
            // 
            this.htmlDocumentationToolStripMenuItem.Image = global::ScreenArchitect.Properties.Resources.GenerateHtmlDocumentation;
            this.htmlDocumentationToolStripMenuItem.Name = "htmlDocumentationToolStripMenuItem";
            this.htmlDocumentationToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.htmlDocumentationToolStripMenuItem.Text = "&Html Documentation";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.generatePrototypeToolStripMenuItem,
            this.regenerateDiagramsToolStripMenuItem});
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(157, 22);
            this.toolStripMenuItem2.Text = "&Generate";
            // 
            // generatePrototypeToolStripMenuItem
            // 
            this.generatePrototypeToolStripMenuItem.Image = global::ScreenArchitect.Properties.Resources.SaveAsWebPageHS;
            this.generatePrototypeToolStripMenuItem.Name = "generatePrototypeToolStripMenuItem";
            this.generatePrototypeToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.generatePrototypeToolStripMenuItem.Text = "Prototype";
            // 
            // regenerateDiagramsToolStripMenuItem
            // 
            this.regenerateDiagramsToolStripMenuItem.Image = global::ScreenArchitect.Properties.Resources.OrgChartHS;
            this.regenerateDiagramsToolStripMenuItem.Name = "regenerateDiagramsToolStripMenuItem";
            this.regenerateDiagramsToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.regenerateDiagramsToolStripMenuItem.Text = "Regenerate &Diagrams";
            // 
            // viewPackagePropertiesToolStripMenuItem
            // 
            this.viewPackagePropertiesToolStripMenuItem.Image = global::ScreenArchitect.Properties.Resources.ea2;
            this.viewPackagePropertiesToolStripMenuItem.Name = "viewPackagePropertiesToolStripMenuItem";
            this.viewPackagePropertiesToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.viewPackagePropertiesToolStripMenuItem.Text = "Properties...";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(154, 6);
            // 
            // renameToolStripMenuItem
            // 
            this.renameToolStripMenuItem.Name = "renameToolStripMenuItem";
            this.renameToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.renameToolStripMenuItem.Text = "&Rename";
            this.renameToolStripMenuItem.Click += new System.EventHandler(this.renameToolStripMenuItem_Click);
            // 
            // deletePackageToolStripMenuItem
            // 
            this.deletePackageToolStripMenuItem.Image = global::ScreenArchitect.Properties.Resources.Delete;
            this.deletePackageToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.deletePackageToolStripMenuItem.Name = "deletePackageToolStripMenuItem";
            this.deletePackageToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.deletePackageToolStripMenuItem.Text = "&Delete";
            // 
            // screenContextMenuStrip
            // 
            this.screenContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editScreenToolStripMenuItem,
            this.copyScreenToolStripMenuItem,
            this.toolStripMenuItem1,
            this.viewPropertiesToolStripMenuItem,
            this.toolStripSeparator2,
            this.renameToolStripMenuItem1,
            this.deleteScreenToolStripMenuItem});
            this.screenContextMenuStrip.Name = "screenContextMenuStrip";
            this.screenContextMenuStrip.Size = new System.Drawing.Size(137, 142);
            // 
            // editScreenToolStripMenuItem
            // 
            this.editScreenToolStripMenuItem.Name = "editScreenToolStripMenuItem";
            this.editScreenToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.editScreenToolStripMenuItem.Text = "&Edit";
            // 
            // copyScreenToolStripMenuItem
            // 
            this.copyScreenToolStripMenuItem.Name = "copyScreenToolStripMenuItem";
            this.copyScreenToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.copyScreenToolStripMenuItem.Text = "&Copy";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.previewScreenToolStripMenuItem,
            this.prototypeToolStripMenuItem,
            this.regenerateDiagramToolStripMenuItem});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(136, 22);
            this.toolStripMenuItem1.Text = "&Generate";
            // 
            // previewScreenToolStripMenuItem
            // 
            this.previewScreenToolStripMenuItem.Image = global::ScreenArchitect.Properties.Resources.PreviewScreen;
            this.previewScreenToolStripMenuItem.Name = "previewScreenToolStripMenuItem";
            this.previewScreenToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.previewScreenToolStripMenuItem.Text = "&Preview";
            // 
            // prototypeToolStripMenuItem
            // 
            this.prototypeToolStripMenuItem.Image = global::ScreenArchitect.Properties.Resources.SaveAsWebPageHS;
            this.prototypeToolStripMenuItem.Name = "prototypeToolStripMenuItem";
            this.prototypeToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.prototypeToolStripMenuItem.Text = "&Prototype";
            // 
            // regenerateDiagramToolStripMenuItem
            // 
            this.regenerateDiagramToolStripMenuItem.Image = global::ScreenArchitect.Properties.Resources.OrgChartHS;
            this.regenerateDiagramToolStripMenuItem.Name = "regenerateDiagramToolStripMenuItem";
            this.regenerateDiagramToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.regenerateDiagramToolStripMenuItem.Text = "Regenerate &Diagram";
            // 
            // viewPropertiesToolStripMenuItem
            // 
            this.viewPropertiesToolStripMenuItem.Image = global::ScreenArchitect.Properties.Resources.ea2;
            this.viewPropertiesToolStripMenuItem.Name = "viewPropertiesToolStripMenuItem";
            this.viewPropertiesToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.viewPropertiesToolStripMenuItem.Text = "Properties...";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(133, 6);
            // 
            // renameToolStripMenuItem1
            // 
            this.renameToolStripMenuItem1.Name = "renameToolStripMenuItem1";
            this.renameToolStripMenuItem1.Size = new System.Drawing.Size(136, 22);
            this.renameToolStripMenuItem1.Text = "&Rename";
            this.renameToolStripMenuItem1.Click += new System.EventHandler(this.renameToolStripMenuItem1_Click);
            // 
            // deleteScreenToolStripMenuItem
            // 
            this.deleteScreenToolStripMenuItem.Image = global::ScreenArchitect.Properties.Resources.Delete;
            this.deleteScreenToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.deleteScreenToolStripMenuItem.Name = "deleteScreenToolStripMenuItem";
            this.deleteScreenToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.deleteScreenToolStripMenuItem.Text = "&Delete";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addPackageToolStripButton,
            this.addScreenToolStripButton,
            this.toolStripSeparator3,
            this.generatePrototypeToolStripButton,
            this.previewScreenToolStripButton,
            this.toolStripSeparator4,
            this.generateRtfDocumentationToolStripButton,
            this.generateHtmlDocuemntationToolStripButton,
            this.toolStripSeparator6,
            this.refreshToolStripButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(415, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // addPackageToolStripButton
            // 
            this.addPackageToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.addPackageToolStripButton.Image = global::ScreenArchitect.Properties.Resources.NewFolderHS;
            this.addPackageToolStripButton.ImageTransparentColor = System.Drawing.Color.Black;
            this.addPackageToolStripButton.Name = "addPackageToolStripButton";
            this.addPackageToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.addPackageToolStripButton.Text = "Add Package";
            // 
            // addScreenToolStripButton
            // 
            this.addScreenToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.addScreenToolStripButton.Image = global::ScreenArchitect.Properties.Resources.NewDocumentHS;
            this.addScreenToolStripButton.ImageTransparentColor = System.Drawing.Color.Black;
            this.addScreenToolStripButton.Name = "addScreenToolStripButton";
            this.addScreenToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.addScreenToolStripButton.Text = "toolStripButton2";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // generatePrototypeToolStripButton
            // 
            this.generatePrototypeToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.generatePrototypeToolStripButton.Image = global::ScreenArchitect.Properties.Resources.SaveAsWebPageHS;
            this.generatePrototypeToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.generatePrototypeToolStripButton.Name = "generatePrototypeToolStripButton";
            this.generatePrototypeToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.generatePrototypeToolStripButton.Text = "toolStripButton1";
            // 
            // previewScreenToolStripButton
            // 
            this.previewScreenToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.previewScreenToolStripButton.Image = global::ScreenArchitect.Properties.Resources.PreviewScreen;
            this.previewScreenToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.previewScreenToolStripButton.Name = "previewScreenToolStripButton";
            this.previewScreenToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.previewScreenToolStripButton.Text = "toolStripButton1";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // generateRtfDocumentationToolStripButton
            // 
            this.generateRtfDocumentationToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.generateRtfDocumentationToolStripButton.Image = global::ScreenArchitect.Properties.Resources.GenerateRtfDocumentation;
            this.generateRtfDocumentationToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.generateRtfDocumentationToolStripButton.Name = "generateRtfDocumentationToolStripButton";
            this.generateRtfDocumentationToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.generateRtfDocumentationToolStripButton.Text = "toolStripButton1";
            // 
            // generateHtmlDocuemntationToolStripButton
            // 
            this.generateHtmlDocuemntationToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.generateHtmlDocuemntationToolStripButton.Image = global::ScreenArchitect.Properties.Resources.GenerateHtmlDocumentation;
            this.generateHtmlDocuemntationToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.generateHtmlDocuemntationToolStripButton.Name = "generateHtmlDocuemntationToolStripButton";
            this.generateHtmlDocuemntationToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.generateHtmlDocuemntationToolStripButton.Text = "toolStripButton1";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // refreshToolStripButton
            // 
            this.refreshToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.refreshToolStripButton.Image = global::ScreenArchitect.Properties.Resources.RefreshDocViewHS;
            this.refreshToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.refreshToolStripButton.Name = "refreshToolStripButton";
            this.refreshToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.refreshToolStripButton.Text = "toolStripButton1";
            // 
            // treeView
            // 
            this.treeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treeView.HideSelection = false;
            this.treeView.ImageIndex = 0;
            this.treeView.ImageList = this.treeViewImages;
            this.treeView.LabelEdit = true;
            this.treeView.Location = new System.Drawing.Point(0, 26);
            this.treeView.Name = "treeView";
            this.treeView.Repository = null;
            this.treeView.SelectedImageIndex = 0;
            this.treeView.Size = new System.Drawing.Size(415, 287);
            this.treeView.TabIndex = 2;
            this.treeView.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_NodeMouseDoubleClick);
            this.treeView.ContextMenuRequest += new System.EventHandler<JALMENIA.ScreenArchitect.Core.Controls.ContextMenuRequestEventArgs>(this.treeView_ContextMenuRequest);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.refreshToolStripMenuItem.Text = "Re&fresh";
            // 
            // ProjectExplorer
            // 
            this.ClientSize = new System.Drawing.Size(415, 313);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.treeView);
            this.HideOnClose = true;
            this.Icon = global::ScreenArchitect.Properties.Resources.ProjectExplorerIcon;
            this.Name = "ProjectExplorer";
            this.TabText = "Project Explorer";
            this.Text = "Project Explorer";
            this.Load += new System.EventHandler(this.ProjectExplorer_Load);
            this.packageContextMenuStrip.ResumeLayout(false);
            this.screenContextMenuStrip.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ImageList treeViewImages;
        private System.Windows.Forms.ContextMenuStrip packageContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem deletePackageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newPackageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newScreenToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip screenContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem deleteScreenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editScreenToolStripMenuItem;
        private JALMENIA.ScreenArchitect.Core.Controls.ProjectTreeView treeView;
        private System.Windows.Forms.ToolStripMenuItem renameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem renameToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem generatePrototypeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem prototypeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem previewScreenToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton addPackageToolStripButton;
        private System.Windows.Forms.ToolStripButton addScreenToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton generatePrototypeToolStripButton;
        private System.Windows.Forms.ToolStripMenuItem documentationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rtfDocumentationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem htmlDocumentationToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton generateRtfDocumentationToolStripButton;
        private System.Windows.Forms.ToolStripButton generateHtmlDocuemntationToolStripButton;
        private System.Windows.Forms.ToolStripButton previewScreenToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton refreshToolStripButton;
        private System.Windows.Forms.ToolStripMenuItem viewPropertiesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewPackagePropertiesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem regenerateDiagramsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem regenerateDiagramToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyScreenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteScreenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
    }
}

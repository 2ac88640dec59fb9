namespace ScreenArchitect.Dialogs.Options
{
    partial class ConfigurationDialog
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

        private void InitializeComponent()
        {
            this.tabControl = new System.Windows.Forms.TabControl();
            this.generalTabPage = new System.Windows.Forms.TabPage();
            this.generalView = new ScreenArchitect.Dialogs.Options.GeneralConfigDetailsView();
            this.navigationTabPage = new System.Windows.Forms.TabPage();
            this.navigationView = new ScreenArchitect.Dialogs.Options.NavigationConfigDetailsView();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.tabControl.SuspendLayout();
            this.generalTabPage.SuspendLayout();
            this.navigationTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.generalTabPage);
            this.tabControl.Controls.Add(this.navigationTabPage);
            this.tabControl.Location = new System.Drawing.Point(12, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(396, 236);
            this.tabControl.TabIndex = 0;
            // 
            // generalTabPage
            // 
            this.generalTabPage.Controls.Add(this.generalView);
            this.generalTabPage.Name = "generalTabPage";
            this.generalTabPage.TabIndex = 0;
            this.generalTabPage.Text = "General";
            this.generalTabPage.UseVisualStyleBackColor = true;
            // 
            // generalView
            // 
            this.generalView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.generalView.Name = "generalView";
            this.generalView.TabIndex = 0;
            this.generalView.DownloadLogFilesClicked += new System.EventHandler(this.generalView_DownloadLogFilesClicked);
            this.generalView.LogFileLocationDoubleClicked += new System.EventHandler(this.generalView_LogFileLocationDoubleClicked);
            this.generalView.ScreenShotsLocationDoubleClicked += new System.EventHandler(this.generalView_ScreenShotsLocationDoubleClicked);
            this.generalView.TakeTestScreenShotsClicked += new System.EventHandler(this.generalView_TakeTestScreenShotsClicked);
            // 
            // navigationTabPage
            // 
            this.navigationTabPage.Controls.Add(this.navigationView);
            this.navigationTabPage.Name = "navigationTabPage";
            this.navigationTabPage.TabIndex = 1;
            this.navigationTabPage.Text = "Navigation";
            this.navigationTabPage.UseVisualStyleBackColor = true;
            // 
            // navigationView
            // 
            this.navigationView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.navigationView.Name = "navigationView";
            this.navigationView.TabIndex = 0;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(218, 260);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(90, 28);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(318, 260);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(90, 28);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // ConfigurationDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(420, 300);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigurationDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            this.tabControl.ResumeLayout(false);
            this.generalTabPage.ResumeLayout(false);
            this.navigationTabPage.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage generalTabPage;
        private ScreenArchitect.Dialogs.Options.GeneralConfigDetailsView generalView;
        private System.Windows.Forms.TabPage navigationTabPage;
        private ScreenArchitect.Dialogs.Options.NavigationConfigDetailsView navigationView;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}

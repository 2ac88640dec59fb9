namespace ScreenArchitect.Dialogs.Options
{
    partial class GeneralConfigDetailsView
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
            this.loggingEnabledCheckBox = new System.Windows.Forms.CheckBox();
            this.logLevelLabel = new System.Windows.Forms.Label();
            this.logLevelComboBox = new System.Windows.Forms.ComboBox();
            this.logFileLocationLabel = new System.Windows.Forms.Label();
            this.logFileLocationTextBox = new System.Windows.Forms.TextBox();
            this.screenShotsLocationLabel = new System.Windows.Forms.Label();
            this.screenShotsLocationTextBox = new System.Windows.Forms.TextBox();
            this.takeScreenShotOnErrorCheckBox = new System.Windows.Forms.CheckBox();
            this.downloadLogFilesButton = new System.Windows.Forms.Button();
            this.takeTestScreenShotButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // loggingEnabledCheckBox
            // 
            this.loggingEnabledCheckBox.Location = new System.Drawing.Point(12, 12);
            this.loggingEnabledCheckBox.Name = "loggingEnabledCheckBox";
            this.loggingEnabledCheckBox.Size = new System.Drawing.Size(360, 20);
            this.loggingEnabledCheckBox.TabIndex = 0;
            this.loggingEnabledCheckBox.Text = "Enable logging";
            this.loggingEnabledCheckBox.UseVisualStyleBackColor = true;
            // 
            // logLevelLabel
            // 
            this.logLevelLabel.Location = new System.Drawing.Point(12, 45);
            this.logLevelLabel.Name = "logLevelLabel";
            this.logLevelLabel.Size = new System.Drawing.Size(100, 20);
            this.logLevelLabel.TabIndex = 1;
            this.logLevelLabel.Text = "Log level:";
            // 
            // logLevelComboBox
            // 
            this.logLevelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.logLevelComboBox.Items.AddRange(new object[] {
            "ERROR",
            "WARN",
            "INFO",
            "DEBUG"});
            this.logLevelComboBox.Location = new System.Drawing.Point(120, 42);
            this.logLevelComboBox.Name = "logLevelComboBox";
            this.logLevelComboBox.Size = new System.Drawing.Size(120, 21);
            this.logLevelComboBox.TabIndex = 2;
            // 
            // logFileLocationLabel
            // 
            this.logFileLocationLabel.Location = new System.Drawing.Point(12, 75);
            this.logFileLocationLabel.Name = "logFileLocationLabel";
            this.logFileLocationLabel.Size = new System.Drawing.Size(100, 20);
            this.logFileLocationLabel.TabIndex = 3;
            this.logFileLocationLabel.Text = "Log files:";
            // 
            // logFileLocationTextBox
            // 
            this.logFileLocationTextBox.Location = new System.Drawing.Point(120, 72);
            this.logFileLocationTextBox.Name = "logFileLocationTextBox";
            this.logFileLocationTextBox.ReadOnly = true;
            this.logFileLocationTextBox.Size = new System.Drawing.Size(252, 20);
            this.logFileLocationTextBox.TabIndex = 4;
            // 
            // screenShotsLocationLabel
            // 
            this.screenShotsLocationLabel.Location = new System.Drawing.Point(12, 105);
            this.screenShotsLocationLabel.Name = "screenShotsLocationLabel";
            this.screenShotsLocationLabel.Size = new System.Drawing.Size(100, 20);
            this.screenShotsLocationLabel.TabIndex = 5;
            this.screenShotsLocationLabel.Text = "Screenshots:";
            // 
            // screenShotsLocationTextBox
            // 
            this.screenShotsLocationTextBox.Location = new System.Drawing.Point(120, 102);
            this.screenShotsLocationTextBox.Name = "screenShotsLocationTextBox";
            this.screenShotsLocationTextBox.ReadOnly = true;
            this.screenShotsLocationTextBox.Size = new System.Drawing.Size(252, 20);
            this.screenShotsLocationTextBox.TabIndex = 6;
            // 
            // takeScreenShotOnErrorCheckBox
            // 
            this.takeScreenShotOnErrorCheckBox.Location = new System.Drawing.Point(12, 134);
            this.takeScreenShotOnErrorCheckBox.Name = "takeScreenShotOnErrorCheckBox";
            this.takeScreenShotOnErrorCheckBox.Size = new System.Drawing.Size(360, 20);
            this.takeScreenShotOnErrorCheckBox.TabIndex = 7;
            this.takeScreenShotOnErrorCheckBox.Text = "Take a screenshot on errors";
            this.takeScreenShotOnErrorCheckBox.UseVisualStyleBackColor = true;
            // 
            // downloadLogFilesButton
            // 
            this.downloadLogFilesButton.Location = new System.Drawing.Point(12, 166);
            this.downloadLogFilesButton.Name = "downloadLogFilesButton";
            this.downloadLogFilesButton.Size = new System.Drawing.Size(150, 28);
            this.downloadLogFilesButton.TabIndex = 8;
            this.downloadLogFilesButton.Text = "Save log files to zip...";
            this.downloadLogFilesButton.UseVisualStyleBackColor = true;
            // 
            // takeTestScreenShotButton
            // 
            this.takeTestScreenShotButton.Location = new System.Drawing.Point(172, 166);
            this.takeTestScreenShotButton.Name = "takeTestScreenShotButton";
            this.takeTestScreenShotButton.Size = new System.Drawing.Size(150, 28);
            this.takeTestScreenShotButton.TabIndex = 9;
            this.takeTestScreenShotButton.Text = "Take test screenshot";
            this.takeTestScreenShotButton.UseVisualStyleBackColor = true;
            // 
            // GeneralConfigDetailsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.takeTestScreenShotButton);
            this.Controls.Add(this.downloadLogFilesButton);
            this.Controls.Add(this.takeScreenShotOnErrorCheckBox);
            this.Controls.Add(this.screenShotsLocationTextBox);
            this.Controls.Add(this.screenShotsLocationLabel);
            this.Controls.Add(this.logFileLocationTextBox);
            this.Controls.Add(this.logFileLocationLabel);
            this.Controls.Add(this.logLevelComboBox);
            this.Controls.Add(this.logLevelLabel);
            this.Controls.Add(this.loggingEnabledCheckBox);
            this.Name = "GeneralConfigDetailsView";
            this.Size = new System.Drawing.Size(384, 206);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox loggingEnabledCheckBox;
        private System.Windows.Forms.Label logLevelLabel;
        private System.Windows.Forms.ComboBox logLevelComboBox;
        private System.Windows.Forms.Label logFileLocationLabel;
        private System.Windows.Forms.TextBox logFileLocationTextBox;
        private System.Windows.Forms.Label screenShotsLocationLabel;
        private System.Windows.Forms.TextBox screenShotsLocationTextBox;
        private System.Windows.Forms.CheckBox takeScreenShotOnErrorCheckBox;
        private System.Windows.Forms.Button downloadLogFilesButton;
        private System.Windows.Forms.Button takeTestScreenShotButton;
    }
}

namespace JALMENIA.ScreenArchitect.Core.Dialogs
{
    partial class AboutDialog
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
            this.productLabel = new System.Windows.Forms.Label();
            this.versionLabel = new System.Windows.Forms.Label();
            this.maintenanceLabel = new System.Windows.Forms.Label();
            this.licenseKeyCaptionLabel = new System.Windows.Forms.Label();
            this.licenseKeyTextBox = new System.Windows.Forms.TextBox();
            this.storeTypeCaptionLabel = new System.Windows.Forms.Label();
            this.storeTypeTextBox = new System.Windows.Forms.TextBox();
            this.connectionStringCaptionLabel = new System.Windows.Forms.Label();
            this.connectionStringTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // productLabel
            // 
            this.productLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.productLabel.Location = new System.Drawing.Point(12, 12);
            this.productLabel.Name = "productLabel";
            this.productLabel.Size = new System.Drawing.Size(436, 28);
            this.productLabel.TabIndex = 1;
            this.productLabel.Text = "Screen Architect";
            // 
            // versionLabel
            // 
            this.versionLabel.Location = new System.Drawing.Point(12, 46);
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.Size = new System.Drawing.Size(436, 20);
            this.versionLabel.TabIndex = 2;
            this.versionLabel.Text = "Version";
            // 
            // maintenanceLabel
            // 
            this.maintenanceLabel.Location = new System.Drawing.Point(12, 70);
            this.maintenanceLabel.Name = "maintenanceLabel";
            this.maintenanceLabel.Size = new System.Drawing.Size(436, 20);
            this.maintenanceLabel.TabIndex = 3;
            this.maintenanceLabel.Text = "Maintenance ends:";
            // 
            // licenseKeyCaptionLabel
            // 
            this.licenseKeyCaptionLabel.Location = new System.Drawing.Point(12, 103);
            this.licenseKeyCaptionLabel.Name = "licenseKeyCaptionLabel";
            this.licenseKeyCaptionLabel.Size = new System.Drawing.Size(110, 20);
            this.licenseKeyCaptionLabel.TabIndex = 4;
            this.licenseKeyCaptionLabel.Text = "License key:";
            // 
            // licenseKeyTextBox
            // 
            this.licenseKeyTextBox.Location = new System.Drawing.Point(128, 100);
            this.licenseKeyTextBox.Name = "licenseKeyTextBox";
            this.licenseKeyTextBox.ReadOnly = true;
            this.licenseKeyTextBox.Size = new System.Drawing.Size(320, 20);
            this.licenseKeyTextBox.TabIndex = 5;
            // 
            // storeTypeCaptionLabel
            // 
            this.storeTypeCaptionLabel.Location = new System.Drawing.Point(12, 133);
            this.storeTypeCaptionLabel.Name = "storeTypeCaptionLabel";
            this.storeTypeCaptionLabel.Size = new System.Drawing.Size(110, 20);
            this.storeTypeCaptionLabel.TabIndex = 6;
            this.storeTypeCaptionLabel.Text = "Store type:";
            // 
            // storeTypeTextBox
            // 
            this.storeTypeTextBox.Location = new System.Drawing.Point(128, 130);
            this.storeTypeTextBox.Name = "storeTypeTextBox";
            this.storeTypeTextBox.ReadOnly = true;
            this.storeTypeTextBox.Size = new System.Drawing.Size(320, 20);
            this.storeTypeTextBox.TabIndex = 7;
            // 
            // connectionStringCaptionLabel
            // 
            this.connectionStringCaptionLabel.Location = new System.Drawing.Point(12, 163);
            this.connectionStringCaptionLabel.Name = "connectionStringCaptionLabel";
            this.connectionStringCaptionLabel.Size = new System.Drawing.Size(110, 20);
            this.connectionStringCaptionLabel.TabIndex = 8;
            this.connectionStringCaptionLabel.Text = "Store connection:";
            // 
            // connectionStringTextBox
            // 
            this.connectionStringTextBox.Location = new System.Drawing.Point(128, 160);
            this.connectionStringTextBox.Multiline = true;
            this.connectionStringTextBox.Name = "connectionStringTextBox";
            this.connectionStringTextBox.ReadOnly = true;
            this.connectionStringTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.connectionStringTextBox.Size = new System.Drawing.Size(320, 60);
            this.connectionStringTextBox.TabIndex = 9;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(358, 235);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(90, 28);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // AboutDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.okButton;
            this.ClientSize = new System.Drawing.Size(460, 275);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.connectionStringTextBox);
            this.Controls.Add(this.connectionStringCaptionLabel);
            this.Controls.Add(this.storeTypeTextBox);
            this.Controls.Add(this.storeTypeCaptionLabel);
            this.Controls.Add(this.licenseKeyTextBox);
            this.Controls.Add(this.licenseKeyCaptionLabel);
            this.Controls.Add(this.maintenanceLabel);
            this.Controls.Add(this.versionLabel);
            this.Controls.Add(this.productLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About Screen Architect";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label productLabel;
        private System.Windows.Forms.Label versionLabel;
        private System.Windows.Forms.Label maintenanceLabel;
        private System.Windows.Forms.Label licenseKeyCaptionLabel;
        private System.Windows.Forms.TextBox licenseKeyTextBox;
        private System.Windows.Forms.Label storeTypeCaptionLabel;
        private System.Windows.Forms.TextBox storeTypeTextBox;
        private System.Windows.Forms.Label connectionStringCaptionLabel;
        private System.Windows.Forms.TextBox connectionStringTextBox;
        private System.Windows.Forms.Button okButton;
    }
}

namespace JALMENIA.ScreenArchitect.Core.Dialogs
{
    partial class LicenseKeyDialog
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
            this.promptLabel = new System.Windows.Forms.Label();
            this.keyTextBox1 = new global::ScreenArchitect.Dialogs.PasteableTextBox();
            this.dashLabel1 = new System.Windows.Forms.Label();
            this.keyTextBox2 = new global::ScreenArchitect.Dialogs.PasteableTextBox();
            this.dashLabel2 = new System.Windows.Forms.Label();
            this.keyTextBox3 = new global::ScreenArchitect.Dialogs.PasteableTextBox();
            this.dashLabel3 = new System.Windows.Forms.Label();
            this.keyTextBox4 = new global::ScreenArchitect.Dialogs.PasteableTextBox();
            this.dashLabel4 = new System.Windows.Forms.Label();
            this.keyTextBox5 = new global::ScreenArchitect.Dialogs.PasteableTextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // promptLabel
            // 
            this.promptLabel.Location = new System.Drawing.Point(12, 12);
            this.promptLabel.Name = "promptLabel";
            this.promptLabel.Size = new System.Drawing.Size(396, 34);
            this.promptLabel.TabIndex = 0;
            this.promptLabel.Text = "Enter your license key:";
            // 
            // keyTextBox1
            // 
            this.keyTextBox1.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.keyTextBox1.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.keyTextBox1.Location = new System.Drawing.Point(22, 52);
            this.keyTextBox1.MaxLength = 5;
            this.keyTextBox1.Name = "keyTextBox1";
            this.keyTextBox1.Size = new System.Drawing.Size(64, 22);
            this.keyTextBox1.TabIndex = 1;
            this.keyTextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // dashLabel1
            // 
            this.dashLabel1.Location = new System.Drawing.Point(86, 55);
            this.dashLabel1.Name = "dashLabel1";
            this.dashLabel1.Size = new System.Drawing.Size(14, 16);
            this.dashLabel1.TabIndex = 11;
            this.dashLabel1.Text = "-";
            this.dashLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // keyTextBox2
            // 
            this.keyTextBox2.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.keyTextBox2.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.keyTextBox2.Location = new System.Drawing.Point(100, 52);
            this.keyTextBox2.MaxLength = 5;
            this.keyTextBox2.Name = "keyTextBox2";
            this.keyTextBox2.Size = new System.Drawing.Size(64, 22);
            this.keyTextBox2.TabIndex = 2;
            this.keyTextBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // dashLabel2
            // 
            this.dashLabel2.Location = new System.Drawing.Point(164, 55);
            this.dashLabel2.Name = "dashLabel2";
            this.dashLabel2.Size = new System.Drawing.Size(14, 16);
            this.dashLabel2.TabIndex = 12;
            this.dashLabel2.Text = "-";
            this.dashLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // keyTextBox3
            // 
            this.keyTextBox3.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.keyTextBox3.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.keyTextBox3.Location = new System.Drawing.Point(178, 52);
            this.keyTextBox3.MaxLength = 5;
            this.keyTextBox3.Name = "keyTextBox3";
            this.keyTextBox3.Size = new System.Drawing.Size(64, 22);
            this.keyTextBox3.TabIndex = 3;
            this.keyTextBox3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // dashLabel3
            // 
            this.dashLabel3.Location = new System.Drawing.Point(242, 55);
            this.dashLabel3.Name = "dashLabel3";
            this.dashLabel3.Size = new System.Drawing.Size(14, 16);
            this.dashLabel3.TabIndex = 13;
            this.dashLabel3.Text = "-";
            this.dashLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // keyTextBox4
            // 
            this.keyTextBox4.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.keyTextBox4.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.keyTextBox4.Location = new System.Drawing.Point(256, 52);
            this.keyTextBox4.MaxLength = 5;
            this.keyTextBox4.Name = "keyTextBox4";
            this.keyTextBox4.Size = new System.Drawing.Size(64, 22);
            this.keyTextBox4.TabIndex = 4;
            this.keyTextBox4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // dashLabel4
            // 
            this.dashLabel4.Location = new System.Drawing.Point(320, 55);
            this.dashLabel4.Name = "dashLabel4";
            this.dashLabel4.Size = new System.Drawing.Size(14, 16);
            this.dashLabel4.TabIndex = 14;
            this.dashLabel4.Text = "-";
            this.dashLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // keyTextBox5
            // 
            this.keyTextBox5.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.keyTextBox5.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.keyTextBox5.Location = new System.Drawing.Point(334, 52);
            this.keyTextBox5.MaxLength = 5;
            this.keyTextBox5.Name = "keyTextBox5";
            this.keyTextBox5.Size = new System.Drawing.Size(64, 22);
            this.keyTextBox5.TabIndex = 5;
            this.keyTextBox5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(218, 95);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(90, 28);
            this.okButton.TabIndex = 6;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(318, 95);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(90, 28);
            this.cancelButton.TabIndex = 7;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // LicenseKeyDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(420, 135);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.keyTextBox5);
            this.Controls.Add(this.dashLabel4);
            this.Controls.Add(this.keyTextBox4);
            this.Controls.Add(this.dashLabel3);
            this.Controls.Add(this.keyTextBox3);
            this.Controls.Add(this.dashLabel2);
            this.Controls.Add(this.keyTextBox2);
            this.Controls.Add(this.dashLabel1);
            this.Controls.Add(this.keyTextBox1);
            this.Controls.Add(this.promptLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenseKeyDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Enter License Key";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label promptLabel;
        private global::ScreenArchitect.Dialogs.PasteableTextBox keyTextBox1;
        private System.Windows.Forms.Label dashLabel1;
        private global::ScreenArchitect.Dialogs.PasteableTextBox keyTextBox2;
        private System.Windows.Forms.Label dashLabel2;
        private global::ScreenArchitect.Dialogs.PasteableTextBox keyTextBox3;
        private System.Windows.Forms.Label dashLabel3;
        private global::ScreenArchitect.Dialogs.PasteableTextBox keyTextBox4;
        private System.Windows.Forms.Label dashLabel4;
        private global::ScreenArchitect.Dialogs.PasteableTextBox keyTextBox5;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Controls
{
    partial class LinkEditorForm
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.urlRadioButton = new System.Windows.Forms.RadioButton();
            this.urlTextBox = new System.Windows.Forms.TextBox();
            this.screenRadioButton = new System.Windows.Forms.RadioButton();
            this.screenNameTextBox = new System.Windows.Forms.TextBox();
            this.selectScreenButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.noLinkButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // urlRadioButton
            // 
            this.urlRadioButton.AutoSize = true;
            this.urlRadioButton.Location = new System.Drawing.Point(12, 32);
            this.urlRadioButton.Name = "urlRadioButton";
            this.urlRadioButton.Size = new System.Drawing.Size(38, 17);
            this.urlRadioButton.TabIndex = 3;
            this.urlRadioButton.TabStop = true;
            this.urlRadioButton.Text = "Url";
            this.urlRadioButton.UseVisualStyleBackColor = true;
            this.urlRadioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // urlTextBox
            // 
            this.urlTextBox.Location = new System.Drawing.Point(77, 31);
            this.urlTextBox.Name = "urlTextBox";
            this.urlTextBox.Size = new System.Drawing.Size(267, 20);
            this.urlTextBox.TabIndex = 4;
            this.urlTextBox.TextChanged += new System.EventHandler(this.urlTextBox_TextChanged);
            // 
            // screenRadioButton
            // 
            this.screenRadioButton.AutoSize = true;
            this.screenRadioButton.Location = new System.Drawing.Point(12, 9);
            this.screenRadioButton.Name = "screenRadioButton";
            this.screenRadioButton.Size = new System.Drawing.Size(59, 17);
            this.screenRadioButton.TabIndex = 0;
            this.screenRadioButton.TabStop = true;
            this.screenRadioButton.Text = "Screen";
            this.screenRadioButton.UseVisualStyleBackColor = true;
            this.screenRadioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // screenNameTextBox
            // 
            this.screenNameTextBox.Location = new System.Drawing.Point(77, 8);
            this.screenNameTextBox.Name = "screenNameTextBox";
            this.screenNameTextBox.ReadOnly = true;
            this.screenNameTextBox.Size = new System.Drawing.Size(239, 20);
            this.screenNameTextBox.TabIndex = 1;
            // 
            // selectScreenButton
            // 
            this.selectScreenButton.Location = new System.Drawing.Point(317, 8);
            this.selectScreenButton.Name = "selectScreenButton";
            this.selectScreenButton.Size = new System.Drawing.Size(27, 20);
            this.selectScreenButton.TabIndex = 2;
            this.selectScreenButton.Text = "...";
            this.selectScreenButton.UseVisualStyleBackColor = true;
            this.selectScreenButton.Click += new System.EventHandler(this.selectScreenButton_Click);
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(107, 57);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 5;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(269, 57);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 6;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // noLinkButton
            // 
            this.noLinkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.noLinkButton.Location = new System.Drawing.Point(188, 57);
            this.noLinkButton.Name = "noLinkButton";
            this.noLinkButton.Size = new System.Drawing.Size(75, 23);
            this.noLinkButton.TabIndex = 7;
            this.noLinkButton.Text = "No Link";
            this.noLinkButton.UseVisualStyleBackColor = true;
            this.noLinkButton.Click += new System.EventHandler(this.noLinkButton_Click);
            // 
            // LinkEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(360, 100);
            this.Controls.Add(this.noLinkButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.selectScreenButton);
            this.Controls.Add(this.screenNameTextBox);
            this.Controls.Add(this.screenRadioButton);
            this.Controls.Add(this.urlTextBox);
            this.Controls.Add(this.urlRadioButton);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(376, 136);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(376, 136);
            this.Name = "LinkEditorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Link Details...";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.RadioButton urlRadioButton;
        private System.Windows.Forms.TextBox urlTextBox;
        private System.Windows.Forms.RadioButton screenRadioButton;
        private System.Windows.Forms.TextBox screenNameTextBox;
        private System.Windows.Forms.Button selectScreenButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button noLinkButton;
    }
}

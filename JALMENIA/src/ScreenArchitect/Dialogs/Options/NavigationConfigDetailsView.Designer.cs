namespace ScreenArchitect.Dialogs.Options
{
    partial class NavigationConfigDetailsView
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
            this.informationFlowGroupBox = new System.Windows.Forms.GroupBox();
            this.dontGenerateRadioButton = new System.Windows.Forms.RadioButton();
            this.fromControlRadioButton = new System.Windows.Forms.RadioButton();
            this.fromScreenRadioButton = new System.Windows.Forms.RadioButton();
            this.informationFlowGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // informationFlowGroupBox
            // 
            this.informationFlowGroupBox.Controls.Add(this.dontGenerateRadioButton);
            this.informationFlowGroupBox.Controls.Add(this.fromControlRadioButton);
            this.informationFlowGroupBox.Controls.Add(this.fromScreenRadioButton);
            this.informationFlowGroupBox.Location = new System.Drawing.Point(12, 12);
            this.informationFlowGroupBox.Name = "informationFlowGroupBox";
            this.informationFlowGroupBox.Size = new System.Drawing.Size(360, 110);
            this.informationFlowGroupBox.TabIndex = 0;
            this.informationFlowGroupBox.TabStop = false;
            this.informationFlowGroupBox.Text = "Information flows of screen links";
            // 
            // dontGenerateRadioButton
            // 
            this.dontGenerateRadioButton.Location = new System.Drawing.Point(12, 22);
            this.dontGenerateRadioButton.Name = "dontGenerateRadioButton";
            this.dontGenerateRadioButton.Size = new System.Drawing.Size(336, 20);
            this.dontGenerateRadioButton.TabIndex = 0;
            this.dontGenerateRadioButton.Text = "Don't generate";
            this.dontGenerateRadioButton.UseVisualStyleBackColor = true;
            // 
            // fromControlRadioButton
            // 
            this.fromControlRadioButton.Location = new System.Drawing.Point(12, 50);
            this.fromControlRadioButton.Name = "fromControlRadioButton";
            this.fromControlRadioButton.Size = new System.Drawing.Size(336, 20);
            this.fromControlRadioButton.TabIndex = 1;
            this.fromControlRadioButton.Text = "Generate, with the flow from the control";
            this.fromControlRadioButton.UseVisualStyleBackColor = true;
            // 
            // fromScreenRadioButton
            // 
            this.fromScreenRadioButton.Location = new System.Drawing.Point(12, 78);
            this.fromScreenRadioButton.Name = "fromScreenRadioButton";
            this.fromScreenRadioButton.Size = new System.Drawing.Size(336, 20);
            this.fromScreenRadioButton.TabIndex = 2;
            this.fromScreenRadioButton.Text = "Generate, with the flow from the screen";
            this.fromScreenRadioButton.UseVisualStyleBackColor = true;
            // 
            // NavigationConfigDetailsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.informationFlowGroupBox);
            this.Name = "NavigationConfigDetailsView";
            this.Size = new System.Drawing.Size(384, 206);
            this.informationFlowGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox informationFlowGroupBox;
        private System.Windows.Forms.RadioButton dontGenerateRadioButton;
        private System.Windows.Forms.RadioButton fromControlRadioButton;
        private System.Windows.Forms.RadioButton fromScreenRadioButton;
    }
}

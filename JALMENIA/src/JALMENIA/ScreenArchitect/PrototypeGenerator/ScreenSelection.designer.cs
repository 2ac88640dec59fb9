namespace JALMENIA.ScreenArchitect.PrototypeGenerator
{
    partial class ScreenSelection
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
            this.screensList = new System.Windows.Forms.CheckedListBox();
            this.outputGroupBox = new System.Windows.Forms.GroupBox();
            this.outputGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // screensList
            // 
            this.screensList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.screensList.FormattingEnabled = true;
            this.screensList.Location = new System.Drawing.Point(10, 23);
            this.screensList.Margin = new System.Windows.Forms.Padding(10);
            this.screensList.Name = "screensList";
            this.screensList.Size = new System.Drawing.Size(575, 469);
            this.screensList.TabIndex = 0;
            // 
            // outputGroupBox
            // 
            this.outputGroupBox.Controls.Add(this.screensList);
            this.outputGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.outputGroupBox.Location = new System.Drawing.Point(0, 0);
            this.outputGroupBox.Name = "outputGroupBox";
            this.outputGroupBox.Padding = new System.Windows.Forms.Padding(10);
            this.outputGroupBox.Size = new System.Drawing.Size(595, 511);
            this.outputGroupBox.TabIndex = 1;
            this.outputGroupBox.TabStop = false;
            this.outputGroupBox.Text = "Targets...";
            // 
            // ScreenSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.outputGroupBox);
            this.Name = "ScreenSelection";
            this.Size = new System.Drawing.Size(595, 511);
            this.outputGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckedListBox screensList;
        private System.Windows.Forms.GroupBox outputGroupBox;
    }
}

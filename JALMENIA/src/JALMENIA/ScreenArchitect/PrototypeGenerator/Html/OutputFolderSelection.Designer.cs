namespace JALMENIA.ScreenArchitect.PrototypeGenerator.Html
{
	partial class OutputFolderSelection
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

		private void InitializeComponent()
		{
			this.outputGroupBox = new System.Windows.Forms.GroupBox();
			this.outputPathTextBox = new System.Windows.Forms.TextBox();
			this.browseButton = new System.Windows.Forms.Button();
			this.outputGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// outputGroupBox
			// 
			this.outputGroupBox.Controls.Add(this.outputPathTextBox);
			this.outputGroupBox.Controls.Add(this.browseButton);
			this.outputGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.outputGroupBox.Location = new System.Drawing.Point(0, 0);
			this.outputGroupBox.Name = "outputGroupBox";
			this.outputGroupBox.Size = new System.Drawing.Size(595, 60);
			this.outputGroupBox.TabIndex = 0;
			this.outputGroupBox.TabStop = false;
			this.outputGroupBox.Text = "Output folder";
			// 
			// outputPathTextBox
			// 
			this.outputPathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.outputPathTextBox.Location = new System.Drawing.Point(10, 24);
			this.outputPathTextBox.Name = "outputPathTextBox";
			this.outputPathTextBox.Size = new System.Drawing.Size(490, 20);
			this.outputPathTextBox.TabIndex = 0;
			// 
			// browseButton
			// 
			this.browseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.browseButton.Location = new System.Drawing.Point(510, 22);
			this.browseButton.Name = "browseButton";
			this.browseButton.Size = new System.Drawing.Size(75, 23);
			this.browseButton.TabIndex = 1;
			this.browseButton.Text = "Browse...";
			this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
			// 
			// OutputFolderSelection
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.outputGroupBox);
			this.Name = "OutputFolderSelection";
			this.Size = new System.Drawing.Size(595, 511);
			this.outputGroupBox.ResumeLayout(false);
			this.outputGroupBox.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.GroupBox outputGroupBox;
		private System.Windows.Forms.TextBox outputPathTextBox;
		private System.Windows.Forms.Button browseButton;
	}
}

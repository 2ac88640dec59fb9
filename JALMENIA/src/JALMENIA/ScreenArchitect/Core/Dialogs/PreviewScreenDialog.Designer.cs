namespace JALMENIA.ScreenArchitect.Core.Dialogs
{
    partial class PreviewScreenDialog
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
            this.previewPictureBox = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // previewPictureBox
            // 
            this.previewPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.previewPictureBox.Name = "previewPictureBox";
            this.previewPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            // 
            // PreviewScreenDialog
            // 
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(700, 540);
            this.Controls.Add(this.previewPictureBox);
            this.Name = "PreviewScreenDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Preview";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PictureBox previewPictureBox;
    }
}

/*
 * A small modal dialog that previews an image and offers Open, OK and Cancel. The caller sets
 * Image before showing the dialog and reads it afterwards. OpenImage replaces the preview's image,
 * so only the dialog result tells whether the user accepted.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JALMENIA.ScreenArchitect.StandardControls.Design
{
    /// <summary>
    /// Shows the image and lets the user pick another file; Image holds the choice when the dialog
    /// closes with OK.
    /// </summary>
    public class ImageEditorForm : Form
    {
        /// <summary>
        /// Zoom scales the image to fit the box while keeping its aspect ratio.
        /// </summary>
        private readonly PictureBox _preview = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, BorderStyle = BorderStyle.FixedSingle };

        public ImageEditorForm()
        {
            Text = "Select Image";
            ClientSize = new Size(400, 330);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;

            // The flow runs right to left, so Cancel, the first control added, sits at the right
            // edge, and the buttons read Open, OK, Cancel from left to right.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var open = new Button { Text = "Open...", AutoSize = true };
            // Open has no DialogResult, so clicking it leaves the dialog open.
            open.Click += (s, e) => OpenImage();
            buttons.Controls.AddRange(new Control[] { cancel, ok, open });
            Controls.Add(_preview);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public Image Image
        {
            get { return _preview.Image; }
            set { _preview.Image = value; }
        }

        private void OpenImage()
        {
            using (var dialog = new OpenFileDialog { Filter = "Image files|*.png;*.jpg;*.jpeg;*.gif;*.bmp|All files|*.*" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Read into memory, so the file is not held open.
                    Image = new Bitmap(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(dialog.FileName)));
                }
            }
        }
    }
}

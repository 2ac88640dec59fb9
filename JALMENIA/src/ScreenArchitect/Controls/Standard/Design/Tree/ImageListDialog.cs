using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using ScreenArchitect.Controls.Standard.Models.Tree;

namespace ScreenArchitect.Controls.Standard.Design.Tree
{
    /// <summary>
    /// Edits a copy of the tree's icons: images are added from files, renamed in the Name column
    /// and removed; the caller reads Entries and ListImageSize back after OK.
    /// </summary>
    public partial class ImageListDialog : Form
    {
        private BindingList<ImageEntry> _entries = new BindingList<ImageEntry>();

        public ImageListDialog()
        {
            InitializeComponent();
            imagesGrid.AutoGenerateColumns = false;
            imagesGrid.DataSource = _entries;
        }

        public IWindowsFormsEditorService FormsEditorService { get; set; }

        /// <summary>
        /// The list is copied both ways, so the caller may clear the collection it passed in and
        /// refill it from this one.
        /// </summary>
        public ImageEntryCollection Entries
        {
            get
            {
                var entries = new ImageEntryCollection();
                entries.AddRange(_entries);
                return entries;
            }
            set
            {
                _entries = new BindingList<ImageEntry>(new List<ImageEntry>(value));
                imagesGrid.DataSource = _entries;
            }
        }

        public Size ListImageSize
        {
            get { return new Size((int)widthUpDown.Value, (int)heightUpDown.Value); }
            set
            {
                widthUpDown.Value = value.Width;
                heightUpDown.Value = value.Height;
            }
        }

        private void addButton_Click(object sender, System.EventArgs e)
        {
            if (openFileDialog.ShowDialog(this) != DialogResult.OK)
                return;

            foreach (var fileName in openFileDialog.FileNames)
            {
                var entry = new ImageEntry { Name = Path.GetFileNameWithoutExtension(fileName) };
                // The image is copied so that the file is not kept open.
                using (var image = Image.FromFile(fileName))
                {
                    entry.SetImage(new Bitmap(image));
                }
                _entries.Add(entry);
            }
        }

        private void removeButton_Click(object sender, System.EventArgs e)
        {
            foreach (DataGridViewRow row in imagesGrid.SelectedRows)
            {
                _entries.Remove((ImageEntry)row.DataBoundItem);
            }
        }
    }
}

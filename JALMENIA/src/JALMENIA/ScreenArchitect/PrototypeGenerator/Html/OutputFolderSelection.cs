/*
 * Edits a folder path through a text box and a Browse button. OutputPath reads and writes the text
 * box directly, so typed and picked paths end up in one place.
 */
using System;
using System.Windows.Forms;

namespace JALMENIA.ScreenArchitect.PrototypeGenerator.Html
{
	/// <summary>
	/// A folder path, typed or picked with Browse.
	/// </summary>
	public partial class OutputFolderSelection : UserControl
	{
		public OutputFolderSelection()
		{
			InitializeComponent();
		}

		public string OutputPath
		{
			get { return outputPathTextBox.Text; }
			set { outputPathTextBox.Text = value; }
		}

		private void browseButton_Click(object sender, EventArgs e)
		{
			// The dialog opens at the current path, and cancelling it leaves the text unchanged.
			using (FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = OutputPath })
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					OutputPath = dialog.SelectedPath;
				}
			}
		}
	}
}

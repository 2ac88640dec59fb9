using System.Collections.Generic;
using System.Windows.Forms;

namespace JALMENIA.ScreenArchitect.PrototypeGenerator
{
	/// <summary>
	/// Shows each generator option on its own tab, in the given order, with OK and Cancel.
	/// </summary>
	public partial class GeneratorOptions : Form
	{
		private readonly List<AbstractGeneratorOption> _options;
		private readonly List<Control> _editors = new List<Control>();

		public GeneratorOptions(List<AbstractGeneratorOption> options)
		{
			InitializeComponent();
			_options = options;
			foreach (AbstractGeneratorOption option in options)
			{
				Control editor = option.GetEditorControl();
				editor.Dock = DockStyle.Fill;
				_editors.Add(editor);
				tabImages.Images.Add(option.Icon);
				TabPage page = new TabPage(option.Name) { ImageIndex = tabImages.Images.Count - 1 };
				page.Controls.Add(editor);
				optionsTabControl.TabPages.Add(page);
			}
		}

		/// <summary>
		/// Lets every option fill the settings from its editor, in order.
		/// </summary>
		public void Contribute(AbstractGeneratorSettings settings)
		{
			for (int i = 0; i < _options.Count; i++)
			{
				_options[i].Contribute(_editors[i], settings);
			}
		}
	}
}

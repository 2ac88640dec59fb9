/*
 * Supplies the HTML generator's Output tab. GetEditorControl builds a folder selection filled with
 * the path given to the constructor, and Contribute copies that editor's path into the settings.
 */
using System.Drawing;
using System.Windows.Forms;
using ScreenArchitect.Properties;

namespace JALMENIA.ScreenArchitect.PrototypeGenerator.Html
{
	/// <summary>
	/// The "Output" tab: the folder the HTML generator writes to.
	/// </summary>
	public class OutputFolderOption : AbstractGeneratorOption
	{
		private readonly string _outputPath;

		public OutputFolderOption(string outputPath)
		{
			_outputPath = outputPath;
		}

		public override string Name
		{
			get { return "Output"; }
		}

		public override Icon Icon
		{
			get { return Resources.propertiesORoptions; }
		}

		/// <summary>
		/// Both casts expect the editor from GetEditorControl and HtmlGeneratorSettings, and any
		/// other type throws InvalidCastException.
		/// </summary>
		public override void Contribute(Control editorControl, AbstractGeneratorSettings settings)
		{
			((HtmlGeneratorSettings) settings).OutputPath = ((OutputFolderSelection) editorControl).OutputPath;
		}

		public override Control GetEditorControl()
		{
			return new OutputFolderSelection { OutputPath = _outputPath };
		}
	}
}

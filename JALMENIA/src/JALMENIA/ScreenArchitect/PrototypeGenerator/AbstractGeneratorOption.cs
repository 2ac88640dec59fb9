using System.Drawing;
using System.Windows.Forms;
using Castle.Core;
using JALMENIA.Commons.Controls.TabbedOptionsDialog;

namespace JALMENIA.ScreenArchitect.PrototypeGenerator
{
	/// <summary>
	/// Adapter class to make it easier to support
	/// the <see cref="ITabPluginOption"/> interface.
	/// </summary>
	[Transient]
	public abstract class AbstractGeneratorOption
	{
		/// <summary>
		/// The name of the generator option (only used if
		/// it appears on its own, not tabbed together with
		/// other options).
		/// </summary>
		public abstract string Name { get; }

	   public abstract Icon Icon { get; }
	   /// <summary>
	   /// Fills settings from the given editor control.
	   /// </summary>
	   public abstract void Contribute(Control editorControl, AbstractGeneratorSettings settings);
		/// <summary>
		/// Supplies the control the options dialog shows for this option.
		/// </summary>
		public abstract System.Windows.Forms.Control GetEditorControl();
   }
}

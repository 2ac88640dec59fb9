using System.ComponentModel.Design;
using System.Windows.Forms;

namespace JALMENIA.ScreenArchitect.StandardControls.Design.Table
{
	/// <summary>
	/// Provides a menu item that displays a given ComponentDesigner verb in the ComponentDesigner shortcut menu.
	/// </summary>
	public class DesignerVerbToolStripMenuItem : ToolStripMenuItem
	{
		private readonly DesignerVerb verb;

		/// <summary>
		/// Initializes a new instance of the <see cref="DesignerVerbToolStripMenuItem"/> class.
		/// </summary>
		/// <param name="verb">The <see cref="T:System.ComponentModel.Design.DesignerVerb"/> needed to intialize this instance.</param>
		public DesignerVerbToolStripMenuItem(DesignerVerb verb)
		{
			this.verb = verb;
			// Text is copied once here; RefreshItem re-reads only Visible, Enabled and Checked, so
			// a later change to the verb's text is not shown.
			Text = verb.Text;
			RefreshItem();
		}

		/// <summary>
		/// Invokes the command described by this menu item.
		/// </summary>
		/// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
		protected override void OnClick(System.EventArgs e)
		{
			// Invoke our verb
			if (verb != null)
			{
				verb.Invoke();
			}
		}

		/// <summary>
		/// Re-evaluates all visible and enabled states for this menu item.
		/// </summary>
        public void RefreshItem()
		{
			// Nothing here follows the verb's state by itself, so call this again after the verb
			// changes.
			if (verb != null)
			{
				Visible = verb.Visible;
				Enabled = verb.Enabled;
				Checked = verb.Checked;
			}
		}
	}
}

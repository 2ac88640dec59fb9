using System.Drawing;
using System.Windows.Forms;

namespace JALMENIA.Commons.Controls.TabbedOptionsDialog
{
    /// <summary>
    /// One tab of a tabbed options dialog: its title, icon and editor control.
    /// </summary>
    public interface ITabPluginOption
    {
        /// <summary>
        /// Title of the tab.
        /// </summary>
        string Name { get; }

        Icon Icon { get; }

        /// <summary>
        /// The control shown on the tab.
        /// </summary>
        Control GetEditorControl();
    }
}

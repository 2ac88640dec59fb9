using System.Windows.Forms.Design;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design
{
	/// <summary>
	/// Stands in for the framework's internal designer of the same name.
	/// </summary>
	public class ListBoxDesigner : ControlDesigner
	{
	}
}

using System.Windows.Forms.Design;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design
{
	/// <summary>
	/// Stands in for the framework's internal designer of the same name. Its table-layout
	/// behaviour (row and column glyphs, cell drop) is not rebuilt: it needs BehaviorService, which
	/// Mono does not implement.
	/// </summary>
	public class TableLayoutPanelDesigner : ParentControlDesigner
	{
	}
}

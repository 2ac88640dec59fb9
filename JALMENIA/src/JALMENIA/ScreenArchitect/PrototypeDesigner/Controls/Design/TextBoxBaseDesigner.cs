using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design
{
	/// <summary>
	/// Stands in for the framework's internal designer of the same name: a single-line text box
	/// can only be sized horizontally.
	/// </summary>
	public class TextBoxBaseDesigner : ControlDesigner
	{
		public override SelectionRules SelectionRules
		{
			get
			{
				SelectionRules rules = base.SelectionRules;
				if (!((TextBoxBase)Control).Multiline)
				{
					rules &= ~(SelectionRules.TopSizeable | SelectionRules.BottomSizeable);
				}
				return rules;
			}
		}
	}
}

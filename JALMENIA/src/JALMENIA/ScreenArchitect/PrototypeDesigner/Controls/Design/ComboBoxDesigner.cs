using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design
{
	/// <summary>
	/// Stands in for the framework's internal designer of the same name: only a Simple combo box
	/// can be sized vertically.
	/// </summary>
	public class ComboBoxDesigner : ControlDesigner
	{
		public override SelectionRules SelectionRules
		{
			get
			{
				SelectionRules rules = base.SelectionRules;
				if (((ComboBox)Control).DropDownStyle != ComboBoxStyle.Simple)
				{
					rules &= ~(SelectionRules.TopSizeable | SelectionRules.BottomSizeable);
				}
				return rules;
			}
		}
	}
}

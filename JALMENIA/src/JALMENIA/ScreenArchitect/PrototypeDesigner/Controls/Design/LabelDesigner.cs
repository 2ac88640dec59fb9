using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design
{
	/// <summary>
	/// Stands in for the framework's internal designer of the same name: an auto-sized label can
	/// only be moved.
	/// </summary>
	public class LabelDesigner : ControlDesigner
	{
		public override SelectionRules SelectionRules
		{
			get
			{
				SelectionRules rules = base.SelectionRules;
				if (((Label)Control).AutoSize)
				{
					rules &= ~SelectionRules.AllSizeable;
				}
				return rules;
			}
		}
	}
}

/*
 * Tab page model holding child controls and a background colour that defaults to black.
 */
using System.Drawing;

namespace JALMENIA.ScreenArchitect.StandardControls.Models
{
	[System.Serializable]
	public class TabPage : JALMENIA.ScreenArchitect.PrototypeModel.ContainerControl
	{
		private Color      _backColor = Color.Black;


		public Color BackColor { get { return _backColor; } set { _backColor = value; } }


		public override object Clone()
		{
			var clone = (TabPage)MemberwiseClone();
			// Swaps in a copied collection so the clone does not share its child list with the
			// original.
			clone.Controls = (JALMENIA.ScreenArchitect.PrototypeModel.ControlCollection)Controls.Clone();
			return clone;
		}
	}
}

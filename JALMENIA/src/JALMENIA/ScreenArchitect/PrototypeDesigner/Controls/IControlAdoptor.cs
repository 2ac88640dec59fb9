/*
 * Single-method contract for taking in a Windows Forms Control.
 */
using System.Windows.Forms;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Controls
{
	public interface IControlAdoptor
	{
		void AdoptControl(Control control);
	}
}

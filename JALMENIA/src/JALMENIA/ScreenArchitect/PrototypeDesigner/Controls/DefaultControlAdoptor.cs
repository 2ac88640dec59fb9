/*
 * IControlAdoptor whose AdoptControl leaves the given control unchanged.
 */
using System.Windows.Forms;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Controls
{
	public class DefaultControlAdoptor : IControlAdoptor
	{
		public void AdoptControl(Control control)
		{
			// do nothing
		}
	}
}

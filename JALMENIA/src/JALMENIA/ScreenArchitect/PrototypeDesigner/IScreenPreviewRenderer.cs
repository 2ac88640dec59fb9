/*
 * Turns a model Screen into an Image, given a host control; the alias picks the model Screen over
 * the Windows Forms one.
 */
using System.Drawing;
using System.Windows.Forms;
using JALMENIA.ScreenArchitect.PrototypeModel;
using Screen = JALMENIA.ScreenArchitect.PrototypeModel.Screen;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner
{
	public interface IScreenPreviewRenderer
	{
		/// <summary>
		/// Control is fully qualified here because PrototypeModel is imported as well.
		/// </summary>
		Image RenderScreen(System.Windows.Forms.Control hostControl, Screen screen);
	}
}

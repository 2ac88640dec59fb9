using System.Drawing;
using System.Windows.Forms;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner
{
	/// <summary>
	/// Renders a screen to an image, using a host control as the drawing surface.
	/// </summary>
	public interface IScreenPreviewRenderer
	{
		Image RenderScreen(Control hostControl, Screen screen);
	}
}

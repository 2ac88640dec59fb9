/*
 * Screen picker: create a dialog, optionally given a Screen, then read the chosen Screen back from
 * that form.
 */
using System.Windows.Forms;
using JALMENIA.ScreenArchitect.PrototypeModel;
using Screen = JALMENIA.ScreenArchitect.PrototypeModel.Screen;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Services
{
	public interface IScreenSelectorService
	{
		Form CreateDialog();

		Form CreateDialog(Screen screen);

		Screen GetSelectedScreen(Form form);
	}
}

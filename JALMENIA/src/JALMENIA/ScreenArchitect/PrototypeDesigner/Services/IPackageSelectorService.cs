/*
 * Two-step package picker: CreateDialog builds the form, and GetSelectedPackage later reads the
 * chosen Package back from that form.
 */
using System.Windows.Forms;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Services
{
	public interface IPackageSelectorService
	{
		Form CreateDialog();

		Package GetSelectedPackage(Form form);
	}
}

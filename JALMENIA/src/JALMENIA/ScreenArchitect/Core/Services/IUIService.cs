using System.Windows.Forms;

namespace JALMENIA.ScreenArchitect.Core.Services
{
	/// <summary>
	/// Exposes services for showing dialogs in JALMENIA. The interface is a subset of .NET designer's <see cref="IUIService"/>.
	/// </summary>
	public interface IUIService
	{
		/// <summary>
		/// Shows a custom dialog.
		/// </summary>
		DialogResult ShowDialog(Form dialog);

		/// <summary>
		/// Shows an error dialog.
		/// </summary>
		void ShowErrorMessage(string caption, string message);

		/// <summary>
		/// Shows a message dialog.
		/// </summary>
		void ShowMessage(string caption, string message);
	}
}

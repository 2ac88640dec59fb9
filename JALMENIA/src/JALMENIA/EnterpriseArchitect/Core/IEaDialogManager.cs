using System;
using System.Windows.Forms;

namespace JALMENIA.EnterpriseArchitect.Core
{
	public interface IEaDialogManager
	{
		/// <summary>
		/// Call RTB plugin to display the notes dialog for the specified
		/// package.
		/// </summary>
		/// <param name="packageGuid">EA Package for which to show the editor</param>
		/// <param name="dialogClosed">Callback to invoke when dialog closed</param>
		void ShowRtfDialog(
			IWin32Window owner, 
			Guid packageGuid, 
			Action dialogClosed
			);

		/// <summary>
		/// Calls EA package properties dialog.
		/// </summary>
		/// <param name="packageGuid">Package for which to show the properties dialog</param>
		/// <param name="dialogClosed">Callback to invoke when dialog closed</param>
		void ShowPackagePropertiesDialog(
			IWin32Window owner, 
			Guid packageGuid, 
			Action dialogClosed
			);

		/// <summary>
		/// Calls the specified element's properties dialog.
		/// </summary>
		void ShowElementPropertiesDialog(
			IWin32Window owner,
			Guid elementGuid,
			Action dialogClosed
			);
	}
}

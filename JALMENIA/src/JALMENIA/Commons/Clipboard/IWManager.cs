/*
 * Declares a callback type shaped like a Win32 window procedure: window handle, message, two
 * message parameters, int result.
 */
namespace JALMENIA.Commons.Clipboard
{
	public delegate int WindowProcDelegate(System.IntPtr hw, System.IntPtr uMsg, System.IntPtr wParam, System.IntPtr lParam);
}

/*
 * Interop shapes: a rectangle of four integer edges and a small set of window-message numbers.
 */
namespace JALMENIA.Commons.Controls
{
	public struct RECT
	{
		public int bottom;
		public int left;
		public int right;
		public int top;
	}

	public enum WndMessage
	{
		WM_INITDIALOG = 272,
		WM_UNKNOWINIT = 295
	}
}

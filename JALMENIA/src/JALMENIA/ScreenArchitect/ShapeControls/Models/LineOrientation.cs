/*
 * Direction a line runs: Vertical, which is the default zero value, or Horizontal.
 */
namespace JALMENIA.ScreenArchitect.ShapeControls.Models
{
	public enum LineOrientation
	{
		Vertical,
		Horizontal
	}
}

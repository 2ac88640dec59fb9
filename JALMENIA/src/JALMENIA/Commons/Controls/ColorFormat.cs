/*
 * Two ways a color value can be expressed: by name, or as ARGB components.
 */
namespace JALMENIA.Commons.Controls
{
	public enum ColorFormat
	{
		NamedColor,
		ARGBColor
	}
}

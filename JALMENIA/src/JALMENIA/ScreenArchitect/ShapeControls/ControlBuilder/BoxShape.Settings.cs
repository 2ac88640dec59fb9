/*
 * Tagged-value names for shape controls, covering colors, font, line settings, padding and text
 * layout; each value equals its member name. BackColor, Font, ForeColor and TextAlign use the same
 * strings as the standard-controls TaggedValueNames.
 */
using JALMENIA.ScreenArchitect.PrototypeModel;
using Screen = JALMENIA.ScreenArchitect.PrototypeModel.Screen;

namespace JALMENIA.ScreenArchitect.ShapeControls.ControlBuilder
{
	public static class TaggedValueNames
	{
		public const string BackColor = "BackColor";
		public const string Font = "Font";
		public const string ForeColor = "ForeColor";
		public const string LineOrientation = "LineOrientation";
		public const string LineWidth = "LineWidth";
		public const string Padding = "Padding";
		public const string TextAlign = "TextAlign";
		public const string TextColor = "TextColor";
        public const string TextPadding = "TextPadding";
	}
}

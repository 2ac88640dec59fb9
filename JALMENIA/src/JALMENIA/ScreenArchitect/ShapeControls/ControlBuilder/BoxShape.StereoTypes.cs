using JALMENIA.ScreenArchitect.PrototypeModel;
using Screen = JALMENIA.ScreenArchitect.PrototypeModel.Screen;

namespace JALMENIA.ScreenArchitect.ShapeControls.ControlBuilder
{
	/// <summary>
	/// Defines constants associated with the stereotype values associated with the artifacts created in EA.
	/// </summary>
	public static class Stereotypes
	{
		/// <summary>
		/// Stereotype for <see cref="BoxShape"/> artifacts.
		/// </summary>
		public const string BoxShape = @"ScreenArchitect.BoxShape";

		/// <summary>
		/// Stereotype for <see cref="LineShape"/> artifacts.
		/// </summary>
		public const string LineShape = @"ScreenArchitect.LineShape";

		/// <summary>
		/// Stereotype for <see cref="PlaceholderShape"/> artifacts.
		/// </summary>
		public const string PlaceholderShape = @"ScreenArchitect.PlaceholderShape";
	}
}

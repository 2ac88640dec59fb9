namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design
{
	/// <summary>
	/// Default sizes in pixels for new shapes and controls; a box starts at 96 by 96.
	/// </summary>
	public static class ControlDefaults
	{
		public const int BoxHeight = 96;
		public const int BoxWidth = 96;
		public const int LineHeight = 100;
		public const int LineWidth = 100;
		public const int Width = 120;
	}
}

/*
 * Tagged-value name constants for standard controls, each string matching its member name. A class
 * with the same name sits in the shape-controls namespace, so a file that imports both namespaces
 * must qualify which one it means.
 */
using System.Drawing;
using EA;
using JALMENIA.ScreenArchitect.PrototypeModel;
using File = System.IO.File;
using Screen = JALMENIA.ScreenArchitect.PrototypeModel.Screen;

namespace JALMENIA.ScreenArchitect.StandardControls.ControlBuilder
{
	public static class TaggedValueNames
	{
		public const  string ExcludeFromPreview = "ExcludeFromPreview";
		public const string BackColor = "BackColor";
		public const string Checked = "Checked";
		public const string Font = "Font";
		public const string ForeColor = "ForeColor";
		public const string Image = "Image";
		public const string IsMultiline = "IsMultiline";
		public const string Items = "Items";
		public const string SelectedItem = "SelectedItem";
		public const string TextAlign = "TextAlign";
	}
}

/*
 * Collects the stereotype strings that the element contributors stamp on repository elements, one
 * per standard control kind. TabPageToElementContributor and the other standard contributors hand
 * one to their base constructor, while TableToElementContributor assigns Table directly.
 */
namespace JALMENIA.ScreenArchitect.StandardControls.ControlBuilder
{
    public static class Stereotypes
    {
        public const string Button = "ScreenArchitect.Button";
        public const string CheckBox = "ScreenArchitect.CheckBox";
        public const string ComboBox = "ScreenArchitect.ComboBox";
        public const string Grid = "ScreenArchitect.Grid";
        public const string GroupBox = "GroupBox";
        public const string Image = "ScreenArchitect.Image";
        public const string Label = "ScreenArchitect.Label";
        public const string LinkLabel = "ScreenArchitect.LinkLabel";
        public const string ListBox = "ScreenArchitect.ListBox";
        public const string Panel = "ScreenArchitect.Panel";
        public const string RadioButton = "ScreenArchitect.RadioButton";
        public const string Table = "ScreenArchitect.Table";
        public const string TabPage = "ScreenArchitect.TabPage";
        public const string TabSet = "ScreenArchitect.TabSet";
        public const string TextBox = "ScreenArchitect.TextBox";
        /// <summary>
        /// Note, Tree and TransparentLink are static fields rather than constants, so they are read
        /// at run time and cannot serve as case labels or attribute arguments.
        /// </summary>
        public static string Note = "ScreenArchitect.Note";
        public static string Tree = "ScreenArchitect.Tree";
        public static string TransparentLink = "ScreenArchitect.TransparentLink";
    }
}

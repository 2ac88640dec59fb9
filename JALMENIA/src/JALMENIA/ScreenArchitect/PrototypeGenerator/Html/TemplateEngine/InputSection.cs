using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine
{
    /// <summary>
    /// An input element of the given type.
    /// </summary>
    public class InputSection : TagSection
    {
        public InputSection(string type) : base("input")
        {
            base.Attr("type", type);
        }

        public InputSection Value(string value)
        {
            base.Attr("value", value);
            return this;
        }

        /// <summary>
        /// Drops width and height, so the browser sizes the input itself (check boxes, radio buttons).
        /// </summary>
        public InputSection RemoveSize()
        {
            Style.Attr("width", null).Attr("height", null);
            return this;
        }

        public InputSection Checked(bool isChecked)
        {
            IfAttr(isChecked, "checked", "checked");
            return this;
        }

        public new InputSection Attr(string name, object value)
        {
            base.Attr(name, value);
            return this;
        }

        public new InputSection ForFormControl(Control control)
        {
            base.ForFormControl(control);
            return this;
        }
    }
}

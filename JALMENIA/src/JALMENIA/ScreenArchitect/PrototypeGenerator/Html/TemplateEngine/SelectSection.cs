using System;
using System.Collections;
using System.Drawing;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine
{
    /// <summary>
    /// A select element with its options.
    /// </summary>
    public class SelectSection : TagSection
    {
        public SelectSection() : base("select")
        {
        }

        public SelectSection AllowMultiple(bool allowMultiple)
        {
            IfAttr(allowMultiple, "multiple", "multiple");
            return this;
        }

        public SelectSection WithSize(Size size)
        {
            Size(size);
            return this;
        }

        /// <summary>
        /// One option per item, showing its text; the item equal to selected is preselected.
        /// </summary>
        public SelectSection Options(IEnumerable items, object selected)
        {
            foreach (object item in items)
            {
                Tag("option").IfAttr(Equals(item, selected), "selected", "selected").AppendLiteral(Convert.ToString(item));
            }
            return this;
        }

        public new SelectSection ForFormControl(Control control)
        {
            base.ForFormControl(control);
            return this;
        }
    }
}

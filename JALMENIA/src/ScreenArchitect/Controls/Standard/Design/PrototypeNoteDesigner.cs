/*
 * Designer for the note: after the base ControlDesigner filtering, it filters the property grid by
 * the names Text and ExcludeFromPreview.
 */
using System.Collections;
using System.Windows.Forms.Design;

namespace ScreenArchitect.Controls.Standard.Design
{
    internal class PrototypeNoteDesigner : ControlDesigner
    {
        protected override void PreFilterProperties(IDictionary properties)
        {
            base.PreFilterProperties(properties);
            JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design.PropertyPruner.Prune(properties, "Text", "ExcludeFromPreview");
        }
    }
}

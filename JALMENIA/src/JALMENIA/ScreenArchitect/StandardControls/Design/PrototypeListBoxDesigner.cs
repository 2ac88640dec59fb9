/*
 * Designer for the prototype list box: after the base ListBoxDesigner filtering, it filters the
 * property grid by the names ListItems and Enabled.
 */
using System.Collections;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design;

namespace JALMENIA.ScreenArchitect.StandardControls.Design
{
    internal class PrototypeListBoxDesigner : ListBoxDesigner
    {
        protected override void PreFilterProperties(IDictionary properties)
        {
            base.PreFilterProperties(properties);
            PrototypeDesigner.Controls.Design.PropertyPruner.Prune(properties, "ListItems", "Enabled");
        }
    }
}

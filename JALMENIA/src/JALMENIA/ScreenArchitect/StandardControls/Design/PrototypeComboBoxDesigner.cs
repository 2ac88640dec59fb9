/*
 * Combo box designer that passes ListItems, SelectedItem and Enabled to PropertyPruner.Prune and
 * passes Text to PropertyPruner.HideProperty.
 */
using System.Collections;
using System.Windows.Forms.Design;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design;

namespace JALMENIA.ScreenArchitect.StandardControls.Design
{
    public class PrototypeComboBoxDesigner : ComboBoxDesigner
    {
        
        #region Design Time Properties
        
        protected override void PreFilterProperties(IDictionary properties) {
            // Base filtering runs first, so pruning acts on the set the base designer produces.
            base.PreFilterProperties(properties);
            PropertyPruner.Prune(properties, new[] { "ListItems", "SelectedItem", "Enabled" });
            PropertyPruner.HideProperty(properties, "Text");
        }
        
        #endregion

    }
}

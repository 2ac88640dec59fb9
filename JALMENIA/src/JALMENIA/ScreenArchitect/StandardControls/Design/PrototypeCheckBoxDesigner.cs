/*
 * Designer for the prototype check box: after the base designer filters the design-time
 * properties, it passes the Checked and Enabled names to PropertyPruner.Prune.
 */
using System.Collections;
using System.Windows.Forms.Design;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design;

namespace JALMENIA.ScreenArchitect.StandardControls.Design
{
    public class PrototypeCheckBoxDesigner : ButtonBaseDesigner {
        
        #region Design Time Properties
        
        protected override void PreFilterProperties(IDictionary properties) {
            base.PreFilterProperties(properties);
            PropertyPruner.Prune(properties, new[] { "Checked", "Enabled" });
        }

        #endregion
        
    }
}

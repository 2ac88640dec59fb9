/*
 * Designer for a button-style prototype control. It offers one action list built from the designed
 * component. After the base designer has filtered the design-time properties, it passes the Link
 * and Enabled names to PropertyPruner.Prune.
 */
using System.Collections;
using System.ComponentModel.Design;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design;

namespace JALMENIA.ScreenArchitect.StandardControls.Design {

    public class PrototypeButtonDesigner : ButtonBaseDesigner {

        private DesignerActionListCollection _actions;

        public override DesignerActionListCollection ActionLists
        {
            get {
                // The collection is built on the first request and then reused for later requests.
                if (_actions == null) {
                    _actions = new DesignerActionListCollection();
                    _actions.Add(new PrototypeDesigner.Controls.LinkableDesignerActionList(Component));
                }

                return _actions;
            }
        }

        #region Design Time Properties

        protected override void PreFilterProperties(IDictionary properties) {
            base.PreFilterProperties(properties);
            PropertyPruner.Prune(properties, new[] { "Link", "Enabled" });
        }

        #endregion

    }

}

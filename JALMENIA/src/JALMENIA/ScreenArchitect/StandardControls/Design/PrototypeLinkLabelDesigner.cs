/*
 * Designer for the link label: it offers one LinkableDesignerActionList for the component as its
 * smart-tag actions, and it filters the property grid by the names Link, Color, Font and
 * TextAlign.
 */
using System.Collections;
using System.ComponentModel.Design;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design;

namespace JALMENIA.ScreenArchitect.StandardControls.Design
{
    internal class PrototypeLinkLabelDesigner : LabelDesigner
    {
        private DesignerActionListCollection _actions;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // The collection is built on the first request, and the same instance is returned
                // on every later call.
                if (_actions == null)
                {
                    _actions = new DesignerActionListCollection();
                    _actions.Add(new LinkableDesignerActionList(Component));
                }

                return _actions;
            }
        }

        protected override void PreFilterProperties(IDictionary properties)
        {
            base.PreFilterProperties(properties);
            PrototypeDesigner.Controls.Design.PropertyPruner.Prune(properties, "Link", "Color", "Font", "TextAlign");
        }
    }
}

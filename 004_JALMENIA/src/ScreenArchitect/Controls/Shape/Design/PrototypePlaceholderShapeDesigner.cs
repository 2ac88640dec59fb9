using System.Collections;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design;

namespace ScreenArchitect.Controls.Shape.Design
{
    /// <summary>
    /// Shows only the text and the link, and the link action.
    /// </summary>
    internal class PrototypePlaceholderShapeDesigner : ControlDesigner
    {
        private DesignerActionListCollection _actions;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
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
            PropertyPruner.Prune(properties, "Link");
        }
    }
}

using System.Collections;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design;

namespace ScreenArchitect.Controls.Shape.Design
{
    /// <summary>
    /// Shows only the properties the box model keeps, and the link action.
    /// </summary>
    internal class PrototypeBoxShapeDesigner : ControlDesigner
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

        /// <summary>
        /// The properties, besides those every control keeps, that stay in the property grid.
        /// </summary>
        protected virtual string[] KeptProperties
        {
            get { return new[] { "Link", "ForeColor", "BackColor", "TextColor", "Font", "TextAlign", "Padding", "TextPadding" }; }
        }

        protected override void PreFilterProperties(IDictionary properties)
        {
            base.PreFilterProperties(properties);
            PropertyPruner.Prune(properties, KeptProperties);
        }
    }
}

/*
 * Designer action list that shows a component's Link as a Navigation property, edited with
 * LinkEditor. Reads go straight to the component cast to ILinkable. Writes go through the
 * component's PropertyDescriptor rather than direct assignment.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel.Design;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Controls {
    public class LinkableDesignerActionList : DesignerActionList {
        public LinkableDesignerActionList(IComponent component) : base(component) {}

        #region designer action properties

        [Description("The screen or web url that will be navigated to when this element is clicked in the generated prototype")]
        [Editor(typeof(LinkEditor), typeof(UITypeEditor))]
        [Category("Navigation")]
        public Link Link {
            get { return Linkable.Link; }
            set { SetProperty("Link", value); }
        }

        /// <summary>
        /// The component must implement ILinkable, or this cast throws.
        /// </summary>
        private ILinkable Linkable {
            get { return (ILinkable) Component; }
        }

        /// <summary>
        /// The descriptor collection returns null for an unknown property name, so SetValue would
        /// then throw.
        /// </summary>
        public void SetProperty( string propertyName, object value ) {
            PropertyDescriptor property = TypeDescriptor.GetProperties(Linkable)[propertyName];
            property.SetValue(Linkable, value);
        }

        #endregion
    }
}

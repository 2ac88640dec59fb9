/*
 * Shows a TextBox's Multiline setting as a smart-tag checkbox: the getter reads the control
 * directly, the setter goes through the type descriptor, and GetSortedActionItems publishes the
 * single item bound to it.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design {
    public class TextBoxActionList : DesignerActionList {
        /// <summary>
        /// The designer's component must be a TextBox, because Multiline casts to one.
        /// </summary>
        public TextBoxActionList( TextBoxDesigner designer ) : base( designer.Component ) {}

        #region designer action properties

        public bool Multiline {
            get { return ( (TextBox) Component ).Multiline; }
            set {
                // Setting through the PropertyDescriptor instead of the TextBox directly raises
                // the designer's change notifications, so undo and serialization see the change.
                PropertyDescriptor property = TypeDescriptor.GetProperties( Component )[ "Multiline" ];
                property.SetValue( Component, value );
            }
        }

        #endregion

        public override DesignerActionItemCollection GetSortedActionItems() {
            // The first argument must equal the property name, since the panel binds to it by
            // name.
            return new DesignerActionItemCollection {
                new DesignerActionPropertyItem("Multiline", "Multiline", "Properties","Toggle Multi-line mode")
            };
        }
    }
}

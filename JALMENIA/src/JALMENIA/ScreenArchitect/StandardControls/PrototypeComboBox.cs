/*
 * Combo box for prototype screens whose items are edited as one design-time property instead of
 * through Items. ListItems copies Items out on read, replaces them on write and shows the first
 * item as the text. SelectedItem narrows the base property to strings and treats an empty value as
 * no selection. The constructor sets owner drawing, an editable drop-down style and the default
 * width, then hands the control to the resolved IControlAdoptor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using JALMENIA.Commons;
using JALMENIA.Commons.Controls;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design;
using JALMENIA.ScreenArchitect.StandardControls.Design;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls {

    [Designer(typeof(PrototypeComboBoxDesigner))]
    [ToolboxName("ComboBox")]
    [ToolboxBitmap(typeof(ComboBox))]
    [Model(typeof(ComboBoxControl))]
    public class PrototypeComboBox : ComboBox, IArtifactReference
    {
        private Guid _artifactId = Guid.NewGuid();
        public PrototypeComboBox() {
            DrawMode = DrawMode.OwnerDrawFixed;
            DropDownStyle = ComboBoxStyle.DropDown;
            Size = new System.Drawing.Size(ControlDefaults.Width, Size.Height);

            IoC.Resolve<IControlAdoptor>().AdoptControl(this);
        }

        #region Designable Properties

        [Category("Contents")]
        [Description("The list of items to be displayed in this control")]
        [Editor(typeof (ListEditor), typeof (UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ItemList<string> ListItems
        {
            // Returns a new copy on each read, so changing the returned list does not change
            // Items; the edited list has to be assigned back.
            get {
                var list = new ItemList<string>();
                foreach(string item in Items) {
                    list.Add(item);
                }
                return list;
            }
            set {
                // A write replaces the whole list: Items is cleared first, and a null value leaves
                // it empty.
                using(new WithoutLayout(this)) {
                    Items.Clear();
                    if (value != null) {
                        foreach (var item in value) {
                            Items.Add(item);
                        }
                        // For example, assigning ["Yes", "No"] shows "Yes" as the text.
                        if(value.Count > 0) {
                            Text = value[0];
                        }
                    }
                }
            }
        }

        
        [Category("Contents")]
        [Description("The list item which will be displayed as selected within the control")]
        [Editor(typeof(ListItemsSelectedValueTypeEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public new string SelectedItem {
            get { return (string)base.SelectedItem; }
            set {
                // Null and the empty string both clear the selection instead of being looked up.
                if(string.IsNullOrEmpty(value)) {
                    base.SelectedItem = null;
                    return;
                }
                base.SelectedItem = value;
            }
        }

        #endregion

        [ReadOnly(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Guid ElementGuid { get; set; }

        public Guid ArtifactId {
            get { return _artifactId; }
            set { _artifactId = value; }
        }


    }
}

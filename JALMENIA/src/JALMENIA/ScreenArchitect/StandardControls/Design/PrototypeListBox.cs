/*
 * List box for prototype screens whose items are edited as one list of strings through ListItems.
 * Reading ListItems copies the current Items into a new ItemList. Writing it clears Items, adds
 * each string and picks the draw mode again, all inside a WithoutLayout scope. SetDrawMode uses
 * fixed owner drawing while the box is empty and normal drawing once it has items.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JALMENIA.Commons;
using JALMENIA.Commons.Controls;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.Design
{
    [Model(typeof(ListBoxControl))]
    [ToolboxName("ListBox")]
    [ToolboxBitmap(typeof(ListBox))]
    [Designer(typeof(PrototypeListBoxDesigner))]
    public class PrototypeListBox : ListBox, IArtifactReference
    {
        private Guid _artifactId = Guid.NewGuid();

        public PrototypeListBox()
        {
            // No items exist yet, so a new box starts in OwnerDrawFixed mode.
            SetDrawMode();
            
            Size = new Size(ControlDefaults.Width, Size.Height);
            IoC.Resolve<IControlAdoptor>().AdoptControl(this);
        }

        [Category("Contents")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("The list of items to be displayed in this control")]
        [Editor(typeof(ListEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public ItemList<string> ListItems
        {
            get
            {
                // A fresh copy is built on every read, so changing the returned list does not
                // touch Items; edits only take effect when the list is assigned back.
                ItemList<string> itemList = new ItemList<string>();
                foreach ( string itemText in Items)
                {
                    itemList.Add(itemText);
                }
                return itemList; 
            }
            set
            {
                using (new WithoutLayout(this))
                {
                    Items.Clear();
                    foreach (var text in value)
                    {
                        Items.Add(text);
                    }
                    // Runs after the items change, so a list emptied to zero items goes back to
                    // owner drawing and a filled one switches to normal drawing.
                    SetDrawMode();
                }
            }
        }

        public Guid ArtifactId
        {
            get { return _artifactId; }
            set { _artifactId = value; }
        }

        [ReadOnly(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Guid ElementGuid { get; set; }
        
        private void SetDrawMode()
        {
            if ( Items.Count > 0)
            {
                DrawMode = DrawMode.Normal;
            }
            else
            {
                DrawMode = DrawMode.OwnerDrawFixed;
            }
        }        
    }
}

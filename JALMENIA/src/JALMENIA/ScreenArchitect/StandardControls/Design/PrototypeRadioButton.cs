/*
 * Radio button for prototype screens that starts with a transparent background at the shared
 * default width and is handed to the resolved IControlAdoptor. It carries a generated artifact id
 * and a read-only element Guid.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using JALMENIA.Commons;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.Design
{
    [ToolboxBitmap(typeof(RadioButton))]
    [ToolboxName("RadioButton")]
    [Designer(typeof(PrototypeRadioButtonDesigner))]
    [Model(typeof(RadioButtonControl))]
    public class PrototypeRadioButton : RadioButton, IArtifactReference
    {
        private Guid _artifactId = Guid.NewGuid();

        public PrototypeRadioButton()
        {
            // Set transparency
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // This works only because the style above enables transparent back colors; with the
            // two lines swapped, this assignment throws.
            BackColor = Color.Transparent;
            Size = new Size(ControlDefaults.Width, Size.Height);
            IoC.Resolve<IControlAdoptor>().AdoptControl(this);
        }
        
        public Guid ArtifactId
        {
            get { return _artifactId; }
            set { _artifactId = value; }
        }

        [ReadOnly(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Guid ElementGuid { get; set; }
    }
}

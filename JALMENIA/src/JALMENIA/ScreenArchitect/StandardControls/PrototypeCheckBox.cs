/*
 * Check box for prototype screens with a transparent background and the default width. It is
 * registered with the resolved IControlAdoptor on construction and carries two Guid identifiers
 * for serialization.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JALMENIA.Commons;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design;
using JALMENIA.ScreenArchitect.StandardControls.Design;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls {

    [Designer(typeof(PrototypeCheckBoxDesigner))]
    [Model(typeof(CheckBoxControl))]
    [ToolboxName("CheckBox")]
    [ToolboxBitmap(typeof(CheckBox))]
    public class PrototypeCheckBox : CheckBox,IArtifactReference
    {
        /// <summary>
        /// Each instance gets a new id unless ArtifactId is assigned later.
        /// </summary>
        private Guid _artifactId = Guid.NewGuid();
        public PrototypeCheckBox() {
            // The style has to be enabled before BackColor is set, because a control rejects a
            // transparent back color without it.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
            Size = new Size(ControlDefaults.Width, Size.Height);

            IoC.Resolve<IControlAdoptor>().AdoptControl(this);
        }

        [ReadOnly(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Guid ElementGuid { get; set; }

        public Guid ArtifactId {
            get { return _artifactId; }
            set { _artifactId = value; }
        }
    }
    
}

/*
 * Group box container for prototype screens. It is never docked, starts at the default width and
 * is handed to the resolved IControlAdoptor when constructed; its designer lets it hold child
 * controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JALMENIA.Commons;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design;
using JALMENIA.ScreenArchitect.StandardControls.Design;

namespace JALMENIA.ScreenArchitect.StandardControls{
    [Designer(typeof(PrototypeGroupBoxDesigner))]
    [Docking(DockingBehavior.Never)]
    [ToolboxName("GroupBox")]
    [ToolboxBitmap(typeof(GroupBox))]
    public class PrototypeGroupBox : GroupBox, IArtifactReference
    {
        /// <summary>
        /// A new id is created for each instance until ArtifactId is assigned; ElementGuid, by
        /// contrast, starts as Guid.Empty.
        /// </summary>
        private Guid _artifactId = Guid.NewGuid();
        public PrototypeGroupBox() {
            Size = new System.Drawing.Size(ControlDefaults.Width, Size.Height);
            IoC.Resolve<IControlAdoptor>().AdoptControl(this);
        }

        public Guid ArtifactId {
            get { return _artifactId; }
            set { _artifactId = value; }
        }

        [ReadOnly(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Guid ElementGuid { get; set; }
    }
    
}

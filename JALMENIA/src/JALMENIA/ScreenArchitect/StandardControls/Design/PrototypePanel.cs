/*
 * Panel container for prototype screens that starts at the shared default width and is handed to
 * the resolved IControlAdoptor. It carries an artifact id and a read-only element Guid, both
 * serialized by the designer, and it never offers docking.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JALMENIA.Commons;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.Design
{

    [Model(typeof(PanelControl))]
    [ToolboxBitmap(typeof(Panel))]
    [Designer(typeof(PrototypePanelDesigner))]
    [Docking(DockingBehavior.Never)]
    [ToolboxName("Panel")]
    public class PrototypePanel : Panel, IArtifactReference
    {
        /// <summary>
        /// A new Guid for each instance; it can be replaced through ArtifactId, which the designer
        /// serializer is told to write.
        /// </summary>
        private Guid _artifactId = Guid.NewGuid();
        public PrototypePanel()
        {

            Size = new Size(ControlDefaults.Width, Size.Height);
            IoC.Resolve<IControlAdoptor>().AdoptControl(this);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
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

/*
 * Text box placed by the prototype designer, with the prototype text box designer attached and a
 * default width from ControlDefaults. Its constructor passes it to the IoC-resolved
 * IControlAdoptor, and each instance gets a new artifact identifier.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using JALMENIA.Commons;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design;
using JALMENIA.ScreenArchitect.StandardControls.Models;
namespace JALMENIA.ScreenArchitect.StandardControls.Design
{
    [Designer(typeof(PrototypeTextBoxDesigner))]
    [ToolboxName("TextBox")]
    [ToolboxBitmap(typeof(TextBox))]
    [Model(typeof(TextBoxControl))]
    public class PrototypeTextBox : TextBox, IArtifactReference
    {
         /// <summary>
         /// Generated for each instance at construction; ArtifactId can overwrite it.
         /// </summary>
         private Guid _artifactId = Guid.NewGuid();

        public PrototypeTextBox()
        {
            Size = new Size(ControlDefaults.Width, Size.Height);

            IoC.Resolve<IControlAdoptor>().AdoptControl(this);
        }

        public Guid ArtifactId
        {
            get { return _artifactId; }
            set { _artifactId = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), ReadOnly(true)]
        public Guid ElementGuid { get; set; }
    }
}

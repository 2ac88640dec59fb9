using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using JALMENIA.Commons;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.Design
{
    /// <summary>
    /// Prototype button can put on a diagram as an element
    /// </summary>
    [ToolboxName("Button")]
    [Designer(typeof(PrototypeButtonDesigner))]
    [Model(typeof(ButtonControl))]
    [ToolboxBitmap(typeof (Button))]
    public class PrototypeButton : Button, IArtifactReference, ILinkable
    {
        /// <summary>
        /// Created lazily by the getter, so Link never returns null even after null is assigned.
        /// </summary>
        private Link _link;
        private Guid _artifactId = Guid.NewGuid();
        /// <summary>
        /// New prototype button
        /// </summary>
        public PrototypeButton()
        {
            // The button registers with the designer through the IoC container, so a resolvable
            // IControlAdoptor must be registered before it is built.
            IoC.Resolve<IControlAdoptor>().AdoptControl(this);
        }

        /// <summary>
        /// Unique ID of this element in the prototype
        /// </summary>
        [ReadOnly(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Guid ElementGuid
        {
            get; set;
        }

        /// <summary>
        /// Unique ID for the artifact this control represents in the project
        /// </summary>
        public Guid ArtifactId
        {
            get { return _artifactId; }
            set { _artifactId = value; }
        }
        #region Implementation of ILinkable

        /// <summary>
        /// How to find another diagram/element to navigate to
        /// </summary>
        [Description("Where the prototype will navigate to when this element is clicked")]
        [Category("Interaction")]
        [Editor(typeof(LinkEditor), typeof(UITypeEditor))]
        [DesignOnly(true)]
        public Link Link
        {
            get
            {
                if (_link == null)
                {
                    _link = new Link();
                }
                return _link;
            }
            set { _link = value; }
        }

        #endregion
    }
}

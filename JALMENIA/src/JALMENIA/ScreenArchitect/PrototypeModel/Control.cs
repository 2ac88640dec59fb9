/*
 * Holds the layout and state shared by designer controls: position, size, text, z-order, lock and
 * anchor settings, plus attached property sets. Enabled starts as true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace JALMENIA.ScreenArchitect.PrototypeModel
{
    /// <summary>
    /// XmlInclude lets XmlSerializer handle ContainerControl and Screen instances wherever a member
    /// typed as Control is serialized.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(ContainerControl))]
    [XmlInclude(typeof(Screen))]
    public abstract class Control : Artifact
    {
        /// <summary>
        /// Starts as an empty collection, but the setter also accepts null.
        /// </summary>
        private AttachedPropertySetCollection _attachedProperties = new AttachedPropertySetCollection();
        private bool _enabled = true;

        public AttachedPropertySetCollection AttachedProperties
        {
            get { return _attachedProperties; }
            set { _attachedProperties = value; }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public Point Location { get; set; }

        public Size Size { get; set; }

        public string Text { get; set; }

        public int ZOrder { get; set; }

		public bool Locked { get; set; }

		public AnchorStyles Anchor { get; set; }
    }
}

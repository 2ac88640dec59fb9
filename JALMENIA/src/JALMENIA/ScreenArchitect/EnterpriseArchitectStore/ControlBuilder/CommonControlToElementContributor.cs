/*
 * Copies the settings shared by every prototype control onto a model element, as tagged values
 * plus one XML property for attached properties. Contribute renames the element if needed, logs
 * it, writes each setting, then either stores the serialized attached properties or clears an
 * earlier stored value. One serializer is kept per contributor and reused for every control.
 */
using System.IO;
using System.Xml.Serialization;
using AlviTec.EnterpriseArchitect.API.Models;
using Castle.Core.Logging;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder
{
    /// <summary>
    /// Writes the settings every control shares onto its model element; it accepts all controls.
    /// </summary>
    public class CommonControlToElementContributor : AbstractControlToElementContributor
    {
        /// <summary>
        /// Built once when the contributor is created and reused by SerializeAttachedProperties for
        /// every control it handles.
        /// </summary>
        private readonly XmlSerializer _attachedPropertySerializer =
            new XmlSerializer(typeof (AttachedPropertySetCollection));

        private ILogger _logger;

        #region IControlToElementContributor Members

        /// <summary>
        /// Falls back to NullLogger when nothing was assigned, so Contribute can log without a null
        /// check.
        /// </summary>
        public ILogger Logger
        {
            get
            {
                if (_logger == null)
                    _logger = NullLogger.Instance;
                return _logger;
            }
            set { _logger = value; }
        }

        public override bool CanContribute(Control control)
        {
            return true;
        }

        public override void Contribute(Element destinationElement, Control sourceControl)
        {
            // The name is set only when it differs, so an unchanged element gets no needless
            // write.
            if (destinationElement.Name != sourceControl.Name)
            {
                destinationElement.Name = sourceControl.Name;
            }

            // Logged after the rename, so the message shows the control's current name.
            Logger.DebugFormat("Writing common element details: {0}, id: {1}", destinationElement.Name, destinationElement.Guid);

            destinationElement.WriteTaggedValue("ArtifactId", sourceControl.Id);
            destinationElement.WriteLongTaggedValue("Text", sourceControl.Text);
            // Location and Size go through their own helpers, which pick their own tagged value
            // names.
            destinationElement.WritePointTaggedValue(sourceControl.Location);
            destinationElement.WriteSizeTaggedValue(sourceControl.Size);
            destinationElement.WriteTaggedValue("ZOrder", sourceControl.ZOrder);
            destinationElement.WriteTaggedValue("Locked", sourceControl.Locked);
            destinationElement.WriteTaggedValue("Anchor", sourceControl.Anchor);
            destinationElement.WriteTaggedValue("Enabled", sourceControl.Enabled);

            // Stored as XML in tagged value notes, the form CommonElementToControlContributor reads
            // back. Without attached properties an earlier stored value is emptied, which reads
            // back as none.
            var attachedProperty = new global::ScreenArchitect.Store.Utils.EaProperty("AttachedProperties", EaPropertyType.TaggedValueNotes);
            if (!sourceControl.AttachedProperties.IsEmpty)
            {
                destinationElement.SetPropertyValue(attachedProperty, SerializeAttachedProperties(sourceControl));
            }
            else if (!string.IsNullOrEmpty((string) destinationElement.GetPropertyValue(attachedProperty)))
            {
                // Reached only when a non-empty value is stored, so an element that never had
                // attached properties gets no write.
                destinationElement.SetPropertyValue(attachedProperty, string.Empty);
            }
        }

        /// <summary>
        /// Serializes the whole collection into a string. The writer's text is taken before the
        /// using block disposes it.
        /// </summary>
        private string SerializeAttachedProperties(Control sourceControl)
        {
            using (var writer = new StringWriter())
            {
                _attachedPropertySerializer.Serialize(writer, sourceControl.AttachedProperties);
                return writer.ToString();
            }
        }

        #endregion
    }
}

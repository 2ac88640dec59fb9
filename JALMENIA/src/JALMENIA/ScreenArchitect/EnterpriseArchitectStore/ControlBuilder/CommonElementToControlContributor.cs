/*
 * Copies the attributes shared by all controls from an Enterprise Architect element onto a
 * prototype-model control. It reads the name, id, text, geometry, ordering, lock, anchor and
 * enabled state from the element's tagged values, then XML-deserializes any attached properties
 * stored in the element's notes. It accepts every element for contribution but activates none.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using JALMENIA.ScreenArchitect.PrototypeModel;
using Control = JALMENIA.ScreenArchitect.PrototypeModel.Control;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder
{
    public class CommonElementToControlContributor : AbstractElementToControlContributor
    {
        /// <summary>
        /// One serializer per contributor instance, reused for every element it processes.
        /// </summary>
        private readonly XmlSerializer _attachedPropertySerializer =
            new XmlSerializer(typeof (AttachedPropertySetCollection));

        #region IElementToControlContributor Members

        /// <summary>
        /// Accepts any element, so these common fields are filled for every control.
        /// </summary>
        public override bool CanContribute(Element element)
        {
            return true;
        }

        public override void Contribute(Control destinationControl, Element sourceElement)
        {
            // An element with no name gets one from the control's class, for example "Label1" for
            // a control of type Label. The element itself is renamed, not just the control.
            if (String.IsNullOrEmpty(sourceElement.Name))
            {
                sourceElement.Name = destinationControl.GetType().Name + "1";
            }

            // A missing ArtifactId gives a fresh Guid. A stored empty Guid is also replaced, so
            // the control never ends up with Guid.Empty.
            destinationControl.Id = sourceElement.ReadTaggedValue("ArtifactId", Guid.NewGuid());
            if (destinationControl.Id == Guid.Empty)
            {
                destinationControl.Id = Guid.NewGuid();
            }
            destinationControl.Name = sourceElement.Name;
            destinationControl.Text = sourceElement.ReadLongTaggedValue("Text", "");
            destinationControl.Location = sourceElement.ReadPointTaggedValue();
            destinationControl.Size = sourceElement.ReadSizeTaggedValue();
            // Without a stored ZOrder the control gets int.MaxValue. Elements with no tree
            // position get sort order 0.
            destinationControl.ZOrder = sourceElement.ReadTaggedValue("ZOrder", int.MaxValue);
            destinationControl.SortOrder = sourceElement.TreePosition ?? 0;
            destinationControl.Locked = sourceElement.ReadTaggedValue("Locked", false);
            destinationControl.Anchor = sourceElement.ReadTaggedValue("Anchor", AnchorStyles.None);
            destinationControl.Enabled = sourceElement.ReadTaggedValue("Enabled", true);

            DeserializeAttachedProperties(destinationControl, sourceElement);
        }

        private void DeserializeAttachedProperties(Control destinationControl, Element sourceElement)
        {
            // The attached properties are stored as XML in the notes of the "AttachedProperties"
            // tagged value.
            var attachedProperty = new global::ScreenArchitect.Store.Utils.EaProperty("AttachedProperties", EaPropertyType.TaggedValueNotes);
            var attachedPropertiesValue = (string) sourceElement.GetPropertyValue(attachedProperty);
            // If the value is null or empty, the control's AttachedProperties are left as they
            // were.
            if (!String.IsNullOrEmpty(attachedPropertiesValue))
            {
                using (var reader = new StringReader(attachedPropertiesValue))
                {
                    destinationControl.AttachedProperties =
                        (AttachedPropertySetCollection) _attachedPropertySerializer.Deserialize(reader);
                }
            }
        }

        #endregion

        /// <summary>
        /// This contributor never activates controls, so callers must check CanActivate before
        /// calling Activate, which always throws.
        /// </summary>
        public override bool CanActivate(Element element)
        {
            return false;
        }

        public override Control Activate(Element element)
        {
            throw new NotImplementedException("This contributor can not be used to activate controls");
        }
    }
}

/*
 * Maps ScreenArchitect.CheckBox elements to check-box controls. Activate creates an empty
 * CheckBoxControl, and Contribute then copies the Checked tagged value onto it.
 */
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.ControlBuilder
{
    public class ElementToCheckBoxContributor : AbstractElementToControlContributor
    {
        public override bool CanContribute(Element sourceElement)
        {
            return sourceElement.Stereotype == "ScreenArchitect.CheckBox";
        }

        public override void Contribute(Control destinationControl, Element sourceElement)
        {
            // A soft cast: a destination of any other control type is ignored without error.
            var target = destinationControl as CheckBoxControl;
            if(target == null)
            {
                return;
            }
            // Reads Checked as a bool. When the tag is missing, the result is whatever
            // ReadTaggedValue returns by default for bool.
            target.Checked = sourceElement.ReadTaggedValue<bool>("Checked");
        }

        public override bool CanActivate(Element sourceElement)
        {
            return sourceElement.Stereotype == "ScreenArchitect.CheckBox";
        }

        public override Control Activate(Element sourceElement)
        {
            return new CheckBoxControl();
        }
    }
}

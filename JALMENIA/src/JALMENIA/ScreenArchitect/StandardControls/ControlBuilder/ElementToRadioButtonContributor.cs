/*
 * Maps ScreenArchitect.RadioButton elements to radio-button controls. Activate creates an empty
 * RadioButtonControl, and Contribute then copies its Checked state from the element.
 */
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.ControlBuilder
{
    public class ElementToRadioButtonContributor : AbstractElementToControlContributor
    {
        public override bool CanContribute(Element sourceElement)
        {
            return sourceElement.Stereotype == "ScreenArchitect.RadioButton";
        }

        public override void Contribute(Control destinationControl, Element sourceElement)
        {
            // A soft cast: a destination of any other control type is ignored without error.
            var radioButton = destinationControl as RadioButtonControl;
            if(radioButton == null)
            {
                return;
            }
            // Reads the bool Checked tag that RadioButtonToElementContributor writes. A missing
            // tag yields ReadTaggedValue's default for bool.
            radioButton.Checked = sourceElement.ReadTaggedValue<bool>("Checked");
        }

        public override bool CanActivate(Element sourceElement)
        {
            return sourceElement.Stereotype == "ScreenArchitect.RadioButton";
        }

        public override Control Activate(Element sourceElement)
        {
            return new RadioButtonControl();
        }
    }
}

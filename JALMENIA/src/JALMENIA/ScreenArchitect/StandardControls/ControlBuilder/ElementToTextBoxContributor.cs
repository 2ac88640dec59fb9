/*
 * Maps ScreenArchitect.TextBox elements to text-box controls. Activate creates an empty
 * TextBoxControl, and Contribute sets whether it is multiline from the element's IsMultiline
 * tagged value.
 */
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.ControlBuilder
{
    public class ElementToTextBoxContributor : AbstractElementToControlContributor
    {
        public override bool CanContribute(Element sourceElement)
        {
            return sourceElement.Stereotype == "ScreenArchitect.TextBox";
        }

        public override void Contribute(Control destinationControl, Element sourceElement)
        {
            // A direct cast: a destination that is not a TextBoxControl throws
            // InvalidCastException.
            var textBox = (TextBoxControl) destinationControl;
            // When the tag is absent, the value is ReadTaggedValue's default for bool.
            textBox.IsMultiline = sourceElement.ReadTaggedValue<bool>("IsMultiline");
        }

        public override bool CanActivate(Element sourceElement)
        {
            return sourceElement.Stereotype == "ScreenArchitect.TextBox";
        }

        public override Control Activate(Element sourceElement)
        {
            return new TextBoxControl();
        }
    }
}

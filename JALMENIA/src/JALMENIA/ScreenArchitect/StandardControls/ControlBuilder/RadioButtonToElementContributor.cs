/*
 * Saves radio-button controls as ScreenArchitect.RadioButton elements. After the base
 * contribution, it writes the Checked tagged value.
 */
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.ControlBuilder
{
    public class RadioButtonToElementContributor : AbstractStandardControlToElementContributor
    {
        public RadioButtonToElementContributor()
            : base(typeof(RadioButtonControl), "ScreenArchitect.RadioButton")
        {
        }

        public override void Contribute(Element destinationElement, Control sourceControl)
        {
            base.Contribute(destinationElement, sourceControl);
            // The inline cast throws for other control types. The stored Checked value is what
            // ElementToRadioButtonContributor reads back.
            destinationElement.WriteTaggedValue("Checked", ((RadioButtonControl) sourceControl).Checked);
        }
    }
}

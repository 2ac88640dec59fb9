/*
 * Maps ButtonControl to the "ScreenArchitect.Button" stereotype through the standard base
 * contributor and adds no button-specific tagged values.
 */
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.ControlBuilder
{
    public class ButtonToElementContributor : AbstractStandardControlToElementContributor
    {
        public ButtonToElementContributor()
            : base(typeof(ButtonControl), "ScreenArchitect.Button")
        {
        }
    }
}

/*
 * Saves panel controls as ScreenArchitect.Panel elements. After the base contribution, it writes
 * the BackColor tagged value that ElementToPanelContributor reads back.
 */
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.ControlBuilder
{
    public class PanelToElementContributor : AbstractStandardControlToElementContributor
    {
        public PanelToElementContributor()
            : base(typeof(PanelControl), "ScreenArchitect.Panel")
        {
        }

        public override void Contribute(Element destinationElement, Control sourceControl)
        {
            base.Contribute(destinationElement, sourceControl);
            // A direct cast after the base call, so a source that is not a PanelControl throws
            // InvalidCastException.
            var panel = (PanelControl) sourceControl;
            destinationElement.WriteColorTaggedValue("BackColor", panel.BackColor);
        }
    }
}

/*
 * Maps ScreenArchitect.TabPage elements to TabPage controls and restores their background color
 * from the BackColor tagged value.
 */
using System.Drawing;
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.ControlBuilder
{
    public class ElementToTabPageContributor : AbstractElementToControlContributor
    {
        public override bool CanContribute(Element sourceElement)
        {
            return sourceElement.Stereotype == "ScreenArchitect.TabPage";
        }

        public override void Contribute(Control destinationControl, Element sourceElement)
        {
            // A direct cast: any other destination type throws InvalidCastException.
            var tab = (TabPage) destinationControl;
            // Defaults to White when BackColor is absent, where panels default to Transparent.
            tab.BackColor = sourceElement.ReadColorTaggedValue("BackColor", Color.White);
        }

        public override bool CanActivate(Element sourceElement)
        {
            return sourceElement.Stereotype == "ScreenArchitect.TabPage";
        }

        public override Control Activate(Element sourceElement)
        {
            return new TabPage();
        }
    }
}

/*
 * Maps ScreenArchitect.Panel elements to panel controls. Activate creates an empty PanelControl,
 * and Contribute restores its background color from the BackColor tagged value that
 * PanelToElementContributor writes.
 */
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;
using System.Drawing;

namespace JALMENIA.ScreenArchitect.StandardControls.ControlBuilder
{
    public class ElementToPanelContributor : AbstractElementToControlContributor
    {
        public override bool CanContribute(Element sourceElement)
        {
            return sourceElement.Stereotype == "ScreenArchitect.Panel";
        }

        public override void Contribute(Control destinationControl, Element sourceElement)
        {
            // A destination of any other control type is skipped without error.
            var panelControl = destinationControl as PanelControl;
            if(panelControl == null)
            {
                return;
            }
            // Uses Transparent when the element has no BackColor tag.
            panelControl.BackColor = sourceElement.ReadColorTaggedValue("BackColor", Color.Transparent);
        }

        public override bool CanActivate(Element sourceElement)
        {
            return sourceElement.Stereotype == "ScreenArchitect.Panel";
        }

        public override Control Activate(Element sourceElement)
        {
            return new PanelControl();
        }
    }
}

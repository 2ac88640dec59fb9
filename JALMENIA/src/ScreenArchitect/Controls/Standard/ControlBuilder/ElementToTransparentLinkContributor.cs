/*
 * Only creates TransparentLinkControl instances for elements with the TransparentLink stereotype.
 * It never fills in controls, because CanContribute is false and Contribute throws.
 */
using System;
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.PrototypeModel;
using ScreenArchitect.Controls.Standard.Models;
using JALMENIA.ScreenArchitect.StandardControls.ControlBuilder;
namespace ScreenArchitect.Controls.Standard.ControlBuilder
{
	public class ElementToTransparentLinkContributor : AbstractElementToControlContributor
	{
		public override bool CanContribute(Element sourceElement)
		{
			return false;
		}

		public override void Contribute(Control destinationControl, Element sourceElement)
		{
            throw new NotImplementedException();
        }

        public override bool CanActivate(Element sourceElement)
        {
            // Activation is all this contributor does; the new control gets no values from it.
            return sourceElement.Stereotype == Stereotypes.TransparentLink;
        }

        public override Control Activate(Element sourceElement)
        {
            return new TransparentLinkControl();
        }
    }
}

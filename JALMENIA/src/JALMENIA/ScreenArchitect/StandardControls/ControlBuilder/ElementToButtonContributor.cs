/*
 * Creates button controls for elements with stereotype ScreenArchitect.Button but copies no tagged
 * values onto them.
 */
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;
using System;

namespace JALMENIA.ScreenArchitect.StandardControls.ControlBuilder
{
    public class ElementToButtonContributor : AbstractElementToControlContributor
    {
        public override bool CanContribute(Element sourceElement)
        {
            // Returns false, so callers that check it first never reach Contribute, which throws
            // NotImplementedException.
            return false;
        }

        public override void Contribute(Control destinationControl, Element sourceElement)
        {
            throw new NotImplementedException();
        }

        public override bool CanActivate(Element element)
        {
            return element.Stereotype == "ScreenArchitect.Button";
        }

        public override Control Activate(Element element)
        {
            // Returns a new ButtonControl in its default state without reading the element.
            return new ButtonControl();
        }
    }
}

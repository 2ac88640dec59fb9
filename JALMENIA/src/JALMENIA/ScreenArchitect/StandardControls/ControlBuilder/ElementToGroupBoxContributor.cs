/*
 * Creates GroupBoxControl instances for elements whose stereotype is exactly "GroupBox", the same
 * string GroupBoxToElementContributor passes to its base. It copies no properties.
 */
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.ControlBuilder
{
    public class ElementToGroupBoxContributor : AbstractElementToControlContributor
    {
        public override bool CanActivate(Element sourceElement)
        {
            return sourceElement.Stereotype == "GroupBox";
        }

        public override Control Activate(Element sourceElement)
        {
            return new GroupBoxControl();
        }

        public override bool CanContribute(Element sourceElement)
        {
            // Returns false, so callers that check it first never reach Contribute, which throws
            // NotImplementedException.
            return false;
        }

        public override void Contribute(Control destinationControl, Element sourceElement)
        {
            throw new System.NotImplementedException();
        }
    }
}

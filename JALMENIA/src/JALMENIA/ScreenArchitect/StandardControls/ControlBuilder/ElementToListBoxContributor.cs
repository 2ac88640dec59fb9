/*
 * Creates ListBoxControl instances for ScreenArchitect.ListBox elements. Their list contents are
 * filled by ElementToAbstractListContributor, which matches the same stereotype.
 */
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.ControlBuilder
{
    public class ElementToListBoxContributor : AbstractElementToControlContributor
    {
        public override bool CanContribute(Element sourceElement)
        {
            // Returns false and Contribute is empty, so this class only creates the control.
            return false;
        }

        public override void Contribute(Control destinationControl, Element sourceElement)
        { }

        public override bool CanActivate(Element sourceElement)
        {
            return sourceElement.Stereotype == "ScreenArchitect.ListBox";
        }

        public override Control Activate(Element sourceElement)
        {
            return new ListBoxControl();
        }
    }
}

/*
 * Creates ComboBoxControl instances for ScreenArchitect.ComboBox elements. Their Items and
 * SelectedItem are filled by ElementToAbstractListContributor, which matches the same stereotype.
 */
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.ControlBuilder
{
    public class ElementToComboBoxContributor : AbstractElementToControlContributor
    {
        public override bool CanContribute(Element sourceElement)
        {
            // Returns false and Contribute does nothing, so all property copying for combo boxes
            // is left to the shared list contributor.
            return false;
        }

        public override void Contribute(Control destinationControl, Element sourceElement)
        { }

        public override bool CanActivate(Element sourceElement)
        {
            return sourceElement.Stereotype == "ScreenArchitect.ComboBox";
        }

        public override Control Activate(Element sourceElement)
        {
            return new ComboBoxControl();
        }
    }
}

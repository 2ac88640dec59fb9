/*
 * Fills the shared list properties of list-box and combo-box controls from a model element's
 * tagged values. It never creates controls: creation for those stereotypes is handled by
 * ElementToListBoxContributor and ElementToComboBoxContributor, whose CanActivate checks match the
 * same strings.
 */
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.Commons;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;
using System;

namespace JALMENIA.ScreenArchitect.StandardControls.ControlBuilder
{
    public class ElementToAbstractListContributor : AbstractElementToControlContributor
    {
        public override bool CanContribute(Element sourceElement)
        {
            // Accepts either stereotype, and Contribute then treats the target as an
            // AbstractListControl.
            return (sourceElement.Stereotype == "ScreenArchitect.ListBox")
                || (sourceElement.Stereotype == "ScreenArchitect.ComboBox");
        }

        public override void Contribute(Control destinationControl, Element sourceElement)
        {
            // A direct cast, so a destination that is not an AbstractListControl throws
            // InvalidCastException instead of being skipped.
            AbstractListControl control = (AbstractListControl)destinationControl;
            // Items come from the long tagged value "Items", with an empty string as the default
            // when the tag is absent.
            control.Items = new ItemList<string>(sourceElement.ReadLongTaggedValue("Items", ""));
            control.SelectedItem = sourceElement.ReadTaggedValue<string>("SelectedItem");
        }

        public override bool CanActivate(Element sourceElement)
        {
            // Returns false, so callers that check first never reach Activate, which throws.
            return false;
        }

        public override Control Activate(Element sourceElement)
        {
            throw new NotImplementedException("The AbstractListContributor can not be used to activate elements.");
        }

    }
}

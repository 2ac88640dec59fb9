/*
 * Writes the item list and current selection of any AbstractListControl, subclasses included, onto
 * an element as tagged values.
 */
using System;
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.ControlBuilder
{
    public class AbstractListToElementContributor : AbstractControlToElementContributor
    {
        public override bool CanContribute(Control sourceControl)
        {
            return sourceControl is AbstractListControl;
        }

        public override void Contribute(Element destinationElement, Control sourceControl)
        {
            var control = (AbstractListControl)sourceControl;

            // Items is stored through its ToString as a long tagged value, and a null SelectedItem
            // is written as an empty string, so both tags are always written.
            TaggedValueUtils.WriteLongTaggedValue(destinationElement, "Items", control.Items.ToString());
            TaggedValueUtils.WriteTaggedValue(destinationElement, "SelectedItem", control.SelectedItem ?? String.Empty);
        }
    }
}

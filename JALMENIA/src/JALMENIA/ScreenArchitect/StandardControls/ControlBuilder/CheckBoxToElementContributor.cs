/*
 * Stores a CheckBoxControl with the "ScreenArchitect.CheckBox" stereotype. The base contributor
 * writes the standard values first, and then the Checked state is added as its own tagged value.
 */
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.ControlBuilder
{
    public class CheckBoxToElementContributor : AbstractStandardControlToElementContributor
    {
        public CheckBoxToElementContributor()
            : base(typeof(CheckBoxControl), "ScreenArchitect.CheckBox")
        {
        }

        public override void Contribute(Element destinationElement, Control sourceControl)
        {
            base.Contribute(destinationElement, sourceControl);
            
            // The cast assumes Contribute is called only for CheckBoxControl, the type given to
            // the base constructor.
            TaggedValueUtils.WriteTaggedValue(destinationElement, "Checked", ((CheckBoxControl)sourceControl).Checked);
        }
    }
}

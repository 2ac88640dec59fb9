/*
 * Saves label controls as ScreenArchitect.Label elements. After the base class's contribution, it
 * writes the TextAlign, ForeColor and Font tagged values that ElementToLabelContributor reads
 * back.
 */
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;
using AlviTec.EnterpriseArchitect.API.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.ControlBuilder
{
    public class LabelToElementContributor : AbstractStandardControlToElementContributor
    {
        public LabelToElementContributor()
            : base(typeof(LabelControl), "ScreenArchitect.Label")
        {
        }

        public override void Contribute(Element destinationElement, Control sourceControl)
        {
            // The base contribution runs first, then the label-specific tags are written.
            base.Contribute(destinationElement, sourceControl);
            var label = sourceControl as LabelControl;
            // A control that is not a LabelControl gets only the base contribution.
            if(label == null)
            {
                return;
            }
            destinationElement.WriteTaggedValue("TextAlign", label.TextAlign);
            destinationElement.WriteColorTaggedValue("ForeColor", label.ForeColor);
            destinationElement.WriteFontTaggedValue("Font", label.Font);
        }
    }
}

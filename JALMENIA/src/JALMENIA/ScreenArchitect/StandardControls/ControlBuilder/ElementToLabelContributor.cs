/*
 * Maps ScreenArchitect.Label elements to label controls. Activate creates an empty LabelControl,
 * and Contribute copies text alignment, font and fore color from tagged values, falling back to
 * label defaults for any missing tag. LabelToElementContributor writes the same three tags.
 */
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Design;
using JALMENIA.ScreenArchitect.StandardControls.Models;
using System.Drawing;

namespace JALMENIA.ScreenArchitect.StandardControls.ControlBuilder
{
    public class ElementToLabelContributor : AbstractElementToControlContributor
    {
        public override bool CanContribute(Element sourceElement)
        {
            return sourceElement.Stereotype == "ScreenArchitect.Label";
        }

        public override void Contribute(Control destinationControl, Element sourceElement)
        {
            // A soft cast: a destination that is not a LabelControl is skipped without error.
            var label = destinationControl as LabelControl;
            if(label == null)
            {
                return;
            }
            // Each read falls back on its own: MiddleLeft for alignment, and
            // Fonts.DefaultLabelFont and Fonts.DefaultLabelColor for font and color.
            label.TextAlign = sourceElement.ReadTaggedValue("TextAlign", ContentAlignment.MiddleLeft);
            label.Font = sourceElement.ReadFontTaggedValue("Font", Fonts.DefaultLabelFont);
            label.ForeColor = sourceElement.ReadColorTaggedValue("ForeColor", Fonts.DefaultLabelColor);
        }

        public override bool CanActivate(Element sourceElement)
        {
            return sourceElement.Stereotype == "ScreenArchitect.Label";
        }

        public override Control Activate(Element sourceElement)
        {
            return new LabelControl();
        }
    }
}

/*
 * Maps ScreenArchitect.LinkLabel elements to link-label controls. Activate creates an empty
 * LinkLabelControl, and Contribute copies text alignment, font and fore color from tagged values,
 * falling back to link-label defaults for any missing tag. LinkLabelToElementContributor writes
 * the same three tags.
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
    public class ElementToLinkLabelContributor : AbstractElementToControlContributor
    {
        public override bool CanContribute(Element sourceElement)
        {
            return sourceElement.Stereotype == "ScreenArchitect.LinkLabel";
        }

        public override void Contribute(Control destinationControl, Element sourceElement)
        {
            // A soft cast: a destination that is not a LinkLabelControl is skipped without error.
            var label = destinationControl as LinkLabelControl;
            if (label == null)
            {
                return;
            }
            // The default alignment here is TopLeft, while plain labels use MiddleLeft. Font and
            // color fall back to the link-label entries in Fonts.
            label.TextAlign = sourceElement.ReadTaggedValue("TextAlign", ContentAlignment.TopLeft);
            label.Font = sourceElement.ReadFontTaggedValue("Font", Fonts.DefaultLinkLabelFont);
            label.ForeColor = sourceElement.ReadColorTaggedValue("ForeColor", Fonts.DefaultLinkLabelColor);
        }

        public override bool CanActivate(Element sourceElement)
        {
            return sourceElement.Stereotype == "ScreenArchitect.LinkLabel";
        }

        public override Control Activate(Element sourceElement)
        {
            return new LinkLabelControl();
        }
    }
}

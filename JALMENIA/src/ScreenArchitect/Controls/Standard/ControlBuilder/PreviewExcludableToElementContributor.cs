/*
 * Writes the ExcludeFromPreview flag of any control that implements IPreviewExcludable onto its
 * element, under the same tag name that ElementToPreviewExcludableContributor reads back, whatever
 * the control's concrete type.
 */
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using JALMENIA.ScreenArchitect.PrototypeModel;
using ScreenArchitect.Controls.Standard.Design;
using ScreenArchitect.Controls.Standard.Models.Tree;

namespace ScreenArchitect.Controls.Standard.ControlBuilder
{
    public class PreviewExcludableToElementContributor : AbstractControlToElementContributor
    {
        public override bool CanContribute(Control sourceControl)
        {
            // The check is by interface, so this one contributor covers every control that
            // supports preview exclusion.
            return sourceControl is IPreviewExcludable;
        }

        public override void Contribute(Element destinationElement, Control sourceControl)
        {
            TaggedValueUtils.WriteTaggedValue(destinationElement, "ExcludeFromPreview", ((IPreviewExcludable)sourceControl).ExcludeFromPreview);
        }
    }
}

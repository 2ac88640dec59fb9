/*
 * Stores a TransparentLinkControl through the standard base contributor with the TransparentLink
 * stereotype, the same stereotype ElementToTransparentLinkContributor checks when activating.
 */
using ScreenArchitect.Controls.Standard.Models;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.StandardControls.ControlBuilder;
namespace ScreenArchitect.Controls.Standard.ControlBuilder
{
    public class TransparentLinkToElementContributor : AbstractStandardControlToElementContributor
    {
        public TransparentLinkToElementContributor()
            : base(typeof(TransparentLinkControl), Stereotypes.TransparentLink)
        {
        }
    }
}

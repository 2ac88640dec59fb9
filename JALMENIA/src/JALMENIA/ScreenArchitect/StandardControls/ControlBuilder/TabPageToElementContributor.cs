/*
 * Maps a TabPage prototype control onto a repository element. The base class is configured with
 * the TabPage type and stereotype, and Contribute adds the page's background color as a tagged
 * value after the base work.
 */
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.ControlBuilder
{
    public class TabPageToElementContributor : AbstractStandardControlToElementContributor
    {
        public TabPageToElementContributor() : base(typeof (TabPage), Stereotypes.TabPage)
        {
        }

        public override bool CanContribute(Control sourceControl)
        {
            return sourceControl is TabPage;
        }

        public override void Contribute(Element destinationElement, Control sourceControl)
        {
            base.Contribute(destinationElement, sourceControl);
            // The cast is guarded only by CanContribute, so Contribute expects to be called after
            // that check has returned true.
            TaggedValueUtils.WriteColorTaggedValue(destinationElement, "BackColor", ((TabPage) sourceControl).BackColor);
        }
    }
}

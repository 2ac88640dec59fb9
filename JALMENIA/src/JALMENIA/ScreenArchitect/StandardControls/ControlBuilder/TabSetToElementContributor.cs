/*
 * Maps TabControl to the TabSet stereotype entirely through the base class, adding no tagged
 * values and overriding neither CanContribute nor Contribute.
 */
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.ControlBuilder
{
    public class TabSetToElementContributor : AbstractStandardControlToElementContributor
    {
        public TabSetToElementContributor() : base(typeof (TabControl), Stereotypes.TabSet)
        {           
        }
    }
}

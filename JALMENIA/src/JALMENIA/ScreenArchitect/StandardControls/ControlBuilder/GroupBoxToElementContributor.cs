/*
 * Passes GroupBoxControl and the stereotype "GroupBox" to its base class. This is the same string
 * ElementToGroupBoxContributor checks, and this class adds no tagged values of its own.
 */
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.ControlBuilder
{
    public class GroupBoxToElementContributor : AbstractStandardControlToElementContributor
    {
        public GroupBoxToElementContributor()
            : base(typeof(GroupBoxControl), "GroupBox")
        {
        }
    }
}

/*
 * Passes ListBoxControl and the ScreenArchitect.ListBox stereotype to its base class. It adds
 * nothing beyond the base contribution, so no list items or selection are written by this class.
 */
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.ControlBuilder
{
    public class ListBoxToElementContributor : AbstractStandardControlToElementContributor
    {
        public ListBoxToElementContributor()
            : base(typeof(ListBoxControl), "ScreenArchitect.ListBox")
        {
        }
    }
}

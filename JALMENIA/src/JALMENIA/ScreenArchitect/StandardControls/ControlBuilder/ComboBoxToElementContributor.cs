/*
 * Maps ComboBoxControl to the "ScreenArchitect.ComboBox" stereotype through the standard base
 * contributor; this class writes no combo-specific tagged values of its own.
 */
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.ControlBuilder
{
    public class ComboBoxToElementContributor : AbstractStandardControlToElementContributor
    {
        public ComboBoxToElementContributor()
            : base(typeof(ComboBoxControl), "ScreenArchitect.ComboBox")
        {
        }
    }
}

/*
 * Maps the three radio buttons of the navigation page to one InformationFlowGenerationMode value,
 * in both directions.
 */
using System.Windows.Forms;

namespace ScreenArchitect.Dialogs.Options
{
    /// <summary>
    /// The navigation options page: whether screen links give information flows, and from where.
    /// </summary>
    public partial class NavigationConfigDetailsView : UserControl, INavigationConfigDetailsView
    {
        public NavigationConfigDetailsView()
        {
            InitializeComponent();
        }

        public InformationFlowGenerationMode InformationFlowGenerationMode
        {
            get
            {
                // The from-control button is tested first and DontGenerate is the fallback, so a
                // state with no button checked reads as DontGenerate.
                if (fromControlRadioButton.Checked)
                {
                    return InformationFlowGenerationMode.GenerateWithFlowFromControl;
                }
                if (fromScreenRadioButton.Checked)
                {
                    return InformationFlowGenerationMode.GenerateWithFlowFromScreen;
                }
                return InformationFlowGenerationMode.DontGenerate;
            }
            set
            {
                // Each button is set from its own comparison, so exactly one is checked for each
                // of the three modes; a value matching none of them unchecks all three, and the
                // getter then reports DontGenerate.
                dontGenerateRadioButton.Checked = value == InformationFlowGenerationMode.DontGenerate;
                fromControlRadioButton.Checked = value == InformationFlowGenerationMode.GenerateWithFlowFromControl;
                fromScreenRadioButton.Checked = value == InformationFlowGenerationMode.GenerateWithFlowFromScreen;
            }
        }
    }
}

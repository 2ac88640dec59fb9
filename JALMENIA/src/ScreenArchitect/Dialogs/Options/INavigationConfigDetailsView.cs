/*
 * Exposes the information flow generation mode chosen in the navigation options view.
 */
namespace ScreenArchitect.Dialogs.Options
{
    public interface INavigationConfigDetailsView
    {
        InformationFlowGenerationMode InformationFlowGenerationMode { get; set; }
    }
}

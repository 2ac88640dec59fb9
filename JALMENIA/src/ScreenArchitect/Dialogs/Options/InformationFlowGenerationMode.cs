/*
 * Says whether information flows are generated, and whether their flow starts from the control or
 * from the screen.
 */
namespace ScreenArchitect.Dialogs.Options
{
    public enum InformationFlowGenerationMode
    {
        DontGenerate,
        GenerateWithFlowFromControl,
        GenerateWithFlowFromScreen
    }
}

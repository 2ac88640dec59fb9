/*
 * Carries one progress report on saving a screen: its message and whether saving completed.
 */
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace ScreenArchitect.Store
{
    public class SaveScreenProgressUpdate
    {
        public bool Completed { get; set; }
        public string Message { get; set; }
        public Screen Screen { get; set; }
    }
}
